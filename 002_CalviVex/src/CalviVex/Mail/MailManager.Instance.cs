namespace CalviVex.Mail
{
    /// <summary>
    /// The one manager the plug-in's settings screen fills and tests (MailManager.Instance); other
    /// callers still make their own with new MailManager().
    /// </summary>
    public partial class MailManager
    {
        private static MailManager instance;

        public static MailManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new MailManager();
                return instance;
            }
        }
    }
}
