// Stand-in for Chilkat's IMAP component (Chilkat.Imap): the mail code only creates and unlocks it.
namespace Chilkat
{
    public partial class Imap
    {
        public bool UnlockComponent(string unlockCode)
        {
            return true;
        }
    }
}
