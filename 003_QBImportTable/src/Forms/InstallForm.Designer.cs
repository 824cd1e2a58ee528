namespace QBImportTable.Forms
{
    partial class InstallForm
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.FormAssistant formAssistant1;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraWizard.WizardControl wizardControl1;
        private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage1;
        private DevExpress.XtraWizard.WizardPage wizardPageSettings;
        private DevExpress.XtraWizard.CompletionWizardPage completionWizardPage1;
        private DevExpress.XtraEditors.LabelControl lbl_Welcome;
        private DevExpress.XtraEditors.LabelControl lbl_SettingsInfo;
        private DevExpress.XtraEditors.SimpleButton btn_Setting;
        private DevExpress.XtraWizard.WizardPage wizardPageFields;
        public DevExpress.XtraEditors.LabelControl lbl_FieldStatus;
        public DevExpress.XtraEditors.LabelControl labelControl3;
        public DevExpress.XtraEditors.LabelControl labelControl4;
        public DevExpress.XtraEditors.SimpleButton btn_BuildFields;
        private DevExpress.XtraWizard.WizardPage wizardPageMapping;
        public DevExpress.XtraEditors.LabelControl lbl_SetMappingStatus;
        public DevExpress.XtraEditors.SimpleButton btn_SetMapping;
        public DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraWizard.WizardPage wizardPageLinks;
        public DevExpress.XtraEditors.LabelControl labelControl28;
        public DevExpress.XtraEditors.LabelControl labelControl18;
        public DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraWizard.WizardPage wizardPageImport;
        public DevExpress.XtraEditors.LabelControl labelControl9;
        public DevExpress.XtraEditors.LabelControl labelControl24;
        public DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraWizard.WizardPage wizardPageResources;
        public DevExpress.XtraEditors.LabelControl labelControl37;
        public DevExpress.XtraEditors.LabelControl labelControl40;
        public DevExpress.XtraEditors.LabelControl labelControl42;
        private DevExpress.XtraEditors.LabelControl lbl_Completion;
        private DevExpress.XtraWizard.WizardPage wizardPageTabs;
        public DevExpress.XtraEditors.SimpleButton btnTabInstall;
        public DevExpress.XtraEditors.LabelControl labelControl6;
        private System.Windows.Forms.RadioButton rdo_Alternative;
        private System.Windows.Forms.RadioButton rdo_Default;
        private DevExpress.XtraWizard.WizardPage wizardPageAltLinks;
        private DevExpress.XtraEditors.SimpleButton btn_AltLinkVendors;
        private DevExpress.XtraEditors.SimpleButton btn_AltLinkContacts;
        private DevExpress.XtraEditors.LabelControl lbl_AltLinks;
        private System.Windows.Forms.CheckBox chk_DoNotShow;
        private DevExpress.XtraEditors.SimpleButton btn_LinkVendors;
        private DevExpress.XtraEditors.SimpleButton btn_LinkContacts;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallForm));
            this.formAssistant1 = new DevExpress.XtraBars.FormAssistant();
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.wizardControl1 = new DevExpress.XtraWizard.WizardControl();
            this.welcomeWizardPage1 = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.rdo_Alternative = new System.Windows.Forms.RadioButton();
            this.rdo_Default = new System.Windows.Forms.RadioButton();
            this.lbl_Welcome = new DevExpress.XtraEditors.LabelControl();
            this.wizardPageSettings = new DevExpress.XtraWizard.WizardPage();
            this.btn_Setting = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_SettingsInfo = new DevExpress.XtraEditors.LabelControl();
            this.completionWizardPage1 = new DevExpress.XtraWizard.CompletionWizardPage();
            this.lbl_Completion = new DevExpress.XtraEditors.LabelControl();
            this.wizardPageFields = new DevExpress.XtraWizard.WizardPage();
            this.btn_BuildFields = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_FieldStatus = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.wizardPageMapping = new DevExpress.XtraWizard.WizardPage();
            this.lbl_SetMappingStatus = new DevExpress.XtraEditors.LabelControl();
            this.btn_SetMapping = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.wizardPageLinks = new DevExpress.XtraWizard.WizardPage();
            this.labelControl28 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.wizardPageImport = new DevExpress.XtraWizard.WizardPage();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.wizardPageResources = new DevExpress.XtraWizard.WizardPage();
            this.labelControl37 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl40 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl42 = new DevExpress.XtraEditors.LabelControl();
            this.wizardPageTabs = new DevExpress.XtraWizard.WizardPage();
            this.btnTabInstall = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.wizardPageAltLinks = new DevExpress.XtraWizard.WizardPage();
            this.btn_AltLinkVendors = new DevExpress.XtraEditors.SimpleButton();
            this.btn_AltLinkContacts = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_AltLinks = new DevExpress.XtraEditors.LabelControl();
            this.chk_DoNotShow = new System.Windows.Forms.CheckBox();
            this.btn_LinkVendors = new DevExpress.XtraEditors.SimpleButton();
            this.btn_LinkContacts = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).BeginInit();
            this.wizardControl1.SuspendLayout();
            this.welcomeWizardPage1.SuspendLayout();
            this.wizardPageSettings.SuspendLayout();
            this.completionWizardPage1.SuspendLayout();
            this.wizardPageFields.SuspendLayout();
            this.wizardPageMapping.SuspendLayout();
            this.wizardPageLinks.SuspendLayout();
            this.wizardPageImport.SuspendLayout();
            this.wizardPageResources.SuspendLayout();
            this.wizardPageTabs.SuspendLayout();
            this.wizardPageAltLinks.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.ribbonControl1.SearchEditItem});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 1;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ShowMoreCommandsButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl1.ShowQatLocationSelector = false;
            this.ribbonControl1.ShowToolbarCustomizeItem = false;
            this.ribbonControl1.Size = new System.Drawing.Size(772, 32);
            this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "ribbonPage1";
            // 
            // wizardControl1
            // 
            this.wizardControl1.Controls.Add(this.welcomeWizardPage1);
            this.wizardControl1.Controls.Add(this.wizardPageSettings);
            this.wizardControl1.Controls.Add(this.completionWizardPage1);
            this.wizardControl1.Controls.Add(this.wizardPageFields);
            this.wizardControl1.Controls.Add(this.wizardPageMapping);
            this.wizardControl1.Controls.Add(this.wizardPageLinks);
            this.wizardControl1.Controls.Add(this.wizardPageImport);
            this.wizardControl1.Controls.Add(this.wizardPageResources);
            this.wizardControl1.Controls.Add(this.wizardPageTabs);
            this.wizardControl1.Controls.Add(this.wizardPageAltLinks);
            this.wizardControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl1.Name = "wizardControl1";
            this.wizardControl1.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomeWizardPage1,
            this.wizardPageSettings,
            this.wizardPageFields,
            this.wizardPageMapping,
            this.wizardPageTabs,
            this.wizardPageLinks,
            this.wizardPageAltLinks,
            this.wizardPageImport,
            this.wizardPageResources,
            this.completionWizardPage1});
            this.wizardControl1.Size = new System.Drawing.Size(772, 506);
            this.wizardControl1.Text = "Installation Wizard";
            this.wizardControl1.WizardStyle = DevExpress.XtraWizard.WizardStyle.WizardAero;
            this.wizardControl1.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.wizardControl1_SelectedPageChanging);
            // 
            // welcomeWizardPage1
            // 
            this.welcomeWizardPage1.Controls.Add(this.chk_DoNotShow);
            this.welcomeWizardPage1.Controls.Add(this.rdo_Alternative);
            this.welcomeWizardPage1.Controls.Add(this.rdo_Default);
            this.welcomeWizardPage1.Controls.Add(this.lbl_Welcome);
            this.welcomeWizardPage1.Name = "welcomeWizardPage1";
            this.welcomeWizardPage1.Size = new System.Drawing.Size(712, 339);
            this.welcomeWizardPage1.Text = "Welcome";
            // 
            // rdo_Alternative
            // 
            this.rdo_Alternative.AutoSize = true;
            this.rdo_Alternative.Location = new System.Drawing.Point(3, 125);
            this.rdo_Alternative.Name = "rdo_Alternative";
            this.rdo_Alternative.Size = new System.Drawing.Size(117, 17);
            this.rdo_Alternative.TabIndex = 2;
            this.rdo_Alternative.Text = "Alternative setup";
            this.rdo_Alternative.UseVisualStyleBackColor = true;
            // 
            // rdo_Default
            // 
            this.rdo_Default.AutoSize = true;
            this.rdo_Default.Checked = true;
            this.rdo_Default.Location = new System.Drawing.Point(3, 102);
            this.rdo_Default.Name = "rdo_Default";
            this.rdo_Default.Size = new System.Drawing.Size(133, 17);
            this.rdo_Default.TabIndex = 1;
            this.rdo_Default.TabStop = true;
            this.rdo_Default.Text = "Standard setup";
            this.rdo_Default.UseVisualStyleBackColor = true;
            // 
            // lbl_Welcome
            // 
            this.lbl_Welcome.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbl_Welcome.Location = new System.Drawing.Point(3, 3);
            this.lbl_Welcome.Name = "lbl_Welcome";
            this.lbl_Welcome.Size = new System.Drawing.Size(706, 78);
            this.lbl_Welcome.TabIndex = 0;
            this.lbl_Welcome.Text = resources.GetString("lbl_Welcome.Text");
            // 
            // wizardPageSettings
            // 
            this.wizardPageSettings.Controls.Add(this.btn_Setting);
            this.wizardPageSettings.Controls.Add(this.lbl_SettingsInfo);
            this.wizardPageSettings.Name = "wizardPageSettings";
            this.wizardPageSettings.Size = new System.Drawing.Size(712, 339);
            this.wizardPageSettings.Text = "Settings";
            // 
            // btn_Setting
            // 
            this.btn_Setting.Location = new System.Drawing.Point(3, 100);
            this.btn_Setting.Name = "btn_Setting";
            this.btn_Setting.Size = new System.Drawing.Size(216, 23);
            this.btn_Setting.TabIndex = 2;
            this.btn_Setting.Text = "Open settings";
            this.btn_Setting.Click += new System.EventHandler(this.btn_Setting_Click);
            // 
            // lbl_SettingsInfo
            // 
            this.lbl_SettingsInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbl_SettingsInfo.Location = new System.Drawing.Point(0, 3);
            this.lbl_SettingsInfo.Name = "lbl_SettingsInfo";
            this.lbl_SettingsInfo.Size = new System.Drawing.Size(706, 91);
            this.lbl_SettingsInfo.TabIndex = 1;
            this.lbl_SettingsInfo.Text = resources.GetString("lbl_SettingsInfo.Text");
            // 
            // completionWizardPage1
            // 
            this.completionWizardPage1.Controls.Add(this.lbl_Completion);
            this.completionWizardPage1.Name = "completionWizardPage1";
            this.completionWizardPage1.Size = new System.Drawing.Size(712, 339);
            this.completionWizardPage1.Text = "Completed";
            // 
            // lbl_Completion
            // 
            this.lbl_Completion.Location = new System.Drawing.Point(3, 3);
            this.lbl_Completion.Name = "lbl_Completion";
            this.lbl_Completion.Size = new System.Drawing.Size(421, 13);
            this.lbl_Completion.TabIndex = 0;
            this.lbl_Completion.Text = "Setup is complete. Click Finish to close the wizard.";
            // 
            // wizardPageFields
            // 
            this.wizardPageFields.Controls.Add(this.btn_BuildFields);
            this.wizardPageFields.Controls.Add(this.lbl_FieldStatus);
            this.wizardPageFields.Controls.Add(this.labelControl3);
            this.wizardPageFields.Controls.Add(this.labelControl4);
            this.wizardPageFields.Name = "wizardPageFields";
            this.wizardPageFields.Size = new System.Drawing.Size(712, 339);
            this.wizardPageFields.Text = "Fields";
            // 
            // btn_BuildFields
            // 
            this.btn_BuildFields.Location = new System.Drawing.Point(3, 58);
            this.btn_BuildFields.Name = "btn_BuildFields";
            this.btn_BuildFields.Size = new System.Drawing.Size(75, 23);
            this.btn_BuildFields.TabIndex = 9;
            this.btn_BuildFields.Text = "Build";
            this.btn_BuildFields.Click += new System.EventHandler(this.btn_BuildFields_Click);
            // 
            // lbl_FieldStatus
            // 
            this.lbl_FieldStatus.Location = new System.Drawing.Point(3, 87);
            this.lbl_FieldStatus.Name = "lbl_FieldStatus";
            this.lbl_FieldStatus.Size = new System.Drawing.Size(107, 13);
            this.lbl_FieldStatus.TabIndex = 8;
            this.lbl_FieldStatus.Text = "Not done yet.";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(3, 23);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(221, 13);
            this.labelControl3.TabIndex = 7;
            this.labelControl3.Text = "Build the fields the integration needs.";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(3, 3);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(327, 13);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "Fields";
            // 
            // wizardPageMapping
            // 
            this.wizardPageMapping.Controls.Add(this.lbl_SetMappingStatus);
            this.wizardPageMapping.Controls.Add(this.btn_SetMapping);
            this.wizardPageMapping.Controls.Add(this.labelControl8);
            this.wizardPageMapping.Name = "wizardPageMapping";
            this.wizardPageMapping.Size = new System.Drawing.Size(712, 339);
            this.wizardPageMapping.Text = "Mapping";
            // 
            // lbl_SetMappingStatus
            // 
            this.lbl_SetMappingStatus.Location = new System.Drawing.Point(3, 99);
            this.lbl_SetMappingStatus.Name = "lbl_SetMappingStatus";
            this.lbl_SetMappingStatus.Size = new System.Drawing.Size(107, 13);
            this.lbl_SetMappingStatus.TabIndex = 8;
            this.lbl_SetMappingStatus.Text = "Not done yet.";
            // 
            // btn_SetMapping
            // 
            this.btn_SetMapping.Location = new System.Drawing.Point(3, 70);
            this.btn_SetMapping.Name = "btn_SetMapping";
            this.btn_SetMapping.Size = new System.Drawing.Size(75, 23);
            this.btn_SetMapping.TabIndex = 7;
            this.btn_SetMapping.Text = "Set";
            this.btn_SetMapping.Click += new System.EventHandler(this.btn_SetMapping_Click);
            // 
            // labelControl8
            // 
            this.labelControl8.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl8.Location = new System.Drawing.Point(3, 3);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(706, 26);
            this.labelControl8.TabIndex = 5;
            this.labelControl8.Text = "Set the mapping between both systems.";
            // 
            // wizardPageLinks
            // 
            this.wizardPageLinks.Controls.Add(this.btn_LinkVendors);
            this.wizardPageLinks.Controls.Add(this.btn_LinkContacts);
            this.wizardPageLinks.Controls.Add(this.labelControl28);
            this.wizardPageLinks.Controls.Add(this.labelControl18);
            this.wizardPageLinks.Controls.Add(this.labelControl17);
            this.wizardPageLinks.Name = "wizardPageLinks";
            this.wizardPageLinks.Size = new System.Drawing.Size(712, 339);
            this.wizardPageLinks.Text = "Links";
            this.wizardPageLinks.Visible = false;
            // 
            // labelControl28
            // 
            this.labelControl28.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl28.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labelControl28.Appearance.Options.UseFont = true;
            this.labelControl28.Appearance.Options.UseForeColor = true;
            this.labelControl28.Location = new System.Drawing.Point(3, 99);
            this.labelControl28.Name = "labelControl28";
            this.labelControl28.Size = new System.Drawing.Size(255, 13);
            this.labelControl28.TabIndex = 17;
            this.labelControl28.Text = "Learn more";
            this.labelControl28.Click += new System.EventHandler(this.labelControl28_Click);
            // 
            // labelControl18
            // 
            this.labelControl18.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl18.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labelControl18.Appearance.Options.UseFont = true;
            this.labelControl18.Appearance.Options.UseForeColor = true;
            this.labelControl18.Location = new System.Drawing.Point(3, 80);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(246, 13);
            this.labelControl18.TabIndex = 16;
            this.labelControl18.Text = "Learn more";
            this.labelControl18.Click += new System.EventHandler(this.labelControl18_Click);
            // 
            // labelControl17
            // 
            this.labelControl17.Location = new System.Drawing.Point(3, 3);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(589, 13);
            this.labelControl17.TabIndex = 13;
            this.labelControl17.Text = "Link existing contacts and vendors.";
            // 
            // wizardPageImport
            // 
            this.wizardPageImport.Controls.Add(this.simpleButton2);
            this.wizardPageImport.Controls.Add(this.labelControl9);
            this.wizardPageImport.Controls.Add(this.labelControl24);
            this.wizardPageImport.Name = "wizardPageImport";
            this.wizardPageImport.Size = new System.Drawing.Size(712, 339);
            this.wizardPageImport.Text = "Import";
            // 
            // simpleButton2
            // 
            this.simpleButton2.Location = new System.Drawing.Point(3, 175);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(96, 23);
            this.simpleButton2.TabIndex = 13;
            this.simpleButton2.Text = "Import";
            this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl9.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labelControl9.Appearance.Options.UseFont = true;
            this.labelControl9.Appearance.Options.UseForeColor = true;
            this.labelControl9.Location = new System.Drawing.Point(3, 138);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(262, 13);
            this.labelControl9.TabIndex = 12;
            this.labelControl9.Text = "Learn more";
            this.labelControl9.Click += new System.EventHandler(this.labelControl9_Click);
            // 
            // labelControl24
            // 
            this.labelControl24.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl24.Location = new System.Drawing.Point(3, 3);
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Size = new System.Drawing.Size(706, 117);
            this.labelControl24.TabIndex = 10;
            this.labelControl24.Text = resources.GetString("labelControl24.Text");
            // 
            // wizardPageResources
            // 
            this.wizardPageResources.Controls.Add(this.labelControl37);
            this.wizardPageResources.Controls.Add(this.labelControl40);
            this.wizardPageResources.Controls.Add(this.labelControl42);
            this.wizardPageResources.Name = "wizardPageResources";
            this.wizardPageResources.Size = new System.Drawing.Size(712, 339);
            this.wizardPageResources.Text = "Resources";
            // 
            // labelControl37
            // 
            this.labelControl37.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl37.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labelControl37.Appearance.Options.UseFont = true;
            this.labelControl37.Appearance.Options.UseForeColor = true;
            this.labelControl37.Location = new System.Drawing.Point(3, 77);
            this.labelControl37.Name = "labelControl37";
            this.labelControl37.Size = new System.Drawing.Size(228, 13);
            this.labelControl37.TabIndex = 22;
            this.labelControl37.Text = "Learn more";
            this.labelControl37.Click += new System.EventHandler(this.labelControl37_Click);
            // 
            // labelControl40
            // 
            this.labelControl40.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl40.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labelControl40.Appearance.Options.UseFont = true;
            this.labelControl40.Appearance.Options.UseForeColor = true;
            this.labelControl40.Location = new System.Drawing.Point(3, 58);
            this.labelControl40.Name = "labelControl40";
            this.labelControl40.Size = new System.Drawing.Size(258, 13);
            this.labelControl40.TabIndex = 21;
            this.labelControl40.Text = "Learn more";
            this.labelControl40.Click += new System.EventHandler(this.labelControl40_Click);
            // 
            // labelControl42
            // 
            this.labelControl42.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl42.Location = new System.Drawing.Point(3, 3);
            this.labelControl42.Name = "labelControl42";
            this.labelControl42.Size = new System.Drawing.Size(706, 39);
            this.labelControl42.TabIndex = 15;
            this.labelControl42.Text = resources.GetString("labelControl42.Text");
            // 
            // wizardPageTabs
            // 
            this.wizardPageTabs.Controls.Add(this.btnTabInstall);
            this.wizardPageTabs.Controls.Add(this.labelControl6);
            this.wizardPageTabs.Name = "wizardPageTabs";
            this.wizardPageTabs.Size = new System.Drawing.Size(712, 339);
            this.wizardPageTabs.Text = "Tabs";
            // 
            // btnTabInstall
            // 
            this.btnTabInstall.Location = new System.Drawing.Point(3, 48);
            this.btnTabInstall.Name = "btnTabInstall";
            this.btnTabInstall.Size = new System.Drawing.Size(123, 23);
            this.btnTabInstall.TabIndex = 9;
            this.btnTabInstall.Text = "Install tabs";
            this.btnTabInstall.Click += new System.EventHandler(this.btnTabInstall_Click);
            // 
            // labelControl6
            // 
            this.labelControl6.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl6.Location = new System.Drawing.Point(3, 3);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(706, 26);
            this.labelControl6.TabIndex = 8;
            this.labelControl6.Text = "Install the tabs.";
            // 
            // wizardPageAltLinks
            // 
            this.wizardPageAltLinks.Controls.Add(this.btn_AltLinkVendors);
            this.wizardPageAltLinks.Controls.Add(this.btn_AltLinkContacts);
            this.wizardPageAltLinks.Controls.Add(this.lbl_AltLinks);
            this.wizardPageAltLinks.Name = "wizardPageAltLinks";
            this.wizardPageAltLinks.Size = new System.Drawing.Size(712, 339);
            this.wizardPageAltLinks.Text = "Links";
            this.wizardPageAltLinks.Visible = false;
            // 
            // btn_AltLinkVendors
            // 
            this.btn_AltLinkVendors.Location = new System.Drawing.Point(195, 48);
            this.btn_AltLinkVendors.Name = "btn_AltLinkVendors";
            this.btn_AltLinkVendors.Size = new System.Drawing.Size(186, 23);
            this.btn_AltLinkVendors.TabIndex = 2;
            this.btn_AltLinkVendors.Text = "Link vendors";
            this.btn_AltLinkVendors.Click += new System.EventHandler(this.btn_AltLinkVendors_Click);
            // 
            // btn_AltLinkContacts
            // 
            this.btn_AltLinkContacts.Location = new System.Drawing.Point(3, 48);
            this.btn_AltLinkContacts.Name = "btn_AltLinkContacts";
            this.btn_AltLinkContacts.Size = new System.Drawing.Size(186, 23);
            this.btn_AltLinkContacts.TabIndex = 1;
            this.btn_AltLinkContacts.Text = "Link contacts";
            this.btn_AltLinkContacts.Click += new System.EventHandler(this.btn_AltLinkContacts_Click);
            // 
            // lbl_AltLinks
            // 
            this.lbl_AltLinks.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lbl_AltLinks.Location = new System.Drawing.Point(3, 3);
            this.lbl_AltLinks.Name = "lbl_AltLinks";
            this.lbl_AltLinks.Size = new System.Drawing.Size(706, 26);
            this.lbl_AltLinks.TabIndex = 0;
            this.lbl_AltLinks.Text = resources.GetString("lbl_AltLinks.Text");
            // 
            // chk_DoNotShow
            // 
            this.chk_DoNotShow.AutoSize = true;
            this.chk_DoNotShow.Location = new System.Drawing.Point(3, 319);
            this.chk_DoNotShow.Name = "chk_DoNotShow";
            this.chk_DoNotShow.Size = new System.Drawing.Size(145, 17);
            this.chk_DoNotShow.TabIndex = 3;
            this.chk_DoNotShow.Text = "Do not show again";
            this.chk_DoNotShow.UseVisualStyleBackColor = true;
            // 
            // btn_LinkVendors
            // 
            this.btn_LinkVendors.Location = new System.Drawing.Point(195, 39);
            this.btn_LinkVendors.Name = "btn_LinkVendors";
            this.btn_LinkVendors.Size = new System.Drawing.Size(186, 23);
            this.btn_LinkVendors.TabIndex = 19;
            this.btn_LinkVendors.Text = "Link vendors";
            this.btn_LinkVendors.Click += new System.EventHandler(this.btn_LinkVendors_Click);
            // 
            // btn_LinkContacts
            // 
            this.btn_LinkContacts.Location = new System.Drawing.Point(3, 39);
            this.btn_LinkContacts.Name = "btn_LinkContacts";
            this.btn_LinkContacts.Size = new System.Drawing.Size(186, 23);
            this.btn_LinkContacts.TabIndex = 18;
            this.btn_LinkContacts.Text = "Link contacts";
            this.btn_LinkContacts.Click += new System.EventHandler(this.btn_LinkContacts_Click);
            // 
            // InstallForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(772, 538);
            this.Controls.Add(this.wizardControl1);
            this.Controls.Add(this.ribbonControl1);
            this.Name = "InstallForm";
            this.Ribbon = this.ribbonControl1;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Installation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InstallForm_FormClosing);
            this.Load += new System.EventHandler(this.InstallForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).EndInit();
            this.wizardControl1.ResumeLayout(false);
            this.welcomeWizardPage1.ResumeLayout(false);
            this.welcomeWizardPage1.PerformLayout();
            this.wizardPageSettings.ResumeLayout(false);
            this.completionWizardPage1.ResumeLayout(false);
            this.completionWizardPage1.PerformLayout();
            this.wizardPageFields.ResumeLayout(false);
            this.wizardPageFields.PerformLayout();
            this.wizardPageMapping.ResumeLayout(false);
            this.wizardPageMapping.PerformLayout();
            this.wizardPageLinks.ResumeLayout(false);
            this.wizardPageLinks.PerformLayout();
            this.wizardPageImport.ResumeLayout(false);
            this.wizardPageImport.PerformLayout();
            this.wizardPageResources.ResumeLayout(false);
            this.wizardPageResources.PerformLayout();
            this.wizardPageTabs.ResumeLayout(false);
            this.wizardPageAltLinks.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
