using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Act.UI;
using Act.UI.Core;
using Act.Framework;
using QBImportTable.Classes;
using CalviVex.Shared.Config;
using EVLEVAN.Logging;
using Logger = QBImportTable.Classes.Logger;
using LogLevel = QBImportTable.Classes.LogLevel;
using CalviVex.Mail;
using CalviVex.Shared;
using QSalesForAct.Forms;
using DevExpress.XtraRichEdit;
using DevExpress.XtraEditors.Controls;

namespace QBImportTable.Forms
{
    /// <summary>
    /// Form for managing user settings including email configuration and order confirmation delivery settings.
    /// Provides a tabbed interface similar to Outlook User Settings for organized configuration management.
    /// </summary>
    public partial class UserSettingsForm : XtraForm
    {
        #region Private Fields

        private readonly UserSettingsManager _userSettingsManager;
        private readonly ActFramework _actFramework;
        private UserConfigItem _currentUserSettings;
        private OAuthTokens _usersOAuthTokens;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the UserSettingsForm class.
        /// Sets up settings manager, UI components and loads current user settings into the interface for configuration.
        /// </summary>
        public UserSettingsForm()
        {
            InitializeComponent();

            _actFramework = ActApplication.Instance.ActFramework;
            // Settings are kept per user in the file the e-mail wizard reads too.
            _userSettingsManager = new UserSettingsManager();

            DoSkinning();
            DoSpecialInits();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Applies skin properties from user settings to all UI components.
        /// </summary>
        private void DoSkinning()
        {
            // Apply skin properties from user settings
            try
            {
                // A skin that cannot be applied only writes to debug output, and the form keeps
                // the current skin.
                UserLookAndFeel.Default.SetSkinStyle(this.userSkin.Properties.SkinName);
            }
            catch (Exception ex)
            {
                // Use default skin if there's an error
                System.Diagnostics.Debug.WriteLine($"Error applying skin: {ex.Message}");
            }

            // Keeps the palette drop-down on the same skin name as the one applied above.
            this.skinPalletteDropDown.Properties.SkinName = this.userSkin.Properties.SkinName;
        }

        #endregion

        #region Event Handlers
        private void ioDirectory_botton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Event handler for Save button click.
        /// Validates form inputs, updates the user config item with new values, and saves it to the database.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Event data associated with the click action.</param>
        private void btOK_Click(object sender, EventArgs e)
        {
            MailManager.Instance.EmailFrom = displayNameText.Text;
            MailManager.Instance.EmailAddress = emailAddressText.Text;

            MailManager.Instance.SMTPHost = smtpServerText.Text;
            MailManager.Instance.SMTPUsername = smtpUsernameText.Text;
            MailManager.Instance.SMTPPassword = smtpPasswordText.Text;
            // NOTE: While this property is labeled as SMTPPort (to match legacy design), it is used to store the Port for the configured Email Service i.e. Port 587/25/465 for SMTP or Port 993 for IMAP. It is the end developer's prerogative to decide if the desired connection should be Unencrypted, TLS or SSL with the corresponding port.
            MailManager.Instance.SMTPPort = (int)this.smtpPortInput.Value;
            MailManager.Instance.UseSSL = this.smtpSSLToggle.Checked;
            MailManager.Instance.UseTLS = this.smtpTLSToggle.Checked;
            // The tests below read the values just assigned to the shared MailManager instance, so
            // they must be reloaded first. These values stay on the instance even when a test
            // fails and nothing is saved.
            MailManager.Instance.ReloadSMTPSettings();

            // The server is checked before the credentials, so an unreachable host gets its own
            // message instead of a misleading login error. On either failure the form stays open
            // with the entered values.
            bool testSMTPConnection = MailManager.Instance.TestSMTPConnection();
            if (!testSMTPConnection)
            {
                DialogResult result = MessageBox.Show("An error occured while trying to authenticate with the specified Email Server. Please verify the server address and retry", "Invalid Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            bool testSMTPCredential = MailManager.Instance.TestSMTPCredential();
            if (!testSMTPCredential)
            {
                Logger.GetInstance.Log("Error occured while sending Test email.", LogLevel.ERROR);
                // LastError may be null, in which case a null message is passed to the log.
                Logger.GetInstance.Log(MailManager.Instance.LastError, LogLevel.ERROR);
                DialogResult result = MessageBox.Show("An error occured while trying to authenticate with the specified Email Account. Please verify the address/password and retry", "Invalid Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Update current user settings item with form data
            _currentUserSettings.EmailPreferences.DisplayName = displayNameText.Text;
            _currentUserSettings.EmailPreferences.EmailAddress = emailAddressText.Text;

            _currentUserSettings.EmailPreferences.SMTPServer = smtpServerText.Text;
            _currentUserSettings.EmailPreferences.SMTPUsername = smtpUsernameText.Text;
            _currentUserSettings.EmailPreferences.SMTPPassword = smtpPasswordText.Text;
            _currentUserSettings.EmailPreferences.SMTPPort = (int)this.smtpPortInput.Value;
            _currentUserSettings.EmailPreferences.SMTPSSL = this.smtpSSLToggle.Checked;
            _currentUserSettings.EmailPreferences.SMTPTLS = this.smtpTLSToggle.Checked;
            // Any choice other than the Exchange radio button is stored as SMTP.
            _currentUserSettings.EmailPreferences.EmailType = this.exchangeRadioBtn.Checked ? EmailType.Microsoft : EmailType.SMTP;

            // The RTF form is stored so the default text keeps its formatting.
            _currentUserSettings.DeliverySettings.DefaultText = defaultBodyInput.RtfText;

            // Save to database
            if (_userSettingsManager.SaveConfig(_currentUserSettings))
            {
                // Setting DialogResult on a modal form closes it, so no explicit Close is needed
                // here.
                DialogResult = DialogResult.OK;
            }
            else
            {
                // The form stays open so the user can retry without re-entering the settings.
                DialogResult result = MessageBox.Show("Failed to save user settings. Please try again.",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// Event handler for Cancel button click.
        /// Closes the form without saving any changes made by the user.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">Event data associated with the click action.</param>
        private void btCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Performs additional initialization tasks and logic.
        /// </summary>
        private void DoSpecialInits()
        {
            // One helper is shared by the click handlers below. Its paths are read on each click,
            // not captured here.
            MergeHelper mergeHelper = new MergeHelper();
            this.templateViewerButton.Click += (s, e) =>
            {
                TemplateEditorForm templateEditorForm = new TemplateEditorForm();
                templateEditorForm.DeliveryMethod = EmailDeliveryMethod.Standard;
                // The settings form is hidden while the editor is open and shown again only after
                // the editor closes.
                this.Visible = false;

                // ShowDialog blocks, so it runs off the click handler, leaving this handler free
                // to return.
                this.BeginInvoke((Action)(() =>
                {
                    templateEditorForm.ShowDialog();

                    // Dispose and the visibility changes are posted to this form's UI thread once
                    // the editor has closed.
                    this.BeginInvoke((Action)(() =>
                    {
                        templateEditorForm.Dispose();
                        templateEditorForm = null;

                        this.Visible = true;
                        this.BringToFront();
                        this.Refresh();
                    }));
                }));
            };

            this.mergeDiretoryButton.Click += (s, e) =>
            {
                // The directory is checked before the shell is asked to open it, so a missing path
                // produces a message rather than an exception from Process.Start.
                if (System.IO.Directory.Exists(mergeHelper.TemplateDirectoryPath))
                {
                    System.Diagnostics.Process.Start(mergeHelper.TemplateDirectoryPath);
                }
                else { MessageBox.Show($"No templates directory has been configured. Please reinstall."); }
            };

            this.mergePath.Click += (s, e) =>
            {

                // Without an existing template file, the editor is never created and the form
                // stays visible.
                if (System.IO.File.Exists(mergeHelper.TemplatePath))
                {
                    TemplateEditorForm templateEditorForm = new TemplateEditorForm();
                    templateEditorForm.DeliveryMethod = EmailDeliveryMethod.Standard;
                    this.Visible = false;

                    this.BeginInvoke((Action)(() =>
                    {
                        try
                        {
                            // The template is loaded in the Doc format before the editor is shown.
                            templateEditorForm.LoadDocument(mergeHelper.TemplatePath, DevExpress.XtraRichEdit.DocumentFormat.Doc);

                            templateEditorForm.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                            Logger.Instance.Log(ex.Message, LogLevel.ERROR);
                            MessageBox.Show($"Unable to open template [{mergeHelper.TemplatePath}]: {ex.Message}");
                        }

                        this.BeginInvoke((Action)(() =>
                        {
                            templateEditorForm.Dispose();
                            templateEditorForm = null;

                            this.Visible = true;
                            this.BringToFront();
                            this.Refresh();
                        }));
                    }));
                }
                else { MessageBox.Show($"No template [{mergeHelper.TemplatePath}] exists for use"); }
            };
        }

        #endregion
    }
}
