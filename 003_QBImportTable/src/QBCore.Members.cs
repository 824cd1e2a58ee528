using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Act.Framework.Opportunities;
using Act.UI;
using DorleTro.API.Manager;
using DorleTro.Shared;
using Keystroke.InteropQBFC8;
using QBImportTable.Classes;

namespace QBImportTable
{
    /// <summary>
    /// The members QBCore's own files and the forms call on it and no file held: the toolbar
    /// handlers joined to the code that does the work, the name constants of the fields and table
    /// the plug-in reads, and small helpers.
    /// </summary>
    public partial class QBCore
    {
        #region Names of fields and tables

        // The QuickBooks transaction table on a contact (the company one is "QBDATA-C", QBCTab).
        public static string Settings_TableName = "QBDATA";
        // The sub-entity the imports write into (LoadSalesDescriptors finds it by this name).
        public static string CustomerSubEntityName = "QSalesData";

        // QBFC connection: the application id and name every OpenConnection of the plug-in passes.
        public static string appName = StringResources.StringTable.GetString(542);
        public static string QBappName = StringResources.StringTable.GetString(552);

        // Sales receipt payment kinds, all stored as an invoice (Import.SalesReceipts).
        public static string qb_s_check = "Check";
        public static string qb_s_creditcard = "Credit Card";
        public static string qb_s_cash = "Cash";
        public static string qb_s_online = "Online";
        public static string ActInvoice = "Invoice";

        // QuickBooks credit type names and the estimate kinds, with the labels the table keeps.
        private const string QB_CreditOrder = "CreditMemo";
        private const string QB_CreditSalesOrder = "SalesOrder";
        private const string qb_FixedFeeInvoice = "Fixed Fee Invoice";
        private const string qb_FinancialCharge = "Financial Charge";
        private const string qb_LabourInvoice = "Labour Invoice";

        // The requestID of the invoice query.
        private const string QBIDInvoice = "QBIDInvoice";

        // The Act! to QuickBooks "don't ask again" file, under the roaming application data folder.
        private const string BypassFileQBtoACT = @"Keystroke\BypassActToQB.txt";

        // Contact fields CreateLink clears before a new link, by display name.
        public const string fd_Termsname = "QuickBooks Terms";
        public const string fd_Termsduedays = "QuickBooks Terms Due Days";
        public const string fd_Termsdiscountdays = "QuickBooks Terms Discount Days";
        public const string fd_Termsdiscountpercent = "QuickBooks Terms Discount Percent";
        public const string fd_Termsdaysms = "QuickBooks Terms Day Of Month";
        public const string fd_QB_Listid = "QuickBooks Internal ID";
        public const string fd_QB_ParentListID = "QuickBooks Parent Internal ID";
        public const string fd_QB_ParentName = "QuickBooks Parent Name";
        public const string fd_QB_DataExt = "QuickBooks Custom Field";
        public const string fd_QB_Qty = "QuickBooks Quantity";
        public const string fd_QB_PricePer = "QuickBooks Price Per";
        public const string fd_QB_Amount = "QuickBooks Amount";
        public const string fd_QB_BillLineRef = "QuickBooks Bill Line Ref";
        public const string fd_QB_Billing_Custommer = "QuickBooks Billing Contact";
        public const string fd_QB_RRP = "QuickBooks RRP";
        public const string fd_QB_Billing_Terms = "QuickBooks Billing Terms";
        public const string fd_QB_Departable = "QuickBooks Department";
        public const string fd_QB_City = "QuickBooks City";
        public const string fd_QB_Email1 = "QuickBooks Email";
        public const string fd_QB_Email2 = "QuickBooks Cc Email";
        public const string fd_QB_Email3 = "QuickBooks Alt Email";
        public const string fd_QB_WebPage = "QuickBooks Web Page";
        public const string fd_QB_PrintCourtesyPhoneNo = "QuickBooks Print Courtesy Phone";
        public const string fd_QB_Addr1 = "QuickBooks Address 1";
        public const string fd_QB_Addr2 = "QuickBooks Address 2";
        public const string fd_QB_Addr3 = "QuickBooks Address 3";
        public const string fd_QB_Addr4 = "QuickBooks Address 4";
        public const string fd_QB_Addr5 = "QuickBooks Address 5";
        public const string fd_QB_StateOrProvince = "QuickBooks State";
        public const string fd_QB_PostalOrZip = "QuickBooks Zip";
        public const string fd_QB_Country = "QuickBooks Country";
        public const string fd_QB_PhoneNumber = "QuickBooks Phone";
        public const string fd_QB_PhoneNumber2 = "QuickBooks Alt Phone";
        public const string fd_QB_AltPhoneNumber3 = "QuickBooks Fax";
        public const string fd_QB_AltContact = "QuickBooks Alt Contact";
        public const string fd_QB_Notes = "QuickBooks Customer Notes";
        public const string fd_QB_Courtesy = "QuickBooks Salutation";
        public const string fd_QB_BCK = "QuickBooks Account Number";

        #endregion

        #region Past due field and licence expiry

        // The contact field holding the past due total (LoadPastDueField).
        private Act.Framework.MutableEntities.MutableEntityFieldDescriptor pastDueTotalField;

        /// <summary>
        /// The licence expiry as CheckRegMsg reads it: through the product's licence manager.
        /// </summary>
        private sealed class LicenseExpiry
        {
            public void GetExpiryDay(out DateTime expiry)
            {
                expiry = QLicenseManager.GetInstance.LicenseExpirationDate;
            }
        }

        private sealed class LicenseHolder
        {
            public readonly LicenseExpiry ClassObject = new LicenseExpiry();
        }

        private readonly LicenseHolder m_qbmgr = new LicenseHolder();

        #endregion

        #region Start-up

        /// <summary>
        /// At logon: the refresh settings are read again for this session (LoadQBRefresh applies
        /// its defaults and reads the Import form's settings file).
        /// </summary>
        private void InitializeSettings()
        {
            QBRefreshLoaded = false;
        }

        private static string GetMessageCaption()
        {
            return "QSales for Act!";
        }

        /// <summary>
        /// The "AddOn" command: starts AddOn.exe from the QuickBooks folder, where OnViewChanged
        /// found it.
        /// </summary>
        private void OpenAddOn(string command)
        {
            try
            {
                System.Diagnostics.Process.Start(System.IO.Path.Combine(ReadRegistryString(), "AddOn.exe"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Toolbar

        /// <summary>
        /// Refresh From QB: a full sync of the current QuickBooks customer or vendor into Act!
        /// through 004's ActHelper, bound to this session first.
        /// </summary>
        public void StartProcess(string QBID)
        {
            ActHelper helper = ActHelper.Instance;
            helper.Initialize(_act.ActFramework, configItem);
            helper.SetupDescriptor();
            helper.Load_Maps();

            string recordType = "";
            try
            {
                recordType = QB_RecordType.GetValue(_act.ApplicationState.CurrentContact).ToString();
            }
            catch
            {
            }
            CustomerType type = recordType == "Vendor" ? CustomerType.Vendor : CustomerType.Customer;

            int days;
            if (!chk_RefreshRange || !int.TryParse(txt_RefreshRange, out days))
                days = helper.QBDays;
            helper.StartProcess(type, QBID, days, SyncErrorHandling.Continue);
            RefreshView6(_act, GetCurrentView(_act).ToString());
        }

        /// <summary>
        /// Opens a web address or file (the version page, the licence page).
        /// </summary>
        private static void StartProcess3(string target)
        {
            System.Diagnostics.Process.Start(target);
        }

        private static string GetSharedStoreValue()
        {
            return "https://act.qsync.welvotro.com";
        }

        private static string GetVersionPrefix()
        {
            return "";
        }

        private static string GetSharedStore()
        {
            return " " + typeof(QBCore).Assembly.GetName().Version.ToString();
        }

        private static object CombineStrings(object first, object second)
        {
            return (string)first + (string)second;
        }

        /// <summary>
        /// The Customize button's icon: no image ships with the code, so a blank one.
        /// </summary>
        private static object GetEmbeddedResource()
        {
            return new Bitmap(16, 16);
        }

        /// <summary>
        /// Act! to QuickBooks: pushes the Act! contacts' changes to QuickBooks customers.
        /// </summary>
        private void RunStartupAction()
        {
            ActQuickBooksSync.QuickBooksSyncService.PushContactChanges();
        }

        /// <summary>
        /// QuickBooks to Act!: pulls the QuickBooks customers into the Act! contacts.
        /// </summary>
        private void RunShutdownAction()
        {
            ActQuickBooksSync.QuickBooksSyncService.PullCustomersFromQuickBooks();
        }

        private static void LookupContactsAndShowView2(object manager, object contacts)
        {
            ((UILookupManager)manager).LookupContactsAndShowView((Act.Framework.Contacts.ContactList)contacts);
        }

        private static void RefreshView6(object application, object viewName)
        {
            ((ActApplication)application).RefreshView((string)viewName);
        }

        private static DialogResult AskQuestion(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show((string)text, (string)caption, buttons, icon);
        }

        #endregion

        #region Opportunity toolbar

        private Opportunity CurrentOpportunity()
        {
            return _act.ApplicationState.CurrentOpportunity;
        }

        // Each Convert entry sends the current opportunity to QuickBooks as that document (the
        // export methods of QBCore.ConvertTo*.cs) and becomes the split button's default.
        public void tsmi_ConvertToInvoice_Click(object sender, EventArgs e)
        {
            btn_Convert.Text = tsmi_ConvertToInvoice.Text;
            SyncOpportunityInvoice(CurrentOpportunity(), false);
        }

        public void tsmi_ConvertToEstimate_Click(object sender, EventArgs e)
        {
            btn_Convert.Text = tsmi_ConvertToEstimate.Text;
            CreateQuickBooksEstimate(CurrentOpportunity(), false);
        }

        public void tsmi_ConvertToSalesOrder_Click(object sender, EventArgs e)
        {
            btn_Convert.Text = tsmi_ConvertToSalesOrder.Text;
            ExportSalesForAct(CurrentOpportunity(), false);
        }

        public void tsmi_ConvertToSalesReceipt_Click(object sender, EventArgs e)
        {
            btn_Convert.Text = tsmi_ConvertToSalesReceipt.Text;
            SyncOpportunityToQuickBooks(CurrentOpportunity(), false);
        }

        public void tsmi_ConvertToCreditMemo_Click(object sender, EventArgs e)
        {
            btn_Convert.Text = tsmi_ConvertToCreditMemo.Text;
            ExportOpportunityToQuickBooks(CurrentOpportunity(), false);
        }

        public void tsmi_ConvertToPO_Click(object sender, EventArgs e)
        {
            btn_Convert.Text = tsmi_ConvertToPO.Text;
            SendOpportunityToQuickBooks(CurrentOpportunity(), false);
        }

        /// <summary>
        /// Edit: opens the QuickBooks document the current opportunity was exported to (its TxnID
        /// and type, as the export methods write them) in QuickBooks' own window.
        /// </summary>
        public void btn_EditTransaction_Click(object sender, EventArgs e)
        {
            try
            {
                Opportunity opportunity = CurrentOpportunity();
                string txnId = GetMutableFieldByName(GetEntityFields(opportunity), OppFed(GetString(16842)), true).ToString();
                string txnType = GetMutableFieldByName(GetEntityFields(opportunity), OppFed(GetString(9218)), true).ToString();
                if (txnId == "")
                {
                    MessageBox.Show("This opportunity has not been sent to QuickBooks.");
                    return;
                }

                QBSessionManager sessionManager = new QBSessionManagerClass();
                sessionManager.OpenConnection(appName, QBappName);
                sessionManager.BeginSession("", ENOpenMode.omDontCare);
                IMsgSetRequest msgsetRequest = NewQBMsgSetRequest(sessionManager, 6);
                msgsetRequest.Attributes.OnError = ENRqOnError.roeContinue;
                ITxnDisplayMod txnDisplayMod = (ITxnDisplayMod)msgsetRequest.AppendTxnDisplayModRq();
                txnDisplayMod.TxnID.SetValue(txnId);
                if (txnType == GetString(40844)) txnDisplayMod.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtEstimate);
                else if (txnType == GetString(40864)) txnDisplayMod.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtSalesOrder);
                else if (txnType == GetString(41340)) txnDisplayMod.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtSalesReceipt);
                else txnDisplayMod.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtInvoice);
                sessionManager.DoRequests(msgsetRequest);
                sessionManager.EndSession();
                sessionManager.CloseConnection();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        #region Used by the forms

        public static void setFDStr(Act.Framework.Contacts.ContactFieldDescriptor field, Act.Framework.Contacts.Contact contact, string value)
        {
            field.SetValue(contact, value);
        }

        public static void setFDStr(Act.Framework.Companies.CompanyFieldDescriptor field, Act.Framework.Companies.Company company, string value)
        {
            field.SetValue(company, value);
        }

        public static void ErrorMessage(string message)
        {
            LogWithLevel(GetLoggerInstance(), message, LogLevel.ERROR);
        }

        public static void ActCodeUpdate(string message)
        {
            LogWithLevel(GetLoggerInstance(), message, LogLevel.ERROR);
        }

        #endregion
    }
}

namespace QSync.Properties
{
    /// <summary>
    /// The labels the table keeps for the two QuickBooks credit types.
    /// </summary>
    internal static class Quote
    {
        public const string CreditOrder = "Credit Memo";
        public const string CreditSalesOrder = "Sales Order";
    }
}

namespace QBImportTable
{
    public partial class QBCore
    {
        /// <summary>
        /// Sends the hosted list form (the past due list of OpenEntityListTab) behind the host's views.
        /// </summary>
        internal static void HideHostForm()
        {
            if (HostForm != null)
                HostForm.SendToBack();
        }
    }
}
