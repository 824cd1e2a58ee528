// Stand-in for DeployLX Licensing v5 (DeployLX.Licensing.v5): the licence manager that validates the
// product's licence. There is no licence here: Validate always refuses with NoLicenseException.
using System;

namespace DeployLX.Licensing.v5
{
    public static partial class SecureLicenseManager
    {
        /// <summary>
        /// Looks for a licence of the requesting type; the stand-in holds none, so it always throws
        /// NoLicenseException, whose records say why.
        /// </summary>
        public static SecureLicense Validate(object instance, Type type, LicenseValidationRequestInfo requestInfo)
        {
            ValidationRecordCollection records = new ValidationRecordCollection();
            records.Add("No licence is installed for " + (type == null ? "(unknown type)" : type.FullName) + ".");
            if (requestInfo != null && requestInfo.LicenseFile != null && requestInfo.LicenseFile.Length == 0)
            {
                records.Add("The licence file of " + requestInfo.ProductName + " is empty.");
            }
            records.Add("This licensing stand-in holds no licence and refuses every request.");
            throw new NoLicenseException("A valid license could not be found.", records);
        }

        /// <summary>
        /// Deactivates a licence; with no licence there is nothing to deactivate.
        /// </summary>
        public static bool Deactivate(SecureLicense license, object instance, Type type, LicenseValidationRequestInfo requestInfo)
        {
            return false;
        }
    }
}
