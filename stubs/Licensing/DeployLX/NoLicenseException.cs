// Stand-in for DeployLX Licensing v5 (DeployLX.Licensing.v5): thrown when no valid licence is found,
// with the records of what the validation tried.
using System;
using System.Collections.ObjectModel;

namespace DeployLX.Licensing.v5
{
    public partial class NoLicenseException : Exception
    {
        public NoLicenseException(string message, ValidationRecordCollection records)
            : base(message + Environment.NewLine + records)
        {
            ValidationRecords = records;
        }

        public ValidationRecordCollection ValidationRecords { get; private set; }
    }

    public partial class ValidationRecordCollection : Collection<string>
    {
        public override string ToString()
        {
            return string.Join(Environment.NewLine, this);
        }
    }
}
