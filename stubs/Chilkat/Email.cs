// Stand-in for Chilkat's mail component (Chilkat.Email): one email message, built with MimeKit.
using System;
using System.IO;
using MimeKit;

namespace Chilkat
{
    public partial class Email : IDisposable
    {
        private readonly MimeMessage message = new MimeMessage();
        private readonly BodyBuilder body = new BodyBuilder();

        public Email()
        {
            this.LastMethodSuccess = true;
            this.LastErrorText = "";
        }

        public bool LastMethodSuccess { get; private set; }
        public string LastErrorText { get; private set; }

        /// <summary>The sender as "Name &lt;address&gt;".</summary>
        public string From
        {
            get { return this.message.From.Count == 0 ? "" : this.message.From[0].ToString(); }
            set
            {
                this.message.From.Clear();
                if (MailboxAddress.TryParse(value ?? "", out MailboxAddress address))
                    this.message.From.Add(address);
                else
                    this.message.From.Add(new MailboxAddress("", value ?? ""));
            }
        }

        public string FromName
        {
            get { return this.Sender().Name ?? ""; }
            set { this.Sender().Name = value; }
        }

        public string FromAddress
        {
            get { return this.Sender().Address ?? ""; }
            set { this.Sender().Address = value; }
        }

        public string Subject
        {
            get { return this.message.Subject ?? ""; }
            set { this.message.Subject = value; }
        }

        /// <summary>The main body: the HTML body when there is one, else the plain-text body.</summary>
        public string Body
        {
            get { return this.body.HtmlBody ?? this.body.TextBody ?? ""; }
            set
            {
                if (this.body.HtmlBody != null)
                    this.body.HtmlBody = value;
                else
                    this.body.TextBody = value;
            }
        }

        public string ReplyTo
        {
            get { return this.message.ReplyTo.Count == 0 ? "" : this.message.ReplyTo[0].ToString(); }
            set
            {
                this.message.ReplyTo.Clear();
                if (!string.IsNullOrEmpty(value))
                    this.message.ReplyTo.Add(MailboxAddress.Parse(value));
            }
        }

        public bool AddTo(string friendlyName, string emailAddress)
        {
            return this.AddAddress(this.message.To, friendlyName, emailAddress);
        }

        public bool AddCC(string friendlyName, string emailAddress)
        {
            return this.AddAddress(this.message.Cc, friendlyName, emailAddress);
        }

        public bool AddBcc(string friendlyName, string emailAddress)
        {
            return this.AddAddress(this.message.Bcc, friendlyName, emailAddress);
        }

        /// <summary>Makes the email's body this HTML.</summary>
        public void SetHtmlBody(string html)
        {
            this.body.HtmlBody = html;
        }

        /// <summary>Adds (or replaces) the HTML alternative of the body.</summary>
        public bool AddHtmlAlternativeBody(string html)
        {
            this.body.HtmlBody = html;
            return true;
        }

        /// <summary>
        /// Attaches the file, read now; returns its content type, or null (LastMethodSuccess
        /// false) when it cannot be read.
        /// </summary>
        public string AddFileAttachment(string path)
        {
            try
            {
                MimeEntity part = this.body.Attachments.Add(path);
                this.Succeeded();
                return part.ContentType.MimeType;
            }
            catch (Exception ex)
            {
                this.Failed("AddFileAttachment", ex);
                return null;
            }
        }

        /// <summary>Puts the whole MIME text of the email into sb.</summary>
        public bool GetMimeSb(StringBuilder sb)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                this.ToMimeMessage().WriteTo(stream);
                sb.Clear();
                sb.Append(System.Text.Encoding.UTF8.GetString(stream.ToArray()));
            }
            this.Succeeded();
            return true;
        }

        /// <summary>
        /// Dispose does nothing here, unlike Chilkat's Email, which releases its underlying native
        /// object when disposed.
        /// </summary>
        public void Dispose()
        {
        }

        internal MimeMessage ToMimeMessage()
        {
            this.message.Body = this.body.ToMessageBody();
            return this.message;
        }

        private MailboxAddress Sender()
        {
            if (this.message.From.Count == 0)
                this.message.From.Add(new MailboxAddress("", ""));
            return (MailboxAddress)this.message.From[0];
        }

        private bool AddAddress(InternetAddressList list, string friendlyName, string emailAddress)
        {
            try
            {
                list.Add(new MailboxAddress(friendlyName, emailAddress));
                return this.Succeeded();
            }
            catch (Exception ex)
            {
                return this.Failed("AddAddress", ex);
            }
        }

        private bool Succeeded()
        {
            this.LastMethodSuccess = true;
            this.LastErrorText = "";
            return true;
        }

        private bool Failed(string method, Exception ex)
        {
            this.LastMethodSuccess = false;
            this.LastErrorText = method + ":\r\n  " + ex.Message + "\r\n  Failed.";
            return false;
        }
    }
}
