// Stand-in for the vendor's licensing wrapper (KQC.Licensing): registration of a trial licence. The
// stand-in has no registration form and no registration service, so registration never completes.
using DeployLX.Licensing.v5;

namespace KQC.Licensing
{
    public partial class TrialRegistration
    {
        private readonly SecureLicense license;

        public TrialRegistration(SecureLicense license)
        {
            this.license = license;
        }

        public object GetTrialRegistrationStatus()
        {
            RegResult result = new RegResult();
            result.IsTrialFormCancelled = true;
            result.IsCompleted = false;
            return result;
        }
    }

    public partial class RegResult
    {
        public bool IsTrialFormCancelled { get; internal set; }

        public bool IsCompleted { get; internal set; }
    }
}
