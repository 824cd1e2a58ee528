/*
 * Declares the settings form's controls, gives the settings code its own names for them through
 * read-only properties, and supplies the event handlers the layout wires. On Load the form reads
 * the saved config, or uses a fresh one when none loads, and copies the email preferences and the
 * default body text into the controls. It also places an extra template button under the editor
 * page's first button. The mode radio buttons switch the mode tab page. The SMTP test button
 * builds a mail manager from the current, unsaved field values and reports the first check that
 * fails. OK and Cancel forward to btOK_Click and btCancel_Click, and the buttons of the other two
 * modes only show a notice.
 */
using System;
using System.Windows.Forms;
using CalviVex.Shared.Config;

namespace QBImportTable.Forms
{
    // The controls UserSettingsForm.InitializeComponent.cs builds, declared under its names, and the names the
    // settings code (UserSettingsForm.Settings.cs) reads them by; the handlers the layout wires.
    public partial class UserSettingsForm
    {
        /// <summary>
        /// Container for components the layout may register; it stays null unless assigned, which
        /// is why Dispose checks it before disposing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.FormAssistant formAssistant;
        private DevExpress.XtraTab.XtraTabControl mainTabControl;
        private DevExpress.XtraTab.XtraTabPage generalTabPage;
        private System.Windows.Forms.Label modeLabel;
        private DevExpress.XtraTab.XtraTabControl modeTabControl;
        private DevExpress.XtraTab.XtraTabPage firstModeTabPage;
        private DevExpress.XtraEditors.LabelControl firstFieldLabel;
        private DevExpress.XtraEditors.TextEdit firstFieldTextEdit;
        private DevExpress.XtraEditors.LabelControl secondFieldLabel;
        private DevExpress.XtraEditors.TextEdit secondFieldTextEdit;
        private DevExpress.XtraEditors.LabelControl passwordLabel;
        private DevExpress.XtraEditors.SimpleButton firstModeButton;
        private DevExpress.XtraEditors.LabelControl optionsLabel;
        private DevExpress.XtraEditors.CheckEdit thirdOptionCheckEdit;
        private DevExpress.XtraEditors.TextEdit passwordTextEdit;
        private DevExpress.XtraEditors.CheckEdit secondOptionCheckEdit;
        private DevExpress.XtraEditors.SpinEdit numberSpinEdit;
        private DevExpress.XtraEditors.CheckEdit firstOptionCheckEdit;
        private DevExpress.XtraTab.XtraTabPage secondModeTabPage;
        private DevExpress.XtraEditors.SimpleButton secondModeBottomButton;
        private System.Windows.Forms.Button secondModeHiddenButton;
        private DevExpress.XtraEditors.SimpleButton secondModeTopButton;
        private DevExpress.XtraWaitForm.ProgressPanel secondModeProgressPanel;
        private DevExpress.XtraTab.XtraTabPage thirdModeTabPage;
        private DevExpress.XtraEditors.SimpleButton thirdModeBottomButton;
        private System.Windows.Forms.Button thirdModeHiddenButton;
        private DevExpress.XtraEditors.SimpleButton thirdModeTopButton;
        private DevExpress.XtraWaitForm.ProgressPanel thirdModeProgressPanel;
        private System.Windows.Forms.Label alternateModeLabel;
        private System.Windows.Forms.RadioButton thirdModeRadioButton;
        private System.Windows.Forms.RadioButton secondModeRadioButton;
        private System.Windows.Forms.RadioButton firstModeRadioButton;
        private DevExpress.XtraEditors.TextEdit secondTextEdit;
        private DevExpress.XtraEditors.LabelControl secondTextLabel;
        private DevExpress.XtraEditors.TextEdit firstTextEdit;
        private DevExpress.XtraEditors.LabelControl firstTextLabel;
        private DevExpress.XtraTab.XtraTabPage editorTabPage;
        private DevExpress.XtraEditors.SimpleButton editorSecondButton;
        private DevExpress.XtraEditors.LabelControl editorTextLabel;
        private DevExpress.XtraRichEdit.RichEditControl richEditControl;
        private DevExpress.XtraEditors.SimpleButton editorFirstButton;
        private DevExpress.XtraEditors.LabelControl editorTitleLabel;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton okButton;

        // The names the settings code uses (the layout's string table names them so).
        private DevExpress.XtraEditors.TextEdit displayNameText { get { return this.firstTextEdit; } }
        private DevExpress.XtraEditors.TextEdit emailAddressText { get { return this.secondTextEdit; } }
        private DevExpress.XtraEditors.TextEdit smtpServerText { get { return this.firstFieldTextEdit; } }
        private DevExpress.XtraEditors.TextEdit smtpUsernameText { get { return this.secondFieldTextEdit; } }
        private DevExpress.XtraEditors.TextEdit smtpPasswordText { get { return this.passwordTextEdit; } }
        private DevExpress.XtraEditors.SpinEdit smtpPortInput { get { return this.numberSpinEdit; } }
        private DevExpress.XtraEditors.CheckEdit smtpSSLToggle { get { return this.thirdOptionCheckEdit; } }
        private DevExpress.XtraEditors.CheckEdit smtpTLSToggle { get { return this.secondOptionCheckEdit; } }
        private DevExpress.XtraRichEdit.RichEditControl defaultBodyInput { get { return this.richEditControl; } }
        /// <summary>
        /// Load checks this second mode radio button when the saved EmailType is Microsoft, and
        /// ModeRadioButton_CheckedChanged then maps it to secondModeTabPage.
        /// </summary>
        private System.Windows.Forms.RadioButton exchangeRadioBtn { get { return this.secondModeRadioButton; } }
        private DevExpress.XtraEditors.SimpleButton mergePath { get { return this.editorFirstButton; } }
        private DevExpress.XtraEditors.SimpleButton mergeDiretoryButton { get { return this.editorSecondButton; } }

        /// <summary>
        /// The user's skin choice the settings code applies and shows; it starts on the skin in use.
        /// </summary>
        private readonly SkinChoice userSkin = new SkinChoice();
        /// <summary>
        /// A second, independent SkinChoice; it and userSkin each get their own UserLookAndFeel
        /// object.
        /// </summary>
        private readonly SkinChoice skinPalletteDropDown = new SkinChoice();

        private sealed class SkinChoice
        {
            /// <summary>
            /// The default skin name is copied once, when the SkinChoice is constructed, so a later
            /// change to the default skin does not change this value.
            /// </summary>
            public DevExpress.LookAndFeel.UserLookAndFeel Properties { get; } = new DevExpress.LookAndFeel.UserLookAndFeel { SkinName = DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName };
        }

        /// <summary>
        /// Opens a new template; the layout has no button for it, so it is added to the message page on Load.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton templateViewerButton = new DevExpress.XtraEditors.SimpleButton();

        // The handlers the layout (UserSettingsForm.InitializeComponent.cs) wires, joined to the settings code.

        /// <summary>
        /// Fills the page from the user's saved settings (the reverse of btOK_Click).
        /// </summary>
        private void UserSettingsForm_Load(object sender, EventArgs e)
        {
            // A null from LoadConfig falls back to a new UserConfigItem so the reads below have an
            // object to read from; the result is kept in _currentUserSettings.
            _currentUserSettings = _userSettingsManager.LoadConfig() ?? new UserConfigItem();
            EmailPreferences preferences = _currentUserSettings.EmailPreferences;
            displayNameText.Text = preferences.DisplayName;
            emailAddressText.Text = preferences.EmailAddress;
            smtpServerText.Text = preferences.SMTPServer;
            smtpUsernameText.Text = preferences.SMTPUsername;
            smtpPasswordText.Text = preferences.SMTPPassword;
            smtpPortInput.Value = preferences.SMTPPort;
            smtpSSLToggle.Checked = preferences.SMTPSSL;
            smtpTLSToggle.Checked = preferences.SMTPTLS;
            // Only the Microsoft email type selects the second mode; every other value checks the
            // first mode button, so Load never chooses the third mode.
            if (preferences.EmailType == CalviVex.Mail.EmailType.Microsoft)
                exchangeRadioBtn.Checked = true;
            else
                firstModeRadioButton.Checked = true;
            defaultBodyInput.RtfText = _currentUserSettings.DeliverySettings.DefaultText;

            // The button takes the width and height of editorFirstButton and sits 6 pixels below
            // it; for example, a first button with Left 10 and Bottom 40 puts this one at (10,
            // 46).
            templateViewerButton.Text = "New Template";
            templateViewerButton.Location = new System.Drawing.Point(editorFirstButton.Left, editorFirstButton.Bottom + 6);
            templateViewerButton.Size = editorFirstButton.Size;
            // Adding the button to editorTabPage's controls places it on the editor page.
            editorTabPage.Controls.Add(templateViewerButton);
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // The sender and event args are passed through unchanged, so btOK_Click sees the same
            // call as a direct click would.
            btOK_Click(sender, e);
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            btCancel_Click(sender, e);
        }

        /// <summary>
        /// Shows the page of the sending mode whose radio button is checked.
        /// </summary>
        private void ModeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The handler reads the checked state rather than the sender, so the unchecking and
            // the checking radio both produce the same result. Buttons are tested in the order
            // first, second, third, and if none is checked the selected page stays as it is.
            if (firstModeRadioButton.Checked)
                modeTabControl.SelectedTabPage = firstModeTabPage;
            else if (secondModeRadioButton.Checked)
                modeTabControl.SelectedTabPage = secondModeTabPage;
            else if (thirdModeRadioButton.Checked)
                modeTabControl.SelectedTabPage = thirdModeTabPage;
        }

        /// <summary>
        /// The SMTP page's test button: the same connection and sign-in checks OK makes before
        /// it saves.
        /// </summary>
        private void FirstModeButton_Click(object sender, EventArgs e)
        {
            // The manager is filled from the field values as they are now, so settings can be
            // tested before they are saved. ReloadSMTPSettings is called after every property is
            // set and before either test.
            CalviVex.Mail.MailManager manager = new CalviVex.Mail.MailManager();
            manager.EmailFrom = displayNameText.Text;
            manager.EmailAddress = emailAddressText.Text;
            manager.SMTPHost = smtpServerText.Text;
            manager.SMTPUsername = smtpUsernameText.Text;
            manager.SMTPPassword = smtpPasswordText.Text;
            // A decimal-to-int cast drops any fraction, so a spin value of 587.9 becomes port 587.
            manager.SMTPPort = (int)smtpPortInput.Value;
            manager.UseSSL = smtpSSLToggle.Checked;
            manager.UseTLS = smtpTLSToggle.Checked;
            manager.ReloadSMTPSettings();
            // The credential test runs only after the connection test passes, so at most one
            // message appears: a server error, an account error, or the success notice.
            if (!manager.TestSMTPConnection())
                MessageBox.Show("An error occured while trying to authenticate with the specified Email Server. Please verify the server address and retry", "Invalid Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else if (!manager.TestSMTPCredential())
                MessageBox.Show("An error occured while trying to authenticate with the specified Email Account. Please verify the address/password and retry", "Invalid Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                MessageBox.Show("The settings are valid.", "Settings", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        // The Office 365 and Gmail pages' sign-in, sign-out and test buttons: their OAuth code is in
        // the other variant of this form (UserSettingsForm.OAuthMail.cs), which stays out of the build; here
        // they only say so.
        private void SecondModeTopButton_Click(object sender, EventArgs e) { ShowModeUnavailable(); }
        private void SecondModeBottomButton_Click(object sender, EventArgs e) { ShowModeUnavailable(); }
        private void SecondModeHiddenButton_Click(object sender, EventArgs e) { ShowModeUnavailable(); }
        private void ThirdModeTopButton_Click(object sender, EventArgs e) { ShowModeUnavailable(); }
        private void ThirdModeBottomButton_Click(object sender, EventArgs e) { ShowModeUnavailable(); }
        private void ThirdModeHiddenButton_Click(object sender, EventArgs e) { ShowModeUnavailable(); }

        /// <summary>
        /// All six sign-in, sign-out and test buttons of the second and third modes share this
        /// single informational message.
        /// </summary>
        private void ShowModeUnavailable()
        {
            MessageBox.Show("Only SMTP sending is available in this version.", "User Settings", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        // The template buttons act through the handlers UserSettingsForm.Settings.cs attaches to them
        // (mergePath, templateViewerButton) in DoSpecialInits.
        private void EditorFirstButton_Click(object sender, EventArgs e) { }
        private void EditorSecondButton_Click(object sender, EventArgs e) { }

        /// <summary>
        /// Both colours are the system Control colour, so pages and panels share one background.
        /// </summary>
        private static System.Drawing.Color GetPageBackColor() { return System.Drawing.SystemColors.Control; }
        private static System.Drawing.Color GetPanelBackColor() { return System.Drawing.SystemColors.Control; }

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only when disposing is true and the container exists, while
            // base.Dispose runs in every case.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
