namespace QBImportTable
{
    using System;
    using System.Windows.Forms;
    using System.Diagnostics;

    public partial class InstallationWizard
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        public System.ComponentModel.IContainer components = null;

        public DevExpress.XtraEditors.GroupControl groupControl1;
        public DevExpress.XtraEditors.SimpleButton btn_BuildFields;
        public DevExpress.XtraEditors.LabelControl labelControl2;
        public DevExpress.XtraEditors.LabelControl labelControl1;
        public DevExpress.XtraEditors.GroupControl groupControl2;
        public DevExpress.XtraEditors.LabelControl labelControl6;
        public DevExpress.XtraEditors.LabelControl labelControl4;
        public DevExpress.XtraEditors.LabelControl labelControl5;
        public DevExpress.XtraEditors.GroupControl groupControl3;
        public DevExpress.XtraEditors.LabelControl lbl_SetMappingStatus;
        public DevExpress.XtraEditors.LabelControl labelControl3;
        public DevExpress.XtraEditors.SimpleButton btn_SetMapping;
        public DevExpress.XtraEditors.LabelControl labelControl7;
        public DevExpress.XtraEditors.LabelControl labelControl8;
        public DevExpress.XtraEditors.GroupControl groupControl4;
        public DevExpress.XtraEditors.LabelControl labelControl15;
        public DevExpress.XtraEditors.LabelControl labelControl14;
        public DevExpress.XtraEditors.LabelControl labelControl13;
        public DevExpress.XtraEditors.LabelControl lbl_CreateCertificateStatus;
        public DevExpress.XtraEditors.LabelControl labelControl10;
        public DevExpress.XtraEditors.SimpleButton btn_CreateCertificate;
        public DevExpress.XtraEditors.LabelControl labelControl11;
        public DevExpress.XtraEditors.LabelControl labelControl12;
        public DevExpress.XtraEditors.GroupControl groupControl5;
        public DevExpress.XtraEditors.SimpleButton btn_LinkWizard;
        public DevExpress.XtraEditors.LabelControl labelControl16;
        public DevExpress.XtraEditors.LabelControl labelControl17;
        public DevExpress.XtraEditors.CheckEdit chk_DoNotShowAgain;
        public DevExpress.XtraEditors.LabelControl labelControl18;
        public DevExpress.XtraEditors.LabelControl labelControl19;
        public DevExpress.XtraEditors.LabelControl labelControl20;
        public DevExpress.XtraEditors.LabelControl labelControl21;
        public DevExpress.XtraEditors.LabelControl labelControl23;
        public DevExpress.XtraEditors.SimpleButton simpleButton1;
        public DevExpress.XtraEditors.GroupControl groupControl6;
        public DevExpress.XtraEditors.LabelControl labelControl27;
        public DevExpress.XtraEditors.LabelControl labelControl26;
        public DevExpress.XtraEditors.LabelControl labelControl25;
        public DevExpress.XtraEditors.LabelControl labelControl9;
        public DevExpress.XtraEditors.SimpleButton simpleButton2;
        public DevExpress.XtraEditors.LabelControl labelControl22;
        public DevExpress.XtraEditors.LabelControl labelControl24;
        public DevExpress.XtraEditors.LabelControl labelControl28;
        public DevExpress.XtraEditors.LabelControl lbl_FieldStatus;
        public DevExpress.XtraEditors.LabelControl labelControl32;
        public DevExpress.XtraEditors.LabelControl labelControl31;
        public DevExpress.XtraEditors.LabelControl labelControl30;
        public DevExpress.XtraEditors.LabelControl labelControl29;
        public DevExpress.XtraEditors.LabelControl labelControl34;
        public DevExpress.XtraEditors.LabelControl labelControl33;
        public DevExpress.XtraEditors.GroupControl groupControl7;
        public DevExpress.XtraEditors.LabelControl labelControl37;
        public DevExpress.XtraEditors.LabelControl labelControl36;
        public DevExpress.XtraEditors.LabelControl labelControl40;
        public DevExpress.XtraEditors.LabelControl labelControl35;
        public DevExpress.XtraEditors.LabelControl labelControl38;
        public DevExpress.XtraEditors.LabelControl labelControl39;
        public DevExpress.XtraEditors.LabelControl labelControl41;
        public DevExpress.XtraEditors.LabelControl labelControl42;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        public void InitializeComponent()
        {
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.lbl_FieldStatus = new DevExpress.XtraEditors.LabelControl();
            this.btn_BuildFields = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl32 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl31 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl30 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl29 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.lbl_SetMappingStatus = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.btn_SetMapping = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.lbl_CreateCertificateStatus = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.btn_CreateCertificate = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl28 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl23 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.btn_LinkWizard = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.chk_DoNotShowAgain = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl6 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl34 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl33 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl25 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl7 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl37 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl36 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl40 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl35 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl38 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl39 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl41 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl42 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
            this.groupControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chk_DoNotShowAgain.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl6)).BeginInit();
            this.groupControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl7)).BeginInit();
            this.groupControl7.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Appearance.BackColor = System.Drawing.Color.White;
            this.groupControl1.Appearance.BackColor2 = System.Drawing.Color.White;
            this.groupControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupControl1.Appearance.ForeColor = System.Drawing.Color.White;
            this.groupControl1.Appearance.Options.UseBackColor = true;
            this.groupControl1.Appearance.Options.UseFont = true;
            this.groupControl1.Appearance.Options.UseForeColor = true;
            this.groupControl1.AppearanceCaption.ForeColor = System.Drawing.Color.Red;
            this.groupControl1.AppearanceCaption.Options.UseForeColor = true;
            this.groupControl1.Controls.Add(this.lbl_FieldStatus);
            this.groupControl1.Controls.Add(this.btn_BuildFields);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Location = new System.Drawing.Point(12, 12);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(351, 106);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "ATTENTION: Required first time use processes";
            // 
            // lbl_FieldStatus
            // 
            this.lbl_FieldStatus.Location = new System.Drawing.Point(5, 80);
            this.lbl_FieldStatus.Name = "lbl_FieldStatus";
            this.lbl_FieldStatus.Size = new System.Drawing.Size(107, 13);
            this.lbl_FieldStatus.TabIndex = 5;
            this.lbl_FieldStatus.Text = "Mapping Status: Error";
            // 
            // btn_BuildFields
            // 
            this.btn_BuildFields.Location = new System.Drawing.Point(258, 70);
            this.btn_BuildFields.Name = "btn_BuildFields";
            this.btn_BuildFields.Size = new System.Drawing.Size(75, 23);
            this.btn_BuildFields.TabIndex = 3;
            this.btn_BuildFields.Text = "Build Fields";
            this.btn_BuildFields.Click += new EventHandler(this.btn_BuildFields_Click);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(6, 46);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(221, 13);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = "Build custom fields needed for this plugin to function.";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(6, 26);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(327, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "By required we mean required to use this because the QSalesForAct did not create" +
    " them.";
            // 
            // groupControl2
            // 
            this.groupControl2.AppearanceCaption.ForeColor = System.Drawing.Color.Red;
            this.groupControl2.AppearanceCaption.Options.UseForeColor = true;
            this.groupControl2.Controls.Add(this.labelControl6);
            this.groupControl2.Controls.Add(this.labelControl32);
            this.groupControl2.Controls.Add(this.labelControl31);
            this.groupControl2.Controls.Add(this.labelControl30);
            this.groupControl2.Controls.Add(this.labelControl29);
            this.groupControl2.Controls.Add(this.labelControl4);
            this.groupControl2.Controls.Add(this.labelControl5);
            this.groupControl2.Location = new System.Drawing.Point(12, 124);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(351, 166);
            this.groupControl2.TabIndex = 4;
            this.groupControl2.Text = "Other Requirements";
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl6.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labelControl6.Appearance.Options.UseFont = true;
            this.labelControl6.Appearance.Options.UseForeColor = true;
            this.labelControl6.Location = new System.Drawing.Point(5, 141);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(306, 13);
            this.labelControl6.TabIndex = 4;
            this.labelControl6.Text = "Payment cash account, if not, create it now in the Chart of Accounts";
            this.labelControl6.Click += new EventHandler(this.labelControl6_Click);
            // 
            // labelControl32
            // 
            this.labelControl32.Location = new System.Drawing.Point(5, 122);
            this.labelControl32.Name = "labelControl32";
            this.labelControl32.Size = new System.Drawing.Size(194, 13);
            this.labelControl32.TabIndex = 5;
            this.labelControl32.Text = "Check AtF1String, should match on both";
            // 
            // labelControl31
            // 
            this.labelControl31.Location = new System.Drawing.Point(5, 103);
            this.labelControl31.Name = "labelControl31";
            this.labelControl31.Size = new System.Drawing.Size(315, 13);
            this.labelControl31.TabIndex = 4;
            this.labelControl31.Text = "Check AtF3String, should match and be in QuickBooks Certificate";
            // 
            // labelControl30
            // 
            this.labelControl30.Location = new System.Drawing.Point(5, 84);
            this.labelControl30.Name = "labelControl30";
            this.labelControl30.Size = new System.Drawing.Size(340, 13);
            this.labelControl30.TabIndex = 3;
            this.labelControl30.Text = "Check AtF1Enable, should match, must be in QuickBooks Certificate";
            // 
            // labelControl29
            // 
            this.labelControl29.Location = new System.Drawing.Point(6, 65);
            this.labelControl29.Name = "labelControl29";
            this.labelControl29.Size = new System.Drawing.Size(326, 13);
            this.labelControl29.TabIndex = 2;
            this.labelControl29.Text = "Click to build custom fields, disabled if the fields already exist. Fields Status" +
    ":";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(6, 46);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(335, 13);
            this.labelControl4.TabIndex = 1;
            this.labelControl4.Text = "Inventory Items, if they do not exist, import them or set to non-inventory";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(6, 26);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(326, 13);
            this.labelControl5.TabIndex = 0;
            this.labelControl5.Text = "Warehouses, if they do not exist, import them from pre-defined pick list";
            // 
            // groupControl3
            // 
            this.groupControl3.AppearanceCaption.ForeColor = System.Drawing.Color.Red;
            this.groupControl3.AppearanceCaption.Options.UseForeColor = true;
            this.groupControl3.Controls.Add(this.lbl_SetMappingStatus);
            this.groupControl3.Controls.Add(this.labelControl3);
            this.groupControl3.Controls.Add(this.btn_SetMapping);
            this.groupControl3.Controls.Add(this.labelControl7);
            this.groupControl3.Controls.Add(this.labelControl8);
            this.groupControl3.Location = new System.Drawing.Point(12, 296);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Size = new System.Drawing.Size(351, 128);
            this.groupControl3.TabIndex = 5;
            this.groupControl3.Text = "Mapping";
            // 
            // lbl_SetMappingStatus
            // 
            this.lbl_SetMappingStatus.Location = new System.Drawing.Point(6, 103);
            this.lbl_SetMappingStatus.Name = "lbl_SetMappingStatus";
            this.lbl_SetMappingStatus.Size = new System.Drawing.Size(107, 13);
            this.lbl_SetMappingStatus.TabIndex = 4;
            this.lbl_SetMappingStatus.Text = "Mapping Status: Error";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(6, 65);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(166, 13);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "Check mapping now, Take action if:";
            // 
            // btn_SetMapping
            // 
            this.btn_SetMapping.Location = new System.Drawing.Point(258, 93);
            this.btn_SetMapping.Name = "btn_SetMapping";
            this.btn_SetMapping.Size = new System.Drawing.Size(75, 23);
            this.btn_SetMapping.TabIndex = 3;
            this.btn_SetMapping.Text = "Set Mapping";
            this.btn_SetMapping.Click += new EventHandler(this.btn_SetMapping_Click);
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(6, 46);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(286, 13);
            this.labelControl7.TabIndex = 1;
            this.labelControl7.Text = "AtF1 Values are NOT Equal, reasons include: default QB Company name";
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(6, 26);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(301, 13);
            this.labelControl8.TabIndex = 0;
            this.labelControl8.Text = "Mapping has been changed, check mapping to verify setting.";
            // 
            // groupControl4
            // 
            this.groupControl4.AppearanceCaption.ForeColor = System.Drawing.Color.Red;
            this.groupControl4.AppearanceCaption.Options.UseForeColor = true;
            this.groupControl4.Controls.Add(this.labelControl15);
            this.groupControl4.Controls.Add(this.labelControl14);
            this.groupControl4.Controls.Add(this.labelControl13);
            this.groupControl4.Controls.Add(this.lbl_CreateCertificateStatus);
            this.groupControl4.Controls.Add(this.labelControl10);
            this.groupControl4.Controls.Add(this.btn_CreateCertificate);
            this.groupControl4.Controls.Add(this.labelControl11);
            this.groupControl4.Controls.Add(this.labelControl12);
            this.groupControl4.Location = new System.Drawing.Point(12, 430);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(351, 183);
            this.groupControl4.TabIndex = 6;
            this.groupControl4.Text = "Certificate";
            // 
            // labelControl15
            // 
            this.labelControl15.Location = new System.Drawing.Point(5, 122);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(77, 13);
            this.labelControl15.TabIndex = 7;
            this.labelControl15.Text = "Certificate dates";
            // 
            // labelControl14
            // 
            this.labelControl14.Location = new System.Drawing.Point(6, 103);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(306, 13);
            this.labelControl14.TabIndex = 6;
            this.labelControl14.Text = "If existing certificate is not authorized, take the following steps:";
            // 
            // labelControl13
            // 
            this.labelControl13.Location = new System.Drawing.Point(5, 84);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(321, 13);
            this.labelControl13.TabIndex = 5;
            this.labelControl13.Text = "If certificate is present, it is only good if authorized by QuickBooks.";
            // 
            // lbl_CreateCertificateStatus
            // 
            this.lbl_CreateCertificateStatus.Location = new System.Drawing.Point(5, 155);
            this.lbl_CreateCertificateStatus.Name = "lbl_CreateCertificateStatus";
            this.lbl_CreateCertificateStatus.Size = new System.Drawing.Size(107, 13);
            this.lbl_CreateCertificateStatus.TabIndex = 4;
            this.lbl_CreateCertificateStatus.Text = "Mapping Status: Error";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(6, 65);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(301, 13);
            this.labelControl10.TabIndex = 4;
            this.labelControl10.Text = "Create Certificate now, do not use in production environment.";
            // 
            // btn_CreateCertificate
            // 
            this.btn_CreateCertificate.Location = new System.Drawing.Point(235, 145);
            this.btn_CreateCertificate.Name = "btn_CreateCertificate";
            this.btn_CreateCertificate.Size = new System.Drawing.Size(97, 23);
            this.btn_CreateCertificate.TabIndex = 3;
            this.btn_CreateCertificate.Text = "Create Certificate";
            this.btn_CreateCertificate.Click += new EventHandler(this.btn_CreateCertificate_Click);
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(6, 46);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(325, 13);
            this.labelControl11.TabIndex = 1;
            this.labelControl11.Text = "Certificate was not found, or not authorized for QBConnect at Keystroke.";
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(6, 26);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(310, 13);
            this.labelControl12.TabIndex = 0;
            this.labelControl12.Text = "Certificate was never created for QBConnect at Keystroke.";
            // 
            // groupControl5
            // 
            this.groupControl5.AppearanceCaption.ForeColor = System.Drawing.Color.Red;
            this.groupControl5.AppearanceCaption.Options.UseForeColor = true;
            this.groupControl5.Controls.Add(this.labelControl28);
            this.groupControl5.Controls.Add(this.simpleButton1);
            this.groupControl5.Controls.Add(this.labelControl23);
            this.groupControl5.Controls.Add(this.labelControl19);
            this.groupControl5.Controls.Add(this.labelControl20);
            this.groupControl5.Controls.Add(this.labelControl21);
            this.groupControl5.Controls.Add(this.labelControl18);
            this.groupControl5.Controls.Add(this.btn_LinkWizard);
            this.groupControl5.Controls.Add(this.labelControl16);
            this.groupControl5.Controls.Add(this.labelControl17);
            this.groupControl5.Location = new System.Drawing.Point(371, 12);
            this.groupControl5.Name = "groupControl5";
            this.groupControl5.Size = new System.Drawing.Size(379, 240);
            this.groupControl5.TabIndex = 4;
            this.groupControl5.Text = "Links";
            // 
            // labelControl28
            // 
            this.labelControl28.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl28.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labelControl28.Appearance.Options.UseFont = true;
            this.labelControl28.Appearance.Options.UseForeColor = true;
            this.labelControl28.Location = new System.Drawing.Point(6, 84);
            this.labelControl28.Name = "labelControl28";
            this.labelControl28.Size = new System.Drawing.Size(255, 13);
            this.labelControl28.TabIndex = 12;
            this.labelControl28.Text = "Click for Common Nickname Format Error Definition";
            this.labelControl28.Click += new EventHandler(this.labelControl28_Click);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(273, 208);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(88, 23);
            this.simpleButton1.TabIndex = 11;
            this.simpleButton1.Text = "Link Wizard";
            this.simpleButton1.Click += new EventHandler(this.simpleButton1_Click);
            // 
            // labelControl23
            // 
            this.labelControl23.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl23.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labelControl23.Appearance.Options.UseFont = true;
            this.labelControl23.Appearance.Options.UseForeColor = true;
            this.labelControl23.Location = new System.Drawing.Point(5, 177);
            this.labelControl23.Name = "labelControl23";
            this.labelControl23.Size = new System.Drawing.Size(364, 13);
            this.labelControl23.TabIndex = 10;
            this.labelControl23.Text = "Click for QuickBooks Certification Guidance that is listed but other instructions" +
    " may apply";
            this.labelControl23.Click += new EventHandler(this.labelControl23_Click);
            // 
            // labelControl19
            // 
            this.labelControl19.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl19.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labelControl19.Appearance.Options.UseFont = true;
            this.labelControl19.Appearance.Options.UseForeColor = true;
            this.labelControl19.Location = new System.Drawing.Point(5, 158);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(345, 13);
            this.labelControl19.TabIndex = 8;
            this.labelControl19.Text = "Refer to https://qbwc.act.welvotro.com/ for QuickBooks instructions";
            this.labelControl19.Click += new EventHandler(this.labelControl19_Click);
            // 
            // labelControl20
            // 
            this.labelControl20.Location = new System.Drawing.Point(6, 139);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(350, 13);
            this.labelControl20.TabIndex = 7;
            this.labelControl20.Text = "Ensure that both sides use same settings, for this example “Business Name”";
            // 
            // labelControl21
            // 
            this.labelControl21.Location = new System.Drawing.Point(6, 119);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(318, 13);
            this.labelControl21.TabIndex = 6;
            this.labelControl21.Text = "Ensure that both sides use same value in the String the <AtF1String>";
            // 
            // labelControl18
            // 
            this.labelControl18.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl18.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labelControl18.Appearance.Options.UseFont = true;
            this.labelControl18.Appearance.Options.UseForeColor = true;
            this.labelControl18.Location = new System.Drawing.Point(6, 65);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(246, 13);
            this.labelControl18.TabIndex = 5;
            this.labelControl18.Text = "Click to use Lookup Manager to link from this instance";
            this.labelControl18.Click += new EventHandler(this.labelControl18_Click);
            // 
            // btn_LinkWizard
            // 
            this.btn_LinkWizard.Location = new System.Drawing.Point(286, 65);
            this.btn_LinkWizard.Name = "btn_LinkWizard";
            this.btn_LinkWizard.Size = new System.Drawing.Size(75, 23);
            this.btn_LinkWizard.TabIndex = 3;
            this.btn_LinkWizard.Text = "Link Wizard";
            this.btn_LinkWizard.Click += new EventHandler(this.btn_LinkWizard_Click);
            // 
            // labelControl16
            // 
            this.labelControl16.Location = new System.Drawing.Point(6, 46);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(258, 13);
            this.labelControl16.TabIndex = 1;
            this.labelControl16.Text = "Built-In Wizard creates required links to support Export";
            // 
            // labelControl17
            // 
            this.labelControl17.Location = new System.Drawing.Point(6, 26);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(328, 13);
            this.labelControl17.TabIndex = 0;
            this.labelControl17.Text = "Not all selection may be used for this development phase, of tis plugin.";
            // 
            // chk_DoNotShowAgain
            // 
            this.chk_DoNotShowAgain.Location = new System.Drawing.Point(11, 618);
            this.chk_DoNotShowAgain.Name = "chk_DoNotShowAgain";
            this.chk_DoNotShowAgain.Properties.Caption = "I agree";
            this.chk_DoNotShowAgain.Size = new System.Drawing.Size(121, 19);
            this.chk_DoNotShowAgain.TabIndex = 7;
            // 
            // groupControl6
            // 
            this.groupControl6.AppearanceCaption.ForeColor = System.Drawing.Color.Red;
            this.groupControl6.AppearanceCaption.Options.UseForeColor = true;
            this.groupControl6.Controls.Add(this.labelControl34);
            this.groupControl6.Controls.Add(this.labelControl33);
            this.groupControl6.Controls.Add(this.labelControl27);
            this.groupControl6.Controls.Add(this.labelControl26);
            this.groupControl6.Controls.Add(this.labelControl25);
            this.groupControl6.Controls.Add(this.labelControl9);
            this.groupControl6.Controls.Add(this.simpleButton2);
            this.groupControl6.Controls.Add(this.labelControl22);
            this.groupControl6.Controls.Add(this.labelControl24);
            this.groupControl6.Location = new System.Drawing.Point(371, 258);
            this.groupControl6.Name = "groupControl6";
            this.groupControl6.Size = new System.Drawing.Size(379, 187);
            this.groupControl6.TabIndex = 5;
            this.groupControl6.Text = "Import";
            // 
            // labelControl34
            // 
            this.labelControl34.Location = new System.Drawing.Point(5, 141);
            this.labelControl34.Name = "labelControl34";
            this.labelControl34.Size = new System.Drawing.Size(333, 13);
            this.labelControl34.TabIndex = 9;
            this.labelControl34.Text = "Both ACT! and QuickBooks have to be running for application to work.";
            // 
            // labelControl33
            // 
            this.labelControl33.Location = new System.Drawing.Point(5, 122);
            this.labelControl33.Name = "labelControl33";
            this.labelControl33.Size = new System.Drawing.Size(252, 13);
            this.labelControl33.TabIndex = 8;
            this.labelControl33.Text = "Check AtF1String, AtF3String, and AtF1Enable";
            // 
            // labelControl27
            // 
            this.labelControl27.Location = new System.Drawing.Point(5, 103);
            this.labelControl27.Name = "labelControl27";
            this.labelControl27.Size = new System.Drawing.Size(242, 13);
            this.labelControl27.TabIndex = 7;
            this.labelControl27.Text = "Most common errors are the data format type.";
            // 
            // labelControl26
            // 
            this.labelControl26.Location = new System.Drawing.Point(5, 84);
            this.labelControl26.Name = "labelControl26";
            this.labelControl26.Size = new System.Drawing.Size(365, 13);
            this.labelControl26.TabIndex = 6;
            this.labelControl26.Text = "The link first determines if the link already exists, if so, just creates profile" +
    ".";
            // 
            // labelControl25
            // 
            this.labelControl25.Location = new System.Drawing.Point(6, 65);
            this.labelControl25.Name = "labelControl25";
            this.labelControl25.Size = new System.Drawing.Size(340, 13);
            this.labelControl25.TabIndex = 5;
            this.labelControl25.Text = "Establishes the sync link to ensure both sides are properly formatted.";
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl9.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labelControl9.Appearance.Options.UseFont = true;
            this.labelControl9.Appearance.Options.UseForeColor = true;
            this.labelControl9.Location = new System.Drawing.Point(5, 160);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(262, 13);
            this.labelControl9.TabIndex = 4;
            this.labelControl9.Text = "Click to use Link Wizard from remote QB instance.";
            this.labelControl9.Click += new EventHandler(this.labelControl9_Click);
            // 
            // simpleButton2
            // 
            this.simpleButton2.Location = new System.Drawing.Point(270, 112);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(96, 23);
            this.simpleButton2.TabIndex = 3;
            this.simpleButton2.Text = "Startup Import";
            this.simpleButton2.Click += new EventHandler(this.simpleButton2_Click);
            // 
            // labelControl22
            // 
            this.labelControl22.Location = new System.Drawing.Point(6, 46);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(363, 13);
            this.labelControl22.TabIndex = 1;
            this.labelControl22.Text = "Import will add existing QB values to ACT! Contact Nickname and Code for tracking" +
    ".";
            // 
            // labelControl24
            // 
            this.labelControl24.Location = new System.Drawing.Point(6, 26);
            this.labelControl24.Name = "labelControl24";
            this.labelControl24.Size = new System.Drawing.Size(355, 13);
            this.labelControl24.TabIndex = 0;
            this.labelControl24.Text = "Automatically selects Contact Type PROSPECT.  Match ext via Nickname.";
            // 
            // groupControl7
            // 
            this.groupControl7.AppearanceCaption.ForeColor = System.Drawing.Color.Red;
            this.groupControl7.AppearanceCaption.Options.UseForeColor = true;
            this.groupControl7.Controls.Add(this.labelControl37);
            this.groupControl7.Controls.Add(this.labelControl36);
            this.groupControl7.Controls.Add(this.labelControl40);
            this.groupControl7.Controls.Add(this.labelControl35);
            this.groupControl7.Controls.Add(this.labelControl38);
            this.groupControl7.Controls.Add(this.labelControl39);
            this.groupControl7.Controls.Add(this.labelControl41);
            this.groupControl7.Controls.Add(this.labelControl42);
            this.groupControl7.Location = new System.Drawing.Point(371, 451);
            this.groupControl7.Name = "groupControl7";
            this.groupControl7.Size = new System.Drawing.Size(379, 178);
            this.groupControl7.TabIndex = 10;
            this.groupControl7.Text = "Link Wizard";
            // 
            // labelControl37
            // 
            this.labelControl37.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl37.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labelControl37.Appearance.Options.UseFont = true;
            this.labelControl37.Appearance.Options.UseForeColor = true;
            this.labelControl37.Location = new System.Drawing.Point(5, 160);
            this.labelControl37.Name = "labelControl37";
            this.labelControl37.Size = new System.Drawing.Size(228, 13);
            this.labelControl37.TabIndex = 14;
            this.labelControl37.Text = "Click to use Lookup Manager for initial linking.";
            this.labelControl37.Click += new EventHandler(this.labelControl37_Click);
            // 
            // labelControl36
            // 
            this.labelControl36.Location = new System.Drawing.Point(5, 122);
            this.labelControl36.Name = "labelControl36";
            this.labelControl36.Size = new System.Drawing.Size(312, 13);
            this.labelControl36.TabIndex = 8;
            this.labelControl36.Text = "Database totals for existing links and new links are in the title.";
            // 
            // labelControl40
            // 
            this.labelControl40.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl40.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labelControl40.Appearance.Options.UseFont = true;
            this.labelControl40.Appearance.Options.UseForeColor = true;
            this.labelControl40.Location = new System.Drawing.Point(5, 141);
            this.labelControl40.Name = "labelControl40";
            this.labelControl40.Size = new System.Drawing.Size(258, 13);
            this.labelControl40.TabIndex = 13;
            this.labelControl40.Text = "Click here to review setting common fields this tool use";
            this.labelControl40.Click += new EventHandler(this.labelControl40_Click);
            // 
            // labelControl35
            // 
            this.labelControl35.Location = new System.Drawing.Point(6, 103);
            this.labelControl35.Name = "labelControl35";
            this.labelControl35.Size = new System.Drawing.Size(341, 13);
            this.labelControl35.TabIndex = 7;
            this.labelControl35.Text = "Quickbook Companies which have not been sync’d or been imported.";
            // 
            // labelControl38
            // 
            this.labelControl38.Location = new System.Drawing.Point(5, 84);
            this.labelControl38.Name = "labelControl38";
            this.labelControl38.Size = new System.Drawing.Size(356, 13);
            this.labelControl38.TabIndex = 6;
            this.labelControl38.Text = "Select Customer:Company not-linked for conversion to Nickname and Code.";
            // 
            // labelControl39
            // 
            this.labelControl39.Location = new System.Drawing.Point(6, 65);
            this.labelControl39.Name = "labelControl39";
            this.labelControl39.Size = new System.Drawing.Size(335, 13);
            this.labelControl39.TabIndex = 5;
            this.labelControl39.Text = "Link wizard is designed to make it easier to generate links to existing";
            // 
            // labelControl41
            // 
            this.labelControl41.Location = new System.Drawing.Point(6, 46);
            this.labelControl41.Name = "labelControl41";
            this.labelControl41.Size = new System.Drawing.Size(309, 13);
            this.labelControl41.TabIndex = 1;
            this.labelControl41.Text = "Process TO LINK AN EXISTING extensions to QuickBooks.";
            // 
            // labelControl42
            // 
            this.labelControl42.Location = new System.Drawing.Point(6, 26);
            this.labelControl42.Name = "labelControl42";
            this.labelControl42.Size = new System.Drawing.Size(353, 13);
            this.labelControl42.TabIndex = 0;
            this.labelControl42.Text = "QBConnect links Contacts with Nickname and Code to pre-existing customers";
            // 
            // InstallationWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(762, 642);
            this.Controls.Add(this.groupControl7);
            this.Controls.Add(this.groupControl6);
            this.Controls.Add(this.chk_DoNotShowAgain);
            this.Controls.Add(this.groupControl5);
            this.Controls.Add(this.groupControl4);
            this.Controls.Add(this.groupControl3);
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "InstallationWizard";
            this.ShowIcon = false;
            this.Text = "Installation Wizard QBconnect";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InstallationWizard_FormClosing);
            this.Load += new System.EventHandler(this.InstallationWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            this.groupControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            this.groupControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).EndInit();
            this.groupControl5.ResumeLayout(false);
            this.groupControl5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chk_DoNotShowAgain.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl6)).EndInit();
            this.groupControl6.ResumeLayout(false);
            this.groupControl6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl7)).EndInit();
            this.groupControl7.ResumeLayout(false);
            this.groupControl7.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
