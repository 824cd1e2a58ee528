/*
 * Plain settings object with sender display name and address, SMTP server, login, port and SSL/TLS
 * flags.
 */
using System;

namespace CYLERIA.Utils.Quoting
{
    /// <summary>
    /// Marked serializable so runtime serializers can persist every property, the password
    /// included.
    /// </summary>
    [Serializable]
    public class EmailPreferences
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string SMTPServer { get; set; }
        public string SMTPUsername { get; set; }
        public string SMTPPassword { get; set; }
        public decimal SMTPPort { get; set; }
        public bool SMTPSSL { get; set; }
        public bool SMTPTLS { get; set; }
    }
}
