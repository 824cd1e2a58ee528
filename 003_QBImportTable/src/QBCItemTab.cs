/*
 * Builds the company tab's grid from Act! custom sub-entity rows. The constructor picks the
 * contact custom entity named "QBItems", if there is one, and makes a sub-entity manager for it.
 * It also hooks both company changes and visibility changes to one handler. That handler reloads
 * only while the tab is visible. LoadGridData walks every contact of the current company and every
 * item row of each contact. It builds a fresh DataTable with a Contact column plus one text column
 * per field, then binds it to the grid. Failures are swallowed, so a failed load leaves the
 * previous rows shown.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.UI;

namespace QBImportTable
{
    /// <summary>
    /// The company "QuickBooks Item" tab: the QuickBooks item lines (the "QBItems" table, else the
    /// table passed in) of every contact of the current company, one grid row per line, as
    /// QBItemTab shows them for one contact. Reloads when the company changes or the tab is shown.
    /// </summary>
    public partial class QBCItemTab : UserControl
    {
        private readonly ActApplication actApplication;
        private readonly CustomEntityDescriptor descriptor;
        /// <summary>
        /// Null if setup failed in the constructor; LoadGridData then does nothing.
        /// </summary>
        private CustomSubEntityManager<CustomSubEntity> manager;
        private DataTable itemsTable;

        public System.ComponentModel.IContainer components = null;
        public DevExpress.XtraEditors.SimpleButton btnRefresh;
        public DevExpress.XtraEditors.LabelControl lbl_Company;
        public DevExpress.XtraGrid.GridControl itemsGrid;
        public DevExpress.XtraGrid.Views.Grid.GridView itemsGridView;

        public QBCItemTab(ActApplication actApplication, CustomEntityDescriptor descriptor)
        {
            InitializeComponent();
            this.actApplication = actApplication;
            // The field keeps the argument. The lookup below replaces only the local parameter,
            // and the manager is built from that.
            this.descriptor = descriptor;
            try
            {
                // The contact items table is named "QBItems", as QBItemTab looks it up.
                CustomEntityDescriptor[] descriptors = actApplication.ActFramework.CustomEntities.GetCustomEntityDescriptors(RecordType.Contact);
                // The loop does not stop at a match, so if several tables share the name, the last
                // one wins. With no match, the argument passed in is used.
                for (int i = 0; i < descriptors.Length; i++)
                {
                    if (descriptors[i].DisplayName == "QBItems")
                        descriptor = descriptors[i];
                }
                manager = actApplication.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(descriptor);
                // If anything above throws, this subscription is skipped and the manager stays
                // null.
                actApplication.CurrentCompanyChanged += new EventHandler(OnCompanyChanged);
            }
            catch
            {
            }
            // Hooked outside the try so it is set up even when setup failed. Showing the tab then
            // calls LoadGridData, which returns at once.
            base.VisibleChanged += new EventHandler(OnCompanyChanged);
        }

        private void OnCompanyChanged(object sender, EventArgs e)
        {
            // A company change while the tab is hidden does nothing. The reload happens when the
            // tab becomes visible. Hiding also raises VisibleChanged, but Visible is false then.
            if (Visible)
                LoadGridData();
        }

        public void btnRefresh_Click(object sender, EventArgs e)
        {
            LoadGridData();
        }

        /// <summary>
        /// Fills the grid with the item lines of the current company's contacts; one column per
        /// field of the items table, plus the contact.
        /// </summary>
        public void LoadGridData()
        {
            if (manager == null)
                return;
            try
            {
                Company company = actApplication.ApplicationState.CurrentCompany;
                CustomEntityFieldDescriptor[] fields = manager.GetCustomEntityFieldDescriptors();
                DataTable table = new DataTable("Items");
                table.Columns.Add("Contact");
                for (int f = 0; f < fields.Length; f++)
                {
                    // Fields with the same display name share one column, and the last field
                    // written wins. A field whose display name is "Contact" would overwrite the
                    // contact name.
                    if (!table.Columns.Contains(fields[f].DisplayName))
                        table.Columns.Add(fields[f].DisplayName);
                }
                lbl_Company.Text = company == null ? "" : company.ToString();
                if (company != null)
                {
                    ContactList contacts = company.GetContacts(null);
                    for (int c = 0; c < contacts.Count; c++)
                    {
                        CustomEntityList<CustomSubEntity> rows = manager.GetCustomSubEntities(contacts[c], null);
                        for (int r = 0; r < rows.Count; r++)
                        {
                            DataRow row = table.NewRow();
                            row["Contact"] = contacts[c].FullName;
                            for (int f = 0; f < fields.Length; f++)
                            {
                                object value = null;
                                // A field that throws on read is shown as an empty string instead
                                // of ending the load.
                                try { value = rows[r].Fields[fields[f].Name, true]; } catch { }
                                // Every value is stored as text; null becomes "".
                                row[fields[f].DisplayName] = value == null ? "" : value.ToString();
                            }
                            table.Rows.Add(row);
                        }
                    }
                }
                // The table is bound only after it is fully built, so an exception partway leaves
                // the old data in the grid.
                itemsTable = table;
                // Clearing the source first makes the grid drop its old binding before taking the
                // new table.
                itemsGrid.DataSource = null;
                itemsGrid.DataSource = itemsTable;
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate with the same target and method compares equal, so this removes
                // the handler added in the constructor. The try covers a failure here, such as
                // actApplication being null.
                try { actApplication.CurrentCompanyChanged -= new EventHandler(OnCompanyChanged); } catch { }
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_Company = new DevExpress.XtraEditors.LabelControl();
            this.itemsGrid = new DevExpress.XtraGrid.GridControl();
            this.itemsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            System.Windows.Forms.FlowLayoutPanel topPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            topPanel.AutoSize = true;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(90, 23);
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            topPanel.Controls.Add(this.btnRefresh);
            // 
            // lbl_Company
            // 
            this.lbl_Company.Name = "lbl_Company";
            this.lbl_Company.AutoSize = true;
            topPanel.Controls.Add(this.lbl_Company);
            // 
            // itemsGrid
            // 
            this.itemsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemsGrid.MainView = this.itemsGridView;
            this.itemsGrid.Name = "itemsGrid";
            // 
            // itemsGridView
            // 
            this.itemsGridView.GridControl = this.itemsGrid;
            this.itemsGridView.Name = "itemsGridView";
            // 
            // QBCItemTab
            // 
            this.Controls.Add(this.itemsGrid);
            this.Controls.Add(topPanel);
            this.Name = "QBCItemTab";
            this.Size = new System.Drawing.Size(900, 400);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
