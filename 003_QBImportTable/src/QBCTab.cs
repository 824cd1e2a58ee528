/*
 * Hosts an Act! tab control for QuickBooks document data. The constructor settles which custom
 * sub-entity descriptor to use, builds the manager for it and looks up the field names the grid
 * needs. Each later step depends on that descriptor: the four settings paths are built from its
 * display name, and the field lookups read the manager. The customize-columns handler saves column
 * and filter state, shows the dialog, then saves and reloads again. Any exception in the
 * constructor or that handler is caught there, and the steps after the failing one are skipped.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Act.Shared.Collections;
using Act.Shared.Diagnostics;
using Act.UI;
using Act.Framework.CustomEntities;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;


namespace QBImportTable
{
    [TraceCategory(TraceCategory.UIControl)]
    public sealed partial class QBCTab : UserControl
    {
        #region FIELD DECLARATIONS //############################################

        #region STATIC

        /// <summary>
        /// Trace switch
        /// </summary>
        public static Act.Shared.Diagnostics.TraceSwitch traceSwitch;

        #endregion // STATIC

        /// <summary>
        /// The qb id
        /// </summary>
        public CompanyFieldDescriptor QBID;

        /// <summary>
        /// The qb CID
        /// </summary>
        public ContactFieldDescriptor QBcID;

        public bool Interlocked = false;

        public Button addButton;

        // Add, Delete and Edit buttons.
        public Button deleteButton;

        public Button editButton;

        public BindingSource bindingSource1;

        public ToolStripMenuItem addNewPolicyToolStripMenuItem;

        public ToolStripMenuItem deletePolicyToolStripMenuItem;

        public ToolStripMenuItem makeRecordToolStripMenuItem;

        public Button LookupButton;
        public Button btn_SubFill;
        public Button btn_EditReplace;
        public Button btn_Copy;
        public Button btn_QuickExport;
        public Panel panel1;
        public LabelControl lbl_CurrentLookup;
        public SimpleButton btn_GotoInvoice;
        public LabelControl labelControl2;
        public LabelControl labelControl1;
        public CheckedComboBoxEdit cmb_Show;
        public ComboBoxEdit cmb_Filter;
        public GridControl policiesDataGridView;
        public GridView gridView;
        private IContainer components;

        /// <summary>
        /// Only the purchase-order flag starts set, so by default only that document type is shown
        /// until saved filter state or the user changes the flags.
        /// </summary>
        public bool show_CreditMemo = false;
        public bool show_Invoices = false;
        public bool show_Estimates = false;
        public bool show_SalesReceipts = false;
        public bool show_Payments = false;
        public bool show_SalesOrders = false;
        public bool show_Bill = false;
        public bool show_Check = false;
        public bool show_Credit = false;
        public bool show_CreditCardCharge = false;
        public bool show_PO = true;

        public string filter_Date = "";

        public ContextMenu contextMenu1 = new ContextMenu();

        /// <summary>
        /// The act application
        /// </summary>
        public ActApplication actApplication;
        /// <summary>
        /// Internal field names resolved by ConFedTab in the constructor from the display names
        /// "InvoiceID" and "Type". Each is null when no field has that display name.
        /// </summary>
        public string qb_s_InvoiceID;
        public string qb_s_Type;
        public Act.Framework.CustomEntities.CustomEntityDescriptor descriptor;

        #endregion // FIELD DECLARATIONS

        #region CONSTRUCTORS //##################################################

        /// <summary>
        /// Constructs an instance of the QBCTab class.
        /// </summary>
        public QBCTab(ActApplication actApplication, Act.Framework.CustomEntities.CustomEntityDescriptor descriptor)
        {
            // This call is required by the Windows Form Designer.
            try
            {

                // Runs first so the controls exist before handlers are attached and
                // LoadFilterState fills them.
                this.InitializeComponent();

                this.actApplication = actApplication;

                this.descriptor = descriptor;

                // Company changes and the control's visibility changes both trigger handlers, and
                // logoff triggers HandleHostClosing, so this control must outlive none of these
                // subscriptions without the application.
                this.actApplication.CurrentCompanyChanged += new EventHandler(HandleCompanyChanged);
                this.VisibleChanged += new EventHandler(HandleFilterChanged);
                this.actApplication.BeforeLogoff += new EventHandler(HandleHostClosing);

                // Define events for context menu.
                contextMenu1.MenuItems.Add("", new EventHandler(OnCustomizeColumnsClick));

                // Replaces the passed descriptor with the contact sub-entity whose display name is
                // exactly "QBDATA-C". If several match, the last one wins; if none match, the
                // argument stays in use.
                foreach (CustomEntityDescriptor desc in (CustomEntityDescriptor[])actApplication.ActFramework.CustomEntities.GetCustomSubEntities(RecordType.Contact))
                {
                    if (desc.DisplayName == "QBDATA-C")
                    {
                        // Both the field and the parameter are updated, because the manager lookup
                        // below reads the parameter.
                        this.descriptor = descriptor = desc;
                    }

                }

                // The manager must be set before the ConFedTab calls, which read field descriptors
                // from it.
                this.manager = ((CustomEntityManager)actApplication.ActFramework.CustomEntities)
                   .GetSubEntityManager<Policy>(descriptor);

                qb_s_InvoiceID = ConFedTab(descriptor, "InvoiceID");
                qb_s_Type = ConFedTab(descriptor, "Type");

                // The company lookup searches for the display name "qbeURL", the contact lookup for the
                // field a contact's link is written to. Either one is null when there is no such field.
                QBID = CompFed("qbeURL");
                QBcID = ConFed("QuickBooks Internal ID");

                // Comes last because FilterStatePath depends on the descriptor's display name,
                // which is only final after the loop above.
                LoadFilterState();
            }
            catch
            {
            }
        }



        /// <summary>
        /// Column and filter state are written to disk before the dialog opens, since the dialog
        /// receives ColumnStatePath. After it closes, the columns are stored again and the grid is
        /// reloaded so the new layout shows. Errors are caught here and stop the remaining steps.
        /// </summary>
        private void OnCustomizeColumnsClick(object e, EventArgs g)
        {
            try
            {
                StoreColumns();
                StoreFilterState();
                LoadFilterState();
                CustomizeColumns customizeColumns = new CustomizeColumns(actApplication, descriptor,
                (DevExpress.XtraGrid.Columns.GridColumnCollection)gridView.Columns, ColumnStatePath);
                // ShowDialog is modal, so saving and reloading wait until the user closes the
                // dialog.
                customizeColumns.ShowDialog();
                StoreColumns();
                LoadGridData();
            }

            catch
            {

            }
        }


        public string ConfigFile
        {
            get
            {
                // Example: with display name "QBDATA-C" this gives the application-data folder
                // joined with "QBDATA-CGridState.xml". The other three paths differ only in the
                // suffix, so each descriptor keeps its own set of files.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), descriptor.DisplayName + "GridState.xml");
            }
        }

        public string ConfigSortFile
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), descriptor.DisplayName + "GridStateSort.xml");
            }
        }

        public string ColumnStatePath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), descriptor.DisplayName + "ColumnState.xml");
            }
        }

        public string FilterStatePath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), descriptor.DisplayName + "FilterState.xml");
            }
        }

        /// <summary>
        /// Finds the first field of the manager whose display name matches exactly and
        /// case-sensitively, and returns its internal Name. Returns null when there is no match or
        /// when the lookup throws, for example when the manager is not yet set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ConFedTab(Act.Framework.CustomEntities.CustomEntityDescriptor descriptor, string DisplayName)
        {
            CustomEntityFieldDescriptor[] fields;
            try
            {

                fields = (Act.Framework.CustomEntities.CustomEntityFieldDescriptor[])
                    this.manager.GetCustomEntityFieldDescriptors();

                int i = 0; for (; i < fields.Length; i++)
                {
                    if (fields[i].DisplayName == DisplayName)
                    {
                        return (string)fields[i].Name;
                    }
                }
            }
            catch
            {

                return null;
            }
            return null;
        }



        /// <summary>
        /// Linear search of the contact field descriptors for the first exact display-name match.
        /// Returns null when there is none. There is no try block here, so failures of the
        /// framework call reach the caller.
        /// </summary>
        public ContactFieldDescriptor ConFed(string F)
        {
            ContactFieldDescriptor[] drd;


            drd = (Act.Framework.Contacts.ContactFieldDescriptor[])
                actApplication.ActFramework.Contacts.GetContactFieldDescriptors();

            int il;
            for (il = 0; il < drd.Length; il++)
            {
                if (Convert.ToString(drd[il].DisplayName) == F)
                {
                    return drd[il];
                }
            }
            return null;
        }


        /// <summary>
        /// Same search as ConFed, over company fields. Returns the first exact match or null.
        /// </summary>
        public CompanyFieldDescriptor CompFed(string F)
        {
            CompanyFieldDescriptor[] drd;


            drd = (Act.Framework.Companies.CompanyFieldDescriptor[])
                actApplication.ActFramework.Companies.GetCompanyFieldDescriptors();

            int il;
            for (il = 0; il < drd.Length; il++)
            {
                if (Convert.ToString(drd[il].DisplayName) == F)
                {
                    return drd[il];
                }
            }
            return null;
        }


        /// <summary>
        /// Like ConFedTab, but it returns the field's Alias instead of its Name and checks for a
        /// null manager first. It returns null for a missing manager, a missing display name or any
        /// exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string CEntityAliasFromDisplay(string display)
        {
            CustomEntityFieldDescriptor[] fields;
            try
            {

                if (manager != null)
                {
                    fields = (Act.Framework.CustomEntities.CustomEntityFieldDescriptor[])
                        this.manager.GetCustomEntityFieldDescriptors();
                    int i = 0;
                    for (; i < fields.Length; i++)
                    {
                        if (fields[i].DisplayName == display)
                        {
                            return fields[i].Alias;
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
            return null; // No matching field found for the display name.
        }

        #endregion // CONSTRUCTORS
    }
}
