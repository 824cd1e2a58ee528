// Stand-in for DeployLX Licensing v5 (DeployLX.Licensing.v5): the options of one validation request.
namespace DeployLX.Licensing.v5
{
    public partial class LicenseValidationRequestInfo
    {
        /// <summary>
        /// True in a service: validation must open no forms. The stand-in opens none either way.
        /// </summary>
        public bool DontShowForms { get; set; }

        internal string ProductName { get; set; }

        internal byte[] LicenseFile { get; set; }
    }
}
