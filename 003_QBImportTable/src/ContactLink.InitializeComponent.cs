namespace QBImportTable
{
    partial class ContactLink
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls the form's code declares and wires the handlers it holds.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.btn_Process = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Cancel = new DevExpress.XtraEditors.SimpleButton();
            this.btn_LoadLinkData = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_status = new System.Windows.Forms.Label();
            this.panel_ContactPicker = new DevExpress.XtraEditors.PanelControl();
            this.btn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbl_ActCompany = new DevExpress.XtraEditors.LabelControl();
            this.lbl_ActContact = new DevExpress.XtraEditors.LabelControl();
            this.btn_Link = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.grid_Contact = new System.Windows.Forms.DataGridView();
            this.simpleButton10 = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton11 = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton12 = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.dataGridView4 = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn14 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn15 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn16 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn17 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn18 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lbl_CompStatus = new System.Windows.Forms.Label();
            this.grid_CompMatchData = new System.Windows.Forms.DataGridView();
            this.btn_CompProcess = new DevExpress.XtraEditors.SimpleButton();
            this.btn_CompCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btn_CompLoadLinkData = new DevExpress.XtraEditors.SimpleButton();
            this.panel_Company = new DevExpress.XtraEditors.PanelControl();
            this.btn_compco = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lbl_CompActCompany = new DevExpress.XtraEditors.LabelControl();
            this.btn_CompLink = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.grid_Company = new System.Windows.Forms.DataGridView();
            this.btn_Skip = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QBCompanyName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Company = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Fullname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QBContactName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Address1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.City = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.State = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.cmb_CompanyActField = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmb_CompanyQBField = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.cmb_ContactActField = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmb_ContactQBField = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEdit2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.rad_CurrentLookup = new System.Windows.Forms.RadioButton();
            this.rad_AllContacts = new System.Windows.Forms.RadioButton();
            this.ActGuid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QBGuid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.lbl_CreateStatus = new System.Windows.Forms.Label();
            this.grid_QBBuild = new System.Windows.Forms.DataGridView();
            this.btn_QBBuildLoad = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.btn_SkipCreate = new DevExpress.XtraEditors.SimpleButton();
            this.btn_QueryFilter = new DevExpress.XtraEditors.SimpleButton();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
            this.lbl_SLMatch = new DevExpress.XtraEditors.LabelControl();
            this.lbl_SLTotal = new DevExpress.XtraEditors.LabelControl();
            this.btn_SLLink = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.rad_SLCurrentLookup = new System.Windows.Forms.RadioButton();
            this.rad_SLAllContacts = new System.Windows.Forms.RadioButton();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.cmb_SLActMatch = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmb_SLQMatch = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.txt_To = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.txt_from = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.chk_Chunk = new DevExpress.XtraEditors.CheckEdit();
            this.chk_Jobs = new DevExpress.XtraEditors.CheckEdit();
            this.chk_LinkJob = new DevExpress.XtraEditors.CheckEdit();
            this.Prg1 = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.chk_FilterType = new DevExpress.XtraEditors.CheckEdit();
            this.txt_FilterType = new DevExpress.XtraEditors.TextEdit();
            this.dataGridViewTextBoxColumn23 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn21 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn22 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParentID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridPanel = new System.Windows.Forms.Panel();
            this.ContactGrid = new DevExpress.XtraGrid.GridControl();
            this.repositoryComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.ContactGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colLinkStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colQBName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colActName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.LinkColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatchType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSelected = new DevExpress.XtraGrid.Columns.GridColumn();
            this.contactStatusLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            System.Windows.Forms.FlowLayoutPanel flow0 = new System.Windows.Forms.FlowLayoutPanel();
            flow0.Dock = System.Windows.Forms.DockStyle.Fill;
            flow0.AutoScroll = true;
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
            System.Windows.Forms.FlowLayoutPanel flow1 = new System.Windows.Forms.FlowLayoutPanel();
            flow1.Dock = System.Windows.Forms.DockStyle.Fill;
            flow1.AutoScroll = true;
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Text = this.GetResourceString(20126);
            this.xtraTabControl1.TabPages.Add(this.xtraTabPage2);
            System.Windows.Forms.FlowLayoutPanel flow2 = new System.Windows.Forms.FlowLayoutPanel();
            flow2.Dock = System.Windows.Forms.DockStyle.Fill;
            flow2.AutoScroll = true;
            // 
            // btn_Process
            // 
            this.btn_Process.Name = "btn_Process";
            this.btn_Process.Size = new System.Drawing.Size(90, 23);
            this.btn_Process.Text = "Process";
            this.btn_Process.TabIndex = 0;
            flow1.Controls.Add(this.btn_Process);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(90, 23);
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TabIndex = 1;
            flow1.Controls.Add(this.btn_Cancel);
            // 
            // btn_LoadLinkData
            // 
            this.btn_LoadLinkData.Name = "btn_LoadLinkData";
            this.btn_LoadLinkData.Size = new System.Drawing.Size(118, 23);
            this.btn_LoadLinkData.Text = "Load Link Data";
            this.btn_LoadLinkData.TabIndex = 2;
            flow1.Controls.Add(this.btn_LoadLinkData);
            // 
            // lbl_status
            // 
            this.lbl_status.Name = "lbl_status";
            this.lbl_status.AutoSize = true;
            this.lbl_status.Text = "status";
            this.lbl_status.TabIndex = 3;
            flow1.Controls.Add(this.lbl_status);
            // 
            // panel_ContactPicker
            // 
            this.panel_ContactPicker.Name = "panel_ContactPicker";
            // 
            // btn_Close
            // 
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(90, 23);
            this.btn_Close.Text = "Close";
            this.btn_Close.TabIndex = 4;
            flow1.Controls.Add(this.btn_Close);
            // 
            // groupBox1
            // 
            this.groupBox1.Name = "groupBox1";
            // 
            // lbl_ActCompany
            // 
            this.lbl_ActCompany.Name = "lbl_ActCompany";
            this.lbl_ActCompany.AutoSize = true;
            this.lbl_ActCompany.Text = "Act Company";
            this.lbl_ActCompany.TabIndex = 5;
            flow1.Controls.Add(this.lbl_ActCompany);
            // 
            // lbl_ActContact
            // 
            this.lbl_ActContact.Name = "lbl_ActContact";
            this.lbl_ActContact.AutoSize = true;
            this.lbl_ActContact.Text = "Act Contact";
            this.lbl_ActContact.TabIndex = 6;
            flow1.Controls.Add(this.lbl_ActContact);
            // 
            // btn_Link
            // 
            this.btn_Link.Name = "btn_Link";
            this.btn_Link.Size = new System.Drawing.Size(90, 23);
            this.btn_Link.Text = "Link";
            this.btn_Link.TabIndex = 7;
            flow1.Controls.Add(this.btn_Link);
            // 
            // labelControl2
            // 
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.AutoSize = true;
            this.labelControl2.Text = "Company:";
            this.labelControl2.TabIndex = 8;
            flow1.Controls.Add(this.labelControl2);
            // 
            // labelControl1
            // 
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.AutoSize = true;
            this.labelControl1.Text = "Act! Contact:";
            this.labelControl1.TabIndex = 9;
            flow1.Controls.Add(this.labelControl1);
            // 
            // groupBox3
            // 
            this.groupBox3.Name = "groupBox3";
            // 
            // grid_Contact
            // 
            this.grid_Contact.Name = "grid_Contact";
            this.grid_Contact.Size = new System.Drawing.Size(760, 220);
            this.grid_Contact.AllowUserToAddRows = false;
            this.grid_Contact.AllowUserToDeleteRows = false;
            this.grid_Contact.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_Contact.MultiSelect = false;
            this.grid_Contact.TabIndex = 10;
            flow1.Controls.Add(this.grid_Contact);
            // 
            // simpleButton10
            // 
            this.simpleButton10.Name = "simpleButton10";
            this.simpleButton10.Size = new System.Drawing.Size(90, 23);
            this.simpleButton10.Text = "Close";
            this.simpleButton10.TabIndex = 11;
            flow1.Controls.Add(this.simpleButton10);
            // 
            // groupBox5
            // 
            this.groupBox5.Name = "groupBox5";
            // 
            // labelControl7
            // 
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.AutoSize = true;
            this.labelControl7.TabIndex = 12;
            flow1.Controls.Add(this.labelControl7);
            // 
            // labelControl8
            // 
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.AutoSize = true;
            this.labelControl8.TabIndex = 13;
            flow1.Controls.Add(this.labelControl8);
            // 
            // simpleButton11
            // 
            this.simpleButton11.Name = "simpleButton11";
            this.simpleButton11.Size = new System.Drawing.Size(90, 23);
            this.simpleButton11.Text = "Link";
            this.simpleButton11.TabIndex = 14;
            flow1.Controls.Add(this.simpleButton11);
            // 
            // labelControl9
            // 
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.AutoSize = true;
            this.labelControl9.TabIndex = 15;
            flow1.Controls.Add(this.labelControl9);
            // 
            // simpleButton12
            // 
            this.simpleButton12.Name = "simpleButton12";
            this.simpleButton12.Size = new System.Drawing.Size(90, 23);
            this.simpleButton12.Text = "Skip";
            this.simpleButton12.TabIndex = 16;
            flow1.Controls.Add(this.simpleButton12);
            // 
            // labelControl10
            // 
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.AutoSize = true;
            this.labelControl10.TabIndex = 17;
            flow1.Controls.Add(this.labelControl10);
            // 
            // groupBox6
            // 
            this.groupBox6.Name = "groupBox6";
            // 
            // dataGridView4
            // 
            this.dataGridView4.Name = "dataGridView4";
            this.dataGridView4.Size = new System.Drawing.Size(760, 220);
            this.dataGridView4.AllowUserToAddRows = false;
            this.dataGridView4.AllowUserToDeleteRows = false;
            this.dataGridView4.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView4.MultiSelect = false;
            this.dataGridView4.TabIndex = 18;
            flow1.Controls.Add(this.dataGridView4);
            // 
            // dataGridViewTextBoxColumn14
            // 
            this.dataGridViewTextBoxColumn14.Name = "dataGridViewTextBoxColumn14";
            this.dataGridViewTextBoxColumn14.HeaderText = "data Grid View Text Box Column14";
            this.dataGridView4.Columns.Add(this.dataGridViewTextBoxColumn14);
            // 
            // dataGridViewTextBoxColumn15
            // 
            this.dataGridViewTextBoxColumn15.Name = "dataGridViewTextBoxColumn15";
            this.dataGridViewTextBoxColumn15.HeaderText = "data Grid View Text Box Column15";
            this.dataGridView4.Columns.Add(this.dataGridViewTextBoxColumn15);
            // 
            // dataGridViewTextBoxColumn16
            // 
            this.dataGridViewTextBoxColumn16.Name = "dataGridViewTextBoxColumn16";
            this.dataGridViewTextBoxColumn16.HeaderText = "data Grid View Text Box Column16";
            this.dataGridView4.Columns.Add(this.dataGridViewTextBoxColumn16);
            // 
            // dataGridViewTextBoxColumn17
            // 
            this.dataGridViewTextBoxColumn17.Name = "dataGridViewTextBoxColumn17";
            this.dataGridViewTextBoxColumn17.HeaderText = "data Grid View Text Box Column17";
            this.dataGridView4.Columns.Add(this.dataGridViewTextBoxColumn17);
            // 
            // dataGridViewTextBoxColumn18
            // 
            this.dataGridViewTextBoxColumn18.Name = "dataGridViewTextBoxColumn18";
            this.dataGridViewTextBoxColumn18.HeaderText = "data Grid View Text Box Column18";
            this.dataGridView4.Columns.Add(this.dataGridViewTextBoxColumn18);
            // 
            // lbl_CompStatus
            // 
            this.lbl_CompStatus.Name = "lbl_CompStatus";
            this.lbl_CompStatus.AutoSize = true;
            this.lbl_CompStatus.Text = "Comp Status";
            this.lbl_CompStatus.TabIndex = 19;
            flow2.Controls.Add(this.lbl_CompStatus);
            // 
            // grid_CompMatchData
            // 
            this.grid_CompMatchData.Name = "grid_CompMatchData";
            this.grid_CompMatchData.Size = new System.Drawing.Size(760, 220);
            this.grid_CompMatchData.AllowUserToAddRows = false;
            this.grid_CompMatchData.AllowUserToDeleteRows = false;
            this.grid_CompMatchData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_CompMatchData.MultiSelect = false;
            this.grid_CompMatchData.TabIndex = 20;
            flow2.Controls.Add(this.grid_CompMatchData);
            // 
            // btn_CompProcess
            // 
            this.btn_CompProcess.Name = "btn_CompProcess";
            this.btn_CompProcess.Size = new System.Drawing.Size(90, 23);
            this.btn_CompProcess.Text = "Process";
            this.btn_CompProcess.TabIndex = 21;
            flow2.Controls.Add(this.btn_CompProcess);
            // 
            // btn_CompCancel
            // 
            this.btn_CompCancel.Name = "btn_CompCancel";
            this.btn_CompCancel.Size = new System.Drawing.Size(90, 23);
            this.btn_CompCancel.Text = "Cancel";
            this.btn_CompCancel.TabIndex = 22;
            flow2.Controls.Add(this.btn_CompCancel);
            // 
            // btn_CompLoadLinkData
            // 
            this.btn_CompLoadLinkData.Name = "btn_CompLoadLinkData";
            this.btn_CompLoadLinkData.Size = new System.Drawing.Size(118, 23);
            this.btn_CompLoadLinkData.Text = "Load Link Data";
            this.btn_CompLoadLinkData.TabIndex = 23;
            flow2.Controls.Add(this.btn_CompLoadLinkData);
            // 
            // panel_Company
            // 
            this.panel_Company.Name = "panel_Company";
            // 
            // btn_compco
            // 
            this.btn_compco.Name = "btn_compco";
            this.btn_compco.Size = new System.Drawing.Size(90, 23);
            this.btn_compco.Text = "Close";
            this.btn_compco.TabIndex = 24;
            flow2.Controls.Add(this.btn_compco);
            // 
            // groupBox2
            // 
            this.groupBox2.Name = "groupBox2";
            // 
            // lbl_CompActCompany
            // 
            this.lbl_CompActCompany.Name = "lbl_CompActCompany";
            this.lbl_CompActCompany.AutoSize = true;
            this.lbl_CompActCompany.Text = "Comp Act Company";
            this.lbl_CompActCompany.TabIndex = 25;
            flow2.Controls.Add(this.lbl_CompActCompany);
            // 
            // btn_CompLink
            // 
            this.btn_CompLink.Name = "btn_CompLink";
            this.btn_CompLink.Size = new System.Drawing.Size(90, 23);
            this.btn_CompLink.Text = "Link";
            this.btn_CompLink.TabIndex = 26;
            flow2.Controls.Add(this.btn_CompLink);
            // 
            // labelControl5
            // 
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.AutoSize = true;
            this.labelControl5.Text = "Company:";
            this.labelControl5.TabIndex = 27;
            flow2.Controls.Add(this.labelControl5);
            // 
            // groupBox4
            // 
            this.groupBox4.Name = "groupBox4";
            // 
            // grid_Company
            // 
            this.grid_Company.Name = "grid_Company";
            this.grid_Company.Size = new System.Drawing.Size(760, 220);
            this.grid_Company.AllowUserToAddRows = false;
            this.grid_Company.AllowUserToDeleteRows = false;
            this.grid_Company.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_Company.MultiSelect = false;
            this.grid_Company.TabIndex = 28;
            flow2.Controls.Add(this.grid_Company);
            // 
            // btn_Skip
            // 
            this.btn_Skip.Name = "btn_Skip";
            this.btn_Skip.Size = new System.Drawing.Size(90, 23);
            this.btn_Skip.Text = "Skip All";
            this.btn_Skip.TabIndex = 29;
            flow2.Controls.Add(this.btn_Skip);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(90, 23);
            this.simpleButton1.Text = "Skip All";
            this.simpleButton1.TabIndex = 30;
            flow1.Controls.Add(this.simpleButton1);
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.HeaderText = "Account Number";
            this.grid_Company.Columns.Add(this.dataGridViewTextBoxColumn2);
            // 
            // QBCompanyName
            // 
            this.QBCompanyName.Name = "QBCompanyName";
            this.QBCompanyName.HeaderText = "Company";
            this.grid_Company.Columns.Add(this.QBCompanyName);
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.HeaderText = "Full Name";
            this.grid_Company.Columns.Add(this.dataGridViewTextBoxColumn5);
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.HeaderText = "Address";
            this.grid_Company.Columns.Add(this.dataGridViewTextBoxColumn6);
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.HeaderText = "City";
            this.grid_Company.Columns.Add(this.dataGridViewTextBoxColumn7);
            // 
            // dataGridViewTextBoxColumn8
            // 
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            this.dataGridViewTextBoxColumn8.HeaderText = "State";
            this.grid_Company.Columns.Add(this.dataGridViewTextBoxColumn8);
            // 
            // dataGridViewTextBoxColumn9
            // 
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.HeaderText = "QB ID";
            this.grid_Company.Columns.Add(this.dataGridViewTextBoxColumn9);
            // 
            // Company
            // 
            this.Company.Name = "Company";
            this.Company.HeaderText = "Account Number";
            this.grid_Contact.Columns.Add(this.Company);
            // 
            // Fullname
            // 
            this.Fullname.Name = "Fullname";
            this.Fullname.HeaderText = "Company";
            this.grid_Contact.Columns.Add(this.Fullname);
            // 
            // QBContactName
            // 
            this.QBContactName.Name = "QBContactName";
            this.QBContactName.HeaderText = "Full Name";
            this.grid_Contact.Columns.Add(this.QBContactName);
            // 
            // Address1
            // 
            this.Address1.Name = "Address1";
            this.Address1.HeaderText = "Address";
            this.grid_Contact.Columns.Add(this.Address1);
            // 
            // City
            // 
            this.City.Name = "City";
            this.City.HeaderText = "City";
            this.grid_Contact.Columns.Add(this.City);
            // 
            // State
            // 
            this.State.Name = "State";
            this.State.HeaderText = "State";
            this.grid_Contact.Columns.Add(this.State);
            // 
            // dataGridViewTextBoxColumn10
            // 
            this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
            this.dataGridViewTextBoxColumn10.HeaderText = "QB ID";
            this.grid_Contact.Columns.Add(this.dataGridViewTextBoxColumn10);
            // 
            // groupBox8
            // 
            this.groupBox8.Name = "groupBox8";
            // 
            // cmb_CompanyActField
            // 
            this.cmb_CompanyActField.Name = "cmb_CompanyActField";
            this.cmb_CompanyActField.Size = new System.Drawing.Size(180, 20);
            this.cmb_CompanyActField.TabIndex = 31;
            flow2.Controls.Add(this.cmb_CompanyActField);
            // 
            // cmb_CompanyQBField
            // 
            this.cmb_CompanyQBField.Name = "cmb_CompanyQBField";
            this.cmb_CompanyQBField.Size = new System.Drawing.Size(180, 20);
            this.cmb_CompanyQBField.Properties.Items.AddRange(new object[] { this.GetResourceString(20812), this.GetResourceString(1192), this.GetResourceString(1352), this.GetResourceString(20830), this.GetResourceString(20850), this.GetResourceString(20882), this.GetResourceString(20910) });
            this.cmb_CompanyQBField.TabIndex = 32;
            flow2.Controls.Add(this.cmb_CompanyQBField);
            // 
            // label2
            // 
            this.label2.Name = "label2";
            this.label2.AutoSize = true;
            this.label2.Text = "Act! Field";
            this.label2.TabIndex = 33;
            flow2.Controls.Add(this.label2);
            // 
            // label1
            // 
            this.label1.Name = "label1";
            this.label1.AutoSize = true;
            this.label1.Text = "QuickBooks Field";
            this.label1.TabIndex = 34;
            flow2.Controls.Add(this.label1);
            // 
            // groupBox9
            // 
            this.groupBox9.Name = "groupBox9";
            // 
            // cmb_ContactActField
            // 
            this.cmb_ContactActField.Name = "cmb_ContactActField";
            this.cmb_ContactActField.Size = new System.Drawing.Size(180, 20);
            this.cmb_ContactActField.TabIndex = 35;
            flow1.Controls.Add(this.cmb_ContactActField);
            // 
            // cmb_ContactQBField
            // 
            this.cmb_ContactQBField.Name = "cmb_ContactQBField";
            this.cmb_ContactQBField.Size = new System.Drawing.Size(180, 20);
            this.cmb_ContactQBField.Properties.Items.AddRange(new object[] { this.GetResourceString(20812), this.GetResourceString(1192), this.GetResourceString(1352), this.GetResourceString(20830), this.GetResourceString(20850), this.GetResourceString(20882), this.GetResourceString(20910) });
            this.cmb_ContactQBField.TabIndex = 36;
            flow1.Controls.Add(this.cmb_ContactQBField);
            // 
            // label5
            // 
            this.label5.Name = "label5";
            this.label5.AutoSize = true;
            this.label5.Text = "Act! Field";
            this.label5.TabIndex = 37;
            flow1.Controls.Add(this.label5);
            // 
            // label6
            // 
            this.label6.Name = "label6";
            this.label6.AutoSize = true;
            this.label6.Text = "QuickBooks Field";
            this.label6.TabIndex = 38;
            flow1.Controls.Add(this.label6);
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Size = new System.Drawing.Size(180, 20);
            this.comboBoxEdit1.TabIndex = 39;
            flow2.Controls.Add(this.comboBoxEdit1);
            // 
            // comboBoxEdit2
            // 
            this.comboBoxEdit2.Name = "comboBoxEdit2";
            this.comboBoxEdit2.Size = new System.Drawing.Size(180, 20);
            this.comboBoxEdit2.TabIndex = 40;
            flow2.Controls.Add(this.comboBoxEdit2);
            // 
            // label3
            // 
            this.label3.Name = "label3";
            this.label3.AutoSize = true;
            this.label3.Text = "Act! Field";
            this.label3.TabIndex = 41;
            flow2.Controls.Add(this.label3);
            // 
            // label4
            // 
            this.label4.Name = "label4";
            this.label4.AutoSize = true;
            this.label4.Text = "QuickBooks Field";
            this.label4.TabIndex = 42;
            flow2.Controls.Add(this.label4);
            // 
            // radioButton1
            // 
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.AutoSize = true;
            this.radioButton1.Text = "Current Lookup";
            this.radioButton1.TabIndex = 43;
            flow2.Controls.Add(this.radioButton1);
            // 
            // radioButton2
            // 
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.AutoSize = true;
            this.radioButton2.Text = "All Companies";
            this.radioButton2.TabIndex = 44;
            flow2.Controls.Add(this.radioButton2);
            // 
            // groupBox7
            // 
            this.groupBox7.Name = "groupBox7";
            // 
            // rad_CurrentLookup
            // 
            this.rad_CurrentLookup.Name = "rad_CurrentLookup";
            this.rad_CurrentLookup.AutoSize = true;
            this.rad_CurrentLookup.Text = "Current Lookup";
            this.rad_CurrentLookup.TabIndex = 45;
            flow1.Controls.Add(this.rad_CurrentLookup);
            // 
            // rad_AllContacts
            // 
            this.rad_AllContacts.Name = "rad_AllContacts";
            this.rad_AllContacts.AutoSize = true;
            this.rad_AllContacts.Text = "All Contacts";
            this.rad_AllContacts.TabIndex = 46;
            flow1.Controls.Add(this.rad_AllContacts);
            // 
            // ActGuid
            // 
            this.ActGuid.Name = "ActGuid";
            this.ActGuid.HeaderText = "Act! ID";
            this.grid_CompMatchData.Columns.Add(this.ActGuid);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.HeaderText = "Company";
            this.grid_CompMatchData.Columns.Add(this.dataGridViewTextBoxColumn1);
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.HeaderText = "Status";
            this.dataGridViewComboBoxColumn1.Items.AddRange(new object[] { this.GetResourceString(21488), this.GetResourceString(1262), "match", "skip", "Customer" });
            this.grid_CompMatchData.Columns.Add(this.dataGridViewComboBoxColumn1);
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.HeaderText = "QuickBooks Company";
            this.grid_CompMatchData.Columns.Add(this.dataGridViewTextBoxColumn3);
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.HeaderText = "QuickBooks Name";
            this.grid_CompMatchData.Columns.Add(this.dataGridViewTextBoxColumn4);
            // 
            // QBGuid
            // 
            this.QBGuid.Name = "QBGuid";
            this.QBGuid.HeaderText = "QB ID";
            this.QBGuid.Name = this.GetResourceString(21472);
            this.grid_CompMatchData.Columns.Add(this.QBGuid);
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Text = "Create Contacts";
            this.xtraTabControl1.TabPages.Add(this.xtraTabPage3);
            System.Windows.Forms.FlowLayoutPanel flow3 = new System.Windows.Forms.FlowLayoutPanel();
            flow3.Dock = System.Windows.Forms.DockStyle.Fill;
            flow3.AutoScroll = true;
            // 
            // lbl_CreateStatus
            // 
            this.lbl_CreateStatus.Name = "lbl_CreateStatus";
            this.lbl_CreateStatus.AutoSize = true;
            this.lbl_CreateStatus.Text = "Create Status";
            this.lbl_CreateStatus.TabIndex = 47;
            flow3.Controls.Add(this.lbl_CreateStatus);
            // 
            // grid_QBBuild
            // 
            this.grid_QBBuild.Name = "grid_QBBuild";
            this.grid_QBBuild.Size = new System.Drawing.Size(760, 220);
            this.grid_QBBuild.AllowUserToAddRows = false;
            this.grid_QBBuild.AllowUserToDeleteRows = false;
            this.grid_QBBuild.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_QBBuild.MultiSelect = false;
            this.grid_QBBuild.TabIndex = 48;
            flow3.Controls.Add(this.grid_QBBuild);
            // 
            // btn_QBBuildLoad
            // 
            this.btn_QBBuildLoad.Name = "btn_QBBuildLoad";
            this.btn_QBBuildLoad.Size = new System.Drawing.Size(160, 23);
            this.btn_QBBuildLoad.Text = "Load QuickBooks Data";
            this.btn_QBBuildLoad.TabIndex = 49;
            flow3.Controls.Add(this.btn_QBBuildLoad);
            // 
            // simpleButton3
            // 
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(125, 23);
            this.simpleButton3.Text = "Create Contacts";
            this.simpleButton3.TabIndex = 50;
            flow3.Controls.Add(this.simpleButton3);
            // 
            // simpleButton2
            // 
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(90, 23);
            this.simpleButton2.Text = "Close";
            this.simpleButton2.TabIndex = 51;
            flow3.Controls.Add(this.simpleButton2);
            // 
            // btn_SkipCreate
            // 
            this.btn_SkipCreate.Name = "btn_SkipCreate";
            this.btn_SkipCreate.Size = new System.Drawing.Size(90, 23);
            this.btn_SkipCreate.Text = "Skip";
            this.btn_SkipCreate.TabIndex = 52;
            flow3.Controls.Add(this.btn_SkipCreate);
            // 
            // btn_QueryFilter
            // 
            this.btn_QueryFilter.Name = "btn_QueryFilter";
            this.btn_QueryFilter.Size = new System.Drawing.Size(90, 23);
            this.btn_QueryFilter.Text = "Filter";
            this.btn_QueryFilter.TabIndex = 53;
            flow3.Controls.Add(this.btn_QueryFilter);
            // 
            // label8
            // 
            this.label8.Name = "label8";
            this.label8.AutoSize = true;
            this.label8.TabIndex = 54;
            flow3.Controls.Add(this.label8);
            // 
            // label7
            // 
            this.label7.Name = "label7";
            this.label7.AutoSize = true;
            this.label7.TabIndex = 55;
            flow3.Controls.Add(this.label7);
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.Text = "Link by Field";
            this.xtraTabControl1.TabPages.Add(this.xtraTabPage4);
            System.Windows.Forms.FlowLayoutPanel flow4 = new System.Windows.Forms.FlowLayoutPanel();
            flow4.Dock = System.Windows.Forms.DockStyle.Fill;
            flow4.AutoScroll = true;
            // 
            // lbl_SLMatch
            // 
            this.lbl_SLMatch.Name = "lbl_SLMatch";
            this.lbl_SLMatch.AutoSize = true;
            this.lbl_SLMatch.Text = "SLMatch";
            this.lbl_SLMatch.TabIndex = 56;
            flow4.Controls.Add(this.lbl_SLMatch);
            // 
            // lbl_SLTotal
            // 
            this.lbl_SLTotal.Name = "lbl_SLTotal";
            this.lbl_SLTotal.AutoSize = true;
            this.lbl_SLTotal.Text = "SLTotal";
            this.lbl_SLTotal.TabIndex = 57;
            flow4.Controls.Add(this.lbl_SLTotal);
            // 
            // btn_SLLink
            // 
            this.btn_SLLink.Name = "btn_SLLink";
            this.btn_SLLink.Size = new System.Drawing.Size(90, 23);
            this.btn_SLLink.Text = "Link";
            this.btn_SLLink.TabIndex = 58;
            flow4.Controls.Add(this.btn_SLLink);
            // 
            // groupBox11
            // 
            this.groupBox11.Name = "groupBox11";
            // 
            // rad_SLCurrentLookup
            // 
            this.rad_SLCurrentLookup.Name = "rad_SLCurrentLookup";
            this.rad_SLCurrentLookup.AutoSize = true;
            this.rad_SLCurrentLookup.Text = "Current Lookup";
            this.rad_SLCurrentLookup.TabIndex = 59;
            flow4.Controls.Add(this.rad_SLCurrentLookup);
            // 
            // rad_SLAllContacts
            // 
            this.rad_SLAllContacts.Name = "rad_SLAllContacts";
            this.rad_SLAllContacts.AutoSize = true;
            this.rad_SLAllContacts.Text = "All Contacts";
            this.rad_SLAllContacts.TabIndex = 60;
            flow4.Controls.Add(this.rad_SLAllContacts);
            // 
            // groupBox10
            // 
            this.groupBox10.Name = "groupBox10";
            // 
            // cmb_SLActMatch
            // 
            this.cmb_SLActMatch.Name = "cmb_SLActMatch";
            this.cmb_SLActMatch.Size = new System.Drawing.Size(180, 20);
            this.cmb_SLActMatch.TabIndex = 61;
            flow4.Controls.Add(this.cmb_SLActMatch);
            // 
            // cmb_SLQMatch
            // 
            this.cmb_SLQMatch.Name = "cmb_SLQMatch";
            this.cmb_SLQMatch.Size = new System.Drawing.Size(180, 20);
            this.cmb_SLQMatch.Properties.Items.AddRange(new object[] { this.GetResourceString(20812), this.GetResourceString(1192), this.GetResourceString(1352), this.GetResourceString(20830), this.GetResourceString(20850), this.GetResourceString(20882), this.GetResourceString(20910) });
            this.cmb_SLQMatch.TabIndex = 62;
            flow4.Controls.Add(this.cmb_SLQMatch);
            // 
            // label10
            // 
            this.label10.Name = "label10";
            this.label10.AutoSize = true;
            this.label10.Text = "Act! Field";
            this.label10.TabIndex = 63;
            flow4.Controls.Add(this.label10);
            // 
            // label11
            // 
            this.label11.Name = "label11";
            this.label11.AutoSize = true;
            this.label11.Text = "QuickBooks Field";
            this.label11.TabIndex = 64;
            flow4.Controls.Add(this.label11);
            // 
            // txt_To
            // 
            this.txt_To.Name = "txt_To";
            this.txt_To.Size = new System.Drawing.Size(180, 20);
            this.txt_To.TabIndex = 65;
            flow3.Controls.Add(this.txt_To);
            // 
            // labelControl4
            // 
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.AutoSize = true;
            this.labelControl4.Text = "To";
            this.labelControl4.TabIndex = 66;
            flow3.Controls.Add(this.labelControl4);
            // 
            // txt_from
            // 
            this.txt_from.Name = "txt_from";
            this.txt_from.Size = new System.Drawing.Size(180, 20);
            this.txt_from.TabIndex = 67;
            flow3.Controls.Add(this.txt_from);
            // 
            // labelControl3
            // 
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.AutoSize = true;
            this.labelControl3.Text = "From";
            this.labelControl3.TabIndex = 68;
            flow3.Controls.Add(this.labelControl3);
            // 
            // chk_Chunk
            // 
            this.chk_Chunk.Name = "chk_Chunk";
            this.chk_Chunk.AutoSize = true;
            this.chk_Chunk.Text = "Load in chunks";
            this.chk_Chunk.TabIndex = 69;
            flow3.Controls.Add(this.chk_Chunk);
            // 
            // chk_Jobs
            // 
            this.chk_Jobs.Name = "chk_Jobs";
            this.chk_Jobs.AutoSize = true;
            this.chk_Jobs.Text = "Include Jobs";
            this.chk_Jobs.TabIndex = 70;
            flow1.Controls.Add(this.chk_Jobs);
            // 
            // chk_LinkJob
            // 
            this.chk_LinkJob.Name = "chk_LinkJob";
            this.chk_LinkJob.AutoSize = true;
            this.chk_LinkJob.Text = "Link Jobs";
            this.chk_LinkJob.TabIndex = 71;
            flow1.Controls.Add(this.chk_LinkJob);
            // 
            // Prg1
            // 
            this.Prg1.Name = "Prg1";
            this.Prg1.Size = new System.Drawing.Size(300, 18);
            this.Prg1.TabIndex = 72;
            flow1.Controls.Add(this.Prg1);
            // 
            // chk_FilterType
            // 
            this.chk_FilterType.Name = "chk_FilterType";
            this.chk_FilterType.AutoSize = true;
            this.chk_FilterType.Text = "Filter by Type";
            this.chk_FilterType.TabIndex = 73;
            flow3.Controls.Add(this.chk_FilterType);
            // 
            // txt_FilterType
            // 
            this.txt_FilterType.Name = "txt_FilterType";
            this.txt_FilterType.Size = new System.Drawing.Size(180, 20);
            this.txt_FilterType.TabIndex = 74;
            flow3.Controls.Add(this.txt_FilterType);
            // 
            // dataGridViewTextBoxColumn23
            // 
            this.dataGridViewTextBoxColumn23.Name = "dataGridViewTextBoxColumn23";
            this.dataGridViewTextBoxColumn23.HeaderText = "Account Number";
            this.grid_QBBuild.Columns.Add(this.dataGridViewTextBoxColumn23);
            // 
            // dataGridViewTextBoxColumn21
            // 
            this.dataGridViewTextBoxColumn21.Name = "dataGridViewTextBoxColumn21";
            this.dataGridViewTextBoxColumn21.HeaderText = "Company";
            this.grid_QBBuild.Columns.Add(this.dataGridViewTextBoxColumn21);
            // 
            // dataGridViewTextBoxColumn22
            // 
            this.dataGridViewTextBoxColumn22.Name = "dataGridViewTextBoxColumn22";
            this.dataGridViewTextBoxColumn22.HeaderText = "Full Name";
            this.grid_QBBuild.Columns.Add(this.dataGridViewTextBoxColumn22);
            // 
            // dataGridViewComboBoxColumn2
            // 
            this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
            this.dataGridViewComboBoxColumn2.HeaderText = "Action";
            this.dataGridViewComboBoxColumn2.Items.AddRange(new object[] { this.GetResourceString(764), this.GetResourceString(21488) });
            this.grid_QBBuild.Columns.Add(this.dataGridViewComboBoxColumn2);
            // 
            // Type
            // 
            this.Type.Name = "Type";
            this.Type.HeaderText = "Type";
            this.grid_QBBuild.Columns.Add(this.Type);
            // 
            // ParentID
            // 
            this.ParentID.Name = "ParentID";
            this.ParentID.HeaderText = "Parent ID";
            this.grid_QBBuild.Columns.Add(this.ParentID);
            // 
            // gridPanel
            // 
            this.gridPanel.Name = "gridPanel";
            // 
            // ContactGrid
            // 
            this.ContactGrid.Name = "ContactGrid";
            this.ContactGrid.Size = new System.Drawing.Size(760, 220);
            this.ContactGrid.TabIndex = 75;
            flow1.Controls.Add(this.ContactGrid);
            // 
            // repositoryComboBox
            // 
            this.repositoryComboBox.Name = "repositoryComboBox";
            // 
            // ContactGridView
            // 
            this.ContactGridView.GridControl = this.ContactGrid;
            this.ContactGridView.Name = "ContactGridView";
            this.ContactGrid.MainView = this.ContactGridView;
            // 
            // colLinkStatus
            // 
            this.colLinkStatus.Name = "colLinkStatus";
            this.colLinkStatus.FieldName = this.GetResourceString(21616);
            this.colLinkStatus.Caption = "Status";
            this.colLinkStatus.Visible = true;
            this.ContactGridView.Columns.Add(this.colLinkStatus);
            // 
            // colQBName
            // 
            this.colQBName.Name = "colQBName";
            this.colQBName.FieldName = this.GetResourceString(21638);
            this.colQBName.Caption = "QuickBooks Name";
            this.colQBName.Visible = true;
            this.ContactGridView.Columns.Add(this.colQBName);
            // 
            // colActName
            // 
            this.colActName.Name = "colActName";
            this.colActName.FieldName = this.GetResourceString(21586);
            this.colActName.Caption = "Act! Contact";
            this.colActName.Visible = true;
            this.ContactGridView.Columns.Add(this.colActName);
            // 
            // LinkColumn
            // 
            this.LinkColumn.Name = "LinkColumn";
            this.LinkColumn.FieldName = this.GetResourceString(21722);
            this.LinkColumn.Caption = "Link";
            this.LinkColumn.Visible = true;
            this.ContactGridView.Columns.Add(this.LinkColumn);
            // 
            // colMatchType
            // 
            this.colMatchType.Name = "colMatchType";
            this.colMatchType.FieldName = this.GetResourceString(21668);
            this.colMatchType.Caption = "Match";
            this.colMatchType.Visible = true;
            this.ContactGridView.Columns.Add(this.colMatchType);
            // 
            // colSelected
            // 
            this.colSelected.Name = "colSelected";
            this.colSelected.FieldName = this.GetResourceString(21556);
            this.colSelected.Caption = "Company";
            this.colSelected.Visible = true;
            this.ContactGridView.Columns.Add(this.colSelected);
            // 
            // contactStatusLabel
            // 
            this.contactStatusLabel.Name = "contactStatusLabel";
            this.contactStatusLabel.AutoSize = true;
            this.contactStatusLabel.Text = "contact Status Label";
            this.contactStatusLabel.TabIndex = 76;
            flow1.Controls.Add(this.contactStatusLabel);
            // 
            // ContactLink
            // 
            this.ContactGridView.DoubleClick += this.OpenLinkPicker;
            this.ContactGrid.MouseDown += this.GridMouseDown;
            this.btn_LoadLinkData.Click += this.btn_LoadLinkData_Click;
            this.btn_Process.Click += this.btn_Process_Click;
            this.btn_Close.Click += this.btn_Close_Click;
            this.btn_Link.Click += this.btn_Link_Click;
            this.btn_compco.Click += this.btn_compco_Click;
            this.btn_CompLoadLinkData.Click += this.btn_CompLoadLinkData_Click_1;
            this.btn_CompProcess.Click += this.btn_CompProcess_Click;
            this.btn_SLLink.Click += this.btn_SLLink_Click;
            this.grid_QBBuild.CellContentClick += this.grid_QBBuild_CellContentClick;
            this.simpleButton3.Click += this.simpleButton3_Click;
            this.simpleButton2.Click += this.simpleButton2_Click;
            this.btn_SkipCreate.Click += this.btn_SkipCreate_Click;
            this.btn_QueryFilter.Click += this.btn_QueryFilter_Click;
            this.btn_CompLink.Click += this.btn_CompLink_Click;
            this.btn_CompCancel.Click += this.btn_CompCancel_Click;
            this.btn_Cancel.Click += this.btn_Cancel_Click;
            this.btn_Skip.Click += this.btn_Skip_Click;
            this.simpleButton1.Click += this.simpleButton1_Click;
            this.grid_CompMatchData.CellDoubleClick += this.grid_CompMatchData_CellDoubleClick;
            this.Load += this.ContactLink_Load;
            this.FormClosing += this.ContactLink_FormClosing;
            this.btn_QBBuildLoad.Click += this.btn_QBBuildLoad_Click;
            this.xtraTabPage4.Controls.Add(flow4);
            this.xtraTabPage3.Controls.Add(flow3);
            this.xtraTabPage2.Controls.Add(flow2);
            this.xtraTabPage1.Controls.Add(flow1);
            this.Controls.Add(flow0);
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Name = "ContactLink";
            this.Text = "Link Contacts to QuickBooks";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
