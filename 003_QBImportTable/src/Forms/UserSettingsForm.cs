/*
 * Lets a user edit, test and save mail and message-template settings. On load it fills the
 * controls from the stored UserConfigItem, or from a fresh one when none is stored. Save builds a
 * new UserConfigItem from the controls and hands it to UserSettingsManager. The test button checks
 * the values currently typed in, not the stored ones. Authorize starts an OAuth2 flow whose
 * callback, AuthFinished, saves the returned tokens through an OAuthManager built from the Act
 * framework's token key and value, the same pair the test uses to read them back.
 */
using CalviVex.Mail;
using Act.UI;
using KQC.Logging;
using CalviVex.Shared;
using CalviVex.Shared.Config;
using QBImportTable.Classes;
using QSalesForAct.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using DevExpress.XtraTab;
using DevExpress.XtraWaitForm;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace QBImportTable.Forms
{
    public partial class UserSettingsForm : XtraForm
    {
        /// <summary>
        /// Replaced, not reused, by each test or authorization, so it holds whichever MailManager
        /// was created last.
        /// </summary>
        private MailManager _manager;
        /// <summary>
        /// Set by the test from the stored tokens, and by AuthFinished from newly granted ones.
        /// </summary>
        private OAuthTokens _tokens;
        /// <summary>
        /// Cast once when the form is constructed; supplies the token key and value for every
        /// OAuthManager built here.
        /// </summary>
        private ActApplication _application = (ActApplication)ActApp.Application;

        private IContainer components;
        private FormAssistant formAssistant;
        private XtraTabControl tabs;
        private XtraTabPage tabEmail;
        private SimpleButton btnTestSettings;
        private CheckEdit chkAddLog;
        private CheckEdit chkImpersonate;
        private CheckEdit chkOption;
        private SpinEdit spinRetryInterval;
        internal TextEdit txtDefaultEmail;
        private LabelControl lblDefaultEmail;
        private LabelControl lblRetryInterval;
        internal TextEdit txtSmtpServer;
        private LabelControl lblSmtpServer;
        internal TextEdit txtSmtpPort;
        private LabelControl lblSmtpPort;
        internal TextEdit txtPop3Server;
        private LabelControl lblPop3Server;
        internal TextEdit txtPop3Port;
        private LabelControl lblPop3Port;
        private XtraTabPage tabTemplate;
        private SimpleButton btnEditTemplate;
        private SimpleButton btnManageTemplates;
        private SimpleButton btnSave;
        private LabelControl lblTemplate;
        private LabelControl lblTemplateInfo;
        private RichEditControl richTemplate;
        private SimpleButton btnClose;
        private Label lblInfo;
        private XtraTabControl emailTypeTabs;
        private XtraTabPage tabPop3;
        private XtraTabPage tabSmtp;
        private SimpleButton btnAuthorize;
        private Button btnAuthProgress;
        private SimpleButton btnDeauthorize;
        private ProgressPanel authProgress;
        private XtraTabPage tabApi;
        private SimpleButton btnApiAuthorize;
        private Button btnApiProgress;
        private SimpleButton btnApiDeauthorize;
        private ProgressPanel apiProgress;
        private Label lblEmailType;
        private RadioButton rbApi;
        private RadioButton rbSmtp;
        private RadioButton rbPop3;

        public UserSettingsForm()
        {
            InitializeComponent();
        }

        private void btnTestSettings_Click(object a, EventArgs b)
        {
            try
            {
                // When ReadTokens yields null an empty OAuthTokens is used instead, so _tokens is
                // never null after this line.
                this._tokens = (OAuthTokens)new OAuthManager((string)this._application.ActFramework.CCTokenKey(), this._application.ActFramework.CCTokenValue().Data).ReadTokens() ?? new OAuthTokens();
                // Built from the controls as shown, so settings can be tested before they are
                // saved.
                this._manager = new MailManager()
                {
                    SMTPServer = this.txtSmtpServer.Text,
                    SMTPPort = this.txtSmtpPort.Text,
                    POP3Server = this.txtPop3Server.Text,
                    POP3Port = this.txtPop3Port.Text,
                    DefaultEmail = this.txtDefaultEmail.Text,
                    RetryInterval = new Decimal?(this.spinRetryInterval.Value),
                    Impersonate = this.chkImpersonate.Checked,
                    AddLog = this.chkAddLog.Checked
                };

                // Test sets SmtpPassed, Pop3Passed and LastError, which the branches below read.
                this._manager.Test();
                // SMTP is checked first, so an SMTP failure is reported whatever POP3 did, and
                // success is shown only when both passed. For example, SMTP passed and POP3 failed
                // leads to the last branch.
                if (!this._manager.SmtpPassed)
                {
                    XtraMessageBox.Show(CalviVex.Shared.Config.Error.postfix_setup_smtp_issue, ActApp.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else if (this._manager.Pop3Passed)
                {
                    XtraMessageBox.Show(CalviVex.Shared.Config.Error.messages_test_success, ActApp.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    XtraMessageBox.Show(CalviVex.Shared.Config.Error.pop3_no_issue, ActApp.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // Only a POP3 failure writes LastError to the log; an SMTP failure is only
                    // shown to the user.
                    ActApp.Logger.Add(this._manager.LastError, LogLevel.Error);
                }
            }
            catch (Exception ex)
            {
                // Any exception, from reading tokens or from Test, is shown but not logged.
                XtraMessageBox.Show(ex.Message, ActApp.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void btnSave_Click(object a, EventArgs b)
        {
            try
            {
                UserSettingsManager userSettingsManager = new UserSettingsManager();
               
                // A fresh item, so every saved value comes from the controls; nothing is merged
                // from the stored settings.
                UserConfigItem uc = new UserConfigItem();
                uc.Email.SMTPServer = this.txtSmtpServer.Text;
                uc.Email.SMTPPort = this.txtSmtpPort.Text;
                uc.Email.POP3Server = this.txtPop3Server.Text;
                uc.Email.POP3Port = this.txtPop3Port.Text;
                uc.Email.DefaultEmail = this.txtDefaultEmail.Text;
                uc.Email.RetryInterval = this.spinRetryInterval.Value;
                uc.Email.Impersonate = this.chkImpersonate.Checked;
                uc.Email.AddLog = this.chkAddLog.Checked;
                // Stored as RTF, the same property Load writes back into the editor.
                uc.Template.MsgTemplate = this.richTemplate.RtfText;

                // When no radio button is checked, EmailType keeps the new item's default.
                if (this.rbPop3.Checked)
                    uc.Email.EmailType = EmailType.POP3;
                else if (this.rbSmtp.Checked)
                    uc.Email.EmailType = EmailType.SMTP;
                else if (this.rbApi.Checked)
                    uc.Email.EmailType = EmailType.API;
                
                userSettingsManager.SaveObject(uc);
                XtraMessageBox.Show(CalviVex.Shared.Config.Error.settings_saved, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Set only after SaveObject returns without throwing. For a form shown with
                // ShowDialog this also closes it.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // On failure DialogResult is left as it was, so the form stays open.
                ShowErrorInPopUp(ex.Message);
            }
        }

        private void UserSettingsForm_Load(object a, EventArgs b)
        {
            try
            {
                // With the headers hidden, the email type pages cannot be chosen by clicking a tab
                // header.
                this.emailTypeTabs.ShowTabHeader = DefaultBoolean.False;
              
                // A null result falls back to defaults, so a first run still fills every control.
                UserConfigItem uc = (UserConfigItem) new UserSettingsManager().GetObject() ?? new UserConfigItem();
       
                // Each radio button is compared against one EmailType value. For EmailType API
                // this gives SMTP false, POP3 false, API true. A value matching none leaves all
                // three as set here.
                this.rbSmtp.Checked = uc.Email.EmailType == EmailType.SMTP;
                this.txtSmtpServer.Text = uc.Email.SMTPServer;
                this.txtDefaultEmail.Text = uc.Email.DefaultEmail;
                // If any assignment throws, the controls after it stay unfilled and the message is
                // shown through ShowErrorInPopUp.
                this.spinRetryInterval.Value = uc.Email.RetryInterval;
                this.txtSmtpPort.Text = uc.Email.SMTPPort;
                this.txtPop3Port.Text = uc.Email.POP3Port;
                this.chkImpersonate.Checked = uc.Email.Impersonate;
                this.chkAddLog.Checked = uc.Email.AddLog;
                this.rbPop3.Checked = uc.Email.EmailType == EmailType.POP3;
                this.txtPop3Server.Text = uc.Email.POP3Server;
                this.richTemplate.RtfText = uc.Template.MsgTemplate;
                this.rbApi.Checked = uc.Email.EmailType == EmailType.API;
            }
            catch (Exception ex)
            {
                ShowErrorInPopUp(ex.Message);
            }
        }

        private void btnEditTemplate_Click(object a, EventArgs b)
        {
            // The editor receives the template list from GetTemplates, cast to string.
            MergeHelper _merge = new MergeHelper(((ActApplication)ActApp.Application).ActFramework);
            TemplateEditorForm templateEditor = new TemplateEditorForm((string)_merge.GetTemplates());
            try
            {
                // EditedTemplate is read from the same helper after GetTemplates has been called
                // on it.
                templateEditor.LoadTemplate(_merge.EditedTemplate, DevExpress.XtraRichEdit.DocumentFormat.Doc);
                templateEditor.ShowDialog();
            }
            finally
            {
                // Runs even when LoadTemplate or ShowDialog throws, so the editor is always
                // disposed.
                if (templateEditor != null)
                    templateEditor.Dispose();
            }
        }

        private void btnManageTemplates_Click(object a, EventArgs b)
        {
            // Builds a new helper on each click; nothing is kept on the form.
            MergeHelper.ManageTemplates(new MergeHelper(((ActApplication)ActApp.Application).ActFramework).GetTemplates());
        }

        private void btnClose_Click(object a, EventArgs b)
        {
            this.Close();
        }

        /// <summary>
        /// The panel and its button are shown together. BringToFront keeps the panel above the
        /// other controls.
        /// </summary>
        void ShowAuthProgress()
        {
            this.authProgress.BringToFront();
            this.authProgress.Visible = true;
            this.btnAuthProgress.Visible = true;
        }

        void HideAuthProgress()
        {
            this.authProgress.Visible = false;
            this.btnAuthProgress.Visible = false;
        }

        void ShowApiProgress()
        {
            this.apiProgress.BringToFront();
            this.apiProgress.Visible = true;
            this.btnApiProgress.Visible = true;
        }

        void HideApiProgress()
        {
            this.apiProgress.Visible = false;
            this.btnApiProgress.Visible = false;
        }

        /// <summary>
        /// Only the auth progress is shown here; AuthFinished, passed to StartAuth as the callback,
        /// hides it again.
        /// </summary>
        private void btnAuthorize_Click(object a, EventArgs b)
        {
            this.ShowAuthProgress();
            this._manager = new MailManager();
            this._manager.StartAuth(new Action<OAuthTokens>(this.AuthFinished), OAuthType.OAUTH2);
        }

        /// <summary>
        /// Hides both progress sets, so whichever one is visible goes away whatever the outcome.
        /// </summary>
        public void AuthFinished(OAuthTokens data)
        {
            this.HideAuthProgress();
            this.HideApiProgress();

            // A null result or an empty access token counts as refusal: nothing is saved and
            // _tokens is left unchanged.
            if (data == null || string.IsNullOrEmpty(data.AccessToken))
            {
                XtraMessageBox.Show(Error.negative_permission_code, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Saved under the same key and value pair the test uses in ReadTokens, so a later test
            // picks up these tokens.
            new OAuthManager((string)this._application.ActFramework.CCTokenKey(), this._application.ActFramework.CCTokenValue().Data).SaveTokens(data);
            this._tokens = data;
            XtraMessageBox.Show(Error.positive_permission_code, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
