/*
 * Drives the mail part of the user settings form: it copies the form's email fields into the mail
 * manager, starts OAuth sign-in and opens its URL, sends test emails for the Google and Microsoft
 * options, and shows the tab page that matches the selected email type. Both test handlers follow
 * the same order: they check for an access token and a from-address, push the settings, refresh
 * the tokens while they are expired, and then send. The field ujqCwcdvvm holds the tokens and
 * G4vChisqD4 holds the manager, and WriteToMailManager is called again after every token change so
 * the manager gets the new token.
 */
using System;
using System.Windows.Forms;
using Act.UI;
using DevExpress.XtraEditors;
using EVLEVAN.Logging;
using CalviVex.Mail;
using DorleTro.Shared;

namespace QBImportTable.Forms
{
    public partial class UserSettingsForm : XtraForm
    {
        /// <summary>
        /// Sends a test email through the Google option, refreshing expired tokens with
        /// EmailType.Google before sending.
        /// </summary>
        private void btnEmailTest_Click(object sender, EventArgs e)
        {
            try
            {
                OAuthTokens tokens = ujqCwcdvvm;
                // The null-conditional catches both a missing tokens object and an empty access
                // token, so later code can read ujqCwcdvvm without a null check.
                if (string.IsNullOrEmpty(tokens?.AccessToken))
                {
                    MessageBox.Show("Authenticate first", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // The from-address is required only when the Google radio button is checked.
                if (r0liSoduBA.Checked && string.IsNullOrEmpty(vG1CMswJ2e.Text))
                {
                    MessageBox.Show("Enter the email address first", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Configures the manager before the refresh loop, because
                // GetTokensUsingRefreshToken is called on that same manager.
                WriteToMailManager();
                // Makes one refresh call per pass. If a refreshed token still has an ExpiresAt in
                // the past, the loop calls again, so this ends only on a future expiry, a null
                // result or an exception.
                while (DateTime.Now > ujqCwcdvvm.ExpiresAt)
                {
                    tokens = G4vChisqD4.GetTokensUsingRefreshToken(EmailType.Google, ujqCwcdvvm.RefreshToken, D3vCnPhfya.Session.ActiveUser.Login, D3vCnPhfya.Session.ActiveUser.UserId.ToString());

                    if (tokens == null)
                    {
                        MessageBox.Show("No connection to server - restart application", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    // Stores the new tokens first so that WriteToMailManager passes the refreshed
                    // token to the manager.
                    ujqCwcdvvm = tokens;
                    WriteToMailManager();
                }

                if (G4vChisqD4.SendTestEmail())
                {
                    MessageBox.Show("Test email sent", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show("Test email failed", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // On failure it writes the manager's ToString text to the Act log file at
                    // Error level.
                    Logger.MakeEventLogEntry(Logger.ActLogFile, G4vChisqD4.ToString(), LogLevel.Error);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from a refresh call, is shown as its message and
                // not rethrown.
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Copies every email control into the manager and ends with ApplySettings, so changes take
        /// effect only at that final call.
        /// </summary>
        private void WriteToMailManager()
        {
            G4vChisqD4.FromAddress = vG1CMswJ2e.Text;
            G4vChisqD4.DisplayName = BrZCPxLV3h.Text;
            G4vChisqD4.EmailTimeout = Convert.ToInt32(kDoCfqSeDD.Value);
            G4vChisqD4.BCCSelf = OdnC9kMonp.Checked;
            G4vChisqD4.AppendSignature = JZBCD7qNEv.Checked;
            G4vChisqD4.ReplyToAddress = iaMCZU48ge.Text;
            G4vChisqD4.Signature = XJjCQUgfK1.Text;
            G4vChisqD4.SendEmailReason = tjpCXLcPcm.Text;
            G4vChisqD4.FromAddress = vG1CMswJ2e.Text;

            // If none of the three radio buttons is checked, EmailType keeps its previous value.
            if (r9AiyJfxBu.Checked) G4vChisqD4.EmailType = EmailType.CloudJet;
            else if (r0liSoduBA.Checked) G4vChisqD4.EmailType = EmailType.Google;
            else if (N1UiV5KVyw.Checked) G4vChisqD4.EmailType = EmailType.Microsoft;

            // Only Google and Microsoft set OAuthToken, and both read ujqCwcdvvm, which throws if
            // it is null. The CloudJet option leaves the token as it was.
            if (r0liSoduBA.Checked) G4vChisqD4.OAuthToken = ujqCwcdvvm.Token;
            else if (N1UiV5KVyw.Checked) G4vChisqD4.OAuthToken = ujqCwcdvvm.Token;

            G4vChisqD4.ApplySettings();
        }

        private void btnEmailURL_Click(object sender, EventArgs e)
        {
            JedCO6SGQa();
            G4vChisqD4.OpenAuthUrl();
        }

        private void btnEmailOAuth_Click(object sender, EventArgs e)
        {
            svjCAmq9l9();
            // Each click replaces the manager with a new instance. StartAuth then runs with the
            // Google OAuth type and gets AuthFinished as its callback.
            G4vChisqD4 = new MailManager();
            G4vChisqD4.StartAuth(AuthFinished, OAuthType.Google);
        }

        /// <summary>
        /// Works like the Google test, but it checks the address against the Microsoft radio button
        /// and refreshes with EmailType.Microsoft.
        /// </summary>
        private void btnOffice365Test_Click(object sender, EventArgs e)
        {
            try
            {
                OAuthTokens tokens = ujqCwcdvvm;
                if (string.IsNullOrEmpty(tokens?.AccessToken))
                {
                    MessageBox.Show("Authenticate first", "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                if (N1UiV5KVyw.Checked && string.IsNullOrEmpty(vG1CMswJ2e.Text))
                {
                    MessageBox.Show("Enter the email address first", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                WriteToMailManager();
                while (DateTime.Now > ujqCwcdvvm.ExpiresAt)
                {
                    tokens = G4vChisqD4.GetTokensUsingRefreshToken(EmailType.Microsoft, ujqCwcdvvm.RefreshToken, D3vCnPhfya.Session.ActiveUser.Login, D3vCnPhfya.Session.ActiveUser.UserId.ToString());

                    if (tokens == null)
                    {
                        MessageBox.Show("No connection to server - restart application", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    ujqCwcdvvm = tokens;
                    WriteToMailManager();
                }

                if (G4vChisqD4.SendTestEmail())
                {
                    MessageBox.Show("Test email sent", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show("Test email failed", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Logger.MakeEventLogEntry(Logger.ActLogFile, G4vChisqD4.ToString(), LogLevel.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void btnOffice365URL_Click(object sender, EventArgs e)
        {
            VsVC7yZyit();
            G4vChisqD4.OpenAuthUrl();
        }

        /// <summary>
        /// Serves as the shared handler for the email-type radio buttons. If none is checked, the
        /// selected tab stays as it was.
        /// </summary>
        private void rbEmailType_CheckedChanged(object sender, EventArgs e)
        {
            if (r9AiyJfxBu.Checked)
            {
                PuHCTIJMe9.SelectedTabPage = jJXCK5d4KU;
            }
            else if (r0liSoduBA.Checked)
            {
                PuHCTIJMe9.SelectedTabPage = eXiCsQ8URE;
            }
            else if (N1UiV5KVyw.Checked)
            {
                PuHCTIJMe9.SelectedTabPage = SGqCz2x1Zj;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes aSbC2HUD6d only during explicit disposal and only if it exists, then defers
            // to the base form.
            if (disposing && aSbC2HUD6d != null)
            {
                aSbC2HUD6d.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
