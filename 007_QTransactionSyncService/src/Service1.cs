/*
 * Holds the state of a Windows service built on ServiceBase: a process-wide poll timer,
 * Act.Framework contact and company field descriptors, response objects from the
 * Keystroke.InteropQBFC8 library, caches, and option flags and strings. Much of this state is
 * static, so every Service1 instance in the process shares it, while the option flags, most qb_
 * strings and the paging counters belong to each instance. The constructor fixes the start-up
 * order: licensing, then the logger, then the two readonly strings, then InitializeComponent, and
 * ConfigureTimer last. Descriptor fields come in contact and company families marked by the QB_
 * and QBC_ prefixes, and those families differ in length.
 */
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using System.Windows.Forms;
using QBImportTable.Classes;
using Keystroke.InteropQBFC8;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.CustomEntities;
using Act.Framework.PickLists;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// Being static, one timer serves the whole process, not one per instance. A
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so its handlers do not run
        /// on the thread that created the service.
        /// </summary>
        private static System.Timers.Timer pollTimer;
        /// <summary>
        /// Set once in the constructor by casting the result of GetLoggerInstance. The cast throws
        /// InvalidCastException if that result is some other type, and a null result passes
        /// through, leaving the logger null.
        /// </summary>
        private Logger logger;
        /// <summary>
        /// Windows Forms grid and column objects held as public fields of a service class. They
        /// have no initializers, so each stays null until some code assigns it.
        /// </summary>
        public DataGridView grid_QBBuild;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn23;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn21;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn22;
        public DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        public DataGridViewTextBoxColumn Type;
        public DataGridViewTextBoxColumn ParentID;
        /// <summary>
        /// An instance field that starts false. A second Service1 instance gets its own copy, so it
        /// does not see this instance's value.
        /// </summary>
        private bool isSyncing;
        /// <summary>
        /// Static, so one cached response object is shared by all instances and persists from one
        /// use to the next within the process.
        /// </summary>
        public static IResponse QBCustomerCache;
        public CustomEntityDescriptor descriptor;
        /// <summary>
        /// Starts false, so error dialogs are off unless code sets this flag.
        /// </summary>
        private bool ShowErrorDialogs = false;
        public static string QBXMLVersion;
        /// <summary>
        /// Both flags are static and start false, so their values are shared across instances and
        /// keep any change for the life of the process.
        /// </summary>
        private static bool isQBConnected;
        private static bool useAlternateLookup;
        /// <summary>
        /// Static response objects shared by all instances. They start null, so code that reads
        /// them before any assignment gets null.
        /// </summary>
        public static IResponseList BuildresponseList;
        public static IMsgSetResponse responses2;

        /// <summary>
        /// Contact-side descriptors. Each has a company-side partner with a QBC_ prefix further
        /// down, such as QB_ResaleNum with QBC_ResaleNum. QBC_TaxItem is the exception: there is no
        /// private contact-side QB_TaxItem.
        /// </summary>
        private ContactFieldDescriptor QB_ResaleNum;
        private ContactFieldDescriptor QB_JobStatus;
        private ContactFieldDescriptor QB_JobStartDate;
        private ContactFieldDescriptor QB_JobProjectedEndDate;
        private ContactFieldDescriptor QB_JobEndDate;
        private ContactFieldDescriptor QB_JobDesc;
        private ContactFieldDescriptor QB_JobType;
        private ContactFieldDescriptor QB_TaxCode;
        private ContactFieldDescriptor MatchNameField;
        private CompanyFieldDescriptor QBC_ResaleNum;
        private CompanyFieldDescriptor QBC_JobStatus;
        private CompanyFieldDescriptor QBC_JobStartDate;
        private CompanyFieldDescriptor QBC_JobProjectedEndDate;
        private CompanyFieldDescriptor QBC_JobEndDate;
        private CompanyFieldDescriptor QBC_JobDesc;
        private CompanyFieldDescriptor QBC_JobType;
        private CompanyFieldDescriptor QBC_TaxCode;
        private CompanyFieldDescriptor QBC_TaxItem;
        private CompanyFieldDescriptor QBC_MatchName;
        /// <summary>
        /// Ten contact custom descriptors, QB_Custom1 to QB_Custom10, matched one to one by
        /// QBC_Custom1 to QBC_Custom10 below.
        /// </summary>
        private ContactFieldDescriptor QB_Custom1;
        private ContactFieldDescriptor QB_Custom2;
        private ContactFieldDescriptor QB_Custom3;
        private ContactFieldDescriptor QB_Custom4;
        private ContactFieldDescriptor QB_Custom5;
        private ContactFieldDescriptor QB_Custom6;
        private ContactFieldDescriptor QB_Custom7;
        private ContactFieldDescriptor QB_Custom8;
        private ContactFieldDescriptor QB_Custom9;
        private ContactFieldDescriptor QB_Custom10;
        /// <summary>
        /// The contact family runs QB_Field1 to QB_Field34, while the company family below runs
        /// QBC_Field1 to QBC_Field36. QBC_Field35 and QBC_Field36 therefore have no contact-side
        /// partner, and index-based pairing must stop at 34.
        /// </summary>
        private ContactFieldDescriptor QB_Field1;
        private ContactFieldDescriptor QB_Field2;
        private ContactFieldDescriptor QB_Field3;
        private ContactFieldDescriptor QB_Field4;
        private ContactFieldDescriptor QB_Field5;
        private ContactFieldDescriptor QB_Field6;
        private ContactFieldDescriptor QB_Field7;
        private ContactFieldDescriptor QB_Field8;
        private ContactFieldDescriptor QB_Field9;
        private ContactFieldDescriptor QB_Field10;
        private ContactFieldDescriptor QB_Field11;
        private ContactFieldDescriptor QB_Field12;
        private ContactFieldDescriptor QB_Field13;
        private ContactFieldDescriptor QB_Field14;
        private ContactFieldDescriptor QB_Field15;
        private ContactFieldDescriptor QB_Field16;
        private ContactFieldDescriptor QB_Field17;
        private ContactFieldDescriptor QB_Field18;
        private ContactFieldDescriptor QB_Field19;
        private ContactFieldDescriptor QB_Field20;
        private ContactFieldDescriptor QB_Field21;
        private ContactFieldDescriptor QB_Field22;
        private ContactFieldDescriptor QB_Field23;
        private ContactFieldDescriptor QB_Field24;
        private ContactFieldDescriptor QB_Field25;
        private ContactFieldDescriptor QB_Field26;
        private ContactFieldDescriptor QB_Field27;
        private ContactFieldDescriptor QB_Field28;
        private ContactFieldDescriptor QB_Field29;
        private ContactFieldDescriptor QB_Field30;
        private ContactFieldDescriptor QB_Field31;
        private ContactFieldDescriptor QB_Field32;
        private ContactFieldDescriptor QB_Field33;
        private ContactFieldDescriptor QB_Field34;
        private CompanyFieldDescriptor QBC_Custom1;
        private CompanyFieldDescriptor QBC_Custom2;
        private CompanyFieldDescriptor QBC_Custom3;
        private CompanyFieldDescriptor QBC_Custom4;
        private CompanyFieldDescriptor QBC_Custom5;
        private CompanyFieldDescriptor QBC_Custom6;
        private CompanyFieldDescriptor QBC_Custom7;
        private CompanyFieldDescriptor QBC_Custom8;
        private CompanyFieldDescriptor QBC_Custom9;
        private CompanyFieldDescriptor QBC_Custom10;
        private CompanyFieldDescriptor QBC_Field1;
        private CompanyFieldDescriptor QBC_Field2;
        private CompanyFieldDescriptor QBC_Field3;
        private CompanyFieldDescriptor QBC_Field4;
        private CompanyFieldDescriptor QBC_Field5;
        private CompanyFieldDescriptor QBC_Field6;
        private CompanyFieldDescriptor QBC_Field7;
        private CompanyFieldDescriptor QBC_Field8;
        private CompanyFieldDescriptor QBC_Field9;
        private CompanyFieldDescriptor QBC_Field10;
        private CompanyFieldDescriptor QBC_Field11;
        private CompanyFieldDescriptor QBC_Field12;
        private CompanyFieldDescriptor QBC_Field13;
        private CompanyFieldDescriptor QBC_Field14;
        private CompanyFieldDescriptor QBC_Field15;
        private CompanyFieldDescriptor QBC_Field16;
        private CompanyFieldDescriptor QBC_Field17;
        private CompanyFieldDescriptor QBC_Field18;
        private CompanyFieldDescriptor QBC_Field19;
        private CompanyFieldDescriptor QBC_Field20;
        private CompanyFieldDescriptor QBC_Field21;
        private CompanyFieldDescriptor QBC_Field22;
        private CompanyFieldDescriptor QBC_Field23;
        private CompanyFieldDescriptor QBC_Field24;
        private CompanyFieldDescriptor QBC_Field25;
        private CompanyFieldDescriptor QBC_Field26;
        private CompanyFieldDescriptor QBC_Field27;
        private CompanyFieldDescriptor QBC_Field28;
        private CompanyFieldDescriptor QBC_Field29;
        private CompanyFieldDescriptor QBC_Field30;
        private CompanyFieldDescriptor QBC_Field31;
        private CompanyFieldDescriptor QBC_Field32;
        private CompanyFieldDescriptor QBC_Field33;
        private CompanyFieldDescriptor QBC_Field34;
        private CompanyFieldDescriptor QBC_Field35;
        private CompanyFieldDescriptor QBC_Field36;
        /// <summary>
        /// The extra families are uneven. The contact side has QB_Extra1 and QB_Extra2 only, while
        /// the company side runs QBC_Extra1 to QBC_Extra27, so twenty-five company extras have no
        /// contact partner.
        /// </summary>
        private ContactFieldDescriptor QB_IntType;
        private ContactFieldDescriptor QB_Extra1;
        private ContactFieldDescriptor QB_Extra2;
        private CompanyFieldDescriptor QBC_IntType;
        private CompanyFieldDescriptor QBC_Extra1;
        private CompanyFieldDescriptor QBC_Extra2;
        private CompanyFieldDescriptor QBC_Extra3;
        private CompanyFieldDescriptor QBC_Extra4;
        private CompanyFieldDescriptor QBC_Extra5;
        private CompanyFieldDescriptor QBC_Extra6;
        private CompanyFieldDescriptor QBC_Extra7;
        private CompanyFieldDescriptor QBC_Extra8;
        private CompanyFieldDescriptor QBC_Extra9;
        private CompanyFieldDescriptor QBC_Extra10;
        private CompanyFieldDescriptor QBC_Extra11;
        private CompanyFieldDescriptor QBC_Extra12;
        private CompanyFieldDescriptor QBC_Extra13;
        private CompanyFieldDescriptor QBC_Extra14;
        private CompanyFieldDescriptor QBC_Extra15;
        private CompanyFieldDescriptor QBC_Extra16;
        private CompanyFieldDescriptor QBC_Extra17;
        private CompanyFieldDescriptor QBC_Extra18;
        private CompanyFieldDescriptor QBC_Extra19;
        private CompanyFieldDescriptor QBC_Extra20;
        private CompanyFieldDescriptor QBC_Extra21;
        private CompanyFieldDescriptor QBC_Extra22;
        private CompanyFieldDescriptor QBC_Extra23;
        private CompanyFieldDescriptor QBC_Extra24;
        private CompanyFieldDescriptor QBC_Extra25;
        private CompanyFieldDescriptor QBC_Extra26;
        private CompanyFieldDescriptor QBC_Extra27;
        /// <summary>
        /// Twenty-eight contact map descriptors against a single company one, QBC_Map1, so only the
        /// first map slot has both sides.
        /// </summary>
        private ContactFieldDescriptor QB_Map1;
        private ContactFieldDescriptor QB_Map2;
        private ContactFieldDescriptor QB_Map3;
        private ContactFieldDescriptor QB_Map4;
        private ContactFieldDescriptor QB_Map5;
        private ContactFieldDescriptor QB_Map6;
        private ContactFieldDescriptor QB_Map7;
        private ContactFieldDescriptor QB_Map8;
        private ContactFieldDescriptor QB_Map9;
        private ContactFieldDescriptor QB_Map10;
        private ContactFieldDescriptor QB_Map11;
        private ContactFieldDescriptor QB_Map12;
        private ContactFieldDescriptor QB_Map13;
        private ContactFieldDescriptor QB_Map14;
        private ContactFieldDescriptor QB_Map15;
        private ContactFieldDescriptor QB_Map16;
        private ContactFieldDescriptor QB_Map17;
        private ContactFieldDescriptor QB_Map18;
        private ContactFieldDescriptor QB_Map19;
        private ContactFieldDescriptor QB_Map20;
        private ContactFieldDescriptor QB_Map21;
        private ContactFieldDescriptor QB_Map22;
        private ContactFieldDescriptor QB_Map23;
        private ContactFieldDescriptor QB_Map24;
        private ContactFieldDescriptor QB_Map25;
        private ContactFieldDescriptor QB_Map26;
        private ContactFieldDescriptor QB_Map27;
        private ContactFieldDescriptor QB_Map28;
        private CompanyFieldDescriptor QBC_Map1;
        /// <summary>
        /// Lookup descriptors are spread across this block: the contact side runs QB_Lookup1 to
        /// QB_Lookup8, declared in four groups, and the company side runs QBC_Lookup1 to
        /// QBC_Lookup5.
        /// </summary>
        private ContactFieldDescriptor QB_Lookup1;
        private ContactFieldDescriptor QB_Lookup2;
        private ContactFieldDescriptor QB_Lookup3;
        /// <summary>
        /// Descriptors for ordinary contact fields such as name, address, phone, email and note.
        /// They sit alongside the QB_ families and, like them, are null until assigned.
        /// </summary>
        private ContactFieldDescriptor FirstNameField;
        private ContactFieldDescriptor MiddleNameField;
        private ContactFieldDescriptor LastNameField;
        private ContactFieldDescriptor AddressField;
        private ContactFieldDescriptor CityField;
        private ContactFieldDescriptor StateField;
        private ContactFieldDescriptor ZipField;
        private ContactFieldDescriptor CountryField;
        private ContactFieldDescriptor PhoneField;
        private ContactFieldDescriptor AltPhoneField;
        private ContactFieldDescriptor FaxField;
        private ContactFieldDescriptor EmailField;
        private ContactFieldDescriptor AltEmailField;
        private ContactFieldDescriptor NoteField;
        private ContactFieldDescriptor QB_Lookup4;
        private ContactFieldDescriptor QB_Lookup5;
        /// <summary>
        /// Static arrays of the nested ContactCache and QBAccountCache types, shared by all
        /// instances. They are null until assigned, so their Length cannot be read before that.
        /// </summary>
        public static Service1.ContactCache[] CCache;
        public static Service1.QBAccountCache[] QBCache;
        private ContactFieldDescriptor QB_Lookup6;
        private ContactFieldDescriptor ContactIdField;
        private ContactFieldDescriptor CompanyField;
        private CompanyFieldDescriptor QBC_Lookup1;
        private CompanyFieldDescriptor QBC_Lookup2;
        private CompanyFieldDescriptor QBC_Lookup3;
        private ContactFieldDescriptor QB_Lookup7;
        private ContactFieldDescriptor QB_Lookup8;
        private CompanyFieldDescriptor QBC_Lookup4;
        private CompanyFieldDescriptor QBC_Lookup5;

        /// <summary>
        /// A public static contact set parallel to the private QB_ descriptors. Unlike the private
        /// contact set, it includes fd_TaxItem. Because it is static, an assignment made through
        /// one instance is visible to all of them.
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
        /// QBC_Type and QB_Type are public and static, unlike the other QB_ and QBC_ descriptors,
        /// which are private instance fields.
        /// </summary>
        public static CompanyFieldDescriptor QBC_Type;
        public static ContactFieldDescriptor QB_Type;
        public static CompanyFieldDescriptor fdC_TaxCode;
        public static CompanyFieldDescriptor fdC_TaxItem;

        /// <summary>
        /// qb_s_ShipDate is the only static string in this block; the other qb_ strings that follow
        /// are per instance.
        /// </summary>
        public static string qb_s_ShipDate;
        /// <summary>
        /// qb_d_Custom1 to qb_d_Custom5 cover five slots, while Custom1Name to Custom10Name cover
        /// ten, so names 6 to 10 have no matching qb_d_ string.
        /// </summary>
        public string qb_d_Custom1;
        public string qb_d_Custom2;
        public string qb_d_Custom3;
        public string qb_d_Custom4;
        public string qb_d_Custom5;
        public string Custom1Name;
        public string Custom2Name;
        public string Custom3Name;
        public string Custom4Name;
        public string Custom5Name;
        public string Custom6Name;
        public string Custom7Name;
        public string Custom8Name;
        public string Custom9Name;
        public string Custom10Name;
        public string qb_s_SalesTax;
        public string qb_s_BalanceRemaining;
        public string qb_s_DueDate;
        public string qb_s_DateModified;
        public string qb_s_Date;
        public string qb_s_Type;
        public string qb_s_Number;
        public string qb_s_Amount;
        public string qb_s_Terms;
        public string qb_s_ShipVia;
        public string qb_s_Rep;
        public string qb_s_PO;
        public string qb_s_Class;
        public string qb_s_InvoiceID;
        public string qb_d_ItemDesc;
        public string qb_d_ItemNum;
        public string qb_d_Qty;
        public string qb_d_Price;
        public string qb_d_Amount;
        public string qb_d_UM;
        public string qb_d_isActive;
        public string qb_d_Bill;
        public string qb_d_Ship;
        public string qb_Memo;
        public string qb_s_CustomerName;

        /// <summary>
        /// These sync counters and status values are static, so they carry over between passes and
        /// are shared by all instances. actDatabaseFile and statusText start as empty strings, while
        /// actUser and actPassword start as null. Code that checks them must treat these two
        /// starting states differently.
        /// </summary>
        static int SaveMode;
        /// <summary>
        /// Static int fields default to 0, so SaveMode, profilesStarted and failedProfileCount all
        /// start at 0 and keep their values between passes.
        /// </summary>
        static int profilesStarted;
        static int failedProfileCount;
        static string actDatabaseFile = "";
        static string actUser;
        static string actPassword;
        static string statusText = "";
        static bool isInitialized = false;
        /// <summary>
        /// Instance counters that start at 0 for each new Service1. Unlike the static counters
        /// above, each instance keeps its own copy.
        /// </summary>
        int currentRecordIndex = 0;
        int currentPageIndex = 0;
        int retryCount = 0;
        /// <summary>
        /// Static, so one ActFramework reference is shared by all instances. It is null until
        /// assigned.
        /// </summary>
        static ActFramework actFramework;
        /// <summary>
        /// statusLog starts as an empty string, while companyPaths starts as null. A Length check
        /// on companyPaths before it is assigned throws, whereas the same check on statusLog
        /// returns 0.
        /// </summary>
        string statusLog = "";
        string[] companyPaths;
        public static string QBCountry;

        /// <summary>
        /// Option flags for the sync. All start false except IncludeSalesTax, which starts true, so
        /// sales tax is included unless code turns it off.
        /// </summary>
        public bool Invoice = false;
        public bool CreditMemo = false;
        public bool Estimate = false;
        public bool SalesReceipt = false;
        public bool SalesOrder = false;
        public bool Payment = false;
        public bool Check = false;
        public bool Bill = false;
        public bool Credit = false;
        public bool CreditCardCharge = false;
        public bool Contact = false;
        public bool PO = false;
        public bool IncludeSalesTax = true;
        public bool SyncItems = false;
        public bool SyncWDesc = false;
        public bool CreateFromQB = false;
        public bool IncludeJobs = false;
        /// <summary>
        /// FilterType starts empty and FilterByType starts false, so no type filter applies until
        /// both are set.
        /// </summary>
        public string FilterType = "";
        public bool FilterByType = false;
        public bool MultiLevel = false;
        public bool PendingInvoice = false;
        /// <summary>
        /// year5 is static, so unlike the neighbouring flags it is one value shared by all
        /// instances.
        /// </summary>
        public static bool year5 = false;
        /// <summary>
        /// Starts as an empty string, not null, so it can be appended to or compared without a null
        /// check.
        /// </summary>
        public string CriticalErrors = "";
        public string qb_d_Cost;

        /// <summary>
        /// Each contact map slot pairs a descriptor with a _Type string, MapFD_Custom1 to
        /// MapFD_Custom10. The ten company slots, MapCFD_Custom1 to MapCFD_Custom10, have
        /// descriptors but no _Type strings.
        /// </summary>
        public static ContactFieldDescriptor MapFD_Custom1;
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
        public static CompanyFieldDescriptor MapCFD_Custom1;
        public static CompanyFieldDescriptor MapCFD_Custom2;
        public static CompanyFieldDescriptor MapCFD_Custom3;
        public static CompanyFieldDescriptor MapCFD_Custom4;
        public static CompanyFieldDescriptor MapCFD_Custom5;
        public static CompanyFieldDescriptor MapCFD_Custom6;
        public static CompanyFieldDescriptor MapCFD_Custom7;
        public static CompanyFieldDescriptor MapCFD_Custom8;
        public static CompanyFieldDescriptor MapCFD_Custom9;
        public static CompanyFieldDescriptor MapCFD_Custom10;
        /// <summary>
        /// A static DataTable shared by all instances and null until assigned.
        /// </summary>
        public static DataTable ContactTable;

        /// <summary>
        /// CreateDays starts at 7 but has no effect on its own while CreateDayFilter is false.
        /// SalesTotalIndex starts at 0 and SalesTotalSearch starts empty.
        /// </summary>
        public int CreateDays = 7;
        public bool CreateDayFilter = false;
        public bool SalesTotalBypass = false;
        public int SalesTotalIndex = 0;
        public string SalesTotalSearch = "";
        public PickList SalesModPL;
        private readonly string qbAppName;
        private readonly string qbAppId;
        /// <summary>
        /// Container for designer-created components. It starts null and is set, if at all, by
        /// InitializeComponent.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// NoInlining stops the JIT from inlining this constructor into its callers, so it stays a
        /// separate frame in stack traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Service1()
        {
            // Runs before anything else in the constructor, so the logger, the string lookups, the
            // components and the timer are all created after it has returned.
            InitializeLicensing();
            logger = (Logger)GetLoggerInstance();
            // qbAppName and qbAppId are readonly, so the constructor is the only place
            // they can be set. The cast to string throws if the lookup returns another type, and
            // lets a null through unchanged.
            qbAppName = (string)LookupString(0);
            // Like the line before it, this takes a numbered entry from LookupString, here entry
            // 14, and casts it to string.
            qbAppId = (string)LookupString(14);
            // Runs after the readonly strings are set and before the timer is configured.
            InitializeComponent();
            // Runs last, after logging, the strings and the components are all in place. If any
            // earlier step throws, the constructor stops and the timer is never configured.
            ConfigureTimer();
        }
    }
}
