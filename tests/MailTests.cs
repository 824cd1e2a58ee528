/*
 * Drives MailManager against an SMTP receiver on a local port and inspects the messages it
 * captures, or against a port where nothing listens. It covers test sends, connection and
 * credential checks, a send built from saved user settings, and the OAuth token round trip through
 * OAuthManager. SavedSettings snapshots the user's config file and puts it back on Dispose, so
 * tests that save settings leave it as it was.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalviVex.Mail;
using CalviVex.Shared.Config;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Tests in this collection run one at a time, because they read and write the same per-user
    /// settings file.
    /// </summary>
    [Collection("QSales settings")]
    public class MailTests
    {
        /// <summary>
        /// The receiver is built with this user and password and accepts logins only with them. The
        /// sender address is the same, so test mails go to the account itself.
        /// </summary>
        private const string User = "sender@example.test";
        private const string Password = "s3cret";

        /// <summary>The settings of a plain SMTP account, as the settings screens fill them in.</summary>
        private static MailManager Manager(int port, string password)
        {
            // Builds a plain SMTP account with SSL and TLS off, matching the receiver, which
            // speaks unencrypted SMTP.
            MailManager manager = new MailManager
            {
                EmailType = EmailType.SMTP,
                EmailFrom = "Sales Desk",
                EmailAddress = User,
                SMTPHost = "127.0.0.1",
                SMTPPort = port,
                SMTPUsername = User,
                SMTPPassword = password,
                UseSSL = false,
                UseTLS = false
            };
            // Called after every property has been set, before any send or check uses the manager.
            manager.ReloadSMTPSettings();
            return manager;
        }

        [Fact]
        public void SendTestEmailDeliversToTheSmtpServer()
        {
            using (SmtpReceiver server = new SmtpReceiver(User, Password))
            {
                // A test send is expected to return true and to leave exactly one message at the
                // server.
                Assert.True(Manager(server.Port, Password).SendTestEmail());

                ReceivedMail mail = Assert.Single(server.Messages);
                Assert.Equal(User, mail.From);
                // The envelope recipient is the account's own address.
                Assert.Equal(new[] { User }, mail.To);
                Assert.Equal("Test email", mail.Message.Subject);
                Assert.Equal("\"Sales Desk\" <sender@example.test>", mail.Message.From.ToString());
                Assert.Equal("Test email", mail.Message.HtmlBody.Trim());
            }
        }

        [Fact]
        public void ConnectionAndCredentialChecksReportTheServersAnswer()
        {
            using (SmtpReceiver server = new SmtpReceiver(User, Password))
            {
                MailManager good = Manager(server.Port, Password);
                Assert.True(good.TestSMTPConnection());
                Assert.True(good.TestSMTPCredential());
                // Only the credential check leaves a message, with this marker subject; the
                // connection check sends none.
                Assert.Equal("|||!@#$testing$#@!|||", Assert.Single(server.Messages).Message.Subject);

                // A wrong password still reaches the server, but the login is refused.
                MailManager wrong = Manager(server.Port, "wrong");
                // A wrong password still lets the connection test pass, because it does not log
                // in.
                Assert.True(wrong.TestSMTPConnection());
                Assert.False(wrong.TestSMTPCredential());
                Assert.Contains("Authentication credentials invalid", wrong.LastError);
                Assert.False(wrong.SendTestEmail());
                // A refused login sends nothing, so the count stays at the one message from the
                // good account.
                Assert.Single(server.Messages);
            }

            // Nothing listens on the host and port: the connection test fails with the reason.
            MailManager unreachable = Manager(SmtpReceiver.ClosedPort(), Password);
            Assert.False(unreachable.TestSMTPConnection());
            // The error text is expected to be tagged with the failing check and to carry the
            // socket's refusal reason.
            Assert.Contains("<VerifySmtpConnection>", unreachable.LastError);
            Assert.Contains("refused", unreachable.LastError, StringComparison.OrdinalIgnoreCase);
        }

        [Fact]
        public void SendEmailWithTheSavedSettingsCarriesRecipientsAndAttachments()
        {
            string attachment = Path.Combine(Path.GetTempPath(), "Quote1001.pdf");
            File.WriteAllText(attachment, "%PDF-1.4 quote 1001");
            using (SavedSettings saved = new SavedSettings())
            using (SmtpReceiver server = new SmtpReceiver(User, Password))
            {
                // The preferences are saved through UserSettingsManager and loaded back into a new
                // manager, so the mail goes out from the stored values.
                UserConfigItem config = new UserConfigItem();
                config.EmailPreferences = new EmailPreferences
                {
                    DisplayName = "Sales Desk", EmailAddress = User, SMTPServer = "127.0.0.1", SMTPPort = server.Port,
                    SMTPUsername = User, SMTPPassword = Password, EmailType = EmailType.SMTP
                };
                new UserSettingsManager().SaveConfig(config);

                // As the quoting add-in's send does: the manager is filled from the saved preferences.
                EmailPreferences pref = new UserSettingsManager().LoadConfig().EmailPreferences;
                // The pref SSL and TLS flags are not set above, so they keep their defaults,
                // matching the unencrypted receiver.
                MailManager manager = new MailManager
                {
                    EmailAddress = pref.EmailAddress, EmailFrom = pref.DisplayName, SMTPHost = pref.SMTPServer,
                    SMTPUsername = pref.SMTPUsername, SMTPPassword = pref.SMTPPassword, UseTLS = pref.SMTPTLS,
                    UseSSL = pref.SMTPSSL, SMTPPort = (int)pref.SMTPPort, EmailType = pref.EmailType
                };
                manager.ReloadSMTPSettings();

                // An attachment that cannot be read is only logged; the mail goes out without it.
                string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
                // Arguments in order: To, CC, BCC, subject, HTML body, an HTML flag, reply-to, and
                // attachment paths. The second path points to a file that does not exist.
                Assert.True(manager.SendEmail(new List<string> { "buyer@example.test" }, new List<string> { "boss@example.test" },
                    new List<string> { "audit@example.test" }, "Quote 1001", "<p>Your quote</p>", true, "replies@example.test",
                    new List<string> { attachment, missing }));

                ReceivedMail mail = Assert.Single(server.Messages);
                // Envelope recipients cover To, CC and BCC alike: three addresses.
                Assert.Equal(new[] { "buyer@example.test", "boss@example.test", "audit@example.test" }, mail.To);
                Assert.Equal("Quote 1001", mail.Message.Subject);
                Assert.Equal("replies@example.test", mail.Message.ReplyTo.Mailboxes.Single().Address);
                // The BCC address reaches the server but does not appear in the message's headers.
                Assert.Empty(mail.Message.Bcc);
                Assert.Contains("<p>Your quote</p>", mail.Message.HtmlBody);
                // Only the readable file is attached. Its name and decoded content must match what
                // was written.
                MimeKit.MimePart part = (MimeKit.MimePart)mail.Message.Attachments.Single();
                Assert.Equal("Quote1001.pdf", part.FileName);
                using (MemoryStream content = new MemoryStream())
                {
                    part.Content.DecodeTo(content);
                    Assert.Equal("%PDF-1.4 quote 1001", System.Text.Encoding.ASCII.GetString(content.ToArray()));
                }
            }
            File.Delete(attachment);
        }

        [Fact]
        public void SignInGivesTokensThatAreKeptEncryptedAndReadBack()
        {
            string database = "MailTests-" + Guid.NewGuid().ToString("N");
            Guid userId = Guid.NewGuid();
            try
            {
                OAuthTokens signedIn = null;
                // The callback receives the tokens. The test reads them right after StartAuth
                // returns, so the callback must have run by then.
                new MailManager().StartAuth(tokens => signedIn = tokens, OAuthType.Google);
                Assert.False(string.IsNullOrEmpty(signedIn.AccessToken));
                Assert.False(string.IsNullOrEmpty(signedIn.RefreshToken));
                Assert.True(signedIn.ExpiryTime > DateTimeOffset.Now);

                OAuthManager store = new OAuthManager(database, userId);
                Assert.True(store.SaveConfig(signedIn));
                // The tokens file lives under AppData\QSales\<database>, named with the user's ID
                // followed by gmail_oauth.json.
                string expectedPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QSales", database, userId + "gmail_oauth.json");
                Assert.Equal(expectedPath, store.ConfigFilePath);
                // The stored file must not contain the access token as plain text.
                Assert.DoesNotContain(signedIn.AccessToken, File.ReadAllText(expectedPath));

                OAuthTokens loaded = new OAuthManager(database, userId).LoadConfig();
                Assert.Equal(signedIn.AccessToken, loaded.AccessToken);
                Assert.Equal(signedIn.RefreshToken, loaded.RefreshToken);
                Assert.Equal(signedIn.ExpiryTime, loaded.ExpiryTime);

                // An expired token is refreshed on a new manager (as the send paths do) and saved.
                OAuthTokens refreshed = new MailManager().RefreshAndSaveTokens(EmailType.Google, loaded.RefreshToken, database, userId);
                // Refreshing must produce a new access token, and that token must be the one
                // stored.
                Assert.NotEqual(signedIn.AccessToken, refreshed.AccessToken);
                Assert.Equal(refreshed.AccessToken, new OAuthManager(database, userId).LoadConfig().AccessToken);
            }
            finally
            {
                // Removes the whole per-database folder, even when an assertion failed.
                Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QSales", database), true);
            }
        }
    }

    /// <summary>Keeps the user's %APPDATA%\QSales\config.json as it was before a test.</summary>
    internal sealed class SavedSettings : IDisposable
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so the path is known when the
        /// snapshot is taken.
        /// </summary>
        private readonly string path = new UserSettingsManager().sConfigPath;
        private readonly byte[] before;

        public SavedSettings()
        {
            // A null snapshot means no config file existed before the test.
            this.before = File.Exists(this.path) ? File.ReadAllBytes(this.path) : null;
        }

        public void Dispose()
        {
            // Puts back the previous bytes. If no file existed before, it deletes any file the
            // test created.
            if (this.before != null)
                File.WriteAllBytes(this.path, this.before);
            else if (File.Exists(this.path))
                File.Delete(this.path);
        }
    }
}
