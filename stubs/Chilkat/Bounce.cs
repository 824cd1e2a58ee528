// Stand-in for Chilkat's bounce component (Chilkat.Bounce): the mail code only creates and unlocks it.
namespace Chilkat
{
    public partial class Bounce
    {
        public bool UnlockComponent(string unlockCode)
        {
            return true;
        }
    }
}
