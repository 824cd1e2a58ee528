using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
    partial class VendorLink
    {
        public ContactCache[] CCache;
        public QBAccountCache[] QBCache;
        public ContactCache[] CompCache;
        public QBAccountCache[] CompQBCache;
        public IResponseList BuildresponseList;
        public static IMsgSetResponse responses2;
        public string tempCGuid;

        /// <summary>
        /// Windows message number for WM_SETREDRAW, used with SendMessage to turn a grid's redrawing
        /// off and on while it is filled.
        /// </summary>
        public const int WM_SETREDRAW = 11;
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);

        public DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        public DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        public DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        public DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        public System.Windows.Forms.GroupBox groupBox9;
        public DevExpress.XtraEditors.ComboBoxEdit cmb_ContactQBField;
        public DevExpress.XtraEditors.ComboBoxEdit cmb_ContactActField;
        public DevExpress.XtraEditors.SimpleButton btn_Process;
        public DevExpress.XtraEditors.SimpleButton btn_Cancel;
        public DevExpress.XtraEditors.SimpleButton btn_Close;
        public DevExpress.XtraEditors.SimpleButton simpleButton1;
        public System.Windows.Forms.Label lbl_status;
        public System.Windows.Forms.DataGridView grid_MatchData;
        public DevExpress.XtraEditors.PanelControl panel_ContactPicker;
        public DevExpress.XtraEditors.LabelControl lbl_ActContact;
        public DevExpress.XtraEditors.LabelControl lbl_ActCompany;
        public System.Windows.Forms.DataGridView grid_Contact;
        public DevExpress.XtraEditors.SimpleButton btn_Link;
        public DevExpress.XtraEditors.SimpleButton simpleButton13;
        public System.Windows.Forms.GroupBox groupBox8;
        public DevExpress.XtraEditors.ComboBoxEdit cmb_CompanyQBField;
        public DevExpress.XtraEditors.ComboBoxEdit cmb_CompanyActField;
        public DevExpress.XtraEditors.SimpleButton btn_CompLoadLinkData;
        public DevExpress.XtraEditors.SimpleButton btn_CompProcess;
        public DevExpress.XtraEditors.SimpleButton btn_CompCancel;
        public DevExpress.XtraEditors.SimpleButton btn_Skip;
        public System.Windows.Forms.Label lbl_CompStatus;
        public System.Windows.Forms.DataGridView grid_CompMatchData;
        public DevExpress.XtraEditors.PanelControl panel_Company;
        public DevExpress.XtraEditors.LabelControl lbl_CompActCompany;
        public System.Windows.Forms.DataGridView grid_Company;
        public DevExpress.XtraEditors.SimpleButton btn_CompLink;
        public DevExpress.XtraEditors.SimpleButton btn_compco;
        public DevExpress.XtraEditors.SimpleButton btn_QBBuildLoad;
        public System.Windows.Forms.Label lbl_CreateStatus;
        public DevExpress.XtraEditors.SimpleButton simpleButton3;
        public DevExpress.XtraEditors.SimpleButton btn_SkipCreate;
        public DevExpress.XtraEditors.SimpleButton simpleButton2;

        public VendorLink()
        {
            this.components = (IContainer)null;
            this.InitializeComponent();
        }

        /// <summary>
        /// With companyTab true the dialog opens on the company tab, as ContactLink(2) does.
        /// </summary>
        public VendorLink(bool companyTab)
            : this()
        {
            if (companyTab)
                this.xtraTabControl1.SelectedTabPage = this.xtraTabPage2;
        }

        /// <summary>
        /// Adds one text column per caption to a grid; the code reads the cells by index.
        /// </summary>
        private static void AddTextColumns(DataGridView grid, params string[] captions)
        {
            for (int i = 0; i < captions.Length; i++)
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.HeaderText = captions[i];
                column.Name = "col" + i;
                grid.Columns.Add(column);
            }
            grid.AllowUserToAddRows = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Vendor link choices kept between runs, one value per line, as ContactLink keeps its own.
        /// </summary>
        public string LinkSettingsPath
        {
            get
            {
                return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VendorLinkSettings.ini");
            }
        }

        public void StoreSettings()
        {
            try
            {
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(this.LinkSettingsPath, false))
                {
                    writer.WriteLine(this.cmb_ContactQBField.Text);
                    writer.WriteLine(this.cmb_ContactActField.Text);
                    writer.WriteLine(this.cmb_CompanyQBField.Text);
                    writer.WriteLine(this.cmb_CompanyActField.Text);
                }
            }
            catch
            {
            }
        }

        public void LoadSettings()
        {
            try
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(this.LinkSettingsPath))
                {
                    this.cmb_ContactQBField.Text = reader.ReadLine() ?? "";
                    this.cmb_ContactActField.Text = reader.ReadLine() ?? "";
                    this.cmb_CompanyQBField.Text = reader.ReadLine() ?? "";
                    this.cmb_CompanyActField.Text = reader.ReadLine() ?? "";
                }
            }
            catch
            {
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls the form's code declares and wires the handlers it holds.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grid_QBBuild = new System.Windows.Forms.DataGridView();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.cmb_ContactQBField = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmb_ContactActField = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btn_Process = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Cancel = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_status = new System.Windows.Forms.Label();
            this.grid_MatchData = new System.Windows.Forms.DataGridView();
            this.panel_ContactPicker = new DevExpress.XtraEditors.PanelControl();
            this.lbl_ActContact = new DevExpress.XtraEditors.LabelControl();
            this.lbl_ActCompany = new DevExpress.XtraEditors.LabelControl();
            this.grid_Contact = new System.Windows.Forms.DataGridView();
            this.btn_Link = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton13 = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.cmb_CompanyQBField = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmb_CompanyActField = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btn_CompLoadLinkData = new DevExpress.XtraEditors.SimpleButton();
            this.btn_CompProcess = new DevExpress.XtraEditors.SimpleButton();
            this.btn_CompCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Skip = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_CompStatus = new System.Windows.Forms.Label();
            this.grid_CompMatchData = new System.Windows.Forms.DataGridView();
            this.panel_Company = new DevExpress.XtraEditors.PanelControl();
            this.lbl_CompActCompany = new DevExpress.XtraEditors.LabelControl();
            this.grid_Company = new System.Windows.Forms.DataGridView();
            this.btn_CompLink = new DevExpress.XtraEditors.SimpleButton();
            this.btn_compco = new DevExpress.XtraEditors.SimpleButton();
            this.btn_QBBuildLoad = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_CreateStatus = new System.Windows.Forms.Label();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_SkipCreate = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            System.Windows.Forms.FlowLayoutPanel flow0 = new System.Windows.Forms.FlowLayoutPanel();
            flow0.Dock = System.Windows.Forms.DockStyle.Fill;
            flow0.AutoScroll = true;
            // 
            // grid_QBBuild
            // 
            this.grid_QBBuild.Name = "grid_QBBuild";
            System.Windows.Forms.FlowLayoutPanel flow1 = new System.Windows.Forms.FlowLayoutPanel();
            flow1.Dock = System.Windows.Forms.DockStyle.Fill;
            flow1.AutoScroll = true;
            this.grid_QBBuild.Size = new System.Drawing.Size(760, 220);
            this.grid_QBBuild.AllowUserToAddRows = false;
            this.grid_QBBuild.AllowUserToDeleteRows = false;
            this.grid_QBBuild.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_QBBuild.MultiSelect = false;
            this.grid_QBBuild.TabIndex = 0;
            flow1.Controls.Add(this.grid_QBBuild);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.Size = new System.Drawing.Size(880, 560);
            flow0.Controls.Add(this.xtraTabControl1);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Text = "Contacts";
            this.xtraTabControl1.TabPages.Add(this.xtraTabPage1);
            System.Windows.Forms.FlowLayoutPanel flow2 = new System.Windows.Forms.FlowLayoutPanel();
            flow2.Dock = System.Windows.Forms.DockStyle.Fill;
            flow2.AutoScroll = true;
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Text = "Companies";
            this.xtraTabControl1.TabPages.Add(this.xtraTabPage2);
            System.Windows.Forms.FlowLayoutPanel flow3 = new System.Windows.Forms.FlowLayoutPanel();
            flow3.Dock = System.Windows.Forms.DockStyle.Fill;
            flow3.AutoScroll = true;
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Text = "Create Contacts";
            this.xtraTabControl1.TabPages.Add(this.xtraTabPage3);
            // 
            // groupBox9
            // 
            this.groupBox9.Name = "groupBox9";
            // 
            // cmb_ContactQBField
            // 
            this.cmb_ContactQBField.Name = "cmb_ContactQBField";
            this.cmb_ContactQBField.Size = new System.Drawing.Size(180, 20);
            this.cmb_ContactQBField.Properties.Items.AddRange(new object[] { "List ID", "Name", "Company Name", "First Last", "Account Number", "Business Phone Number", "Email Address" });
            this.cmb_ContactQBField.TabIndex = 1;
            flow2.Controls.Add(this.cmb_ContactQBField);
            // 
            // cmb_ContactActField
            // 
            this.cmb_ContactActField.Name = "cmb_ContactActField";
            this.cmb_ContactActField.Size = new System.Drawing.Size(180, 20);
            this.cmb_ContactActField.TabIndex = 2;
            flow2.Controls.Add(this.cmb_ContactActField);
            // 
            // btn_Process
            // 
            this.btn_Process.Name = "btn_Process";
            this.btn_Process.Size = new System.Drawing.Size(90, 23);
            this.btn_Process.Text = "Process";
            this.btn_Process.TabIndex = 3;
            flow2.Controls.Add(this.btn_Process);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(90, 23);
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TabIndex = 4;
            flow2.Controls.Add(this.btn_Cancel);
            // 
            // btn_Close
            // 
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(90, 23);
            this.btn_Close.Text = "Close";
            this.btn_Close.TabIndex = 5;
            flow2.Controls.Add(this.btn_Close);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(90, 23);
            this.simpleButton1.Text = "Skip All";
            this.simpleButton1.TabIndex = 6;
            flow2.Controls.Add(this.simpleButton1);
            // 
            // lbl_status
            // 
            this.lbl_status.Name = "lbl_status";
            this.lbl_status.AutoSize = true;
            this.lbl_status.TabIndex = 7;
            flow2.Controls.Add(this.lbl_status);
            // 
            // grid_MatchData
            // 
            this.grid_MatchData.Name = "grid_MatchData";
            this.grid_MatchData.Size = new System.Drawing.Size(760, 220);
            this.grid_MatchData.AllowUserToAddRows = false;
            this.grid_MatchData.AllowUserToDeleteRows = false;
            this.grid_MatchData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_MatchData.MultiSelect = false;
            this.grid_MatchData.TabIndex = 8;
            flow2.Controls.Add(this.grid_MatchData);
            // 
            // panel_ContactPicker
            // 
            this.panel_ContactPicker.Name = "panel_ContactPicker";
            // 
            // lbl_ActContact
            // 
            this.lbl_ActContact.Name = "lbl_ActContact";
            this.lbl_ActContact.AutoSize = true;
            this.lbl_ActContact.TabIndex = 9;
            flow2.Controls.Add(this.lbl_ActContact);
            // 
            // lbl_ActCompany
            // 
            this.lbl_ActCompany.Name = "lbl_ActCompany";
            this.lbl_ActCompany.AutoSize = true;
            this.lbl_ActCompany.TabIndex = 10;
            flow2.Controls.Add(this.lbl_ActCompany);
            // 
            // grid_Contact
            // 
            this.grid_Contact.Name = "grid_Contact";
            this.grid_Contact.Size = new System.Drawing.Size(760, 220);
            this.grid_Contact.AllowUserToAddRows = false;
            this.grid_Contact.AllowUserToDeleteRows = false;
            this.grid_Contact.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_Contact.MultiSelect = false;
            this.grid_Contact.TabIndex = 11;
            flow2.Controls.Add(this.grid_Contact);
            // 
            // btn_Link
            // 
            this.btn_Link.Name = "btn_Link";
            this.btn_Link.Size = new System.Drawing.Size(90, 23);
            this.btn_Link.Text = "Link";
            this.btn_Link.TabIndex = 12;
            flow2.Controls.Add(this.btn_Link);
            // 
            // simpleButton13
            // 
            this.simpleButton13.Name = "simpleButton13";
            this.simpleButton13.Size = new System.Drawing.Size(90, 23);
            this.simpleButton13.Text = "Close";
            this.simpleButton13.TabIndex = 13;
            flow2.Controls.Add(this.simpleButton13);
            // 
            // groupBox8
            // 
            this.groupBox8.Name = "groupBox8";
            // 
            // cmb_CompanyQBField
            // 
            this.cmb_CompanyQBField.Name = "cmb_CompanyQBField";
            this.cmb_CompanyQBField.Size = new System.Drawing.Size(180, 20);
            this.cmb_CompanyQBField.Properties.Items.AddRange(new object[] { "List ID", "Name", "Company Name", "First Last", "Account Number", "Business Phone Number", "Email Address" });
            this.cmb_CompanyQBField.TabIndex = 14;
            flow3.Controls.Add(this.cmb_CompanyQBField);
            // 
            // cmb_CompanyActField
            // 
            this.cmb_CompanyActField.Name = "cmb_CompanyActField";
            this.cmb_CompanyActField.Size = new System.Drawing.Size(180, 20);
            this.cmb_CompanyActField.TabIndex = 15;
            flow3.Controls.Add(this.cmb_CompanyActField);
            // 
            // btn_CompLoadLinkData
            // 
            this.btn_CompLoadLinkData.Name = "btn_CompLoadLinkData";
            this.btn_CompLoadLinkData.Size = new System.Drawing.Size(118, 23);
            this.btn_CompLoadLinkData.Text = "Load Link Data";
            this.btn_CompLoadLinkData.TabIndex = 16;
            flow3.Controls.Add(this.btn_CompLoadLinkData);
            // 
            // btn_CompProcess
            // 
            this.btn_CompProcess.Name = "btn_CompProcess";
            this.btn_CompProcess.Size = new System.Drawing.Size(90, 23);
            this.btn_CompProcess.Text = "Process";
            this.btn_CompProcess.TabIndex = 17;
            flow3.Controls.Add(this.btn_CompProcess);
            // 
            // btn_CompCancel
            // 
            this.btn_CompCancel.Name = "btn_CompCancel";
            this.btn_CompCancel.Size = new System.Drawing.Size(90, 23);
            this.btn_CompCancel.Text = "Cancel";
            this.btn_CompCancel.TabIndex = 18;
            flow3.Controls.Add(this.btn_CompCancel);
            // 
            // btn_Skip
            // 
            this.btn_Skip.Name = "btn_Skip";
            this.btn_Skip.Size = new System.Drawing.Size(90, 23);
            this.btn_Skip.Text = "Skip All";
            this.btn_Skip.TabIndex = 19;
            flow3.Controls.Add(this.btn_Skip);
            // 
            // lbl_CompStatus
            // 
            this.lbl_CompStatus.Name = "lbl_CompStatus";
            this.lbl_CompStatus.AutoSize = true;
            this.lbl_CompStatus.TabIndex = 20;
            flow3.Controls.Add(this.lbl_CompStatus);
            // 
            // grid_CompMatchData
            // 
            this.grid_CompMatchData.Name = "grid_CompMatchData";
            this.grid_CompMatchData.Size = new System.Drawing.Size(760, 220);
            this.grid_CompMatchData.AllowUserToAddRows = false;
            this.grid_CompMatchData.AllowUserToDeleteRows = false;
            this.grid_CompMatchData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_CompMatchData.MultiSelect = false;
            this.grid_CompMatchData.TabIndex = 21;
            flow3.Controls.Add(this.grid_CompMatchData);
            // 
            // panel_Company
            // 
            this.panel_Company.Name = "panel_Company";
            // 
            // lbl_CompActCompany
            // 
            this.lbl_CompActCompany.Name = "lbl_CompActCompany";
            this.lbl_CompActCompany.AutoSize = true;
            this.lbl_CompActCompany.TabIndex = 22;
            flow3.Controls.Add(this.lbl_CompActCompany);
            // 
            // grid_Company
            // 
            this.grid_Company.Name = "grid_Company";
            this.grid_Company.Size = new System.Drawing.Size(760, 220);
            this.grid_Company.AllowUserToAddRows = false;
            this.grid_Company.AllowUserToDeleteRows = false;
            this.grid_Company.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_Company.MultiSelect = false;
            this.grid_Company.TabIndex = 23;
            flow3.Controls.Add(this.grid_Company);
            // 
            // btn_CompLink
            // 
            this.btn_CompLink.Name = "btn_CompLink";
            this.btn_CompLink.Size = new System.Drawing.Size(90, 23);
            this.btn_CompLink.Text = "Link";
            this.btn_CompLink.TabIndex = 24;
            flow3.Controls.Add(this.btn_CompLink);
            // 
            // btn_compco
            // 
            this.btn_compco.Name = "btn_compco";
            this.btn_compco.Size = new System.Drawing.Size(90, 23);
            this.btn_compco.Text = "Close";
            this.btn_compco.TabIndex = 25;
            flow3.Controls.Add(this.btn_compco);
            // 
            // btn_QBBuildLoad
            // 
            this.btn_QBBuildLoad.Name = "btn_QBBuildLoad";
            this.btn_QBBuildLoad.Size = new System.Drawing.Size(181, 23);
            this.btn_QBBuildLoad.Text = "Load QuickBooks Vendors";
            this.btn_QBBuildLoad.TabIndex = 26;
            flow1.Controls.Add(this.btn_QBBuildLoad);
            // 
            // lbl_CreateStatus
            // 
            this.lbl_CreateStatus.Name = "lbl_CreateStatus";
            this.lbl_CreateStatus.AutoSize = true;
            this.lbl_CreateStatus.TabIndex = 27;
            flow1.Controls.Add(this.lbl_CreateStatus);
            // 
            // simpleButton3
            // 
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(125, 23);
            this.simpleButton3.Text = "Create Contacts";
            this.simpleButton3.TabIndex = 28;
            flow1.Controls.Add(this.simpleButton3);
            // 
            // btn_SkipCreate
            // 
            this.btn_SkipCreate.Name = "btn_SkipCreate";
            this.btn_SkipCreate.Size = new System.Drawing.Size(90, 23);
            this.btn_SkipCreate.Text = "Skip All";
            this.btn_SkipCreate.TabIndex = 29;
            flow1.Controls.Add(this.btn_SkipCreate);
            // 
            // simpleButton2
            // 
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(90, 23);
            this.simpleButton2.Text = "Close";
            this.simpleButton2.TabIndex = 30;
            flow1.Controls.Add(this.simpleButton2);
            // 
            // VendorLink
            // 
            AddTextColumns(this.grid_MatchData, "Act! ID", "Company", "Contact", "Status", "Vendor Company", "Vendor Name", "QB ID");
            AddTextColumns(this.grid_Contact, "Account Number", "Company", "Full Name", "Address", "City", "State", "QB ID");
            AddTextColumns(this.grid_CompMatchData, "Act! ID", "Company", "Status", "Vendor Company", "Vendor Name", "QB ID");
            this.grid_CompMatchData.Columns[5].Name = "QBAccountNumber";
            AddTextColumns(this.grid_Company, "Account Number", "Company", "Full Name", "Address", "City", "State", "QB ID");
            AddTextColumns(this.grid_QBBuild, "Account Number", "Company", "Full Name", "Action");
            this.Load += this.ContactLink_Load;
            this.FormClosing += this.ContactLink_FormClosing;
            this.btn_Process.Click += this.btn_Process_Click;
            this.grid_MatchData.CellContentDoubleClick += this.grid_MatchData_CellContentDoubleClick;
            this.btn_Close.Click += this.btn_Close_Click;
            this.btn_Link.Click += this.btn_Link_Click;
            this.simpleButton13.Click += this.simpleButton13_Click;
            this.btn_compco.Click += this.btn_compco_Click;
            this.btn_CompLoadLinkData.Click += this.btn_CompLoadLinkData_Click_1;
            this.btn_CompProcess.Click += this.btn_CompProcess_Click;
            this.btn_CompLink.Click += this.btn_CompLink_Click;
            this.btn_CompCancel.Click += this.btn_CompCancel_Click;
            this.btn_Cancel.Click += this.btn_Cancel_Click;
            this.btn_Skip.Click += this.btn_Skip_Click;
            this.btn_SkipCreate.Click += this.btn_SkipCreate_Click;
            this.simpleButton3.Click += this.simpleButton3_Click;
            this.simpleButton2.Click += this.simpleButton2_Click;
            this.simpleButton1.Click += this.simpleButton1_Click;
            this.grid_CompMatchData.CellDoubleClick += this.grid_CompMatchData_CellDoubleClick;
            this.btn_QBBuildLoad.Click += this.btn_QBBuildLoad_Click;
            this.xtraTabPage2.Controls.Add(flow3);
            this.xtraTabPage1.Controls.Add(flow2);
            this.xtraTabPage3.Controls.Add(flow1);
            this.Controls.Add(flow0);
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Name = "VendorLink";
            this.Text = "Link Vendors to QuickBooks";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
