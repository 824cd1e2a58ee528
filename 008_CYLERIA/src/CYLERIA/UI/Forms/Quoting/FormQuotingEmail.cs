/*
 * Shows a dialog where the user reviews and sends a quote by email, then logs the send as an
 * email-sent history on the opportunity. The caller fills Opp, QuoteFile, Email, Subject and Body
 * before showing the form, and the Load handler copies them into the editors and attaches the
 * quote file. Send builds a MailManager from the user's saved email preferences and, for non-SMTP
 * types, from stored OAuth tokens, refreshing them when expired. A successful send records the
 * history and returns OK to the caller. Any failure is logged and shown as a warning, and the form
 * stays open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalviVex.Mail;
using CalviVex.Shared.Config;
using Act.Framework.Histories;
using Act.Framework.Opportunities;
using DevExpress.XtraEditors;
using Quoting4ActLanguage;
using System.Linq;
using Act.UI;
using Cryptography.Hashing;
using CYLERIA.Lang.Quoting;

namespace CYLERIA.UI.Forms.Quoting
{
    public class FormQuotingEmail : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Taken from ActApplication.Instance in the constructor; its ActFramework supplies the
        /// current database and user for OAuth tokens and for the history record.
        /// </summary>
        ActApplication actApplication1;
        Opportunity _opp;
        string _QuoteFile;
        string email;
        string subject;
        string body;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton btnSend;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.LabelControl lblTo;
        private DevExpress.XtraEditors.TextEdit txtEmail;
        private DevExpress.XtraEditors.LabelControl lblSubject;
        private DevExpress.XtraEditors.TextEdit txtSubject;
        private DevExpress.XtraEditors.LabelControl lblBody;
        private DevExpress.XtraRichEdit.RichEditControl richFormattedBodyToField;
        private WindowsFormsApplication1.AttachmentsEditor kosAttachments;
        private DevExpress.XtraEditors.LabelControl lblAttachments;

        /// <summary>
        /// These properties are read only by the Load handler, so they must be set before the form
        /// is shown to take effect.
        /// </summary>
        public Opportunity Opp { get => _opp; set => _opp = value; }
        public string QuoteFile { get => _QuoteFile; set => _QuoteFile = value; }
        public string Email { get => email; set => email = value; }
        public string Subject { get => subject; set => subject = value; }
        public string Body { get => body; set => body = value; }

        public FormQuotingEmail()
        {
            InitializeComponent();

            actApplication1 = ActApplication.Instance;
        }

        /// <summary>
        /// Any exception here, for example from adding the quote file as an attachment, is reported
        /// and the form closes without letting the user send.
        /// </summary>
        private void FormQuotingEmail_Load(object sender, EventArgs e)
        {
            try
            {
                //autofill info
                this.txtEmail.Text = Email;
                this.txtSubject.Text = Subject;
                this.richFormattedBodyToField.Text = Body;
                this.kosAttachments.AddFile(QuoteFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.MessageCaptions.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            CalviVex.Mail.MailManager mm = new CalviVex.Mail.MailManager();
            CalviVex.Mail.OAuthTokens OAuthTokens = new CalviVex.Mail.OAuthTokens();
            try
            {
                var emailPref = (new CalviVex.Shared.Config.UserSettingsManager()).LoadConfig().EmailPreferences;

                mm.EmailAddress = emailPref.EmailAddress;
                mm.EmailFrom = emailPref.DisplayName;
                mm.SMTPHost = emailPref.SMTPServer;
                mm.SMTPUsername = emailPref.SMTPUsername;
                mm.SMTPPassword = emailPref.SMTPPassword;
                mm.UseTLS = emailPref.SMTPTLS;
                mm.UseSSL = emailPref.SMTPSSL;
                mm.SMTPPort = (int)emailPref.SMTPPort;
                mm.EmailType = emailPref.EmailType;

                // Only non-SMTP email types use OAuth, and the access token comes from the
                // per-database, per-user stored tokens. When no tokens are stored, an empty
                // OAuthTokens is used.
                if (mm.EmailType != EmailType.SMTP)
                {
                    var om = new OAuthManager(actApplication1.ActFramework.CurrentDatabase, actApplication1.ActFramework.CurrentUser.ID);
                    OAuthTokens = om.LoadConfig() ?? new OAuthTokens();
                    mm.OAuthAccessToken = OAuthTokens.AccessToken;

                    // An expired token is refreshed and saved; if the refresh yields no access
                    // token, the exception sends control to the catch block and nothing is sent.
                    if (System.DateTimeOffset.Now > OAuthTokens.ExpiryTime)
                    {
                        OAuthTokens = mm.RefreshAndSaveTokens(mm.EmailType, OAuthTokens.RefreshToken, actApplication1.ActFramework.CurrentDatabase, actApplication1.ActFramework.CurrentUser.ID);

                        if (OAuthTokens == null || string.IsNullOrEmpty(OAuthTokens.AccessToken))
                            throw new Exception(CryptoHelper.DecryptString(4498));

                        mm.OAuthAccessToken = OAuthTokens.AccessToken;
                    }
                }

                List<string> Attachments = new List<string>();
                Attachments = this.txtEmail.Text.Split(new char[] { ';', ',' }).ToList();

                mm.ReloadSMTPSettings();
                // CC and BCC are passed as empty lists. The body goes out as HTML, while the
                // history later stores its plain text.
                if (mm.SendEmail(Attachments, new List<string>(), new List<string>(), this.txtSubject.Text, this.richFormattedBodyToField.HtmlText, false, string.Empty, this.kosAttachments.GetFiles()))
                {
                    MessageBox.Show(CryptoHelper.DecryptString(4630), Resources.MessageCaptions.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    //record a history
                    History insHistory = actApplication1.ActFramework.Histories.CreateHistory();
                    // Links the history to the single opportunity given through Opp.
                    insHistory.OpportunityList = actApplication1.ActFramework.Opportunities.GetOpportunityAsOpportunityList(Opp);
                    insHistory.HistoryType = new HistoryType(SystemHistoryType.EmailSent);
                    // The history attachment is always QuoteFile, stored under its file name, even
                    // if the user changed the attachments in the editor.
                    insHistory.Attachment = actApplication1.ActFramework.SupplementalFileManager.CreateAttachment(Act.Framework.SupplementalFiles.AttachmentMate.History, this.QuoteFile, System.IO.Path.GetFileName(QuoteFile), false);

                    //make sure histories has a valid user id, so the histories window will display it
                    insHistory.ManageUserID = actApplication1.ActFramework.CurrentUser.ID;
                    insHistory.CreateUserID = actApplication1.ActFramework.CurrentUser.ID;

                    // Start and end are both set to the send time, so the history has zero
                    // duration.
                    insHistory.StartTime = System.DateTime.Now;
                    insHistory.EndTime = System.DateTime.Now;
                    insHistory.Regarding = this.txtSubject.Text;
                    insHistory.Details = this.richFormattedBodyToField.Text;

                    insHistory.Update();

                    // With ShowDialog, setting DialogResult closes the form and returns OK; the
                    // failure path leaves it unset so the dialog stays open.
                    this.DialogResult = DialogResult.OK;
                }
                else
                    throw new Exception(mm.LastError);
            }
            catch (Exception ex)
            {
                // The full exception text goes to the log, while the user sees only a generic
                // localized message.
                Act4Quote.Logger.Instance.Log(ex.ToString(), Act4Quote.LogLevel.ERROR);
                MessageBox.Show(
                     Labels.GetMessageText(Labels.Values.Quo4Act_SendingEmailError),
                     Resources.MessageCaptions.Title,
                     MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed-size, non-resizable dialog layout. The BeginInit/EndInit and
        /// SuspendLayout/ResumeLayout pairs keep layout from running until every control is
        /// configured.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormQuotingEmail));
            this.lblTo = new DevExpress.XtraEditors.LabelControl();
            this.txtEmail = new DevExpress.XtraEditors.TextEdit();
            this.lblSubject = new DevExpress.XtraEditors.LabelControl();
            this.txtSubject = new DevExpress.XtraEditors.TextEdit();
            this.lblBody = new DevExpress.XtraEditors.LabelControl();
            this.richFormattedBodyToField = new DevExpress.XtraRichEdit.RichEditControl();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnSend = new DevExpress.XtraEditors.SimpleButton();
            this.lblAttachments = new DevExpress.XtraEditors.LabelControl();
            this.kosAttachments = new WindowsFormsApplication1.AttachmentsEditor();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTo
            // 
            this.lblTo.Location = new System.Drawing.Point(20, 15);
            this.lblTo.Name = CryptoHelper.DecryptString(2726);
            this.lblTo.Size = new System.Drawing.Size(12, 13);
            this.lblTo.TabIndex = 7;
            this.lblTo.Text = CryptoHelper.DecryptString(4802);
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(92, 12);
            this.txtEmail.Name = CryptoHelper.DecryptString(4810);
            this.txtEmail.Size = new System.Drawing.Size(737, 20);
            this.txtEmail.TabIndex = 8;
            // 
            // lblSubject
            // 
            this.lblSubject.Location = new System.Drawing.Point(20, 41);
            this.lblSubject.Name = CryptoHelper.DecryptString(2904);
            this.lblSubject.Size = new System.Drawing.Size(36, 13);
            this.lblSubject.TabIndex = 7;
            this.lblSubject.Text = CryptoHelper.DecryptString(4822);
            // 
            // txtSubject
            // 
            this.txtSubject.Location = new System.Drawing.Point(92, 38);
            this.txtSubject.Name = CryptoHelper.DecryptString(4840);
            this.txtSubject.Size = new System.Drawing.Size(737, 20);
            this.txtSubject.TabIndex = 8;
            // 
            // lblBody
            // 
            this.lblBody.Location = new System.Drawing.Point(20, 141);
            this.lblBody.Name = CryptoHelper.DecryptString(2832);
            this.lblBody.Size = new System.Drawing.Size(51, 13);
            this.lblBody.TabIndex = 7;
            this.lblBody.Text = CryptoHelper.DecryptString(4862);
            // 
            // richFormattedBodyToField
            // 
            this.richFormattedBodyToField.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.richFormattedBodyToField.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.richFormattedBodyToField.Location = new System.Drawing.Point(20, 160);
            this.richFormattedBodyToField.Name = CryptoHelper.DecryptString(4886);
            this.richFormattedBodyToField.Options.HorizontalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.richFormattedBodyToField.Options.VerticalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.richFormattedBodyToField.Size = new System.Drawing.Size(809, 245);
            this.richFormattedBodyToField.TabIndex = 9;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Appearance.Font = new System.Drawing.Font(CryptoHelper.DecryptString(3610), 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnClose.Appearance.Options.UseFont = true;
            this.btnClose.Appearance.Options.UseForeColor = true;
            this.btnClose.Location = new System.Drawing.Point(755, 433);
            this.btnClose.LookAndFeel.SkinName = CryptoHelper.DecryptString(3628);
            this.btnClose.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnClose.Name = CryptoHelper.DecryptString(4232);
            this.btnClose.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnClose.Size = new System.Drawing.Size(74, 33);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = CryptoHelper.DecryptString(4254);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSend
            // 
            this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSend.Appearance.Font = new System.Drawing.Font(CryptoHelper.DecryptString(3610), 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSend.Appearance.ForeColor = System.Drawing.Color.Black;
            this.btnSend.Appearance.Options.UseFont = true;
            this.btnSend.Appearance.Options.UseForeColor = true;
            this.btnSend.Location = new System.Drawing.Point(657, 433);
            this.btnSend.LookAndFeel.SkinName = CryptoHelper.DecryptString(3628);
            this.btnSend.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnSend.Name = CryptoHelper.DecryptString(4902);
            this.btnSend.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this.btnSend.Size = new System.Drawing.Size(92, 33);
            this.btnSend.TabIndex = 6;
            this.btnSend.Text = CryptoHelper.DecryptString(4930);
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // lblAttachments
            // 
            this.lblAttachments.Location = new System.Drawing.Point(20, 67);
            this.lblAttachments.Name = CryptoHelper.DecryptString(3410);
            this.lblAttachments.Size = new System.Drawing.Size(61, 13);
            this.lblAttachments.TabIndex = 7;
            this.lblAttachments.Text = CryptoHelper.DecryptString(4954);
            // 
            // kosAttachments
            // 
            this.kosAttachments.Location = new System.Drawing.Point(92, 67);
            this.kosAttachments.Name = CryptoHelper.DecryptString(4980);
            this.kosAttachments.Size = new System.Drawing.Size(737, 68);
            this.kosAttachments.TabIndex = 10;
            // 
            // FormQuotingEmail
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(841, 478);
            this.Controls.Add(this.kosAttachments);
            this.Controls.Add(this.richFormattedBodyToField);
            this.Controls.Add(this.txtSubject);
            this.Controls.Add(this.lblBody);
            this.Controls.Add(this.lblAttachments);
            this.Controls.Add(this.lblSubject);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSend);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject(CryptoHelper.DecryptString(5020))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = CryptoHelper.DecryptString(5090);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = CryptoHelper.DecryptString(5126);
            this.Load += new System.EventHandler(this.FormQuotingEmail_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
