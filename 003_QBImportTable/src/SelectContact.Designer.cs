using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Drawing;
using Act.Framework.Companies;
using Act.Framework.Contacts;

namespace QBImportTable
{
	public partial class SelectContact : DevExpress.XtraEditors.XtraForm
	{

		#region " Windows Form Designer generated code "

		public SelectContact() : base()
		{

			//This call is required by the Windows Form Designer.
			InitializeComponent();

			//Add any initialization after the InitializeComponent() call

		}

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		public System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer

		//You can modify it using the Windows Form Designer.  
		//Do not modify it using the code editor.
        public System.Windows.Forms.GroupBox groupBox1;
        public DevExpress.XtraEditors.ComboBoxEdit cmb_SelectFromSub;
        public DevExpress.XtraEditors.ComboBoxEdit cmb_SelectFrom;
        public System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.DataGridView grid_Contacts;
        public DevExpress.XtraEditors.SimpleButton btn_Cancel;
        public DevExpress.XtraEditors.SimpleButton btn_Ok;
        public System.Windows.Forms.DataGridViewTextBoxColumn ActID;
        public System.Windows.Forms.DataGridViewTextBoxColumn ContactName;
        public System.Windows.Forms.DataGridViewTextBoxColumn Company;
        #region " Form Event Code "
        public void cmb_SelectFrom_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (Convert.ToString(cmb_SelectFrom.Text) == "Company")
            {
                cmb_SelectFromSub.Enabled = false;
                grid_Contacts.Rows.Clear();

                try
                {
                    ContactList ctct = QBCore._act.ApplicationState.CurrentContactList;

                    for (int i = 0; i < ctct.Count; i++)
                    {
                        try
                        {
                            grid_Contacts.Rows.Add(new object[] { ctct[i].ID.ToString(), ctct[i].FullName, ctct[i].Company });
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
                return;
            }
            if (Convert.ToString(cmb_SelectFrom.Text) == "My Leads")
            {
                cmb_SelectFromSub.Enabled = false;
                cmb_SelectFromSub.Properties.Items.Clear();

                try
                {
                    CompanyList companies = QBCore._act.ActFramework.Companies.GetCompanies(null);

                    for (int i = 0; i < companies.Count; i++)
                    {
                        cmb_SelectFromSub.Properties.Items.Add(companies[i].Name);
                    }
                }
                catch
                {
                }
                return;
            }
            if (Convert.ToString(cmb_SelectFrom.Text) == "Contact")
            {
                cmb_SelectFromSub.Enabled = false;
                grid_Contacts.Rows.Clear();

                try
                {
                    ContactList ctct = QBCore._act.ActFramework.Contacts.GetContacts(null);

                    for (int i = 0; i < ctct.Count; i++)
                    {
                        try
                        {
                            grid_Contacts.Rows.Add(new object[] { ctct[i].ID.ToString(), ctct[i].FullName, ctct[i].Company });
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
                return;
            }
            cmb_SelectFromSub.Enabled = false;
        }

        public void btn_Cancel_Click(System.Object sender, System.EventArgs e)
        {
            QBCore.ContactLinkBack = "";
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        public void btn_Ok_Click(System.Object sender, System.EventArgs e)
        {
            QBCore.ContactLinkBack = grid_Contacts.SelectedRows[0].Cells[0].Value.ToString();
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        #endregion

        #region " Designer Genrated Code "

        //NOTE: The following procedure is required by the Windows Form Designer	
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        public void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmb_SelectFromSub = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmb_SelectFrom = new DevExpress.XtraEditors.ComboBoxEdit();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.grid_Contacts = new System.Windows.Forms.DataGridView();
            this.ActID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ContactName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Company = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btn_Cancel = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Ok = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmb_SelectFromSub.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmb_SelectFrom.Properties)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid_Contacts)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmb_SelectFromSub);
            this.groupBox1.Controls.Add(this.cmb_SelectFrom);
            this.groupBox1.Location = new System.Drawing.Point(3, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(450, 45);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Source";
            // 
            // cmb_SelectFromSub
            // 
            this.cmb_SelectFromSub.Enabled = false;
            this.cmb_SelectFromSub.Location = new System.Drawing.Point(210, 16);
            this.cmb_SelectFromSub.Name = "cmb_SelectFromSub";
            this.cmb_SelectFromSub.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmb_SelectFromSub.Size = new System.Drawing.Size(231, 20);
            this.cmb_SelectFromSub.TabIndex = 1;
            // 
            // cmb_SelectFrom
            // 
            this.cmb_SelectFrom.EditValue = "Contact";
            this.cmb_SelectFrom.Location = new System.Drawing.Point(9, 16);
            this.cmb_SelectFrom.Name = "cmb_SelectFrom";
            this.cmb_SelectFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmb_SelectFrom.Properties.Items.AddRange(new object[] {
            "Contact",
            "Company",
            "My Leads"});
            this.cmb_SelectFrom.Size = new System.Drawing.Size(182, 20);
            this.cmb_SelectFrom.TabIndex = 0;
            this.cmb_SelectFrom.TextChanged += new System.EventHandler(this.cmb_SelectFrom_TextChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.grid_Contacts);
            this.groupBox2.Location = new System.Drawing.Point(3, 63);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(450, 206);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Select Destination";
            // 
            // grid_Contacts
            // 
            this.grid_Contacts.AllowUserToAddRows = false;
            this.grid_Contacts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid_Contacts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ActID,
            this.ContactName,
            this.Company});
            this.grid_Contacts.Location = new System.Drawing.Point(9, 20);
            this.grid_Contacts.Name = "grid_Contacts";
            this.grid_Contacts.RowHeadersVisible = false;
            this.grid_Contacts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_Contacts.Size = new System.Drawing.Size(432, 180);
            this.grid_Contacts.TabIndex = 0;
            // 
            // ActID
            // 
            this.ActID.HeaderText = "ActID";
            this.ActID.Name = "ActID";
            this.ActID.Visible = false;
            this.ActID.Width = 10;
            // 
            // ContactName
            // 
            this.ContactName.HeaderText = "Display Name";
            this.ContactName.Name = "ContactName";
            this.ContactName.ReadOnly = true;
            this.ContactName.Width = 180;
            // 
            // Company
            // 
            this.Company.HeaderText = "Company";
            this.Company.Name = "Company";
            this.Company.ReadOnly = true;
            this.Company.Width = 180;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(378, 275);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "&Cancel";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Ok
            // 
            this.btn_Ok.Location = new System.Drawing.Point(297, 275);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(75, 23);
            this.btn_Ok.TabIndex = 3;
            this.btn_Ok.Text = "&Ok";
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // SelectContact
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(461, 302);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SelectContact";
            this.ShowIcon = false;
            this.Text = "Select Destination";
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmb_SelectFromSub.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmb_SelectFrom.Properties)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid_Contacts)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
