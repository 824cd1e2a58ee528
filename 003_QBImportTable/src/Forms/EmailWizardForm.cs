/*
 * A wizard form that previews a document, lets the user write a message and enter recipients, then
 * emails the document as an attachment. On load it reads the saved user configuration and closes
 * itself if no SMTP server is set. Sending happens only when the user moves forward from the
 * confirm page: the page-changing handler calls SendMail and cancels the move on failure. SendMail
 * reloads the configuration, loads and refreshes OAuth tokens for non-SMTP account types, and
 * splits the address boxes into lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CalviVex.Mail; // Thông tin đăng nhập SMTP
using CalviVex.Shared;
using DorleTro.Shared;
using CalviVex.Shared.Config;
using QBImportTable.Classes;

namespace QBImportTable.Forms
{
    public class EmailWizardForm : XtraForm
    {
        /// <summary>
        /// Path given to the constructor; it is loaded into the read-only preview and is the only
        /// file attached when sending.
        /// </summary>
        private readonly string _pdfPath;
        /// <summary>
        /// Address copied into the To box when the form loads.
        /// </summary>
        private readonly string _email;
        /// <summary>
        /// Host application instance; its current database and user ID select which OAuth tokens
        /// are loaded and saved.
        /// </summary>
        private Act.UI.ActApplication AppActive;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.FormAssistant formAssistant1;
        private DevExpress.XtraWizard.WizardControl wizardControl;
        private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage;
        private DevExpress.XtraWizard.WizardPage wizardPageMessage;
        private DevExpress.XtraRichEdit.RichEditControl richEditControlMessage;
        private DevExpress.XtraWizard.CompletionWizardPage completionWizardPage;
        private DevExpress.XtraWizard.WizardPage wizardPageRecipients;
        private DevExpress.XtraEditors.LabelControl lblInfo;
        private DevExpress.XtraEditors.TextEdit txtSubject;
        private DevExpress.XtraEditors.LabelControl lblSubject;
        private DevExpress.XtraEditors.TextEdit txtBCC;
        private DevExpress.XtraEditors.LabelControl lblBCC;
        private DevExpress.XtraEditors.TextEdit txtCC;
        private DevExpress.XtraEditors.LabelControl lblCC;
        private DevExpress.XtraEditors.TextEdit txtTo;
        private DevExpress.XtraEditors.LabelControl lblTo;
        private DevExpress.XtraWizard.WizardPage wizardPageConfirm;
        private DevExpress.XtraEditors.LabelControl lblConfirm;
        private DevExpress.XtraWizard.WizardPage wizardPageDocument;
        private DevExpress.XtraRichEdit.RichEditControl richEditControlDocument;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="documentPath">Đường dẫn đến file tài liệu</param>
        public EmailWizardForm(string documentPath, DevExpress.XtraRichEdit.DocumentFormat format,string email) 
        {
            // Must run first, because richEditControlDocument is created inside
            // InitializeComponent and is used on the next lines.
            InitializeComponent();
            AppActive = (Act.UI.ActApplication)Act.UI.ActApplication.Instance;
            _pdfPath = documentPath;
            this.richEditControlDocument.LoadDocument(documentPath, format);
            _email = email;
           
        }

        /// <summary>
        /// Load dữ liệu user vào wizard khi form được mở
        /// </summary>
        private void WizardEmail_Load(object sender, EventArgs e)
        {
            // Load từ UserSettingsManager
            var settingsManager = new UserSettingsManager();
            // A null result falls back to a default item, so the checks below read its preferences
            // instead of throwing.
            var config = settingsManager.LoadConfig() ?? new UserConfigItem();
            var emailPrefs = config.EmailPreferences;

            // The check applies to every account type, so OAuth accounts also need an SMTP server
            // saved before the wizard stays open.
            if (string.IsNullOrEmpty(emailPrefs?.SMTPServer))
            {
                XtraMessageBox.Show("Chưa cấu hình máy chủ SMTP", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.Close();
                return;
            }

            // Load nội dung mặc định và địa chỉ người nhận vào wizard
            richEditControlMessage.RtfText = config.DeliverySettings.DefaultText;
            this.txtTo.Text = this._email;
        }

        /// <summary>
        /// Wizard control events
        /// </summary>
        private void wizandControl_SelectedPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
        {
            // Pages run welcome, document, message, recipients, confirm, completion, so only
            // leaving the confirm page can send.
            if (e.PrevPage != wizardPageConfirm)
                return;

            // Going Back from the confirm page sends nothing.
            if (e.Direction == DevExpress.XtraWizard.Direction.Backward)
                return;

            try
            {
                // Cancelling keeps the user on the confirm page, so the completion page appears
                // only after a successful send.
                if (!SendMail())
                    e.Cancel = true;
            }
            catch(Exception ex) 
            {
                // Catches anything thrown outside SendMail's own handler, such as the MailManager
                // constructor.
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }

        }
        /// <summary>
        /// Gửi email đến địa chỉ nhận
        /// </summary>
        private bool SendMail()
        {
            var mailManager = new MailManager();
            try { 
                CalviVex.Mail.OAuthTokens tokens = null;

                MergeHelper.ConvertFileToPDF(_pdfPath, DevExpress.XtraRichEdit.DocumentFormat.Html);

                CalviVex.Shared.Config.UserSettingsManager userSettings = new UserSettingsManager();
                // The configuration is read again at send time, so changes saved since the form
                // opened are used.
                CalviVex.Shared.Config.UserConfigItem userConfig = userSettings.LoadConfig() ?? new UserConfigItem();

                mailManager.EmailAddress = userConfig.EmailPreferences.EmailAddress;
                mailManager.EmailFrom = userConfig.EmailPreferences.DisplayName;
                mailManager.SMTPHost = userConfig.EmailPreferences.SMTPServer;
                mailManager.SMTPUsername = userConfig.EmailPreferences.SMTPUsername;
                mailManager.SMTPPassword = userConfig.EmailPreferences.SMTPPassword;
                mailManager.UseTLS = userConfig.EmailPreferences.SMTPTLS;
                mailManager.UseSSL = userConfig.EmailPreferences.SMTPSSL;
                mailManager.SMTPPort = (int)userConfig.EmailPreferences.SMTPPort;
                mailManager.EmailType = userConfig.EmailPreferences.EmailType;

                // Nếu tài khoản dùng OAuth, nạp token và làm mới khi đã hết hạn
                if (mailManager.EmailType != CalviVex.Mail.EmailType.SMTP)
                {
                    // Đọc thông tin OAuth từ Act.FrameWork
                    var oauthManager = new CalviVex.Mail.OAuthManager( AppActive.ActFramework.CurrentDatabase, AppActive.ActFramework.CurrentUser.ID);
                    tokens = oauthManager.LoadConfig() ?? new CalviVex.Mail.OAuthTokens();

                    mailManager.OAuthAccessToken = tokens.AccessToken;

                    // Example: a token that expires at 10:00, used at 10:05, is refreshed and the
                    // new access token replaces the loaded one.
                    if (DateTimeOffset.Now > tokens.ExpiryTime)
                    { 
                        tokens = mailManager.RefreshAndSaveTokens(mailManager.EmailType, tokens.RefreshToken, AppActive.ActFramework.CurrentDatabase, AppActive.ActFramework.CurrentUser.ID);

                        // The exception is caught below, logged, and turned into a false result.
                        if (tokens == null || string.IsNullOrEmpty(tokens.AccessToken))
                        {
                            throw new Exception("Chưa cấu hình tài khoản gửi email");
                        }

                        mailManager.OAuthAccessToken = tokens.AccessToken;
                    }
                }

                // Runs after every property, including the OAuth token, has been assigned.
                mailManager.ReloadSMTPSettings();

                // Tạo danh sách địa chỉ người nhận từ textbox
                List<string> toList = txtTo.Text?.Split(new char[]{',', ';' }).ToList();

                // Danh sách CC (Carbon Copy)
                List<string> ccList = txtCC.Text?.Split(new char[] { ',',';' }).ToList() ;

                // Danh sách BCC (Blind Carbon Copy)
                List<string> bccList = txtBCC.Text?.Split(new char[] { ',', ';' }).ToList();

                EVLEVAN.Logging.Logger.Instance.Log("Bắt đầu gửi email");

                // Nội dung email (Hỗ trợ HTML), kèm tệp tài liệu
                if (!mailManager.SendEmail(toList, ccList, bccList, txtSubject.Text, richEditControlMessage.HtmlText, false, "", new List<string> { _pdfPath }))
                    throw new Exception(mailManager.LastError);

                EVLEVAN.Logging.Logger.Instance.Log("Gửi email thành công");
                return true;

            }
            catch (Exception ex)
            {
                // Logs the full exception and shows a generic message. The false return makes the
                // caller cancel the page change.
                EVLEVAN.Logging.Logger.Instance.Log(ex.ToString(), EVLEVAN.Logging.LogLevel.Error);
                System.Windows.Forms.MessageBox.Show("Gửi email thất bại", "Lỗi", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            return false;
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
        /// The Pages.AddRange call sets the wizard's page order, not the Controls.Add order. It
        /// also wires the Load and SelectedPageChanging handlers and hides the welcome page.
        /// </summary>
        private void InitializeComponent()
        {
            this.formAssistant1 = new DevExpress.XtraBars.FormAssistant();
            this.wizardControl = new DevExpress.XtraWizard.WizardControl();
            this.welcomeWizardPage = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.wizardPageMessage = new DevExpress.XtraWizard.WizardPage();
            this.richEditControlMessage = new DevExpress.XtraRichEdit.RichEditControl();
            this.completionWizardPage = new DevExpress.XtraWizard.CompletionWizardPage();
            this.wizardPageRecipients = new DevExpress.XtraWizard.WizardPage();
            this.lblInfo = new DevExpress.XtraEditors.LabelControl();
            this.txtSubject = new DevExpress.XtraEditors.TextEdit();
            this.lblSubject = new DevExpress.XtraEditors.LabelControl();
            this.txtBCC = new DevExpress.XtraEditors.TextEdit();
            this.lblBCC = new DevExpress.XtraEditors.LabelControl();
            this.txtCC = new DevExpress.XtraEditors.TextEdit();
            this.lblCC = new DevExpress.XtraEditors.LabelControl();
            this.txtTo = new DevExpress.XtraEditors.TextEdit();
            this.lblTo = new DevExpress.XtraEditors.LabelControl();
            this.wizardPageConfirm = new DevExpress.XtraWizard.WizardPage();
            this.lblConfirm = new DevExpress.XtraEditors.LabelControl();
            this.wizardPageDocument = new DevExpress.XtraWizard.WizardPage();
            this.richEditControlDocument = new DevExpress.XtraRichEdit.RichEditControl();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).BeginInit();
            this.wizardControl.SuspendLayout();
            this.wizardPageMessage.SuspendLayout();
            this.wizardPageRecipients.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBCC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTo.Properties)).BeginInit();
            this.wizardPageConfirm.SuspendLayout();
            this.wizardPageDocument.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardControl
            // 
            this.wizardControl.Controls.Add(this.welcomeWizardPage);
            this.wizardControl.Controls.Add(this.wizardPageMessage);
            this.wizardControl.Controls.Add(this.completionWizardPage);
            this.wizardControl.Controls.Add(this.wizardPageRecipients);
            this.wizardControl.Controls.Add(this.wizardPageConfirm);
            this.wizardControl.Controls.Add(this.wizardPageDocument);
            this.wizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl.Name = "wizardControl";
            this.wizardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomeWizardPage,
            this.wizardPageDocument,
            this.wizardPageMessage,
            this.wizardPageRecipients,
            this.wizardPageConfirm,
            this.completionWizardPage});
            this.wizardControl.Size = new System.Drawing.Size(798, 568);
            this.wizardControl.Text = "Gửi email";
            this.wizardControl.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.wizandControl_SelectedPageChanging);
            // 
            // welcomeWizardPage
            // 
            this.welcomeWizardPage.Name = "welcomeWizardPage";
            this.welcomeWizardPage.Size = new System.Drawing.Size(581, 436);
            this.welcomeWizardPage.Visible = false;
            // 
            // wizardPageMessage
            // 
            this.wizardPageMessage.Controls.Add(this.richEditControlMessage);
            this.wizardPageMessage.DescriptionText = "Soạn nội dung email";
            this.wizardPageMessage.Name = "wizardPageMessage";
            this.wizardPageMessage.Size = new System.Drawing.Size(766, 425);
            this.wizardPageMessage.Text = "Nội dung email";
            // 
            // richEditControlMessage
            // 
            this.richEditControlMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richEditControlMessage.Location = new System.Drawing.Point(0, 0);
            this.richEditControlMessage.Name = "richEditControlMessage";
            this.richEditControlMessage.Options.HorizontalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.richEditControlMessage.Options.VerticalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.richEditControlMessage.Size = new System.Drawing.Size(766, 425);
            this.richEditControlMessage.TabIndex = 0;
            // 
            // completionWizardPage
            // 
            this.completionWizardPage.FinishText = "Email đã được gửi.";
            this.completionWizardPage.Name = "completionWizardPage";
            this.completionWizardPage.Size = new System.Drawing.Size(581, 436);
            this.completionWizardPage.Text = "Hoàn tất";
            // 
            // wizardPageRecipients
            // 
            this.wizardPageRecipients.Controls.Add(this.lblInfo);
            this.wizardPageRecipients.Controls.Add(this.txtSubject);
            this.wizardPageRecipients.Controls.Add(this.lblSubject);
            this.wizardPageRecipients.Controls.Add(this.txtBCC);
            this.wizardPageRecipients.Controls.Add(this.lblBCC);
            this.wizardPageRecipients.Controls.Add(this.txtCC);
            this.wizardPageRecipients.Controls.Add(this.lblCC);
            this.wizardPageRecipients.Controls.Add(this.txtTo);
            this.wizardPageRecipients.Controls.Add(this.lblTo);
            this.wizardPageRecipients.DescriptionText = "";
            this.wizardPageRecipients.Name = "wizardPageRecipients";
            this.wizardPageRecipients.Size = new System.Drawing.Size(766, 425);
            this.wizardPageRecipients.Text = "Người nhận";
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(385, 26);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(183, 13);
            this.lblInfo.TabIndex = 8;
            this.lblInfo.Text = "Nhiều địa chỉ cách nhau bởi ; hoặc ,";
            // 
            // txtSubject
            // 
            this.txtSubject.Location = new System.Drawing.Point(94, 100);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new System.Drawing.Size(278, 20);
            this.txtSubject.TabIndex = 7;
            // 
            // lblSubject
            // 
            this.lblSubject.Location = new System.Drawing.Point(23, 103);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new System.Drawing.Size(36, 13);
            this.lblSubject.TabIndex = 6;
            this.lblSubject.Text = "Subject";
            // 
            // txtBCC
            // 
            this.txtBCC.Location = new System.Drawing.Point(94, 74);
            this.txtBCC.Name = "txtBCC";
            this.txtBCC.Size = new System.Drawing.Size(278, 20);
            this.txtBCC.TabIndex = 5;
            // 
            // lblBCC
            // 
            this.lblBCC.Location = new System.Drawing.Point(23, 77);
            this.lblBCC.Name = "lblBCC";
            this.lblBCC.Size = new System.Drawing.Size(20, 13);
            this.lblBCC.TabIndex = 4;
            this.lblBCC.Text = "BCC";
            // 
            // txtCC
            // 
            this.txtCC.Location = new System.Drawing.Point(94, 48);
            this.txtCC.Name = "txtCC";
            this.txtCC.Size = new System.Drawing.Size(278, 20);
            this.txtCC.TabIndex = 3;
            // 
            // lblCC
            // 
            this.lblCC.Location = new System.Drawing.Point(23, 51);
            this.lblCC.Name = "lblCC";
            this.lblCC.Size = new System.Drawing.Size(14, 13);
            this.lblCC.TabIndex = 2;
            this.lblCC.Text = "CC";
            // 
            // txtTo
            // 
            this.txtTo.Location = new System.Drawing.Point(94, 22);
            this.txtTo.Name = "txtTo";
            this.txtTo.Size = new System.Drawing.Size(278, 20);
            this.txtTo.TabIndex = 1;
            // 
            // lblTo
            // 
            this.lblTo.Location = new System.Drawing.Point(23, 25);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(12, 13);
            this.lblTo.TabIndex = 0;
            this.lblTo.Text = "To";
            // 
            // wizardPageConfirm
            // 
            this.wizardPageConfirm.Controls.Add(this.lblConfirm);
            this.wizardPageConfirm.DescriptionText = "";
            this.wizardPageConfirm.Name = "wizardPageConfirm";
            this.wizardPageConfirm.Size = new System.Drawing.Size(766, 425);
            this.wizardPageConfirm.Text = "Xác nhận";
            // 
            // lblConfirm
            // 
            this.lblConfirm.Location = new System.Drawing.Point(16, 13);
            this.lblConfirm.Name = "lblConfirm";
            this.lblConfirm.Size = new System.Drawing.Size(305, 13);
            this.lblConfirm.TabIndex = 1;
            this.lblConfirm.Text = "Nhấn Next để gửi email.";
            // 
            // wizardPageDocument
            // 
            this.wizardPageDocument.Controls.Add(this.richEditControlDocument);
            this.wizardPageDocument.DescriptionText = "Xem trước tài liệu đính kèm";
            this.wizardPageDocument.Name = "wizardPageDocument";
            this.wizardPageDocument.Size = new System.Drawing.Size(766, 425);
            this.wizardPageDocument.Text = "Tài liệu";
            // 
            // richEditControlDocument
            // 
            this.richEditControlDocument.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richEditControlDocument.Location = new System.Drawing.Point(0, 0);
            this.richEditControlDocument.Name = "richEditControlDocument";
            this.richEditControlDocument.Options.HorizontalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.richEditControlDocument.Options.VerticalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.richEditControlDocument.ReadOnly = true;
            this.richEditControlDocument.Size = new System.Drawing.Size(766, 425);
            this.richEditControlDocument.TabIndex = 1;
            // 
            // EmailWizardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(798, 568);
            this.Controls.Add(this.wizardControl);
            this.Name = "EmailWizardForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Gửi email";
            this.Load += new System.EventHandler(this.WizardEmail_Load);
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl)).EndInit();
            this.wizardControl.ResumeLayout(false);
            this.wizardPageMessage.ResumeLayout(false);
            this.wizardPageRecipients.ResumeLayout(false);
            this.wizardPageRecipients.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBCC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTo.Properties)).EndInit();
            this.wizardPageConfirm.ResumeLayout(false);
            this.wizardPageConfirm.PerformLayout();
            this.wizardPageDocument.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
