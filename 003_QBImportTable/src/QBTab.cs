/*
 * A WinForms user control, hosted as a tab for a custom entity, that keeps the per-tab view state
 * and resolves contact and custom-entity fields by display name. That state covers which
 * transaction kinds to show, the date filter, the template and subject line, and the chosen email
 * field. Both constructors set the same defaults, build the designer controls, and then pass an
 * ActApplication and descriptor to Initialize. The per-descriptor XML file paths in the roaming
 * application data folder come from the descriptor field, and each path property returns null
 * while reading descriptor.ID throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Shared.Diagnostics;
using Act.UI;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

using Microsoft.Win32;

using Keystroke.InteropQBFC8;

using QBImportTable.Classes;
using System.Collections.Generic;
using Act.Shared.Diagnostics;
using System.IO;

namespace QBImportTable
{
    [TraceCategory(TraceCategory.UI)]
    public sealed partial class QBTab : UserControl
    {

        #region --- Constructor(s) ---
        /// <summary>
        /// Sets every show_ flag to true and the date filter to "ThisMonth" before
        /// InitializeComponent runs. The application instance comes from GetActApplicationInstance
        /// rather than the caller, and no permission item is stored, so permissionItem stays null
        /// when this constructor is used.
        /// </summary>
        public QBTab(TabType tabType, CustomEntityDescriptor customEntity)
        {
            show_CreditMemo = true;
            show_Invoices = true;
            show_Estimates = true;
            show_SalesReceipts = true;
            show_Payments = true;
            show_SalesOrders = true;
            show_Bill = true;
            show_Check = true;
            show_Credit = true;
            show_CreditCardCharge = true;
            show_PO = true;
            filter_Date = "ThisMonth";
            SubjectLine = "";
            Template = "";
            PriLoad = false;
            Interlocked = false;
            entityFields = null;
            contextMenu1 = new ContextMenu();
            configChanged = false;
            InitializeComponent();
            TabType = tabType;
            Initialize(GetActApplicationInstance(), customEntity);

        }
        /// <summary>
        /// Uses the same defaults as the other constructor, but the caller supplies the application
        /// and the permission item. configChanged is cleared again after Initialize, so any value
        /// Initialize sets on it is discarded.
        /// </summary>
        public QBTab(ActApplication actApplication, CustomEntityDescriptor descriptor, TabType tabType, PermissionItem permissions)
        {
            show_CreditMemo = true;
            show_Invoices = true;
            show_Estimates = true;
            show_SalesReceipts = true;
            show_Payments = true;
            show_SalesOrders = true;
            show_Bill = true;
            show_Check = true;
            show_Credit = true;
            show_CreditCardCharge = true;
            show_PO = true;
            filter_Date = "ThisMonth";
            SubjectLine = "";
            Template = "";
            PriLoad = false;
            Interlocked = false;
            entityFields = null;
            contextMenu1 = new ContextMenu();
            configChanged = false;
            InitializeComponent();
            permissionItem = permissions;
            this.TabType = tabType;
            Initialize(actApplication, descriptor);
            configChanged = false;
        }

        #endregion

        #region public properties
        /// <summary>
        /// Hidden from debugger views. The TabType property only reads and writes this field and
        /// has no other side effect.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TabType currentTabType;
        public TabType TabType
        {
            get => currentTabType;
            set => currentTabType = value;
        }
        /// <summary>
        /// Static, so one value is shared by every QBTab instance. It starts as null.
        /// </summary>
        public static string QBCountry = null;
        #endregion

        #region private fields
        private readonly PermissionItem permissionItem;
        public bool PriLoad = false;
        public bool Interlocked = false;
        /// <summary>
        /// These false and null initializers are overwritten by both constructors, which set every
        /// show_ flag to true and filter_Date to "ThisMonth".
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
        public bool show_PO = false;
        public string filter_Date = null;
        #endregion

        public ContextMenu contextMenu1 = null;
        public ActApplication _actApp = null;

        #region bordereau properties
        public string qb_s_InvoiceID = null;
        public string qb_s_DuteDate = null;
        public string qb_s_Type = null;
        public string qb_d_ItemDesc = null;
        public string qb_d_ItemNum = null;
        public string qb_d_Qty = null;
        public string qb_d_Price = null;
        public string qb_s_Number = null;
        public string SubjectLine = null;
        public string Template = null;
        public ContactFieldDescriptor MapFD_Email = null;
        public string qb_s_ShipDate = null;
        #endregion

        #region --- Private Methods ---
        /// <summary>
        /// Scans all contact field descriptors in order and returns the first whose DisplayName
        /// equals F exactly, using a case-sensitive string comparison. A null result covers both
        /// "no match" and any exception, such as _actApp being null or the result not being a
        /// ContactFieldDescriptor array.
        /// </summary>
        public ContactFieldDescriptor FindContactField(string F)
        {
            try
            {
                ContactFieldDescriptor[] fd_s = (ContactFieldDescriptor[])_actApp.ActFramework.Contacts.GetContactFieldDescriptors();
                for (int a = 0; a < fd_s.Length; a++)
                {
                    if (fd_s[a].DisplayName == F)
                    {
                        return fd_s[a];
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
        /// Starts null, and both constructors set it to null again.
        /// </summary>
        private List<MutableEntityFieldDescriptor> entityFields = null;
        /// <summary>
        /// Gets the Policy sub-entity manager for the descriptor parameter, which shadows the
        /// descriptor field. It returns the internal Name of the first custom field whose
        /// DisplayName matches exactly. For example, a field shown as "Due Date" yields its stored
        /// field name. It returns null when nothing matches or when any step throws.
        /// </summary>
        public string ConFedTab(CustomEntityDescriptor descriptor, string DisplayName)
        {
            try
            {
                CustomSubEntityManager<Policy> policymanager = ((CustomEntityManager)_actApp.ActFramework.CustomEntities).GetSubEntityManager<Policy>(descriptor);
                CustomEntityFieldDescriptor[] fd_s = (CustomEntityFieldDescriptor[])policymanager.GetCustomEntityFieldDescriptors();
                for (int a = 0; a < fd_s.Length; a++)
                {
                    if (fd_s[a].DisplayName == DisplayName)
                    {
                        return fd_s[a].Name;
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
        /// Read by the four path properties below. While it is null, descriptor.ID throws and those
        /// properties return null instead of a path.
        /// </summary>
        public CustomEntityDescriptor descriptor = null;
        /// <summary>
        /// Builds the path as the ApplicationData folder plus "QBConnexr-" plus the descriptor ID
        /// plus ".xml". For example, an ID of 7 gives "QBConnexr-7.xml" in that folder, so each
        /// descriptor gets its own file.
        /// </summary>
        public string ConfigFile
        {
            get
            {
                try
                {
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QBConnexr-" + descriptor.ID + ".xml");
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Uses the same pattern with the prefix "Sort-", and returns null on the same failure.
        /// </summary>
        public string ConfigSortFile
        {
            get
            {
                try
                {
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Sort-" + descriptor.ID + ".xml");
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Uses the same per-descriptor pattern with the prefix "ColumnState-".
        /// </summary>
        public string ColumnStatePath
        {
            get
            {
                try
                {
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ColumnState-" + descriptor.ID + ".xml");
                }
                catch
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Uses the same per-descriptor pattern with the prefix "FilterState-".
        /// </summary>
        public string FilterStatePath
        {
            get
            {
                try
                {
                    return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FilterState-" + descriptor.ID + ".xml");
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Static and shared by all instances. It is null until something assigns it.
        /// </summary>
        public static Act.Shared.Diagnostics.TraceSwitch traceSwitch = null;
        /// <summary>
        /// Cleared in both constructors. The second constructor clears it once more after
        /// Initialize.
        /// </summary>
        private bool configChanged = false;
        /// <summary>
        /// Reads the value named "Contribution Margin %" under HKLM\SOFTWARE\Intuit\QuickBooks and
        /// returns it as a string. Nothing is caught here, so a missing key or value raises a
        /// NullReferenceException in the caller.
        /// </summary>
        private string ReadRegistryValue()
        {
            RegistryKey key = Registry.LocalMachine;
            string keyDest = @"SOFTWARE\Intuit\QuickBooks";
            string a = "Contribution Margin %";
            // OpenSubKey with only a name opens the key read-only and returns null when the key
            // does not exist.
            key = key.OpenSubKey(keyDest);
            // GetValue returns null for an absent value name, and ToString on that null is what
            // throws.
            string newStr = key.GetValue(a).ToString();
            return newStr;
        }
        /// <summary>
        /// Has a fixed file name with no descriptor ID, so every tab and descriptor shares one
        /// email settings file. It has no try block because it never touches descriptor.
        /// </summary>
        public string EmailSettingsPath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Emailer Settings.xml");

            }
        }
        #endregion

        #region designer fields
        /// <summary>
        /// These controls are created by InitializeComponent, so they are null until a constructor
        /// has called it.
        /// </summary>
        public Button addButton;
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
        public SimpleButton btn_Convert;
        public SimpleButton btn_Test;
        /// <summary>
        /// Holds the designer-created components.
        /// </summary>
        private IContainer components;
        public SimpleButton btnRefresh;
        private PopupMenu gridPopupMenu;
        private BarButtonItem toolbarButton;
        /// <summary>
        /// Owns the popup menu, bar items and the four dock controls declared around it.
        /// </summary>
        private BarManager barManager;
        private BarDockControl topDockControl;
        private BarDockControl bottomDockControl;
        private BarDockControl leftDockControl;
        private BarDockControl rightDockControl;
        private BarButtonItem secondaryToolbarButton;
        #endregion

    }

}
