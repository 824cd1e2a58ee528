/*
 * Builds a user control that lists records of a custom entity in a DevExpress grid and reloads
 * that grid through LoadGridData whenever the control is shown or a custom entity is added. The
 * constructor wires the control to the ACT! application, picks the custom entity whose display
 * name is "QBItems" and resolves the field aliases for "InvoiceID" and "Type". It also relabels up
 * to five custom grid columns from the "Custom Labels" pick list. Lookups by display name work by
 * scanning field descriptors linearly and return null on no match or on any exception. When a
 * custom entity descriptor is removed, the control unhooks its own handlers and drops its
 * descriptor, so it stops refreshing itself from then on.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Act.Shared;
using Keystroke.InteropQBFC8;

using Act.Shared.Diagnostics;

using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Preferences;
using Act.Framework.PickLists;
using Act.Shared.Collections;
using Act.Framework.CustomEntities;

namespace QBImportTable
{
    [TraceCategory(TraceCategory.UI)]
    public sealed partial class QBItemTab : UserControl
    {
        public Guid[] RealKeys;
        /// <summary>
        /// Static, so one array is shared by every instance of this control, unlike RealKeys, which
        /// each instance owns.
        /// </summary>
        public static Guid[] TempKeys;
        /// <summary>
        /// Document-type filter flags; the constructor sets all ten to false before the designer
        /// code runs.
        /// </summary>
        public bool show_CreditMemo;
        public bool show_Invoices;
        public bool show_Estimates;
        public bool show_SalesReceipts;
        public bool show_Payments;
        public bool show_SalesOrders;
        public bool show_Bill;
        public bool show_Check;
        public bool show_Credit;
        public bool show_CreditCardCharge;
        /// <summary>
        /// Captions read from the "Custom Labels" pick list; they stay null when the pick list or
        /// its item cannot be read.
        /// </summary>
        public string Custom1Name;
        public string Custom2Name;
        public string Custom3Name;
        public string Custom4Name;
        public string Custom5Name;
        /// <summary>
        /// Date filter text, set to "All" in the constructor.
        /// </summary>
        public string filter_Date;

        public ContextMenu contextMenu1;

        public Act.UI.ActApplication actApplication;

        private String[] columnFieldNames = new String[12];
        public static TraceSwitch traceSwitch;

        /// <summary>
        /// Alias of the "InvoiceID" field as ConFedTab resolves it in the constructor, or null if
        /// that field was not found.
        /// </summary>
        public String qb_s_InvoiceID;
        public String qb_s_Type;
        /// <summary>
        /// Set from the constructor argument and cleared to null by OnEntityChanged;
        /// CEntityAliasFromDisplay looks fields up through it.
        /// </summary>
        public Act.Framework.CustomEntities.CustomEntityDescriptor descriptor;

        public System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Button addButton;
        public System.Windows.Forms.Button deleteButton;
        public System.Windows.Forms.Button editButton;
        public System.Windows.Forms.ToolStripMenuItem addNewPolicyToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem deletePolicyToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem makeRecordToolStripMenuItem;
        public System.Windows.Forms.Button LookupButton;
        public System.Windows.Forms.Button btn_SubFill;
        public System.Windows.Forms.Button btn_EditReplace;
        public System.Windows.Forms.Button btn_Copy;
        public System.Windows.Forms.Button btn_QuickExport;
        public System.Windows.Forms.Panel panel1;
        public DevExpress.XtraEditors.LabelControl lbl_CurrentLookup;
        public DevExpress.XtraEditors.LabelControl labelControl2;
        public DevExpress.XtraEditors.ComboBoxEdit cmb_Filter;
        public DevExpress.XtraGrid.GridControl policiesDataGridView;
        public DevExpress.XtraGrid.Views.Grid.GridView gridView;
        public System.Data.DataSet dataSet1;
        public System.Data.DataTable dataTable1;
        public System.Data.DataColumn dataColumn1;
        public System.Data.DataColumn dataColumn2;
        public System.Data.DataColumn dataColumn3;
        public System.Data.DataColumn dataColumn4;
        public System.Data.DataColumn dataColumn5;
        public System.Data.DataColumn dataColumn6;
        public System.Data.DataColumn dataColumn7;
        public DevExpress.XtraGrid.Columns.GridColumn colInvNumber;
        public DevExpress.XtraGrid.Columns.GridColumn colInvDate;
        public DevExpress.XtraGrid.Columns.GridColumn colItemNum;
        public DevExpress.XtraGrid.Columns.GridColumn colItemDesc;
        public DevExpress.XtraGrid.Columns.GridColumn colQty;
        public DevExpress.XtraGrid.Columns.GridColumn colPrice;
        public DevExpress.XtraGrid.Columns.GridColumn colAmount;
        public DevExpress.XtraEditors.LabelControl labelControl1;
        public DevExpress.XtraEditors.CheckedComboBoxEdit cmb_Show;
        public DevExpress.XtraEditors.SimpleButton btn_LookupItem;
        public System.Data.DataColumn dataColumn8;
        public System.Data.DataColumn dataColumn9;
        public System.Data.DataColumn dataColumn10;
        public System.Data.DataColumn dataColumn11;
        public System.Data.DataColumn dataColumn12;
        public DevExpress.XtraGrid.Columns.GridColumn Custom1;
        public DevExpress.XtraGrid.Columns.GridColumn Custom2;
        public DevExpress.XtraGrid.Columns.GridColumn Custom3;
        public DevExpress.XtraGrid.Columns.GridColumn Custom4;
        public DevExpress.XtraGrid.Columns.GridColumn Custom5;
        public DevExpress.XtraEditors.SimpleButton btn_Export;

        /// <summary>
        /// Reloads the grid, and any exception from LoadGridData is swallowed, so a failed refresh
        /// leaves the grid as it was.
        /// </summary>
        private void OnGridRefresh(object sender, System.EventArgs e)
        {
            try
            {
                LoadGridData();
            }
            catch
            { }
        }

        /// <summary>
        /// Copies the grid view's selection to the clipboard and ignores any failure; the
        /// constructor attaches it to the context menu's "Copy To Clipboard" item.
        /// </summary>
        private void OnCopyToClipboard(object sender, System.EventArgs e)
        {
            try
            {
                this.gridView.CopyToClipboard();
            }
            catch
            { }
        }

        /// <summary>
        /// Scans the contact field descriptors and returns the first one whose Name equals F
        /// exactly, so the match is case-sensitive. It returns null when nothing matches, when the
        /// list is empty, or when reading the descriptors throws.
        /// </summary>
        public Act.Framework.Contacts.ContactFieldDescriptor FindContactField(string F)
        {
            Act.Framework.Contacts.ContactFieldDescriptor result = null;
            try
            {
                Act.Framework.Contacts.ContactFieldDescriptor[] fields = actApplication.Context.ContactManager.GetContactFieldDescriptors();
                var index = 0;
                while (index < fields.Length)
                {
                    if (fields[index].Name == F)
                    {
                        result = fields[index];
                        break;
                    }
                    index++;
                }
            }
            catch
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Maps a field display name to its alias through the sub-entity manager built from the
        /// descriptor field. If descriptor was cleared or no manager comes back, the result is
        /// null; a missing name also gives null.
        /// </summary>
        public string CEntityAliasFromDisplay(string display)
        {
            string result = null;
            try
            {
                var subManager = ((Act.Framework.CustomEntities.CustomEntityManager)actApplication.Context.EntityManager).GetSubEntityManager<Policy>(descriptor);

                var hasManager = subManager != null;
                if (!hasManager)
                {
                    return null;
                }

                Act.Framework.CustomEntities.CustomEntityFieldDescriptor[] fields = subManager.GetCustomEntityFieldDescriptors();

                var found = false;
                var index = 0;
                while (index < fields.Length)
                {
                    // found holds the result of the last comparison, so after the loop it is true
                    // only if the break was taken and index points at the match.
                    found = fields[index].Name == display;
                    if (found)
                    {
                        break;
                    }
                    index++;
                }
                if (!found)
                {
                    return null;
                }
                result = fields[index].Alias;
            }
            catch
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Works like CEntityAliasFromDisplay but takes the descriptor as an argument and has no
        /// explicit null check on the manager. A null manager makes the next call throw, and the
        /// catch turns that into a null result.
        /// </summary>
        public string ConFedTab(Act.Framework.CustomEntities.CustomEntityDescriptor descriptor, string DisplayName)
        {
            string result = null;
            try
            {
                Act.Framework.CustomEntities.CustomEntityDescriptor entityDescriptor = descriptor;

                var subManager = ((Act.Framework.CustomEntities.CustomEntityManager)actApplication.Context.EntityManager).GetSubEntityManager<Policy>(entityDescriptor);

                Act.Framework.CustomEntities.CustomEntityFieldDescriptor[] fields = subManager.GetCustomEntityFieldDescriptors();

                var found = false;
                var index = 0;
                // With an empty field array hasMore starts false, found stays false and the method
                // returns null without indexing the array.
                var hasMore = index < fields.Length;

                while (hasMore)
                {
                    found = fields[index].Name == DisplayName;
                    if (found == true)
                    {
                        break;
                    }
                    index++;
                    hasMore = index < fields.Length;
                }

                if (found == false)
                {
                    return null;
                }
                result = fields[index].Alias;
            }
            catch
            {
                result = null;
                return result;
            }
            return result;
        }

        /// <summary>
        /// Every step after the defaults runs inside one outer try. If InitializeComponent or any
        /// later step throws, the steps after it are skipped silently, so the control can end up
        /// only partly set up.
        /// </summary>
        public QBItemTab(Act.UI.ActApplication actApplication, Act.Framework.CustomEntities.CustomEntityDescriptor descriptor)
        {
            contextMenu1 = new ContextMenu();

            RealKeys = new Guid[0];
            show_CreditMemo = false;
            show_Invoices = false;
            show_Estimates = false;
            show_SalesReceipts = false;
            show_Payments = false;
            show_SalesOrders = false;
            show_Bill = false;
            show_Check = false;
            show_Credit = false;
            show_CreditCardCharge = false;
            filter_Date = "All";

            try
            {
                InitializeComponent();
                this.actApplication = actApplication;

                this.descriptor = descriptor;
                // Descriptor additions reload the grid, visibility changes reload it when shown,
                // and any descriptor removal unhooks everything through OnEntityChanged.
                this.actApplication.CustomEntityDescriptorAdded += new EventHandler(this.OnSettingsChanged);
                base.VisibleChanged += new EventHandler(this.OnFormActivated);
                this.actApplication.CustomEntityDescriptorRemoved += new EventHandler(this.OnEntityChanged);
                this.contextMenu1.MenuItems.Add("&Copy To Clipboard", new EventHandler(this.OnCopyToClipboard));

                // Only descriptors for contact records are searched. The loop reassigns the
                // constructor parameter, not the field, so the manager and both aliases use the
                // matched "QBItems" descriptor while this.descriptor keeps the value that was
                // passed in. With several matches the last one wins; with none the passed
                // descriptor is used.
                CustomEntityDescriptor[] customEntityDescriptors = ((CustomEntityManager)this.actApplication.Context.EntityManager).GetCustomEntityDescriptors(RecordType.Contact);

                for (int i = 0; i < customEntityDescriptors.Length; i++)
                {
                    if (customEntityDescriptors[i].DisplayName == "QBItems")
                        descriptor = customEntityDescriptors[i];
                }

                manager = ((CustomEntityManager)actApplication.Context.EntityManager).GetSubEntityManager<Policy>(descriptor);

                // Both aliases become null if the field is missing or the lookup fails, so code
                // that uses them must handle null.
                qb_s_InvoiceID = ConFedTab(descriptor, "InvoiceID");
                qb_s_Type = ConFedTab(descriptor, "Type");

                // Each of the five custom labels has its own try, so a missing "Custom 3" item,
                // for example, still lets "Custom 4" and "Custom 5" be applied. If the pick list
                // itself cannot be read, the outer catch skips all five.
                try
                {
                    PickList pickList0 = (PickList)this.actApplication.Context.PickListManager.PickLists["Custom Labels"];

                    try
                    {
                        this.Custom1Name = (string)pickList0.Items["Custom 1"].Value;
                        // Only a non-empty label renames a column and makes it visible; an empty
                        // string leaves that column with its designer settings.
                        if (this.Custom1Name != "")
                        {
                            this.gridView.Columns["Custom1"].Caption = this.Custom1Name;
                            this.gridView.Columns["Custom1"].Visible = true;
                        }
                    }
                    catch { };
                    try
                    {
                        this.Custom2Name = (string)pickList0.Items["Custom 2"].Value;
                        if (this.Custom2Name != "")
                        {
                            this.gridView.Columns["Custom2"].Caption = this.Custom2Name;
                            this.gridView.Columns["Custom2"].Visible = true;
                        }
                    }
                    catch { };
                    try
                    {
                        this.Custom3Name = (string)pickList0.Items["Custom 3"].Value;
                        if (this.Custom3Name != "")
                        {
                            this.gridView.Columns["Custom3"].Caption = this.Custom3Name;
                            this.gridView.Columns["Custom3"].Visible = true;
                        }
                    }
                    catch { };
                    try
                    {
                        this.Custom4Name = (string)pickList0.Items["Custom 4"].Value;
                        if (this.Custom4Name != "")
                        {
                            this.gridView.Columns["Custom4"].Caption = this.Custom4Name;
                            this.gridView.Columns["Custom4"].Visible = true;
                        }
                    }
                    catch { };

                    try
                    {
                        this.Custom5Name = (string)pickList0.Items["Custom 5"].Value;
                        if (this.Custom5Name != "")
                        {
                            this.gridView.Columns["Custom5"].Caption = this.Custom5Name;
                            this.gridView.Columns["Custom5"].Visible = true;
                        }
                    }
                    catch { };
                }
                catch { };
            }
            catch
            { };
        }

        /// <summary>
        /// Handler for new custom entity descriptors; while the control is hidden it does nothing,
        /// so a hidden tab does no reload work.
        /// </summary>
        private void OnSettingsChanged(object sender, System.EventArgs e)
        {
            if (!this.Visible)
            {
                return;
            }
            LoadGridData();
        }

        /// <summary>
        /// Runs on any descriptor removal, not only removal of this control's entity. Removing a
        /// freshly created delegate works because delegates compare equal by target and method.
        /// After this, visibility changes and new descriptors no longer refresh the grid, and
        /// CEntityAliasFromDisplay gets a null descriptor.
        /// </summary>
        private void OnEntityChanged(object sender, System.EventArgs e)
        {
            try{
                this.actApplication.CustomEntityDescriptorAdded -= new EventHandler(this.OnSettingsChanged);
                this.actApplication.CustomEntityDescriptorRemoved -= new EventHandler(this.OnEntityChanged);
                base.VisibleChanged -= new EventHandler(this.OnFormActivated);
                this.descriptor = null;
            }
            catch{}
        }

        /// <summary>
        /// Handler for VisibleChanged; it also fires when the control is hidden, so the Visible
        /// check limits reloads to the moment the control becomes visible.
        /// </summary>
        private void OnFormActivated(object sender, System.EventArgs e)
        {
            if (!this.Visible)
            {
                return;
            }
            LoadGridData();
        }
    }
}
