// Stand-in for DeployLX Licensing v5 (DeployLX.Licensing.v5): a validated licence. The stand-in never
// validates one, so no instance is ever handed out.
namespace DeployLX.Licensing.v5
{
    public partial class SecureLicense
    {
        internal SecureLicense()
        {
        }

        public string SerialNumber { get; private set; }

        public string LicenseKey { get; private set; }

        public bool IsTrial { get; private set; }

        public bool IsActivated { get; private set; }

        public void ClearSerialNumbersAndActivationData(bool clearAll)
        {
            SerialNumber = null;
            LicenseKey = null;
            IsActivated = false;
        }
    }
}
