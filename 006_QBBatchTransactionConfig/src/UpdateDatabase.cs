/*
 * Provides a settings window that edits one database's sync configuration, stored under a
 * per-database key in the current user's registry. The constructor takes the key name, and the
 * Load handler fills the controls from that key, keeping the designer defaults for anything it
 * cannot read. Save Settings first logs on to the chosen database with the entered user and
 * password, then writes the controls' values to a key named after the file part of the database
 * path. The Refresh button opens and closes a session against the selected company file to test
 * the connection, and the browse buttons fill the path boxes from file dialogs.
 */
namespace QBBatchTransactionConfig
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using Microsoft.Win32;

    using Keystroke.InteropQBFC8;

    /// <summary>
    /// Between Load and Save, the controls are the only in-memory copy of the settings; no separate
    /// settings object exists.
    /// </summary>
    public class UpdateDatabase : System.Windows.Forms.Form
    {
        #region DECLARE SECTION
        /// <summary>
        /// Lets RoundAmount_CheckedChanged ignore the first checked-change event it sees, so the
        /// prompt appears only on later changes to checked; Load setting RoundAmount.Checked to
        /// true from the registry raises such an event.
        /// </summary>
        private bool firstRoundAmountChange = true;
        private System.Windows.Forms.Button SaveSettings;
        private System.Windows.Forms.TextBox SyncPath;
        private System.Windows.Forms.TextBox User;
        private System.Windows.Forms.TextBox Password;
        private System.Windows.Forms.Label SyncPathLabel;
        private System.Windows.Forms.Label UserLabel;
        private System.Windows.Forms.Label PasswordLabel;
        private System.Windows.Forms.OpenFileDialog OpenFileDialog1;
        private System.Windows.Forms.FolderBrowserDialog SyncPathBrowse;
        private System.Windows.Forms.Button BrowseSyncPathButton;
        private System.Windows.Forms.Button CloseBtn;
        private System.Windows.Forms.Label StatusLabel;
        /// <summary>
        /// Name of the registry subkey that Load reads; an empty string makes Load skip reading and
        /// leave the designer defaults. Save does not use it and derives its own subkey name from
        /// the database path.
        /// </summary>
        private string paramFileName = "";
        private System.Windows.Forms.GroupBox AppConfig;
        private System.Windows.Forms.Button BrowseQbCertButton;
        private System.Windows.Forms.TextBox QbCertPath;
        private System.Windows.Forms.Label QbCertLabel;
        private System.Windows.Forms.GroupBox QbConfig;
        private System.Windows.Forms.TextBox MemoBatch;
        private System.Windows.Forms.Label MemoBatchLabel;
        private System.Windows.Forms.GroupBox SyncConfig;
        private System.Windows.Forms.CheckBox RetrieveAccount;
        private System.Windows.Forms.CheckBox RefreshStructure;
        private System.Windows.Forms.CheckBox UpdateAccount;
        private System.Windows.Forms.CheckBox VoidFailed;
        private System.Windows.Forms.CheckBox UpdateTxnDate;
        private System.Windows.Forms.CheckBox ProcessorWebCheck;
        private System.Windows.Forms.CheckBox AutoSyncLoad;
        private System.Windows.Forms.CheckBox MemoBatchRequired;
        private System.Windows.Forms.CheckBox EnableSync;
        private System.Windows.Forms.CheckBox UseEmailer;
        private System.Windows.Forms.RadioButton SEGateway;
        private System.Windows.Forms.RadioButton PaymentGateway;
        private System.Windows.Forms.GroupBox EmailSettings;
        private System.Windows.Forms.CheckBox UseSecureEmail;
        private System.Windows.Forms.TextBox EmailServer;
        private System.Windows.Forms.Label EmailServerLabel;
        private System.Windows.Forms.GroupBox EmailPortSettings;
        private System.Windows.Forms.TextBox EmailPort;
        private System.Windows.Forms.Label EmailPortLabel;
        private System.Windows.Forms.GroupBox PortSettings;
        private System.Windows.Forms.CheckBox SslEnabled;
        private System.Windows.Forms.GroupBox AuthenticationGroup;
        private System.Windows.Forms.CheckBox UseBasic;
        private System.Windows.Forms.GroupBox NtlmGroup;
        private System.Windows.Forms.CheckBox UseNtlm;
        private System.Windows.Forms.CheckBox RequirePasswordEmails;
        private System.Windows.Forms.GroupBox MethodsGroup;
        private System.Windows.Forms.CheckBox GetFault;
        private System.Windows.Forms.GroupBox EmailNotification;
        private System.Windows.Forms.CheckBox SummaryMerchant;
        private System.Windows.Forms.CheckBox SendMail;
        private System.Windows.Forms.GroupBox MerchantSetup;
        private System.Windows.Forms.CheckBox GenerateMerchantCsv;
        private System.Windows.Forms.CheckBox SkipMerchantAccount;
        private System.Windows.Forms.TextBox SelectedMerchantAccount;
        private System.Windows.Forms.CheckBox AddSalesTax;
        private System.Windows.Forms.CheckBox RoundAmount;
        private System.Windows.Forms.TextBox SelectedTaxCode;
        private System.Windows.Forms.CheckBox DeleteAll;
        private System.Windows.Forms.Button RefreshController;
        private System.ComponentModel.Container components = null;

        #endregion

        /// <summary>
        /// Application id passed to OpenConnection by the Refresh button's connection test; set
        /// once in the constructor.
        /// </summary>
        readonly string qbApplicationId;

        /// <summary>
        /// Connector file path passed alongside the application id to OpenConnection in the
        /// connection test.
        /// </summary>
        readonly string qbConnectorFile;

        /// <summary>
        /// padf becomes paramFileName, so for Load to find saved settings it must match the name
        /// Save derived from the database path, the text after its last backslash.
        /// </summary>
        public UpdateDatabase(string padf)
        {
            // Builds the controls first; the Load handler wired here reads paramFileName only when
            // the form is shown, so setting the field after this call is early enough.
            InitializeComponent();

            this.paramFileName = padf;

            qbConnectorFile = "C:\\Program Files\\BelneRel\\QB Transaction Sync\\QSyncCC145.qwc";
            qbApplicationId = "00000000-0000-0000-0000-000000000000";
        }

        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit Dispose; when disposing is false
            // they are left alone and only the base class runs.
            if( disposing )
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Looks up a localized string by numeric id and casts it to string; control texts, dialog
        /// filters, status messages and both gateway values come through here.
        /// </summary>
        internal static string GetResourceString(int id)
        {
            return (string)global::StringResources.Strings.Lookup(id);
        }

        #region Windows Form Designer

        /// <summary>
        /// Creates the controls, places them in their group boxes and wires the Click,
        /// CheckedChanged and Load handlers, with layout suspended until the end so each group is
        /// laid out once. The Checked values set here are the defaults that stay when Load finds no
        /// key or a value it cannot read.
        /// </summary>
        private void InitializeComponent()
        {
            this.SaveSettings = new System.Windows.Forms.Button();
            this.SyncPath = new System.Windows.Forms.TextBox();
            this.User = new System.Windows.Forms.TextBox();
            this.Password = new System.Windows.Forms.TextBox();
            this.SyncPathLabel = new System.Windows.Forms.Label();
            this.UserLabel = new System.Windows.Forms.Label();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.OpenFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SyncPathBrowse = new System.Windows.Forms.FolderBrowserDialog();
            this.BrowseSyncPathButton = new System.Windows.Forms.Button();
            this.CloseBtn = new System.Windows.Forms.Button();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.AppConfig = new System.Windows.Forms.GroupBox();
            this.BrowseQbCertButton = new System.Windows.Forms.Button();
            this.QbCertPath = new System.Windows.Forms.TextBox();
            this.QbCertLabel = new System.Windows.Forms.Label();
            this.QbConfig = new System.Windows.Forms.GroupBox();
            this.MemoBatch = new System.Windows.Forms.TextBox();
            this.MemoBatchLabel = new System.Windows.Forms.Label();
            this.SyncConfig = new System.Windows.Forms.GroupBox();
            this.RequirePasswordEmails = new System.Windows.Forms.CheckBox();
            this.SEGateway = new System.Windows.Forms.RadioButton();
            this.PaymentGateway = new System.Windows.Forms.RadioButton();
            this.RetrieveAccount = new System.Windows.Forms.CheckBox();
            this.RefreshStructure = new System.Windows.Forms.CheckBox();
            this.UpdateAccount = new System.Windows.Forms.CheckBox();
            this.VoidFailed = new System.Windows.Forms.CheckBox();
            this.UpdateTxnDate = new System.Windows.Forms.CheckBox();
            this.AutoSyncLoad = new System.Windows.Forms.CheckBox();
            this.MemoBatchRequired = new System.Windows.Forms.CheckBox();
            this.EnableSync = new System.Windows.Forms.CheckBox();
            this.UseEmailer = new System.Windows.Forms.CheckBox();
            this.ProcessorWebCheck = new System.Windows.Forms.CheckBox();
            this.EmailSettings = new System.Windows.Forms.GroupBox();
            this.UseSecureEmail = new System.Windows.Forms.CheckBox();
            this.EmailServer = new System.Windows.Forms.TextBox();
            this.EmailServerLabel = new System.Windows.Forms.Label();
            this.EmailPortSettings = new System.Windows.Forms.GroupBox();
            this.EmailPort = new System.Windows.Forms.TextBox();
            this.EmailPortLabel = new System.Windows.Forms.Label();
            this.PortSettings = new System.Windows.Forms.GroupBox();
            this.SslEnabled = new System.Windows.Forms.CheckBox();
            this.AuthenticationGroup = new System.Windows.Forms.GroupBox();
            this.RoundAmount = new System.Windows.Forms.CheckBox();
            this.UseBasic = new System.Windows.Forms.CheckBox();
            this.NtlmGroup = new System.Windows.Forms.GroupBox();
            this.UseNtlm = new System.Windows.Forms.CheckBox();
            this.MethodsGroup = new System.Windows.Forms.GroupBox();
            this.GetFault = new System.Windows.Forms.CheckBox();
            this.EmailNotification = new System.Windows.Forms.GroupBox();
            this.SummaryMerchant = new System.Windows.Forms.CheckBox();
            this.SendMail = new System.Windows.Forms.CheckBox();
            this.MerchantSetup = new System.Windows.Forms.GroupBox();
            this.SelectedTaxCode = new System.Windows.Forms.TextBox();
            this.DeleteAll = new System.Windows.Forms.CheckBox();
            this.AddSalesTax = new System.Windows.Forms.CheckBox();
            this.SelectedMerchantAccount = new System.Windows.Forms.TextBox();
            this.GenerateMerchantCsv = new System.Windows.Forms.CheckBox();
            this.SkipMerchantAccount = new System.Windows.Forms.CheckBox();
            this.RefreshController = new System.Windows.Forms.Button();
            this.AppConfig.SuspendLayout();
            this.QbConfig.SuspendLayout();
            this.SyncConfig.SuspendLayout();
            this.EmailSettings.SuspendLayout();
            this.EmailPortSettings.SuspendLayout();
            this.PortSettings.SuspendLayout();
            this.AuthenticationGroup.SuspendLayout();
            this.NtlmGroup.SuspendLayout();
            this.MethodsGroup.SuspendLayout();
            this.EmailNotification.SuspendLayout();
            this.MerchantSetup.SuspendLayout();
            this.SuspendLayout();
            // 
            // SaveSettings
            // 
            this.SaveSettings.Location = new System.Drawing.Point(523, 485);
            this.SaveSettings.Name = "SaveSettings";
            this.SaveSettings.Size = new System.Drawing.Size(75, 23);
            this.SaveSettings.TabIndex = 0;
            this.SaveSettings.Text = "Save Settings";
            this.SaveSettings.Click += new System.EventHandler(this.SaveSettings_Click);
            // 
            // SyncPath
            // 
            this.SyncPath.Location = new System.Drawing.Point(102, 16);
            this.SyncPath.Name = "SyncPath";
            this.SyncPath.Size = new System.Drawing.Size(287, 20);
            this.SyncPath.TabIndex = 2;
            // 
            // User
            // 
            this.User.Location = new System.Drawing.Point(102, 40);
            this.User.Name = "User";
            this.User.Size = new System.Drawing.Size(287, 20);
            this.User.TabIndex = 3;
            // 
            // Password
            // 
            this.Password.Location = new System.Drawing.Point(102, 64);
            this.Password.Name = "Password";
            this.Password.PasswordChar = '*';
            this.Password.Size = new System.Drawing.Size(287, 20);
            this.Password.TabIndex = 4;
            // 
            // SyncPathLabel
            // 
            this.SyncPathLabel.Location = new System.Drawing.Point(6, 18);
            this.SyncPathLabel.Name = "SyncPathLabel";
            this.SyncPathLabel.Size = new System.Drawing.Size(88, 16);
            this.SyncPathLabel.TabIndex = 8;
            this.SyncPathLabel.Text = "Data Base / CSV*";
            // 
            // UserLabel
            // 
            this.UserLabel.Location = new System.Drawing.Point(6, 43);
            this.UserLabel.Name = "UserLabel";
            this.UserLabel.Size = new System.Drawing.Size(88, 16);
            this.UserLabel.TabIndex = 9;
            this.UserLabel.Text = "Sync User ID";
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.Location = new System.Drawing.Point(6, 67);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Size = new System.Drawing.Size(88, 16);
            this.PasswordLabel.TabIndex = 10;
            this.PasswordLabel.Text = "Sync PW";
            // 
            // BrowseSyncPathButton
            // 
            this.BrowseSyncPathButton.Location = new System.Drawing.Point(395, 16);
            this.BrowseSyncPathButton.Name = "BrowseSyncPathButton";
            this.BrowseSyncPathButton.Size = new System.Drawing.Size(24, 16);
            this.BrowseSyncPathButton.TabIndex = 13;
            this.BrowseSyncPathButton.Text = "...";
            this.BrowseSyncPathButton.Click += new System.EventHandler(this.BrowseSyncPath_Click);
            // 
            // CloseBtn
            // 
            this.CloseBtn.Location = new System.Drawing.Point(603, 485);
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.Size = new System.Drawing.Size(75, 23);
            this.CloseBtn.TabIndex = 20;
            this.CloseBtn.Text = "Close";
            this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
            // 
            // StatusLabel
            // 
            this.StatusLabel.ForeColor = System.Drawing.Color.Red;
            this.StatusLabel.Location = new System.Drawing.Point(14, 492);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(285, 16);
            this.StatusLabel.TabIndex = 21;
            // 
            // AppConfig
            // 
            this.AppConfig.Controls.Add(this.SyncPathLabel);
            this.AppConfig.Controls.Add(this.SyncPath);
            this.AppConfig.Controls.Add(this.User);
            this.AppConfig.Controls.Add(this.Password);
            this.AppConfig.Controls.Add(this.UserLabel);
            this.AppConfig.Controls.Add(this.PasswordLabel);
            this.AppConfig.Controls.Add(this.BrowseSyncPathButton);
            this.AppConfig.Location = new System.Drawing.Point(12, 12);
            this.AppConfig.Name = "AppConfig";
            this.AppConfig.Size = new System.Drawing.Size(425, 93);
            this.AppConfig.TabIndex = 31;
            this.AppConfig.TabStop = false;
            this.AppConfig.Text = "Setup";
            // 
            // BrowseQbCertButton
            // 
            this.BrowseQbCertButton.Location = new System.Drawing.Point(293, 17);
            this.BrowseQbCertButton.Name = "BrowseQbCertButton";
            this.BrowseQbCertButton.Size = new System.Drawing.Size(24, 16);
            this.BrowseQbCertButton.TabIndex = 13;
            this.BrowseQbCertButton.Text = "...";
            this.BrowseQbCertButton.Click += new System.EventHandler(this.BrowseQbCert_Click);
            // 
            // QbCertPath
            // 
            this.QbCertPath.Location = new System.Drawing.Point(102, 16);
            this.QbCertPath.Name = "QbCertPath";
            this.QbCertPath.Size = new System.Drawing.Size(185, 20);
            this.QbCertPath.TabIndex = 2;
            // 
            // QbCertLabel
            // 
            this.QbCertLabel.Location = new System.Drawing.Point(6, 19);
            this.QbCertLabel.Name = "QbCertLabel";
            this.QbCertLabel.Size = new System.Drawing.Size(88, 16);
            this.QbCertLabel.TabIndex = 8;
            this.QbCertLabel.Text = "QB Cert.";
            // 
            // QbConfig
            // 
            this.QbConfig.Controls.Add(this.RefreshController);
            this.QbConfig.Controls.Add(this.QbCertLabel);
            this.QbConfig.Controls.Add(this.QbCertPath);
            this.QbConfig.Controls.Add(this.BrowseQbCertButton);
            this.QbConfig.Location = new System.Drawing.Point(12, 111);
            this.QbConfig.Name = "QbConfig";
            this.QbConfig.Size = new System.Drawing.Size(425, 47);
            this.QbConfig.TabIndex = 32;
            this.QbConfig.TabStop = false;
            this.QbConfig.Text = GetResourceString(4194);
            // 
            // MemoBatch
            // 
            this.MemoBatch.Location = new System.Drawing.Point(339, 13);
            this.MemoBatch.Name = "MemoBatch";
            this.MemoBatch.Size = new System.Drawing.Size(78, 20);
            this.MemoBatch.TabIndex = 14;
            this.MemoBatch.Text = "";
            // 
            // MemoBatchLabel
            // 
            this.MemoBatchLabel.Location = new System.Drawing.Point(243, 16);
            this.MemoBatchLabel.Name = "MemoBatchLabel";
            this.MemoBatchLabel.Size = new System.Drawing.Size(99, 16);
            this.MemoBatchLabel.TabIndex = 15;
            this.MemoBatchLabel.Text = GetResourceString(4280);
            // 
            // SyncConfig
            // 
            this.SyncConfig.Controls.Add(this.RequirePasswordEmails);
            this.SyncConfig.Controls.Add(this.MemoBatch);
            this.SyncConfig.Controls.Add(this.SEGateway);
            this.SyncConfig.Controls.Add(this.MemoBatchLabel);
            this.SyncConfig.Controls.Add(this.PaymentGateway);
            this.SyncConfig.Controls.Add(this.RetrieveAccount);
            this.SyncConfig.Controls.Add(this.RefreshStructure);
            this.SyncConfig.Controls.Add(this.UpdateAccount);
            this.SyncConfig.Controls.Add(this.VoidFailed);
            this.SyncConfig.Controls.Add(this.UpdateTxnDate);
            this.SyncConfig.Controls.Add(this.AutoSyncLoad);
            this.SyncConfig.Controls.Add(this.MemoBatchRequired);
            this.SyncConfig.Controls.Add(this.EnableSync);
            this.SyncConfig.Controls.Add(this.UseEmailer);
            this.SyncConfig.Location = new System.Drawing.Point(12, 164);
            this.SyncConfig.Name = "SyncConfig";
            this.SyncConfig.Size = new System.Drawing.Size(425, 206);
            this.SyncConfig.TabIndex = 33;
            this.SyncConfig.TabStop = false;
            this.SyncConfig.Text = "Syncronization Configurations";
            // 
            // RequirePasswordEmails
            // 
            this.RequirePasswordEmails.AutoSize = true;
            this.RequirePasswordEmails.Checked = true;
            this.RequirePasswordEmails.CheckState = System.Windows.Forms.CheckState.Checked;
            this.RequirePasswordEmails.Location = new System.Drawing.Point(246, 162);
            this.RequirePasswordEmails.Name = "RequirePasswordEmails";
            this.RequirePasswordEmails.Size = new System.Drawing.Size(41, 17);
            this.RequirePasswordEmails.TabIndex = 36;
            this.RequirePasswordEmails.Text = "pRequiredPasswordEmails";
            this.RequirePasswordEmails.UseVisualStyleBackColor = true;
            // 
            // SEGateway
            // 
            this.SEGateway.AutoSize = true;
            this.SEGateway.Location = new System.Drawing.Point(31, 92);
            this.SEGateway.Name = "SEGateway";
            this.SEGateway.Size = new System.Drawing.Size(81, 17);
            this.SEGateway.TabIndex = 35;
            this.SEGateway.Text = "SE Gateway";
            this.SEGateway.UseVisualStyleBackColor = true;
            // 
            // PaymentGateway
            // 
            this.PaymentGateway.AutoSize = true;
            this.PaymentGateway.Checked = true;
            this.PaymentGateway.Location = new System.Drawing.Point(31, 69);
            this.PaymentGateway.Name = "PaymentGateway";
            this.PaymentGateway.Size = new System.Drawing.Size(36, 17);
            this.PaymentGateway.TabIndex = 34;
            this.PaymentGateway.TabStop = true;
            this.PaymentGateway.Text = "pSEGateway";
            this.PaymentGateway.UseVisualStyleBackColor = true;
            // 
            // RetrieveAccount
            // 
            this.RetrieveAccount.AutoSize = true;
            this.RetrieveAccount.Checked = true;
            this.RetrieveAccount.CheckState = System.Windows.Forms.CheckState.Checked;
            this.RetrieveAccount.Location = new System.Drawing.Point(246, 116);
            this.RetrieveAccount.Name = "RetrieveAccount";
            this.RetrieveAccount.Size = new System.Drawing.Size(115, 17);
            this.RetrieveAccount.TabIndex = 9;
            this.RetrieveAccount.Text = "Retrieve Account";
            this.RetrieveAccount.UseVisualStyleBackColor = true;
            // 
            // RefreshStructure
            // 
            this.RefreshStructure.AutoSize = true;
            this.RefreshStructure.Checked = true;
            this.RefreshStructure.CheckState = System.Windows.Forms.CheckState.Checked;
            this.RefreshStructure.Location = new System.Drawing.Point(246, 93);
            this.RefreshStructure.Name = "RefreshStructure";
            this.RefreshStructure.Size = new System.Drawing.Size(53, 17);
            this.RefreshStructure.TabIndex = 8;
            this.RefreshStructure.Text = "pRefreshStruc";
            this.RefreshStructure.UseVisualStyleBackColor = true;
            // 
            // UpdateAccount
            // 
            this.UpdateAccount.AutoSize = true;
            this.UpdateAccount.Checked = true;
            this.UpdateAccount.CheckState = System.Windows.Forms.CheckState.Checked;
            this.UpdateAccount.Location = new System.Drawing.Point(246, 70);
            this.UpdateAccount.Name = "UpdateAccount";
            this.UpdateAccount.Size = new System.Drawing.Size(57, 17);
            this.UpdateAccount.TabIndex = 7;
            this.UpdateAccount.Text = "pUpdateAcc";
            this.UpdateAccount.UseVisualStyleBackColor = true;
            // 
            // VoidFailed
            // 
            this.VoidFailed.AutoSize = true;
            this.VoidFailed.Checked = true;
            this.VoidFailed.CheckState = System.Windows.Forms.CheckState.Checked;
            this.VoidFailed.Location = new System.Drawing.Point(246, 47);
            this.VoidFailed.Name = "VoidFailed";
            this.VoidFailed.Size = new System.Drawing.Size(39, 17);
            this.VoidFailed.TabIndex = 6;
            this.VoidFailed.Text = "pVoidFailed";
            this.VoidFailed.UseVisualStyleBackColor = true;
            // 
            // UpdateTxnDate
            // 
            this.UpdateTxnDate.AutoSize = true;
            this.UpdateTxnDate.Checked = true;
            this.UpdateTxnDate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.UpdateTxnDate.Location = new System.Drawing.Point(246, 139);
            this.UpdateTxnDate.Name = "UpdateTxnDate";
            this.UpdateTxnDate.Size = new System.Drawing.Size(71, 17);
            this.UpdateTxnDate.TabIndex = 5;
            this.UpdateTxnDate.Text = "Clone TxnID";
            this.UpdateTxnDate.UseVisualStyleBackColor = true;
            // 
            // AutoSyncLoad
            // 
            this.AutoSyncLoad.AutoSize = true;
            this.AutoSyncLoad.Checked = true;
            this.AutoSyncLoad.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AutoSyncLoad.Location = new System.Drawing.Point(14, 138);
            this.AutoSyncLoad.Name = "AutoSyncLoad";
            this.AutoSyncLoad.Size = new System.Drawing.Size(86, 17);
            this.AutoSyncLoad.TabIndex = 3;
            this.AutoSyncLoad.Text = "Auto Sync";
            this.AutoSyncLoad.UseVisualStyleBackColor = true;
            // 
            // MemoBatchRequired
            // 
            this.MemoBatchRequired.AutoSize = true;
            this.MemoBatchRequired.Checked = true;
            this.MemoBatchRequired.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MemoBatchRequired.Location = new System.Drawing.Point(14, 115);
            this.MemoBatchRequired.Name = "MemoBatchRequired";
            this.MemoBatchRequired.Size = new System.Drawing.Size(97, 17);
            this.MemoBatchRequired.TabIndex = 2;
            this.MemoBatchRequired.Text = "Memo Batch Id";
            this.MemoBatchRequired.UseVisualStyleBackColor = true;
            // 
            // EnableSync
            // 
            this.EnableSync.AutoSize = true;
            this.EnableSync.Checked = true;
            this.EnableSync.CheckState = System.Windows.Forms.CheckState.Checked;
            this.EnableSync.Location = new System.Drawing.Point(14, 47);
            this.EnableSync.Name = "EnableSync";
            this.EnableSync.Size = new System.Drawing.Size(66, 17);
            this.EnableSync.TabIndex = 1;
            this.EnableSync.Text = "Enabled";
            this.EnableSync.UseVisualStyleBackColor = true;
            // 
            // UseEmailer
            // 
            this.UseEmailer.AutoSize = true;
            this.UseEmailer.Checked = true;
            this.UseEmailer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.UseEmailer.Location = new System.Drawing.Point(14, 24);
            this.UseEmailer.Name = "UseEmailer";
            this.UseEmailer.Size = new System.Drawing.Size(85, 17);
            this.UseEmailer.TabIndex = 0;
            this.UseEmailer.Text = "Use Emailer";
            this.UseEmailer.UseVisualStyleBackColor = true;
            // 
            // ProcessorWebCheck
            // 
            this.ProcessorWebCheck.AutoSize = true;
            this.ProcessorWebCheck.Checked = true;
            this.ProcessorWebCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ProcessorWebCheck.Location = new System.Drawing.Point(9, 20);
            this.ProcessorWebCheck.Name = "ProcessorWebCheck";
            this.ProcessorWebCheck.Size = new System.Drawing.Size(72, 17);
            this.ProcessorWebCheck.TabIndex = 4;
            this.ProcessorWebCheck.Text = GetResourceString(5022);
            this.ProcessorWebCheck.UseVisualStyleBackColor = true;
            // 
            // EmailSettings
            // 
            this.EmailSettings.Controls.Add(this.UseSecureEmail);
            this.EmailSettings.Controls.Add(this.EmailServer);
            this.EmailSettings.Controls.Add(this.EmailServerLabel);
            this.EmailSettings.Location = new System.Drawing.Point(449, 238);
            this.EmailSettings.Name = "EmailSettings";
            this.EmailSettings.Size = new System.Drawing.Size(226, 74);
            this.EmailSettings.TabIndex = 34;
            this.EmailSettings.TabStop = false;
            this.EmailSettings.Text = "Email Settings";
            // 
            // UseSecureEmail
            // 
            this.UseSecureEmail.AutoSize = true;
            this.UseSecureEmail.Checked = true;
            this.UseSecureEmail.CheckState = System.Windows.Forms.CheckState.Checked;
            this.UseSecureEmail.Location = new System.Drawing.Point(11, 19);
            this.UseSecureEmail.Name = "UseSecureEmail";
            this.UseSecureEmail.Size = new System.Drawing.Size(149, 17);
            this.UseSecureEmail.TabIndex = 18;
            this.UseSecureEmail.Text = "Use Secured Connection";
            this.UseSecureEmail.UseVisualStyleBackColor = true;
            // 
            // EmailServer
            // 
            this.EmailServer.Location = new System.Drawing.Point(104, 43);
            this.EmailServer.Name = "EmailServer";
            this.EmailServer.Size = new System.Drawing.Size(78, 20);
            this.EmailServer.TabIndex = 16;
            this.EmailServer.Text = "";
            // 
            // EmailServerLabel
            // 
            this.EmailServerLabel.Location = new System.Drawing.Point(8, 46);
            this.EmailServerLabel.Name = "EmailServerLabel";
            this.EmailServerLabel.Size = new System.Drawing.Size(99, 16);
            this.EmailServerLabel.TabIndex = 17;
            this.EmailServerLabel.Text = GetResourceString(4280);
            // 
            // EmailPortSettings
            // 
            this.EmailPortSettings.Controls.Add(this.EmailPort);
            this.EmailPortSettings.Controls.Add(this.EmailPortLabel);
            this.EmailPortSettings.Controls.Add(this.ProcessorWebCheck);
            this.EmailPortSettings.Location = new System.Drawing.Point(449, 318);
            this.EmailPortSettings.Name = "EmailPortSettings";
            this.EmailPortSettings.Size = new System.Drawing.Size(226, 79);
            this.EmailPortSettings.TabIndex = 35;
            this.EmailPortSettings.TabStop = false;
            this.EmailPortSettings.Text = GetResourceString(5022);
            // 
            // EmailPort
            // 
            this.EmailPort.Location = new System.Drawing.Point(102, 46);
            this.EmailPort.Name = "EmailPort";
            this.EmailPort.Size = new System.Drawing.Size(78, 20);
            this.EmailPort.TabIndex = 16;
            this.EmailPort.Text = "";
            // 
            // EmailPortLabel
            // 
            this.EmailPortLabel.Location = new System.Drawing.Point(6, 49);
            this.EmailPortLabel.Name = "EmailPortLabel";
            this.EmailPortLabel.Size = new System.Drawing.Size(99, 16);
            this.EmailPortLabel.TabIndex = 17;
            this.EmailPortLabel.Text = GetResourceString(4280);
            // 
            // PortSettings
            // 
            this.PortSettings.Controls.Add(this.SslEnabled);
            this.PortSettings.Location = new System.Drawing.Point(449, 61);
            this.PortSettings.Name = "PortSettings";
            this.PortSettings.Size = new System.Drawing.Size(226, 44);
            this.PortSettings.TabIndex = 36;
            this.PortSettings.TabStop = false;
            this.PortSettings.Text = "Port Settings";
            // 
            // SslEnabled
            // 
            this.SslEnabled.AutoSize = true;
            this.SslEnabled.Location = new System.Drawing.Point(9, 20);
            this.SslEnabled.Name = "SslEnabled";
            this.SslEnabled.Size = new System.Drawing.Size(107, 17);
            this.SslEnabled.TabIndex = 4;
            this.SslEnabled.Text = GetResourceString(5336);
            this.SslEnabled.UseVisualStyleBackColor = true;
            // 
            // AuthenticationGroup
            // 
            this.AuthenticationGroup.Controls.Add(this.RoundAmount);
            this.AuthenticationGroup.Controls.Add(this.UseBasic);
            this.AuthenticationGroup.Location = new System.Drawing.Point(449, 111);
            this.AuthenticationGroup.Name = "AuthenticationGroup";
            this.AuthenticationGroup.Size = new System.Drawing.Size(226, 67);
            this.AuthenticationGroup.TabIndex = 37;
            this.AuthenticationGroup.TabStop = false;
            this.AuthenticationGroup.Text = "Authentication";
            // 
            // RoundAmount
            // 
            this.RoundAmount.AutoSize = true;
            this.RoundAmount.Location = new System.Drawing.Point(33, 43);
            this.RoundAmount.Name = "RoundAmount";
            this.RoundAmount.Size = new System.Drawing.Size(173, 17);
            this.RoundAmount.TabIndex = 4;
            this.RoundAmount.Text = "Add Tax Only Once";
            this.RoundAmount.UseVisualStyleBackColor = true;
            this.RoundAmount.CheckedChanged += new System.EventHandler(this.RoundAmount_CheckedChanged);
            // 
            // UseBasic
            // 
            this.UseBasic.AutoSize = true;
            this.UseBasic.Location = new System.Drawing.Point(9, 20);
            this.UseBasic.Name = "UseBasic";
            this.UseBasic.Size = new System.Drawing.Size(107, 17);
            this.UseBasic.TabIndex = 4;
            this.UseBasic.Text = GetResourceString(5336);
            this.UseBasic.UseVisualStyleBackColor = true;
            // 
            // NtlmGroup
            // 
            this.NtlmGroup.Controls.Add(this.UseNtlm);
            this.NtlmGroup.Location = new System.Drawing.Point(449, 12);
            this.NtlmGroup.Name = "NtlmGroup";
            this.NtlmGroup.Size = new System.Drawing.Size(226, 44);
            this.NtlmGroup.TabIndex = 37;
            this.NtlmGroup.TabStop = false;
            this.NtlmGroup.Text = "Authentication";
            // 
            // UseNtlm
            // 
            this.UseNtlm.AutoSize = true;
            this.UseNtlm.Location = new System.Drawing.Point(9, 20);
            this.UseNtlm.Name = "UseNtlm";
            this.UseNtlm.Size = new System.Drawing.Size(140, 17);
            this.UseNtlm.TabIndex = 4;
            this.UseNtlm.Text = "NTLM";
            this.UseNtlm.UseVisualStyleBackColor = true;
            // 
            // MethodsGroup
            // 
            this.MethodsGroup.Controls.Add(this.GetFault);
            this.MethodsGroup.Location = new System.Drawing.Point(449, 188);
            this.MethodsGroup.Name = "MethodsGroup";
            this.MethodsGroup.Size = new System.Drawing.Size(226, 44);
            this.MethodsGroup.TabIndex = 38;
            this.MethodsGroup.TabStop = false;
            this.MethodsGroup.Text = "Methods";
            // 
            // GetFault
            // 
            this.GetFault.AutoSize = true;
            this.GetFault.Location = new System.Drawing.Point(9, 20);
            this.GetFault.Name = "GetFault";
            this.GetFault.Size = new System.Drawing.Size(111, 17);
            this.GetFault.TabIndex = 4;
            this.GetFault.Text = "Get Fault";
            this.GetFault.UseVisualStyleBackColor = true;
            // 
            // EmailNotification
            // 
            this.EmailNotification.Controls.Add(this.SummaryMerchant);
            this.EmailNotification.Controls.Add(this.SendMail);
            this.EmailNotification.Location = new System.Drawing.Point(390, 403);
            this.EmailNotification.Name = "EmailNotification";
            this.EmailNotification.Size = new System.Drawing.Size(285, 76);
            this.EmailNotification.TabIndex = 37;
            this.EmailNotification.TabStop = false;
            this.EmailNotification.Text = "Email Notification";
            // 
            // SummaryMerchant
            // 
            this.SummaryMerchant.AutoSize = true;
            this.SummaryMerchant.Location = new System.Drawing.Point(31, 43);
            this.SummaryMerchant.Name = "SummaryMerchant";
            this.SummaryMerchant.Size = new System.Drawing.Size(155, 17);
            this.SummaryMerchant.TabIndex = 5;
            this.SummaryMerchant.Text = "Send Merchant Summary";
            this.SummaryMerchant.UseVisualStyleBackColor = true;
            // 
            // SendMail
            // 
            this.SendMail.AutoSize = true;
            this.SendMail.Location = new System.Drawing.Point(9, 20);
            this.SendMail.Name = "SendMail";
            this.SendMail.Size = new System.Drawing.Size(230, 17);
            this.SendMail.TabIndex = 4;
            this.SendMail.Text = "Send Event Log";
            this.SendMail.UseVisualStyleBackColor = true;
            // 
            // MerchantSetup
            // 
            this.MerchantSetup.Controls.Add(this.SelectedTaxCode);
            this.MerchantSetup.Controls.Add(this.DeleteAll);
            this.MerchantSetup.Controls.Add(this.AddSalesTax);
            this.MerchantSetup.Controls.Add(this.SelectedMerchantAccount);
            this.MerchantSetup.Controls.Add(this.GenerateMerchantCsv);
            this.MerchantSetup.Controls.Add(this.SkipMerchantAccount);
            this.MerchantSetup.Location = new System.Drawing.Point(12, 376);
            this.MerchantSetup.Name = "MerchantSetup";
            this.MerchantSetup.Size = new System.Drawing.Size(372, 103);
            this.MerchantSetup.TabIndex = 38;
            this.MerchantSetup.TabStop = false;
            this.MerchantSetup.Text = "Merchant Setup";
            // 
            // SelectedTaxCode
            // 
            this.SelectedTaxCode.Location = new System.Drawing.Point(298, 40);
            this.SelectedTaxCode.Name = "SelectedTaxCode";
            this.SelectedTaxCode.Size = new System.Drawing.Size(63, 20);
            this.SelectedTaxCode.TabIndex = 21;
            this.SelectedTaxCode.Text = "";
            // 
            // DeleteAll
            // 
            this.DeleteAll.AutoSize = true;
            this.DeleteAll.Location = new System.Drawing.Point(258, 19);
            this.DeleteAll.Name = "DeleteAll";
            this.DeleteAll.Size = new System.Drawing.Size(108, 17);
            this.DeleteAll.TabIndex = 20;
            this.DeleteAll.Text = "Delete All Records";
            this.DeleteAll.UseVisualStyleBackColor = true;
            // 
            // AddSalesTax
            // 
            this.AddSalesTax.AutoSize = true;
            this.AddSalesTax.Location = new System.Drawing.Point(48, 66);
            this.AddSalesTax.Name = "AddSalesTax";
            this.AddSalesTax.Size = new System.Drawing.Size(86, 17);
            this.AddSalesTax.TabIndex = 19;
            this.AddSalesTax.Text = "Add Sales Tax";
            this.AddSalesTax.UseVisualStyleBackColor = true;
            // 
            // SelectedMerchantAccount
            // 
            this.SelectedMerchantAccount.Location = new System.Drawing.Point(124, 40);
            this.SelectedMerchantAccount.Name = "SelectedMerchantAccount";
            this.SelectedMerchantAccount.Size = new System.Drawing.Size(129, 20);
            this.SelectedMerchantAccount.TabIndex = 18;
            // 
            // GenerateMerchantCsv
            // 
            this.GenerateMerchantCsv.AutoSize = true;
            this.GenerateMerchantCsv.Location = new System.Drawing.Point(29, 43);
            this.GenerateMerchantCsv.Name = "GenerateMerchantCsv";
            this.GenerateMerchantCsv.Size = new System.Drawing.Size(89, 17);
            this.GenerateMerchantCsv.TabIndex = 5;
            this.GenerateMerchantCsv.Text = "Generate Merchant CSV";
            this.GenerateMerchantCsv.UseVisualStyleBackColor = true;
            // 
            // SkipMerchantAccount
            // 
            this.SkipMerchantAccount.AutoSize = true;
            this.SkipMerchantAccount.Location = new System.Drawing.Point(9, 20);
            this.SkipMerchantAccount.Name = "SkipMerchantAccount";
            this.SkipMerchantAccount.Size = new System.Drawing.Size(178, 17);
            this.SkipMerchantAccount.TabIndex = 4;
            this.SkipMerchantAccount.Text = "Skip up on existing MIDS";
            this.SkipMerchantAccount.UseVisualStyleBackColor = true;
            // 
            // RefreshController
            // 
            this.RefreshController.Location = new System.Drawing.Point(323, 15);
            this.RefreshController.Name = "RefreshController";
            this.RefreshController.Size = new System.Drawing.Size(96, 23);
            this.RefreshController.TabIndex = 14;
            this.RefreshController.Text = "Refresh";
            this.RefreshController.UseVisualStyleBackColor = true;
            this.RefreshController.Click += new System.EventHandler(this.RefreshController_Click);
            // 
            // UpdateDatabase
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(687, 518);
            this.Controls.Add(this.MerchantSetup);
            this.Controls.Add(this.EmailNotification);
            this.Controls.Add(this.MethodsGroup);
            this.Controls.Add(this.NtlmGroup);
            this.Controls.Add(this.AuthenticationGroup);
            this.Controls.Add(this.PortSettings);
            this.Controls.Add(this.EmailPortSettings);
            this.Controls.Add(this.EmailSettings);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.SyncConfig);
            this.Controls.Add(this.QbConfig);
            this.Controls.Add(this.AppConfig);
            this.Controls.Add(this.CloseBtn);
            this.Controls.Add(this.SaveSettings);
            this.Name = "QuickBook Transaction Utility";
            this.Text = GetResourceString(6794);
            this.Load += new System.EventHandler(this.UpdateDatabase_Load);
            this.AppConfig.ResumeLayout(false);
            this.AppConfig.PerformLayout();
            this.QbConfig.ResumeLayout(false);
            this.QbConfig.PerformLayout();
            this.SyncConfig.ResumeLayout(false);
            this.SyncConfig.PerformLayout();
            this.EmailSettings.ResumeLayout(false);
            this.EmailSettings.PerformLayout();
            this.EmailPortSettings.ResumeLayout(false);
            this.EmailPortSettings.PerformLayout();
            this.PortSettings.ResumeLayout(false);
            this.PortSettings.PerformLayout();
            this.AuthenticationGroup.ResumeLayout(false);
            this.AuthenticationGroup.PerformLayout();
            this.NtlmGroup.ResumeLayout(false);
            this.NtlmGroup.PerformLayout();
            this.MethodsGroup.ResumeLayout(false);
            this.MethodsGroup.PerformLayout();
            this.EmailNotification.ResumeLayout(false);
            this.EmailNotification.PerformLayout();
            this.MerchantSetup.ResumeLayout(false);
            this.MerchantSetup.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region EVENT HANDLER DEFINITION

        /// <summary>
        /// Lets the user pick a company file; the chosen path is what the connection test opens a
        /// session against and what Save stores as pPathQb.
        /// </summary>
        private void BrowseQbCert_Click(object o, System.EventArgs s)
        {

            System.Windows.Forms.OpenFileDialog certDialog;

            certDialog = new System.Windows.Forms.OpenFileDialog();

            certDialog.DefaultExt = "*.qbw";

            certDialog.Filter = "QuickBooks Company File (*.qbw)|*.qbw";

            // With ValidateNames off, the dialog does not check the typed name as a valid file
            // name before returning it.
            certDialog.ValidateNames = false;

            certDialog.ShowDialog();

            // After Cancel, FileNames is empty, so the text box keeps its previous value; the
            // dialog result itself is not checked.
            if (certDialog.FileNames.Length != 0)
            {
                QbCertPath.Text = certDialog.FileName;
            }

        }

        /// <summary>
        /// Same pattern for the database path, with extension and filter taken from resources; this
        /// path is both the LogOn target and the source of the registry subkey name on save.
        /// </summary>
        private void BrowseSyncPath_Click(object o, System.EventArgs s)
        {

            System.Windows.Forms.OpenFileDialog syncDialog;

            syncDialog = new System.Windows.Forms.OpenFileDialog();

            syncDialog.DefaultExt = GetResourceString(7720);

            syncDialog.Filter = GetResourceString(7730);

            syncDialog.ShowDialog();

            if (syncDialog.FileNames.Length != 0)
            {
                SyncPath.Text = syncDialog.FileName;
            }

        }


        /// <summary>
        /// Prompts the user to press the Refresh button whenever the box becomes checked, except on
        /// the first change event after the form is built, which only clears the flag; unchecking
        /// never prompts.
        /// </summary>
        private void RoundAmount_CheckedChanged(object o, System.EventArgs s) {

            if (firstRoundAmountChange)
            {
                firstRoundAmountChange = false;
            }
            else if (RoundAmount.Checked)
            {
                System.Windows.Forms.MessageBox.Show("Click the \"Refresher Controller\" Button.");
            }
        }

        /// <summary>
        /// Closes without writing anything, so edits not saved with Save Settings are lost.
        /// </summary>
        private void CloseBtn_Click(object o, System.EventArgs s)
        {

            this.Close();

        }

        /// <summary>
        /// Tests the connection by opening it, beginning and at once ending a session on the
        /// QbCertPath file, and closing it; the success box is reached only if all four calls
        /// return without throwing.
        /// </summary>
        private void RefreshController_Click(object o, System.EventArgs s)
        {

            try
            {

                // Shown before any connection attempt, so the user can close the company
                // application before the session begins.
                System.Windows.Forms.MessageBox.Show("NOTE : PLEASE TURN OFF QUICKBOOK PRIOR TESTING REFRESHER CONTROLLER", "",
                   System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

                QBSessionManager sessionManager;


                sessionManager = new Keystroke.InteropQBFC8.QBSessionManagerClass();

                sessionManager.OpenConnection(qbApplicationId, qbConnectorFile);

                // The session opens the path typed or browsed into QbCertPath; omDontCare accepts
                // the file in whichever open mode it is already in.
                sessionManager.BeginSession(QbCertPath.Text, ENOpenMode.omDontCare);

                sessionManager.EndSession();

                sessionManager.CloseConnection();

                System.Windows.Forms.MessageBox.Show("SUCCESS : CONNECTION TO QUICKBOOK", "",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

            }
            catch (System.Exception connectionError)
            {

                // Any exception from the four session calls lands here, and only its message is
                // shown.
                System.Windows.Forms.MessageBox.Show("ERROR : " + connectionError.Message, "",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// Checks the credentials by logging on before anything is written; a failed LogOn shows a
        /// message and returns with the registry untouched. It then derives the subkey name, makes
        /// sure the key exists and writes each setting, and any later exception is shown in full,
        /// possibly after some values were already written.
        /// </summary>
        private void SaveSettings_Click(object o, System.EventArgs s)
        {

            try
            {
                StatusLabel.Text = GetResourceString(7454);
                // Repaints now so the status text is visible while LogOn blocks the UI thread.
                this.Refresh();

                Act.Framework.ActFramework framework = new Act.Framework.ActFramework();

                try
                {
                    // Only whether this throws matters; the logged-on framework object is not used
                    // afterwards.
                    framework.LogOn(SyncPath.Text, User.Text, Password.Text);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show(GetResourceString(7530));
                    return;
                }

                string databaseName;
                string databasePath = SyncPath.Text;
                int lastSeparator = 0;
                Microsoft.Win32.RegistryKey regKey;

                // Keeps the index of the last separator so the text after it is the file name; for
                // C:\Data\Sales.pad the last backslash is at index 7 and databaseName becomes
                // Sales.pad.
                for (int i = 0; i < databasePath.Length; i++)
                {
                    if (databasePath[i] == '\\' || databasePath[i] == System.IO.Path.DirectorySeparatorChar) lastSeparator = i;
                }

                databaseName = databasePath.Substring(lastSeparator + 1);

                regKey = Microsoft.Win32.Registry.CurrentUser;

                // CreateSubKey opens a key that already exists, so a repeat save does not fail
                // here; the third call makes sure the per-database key that OpenSubKey needs is
                // present.
                regKey.CreateSubKey(GetResourceString(7592));
                regKey.CreateSubKey(GetResourceString(1710));
                regKey.CreateSubKey("Software\\BelneRel\\QB Transaction Sync\\" + databaseName);

                // Reopened with writable true because SetValue needs write access; the keys
                // returned by CreateSubKey above are not kept.
                regKey = regKey.OpenSubKey("Software\\BelneRel\\QB Transaction Sync\\" + databaseName, true);

                regKey.SetValue("pPathSync", SyncPath.Text);
                regKey.SetValue("pUser", User.Text);
                regKey.SetValue("pPassword", Password.Text);

                regKey.SetValue("pPathQb", QbCertPath.Text);
                regKey.SetValue("pMemoBatch", MemoBatch.Text);

                // Flags are stored as bool.ToString text, True or False, which Convert.ToBoolean
                // in the Load handler reads back.
                regKey.SetValue("pEnable", EnableSync.Checked.ToString());
                regKey.SetValue("pEmailer", UseEmailer.Checked.ToString());
                regKey.SetValue("pMemoBatchR", MemoBatchRequired.Checked.ToString());
                regKey.SetValue("pAutoSyncLoad", AutoSyncLoad.Checked.ToString());
                regKey.SetValue("pProcessorWebChk", ProcessorWebCheck.Checked.ToString());
                regKey.SetValue("pUpdateTxnDate", UpdateTxnDate.Checked.ToString());
                regKey.SetValue("pVoidFailed", VoidFailed.Checked.ToString());
                regKey.SetValue("pUpdateAcc", UpdateAccount.Checked.ToString());
                regKey.SetValue("pRefreshStruc", RefreshStructure.Checked.ToString());
                regKey.SetValue("pRetrieveAcc", RetrieveAccount.Checked.ToString());

                regKey.SetValue("pEmailServer", EmailServer.Text);
                regKey.SetValue("pPortEmail", EmailPort.Text);

                regKey.SetValue("pUseSecEmail", UseSecureEmail.Checked.ToString());
                regKey.SetValue("pSSL_EN", SslEnabled.Checked.ToString());
                regKey.SetValue("pUseBasic", UseBasic.Checked.ToString());
                regKey.SetValue("pUseNTLM", UseNtlm.Checked.ToString());
                regKey.SetValue("pRequiredPasswordEmails", RequirePasswordEmails.Checked.ToString());

                // The gateway choice is saved as one of two resource strings, while Load passes
                // this value through Convert.ToBoolean into SEGateway; a value that does not parse
                // there leaves both radio buttons as designed.
                if (PaymentGateway.Checked)
                {
                    regKey.SetValue("pSEGateway", GetResourceString(7634));
                }
                else
                {
                    regKey.SetValue("pSEGateway", GetResourceString(7646));
                }

                regKey.SetValue("pGetFault", GetFault.Checked.ToString());
                regKey.SetValue("pSendMail", SendMail.Checked.ToString());
                regKey.SetValue("pSummaryMerchant", SummaryMerchant.Checked.ToString());
                regKey.SetValue("pSkipMerchantAcc", SkipMerchantAccount.Checked.ToString());
                regKey.SetValue("pGenerateMerchantCSV", GenerateMerchantCsv.Checked.ToString());

                regKey.SetValue("pSelectedMerchantAcc", SelectedMerchantAccount.Text);

                regKey.SetValue("pAddSalesTax", AddSalesTax.Checked.ToString());
                regKey.SetValue("pRoundAmt", RoundAmount.Checked.ToString());
                regKey.SetValue("pDeleteAll", DeleteAll.Checked.ToString());

                regKey.SetValue("pSelectedTaxCode", SelectedTaxCode.Text);

                // Reached only after every SetValue above has returned.
                StatusLabel.Text = GetResourceString(7660);
            }
            catch (System.Exception saveError)
            {
                System.Windows.Forms.MessageBox.Show(saveError.ToString(), "",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }

        }

        /// <summary>
        /// Fills the controls from the subkey named by paramFileName, clearing any status text
        /// first.
        /// </summary>
        private void UpdateDatabase_Load(object o, System.EventArgs s) {

            StatusLabel.Text = "";

            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser;

            // With no key name, nothing is read and every control keeps its designer default.
            if (paramFileName == "")
            {
                return;
            }

            try
            {
                // Opened read-only, which is enough since nothing is written here; a missing key
                // gives null, the next line then throws, and the outer catch leaves every control
                // at its default.
                regKey = regKey.OpenSubKey("Software\\BelneRel\\QB Transaction Sync\\" + paramFileName);

                // These five text reads share the outer try, so a missing value stops loading at
                // that point and all remaining settings keep their defaults.
                SyncPath.Text = regKey.GetValue("pPathSync").ToString();
                User.Text = regKey.GetValue("pUser").ToString();
                Password.Text = regKey.GetValue("pPassword").ToString();

                QbCertPath.Text = regKey.GetValue("pPathQb").ToString();
                MemoBatch.Text = regKey.GetValue("pMemoBatch").ToString();

                // Each flag has its own try, so a missing or unparsable value leaves only that
                // control at its default and loading continues with the next one.
                try { EnableSync.Checked = Convert.ToBoolean(regKey.GetValue("pEnable").ToString()); } catch { }
                try { UseEmailer.Checked = Convert.ToBoolean(regKey.GetValue("pEmailer").ToString()); } catch { }
                try { MemoBatchRequired.Checked = Convert.ToBoolean(regKey.GetValue("pMemoBatchR").ToString()); } catch { }
                try { AutoSyncLoad.Checked = Convert.ToBoolean(regKey.GetValue("pAutoSyncLoad").ToString()); } catch { }
                try { ProcessorWebCheck.Checked = Convert.ToBoolean(regKey.GetValue("pProcessorWebChk").ToString()); } catch { }
                try { UpdateTxnDate.Checked = Convert.ToBoolean(regKey.GetValue("pUpdateTxnDate").ToString()); } catch { }
                try { VoidFailed.Checked = Convert.ToBoolean(regKey.GetValue("pVoidFailed").ToString()); } catch { }
                try { UpdateAccount.Checked = Convert.ToBoolean(regKey.GetValue("pUpdateAcc").ToString()); } catch { }
                try { RefreshStructure.Checked = Convert.ToBoolean(regKey.GetValue("pRefreshStruc").ToString()); } catch { }
                try { RetrieveAccount.Checked = Convert.ToBoolean(regKey.GetValue("pRetrieveAcc").ToString()); } catch { }

                try { UseSecureEmail.Checked = Convert.ToBoolean(regKey.GetValue("pUseSecEmail").ToString()); } catch { }
                try { SEGateway.Checked = Convert.ToBoolean(regKey.GetValue("pSEGateway").ToString()); } catch { }

                try { EmailServer.Text = regKey.GetValue("pEmailServer").ToString(); } catch { }
                try { EmailPort.Text = regKey.GetValue("pPortEmail").ToString(); } catch { }

                try { SslEnabled.Checked = Convert.ToBoolean(regKey.GetValue("pSSL_EN").ToString()); } catch { }
                try { UseBasic.Checked = Convert.ToBoolean(regKey.GetValue("pUseBasic").ToString()); } catch { }
                try { UseNtlm.Checked = Convert.ToBoolean(regKey.GetValue("pUseNTLM").ToString()); } catch { }
                try { RequirePasswordEmails.Checked = Convert.ToBoolean(regKey.GetValue("pRequiredPasswordEmails").ToString()); } catch { }

                try { GetFault.Checked = Convert.ToBoolean(regKey.GetValue("pGetFault").ToString()); } catch { }
                try { SendMail.Checked = Convert.ToBoolean(regKey.GetValue("pSendMail").ToString()); } catch { }
                try { SummaryMerchant.Checked = Convert.ToBoolean(regKey.GetValue("pSummaryMerchant").ToString()); } catch { }
                try { SkipMerchantAccount.Checked = Convert.ToBoolean(regKey.GetValue("pSkipMerchantAcc").ToString()); } catch { }
                try { GenerateMerchantCsv.Checked = Convert.ToBoolean(regKey.GetValue("pGenerateMerchantCSV").ToString()); } catch { }

                try { SelectedMerchantAccount.Text = regKey.GetValue("pSelectedMerchantAcc").ToString(); } catch { }

                try { AddSalesTax.Checked = Convert.ToBoolean(regKey.GetValue("pAddSalesTax").ToString()); } catch { }
                try { RoundAmount.Checked = Convert.ToBoolean(regKey.GetValue("pRoundAmt").ToString()); } catch { }
                try { DeleteAll.Checked = Convert.ToBoolean(regKey.GetValue("pDeleteAll").ToString()); } catch { }

                try { SelectedTaxCode.Text = regKey.GetValue("pSelectedTaxCode").ToString(); } catch { }
            }
            catch { }

            // Repaints the form so the loaded values show at once.
            this.Refresh();
        }


        #endregion

    }
}
