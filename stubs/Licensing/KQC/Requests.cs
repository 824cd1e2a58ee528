// Stand-in for the vendor's licensing wrapper (KQC.Licensing) over DeployLX: builds the validation
// request of a product from its name and licence file.
using DeployLX.Licensing.v5;

namespace KQC.Licensing
{
    public static partial class Requests
    {
        public static object GetLicenseRequestInfo(string productName, byte[] licenseFile)
        {
            LicenseValidationRequestInfo requestInfo = new LicenseValidationRequestInfo();
            requestInfo.ProductName = productName;
            requestInfo.LicenseFile = licenseFile;
            return requestInfo;
        }
    }
}
