/*
 * Builds an HTML mail message from the constructor's arguments, saves it to a file in the temp
 * folder with MailMessageExtensions.SaveToFile, then opens that file with Process.Start. All of
 * this runs inside the constructor, in this order: PrepareEnvironment, InitializeInstance,
 * SendMail. Any exception reaches the caller of new EmailSaveAndSend.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.Diagnostics;
using MailFileExport;

namespace Act4Quote
{
    public partial class EmailSaveAndSend
    {
        public EmailSaveAndSend(String FromMail, String email, 
                        String cc, String bcc, String subject, 
                        String body, String attachment)
        {
            // Runs first, so the bootstrap work comes before every GetResourceString call that
            // SendMail makes.
            PrepareEnvironment();
            InitializeInstance(this);

            try
            {
                SendMail(FromMail, email, cc, bcc, subject, body, attachment);
            }

            catch (Exception x)
            {
                throw x;
            }
        }

        private void SendMail(string fromMail, string email, string cc, string bcc, string subject, string body, string attachment)
        {
            MailMessage message;
            MailAddress mailTo;
            String filePath;

            mailTo = new MailAddress(email);
            message = new MailMessage();
            message.From = new MailAddress(fromMail);
            message.To.Add(mailTo);

            // cc and bcc each take one address and must not be null. An empty string skips that
            // header, and MailAddress throws FormatException on malformed text.
            if (!cc.Equals(""))
            {
                mailTo = new MailAddress(cc);
                message.CC.Add(mailTo);
            }

            if (!bcc.Equals(""))
            {
                mailTo = new MailAddress(bcc);
                message.Bcc.Add(mailTo);
            }

            message.Subject = subject;
            message.IsBodyHtml = true;
            // The caller's body sits between two fixed resource strings and is sent as HTML, so
            // its text is treated as markup.
            message.Body = GetResourceString(9072) + body + GetResourceString(9090);

            // The attachment path must name an existing file, which stays open until the message
            // is disposed.
            message.Attachments.Add(new Attachment(attachment));

            // The file name is fixed, so each call overwrites the previously saved message.
            filePath = System.IO.Path.GetTempPath() + GetResourceString(9108);
            try
            {
                MailMessageExtensions.SaveToFile(message, filePath, true);
            }
            finally
            {
                // Disposing the message closes the attachment's file, even when the save fails.
                message.Dispose();
            }

            // Runs only after the finally block, so the file is fully written before it is opened.
            Process.Start(filePath);
        }

        internal static void PrepareEnvironment()
        {
            Bootstrap.Bootstrapper.Warmup();
        }

        internal static string GetResourceString(int id)
        {
            return (string)Cryptography.Hashing.CryptoHelper.DecryptString(id);
        }
    }
}
