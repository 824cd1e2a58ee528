/*
 * A modal picker lists Act! contacts in a grid and passes the chosen contact's ID text to other
 * code through the shared static QBCore.ContactLinkBack. The constructor clears that field. The
 * form's Load event and the Search button both rebuild the grid through LoadContacts. OK, or a
 * double-click on a row, copies the hidden ID cell of the current row into the field and closes
 * the form with DialogResult.OK. Callers read the field after the dialog closes.
 */
using System;
using System.Windows.Forms;
using Act.Framework.Contacts;

namespace QBImportTable
{
    /// <summary>
    /// Lets the user pick the Act! contact a new QuickBooks job is written back to (CreateJob).
    /// The pick goes back through QBCore.ContactLinkBack as the contact's ID text; Cancel leaves
    /// it null.
    /// </summary>
    public partial class ContactPicker : Form
    {
        public System.ComponentModel.IContainer components = null;
        public DevExpress.XtraEditors.LabelControl lbl_Search;
        public DevExpress.XtraEditors.TextEdit txt_Search;
        public DevExpress.XtraEditors.SimpleButton btn_Search;
        public System.Windows.Forms.DataGridView grid_Contacts;
        public System.Windows.Forms.DataGridViewTextBoxColumn col_Contact;
        public System.Windows.Forms.DataGridViewTextBoxColumn col_Company;
        public System.Windows.Forms.DataGridViewTextBoxColumn col_ID;
        public DevExpress.XtraEditors.SimpleButton btn_OK;
        public DevExpress.XtraEditors.SimpleButton btn_Cancel;

        public ContactPicker()
        {
            InitializeComponent();
            // Clearing the field here means a dialog closed from its title bar, which sets
            // nothing, still leaves null instead of an earlier pick.
            QBCore.ContactLinkBack = null;
        }

        public void ContactPicker_Load(object sender, EventArgs e)
        {
            LoadContacts();
        }

        /// <summary>
        /// Fills the grid with the contacts whose name or company contains the search text.
        /// </summary>
        public void LoadContacts()
        {
            grid_Contacts.Rows.Clear();
            // The text is trimmed and lowercased so matching ignores case, and an empty filter
            // shows every contact. For example, "acme" keeps a contact whose company is "ACME
            // Corp".
            string filter = txt_Search.Text.Trim().ToLower();
            try
            {
                ContactList contacts = QBCore._act.ActFramework.Contacts.GetContacts(null);
                for (int i = 0; i < contacts.Count; i++)
                {
                    string name = contacts[i].FullName ?? "";
                    string company = contacts[i].Company ?? "";
                    // A contact stays in the list when either its name or its company contains the
                    // filter.
                    if (filter != "" && !name.ToLower().Contains(filter) && !company.ToLower().Contains(filter))
                        continue;
                    // Cells follow the column order, so the ID lands in the third, hidden column
                    // that btn_OK_Click reads as Cells[2].
                    grid_Contacts.Rows.Add(name, company, contacts[i].ID.ToString());
                }
            }
            catch (Exception ex)
            {
                // Rows added before the failure stay in the grid.
                MessageBox.Show(ex.Message);
            }
        }

        public void btn_Search_Click(object sender, EventArgs e)
        {
            LoadContacts();
        }

        public void btn_OK_Click(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid has no rows, such as after a search that matched
            // nothing.
            if (grid_Contacts.CurrentRow == null)
            {
                MessageBox.Show("Please select a contact.");
                return;
            }
            QBCore.ContactLinkBack = Convert.ToString(grid_Contacts.CurrentRow.Cells[2].Value);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        public void grid_Contacts_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicking a column header gives RowIndex -1, so it is ignored.
            if (e.RowIndex >= 0)
                btn_OK_Click(sender, e);
        }

        public void btn_Cancel_Click(object sender, EventArgs e)
        {
            QBCore.ContactLinkBack = null;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        public void InitializeComponent()
        {
            this.lbl_Search = new DevExpress.XtraEditors.LabelControl();
            this.txt_Search = new DevExpress.XtraEditors.TextEdit();
            this.btn_Search = new DevExpress.XtraEditors.SimpleButton();
            this.grid_Contacts = new System.Windows.Forms.DataGridView();
            this.col_Contact = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_Company = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btn_OK = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Cancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.grid_Contacts)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_Search
            // 
            this.lbl_Search.Location = new System.Drawing.Point(12, 15);
            this.lbl_Search.Name = "lbl_Search";
            this.lbl_Search.Size = new System.Drawing.Size(40, 13);
            this.lbl_Search.Text = "Search:";
            // 
            // txt_Search
            // 
            this.txt_Search.Location = new System.Drawing.Point(58, 12);
            this.txt_Search.Name = "txt_Search";
            this.txt_Search.Size = new System.Drawing.Size(300, 20);
            this.txt_Search.TabIndex = 0;
            // 
            // btn_Search
            // 
            this.btn_Search.Location = new System.Drawing.Point(364, 10);
            this.btn_Search.Name = "btn_Search";
            this.btn_Search.Size = new System.Drawing.Size(75, 23);
            this.btn_Search.TabIndex = 1;
            this.btn_Search.Text = "Search";
            this.btn_Search.Click += new System.EventHandler(this.btn_Search_Click);
            // 
            // grid_Contacts
            // 
            this.grid_Contacts.AllowUserToAddRows = false;
            this.grid_Contacts.AllowUserToDeleteRows = false;
            this.grid_Contacts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_Contact,
            this.col_Company,
            this.col_ID});
            this.grid_Contacts.Location = new System.Drawing.Point(12, 40);
            this.grid_Contacts.MultiSelect = false;
            this.grid_Contacts.Name = "grid_Contacts";
            this.grid_Contacts.ReadOnly = true;
            this.grid_Contacts.RowHeadersVisible = false;
            this.grid_Contacts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_Contacts.Size = new System.Drawing.Size(427, 250);
            this.grid_Contacts.TabIndex = 2;
            this.grid_Contacts.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_Contacts_CellDoubleClick);
            // 
            // col_Contact
            // 
            this.col_Contact.HeaderText = "Contact";
            this.col_Contact.Name = "col_Contact";
            this.col_Contact.Width = 200;
            // 
            // col_Company
            // 
            this.col_Company.HeaderText = "Company";
            this.col_Company.Name = "col_Company";
            this.col_Company.Width = 200;
            // 
            // col_ID
            // 
            this.col_ID.HeaderText = "ID";
            this.col_ID.Name = "col_ID";
            this.col_ID.Visible = false;
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(283, 298);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 3;
            this.btn_OK.Text = "OK";
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(364, 298);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 4;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // ContactPicker
            // 
            this.ClientSize = new System.Drawing.Size(451, 333);
            this.Controls.Add(this.lbl_Search);
            this.Controls.Add(this.txt_Search);
            this.Controls.Add(this.btn_Search);
            this.Controls.Add(this.grid_Contacts);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ContactPicker";
            this.ShowIcon = false;
            this.Text = "Select Contact";
            this.Load += new System.EventHandler(this.ContactPicker_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grid_Contacts)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
