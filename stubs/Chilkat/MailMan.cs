// Stand-in for Chilkat's mail component (Chilkat.MailMan): the SMTP side the mail code calls,
// handed on to MailKit for the real SMTP work. Unlocking always succeeds.
using System;
using System.Security;
using MailKit.Net.Smtp;
using MailKit.Security;

namespace Chilkat
{
    public partial class MailMan
    {
        private bool unlocked;
        private SmtpClient smtp;
        private string connectedTo;

        public MailMan()
        {
            this.SmtpPort = 25;
            this.AutoFix = true;
            this.LastErrorText = "";
            this.LastErrorXml = "";
        }

        /// <summary>When true, port 465 means implicit SSL and port 587 means STARTTLS.</summary>
        public bool AutoFix { get; set; }
        public string SmtpHost { get; set; }
        public int SmtpPort { get; set; }
        public string SmtpUsername { get; set; }
        public string SmtpPassword { get; set; }
        /// <summary>TLS from the first byte (implicit SSL).</summary>
        public bool SmtpSsl { get; set; }
        /// <summary>Plain connection upgraded with STARTTLS.</summary>
        public bool StartTLS { get; set; }
        /// <summary>When set, the login is XOAUTH2 with SmtpUsername and this token.</summary>
        public string OAuth2AccessToken { get; set; }
        public string LastErrorText { get; private set; }
        public string LastErrorXml { get; private set; }

        public bool UnlockComponent(string unlockCode)
        {
            this.unlocked = true;
            return true;
        }

        public bool IsUnlocked()
        {
            return this.unlocked;
        }

        /// <summary>
        /// Connects (and logs in) if not yet connected with the current settings, sends the email
        /// and leaves the connection open for the next send.
        /// </summary>
        public bool SendEmail(Email email)
        {
            const string method = "SendEmail";
            try
            {
                this.Connect(true);
                this.smtp.Send(email.ToMimeMessage());
                this.ClearError();
                return true;
            }
            catch (Exception ex)
            {
                this.SetError(method, ex);
                return false;
            }
        }

        /// <summary>
        /// True when the SMTP server can be reached (with SSL/TLS as set); does not log in. The
        /// connection is closed again.
        /// </summary>
        public bool VerifySmtpConnection()
        {
            const string method = "VerifySmtpConnection";
            try
            {
                this.CloseSmtpConnection();
                this.Connect(false);
                this.CloseSmtpConnection();
                this.ClearError();
                return true;
            }
            catch (Exception ex)
            {
                this.CloseSmtpConnection();
                this.SetError(method, ex);
                return false;
            }
        }

        public bool CloseSmtpConnection()
        {
            if (this.smtp != null)
            {
                try
                {
                    if (this.smtp.IsConnected)
                        this.smtp.Disconnect(true);
                }
                catch (Exception)
                {
                }
                this.smtp.Dispose();
                this.smtp = null;
                this.connectedTo = null;
            }
            return true;
        }

        private void Connect(bool login)
        {
            string target = this.SmtpHost + ":" + this.SmtpPort + ":" + this.SmtpSsl + ":" + this.StartTLS + ":" + this.SmtpUsername + ":" + login;
            if (this.smtp != null && this.smtp.IsConnected && this.connectedTo == target)
                return;
            this.CloseSmtpConnection();
            if (string.IsNullOrEmpty(this.SmtpHost))
                throw new InvalidOperationException("No SMTP host has been set (SmtpHost is empty).");

            bool ssl = this.SmtpSsl || (this.AutoFix && this.SmtpPort == 465);
            bool startTls = !ssl && (this.StartTLS || (this.AutoFix && this.SmtpPort == 587));
            SmtpClient client = new SmtpClient();
            client.Timeout = 30000;
            // As the component does by default, the server's certificate is not verified.
            client.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
            client.CheckCertificateRevocation = false;
            try
            {
                client.Connect(this.SmtpHost, this.SmtpPort, ssl ? SecureSocketOptions.SslOnConnect : startTls ? SecureSocketOptions.StartTls : SecureSocketOptions.None);
                if (login && !string.IsNullOrEmpty(this.SmtpUsername) && (client.Capabilities & SmtpCapabilities.Authentication) != 0)
                {
                    if (!string.IsNullOrEmpty(this.OAuth2AccessToken))
                        client.Authenticate(new SaslMechanismOAuth2(this.SmtpUsername, this.OAuth2AccessToken));
                    else
                        client.Authenticate(this.SmtpUsername, this.SmtpPassword ?? "");
                }
            }
            catch
            {
                client.Dispose();
                throw;
            }
            this.smtp = client;
            this.connectedTo = target;
        }

        private void ClearError()
        {
            this.LastErrorText = "";
            this.LastErrorXml = "";
        }

        private void SetError(string method, Exception ex)
        {
            string where = "smtpHost: " + this.SmtpHost + ", smtpPort: " + this.SmtpPort;
            this.LastErrorText = method + ":\r\n  " + where + "\r\n  " + ex.GetType().Name + ": " + ex.Message + "\r\n  Failed.";
            this.LastErrorXml = "<" + method + "><where>" + SecurityElement.Escape(where) + "</where><error>"
                + SecurityElement.Escape(ex.Message) + "</error><status>Failed.</status></" + method + ">";
        }
    }
}
