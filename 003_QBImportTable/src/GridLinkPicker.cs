/*
 * A modal dialog for picking a QuickBooks customer, with its results passed back through two
 * static fields on QBCore. The constructor clears those fields before anything else runs, so a
 * pick left over from an earlier dialog is never seen. The Load event runs the first search. Each
 * search opens its own QuickBooks session, closes it, and then fills the grid from the response.
 * Link copies the hidden ListID cell and the name cell into QBCore and closes with OK, while
 * Cancel clears both fields and closes with Cancel.
 */
using System;
using System.Windows.Forms;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
    /// <summary>
    /// Manual pick of the QuickBooks customer for one Act! row of the ContactLink grid. Opened
    /// with the Act! contact and company names; searches QuickBooks customers whose name contains
    /// the search text. A pick goes back through QBCore.LinkCallBack (ListID) and
    /// QBCore.LinkCustomerCallBack (full name); closing without a pick leaves LinkCallBack "".
    /// </summary>
    public partial class GridLinkPicker : Form
    {
        /// <summary>
        /// Holds designer components for disposal; nothing in InitializeComponent adds to it, so it
        /// stays null unless set elsewhere.
        /// </summary>
        public System.ComponentModel.IContainer components = null;
        public DevExpress.XtraEditors.LabelControl lbl_ActContact;
        public DevExpress.XtraEditors.LabelControl lbl_ActCompany;
        public DevExpress.XtraEditors.TextEdit txt_Search;
        public DevExpress.XtraEditors.SimpleButton btn_Search;
        public System.Windows.Forms.DataGridView grid_Customers;
        public System.Windows.Forms.DataGridViewTextBoxColumn col_Name;
        public System.Windows.Forms.DataGridViewTextBoxColumn col_Company;
        public System.Windows.Forms.DataGridViewTextBoxColumn col_Type;
        public System.Windows.Forms.DataGridViewTextBoxColumn col_ListID;
        public DevExpress.XtraEditors.SimpleButton btn_Link;
        public DevExpress.XtraEditors.SimpleButton btn_Cancel;

        public GridLinkPicker(string contactName, string companyName)
        {
            InitializeComponent();
            // Both callbacks are cleared first, so a caller reading them after the dialog closes
            // only sees a pick made here.
            QBCore.LinkCallBack = "";
            QBCore.LinkCustomerCallBack = "";
            lbl_ActContact.Text = "Contact: " + contactName;
            lbl_ActCompany.Text = "Company: " + companyName;
            // The first search uses the company name, or the contact name when the company is null
            // or empty.
            txt_Search.Text = string.IsNullOrEmpty(companyName) ? contactName : companyName;
        }

        public void GridLinkPicker_Load(object sender, EventArgs e)
        {
            SearchCustomers();
        }

        /// <summary>
        /// Queries the QuickBooks customers (active and inactive) whose name contains the search
        /// text and lists them.
        /// </summary>
        public void SearchCustomers()
        {
            // Earlier results are removed before the query, so after an error the grid holds only
            // the rows added before the failure.
            grid_Customers.Rows.Clear();
            try
            {
                QBSessionManager sessionManager = new QBSessionManagerClass();
                sessionManager.OpenConnection("", "QBIntergrator");
                sessionManager.BeginSession("", ENOpenMode.omDontCare);
                // A message set at version 6, built by QBCore for this session.
                IMsgSetRequest requestMsgSet = QBCore.NewQBMsgSetRequest(sessionManager, 6);
                // With roeContinue, a failing request in the set does not stop the others from
                // returning responses.
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                ICustomerQuery CustomerQuery = requestMsgSet.AppendCustomerQueryRq();
                CustomerQuery.ORCustomerListQuery.CustomerListFilter.ActiveStatus.SetValue(ENActiveStatus.asAll);
                // A blank or whitespace-only search adds no name filter, so every customer is
                // returned.
                if (txt_Search.Text.Trim() != "")
                {
                    CustomerQuery.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.Name.SetValue(txt_Search.Text.Trim());
                    CustomerQuery.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);
                }
                IMsgSetResponse responseMsgSet = sessionManager.DoRequests(requestMsgSet);
                IResponseList responseList = responseMsgSet.ResponseList;
                // The session is ended before the results are read; the loop below uses only the
                // response objects already returned.
                sessionManager.EndSession();
                sessionManager.CloseConnection();

                for (int i = 0; i <= responseList.Count - 1; i++)
                {
                    IResponse response = (IResponse)responseList.GetAt(i);
                    // A response with no Detail, such as one with no matches, adds no rows.
                    if (response.Detail == null)
                        continue;
                    ICustomerRetList customerRetList = (ICustomerRetList)response.Detail;
                    for (int k = 0; k <= customerRetList.Count - 1; k++)
                    {
                        ICustomerRet customerRet = (ICustomerRet)customerRetList.GetAt(k);
                        string fullName = "";
                        string company = "";
                        string type = "Customer";
                        // A field that cannot be read falls back to "" through its empty catch, so
                        // the row is still added.
                        try { fullName = customerRet.Name.GetValue(); } catch { }
                        try { company = customerRet.CompanyName.GetValue(); } catch { }
                        // A customer whose ParentRef has a non-empty ListID is shown as a
                        // Sub-Customer.
                        try { if (customerRet.ParentRef.ListID.GetValue() != "") type = "Sub-Customer"; } catch { }
                        // The cell order matches col_Name, col_Company, col_Type and col_ListID,
                        // and btn_Link_Click reads cells 0 and 3 by these positions.
                        grid_Customers.Rows.Add(fullName, company, type, customerRet.ListID.GetValue());
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including QuickBooks not being reachable, shows only the exception
                // message.
                MessageBox.Show(ex.Message, "QuickBooks", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void btn_Search_Click(object sender, EventArgs e)
        {
            SearchCustomers();
        }

        public void btn_Link_Click(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid has no rows.
            if (grid_Customers.CurrentRow == null)
            {
                MessageBox.Show("Please select a QuickBooks customer.");
                return;
            }
            QBCore.LinkCallBack = Convert.ToString(grid_Customers.CurrentRow.Cells[3].Value);
            QBCore.LinkCustomerCallBack = Convert.ToString(grid_Customers.CurrentRow.Cells[0].Value);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// RowIndex is -1 for a header double-click, which does not link.
        /// </summary>
        public void grid_Customers_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
                btn_Link_Click(sender, e);
        }

        public void btn_Cancel_Click(object sender, EventArgs e)
        {
            QBCore.LinkCallBack = "";
            QBCore.LinkCustomerCallBack = "";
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

        /// <summary>
        /// Designer layout: the grid is read-only with single full-row selection, so CurrentRow is
        /// the picked customer, and the ListID column is hidden.
        /// </summary>
        public void InitializeComponent()
        {
            this.lbl_ActContact = new DevExpress.XtraEditors.LabelControl();
            this.lbl_ActCompany = new DevExpress.XtraEditors.LabelControl();
            this.txt_Search = new DevExpress.XtraEditors.TextEdit();
            this.btn_Search = new DevExpress.XtraEditors.SimpleButton();
            this.grid_Customers = new System.Windows.Forms.DataGridView();
            this.col_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_Company = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_ListID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btn_Link = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Cancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.grid_Customers)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_ActContact
            // 
            this.lbl_ActContact.Location = new System.Drawing.Point(12, 12);
            this.lbl_ActContact.Name = "lbl_ActContact";
            this.lbl_ActContact.Size = new System.Drawing.Size(300, 13);
            // 
            // lbl_ActCompany
            // 
            this.lbl_ActCompany.Location = new System.Drawing.Point(12, 30);
            this.lbl_ActCompany.Name = "lbl_ActCompany";
            this.lbl_ActCompany.Size = new System.Drawing.Size(300, 13);
            // 
            // txt_Search
            // 
            this.txt_Search.Location = new System.Drawing.Point(12, 52);
            this.txt_Search.Name = "txt_Search";
            this.txt_Search.Size = new System.Drawing.Size(434, 20);
            this.txt_Search.TabIndex = 0;
            // 
            // btn_Search
            // 
            this.btn_Search.Location = new System.Drawing.Point(452, 50);
            this.btn_Search.Name = "btn_Search";
            this.btn_Search.Size = new System.Drawing.Size(75, 23);
            this.btn_Search.TabIndex = 1;
            this.btn_Search.Text = "Search";
            this.btn_Search.Click += new System.EventHandler(this.btn_Search_Click);
            // 
            // grid_Customers
            // 
            this.grid_Customers.AllowUserToAddRows = false;
            this.grid_Customers.AllowUserToDeleteRows = false;
            this.grid_Customers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_Name,
            this.col_Company,
            this.col_Type,
            this.col_ListID});
            this.grid_Customers.Location = new System.Drawing.Point(12, 80);
            this.grid_Customers.MultiSelect = false;
            this.grid_Customers.Name = "grid_Customers";
            this.grid_Customers.ReadOnly = true;
            this.grid_Customers.RowHeadersVisible = false;
            this.grid_Customers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_Customers.Size = new System.Drawing.Size(515, 250);
            this.grid_Customers.TabIndex = 2;
            this.grid_Customers.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_Customers_CellDoubleClick);
            // 
            // col_Name
            // 
            this.col_Name.HeaderText = "QuickBooks Customer";
            this.col_Name.Name = "col_Name";
            this.col_Name.Width = 220;
            // 
            // col_Company
            // 
            this.col_Company.HeaderText = "Company";
            this.col_Company.Name = "col_Company";
            this.col_Company.Width = 180;
            // 
            // col_Type
            // 
            this.col_Type.HeaderText = "Type";
            this.col_Type.Name = "col_Type";
            this.col_Type.Width = 90;
            // 
            // col_ListID
            // 
            this.col_ListID.HeaderText = "ListID";
            this.col_ListID.Name = "col_ListID";
            this.col_ListID.Visible = false;
            // 
            // btn_Link
            // 
            this.btn_Link.Location = new System.Drawing.Point(371, 338);
            this.btn_Link.Name = "btn_Link";
            this.btn_Link.Size = new System.Drawing.Size(75, 23);
            this.btn_Link.TabIndex = 3;
            this.btn_Link.Text = "Link";
            this.btn_Link.Click += new System.EventHandler(this.btn_Link_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(452, 338);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 4;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // GridLinkPicker
            // 
            this.ClientSize = new System.Drawing.Size(539, 373);
            this.Controls.Add(this.lbl_ActContact);
            this.Controls.Add(this.lbl_ActCompany);
            this.Controls.Add(this.txt_Search);
            this.Controls.Add(this.btn_Search);
            this.Controls.Add(this.grid_Customers);
            this.Controls.Add(this.btn_Link);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GridLinkPicker";
            this.ShowIcon = false;
            this.Text = "Link to QuickBooks Customer";
            this.Load += new System.EventHandler(this.GridLinkPicker_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grid_Customers)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
