namespace QBImportTable
{
    partial class BuildFields
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls the form's code declares and wires the handlers it holds.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txt_Username = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.txt_Password = new DevExpress.XtraEditors.TextEdit();
            this.chk_ContactFields = new System.Windows.Forms.CheckBox();
            this.chk_CompanyFields = new System.Windows.Forms.CheckBox();
            this.chk_5year = new System.Windows.Forms.CheckBox();
            this.chk_Op = new System.Windows.Forms.CheckBox();
            this.chk_CustomTables = new System.Windows.Forms.CheckBox();
            this.btn_Build = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Layout = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_status = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            System.Windows.Forms.FlowLayoutPanel flow0 = new System.Windows.Forms.FlowLayoutPanel();
            flow0.Dock = System.Windows.Forms.DockStyle.Fill;
            flow0.AutoScroll = true;
            // 
            // labelControl1
            // 
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.AutoSize = true;
            this.labelControl1.Text = "User Name";
            this.labelControl1.TabIndex = 0;
            flow0.Controls.Add(this.labelControl1);
            // 
            // txt_Username
            // 
            this.txt_Username.Name = "txt_Username";
            this.txt_Username.Size = new System.Drawing.Size(180, 20);
            this.txt_Username.TabIndex = 1;
            flow0.Controls.Add(this.txt_Username);
            flow0.SetFlowBreak(this.txt_Username, true);
            // 
            // labelControl2
            // 
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.AutoSize = true;
            this.labelControl2.Text = "Password";
            this.labelControl2.TabIndex = 2;
            flow0.Controls.Add(this.labelControl2);
            // 
            // txt_Password
            // 
            this.txt_Password.Name = "txt_Password";
            this.txt_Password.Size = new System.Drawing.Size(180, 20);
            this.txt_Password.TabIndex = 3;
            flow0.Controls.Add(this.txt_Password);
            flow0.SetFlowBreak(this.txt_Password, true);
            // 
            // chk_ContactFields
            // 
            this.chk_ContactFields.Name = "chk_ContactFields";
            this.chk_ContactFields.AutoSize = true;
            this.chk_ContactFields.Text = "Contact Fields";
            this.chk_ContactFields.TabIndex = 4;
            flow0.Controls.Add(this.chk_ContactFields);
            flow0.SetFlowBreak(this.chk_ContactFields, true);
            // 
            // chk_CompanyFields
            // 
            this.chk_CompanyFields.Name = "chk_CompanyFields";
            this.chk_CompanyFields.AutoSize = true;
            this.chk_CompanyFields.Text = "Company Fields";
            this.chk_CompanyFields.TabIndex = 5;
            flow0.Controls.Add(this.chk_CompanyFields);
            flow0.SetFlowBreak(this.chk_CompanyFields, true);
            // 
            // chk_5year
            // 
            this.chk_5year.Name = "chk_5year";
            this.chk_5year.AutoSize = true;
            this.chk_5year.Text = "5 Year Company Fields";
            this.chk_5year.TabIndex = 6;
            flow0.Controls.Add(this.chk_5year);
            flow0.SetFlowBreak(this.chk_5year, true);
            // 
            // chk_Op
            // 
            this.chk_Op.Name = "chk_Op";
            this.chk_Op.AutoSize = true;
            this.chk_Op.Text = "Opportunity Fields";
            this.chk_Op.TabIndex = 7;
            flow0.Controls.Add(this.chk_Op);
            flow0.SetFlowBreak(this.chk_Op, true);
            // 
            // chk_CustomTables
            // 
            this.chk_CustomTables.Name = "chk_CustomTables";
            this.chk_CustomTables.AutoSize = true;
            this.chk_CustomTables.Text = "Custom Tables";
            this.chk_CustomTables.TabIndex = 8;
            flow0.Controls.Add(this.chk_CustomTables);
            flow0.SetFlowBreak(this.chk_CustomTables, true);
            // 
            // btn_Build
            // 
            this.btn_Build.Name = "btn_Build";
            this.btn_Build.Size = new System.Drawing.Size(90, 23);
            this.btn_Build.Text = "Build";
            this.btn_Build.TabIndex = 9;
            flow0.Controls.Add(this.btn_Build);
            // 
            // btn_Layout
            // 
            this.btn_Layout.Name = "btn_Layout";
            this.btn_Layout.Size = new System.Drawing.Size(216, 23);
            this.btn_Layout.Text = "Add QuickBooks Tab to Layout";
            this.btn_Layout.TabIndex = 10;
            flow0.Controls.Add(this.btn_Layout);
            // 
            // btn_Close
            // 
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(90, 23);
            this.btn_Close.Text = "Close";
            this.btn_Close.TabIndex = 11;
            flow0.Controls.Add(this.btn_Close);
            flow0.SetFlowBreak(this.btn_Close, true);
            // 
            // lbl_status
            // 
            this.lbl_status.Name = "lbl_status";
            this.lbl_status.AutoSize = true;
            this.lbl_status.TabIndex = 12;
            flow0.Controls.Add(this.lbl_status);
            flow0.SetFlowBreak(this.lbl_status, true);
            // 
            // label1
            // 
            this.label1.Name = "label1";
            this.label1.AutoSize = true;
            this.label1.TabIndex = 13;
            flow0.Controls.Add(this.label1);
            flow0.SetFlowBreak(this.label1, true);
            // 
            // label2
            // 
            this.label2.Name = "label2";
            this.label2.AutoSize = true;
            this.label2.TabIndex = 14;
            flow0.Controls.Add(this.label2);
            // 
            // groupBox1
            // 
            this.groupBox1.Name = "groupBox1";
            // 
            // groupBox2
            // 
            this.groupBox2.Name = "groupBox2";
            // 
            // BuildFields
            // 
            this.chk_ContactFields.Checked = true;
            this.chk_CompanyFields.Checked = true;
            this.chk_CustomTables.Checked = true;
            this.chk_Op.Checked = true;
            this.txt_Password.Properties.PasswordChar = '*';
            this.btn_Close.Click += this.btn_Close_Click;
            this.btn_Build.Click += this.btn_Build_Click;
            this.btn_Layout.Click += this.btn_Layout_Click;
            this.Controls.Add(flow0);
            this.ClientSize = new System.Drawing.Size(420, 420);
            this.Name = "BuildFields";
            this.Text = "Build Fields";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
