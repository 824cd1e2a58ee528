/*
 * Declares the state that the QBCore plugin class works with: toolbar buttons and menu items, a
 * QuickBooks session manager, cached QuickBooks responses, Act contact and company field
 * descriptors, user preferences and scratch strings for transaction values. Static fields are
 * shared by every QBCore instance and keep their values for as long as the type is loaded, while
 * instance fields such as the toolbar controls, flags and RealKeys belong to one plugin object.
 * Static initializers run once, before the type is first used, and instance initializers run on
 * each construction. Fields with no initializer start as null, false or zero, so other code must
 * assign them before reading them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Framework.PickLists;
using Act.UI;
using Infragistics.Win.UltraWinExplorerBar;
using Keystroke.InteropQBFC8;
using QBImportTable.Classes;

namespace QBImportTable
{
    public partial class QBCore : IPlugin
    {
        #region Plugin Code

        #region Instance Data

        // Class that contains all of the ui elements needed to create the main import screen
        private static UltraExplorerBar explorerBar = new UltraExplorerBar();
        /// <summary>
        /// Created once during static initialization and shared by every QBCore instance; any
        /// handlers attached to it stay attached across instances.
        /// </summary>
        private static Timer RefreshTimer = new Timer();

        /// <summary>
        /// Constructed during static initialization with a fixed absolute path. If this constructor
        /// throws, the runtime raises TypeInitializationException on every later use of QBCore's
        /// static members, not just once.
        /// </summary>
        private static Logger logger = new Logger( "C:\\QuickBooksImport-Log.log");
        /// <summary>
        /// Per-instance configuration object; null until some code assigns it, so it must be
        /// checked or set before its members are read.
        /// </summary>
        private ConfigItem configItem;
        /// <summary>
        /// Public toolbar controls start null and are usable only after they are created. Declaring
        /// a menu item here does not attach it to any split button; it shows in a drop-down only
        /// after it is added to that button's DropDownItems.
        /// </summary>
        public ToolStrip toolStrip1;
        public ToolStripSplitButton btn_Convert;
        public ToolStripMenuItem tsmi_ConvertToInvoice;
        public ToolStripMenuItem tsmi_ConvertToEstimate;
        public ToolStripMenuItem tsmi_ConvertToSalesOrder;
        public ToolStripMenuItem tsmi_ConvertToSalesReceipt;
        public ToolStripMenuItem tsmi_ConvertToCreditMemo;
        public ToolStripMenuItem tsmi_ConvertToPO;
        public ToolStripButton btn_EditTransaction;
        public TabPage page;
        /// <summary>
        /// Set per instance, alongside the per-instance SessionManager, so the flag and the session
        /// it describes belong to the same plugin object. The explicit false matches the default
        /// for bool.
        /// </summary>
        private bool IsSessionOpen = false;

        /// <summary>
        /// Static, so a single host form reference is shared by all instances; null until assigned.
        /// </summary>
        private static Form HostForm = null;

        /// <summary>
        /// Null until a session manager is created; each plugin instance holds its own.
        /// </summary>
        private QBSessionManager SessionManager = null;

        /// <summary>
        /// Static string with no initializer, so it reads as null, not empty, until assigned.
        /// </summary>
        public static string QBCountry;

        /// <summary>
        /// The three callback strings are static and start null; a value written by one instance is
        /// seen by all others.
        /// </summary>
        public static string LinkCallBack;
        public static string LinkCustomerCallBack;
        public static string LinkContactCallBack;

        /// <summary>
        /// Both arrays have a fixed length of eight. RealKeys is allocated again for each new
        /// instance, while TempKeys is allocated once and shared, so index 0 to 7 is valid and
        /// index 8 throws IndexOutOfRangeException.
        /// </summary>
        public Guid[] RealKeys = new Guid[8];
        public static Guid[] TempKeys = new Guid[8];

        /// <summary>
        /// Toolbar text box; null until created, like the other public controls.
        /// </summary>
        public ToolStripTextBox tbPastDueTotal;

        #endregion
        #region External Data

        /// <summary>
        /// Second toolbar with its own set of buttons, kept apart from toolStrip1 and its
        /// conversion menu.
        /// </summary>
        public ToolStrip ts_QSalesData;
        /// <summary>
        /// The link split button has two menu items declared after it; they appear under it only
        /// once added to its drop-down.
        /// </summary>
        public ToolStripSplitButton btn_CreateLink;
        public ToolStripMenuItem tsmi_CreateLinkCustomerJob;
        public ToolStripMenuItem tsmi_CreateLinkVendor;
        /// <summary>
        /// Seven create menu items follow this split button; the convert button declared earlier
        /// has six, with no payment entry.
        /// </summary>
        public ToolStripSplitButton btn_CreateTransaction;
        public ToolStripMenuItem tsmi_CreateInvoice;
        public ToolStripMenuItem tsmi_CreateEstimate;
        public ToolStripMenuItem tsmi_CreateSalesOrder;
        public ToolStripMenuItem tsmi_CreateSalesReceipt;
        public ToolStripMenuItem tsmi_CreateCreditMemo;
        public ToolStripMenuItem tsmi_CreatePayment;
        public ToolStripMenuItem tsmi_CreatePO;
        public ToolStripButton btn_EditRecordInQB;
        public ToolStripButton btnLicenseReminder;
        public ToolStripButton btn_RefreshFromQB;

        /// <summary>
        /// Lookup, parent/job and contact-sync buttons each have two menu items declared right
        /// after them.
        /// </summary>
        public ToolStripSplitButton btn_Lookup;
        public ToolStripMenuItem tsmi_LookupItems;
        public ToolStripMenuItem tsmi_LookupTransaction;

        public ToolStripSplitButton btn_LookupParentJob;
        public ToolStripMenuItem tsmi_LookupJobs;
        public ToolStripMenuItem tsmi_LookupParents;

        public ToolStripSplitButton btn_ContactDataSync;
        public ToolStripMenuItem tsmi_ActtoQB;
        public ToolStripMenuItem tsmi_QBtoAct;

        /// <summary>
        /// Plain buttons, not split buttons, so each has a single click action and no drop-down.
        /// </summary>
        public ToolStripButton btn_Version;
        public ToolStripButton btn_Customize;
        public ToolStripButton btnUpgrade;
        #endregion
        #region Static Data
        #region General//Necessary

        /// <summary>
        /// Fully qualified as the Windows Forms timer, whose Tick runs on the UI thread through the
        /// message loop. Unlike RefreshTimer, this one starts null and must be created before use.
        /// </summary>
        private System.Windows.Forms.Timer PollTimer = null;
        /// <summary>
        /// Starts null, so the list must be created before any control is added to it.
        /// </summary>
        private List<Control> HostedControls = null;
        /// <summary>
        /// Static, so every instance and every static method sees the same application object once
        /// it is set.
        /// </summary>
        public static ActApplication _act;
        /// <summary>
        /// Per-instance flags; both start false, so a new instance counts as neither initialized
        /// nor busy until code sets them.
        /// </summary>
        private bool IsInitialized = false;
        private bool IsBusy = false;
        /// <summary>
        /// Public int that starts at zero.
        /// </summary>
        public int ExistFlag = 0;
        /// <summary>
        /// Descriptor and manager are kept as static pairs: descriptor with QSalesDataTable,
        /// _QSalesItems with QSalesItemsTable. Both members of a pair start null.
        /// </summary>
        public static CustomEntityDescriptor descriptor;
        public static CustomSubEntityManager<CustomSubEntity> QSalesDataTable;

        public static CustomEntityDescriptor _QSalesItems;
        public static CustomSubEntityManager<CustomSubEntity> QSalesItemsTable;

        #endregion

        #region True Booleans
        /// <summary>
        /// Static, unlike the chk_ flags below it, so its value is shared by all instances and
        /// persists after an instance is gone.
        /// </summary>
        public static bool QBRefreshLoaded = false;
        /// <summary>
        /// Per-instance flags that start false. A value set on one QBCore object is not seen by
        /// another.
        /// </summary>
        public bool chk_CreditMemo;
        public bool chk_Invoices;
        public bool chk_SalesReceipts;
        public bool chk_SalesOrders;
        public bool chk_Payments;
        public bool chk_Estimate;
        public bool chk_Bill;
        public bool chk_Check;
        public bool chk_Credit;
        public bool chk_CreditCardCharge;
        public bool chk_PendingAll;
        public bool chk_PO;
        /// <summary>
        /// The only static chk_ flag; setting it on behalf of one instance changes it for all.
        /// </summary>
        public static bool chk_IncludeSalesTax;
        #endregion
        #region Credentials

        /// <summary>
        /// The version string starts empty rather than null and the number starts at zero, so
        /// reading either before assignment gives those values, not an exception.
        /// </summary>
        public static string QBXMLVersion = "";
        public static double QBFCVersion = 0;

        #endregion
        #region Caches

        /// <summary>
        /// Static cached responses start null. Code that reads them must handle null until a
        /// response has been stored, and a stored response stays until replaced.
        /// </summary>
        public static IResponse QBItemCache = null;
        public static IResponse QBTermsCache = null;
        public static IResponse QBCustomerMessageCache = null;
        public static IResponse QBTaxCache = null;
        public static IResponse QBRepCache = null;
        public static IResponse QBClassCache = null;
        public static IResponse QBCustomerCache = null;

        #endregion
        #region URI
        /// <summary>
        /// Static string, null until assigned.
        /// </summary>
        public static string ContactLinkBack;
        #endregion
        #region Version

        /// <summary>
        /// Static and starting false, so once it is set true it stays true for every instance for
        /// as long as the type is loaded.
        /// </summary>
        public static bool VersionChecked = false;

        #endregion
        /// <summary>
        /// Per-instance mutable-entity descriptor, null until assigned.
        /// </summary>
        private MutableEntityFieldDescriptor ChkP;
        /// <summary>
        /// Per-instance flag that starts false, separate from IsBusy.
        /// </summary>
        private bool IsRefreshing = false;
        #region Field Descriptors
        #region Mapped FD's
        /// <summary>
        /// Static contact descriptors, all null until assigned; a missing assignment shows up as a
        /// null reference only when the field is used.
        /// </summary>
        public static ContactFieldDescriptor MapFD_CompanyName;
        public static ContactFieldDescriptor MapFD_Contact;
        public static ContactFieldDescriptor MapFD_FirstName;
        public static ContactFieldDescriptor MapFD_LastName;
        public static ContactFieldDescriptor MapFD_BillA1;
        public static ContactFieldDescriptor MapFD_BillA2;
        public static ContactFieldDescriptor MapFD_BillA3;
        public static ContactFieldDescriptor MapFD_BillA4;
        public static ContactFieldDescriptor MapFD_BillA5;
        public static ContactFieldDescriptor MapFD_BillCity;
        public static ContactFieldDescriptor MapFD_BillState;
        public static ContactFieldDescriptor MapFD_BillZip;
        public static ContactFieldDescriptor MapFD_BillCountry;
        public static ContactFieldDescriptor MapFD_Phone;
        public static ContactFieldDescriptor MapFD_Fax;
        public static ContactFieldDescriptor MapFD_AltPhone;
        public static ContactFieldDescriptor MapFD_Email;
        public static ContactFieldDescriptor MapFD_Terms;
        public static ContactFieldDescriptor MapFD_Rep;
        public static ContactFieldDescriptor MapFD_AccountNumber;
        public static ContactFieldDescriptor MapFD_CreditLimit;
        public static ContactFieldDescriptor MapFD_AltContact;
        public static ContactFieldDescriptor MapFD_Custom1;
        /// <summary>
        /// Sits among the mapped fields but has no _Type partner; its company counterpart is
        /// fdC_QBInternalID.
        /// </summary>
        public static ContactFieldDescriptor fd_QBInternalID;
        /// <summary>
        /// Each MapFD_CustomN from 1 to 10 has a parallel MapFD_CustomN_Type string. The two are
        /// separate fields, so code must keep each pair in step by hand.
        /// </summary>
        public static string MapFD_Custom1_Type;
        public static ContactFieldDescriptor MapFD_Custom2;
        public static string MapFD_Custom2_Type;
        public static ContactFieldDescriptor MapFD_Custom3;
        public static string MapFD_Custom3_Type;
        public static ContactFieldDescriptor MapFD_Custom4;
        public static string MapFD_Custom4_Type;
        public static ContactFieldDescriptor MapFD_Custom5;
        public static string MapFD_Custom5_Type;
        public static ContactFieldDescriptor MapFD_Custom6;
        public static string MapFD_Custom6_Type;
        public static ContactFieldDescriptor MapFD_Custom7;
        public static string MapFD_Custom7_Type;
        public static ContactFieldDescriptor MapFD_Custom8;
        public static string MapFD_Custom8_Type;
        public static ContactFieldDescriptor MapFD_Custom9;
        public static string MapFD_Custom9_Type;
        public static ContactFieldDescriptor MapFD_Custom10;
        public static string MapFD_Custom10_Type;
        #endregion
        #region Company Mapped FD's
        /// <summary>
        /// Company-side custom fields, numbered 1 to 10 like the contact ones, but with no _Type
        /// strings beside them.
        /// </summary>
        public static Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom1;
        public static Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom2;
        public static Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom3;
        public static Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom4;
        public static Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom5;
        public static Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom6;
        public static Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom7;
        public static Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom8;
        public static Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom9;
        public static Act.Framework.Companies.CompanyFieldDescriptor MapCFD_Custom10;
        #endregion
        #region Person Descriptors

        /// <summary>
        /// Contact descriptors whose names are mirrored one for one by the fdC_ company descriptors
        /// declared below.
        /// </summary>
        public static ContactFieldDescriptor fd_030;
        public static ContactFieldDescriptor fd_3160;
        public static ContactFieldDescriptor fd_6190;
        public static ContactFieldDescriptor fd_91;
        public static ContactFieldDescriptor fd_120;
        public static ContactFieldDescriptor fd_PDT;

        /// <summary>
        /// Contact account and rep descriptors; the company versions follow as fdC_QBAccount and
        /// fdC_Rep.
        /// </summary>
        public static ContactFieldDescriptor fd_QBAccount;
        public static ContactFieldDescriptor fd_Rep;

        /// <summary>
        /// Company-side counterparts of fd_QBAccount and fd_Rep.
        /// </summary>
        public static CompanyFieldDescriptor fdC_QBAccount;
        public static CompanyFieldDescriptor fdC_Rep;

        /// <summary>
        /// Same name suffixes as the fd_ contact fields above, typed as company descriptors.
        /// </summary>
        public static CompanyFieldDescriptor fdC_030;
        public static CompanyFieldDescriptor fdC_3160;
        public static CompanyFieldDescriptor fdC_6190;
        public static CompanyFieldDescriptor fdC_91;
        public static CompanyFieldDescriptor fdC_120;
        public static CompanyFieldDescriptor fdC_PDT;
        public static CompanyFieldDescriptor fdC_CreditLimit;
        public static CompanyFieldDescriptor fdC_Terms;

        /// <summary>
        /// Contact credit limit and terms descriptors, mirrored by fdC_CreditLimit and fdC_Terms.
        /// </summary>
        public static ContactFieldDescriptor fd_CreditLimit;
        public static ContactFieldDescriptor fd_Terms;

        /// <summary>
        /// Contact total and last order date descriptors; the company versions are cfSTTotal and
        /// cdLastOrderDate.
        /// </summary>
        public static ContactFieldDescriptor fSTTotal;
        public static ContactFieldDescriptor dLastOrderDate;

        /// <summary>
        /// The QB_ contact descriptors are matched field for field by the QBC_ company descriptors.
        /// </summary>
        public static ContactFieldDescriptor QB_CustomerName;
        public static ContactFieldDescriptor QB_RecordType;
        public static ContactFieldDescriptor QB_ParentQBID;
        public static ContactFieldDescriptor QB_LastPaymentDate;
        public static ContactFieldDescriptor QB_LastPaymentAmount;

        public static CompanyFieldDescriptor QBC_CustomerName;
        public static CompanyFieldDescriptor QBC_RecordType;
        public static CompanyFieldDescriptor QBC_ParentQBID;
        public static CompanyFieldDescriptor QBC_LastPaymentDate;
        public static CompanyFieldDescriptor QBC_LastPaymentAmount;

        /// <summary>
        /// Contact-only descriptor; no company descriptor with a matching name is declared.
        /// </summary>
        public static ContactFieldDescriptor QB_DefaultShipTo;

        /// <summary>
        /// Each fSTprev series (prev, prev2, prev3, prev4) has fourteen descriptors: twelve
        /// numbered 01 to 12, then YTD and Total.
        /// </summary>
        public static ContactFieldDescriptor fSTprev3_01;
        public static ContactFieldDescriptor fSTprev3_02;
        public static ContactFieldDescriptor fSTprev3_03;
        public static ContactFieldDescriptor fSTprev3_04;
        public static ContactFieldDescriptor fSTprev3_05;
        public static ContactFieldDescriptor fSTprev3_06;
        public static ContactFieldDescriptor fSTprev3_07;
        public static ContactFieldDescriptor fSTprev3_08;
        public static ContactFieldDescriptor fSTprev3_09;
        public static ContactFieldDescriptor fSTprev3_10;
        public static ContactFieldDescriptor fSTprev3_11;
        public static ContactFieldDescriptor fSTprev3_12;
        public static ContactFieldDescriptor fSTprev3_YTD;
        public static ContactFieldDescriptor fSTprev3_Total;

        public static ContactFieldDescriptor fSTprev4_01;
        public static ContactFieldDescriptor fSTprev4_02;
        public static ContactFieldDescriptor fSTprev4_03;
        public static ContactFieldDescriptor fSTprev4_04;
        public static ContactFieldDescriptor fSTprev4_05;
        public static ContactFieldDescriptor fSTprev4_06;
        public static ContactFieldDescriptor fSTprev4_07;
        public static ContactFieldDescriptor fSTprev4_08;
        public static ContactFieldDescriptor fSTprev4_09;
        public static ContactFieldDescriptor fSTprev4_10;
        public static ContactFieldDescriptor fSTprev4_11;
        public static ContactFieldDescriptor fSTprev4_12;
        public static ContactFieldDescriptor fSTprev4_YTD;
        public static ContactFieldDescriptor fSTprev4_Total;

        public static ContactFieldDescriptor fSTprev2_01;
        public static ContactFieldDescriptor fSTprev2_02;
        public static ContactFieldDescriptor fSTprev2_03;
        public static ContactFieldDescriptor fSTprev2_04;
        public static ContactFieldDescriptor fSTprev2_05;
        public static ContactFieldDescriptor fSTprev2_06;
        public static ContactFieldDescriptor fSTprev2_07;
        public static ContactFieldDescriptor fSTprev2_08;
        public static ContactFieldDescriptor fSTprev2_09;
        public static ContactFieldDescriptor fSTprev2_10;
        public static ContactFieldDescriptor fSTprev2_11;
        public static ContactFieldDescriptor fSTprev2_12;
        public static ContactFieldDescriptor fSTprev2_YTD;
        public static ContactFieldDescriptor fSTprev2_Total;

        public static ContactFieldDescriptor fSTprev_01;
        public static ContactFieldDescriptor fSTprev_02;
        public static ContactFieldDescriptor fSTprev_03;
        public static ContactFieldDescriptor fSTprev_04;
        public static ContactFieldDescriptor fSTprev_05;
        public static ContactFieldDescriptor fSTprev_06;
        public static ContactFieldDescriptor fSTprev_07;
        public static ContactFieldDescriptor fSTprev_08;
        public static ContactFieldDescriptor fSTprev_09;
        public static ContactFieldDescriptor fSTprev_10;
        public static ContactFieldDescriptor fSTprev_11;
        public static ContactFieldDescriptor fSTprev_12;
        public static ContactFieldDescriptor fSTprev_YTD;
        public static ContactFieldDescriptor fSTprev_Total;

        /// <summary>
        /// The fSTcur series has thirteen descriptors, 01 to 12 plus YTD, with no Total, unlike the
        /// fSTprev series.
        /// </summary>
        public static ContactFieldDescriptor fSTcur_01;
        public static ContactFieldDescriptor fSTcur_02;
        public static ContactFieldDescriptor fSTcur_03;
        public static ContactFieldDescriptor fSTcur_04;
        public static ContactFieldDescriptor fSTcur_05;
        public static ContactFieldDescriptor fSTcur_06;
        public static ContactFieldDescriptor fSTcur_07;
        public static ContactFieldDescriptor fSTcur_08;
        public static ContactFieldDescriptor fSTcur_09;
        public static ContactFieldDescriptor fSTcur_10;
        public static ContactFieldDescriptor fSTcur_11;
        public static ContactFieldDescriptor fSTcur_12;
        public static ContactFieldDescriptor fSTcur_YTD;
        #endregion
        #region Company Descriptors
        /// <summary>
        /// Company counterparts of fSTTotal and dLastOrderDate; note the different prefix on the
        /// date field.
        /// </summary>
        public static CompanyFieldDescriptor cfSTTotal;
        public static CompanyFieldDescriptor cdLastOrderDate;

        /// <summary>
        /// Company series follow the contact layout: each cfSTprev series has fourteen fields, 01
        /// to 12 plus YTD and Total.
        /// </summary>
        public static CompanyFieldDescriptor cfSTprev3_01;
        public static CompanyFieldDescriptor cfSTprev3_02;
        public static CompanyFieldDescriptor cfSTprev3_03;
        public static CompanyFieldDescriptor cfSTprev3_04;
        public static CompanyFieldDescriptor cfSTprev3_05;
        public static CompanyFieldDescriptor cfSTprev3_06;
        public static CompanyFieldDescriptor cfSTprev3_07;
        public static CompanyFieldDescriptor cfSTprev3_08;
        public static CompanyFieldDescriptor cfSTprev3_09;
        public static CompanyFieldDescriptor cfSTprev3_10;
        public static CompanyFieldDescriptor cfSTprev3_11;
        public static CompanyFieldDescriptor cfSTprev3_12;
        public static CompanyFieldDescriptor cfSTprev3_YTD;
        public static CompanyFieldDescriptor cfSTprev3_Total;

        public static CompanyFieldDescriptor cfSTprev4_01;
        public static CompanyFieldDescriptor cfSTprev4_02;
        public static CompanyFieldDescriptor cfSTprev4_03;
        public static CompanyFieldDescriptor cfSTprev4_04;
        public static CompanyFieldDescriptor cfSTprev4_05;
        public static CompanyFieldDescriptor cfSTprev4_06;
        public static CompanyFieldDescriptor cfSTprev4_07;
        public static CompanyFieldDescriptor cfSTprev4_08;
        public static CompanyFieldDescriptor cfSTprev4_09;
        public static CompanyFieldDescriptor cfSTprev4_10;
        public static CompanyFieldDescriptor cfSTprev4_11;
        public static CompanyFieldDescriptor cfSTprev4_12;
        public static CompanyFieldDescriptor cfSTprev4_YTD;
        public static CompanyFieldDescriptor cfSTprev4_Total;

        public static CompanyFieldDescriptor cfSTprev2_01;
        public static CompanyFieldDescriptor cfSTprev2_02;
        public static CompanyFieldDescriptor cfSTprev2_03;
        public static CompanyFieldDescriptor cfSTprev2_04;
        public static CompanyFieldDescriptor cfSTprev2_05;
        public static CompanyFieldDescriptor cfSTprev2_06;
        public static CompanyFieldDescriptor cfSTprev2_07;
        public static CompanyFieldDescriptor cfSTprev2_08;
        public static CompanyFieldDescriptor cfSTprev2_09;
        public static CompanyFieldDescriptor cfSTprev2_10;
        public static CompanyFieldDescriptor cfSTprev2_11;
        public static CompanyFieldDescriptor cfSTprev2_12;
        public static CompanyFieldDescriptor cfSTprev2_YTD;
        public static CompanyFieldDescriptor cfSTprev2_Total;


        public static CompanyFieldDescriptor cfSTprev_01;
        public static CompanyFieldDescriptor cfSTprev_02;
        public static CompanyFieldDescriptor cfSTprev_03;
        public static CompanyFieldDescriptor cfSTprev_04;
        public static CompanyFieldDescriptor cfSTprev_05;
        public static CompanyFieldDescriptor cfSTprev_06;
        public static CompanyFieldDescriptor cfSTprev_07;
        public static CompanyFieldDescriptor cfSTprev_08;
        public static CompanyFieldDescriptor cfSTprev_09;
        public static CompanyFieldDescriptor cfSTprev_10;
        public static CompanyFieldDescriptor cfSTprev_11;
        public static CompanyFieldDescriptor cfSTprev_12;
        public static CompanyFieldDescriptor cfSTprev_YTD;
        public static CompanyFieldDescriptor cfSTprev_Total;

        /// <summary>
        /// As on the contact side, cfSTcur has 01 to 12 and YTD but no Total.
        /// </summary>
        public static CompanyFieldDescriptor cfSTcur_01;
        public static CompanyFieldDescriptor cfSTcur_02;
        public static CompanyFieldDescriptor cfSTcur_03;
        public static CompanyFieldDescriptor cfSTcur_04;
        public static CompanyFieldDescriptor cfSTcur_05;
        public static CompanyFieldDescriptor cfSTcur_06;
        public static CompanyFieldDescriptor cfSTcur_07;
        public static CompanyFieldDescriptor cfSTcur_08;
        public static CompanyFieldDescriptor cfSTcur_09;
        public static CompanyFieldDescriptor cfSTcur_10;
        public static CompanyFieldDescriptor cfSTcur_11;
        public static CompanyFieldDescriptor cfSTcur_12;
        public static CompanyFieldDescriptor cfSTcur_YTD;


        /// <summary>
        /// Company total sales, first invoice date and average sale descriptors, mirrored by the
        /// fd_ contact fields just below.
        /// </summary>
        public static CompanyFieldDescriptor fdC_TotalSales;
        public static CompanyFieldDescriptor fdC_FirstInvoiceDate;
        public static CompanyFieldDescriptor fdC_AvgSaleAmt;

        public static ContactFieldDescriptor fd_TotalSales;
        public static ContactFieldDescriptor fd_FirstInvoiceDate;
        public static ContactFieldDescriptor fd_AvgSaleAmt;

        /// <summary>
        /// Company counterpart of fd_QBInternalID.
        /// </summary>
        public static CompanyFieldDescriptor fdC_QBInternalID;

        /// <summary>
        /// Contact price level and total balance, mirrored by the fdC_ fields that follow.
        /// </summary>
        public static ContactFieldDescriptor fd_PriceLevel;
        public static ContactFieldDescriptor fd_TotalBalance;

        public static CompanyFieldDescriptor fdC_PriceLevel;
        public static CompanyFieldDescriptor fdC_TotalBalance;

        /// <summary>
        /// Declared as a string, not a descriptor, so it holds a value or name instead of a field
        /// reference.
        /// </summary>
        public static string fdO_QBID;

        /// <summary>
        /// Contact resale number, job and tax descriptors are each mirrored by an fdC_ company
        /// field of the same suffix.
        /// </summary>
        public static ContactFieldDescriptor fd_ResaleNum;

        public static ContactFieldDescriptor fd_JobStatus;
        public static ContactFieldDescriptor fd_JobStartDate;
        public static ContactFieldDescriptor fd_JobProjectedEndDate;
        public static ContactFieldDescriptor fd_JobEndDate;
        public static ContactFieldDescriptor fd_JobDesc;
        public static ContactFieldDescriptor fd_JobType;

        public static ContactFieldDescriptor fd_TaxCode;
        public static ContactFieldDescriptor fd_TaxItem;

        public static CompanyFieldDescriptor fdC_ResaleNum;

        public static CompanyFieldDescriptor fdC_JobStatus;
        public static CompanyFieldDescriptor fdC_JobStartDate;
        public static CompanyFieldDescriptor fdC_JobProjectedEndDate;
        public static CompanyFieldDescriptor fdC_JobEndDate;
        public static CompanyFieldDescriptor fdC_JobDesc;
        public static CompanyFieldDescriptor fdC_JobType;

        /// <summary>
        /// Company and contact type descriptors; here the company field is declared before the
        /// contact field.
        /// </summary>
        public static CompanyFieldDescriptor QBC_Type;
        public static ContactFieldDescriptor QB_Type;

        public static CompanyFieldDescriptor fdC_TaxCode;
        public static CompanyFieldDescriptor fdC_TaxItem;

        #endregion
        #endregion
		#region Storage

        /// <summary>
        /// Starts as an empty string, while most qb_s_ fields below start as a single space. For
        /// example, string.IsNullOrEmpty returns true for this value but false for " ", and a
        /// Length check gives 0 here and 1 for the others.
        /// </summary>
        public static string qb_s_ShipDate = "";
        /// <summary>
        /// Instance fields, unlike the static qb_ fields around them, so each plugin object holds
        /// its own year5 flag and QBID; QBID starts empty.
        /// </summary>
        public bool year5 = false;
        public string QBID = "";

        /// <summary>
        /// Static scratch strings initialized to one space, so they are never null at start.
        /// string.IsNullOrWhiteSpace treats " " as blank but string.IsNullOrEmpty does not.
        /// </summary>
        public static string qb_s_SalesTax = " ";
        public static string qb_s_BalanceRemaining = " ";
        public static string qb_s_DueDate = " ";
        public static string qb_s_DateModified = " ";

        /// <summary>
        /// All static, so a value written while handling one transaction stays until overwritten
        /// and is visible to every instance.
        /// </summary>
        public static string qb_s_Date = " ";

        public static string qb_s_Type = " ";

        public static string qb_s_Number = " ";

        public static string qb_s_Amount = " ";

        public static string qb_s_Terms = " ";

        public static string qb_s_ShipVia = " ";

        public static string qb_s_Rep = " ";

        public static string qb_s_PO = " ";

        public static string qb_s_Class = " ";

        public static string qb_s_InvoiceID = " ";

        /// <summary>
        /// The qb_d_ fields also start as a single space and are shared in the same way as the
        /// qb_s_ fields.
        /// </summary>
        public static string qb_d_ItemDesc = " ";

        public static string qb_d_ItemNum = " ";

        public static string qb_d_Qty = " ";

        public static string qb_d_Price = " ";

        public static string qb_d_Amount = " ";

        /// <summary>
        /// Starts as one space, like the qb_ fields, even though its name lacks their prefix.
        /// </summary>
        public static string UnitOfMeasureField = " ";

        public static string qb_d_isActive = " ";

        /// <summary>
        /// Customer name and the five qb_d_ custom strings start as " ", as do the bill and ship
        /// strings.
        /// </summary>
        public static string qb_s_CustomerName = " ";
        public static string qb_d_Custom1 = " ";
        public static string qb_d_Custom2 = " ";
        public static string qb_d_Custom3 = " ";
        public static string qb_d_Custom4 = " ";
        public static string qb_d_Custom5 = " ";
        public static string qb_d_Bill = " ";
        public static string qb_d_Ship = " ";

        /// <summary>
        /// The only field in this group with no initializer, so it starts null, not " ". Calling a
        /// member on it before assignment throws NullReferenceException.
        /// </summary>
        public static string qb_Memo;

        /// <summary>
        /// Ten static name strings, each starting as one space.
        /// </summary>
        public static string Custom1Name = " ";
        public static string Custom2Name = " ";
        public static string Custom3Name = " ";
        public static string Custom4Name = " ";
        public static string Custom5Name = " ";
        public static string Custom6Name = " ";
        public static string Custom7Name = " ";
        public static string Custom8Name = " ";
        public static string Custom9Name = " ";
        public static string Custom10Name = " ";

        /// <summary>
        /// The FCustom strings, 1 to 10, parallel the CustomName strings above and also start as
        /// one space.
        /// </summary>
        public static string FCustom1 = " ";
        public static string FCustom2 = " ";
        public static string FCustom3 = " ";
        public static string FCustom4 = " ";
        public static string FCustom5 = " ";
        public static string FCustom6 = " ";
        public static string FCustom7 = " ";
        public static string FCustom8 = " ";
        public static string FCustom9 = " ";
        public static string FCustom10 = " ";

        // Preferences
        public static bool pref_CompanyLink;
        /// <summary>
        /// The only int among the preferences, starting at 0; the others are bools starting false.
        /// </summary>
        public static int pref_CustomerName;
        public static bool pref_VendorRollup;
        public static bool pref_IncludePending;
        public static bool pref_CDSContactEmail;
        public static bool pref_QBACT;

        /// <summary>
        /// Static flag and text for the refresh range; the text starts null, not empty.
        /// </summary>
        public static bool chk_RefreshRange;
        public static string txt_RefreshRange;

        /// <summary>
        /// Static preference, false until set.
        /// </summary>
        public static bool pref_MultiLevelJobs;

        // Preferences End
        #endregion
        #region Totals

        public static bool SalesTotalBypass;

        /// <summary>
        /// Static index starting at 0 and search string starting null.
        /// </summary>
        public static int SalesTotalIndex;
        public static string SalesTotalSearch;

        #endregion
        #region Pick Lists

        /// <summary>
        /// Static pick list reference, null until assigned.
        /// </summary>
        public static PickList SalesModPL;
        #endregion
        #region BL

        /// <summary>
        /// Per-instance permission object, null until assigned.
        /// </summary>
        private PermissionItem Permission;

        #endregion
		#endregion

        #endregion
	}
}
