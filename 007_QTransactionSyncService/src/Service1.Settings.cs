/*
 * Loads one sync profile's options from the registry into fields, builds QBXML message-set
 * requests, finds Act custom, contact and company fields by display name, and sets up the
 * service's components. A static constructor runs the licensing prewarm and sets field defaults
 * before any member is used, and the Act lookups all go through the single actFramework it
 * creates. Most members after it are thin wrappers that take object arguments, cast them to the
 * real timer, registry, logger, exception, string or QBFC type and make one call, so an argument
 * of the wrong type throws InvalidCastException.
 */
using System;
using System.Data;
using System.ServiceProcess;
using Keystroke.InteropQBFC8;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Microsoft.Win32;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// Creates a new instance of MsgSetRequest based on the given
        /// session manager object and QBXML version.
        /// <param name="SM">An instance of QBSessionManager</param>
        /// <param name="Version">A QBXML version supported by the request list</param>
        /// <returns>An instance of IMsgSetRequest</returns>
        /// </summary>
        public static IMsgSetRequest NewQBMsgSetRequest(QBSessionManager SM, short Version)
        {
            IMsgSetRequest Request = null;

            // When QBCountry equals the looked-up string, that same string becomes the country
            // passed to CreateMsgSetRequest along with the caller's Version. Otherwise a second
            // looked-up string is the country and the version is fixed at 8, so Version has no
            // effect in that branch. Both branches set the shared QBXMLVersion to the same
            // looked-up value.
            if (QBCountry == (string)LookupString(26098))
            {
                QBXMLVersion = (string)LookupString(26106);
                Request = SM.CreateMsgSetRequest((string)LookupString(26098), Version, 0);
            }
            else
            {
                QBXMLVersion = (string)LookupString(26106);
                Request = SM.CreateMsgSetRequest((string)LookupString(26116), 8, 0);
            }

            return Request;
        }

        /// <summary>
        /// Gets the sub-entity manager for ced from the framework's custom entities and scans its
        /// field descriptors in order. It returns the internal member name of the first descriptor
        /// whose display name equals qbCustomFieldName, using the ordinal, case-sensitive
        /// comparison of AreStringsEqual. It returns null when nothing matches or the array is
        /// empty.
        /// </summary>
        private string FindCustomFieldName(CustomEntityDescriptor ced, string qbCustomFieldName)
        {
            CustomSubEntityManager<CustomSubEntity> cse;
            CustomEntityFieldDescriptor[] fds;

            cse = ((CustomEntityManager)GetCustomEntities(actFramework)).GetSubEntityManager<CustomSubEntity>(ced);
            fds = (CustomEntityFieldDescriptor[])GetCustomSubEntityFieldDescriptors(cse);

            for (int i = 0; i < fds.Length; i++)
            {
                if (AreStringsEqual(GetMemberDisplayName(fds[i]), qbCustomFieldName))
                {
                    return (string)GetMemberName(fds[i]);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first contact field descriptor whose display name exactly equals
        /// qbCustomFieldName, or null when none does. The flag ends the loop at the first match, so
        /// a later field with the same display name is never returned.
        /// </summary>
        private ContactFieldDescriptor FindContactField(string qbCustomFieldName)
        {
            ContactFieldDescriptor[] fds;
            ContactFieldDescriptor fd = null;
            bool fieldFound = false;

            fds = (ContactFieldDescriptor[])GetContactFieldDescriptors2(GetActContacts(actFramework));

            for (int i = 0; i < fds.Length; i++)
            {
                if (AreStringsEqual(GetMemberDisplayName(fds[i]), qbCustomFieldName))
                {
                    fieldFound = true;
                    fd = fds[i];
                }

                if (fieldFound)
                {
                    break;
                }
            }

            return fd;
        }

        /// <summary>
        /// Works like FindContactField, but over the company field descriptors: it returns the
        /// first exact display-name match, or null.
        /// </summary>
        private CompanyFieldDescriptor FindCompanyField(string qbCustomFieldName)
        {
            CompanyFieldDescriptor[] fds;
            CompanyFieldDescriptor fd = null;
            bool fieldFound = false;

            fds = (CompanyFieldDescriptor[])GetCompanyFieldDescriptors2(GetCompanies(actFramework));

            for (int i = 0; i < fds.Length; i++)
            {
                if (AreStringsEqual(GetMemberDisplayName(fds[i]), qbCustomFieldName))
                {
                    fieldFound = true;
                    fd = fds[i];
                }

                if (fieldFound)
                {
                    break;
                }
            }

            return fd;
        }

        /// <summary>
        /// Reads the sync options for one profile from HKEY_CURRENT_USER under a fixed prefix plus
        /// subKeyName. Options whose read fails keep the value they already had; the database,
        /// user, password and company file are then empty.
        /// </summary>
        private void LoadRegistrySettings(string subKeyName)
        {
            RegistryKey key;

            key = Registry.CurrentUser;
            // OpenSubKey returns null when the key is missing; the profile's four values are then
            // empty, so no earlier profile's database or company file is used for it.
            key = key.OpenSubKey((string)LookupString(794) + subKeyName);

            if (key == null)
            {
                actDatabaseFile = "";
                actUser = "";
                actPassword = "";
                qbCompanyFile = "";
                return;
            }

            // Each of these four values is read in its own try block, so a missing value leaves
            // that field empty without stopping the later options.
            try
            {
                actDatabaseFile = key.GetValue((string)LookupString(26124)).ToString();
            }
            catch
            {
                actDatabaseFile = "";
            }

            try
            {
                actUser = key.GetValue((string)LookupString(26144)).ToString();
            }
            catch
            {
                actUser = "";
            }

            try
            {
                actPassword = key.GetValue((string)LookupString(26166)).ToString();
            }
            catch
            {
                actPassword = "";
            }

            try
            {
                qbCompanyFile = key.GetValue((string)LookupString(26188)).ToString();
            }
            catch
            {
                qbCompanyFile = "";
            }

            // A missing value makes ToString throw on null. That exception, or any from ParseInt,
            // falls back to 30.
            try
            {
                currentRecordIndex = ParseInt(key.GetValue((string)LookupString(26210)).ToString());
            }
            catch
            {
                currentRecordIndex = 30;
            }

            // The fallback copies currentRecordIndex, which the step above has already set. If
            // neither value reads, both are 30; if the record index reads as 50, a missing page
            // index also becomes 50.
            try
            {
                currentPageIndex = ParseInt(key.GetValue((string)LookupString(26226)).ToString());
            }
            catch
            {
                currentPageIndex = currentRecordIndex;
            }

            // The same fallback applies, so retryCount takes whatever currentRecordIndex ended up
            // with, 30 or the stored value.
            try
            {
                retryCount = ParseInt(key.GetValue((string)LookupString(26248)).ToString());
            }
            catch
            {
                retryCount = currentRecordIndex;
            }

            try
            {
                Invoice = ParseBool(key.GetValue((string)LookupString(4928)).ToString());
            }
            catch
            {
            }

            try
            {
                CreditMemo = ParseBool(key.GetValue((string)LookupString(26270)).ToString());
            }
            catch
            {
            }

            try
            {
                SalesReceipt = ParseBool(key.GetValue((string)LookupString(26294)).ToString());
            }
            catch
            {
            }

            try
            {
                SalesOrder = ParseBool(key.GetValue((string)LookupString(26322)).ToString());
            }
            catch
            {
            }

            try
            {
                Payment = ParseBool(key.GetValue((string)LookupString(16680)).ToString());
            }
            catch
            {
            }

            try
            {
                Estimate = ParseBool(key.GetValue((string)LookupString(6666)).ToString());
            }
            catch
            {
            }

            try
            {
                Bill = ParseBool(key.GetValue((string)LookupString(10214)).ToString());
            }
            catch
            {
            }

            try
            {
                Check = ParseBool(key.GetValue((string)LookupString(9040)).ToString());
            }
            catch
            {
            }

            try
            {
                Credit = ParseBool(key.GetValue((string)LookupString(12858)).ToString());
            }
            catch
            {
            }

            try
            {
                CreditCardCharge = ParseBool(key.GetValue((string)LookupString(26346)).ToString());
            }
            catch
            {
            }

            try
            {
                // isInitialized, isQBConnected and useAlternateLookup are static and default to
                // true. A profile that lacks these values therefore inherits whatever the
                // previously loaded profile set.
                isInitialized = ParseBool(key.GetValue((string)LookupString(26370)).ToString());
            }
            catch
            {
            }

            try
            {
                Contact = ParseBool(key.GetValue((string)LookupString(26380)).ToString());
            }
            catch
            {
            }

            try
            {
                isQBConnected = ParseBool(key.GetValue((string)LookupString(26398)).ToString());
            }
            catch
            {
            }

            try
            {
                useAlternateLookup = ParseBool(key.GetValue((string)LookupString(26424)).ToString());
            }
            catch
            {
            }

            try
            {
                PendingInvoice = ParseBool(key.GetValue((string)LookupString(26442)).ToString());
            }
            catch
            {
            }

            try
            {
                PO = ParseBool(key.GetValue((string)LookupString(13932)).ToString());
            }
            catch
            {
            }

            try
            {
                IncludeSalesTax = ParseBool(key.GetValue((string)LookupString(26474)).ToString());
            }
            catch
            {
            }

            try
            {
                SyncItems = ParseBool(key.GetValue((string)LookupString(26508)).ToString());
            }
            catch
            {
            }

            try
            {
                SyncWDesc = ParseBool(key.GetValue((string)LookupString(26530)).ToString());
            }
            catch
            {
            }

            try
            {
                CreateFromQB = ParseBool(key.GetValue((string)LookupString(26550)).ToString());
            }
            catch
            {
            }

            try
            {
                FilterByType = ParseBool(key.GetValue((string)LookupString(26578)).ToString());
            }
            catch
            {
            }

            // FilterType is stored as the raw string with no parsing, so any value that is present
            // is accepted as it is.
            try
            {
                FilterType = key.GetValue((string)LookupString(26606)).ToString();
            }
            catch
            {
            }

            try
            {
                IncludeJobs = ParseBool(key.GetValue((string)LookupString(26630)).ToString());
            }
            catch
            {
            }

            try
            {
                MultiLevel = ParseBool(key.GetValue((string)LookupString(26656)).ToString());
            }
            catch
            {
            }

            try
            {
                CreateDayFilter = ParseBool(key.GetValue((string)LookupString(26680)).ToString());
            }
            catch
            {
            }

            try
            {
                // If the read or the parse fails, CreateDays keeps its previous value, like the
                // flags above.
                CreateDays = ParseInt(key.GetValue((string)LookupString(26708)).ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Disposes the components container only on an explicit dispose (disposing is true), then
        /// lets ServiceBase release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the components container and a grid whose six columns are added in the fixed
        /// order of the array, with user row adding turned off. It also sets ServiceName from a
        /// looked-up string.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.grid_QBBuild = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn23 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn21 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn22 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ParentID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grid_QBBuild.AllowUserToAddRows = false;
            this.grid_QBBuild.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.dataGridViewTextBoxColumn23, this.dataGridViewTextBoxColumn21, this.dataGridViewTextBoxColumn22, this.dataGridViewComboBoxColumn2, this.Type, this.ParentID });
            this.ServiceName = (string)LookupString(26744);
        }

        /// <summary>
        /// Runs once, before the first static member access or instance creation, so the licensing
        /// prewarm happens before any default below is set and before actFramework is created.
        /// </summary>
        static Service1()
        {
            InitializeLicensing();

            QBCustomerCache = null;
            QBXMLVersion = "";
            // These three flags start as true, so they stay true unless a loaded profile stores a
            // value that parses otherwise.
            isQBConnected = true;
            useAlternateLookup = true;
            profilesStarted = 0;
            failedProfileCount = 0;
            actDatabaseFile = "";
            actUser = "";
            actPassword = "";
            qbCompanyFile = "";
            isInitialized = true;
            // One ActFramework instance is held in a static field and shared by every instance;
            // FindCustomFieldName, FindContactField and FindCompanyField all query it.
            actFramework = new ActFramework();
            year5 = false;
            MapFD_Custom1_Type = "";
            MapFD_Custom2_Type = "";
            MapFD_Custom3_Type = "";
            MapFD_Custom4_Type = "";
            MapFD_Custom5_Type = "";
            MapFD_Custom6_Type = "";
            MapFD_Custom7_Type = "";
            MapFD_Custom8_Type = "";
            MapFD_Custom9_Type = "";
            MapFD_Custom10_Type = "";
            // Starts as an empty DataTable with no columns.
            ContactTable = new DataTable();
        }

        internal static void InitializeLicensing()
        {
            Initialization.Initializer.Prewarm();
        }

        internal static object GetLoggerInstance()
        {
            return QBImportTable.Classes.Logger.GetInstance;
        }

        /// <summary>
        /// Returns the resource entry for the numeric id as an object. Every caller in this file
        /// casts the result to string, so an entry that is not a string throws InvalidCastException
        /// there.
        /// </summary>
        internal static object LookupString(int o)
        {
            return LocalizedStrings.StringResourceLookup.Lookup(o);
        }

        internal static bool AlwaysTrue()
        {
            return true;
        }

        internal static bool AlwaysFalse()
        {
            return false;
        }

        /// <summary>
        /// Setting Enabled to true starts raising Elapsed, as Start does; false stops it, as Stop
        /// does.
        /// </summary>
        internal static void SetTimerEnabled(object o, bool s)
        {
            ((System.Timers.Timer)o).Enabled = s;
        }

        internal static void StartTimer(object o)
        {
            ((System.Timers.Timer)o).Start();
        }

        /// <summary>
        /// o must be the logger returned by GetLoggerInstance; s is cast to string before logging.
        /// </summary>
        internal static void LogMessage(object o, object s)
        {
            ((QBImportTable.Classes.Logger)o).Log((string)s);
        }

        internal static object GetExceptionMessage(object o)
        {
            return ((System.Exception)o).Message;
        }

        internal static void LogMessageWithLevel(object o, object s, QBImportTable.Classes.LogLevel level)
        {
            ((QBImportTable.Classes.Logger)o).Log((string)s, level);
        }

        internal static void StopTimer(object o)
        {
            ((System.Timers.Timer)o).Stop();
        }

        /// <summary>
        /// Returns null, not an exception, when the subkey does not exist, so callers must test for
        /// null before reading values.
        /// </summary>
        internal static object OpenRegistrySubKey(object o, object s)
        {
            return ((Microsoft.Win32.RegistryKey)o).OpenSubKey((string)s);
        }

        /// <summary>
        /// Returns null when the value name is missing, so calling ToString on the result then
        /// throws NullReferenceException.
        /// </summary>
        internal static object GetRegistryValue(object o, object s)
        {
            return ((Microsoft.Win32.RegistryKey)o).GetValue((string)s);
        }

        internal static void SetTimerInterval(object o, double s)
        {
            ((System.Timers.Timer)o).Interval = s;
        }

        internal static void AddTimerElapsedHandler(object o, object s)
        {
            ((System.Timers.Timer)o).Elapsed += (System.Timers.ElapsedEventHandler)s;
        }

        /// <summary>
        /// DateTime.Now gives local time, not UTC.
        /// </summary>
        internal static System.DateTime GetCurrentTime()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Opens the subkey for writing when t is true and read-only when t is false; it returns
        /// null if the subkey is missing.
        /// </summary>
        internal static object OpenWritableRegistrySubKey(object o, object s, bool t)
        {
            return ((Microsoft.Win32.RegistryKey)o).OpenSubKey((string)s, t);
        }

        internal static bool IsNullOrEmptyString(object o)
        {
            return string.IsNullOrEmpty((string)o);
        }

        /// <summary>
        /// SetValue creates the value if it does not exist and infers the registry type from the
        /// runtime type of t.
        /// </summary>
        internal static void SetRegistryValue(object o, object s, object t)
        {
            ((Microsoft.Win32.RegistryKey)o).SetValue((string)s, t);
        }

        /// <summary>
        /// long.Parse throws ArgumentNullException for null, FormatException for non-numeric text
        /// and OverflowException outside the long range.
        /// </summary>
        internal static long ParseLong(object o)
        {
            return long.Parse((string)o);
        }

        internal static object ConcatStrings(object o, object s)
        {
            // string.Concat treats a null argument as empty, so null and "x" give "x".
            return string.Concat((string)o, (string)s);
        }

        internal static bool AreStringsEqual(object o, object s)
        {
            // Uses ordinal, case-sensitive equality: two nulls are equal, but null and an empty
            // string are not.
            return (string)o == (string)s;
        }

        internal static void RegenerateLogFile(object o)
        {
            ((QBImportTable.Classes.Logger)o).RegenLogFile();
        }

        internal static object CombinePath(object o, object s)
        {
            // If s is an absolute path, Path.Combine returns s alone and ignores o.
            return System.IO.Path.Combine((string)o, (string)s);
        }

        internal static object GetFileVersionInfo(object o)
        {
            // Throws FileNotFoundException when no file exists at the given path.
            return System.Diagnostics.FileVersionInfo.GetVersionInfo((string)o);
        }

        internal static object GetLicenseManagerInstance()
        {
            return QBImportTable.QLicenseManager.GetInstance;
        }

        internal static void InitializeLicenseManager(object o, bool s)
        {
            ((QBImportTable.QLicenseManager)o).Initialize(s);
        }

        internal static void ExitApplication(int o)
        {
            // Ends the whole process with exit code o rather than returning to the caller.
            Environment.Exit(o);
        }

        internal static object CreateMsgSetRequest2(object o, short Version)
        {
            // Forwards to NewQBMsgSetRequest, so its country and version rules apply, including
            // the fixed version 8 in the other-country branch.
            return QTransactionSync.Service.Service1.NewQBMsgSetRequest((QBSessionManager)o, Version);
        }

        internal static object GetRequestAttributes(object o)
        {
            return ((IMsgSetRequest)o).Attributes;
        }

        /// <summary>
        /// o must be the attributes object obtained from GetRequestAttributes for the same request
        /// set; the ENRqOnError value it receives sets how that request set responds to an error.
        /// </summary>
        internal static void SetOnError(object o, ENRqOnError s)
        {
            ((IAttributesRqSet)o).OnError = s;
        }
    }
}
