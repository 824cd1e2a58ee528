/*
 * Runs one QuickBooks-to-Act sync pass over the already-created session manager passed in, after
 * opening its connection and session. It builds three modified-date windows that each end tomorrow
 * and start a configurable number of days back: one for transactions, one for customers and
 * vendors, and one for payments. It then runs each enabled sync step in its own try/catch, so a
 * failing step is skipped and the later ones still run. When MultiLevel is set, a second session
 * loads every customer into QBCustomerCache. Last, it rebuilds ContactTable from Act contacts with
 * a filled Account field and refreshes each contact's sales summaries.
 */
using System;
using System.ServiceProcess;
using System.Data;
using Keystroke.InteropQBFC8;

using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Lookups;

namespace QTransactionSync.Service
{


    public partial class Service1 : ServiceBase
    {
    
        private void ProcessQuickBooksSync(QBSessionManager o){

            // Load data into cache for Contacts
            ContactTable = new System.Data.DataTable();
            // MatchNameField and the lookup criteria below both use the Act contact field named
            // "Account"; its values are what ContactTable stores in the "QBID" column.
            MatchNameField = FindContactField("Account");
            ContactTable.Columns.Add("QBID");

            // Create something to store ID's
            DataColumn[] c = new DataColumn[1];
            c[0] = ContactTable.Columns[0];
            // Making QBID the primary key means adding a second row with the same value throws,
            // which is how duplicate Account values are dropped when the table is filled below.
            ContactTable.PrimaryKey = c;

            logger.Log("1 Opening Connections");
            o.OpenConnection(qbAppId, qbAppName);
            // omDontCare lets QuickBooks open the company file in whatever mode (single or multi
            // user) it is already in.
            o.BeginSession(companyFilePath, ENOpenMode.omDontCare);
            logger.Log("1.1 Opened Connections");

            // The same sub-entity manager is handed to every sync step and to the sales summary
            // update at the end.
            CustomSubEntityManager<CustomSubEntity> manager = actFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(descriptor);

            // Get dates for the transactions
            DateTime date = System.DateTime.Now.AddDays(-currentRecordIndex);
            // Each window runs from N days before now to one day after now, so records changed
            // later today still fall inside it; with currentRecordIndex at 7 the window covers the
            // last seven days through tomorrow.
            DateTime date2 = System.DateTime.Now.AddDays(1);

            String DateFromIn = "";
            String DateFromIny = "";

            String DateToIn = "";
            String DateToIny = "";

            // dates back and forward to the correct format
            if (date.Month < 10) {
                // Month and day are zero-padded to two digits so the result reads yyyy-MM-dd, for
                // example month 3 and day 9 become "-03-09".
                DateFromIny = "0" + date.Month.ToString();
            }
            else {
                DateFromIny = date.Month.ToString();
            }
            if (date.Day < 10) {
                DateFromIn = "0" + date.Day.ToString();
            }
            else {
                DateFromIn = date.Day.ToString();
            }

            if (date2.Month < 10) {
                DateToIny = "0" + date2.Month.ToString();
            }
            else {
                DateToIny = date2.Month.ToString();
            }
            if (date2.Day < 10) {
                DateToIn = "0" + date2.Day.ToString();
            }
            else {
                DateToIn = date2.Day.ToString();
            }

            // Only the date part is used; the time of day from DateTime.Now is dropped.
            String DateFrom = date.Year + "-" + DateFromIny + "-" + DateFromIn;
            String DateTo = date2.Year + "-" + DateToIny + "-" + DateToIn;
            // The transaction queries take the window as a modified-date range filter.
            DateFrom = "<ModifiedDateRangeFilter><FromModifiedDate>" + DateFrom + "</FromModifiedDate>";
            DateTo = "<ToModifiedDate>" + DateTo + "</ToModifiedDate></ModifiedDateRangeFilter>";

            // Get dates for the contacts
            DateTime date3 = System.DateTime.Now.AddDays(-currentPageIndex);
            DateTime date4 = System.DateTime.Now.AddDays(1);

            String DateComFromIn = "";
            String DateComFromIny = "";

            String DateComToIn = "";
            String DateComToIny = "";

            if (date3.Month < 10) {
                DateComFromIny = "0" + date3.Month.ToString();
            }
            else {
                DateComFromIny = date3.Month.ToString();
            }
            if (date3.Day < 10) {
                DateComFromIn = "0" + date3.Day.ToString();
            }
            else {
                DateComFromIn = date3.Day.ToString();
            }

            if (date4.Month < 10) {
                DateComToIny = "0" + date4.Month.ToString();
            }
            else {
                DateComToIny = date4.Month.ToString();
            }
            if (date4.Day < 10) {
                DateComToIn = "0" + date4.Day.ToString();
            }
            else {
                DateComToIn = date4.Day.ToString();
            }

            // These stay bare dates; the From and To elements are wrapped around them at the call
            // site, without the ModifiedDateRangeFilter element that the transaction window uses.
            String DateComFrom = date3.Year + "-" + DateComFromIny + "-" + DateComFromIn;
            String DateComTo = date4.Year + "-" + DateComToIny + "-" + DateComToIn;

            // Get dates for the payments
            DateTime date5 = System.DateTime.Now.AddDays(-retryCount);
            DateTime date6 = System.DateTime.Now.AddDays(1);

            String DateFromCompressedIny = "";
            String DateFromCompressedInx = "";

            String DateToCompressedIny = "";
            String DateToCompressedInx = "";

            if (date5.Month < 10) {
                DateFromCompressedIny = "0" + date5.Month.ToString();
            }
            else {
                DateFromCompressedIny = date5.Month.ToString();
            }
            if (date5.Day < 10) {
                DateFromCompressedInx = "0" + date5.Day.ToString();
            }
            else {
                DateFromCompressedInx = date5.Day.ToString();
            }

            if (date6.Month < 10) {
                DateToCompressedIny = "0" + date6.Month.ToString();
            }
            else {
                DateToCompressedIny = date6.Month.ToString();
            }
            if (date6.Day < 10) {
                DateToCompressedInx = "0" + date6.Day.ToString();
            }
            else {
                DateToCompressedInx = date6.Day.ToString();
            }

            String DateFromCompressed = date5.Year + "-" + DateFromCompressedIny + "-" + DateFromCompressedInx;
            String DateToCompressed = date6.Year + "-" + DateToCompressedIny + "-" + DateToCompressedInx;
            // Wrapped in the same ModifiedDateRangeFilter form as the transaction window, so
            // ImportReceivePayments receives the same shape of filter with different dates.
            DateFromCompressed = "<ModifiedDateRangeFilter><FromModifiedDate>" + DateFromCompressed + "</FromModifiedDate>";
            DateToCompressed = "<ToModifiedDate>" + DateToCompressed + "</ToModifiedDate></ModifiedDateRangeFilter>";

            DateTime started = System.DateTime.Now;
            // statusLog collects this pass's start, the contact count and the finish time as one
            // running string.
            this.statusLog += " - Sync Started " + started;
            logger.Log("Sync Started " + started);

            // Building Cache Data so we don't have to keep searching for ID's and duplicates
            try
            {
                if (CreateFromQB)
                {
                    // Both caches are filled before CreateQB runs; if either cache build throws,
                    // CreateQB is skipped along with it, since they share one catch.
                    BuildCacheActData();
                    BuildCacheQBData(o);
                    CreateQB();
                }
            }
            catch
            {

            }

            // Only do data sync items that are enabled
            try
            {
                if (SyncItems)
                {
                    // SyncWDesc only chooses between the two item sync variants; SyncItems decides
                    // whether either one runs.
                    if (SyncWDesc)
                    {
                        SyncQBItems();
                    }
                    else
                    {
                        SyncQBItemsNoDesc();
                    }
                }
            }
            catch
            {

            }

            // Only do contact items that are enabled
            if (MultiLevel)
            {
                // Declared outside the try so the catch can reach it to end the session and close
                // the connection.
                QBSessionManager session = null;
                try
                {
                    logger.Log("2.1 Opened Connections");
                    // Connect to QB to get the ID's for all customers
                    session = new QBSessionManagerClass();
                    session.OpenConnection(qbAppId, qbAppName);
                    session.BeginSession(companyFilePath, ENOpenMode.omDontCare);

                    // The request set targets the US edition with qbXML message version 6.0.
                    IMsgSetRequest customerQueryRqTs = session.CreateMsgSetRequest("US", 6, 0);
                    // roeContinue tells QuickBooks to keep processing later requests in the set if
                    // one fails; this set holds only the customer query.
                    customerQueryRqTs.Attributes.OnError = ENRqOnError.roeContinue;

                    ICustomerQuery customerQuery = customerQueryRqTs.AppendCustomerQueryRq();
                    // Search for all customers
                    customerQuery.ORCustomerListQuery.CustomerListFilter.ActiveStatus.SetValue(ENActiveStatus.asAll);
                    // Owner ID "0" asks for the data extensions under that owner to be returned
                    // with each customer.
                    customerQuery.OwnerIDList.Add("0");

                    IMsgSetResponse customerResponse = session.DoRequests(customerQueryRqTs);
                    IResponseList customerResponseList = customerResponse.ResponseList;

                    // Only one request was appended, so the first response holds the whole
                    // customer list, and it is kept in QBCustomerCache as it is.
                    QBCustomerCache = customerResponseList.GetAt(0);

                    session.EndSession();
                    // If a call above throws, the catch ends the session and closes the
                    // connection, as the item sync does.
                    session.CloseConnection();
                }
                catch
                {
                    try
                    {
                        // If the failure happened before BeginSession, EndSession throws too; the
                        // inner catch swallows that, and the connection is then not closed here.
                        session.EndSession();
                        session.CloseConnection();
                    }
                    catch
                    {
                    }
                }
            }

            // Only do contact items that are enabled
            try
            {
                if (Contact)
                {
                    // Sync Quickbook Customers and Vendors
                    SyncCustomersFromQuickBooks(manager, "<FromModifiedDate>" + DateComFrom + "</FromModifiedDate>", "<ToModifiedDate>" + DateComTo + "</ToModifiedDate>", o);
                    SyncQuickBooksVendors(manager, "<FromModifiedDate>" + DateComFrom + "</FromModifiedDate>", "<ToModifiedDate>" + DateComTo + "</ToModifiedDate>", o);
                }
            }
            catch
            {

            }

            // Only do invoice items that are enabled
            try
            {
                if (Invoice)
                {
                    // Sync Quickbook Invoices
                    SyncQuickBooksInvoices(manager, DateFrom, DateTo, o);
                }
            }
            catch
            {

            }

            // Only do credit note items that are enabled
            try
            {
                if (CreditMemo == true)
                {
                    // Sync Quickbook Credit Notes
                    SyncCreditMemoReturns(manager, DateFrom, DateTo, o);
                }
            }
            catch
            {

            }

            // Only do estimate items that are enabled
            try
            {
                if (Estimate)
                {
                    // Sync Quickbook Estimates
                    SyncEstimatesToEntities(manager, DateFrom, DateTo, o);
                }
            }
            catch
            {

            }

            // Only do sales receipt items that are enabled
            try
            {
                if (SalesReceipt)
                {
                    // Sync Quickbook Sales Receipts
                    SyncSalesReceipts(manager, DateFrom, DateTo, o);
                }
            }
            catch
            {

            }

            // Only do payment items that are enabled
            try
            {
                if (Payment)
                {
                    // Sync Quickbook Receive Payments
                    ImportReceivePayments(manager, DateFromCompressed, DateToCompressed, o);
                }
            }
            catch
            {

            }

            // Only do sales order items that are enabled
            try
            {
                if (SalesOrder)
                {
                    // Sync Quickbook Sales Orders
                    SyncSalesOrders(manager, DateFrom, DateTo, o);
                }
            }
            catch
            {

            }

            // Only do check items that are enabled
            try
            {
                if (Check)
                {
                    // Sync Quickbook Checks
                    ImportCheckTransactions(manager, DateFrom, DateTo, o);
                }
            }
            catch
            {

            }

            // Only do bill items that are enabled
            try
            {
                if (Bill)
                {
                    // Sync Quickbook Bills
                    SyncBill(manager, DateFrom, DateTo, o);
                }
            }
            catch
            {

            }

            // Only do credit card charge items that are enabled
            try
            {
                if (CreditCardCharge)
                {
                    // Sync Quickbook Credit Card Charges
                    SyncCreditCardCharges(manager, DateFrom, DateTo, o);
                }
            }
            catch
            {

            }

            // Only do check items that are enabled
            try
            {
                if (Check)
                {
                    // Sync Quickbook Vendor Credits
                    ImportVendorCredits(manager, DateFrom, DateTo, o);
                }
            }
            catch
            {

            }

            // Only do purchase order items that are enabled
            try
            {
                if (PO)
                {
                    // Sync Quickbook Purchase Orders
                    SyncPurchaseOrders(manager, DateFrom, DateTo, o);
                }
            }
            catch
            {

            }

            // Update the sales summaries of every linked contact
            try
            {
                Act.Framework.Contacts.ContactList contactList;

                // Create updated Contact List for running updates
                ContactTable.Rows.Clear();

                Act.Framework.Lookups.CriteriaColumn cols = actFramework.Lookups.GetCriteriaColumn(FindContactField("Account"));
                Act.Framework.Lookups.Criteria[] criteria = new Act.Framework.Lookups.Criteria[1];
                // Selects every Act contact whose Account field is not empty;
                // LookupContactsReplace replaces the current lookup rather than adding to it.
                criteria[0] = new Act.Framework.Lookups.Criteria(Act.Framework.Lookups.LogicalOperator.None, 0, 0, cols, Act.Framework.Lookups.OperatorEnum.IsNotEmpty, Act.Framework.Lookups.ValueEnum.NotEmpty);

                Act.Framework.Lookups.ContactLookup lookup = actFramework.Lookups.LookupContactsReplace(criteria, true, true);
                contactList = lookup.GetContactList(null);

                Act.Framework.Contacts.ContactFieldDescriptor contactQBID = FindContactField("Account");

                for (int index = 0; index < contactList.Count; index++)
                {
                    try
                    {
                        // One row per contact's Account value; a duplicate value breaks the
                        // primary key and a null value fails on ToString, and either one makes the
                        // inner catch skip that contact.
                        ContactTable.Rows.Add(contactQBID.GetValue(contactList.GetAt(index)).ToString());
                    }

                    catch
                    {

                    }
                }
                this.statusLog += " ContactTable.Rows.Count  - " + ContactTable.Rows.Count;
                logger.Log("ContactTable " + ContactTable.Rows.Count);

                for (int i = 0; i < ContactTable.Rows.Count; i++)
                {
                    // Progress is logged at i of 1, 301, 601 and so on, printed as "2 of N", "302
                    // of N", and so on, so large tables log roughly every 300 contacts.
                    if (i % 300 == 1)
                    {
                        logger.Log("Updating Contact " + (i + 1) + " of " + ContactTable.Rows.Count + "");
                    }
                    try
                    {
                        string QBID = ContactTable.Rows[i][0].ToString();

                        criteria = new Act.Framework.Lookups.Criteria[1];
                        // The same Account column is searched again, this time for an exact match
                        // on one value, so every contact sharing that value is returned together.
                        criteria[0] = new Act.Framework.Lookups.Criteria(Act.Framework.Lookups.LogicalOperator.None, 0, 0, cols, Act.Framework.Lookups.OperatorEnum.EqualTo, QBID);
                        lookup = actFramework.Lookups.LookupContactsReplace(criteria, true, true);
                        bool NOTEmpty;
                        contactList = lookup.GetContactList(null);
                        // NOTEmpty is true when the list is empty, so the update below runs only
                        // when at least one contact matched.
                        NOTEmpty = contactList.Count == 0;

                        // Update the contact
                        if (NOTEmpty == false)
                        {
                            // All matching contacts are passed in one call along with the
                            // sub-entity manager used by the sync steps above.
                            this.UpdateContactSalesSummaries(manager, contactList);
                        }
                    }

                    catch
                    {

                    }
                }
            }
            catch
            {

            }

            // Date Stamp the Last update made
            DateTime finished = System.DateTime.Now;
            // The finish time goes into statusLog and the logger, marking when this pass ended
            // even if some steps failed silently.
            this.statusLog += " - LastUpdated " + finished;
            logger.Log("Final 1 " + finished);
            logger.Log("Final 2");
        }
    }
}
