/*
 * Sends mail for one configured account, either through a Chilkat SMTP client or, for Google
 * accounts, by posting the message to the Gmail API, and obtains or refreshes OAuth tokens for
 * Microsoft and Google accounts. Callers set the public properties and then call
 * ReloadSMTPSettings, which copies them into the shared mailman. The send and test methods all
 * read that shared state, and even the Gmail path takes its bearer token from it. OAuth runs
 * through an OAuthFramework kept in a field. StartAuth begins an interactive flow that reports
 * back through a stored callback, while RefreshToken and RefreshAndSaveTokens exchange a refresh
 * token for new tokens, and the latter also persists them.
 */
using EVLEVAN.OAuth;
using EVLEVAN.OAuth.Enums;
using EVLEVAN.OAuth.Events;
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using System.Text;
using EVLEVAN.Logging;

namespace CalviVex.Mail
{
    public partial class MailManager
    {
        /// <summary>
        /// Passed to UnlockComponent on each of the three Chilkat objects in the constructor.
        /// </summary>
        private const string ComponentUnlockCode = "YOUR_CHILKAT_UNLOCK_CODE";

        /// <summary>
        /// Holds the SMTP settings applied by ReloadSMTPSettings and the OAuth access token.
        /// LastError reads its error XML, and SendGoogleEmail reads its token.
        /// </summary>
        private Chilkat.MailMan mailman;
        private Chilkat.Imap imap;
        private Chilkat.Bounce bounce;
        /// <summary>
        /// Set by StartAuth on every call, or created lazily by RefreshToken when still null.
        /// </summary>
        private OAuthFramework oauth;
        /// <summary>
        /// Only the callback from the most recent StartAuth call is kept, and
        /// Oauth_OnOAuthCompleted invokes it.
        /// </summary>
        private Action<OAuthTokens> authFinished;

        /// <summary>
        /// Reflects the mailman's last operation only, so after a failed Gmail API send it does not
        /// describe that failure.
        /// </summary>
        public string LastError { get { return this.mailman.LastErrorXml; } }
        public EmailType EmailType { get; set; }
        public string EmailFrom { get; set; }
        public string EmailAddress { get; set; }
        public string SMTPHost { get; set; }
        public int SMTPPort { get; set; }
        public int IMAPPort { get; set; }
        public string SMTPUsername { get; set; }
        public string SMTPPassword { get; set; }
        public bool UseSSL { get; set; }
        public bool UseTLS { get; set; }
        public string OAuthAccessToken { get; set; }

        public MailManager()
        {
            try
            {
                this.mailman = new Chilkat.MailMan();
                this.mailman.UnlockComponent(ComponentUnlockCode);
                // Turns off Chilkat's automatic adjustment of SMTP settings, so the host, port and
                // SSL/TLS values set in ReloadSMTPSettings are used exactly as given.
                this.mailman.AutoFix = false;
                this.imap = new Chilkat.Imap();
                this.imap.UnlockComponent(ComponentUnlockCode);
                this.bounce = new Chilkat.Bounce();
                this.bounce.UnlockComponent(ComponentUnlockCode);
            }
            catch (Exception ex)
            {
                // The message includes whether the mailman reports itself unlocked, to separate a
                // licensing failure from another construction error.
                throw new Exception("Error create new mail manager.\r\n" + this.mailman.IsUnlocked().ToString() + "\r\nMessage: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Must run after the properties change and before any send or test, because the mailman
        /// only learns the settings here. The Microsoft and Google branches authenticate with the
        /// OAuth token on port 587 with STARTTLS and never set a password. An EmailType that
        /// matches none of the three branches leaves the mailman unchanged.
        /// </summary>
        public void ReloadSMTPSettings()
        {
            if (this.EmailType == EmailType.SMTP)
            {
                this.mailman.SmtpUsername = this.SMTPUsername;
                this.mailman.SmtpPassword = this.SMTPPassword;
                this.mailman.SmtpHost = this.SMTPHost;
                this.mailman.SmtpPort = this.SMTPPort;
                this.mailman.SmtpSsl = this.UseSSL;
                this.mailman.StartTLS = this.UseTLS;
            }
            else if (this.EmailType == EmailType.Microsoft)
            {
                this.mailman.OAuth2AccessToken = this.OAuthAccessToken;
                this.mailman.SmtpUsername = this.EmailAddress;
                this.mailman.SmtpHost = "smtp.office365.com";
                this.mailman.SmtpPort = 587;
                this.mailman.StartTLS = true;
            }
            else if (this.EmailType == EmailType.Google)
            {
                this.mailman.OAuth2AccessToken = this.OAuthAccessToken;
                this.mailman.SmtpUsername = this.EmailAddress;
                this.mailman.SmtpHost = "smtp.gmail.com";
                this.mailman.SmtpPort = 587;
                this.mailman.StartTLS = true;
            }
            if (string.IsNullOrWhiteSpace(this.EmailFrom))
                this.EmailFrom = this.EmailAddress;
        }

        public void DisconnectSMTP()
        {
            Chilkat.MailMan mailMan = this.mailman;
            // Does nothing when the mailman is null. The close result is not returned.
            bool? closeSmtpConnection = mailMan != null ? new bool?(mailMan.CloseSmtpConnection()) : new bool?();
        }

        /// <summary>
        /// Each call makes a new framework and keeps only the latest callback; CancelOAuth uses
        /// this.oauth and fails with a null reference until StartAuth has run once.
        /// </summary>
        public void StartAuth(Action<OAuthTokens> authFinished, OAuthType t)
        {
            this.authFinished = authFinished;
            this.oauth = new OAuthFramework();
            this.oauth.OnOAuthCompleted += new OAuthFramework.OAuthCompletedEventHandler(this.Oauth_OnOAuthCompleted);
            this.oauth.StartOAuth((EVLEVAN.OAuth.Enums.OAuthType)t);
        }

        /// <summary>
        /// An error logs the provider's JSON details and passes null to the callback. Success
        /// copies the three token fields into a new OAuthTokens, so the callback always gets either
        /// null or a fully populated object.
        /// </summary>
        private void Oauth_OnOAuthCompleted(object sender, OAuthCompletedEventArgs e)
        {
            OAuthTokens result = (OAuthTokens)null;
            if (e.IsError)
            {
                Logger.Instance.Log(e.ErrorDetailsJson, LogLevel.Error);
                this.authFinished((OAuthTokens)null);
            }
            else
            {
                result = new OAuthTokens()
                {
                    AccessToken = e.OAuthTokens.AccessToken,
                    RefreshToken = e.OAuthTokens.RefreshToken,
                    ExpiryTime = e.OAuthTokens.ExpiryTime
                };
                this.authFinished(result);
            }
        }

        public void CancelOAuth()
        {
            this.oauth.CancelOAuth();
        }

        public bool SendTestEmail()
        {
            try
            {
                using (Chilkat.Email email = new Chilkat.Email())
                {
                    email.From = this.EmailFrom + "<" + this.EmailAddress + ">";
                    email.Subject = "Test email";
                    email.AddTo(this.EmailFrom, this.EmailAddress);
                    email.SetHtmlBody("Test email");
                    if (this.EmailType == EmailType.Google)
                    {
                        // Blocks on the async Gmail call. Any exception it throws arrives wrapped
                        // in an AggregateException, which the catch below unwraps.
                        return Task.Run(() => this.SendGoogleEmail(email)).Result;
                    }
                    return this.mailman.SendEmail(email);
                }
            }
            catch (Exception e)
            {
                // For OAuth account types, the inner exception, such as the Gmail API error
                // carrying the response body, is surfaced directly. SMTP errors get the mailman's
                // error XML added instead.
                if (e.InnerException != null && this.EmailType != EmailType.SMTP)
                    throw e.InnerException;
                throw new Exception("Error occurred while trying to send email.\r\n" + this.LastError + "\r\nMessage: " + e.Message, e);
            }
        }

        public OAuthTokens RefreshAndSaveTokens(
          EmailType emailType,
          string refreshToken,
          string databaseName,
          Guid currentUserId)
        {
            // Subtracts one from the EmailType value before casting it to OAuthType. For example,
            // an EmailType with underlying value 2 becomes OAuthType value 1.
            OAuthTokens oauthTokens = this.RefreshToken((OAuthType)(emailType - 1), refreshToken);
            string str = oauthTokens == null ? (string)null : oauthTokens.AccessToken;
            // Tokens are saved only when a non-empty access token came back. Otherwise nothing is
            // stored and null is returned.
            if (!string.IsNullOrEmpty(str))
            {
                new OAuthManager(databaseName, currentUserId).SaveConfig(oauthTokens);
                return oauthTokens;
            }
            return (OAuthTokens)null;
        }

        public OAuthTokens RefreshToken(OAuthType emailType, string refreshToken)
        {
            // Lets a refresh run without StartAuth having been called first.
            if (this.oauth == null)
                this.oauth = new OAuthFramework();
            EVLEVAN.OAuth.OAuthTokens tokens = this.oauth.RefreshToken((EVLEVAN.OAuth.Enums.OAuthType)emailType, refreshToken);
            string str = tokens == null ? (string)null : tokens.AccessToken;
            // A null result and a result with an empty access token are both treated as failure
            // and reported as null.
            if (string.IsNullOrEmpty(str))
                return (OAuthTokens)null;

            return new OAuthTokens()
            {
                AccessToken = tokens.AccessToken,
                RefreshToken = tokens.RefreshToken,
                ExpiryTime = tokens.ExpiryTime
            };
        }

        /// <summary>
        /// Returns false, after logging, when the send itself reports failure. It returns true on
        /// success. Every exception, including the empty-recipient check, is rethrown wrapped with
        /// the mailman's error XML.
        /// </summary>
        public bool SendEmail(
          List<string> lstRecipient,
          List<string> lstCC,
          List<string> lstBCC,
          string subject,
          string body,
          bool changeReplyTo,
          string replyToAddress,
          List<string> attachments)
        {
            try
            {
                if (lstRecipient == null || lstRecipient.Count == 0)
                    throw new Exception("Recipient cannot be empty!");
                using (Chilkat.Email email = new Chilkat.Email())
                {
                    email.SetHtmlBody(body);
                    email.Subject = subject;
                    email.From = this.EmailFrom + "<" + this.EmailAddress + ">";
                    if (changeReplyTo)
                        email.ReplyTo = replyToAddress;
                    foreach (string recipient in lstRecipient)
                        email.AddTo(recipient, recipient);
                    foreach (string cc in lstCC)
                        email.AddCC(cc, cc);
                    foreach (string bcc in lstBCC)
                        email.AddBcc(bcc, bcc);
                    if (attachments != null)
                    {
                        foreach (string attachment in attachments)
                        {
                            email.AddFileAttachment(attachment);
                            // A failed attachment is only logged, and the message is still sent
                            // without it.
                            if (!email.LastMethodSuccess)
                                Logger.Instance.Log("Failed to add attachment: " + attachment + ". Error: " + email.LastErrorText);
                        }
                    }
                    EmailType emailType = this.EmailType;
                    // Google accounts send through the Gmail API, and all other types send through
                    // the SMTP mailman.
                    bool flag = emailType == EmailType.Google ? Task.Run(() => this.SendGoogleEmail(email)).Result : this.mailman.SendEmail(email);
                    if (!flag)
                    {
                        Chilkat.MailMan mailman = this.mailman;
                        Logger.Instance.Log("Failed to send email: " + mailman.LastErrorText, LogLevel.Error);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error occurred while trying to send email.\r\n" + this.LastError + "\r\nMessage: " + ex.ToString(), ex);
            }
            return true;
        }

        private async Task<bool> SendGoogleEmail(Chilkat.Email email)
        {
            // Adds the current body as an HTML alternative before the MIME is serialized.
            email.AddHtmlAlternativeBody(email.Body);
            Chilkat.StringBuilder sb = new Chilkat.StringBuilder();
            email.GetMimeSb(sb);
            // The whole MIME text is base64-encoded and placed in the "raw" field of the JSON
            // request body, which is the form the Gmail send endpoint accepts.
            sb.Encode("base64", "utf-8");
            Chilkat.JsonObject jsonObject = new Chilkat.JsonObject();
            jsonObject.UpdateSb("raw", sb);
            string requestUri = "https://gmail.googleapis.com/gmail/v1/users/me/messages/send";
            string str1 = "";
            using (HttpClient client = new HttpClient())
            {
                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, requestUri))
                {
                    request.Headers.Add("Accept", "application/json");
                    // Uses the token that ReloadSMTPSettings stored on the mailman, so that method
                    // must have run with a valid Google token.
                    request.Headers.Add("Authorization", "Bearer " + this.mailman.OAuth2AccessToken);
                    request.Content = (HttpContent)new StringContent(((object)jsonObject).ToString(), System.Text.Encoding.UTF8, "application/json");
                    HttpResponseMessage response = await client.SendAsync(request);
                    str1 = await response.Content.ReadAsStringAsync();
                    // Only HTTP 200 counts as success. Any other status throws with the response
                    // body in the message.
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                        return true;
                }
                throw new Exception("Error occurred while trying to send email.\r\n" + str1);
            }
        }

        public bool TestSMTPConnection()
        {
            // Depends on ReloadSMTPSettings having set the host, port and TLS options first.
            return this.mailman.VerifySmtpConnection();
        }

        /// <summary>
        /// Checks credentials by actually sending a message from the account to its own address
        /// through the mailman. This uses SMTP even for Google accounts.
        /// </summary>
        public bool TestSMTPCredential()
        {
            Chilkat.Email email = new Chilkat.Email();
            email.AddTo(EmailAddress, EmailAddress);
            email.FromName = EmailFrom;
            email.FromAddress = EmailAddress;
            email.Subject = "|||!@#$testing$#@!|||";
            email.Body = "|||!@#$testing$#@!|||";
            return this.mailman.SendEmail(email);
        }
    }
}
