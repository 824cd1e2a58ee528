// Stand-in for the vendor's licensing wrapper (KQC.Licensing): the expiry data of a serial number.
// No serial number is known here, so every look-up is refused.
using System;
using DeployLX.Licensing.v5;

namespace KQC.Licensing
{
    public static partial class SerialInfo
    {
        public static object GetSerialInfo(string serialNumber)
        {
            ValidationRecordCollection records = new ValidationRecordCollection();
            records.Add("The serial number '" + serialNumber + "' is not known.");
            throw new NoLicenseException("A valid license could not be found.", records);
        }
    }

    public partial class SerialInfoData
    {
        public DateTime ExpirationDate { get; internal set; }

        public bool IsExpirationDateValid { get; internal set; }
    }
}
