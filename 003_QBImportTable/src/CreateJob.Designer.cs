namespace QBImportTable
{
    partial class CreateJob
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls the form's code declares and wires the handlers it holds.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.rad_CurrentContact = new System.Windows.Forms.RadioButton();
            this.rad_SelectedContact = new System.Windows.Forms.RadioButton();
            this.btn_SelectContact = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_Link = new DevExpress.XtraEditors.LabelControl();
            this.lbl_Link2 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txt_JobName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.txt_CompanyName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.txt_Contact = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.txt_Phone = new DevExpress.XtraEditors.TextEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.txt_Fax = new DevExpress.XtraEditors.TextEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.txt_Email = new DevExpress.XtraEditors.TextEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.txt_Address1 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.txt_Address2 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.txt_Address3 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.txt_City = new DevExpress.XtraEditors.TextEdit();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.txt_State = new DevExpress.XtraEditors.TextEdit();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.txt_Zip = new DevExpress.XtraEditors.TextEdit();
            this.defaultCheckBox = new System.Windows.Forms.CheckBox();
            this.btn_Ok = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Cancel = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            System.Windows.Forms.FlowLayoutPanel flow0 = new System.Windows.Forms.FlowLayoutPanel();
            flow0.Dock = System.Windows.Forms.DockStyle.Fill;
            flow0.AutoScroll = true;
            // 
            // groupControl1
            // 
            this.groupControl1.Name = "groupControl1";
            // 
            // rad_CurrentContact
            // 
            this.rad_CurrentContact.Name = "rad_CurrentContact";
            System.Windows.Forms.FlowLayoutPanel radios0 = new System.Windows.Forms.FlowLayoutPanel();
            radios0.AutoSize = true;
            flow0.Controls.Add(radios0);
            this.rad_CurrentContact.AutoSize = true;
            this.rad_CurrentContact.Text = "Current Contact";
            this.rad_CurrentContact.TabIndex = 0;
            radios0.Controls.Add(this.rad_CurrentContact);
            // 
            // rad_SelectedContact
            // 
            this.rad_SelectedContact.Name = "rad_SelectedContact";
            this.rad_SelectedContact.AutoSize = true;
            this.rad_SelectedContact.Text = "Selected Contact";
            this.rad_SelectedContact.TabIndex = 1;
            radios0.Controls.Add(this.rad_SelectedContact);
            radios0.SetFlowBreak(this.rad_SelectedContact, true);
            // 
            // btn_SelectContact
            // 
            this.btn_SelectContact.Name = "btn_SelectContact";
            this.btn_SelectContact.Size = new System.Drawing.Size(139, 23);
            this.btn_SelectContact.Text = "Select Contact...";
            this.btn_SelectContact.TabIndex = 2;
            flow0.Controls.Add(this.btn_SelectContact);
            flow0.SetFlowBreak(this.btn_SelectContact, true);
            // 
            // lbl_Link
            // 
            this.lbl_Link.Name = "lbl_Link";
            this.lbl_Link.AutoSize = true;
            this.lbl_Link.TabIndex = 3;
            flow0.Controls.Add(this.lbl_Link);
            // 
            // lbl_Link2
            // 
            this.lbl_Link2.Name = "lbl_Link2";
            this.lbl_Link2.AutoSize = true;
            this.lbl_Link2.TabIndex = 4;
            flow0.Controls.Add(this.lbl_Link2);
            flow0.SetFlowBreak(this.lbl_Link2, true);
            // 
            // groupControl2
            // 
            this.groupControl2.Name = "groupControl2";
            // 
            // labelControl1
            // 
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.AutoSize = true;
            this.labelControl1.Text = "Job";
            this.labelControl1.TabIndex = 5;
            flow0.Controls.Add(this.labelControl1);
            // 
            // txt_JobName
            // 
            this.txt_JobName.Name = "txt_JobName";
            this.txt_JobName.Size = new System.Drawing.Size(180, 20);
            this.txt_JobName.TabIndex = 6;
            flow0.Controls.Add(this.txt_JobName);
            flow0.SetFlowBreak(this.txt_JobName, true);
            // 
            // labelControl2
            // 
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.AutoSize = true;
            this.labelControl2.Text = "Company Name";
            this.labelControl2.TabIndex = 7;
            flow0.Controls.Add(this.labelControl2);
            // 
            // txt_CompanyName
            // 
            this.txt_CompanyName.Name = "txt_CompanyName";
            this.txt_CompanyName.Size = new System.Drawing.Size(180, 20);
            this.txt_CompanyName.TabIndex = 8;
            flow0.Controls.Add(this.txt_CompanyName);
            flow0.SetFlowBreak(this.txt_CompanyName, true);
            // 
            // labelControl3
            // 
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.AutoSize = true;
            this.labelControl3.Text = "Contact";
            this.labelControl3.TabIndex = 9;
            flow0.Controls.Add(this.labelControl3);
            // 
            // txt_Contact
            // 
            this.txt_Contact.Name = "txt_Contact";
            this.txt_Contact.Size = new System.Drawing.Size(180, 20);
            this.txt_Contact.TabIndex = 10;
            flow0.Controls.Add(this.txt_Contact);
            flow0.SetFlowBreak(this.txt_Contact, true);
            // 
            // labelControl5
            // 
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.AutoSize = true;
            this.labelControl5.Text = "Phone";
            this.labelControl5.TabIndex = 11;
            flow0.Controls.Add(this.labelControl5);
            // 
            // txt_Phone
            // 
            this.txt_Phone.Name = "txt_Phone";
            this.txt_Phone.Size = new System.Drawing.Size(180, 20);
            this.txt_Phone.TabIndex = 12;
            flow0.Controls.Add(this.txt_Phone);
            flow0.SetFlowBreak(this.txt_Phone, true);
            // 
            // labelControl6
            // 
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.AutoSize = true;
            this.labelControl6.Text = "Fax";
            this.labelControl6.TabIndex = 13;
            flow0.Controls.Add(this.labelControl6);
            // 
            // txt_Fax
            // 
            this.txt_Fax.Name = "txt_Fax";
            this.txt_Fax.Size = new System.Drawing.Size(180, 20);
            this.txt_Fax.TabIndex = 14;
            flow0.Controls.Add(this.txt_Fax);
            flow0.SetFlowBreak(this.txt_Fax, true);
            // 
            // labelControl7
            // 
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.AutoSize = true;
            this.labelControl7.Text = "Email";
            this.labelControl7.TabIndex = 15;
            flow0.Controls.Add(this.labelControl7);
            // 
            // txt_Email
            // 
            this.txt_Email.Name = "txt_Email";
            this.txt_Email.Size = new System.Drawing.Size(180, 20);
            this.txt_Email.TabIndex = 16;
            flow0.Controls.Add(this.txt_Email);
            flow0.SetFlowBreak(this.txt_Email, true);
            // 
            // labelControl8
            // 
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.AutoSize = true;
            this.labelControl8.Text = "Address 1";
            this.labelControl8.TabIndex = 17;
            flow0.Controls.Add(this.labelControl8);
            // 
            // txt_Address1
            // 
            this.txt_Address1.Name = "txt_Address1";
            this.txt_Address1.Size = new System.Drawing.Size(180, 20);
            this.txt_Address1.TabIndex = 18;
            flow0.Controls.Add(this.txt_Address1);
            flow0.SetFlowBreak(this.txt_Address1, true);
            // 
            // labelControl9
            // 
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.AutoSize = true;
            this.labelControl9.Text = "Address 2";
            this.labelControl9.TabIndex = 19;
            flow0.Controls.Add(this.labelControl9);
            // 
            // txt_Address2
            // 
            this.txt_Address2.Name = "txt_Address2";
            this.txt_Address2.Size = new System.Drawing.Size(180, 20);
            this.txt_Address2.TabIndex = 20;
            flow0.Controls.Add(this.txt_Address2);
            flow0.SetFlowBreak(this.txt_Address2, true);
            // 
            // labelControl10
            // 
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.AutoSize = true;
            this.labelControl10.Text = "Address 3";
            this.labelControl10.TabIndex = 21;
            flow0.Controls.Add(this.labelControl10);
            // 
            // txt_Address3
            // 
            this.txt_Address3.Name = "txt_Address3";
            this.txt_Address3.Size = new System.Drawing.Size(180, 20);
            this.txt_Address3.TabIndex = 22;
            flow0.Controls.Add(this.txt_Address3);
            flow0.SetFlowBreak(this.txt_Address3, true);
            // 
            // labelControl11
            // 
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.AutoSize = true;
            this.labelControl11.Text = "City";
            this.labelControl11.TabIndex = 23;
            flow0.Controls.Add(this.labelControl11);
            // 
            // txt_City
            // 
            this.txt_City.Name = "txt_City";
            this.txt_City.Size = new System.Drawing.Size(180, 20);
            this.txt_City.TabIndex = 24;
            flow0.Controls.Add(this.txt_City);
            flow0.SetFlowBreak(this.txt_City, true);
            // 
            // labelControl12
            // 
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.AutoSize = true;
            this.labelControl12.Text = "State";
            this.labelControl12.TabIndex = 25;
            flow0.Controls.Add(this.labelControl12);
            // 
            // txt_State
            // 
            this.txt_State.Name = "txt_State";
            this.txt_State.Size = new System.Drawing.Size(180, 20);
            this.txt_State.TabIndex = 26;
            flow0.Controls.Add(this.txt_State);
            flow0.SetFlowBreak(this.txt_State, true);
            // 
            // labelControl13
            // 
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.AutoSize = true;
            this.labelControl13.Text = "Zip";
            this.labelControl13.TabIndex = 27;
            flow0.Controls.Add(this.labelControl13);
            // 
            // txt_Zip
            // 
            this.txt_Zip.Name = "txt_Zip";
            this.txt_Zip.Size = new System.Drawing.Size(180, 20);
            this.txt_Zip.TabIndex = 28;
            flow0.Controls.Add(this.txt_Zip);
            flow0.SetFlowBreak(this.txt_Zip, true);
            // 
            // defaultCheckBox
            // 
            this.defaultCheckBox.Name = "defaultCheckBox";
            this.defaultCheckBox.AutoSize = true;
            this.defaultCheckBox.Text = "Use as default";
            this.defaultCheckBox.TabIndex = 29;
            flow0.Controls.Add(this.defaultCheckBox);
            flow0.SetFlowBreak(this.defaultCheckBox, true);
            // 
            // btn_Ok
            // 
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(90, 23);
            this.btn_Ok.Text = "OK";
            this.btn_Ok.TabIndex = 30;
            flow0.Controls.Add(this.btn_Ok);
            flow0.SetFlowBreak(this.btn_Ok, true);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(90, 23);
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TabIndex = 31;
            flow0.Controls.Add(this.btn_Cancel);
            flow0.SetFlowBreak(this.btn_Cancel, true);
            // 
            // CreateJob
            // 
            this.rad_CurrentContact.Checked = true;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton = this.btn_Cancel;
            this.btn_Ok.Click += this.btn_Ok_Click;
            this.btn_SelectContact.Click += this.btn_SelectContact_Click;
            this.groupControl1.Paint += this.groupControl1_Paint;
            this.labelControl13.Click += this.labelControl13_Click;
            this.Load += this.CreateJob_Load;
            this.Controls.Add(flow0);
            this.ClientSize = new System.Drawing.Size(420, 560);
            this.Name = "CreateJob";
            this.Text = "Create Job";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
