/*
 * Pulls purchase orders for a date window out of QuickBooks through a QBFC session and writes
 * matching ones into Act! custom sub-entity records linked to the vendor's contacts.
 * SyncPurchaseOrders sends a raw qbXML query, walks the response list and follows the response
 * iterator for further pages. Each order's vendor ListID is matched to Act! contacts, its lines
 * are flattened into newline-joined column strings, and FindChangedInvoice, through the static
 * SaveMode, selects whether the record is relinked, updated or created. Nearly every step has its
 * own try/catch, so one unreadable field, order or page is passed over rather than ending the run.
 */
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Lookups;
using Act.Shared.Collections;
using Keystroke.InteropQBFC8;
using QBImportTable;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using System.Windows.Forms;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// Runs the whole purchase order pass for one date window. The caller supplies the open
        /// QBFC session and the Act! sub-entity manager that new records are created from, and
        /// fromDate and toDate are spliced verbatim into the qbXML request text. The method returns
        /// nothing: progress goes only to the logger, and the outermost catch swallows any
        /// exception, so the call returns normally even when the query itself fails. NoInlining
        /// keeps the JIT from inlining it, so it stays a separate frame in stack traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SyncPurchaseOrders(CustomSubEntityManager<CustomSubEntity> entityManager, string fromDate, string toDate, QBSessionManager sessionManager)
        {
            // This outer try covers the opening query; if DoRequestsFromXMLString throws, nothing
            // after it runs and the method returns without having imported anything.
            try
            {
                // Logs a fixed resource string marking the start of the pass, before any request
                // is sent to QuickBooks.
                this.logger.Log(LocalizedStrings.StringResourceLookup.GetString(12874));
                IMsgSetRequest msgSetRequest = NewQBMsgSetRequest(sessionManager, 6);
                msgSetRequest.Attributes.OnError = ENRqOnError.roeContinue;
                // The request text is assembled from four pieces in this order: resource 12918
                // formatted with QBXMLVersion, then fromDate, then toDate, then the closing
                // resource 13278. The dates are concatenated as they arrive, with no parsing or
                // escaping, so they must already be in the exact text form the request template
                // expects; whatever they contain is sent to QuickBooks unchanged.
                IMsgSetResponse msgSetResponse = sessionManager.DoRequestsFromXMLString(string.Concat(string.Concat(string.Format(LocalizedStrings.StringResourceLookup.GetString(12918), Service1.QBXMLVersion), fromDate), toDate, LocalizedStrings.StringResourceLookup.GetString(13278)));
                // responseList is a local that the paging code further down reassigns, so it does
                // not stay bound to this first response for the whole run.
                IResponseList responseList = msgSetResponse.ResponseList;
                // isFirstPage is declared outside both loops and shared by them. It lets the while
                // loop run once for the first response without consulting the remaining count;
                // after that first pass every later pass, including those for later entries of the
                // outer loop, needs iteratorRemainingCount above 0, and for those later entries
                // each pass begins by fetching a continuation page, so the Detail that came with
                // that entry itself is not read.
                bool isFirstPage = true;
                // Counts records that reached the save step; the increment comes just before
                // Update, so an order whose Update throws is still counted.
                int savedCount = 0;
                try
                {
                    // Walks the entries of the current response list. The bound and GetAt(i) are
                    // evaluated against responseList on every iteration, and because the paging
                    // code replaces responseList, after a continuation request they refer to the
                    // newest page's list rather than the first one. Example: the first list has 1
                    // entry and paging replaces it with another 1-entry list, so after i = 0 the
                    // condition 1 <= 0 fails and the loop ends.
                    for (int i = 0; i <= responseList.Count - 1; i++)
                    {
                        // A failure while handling one response entry, including an exception from
                        // GetAt or from reading iteratorID, ends work on that entry and moves the
                        // for loop on to the next index.
                        try
                        {
                            IResponse response = responseList.GetAt(i);
                            // The iterator ID is captured once from the entry that opened the
                            // iteration; every continuation request for this entry reuses it and
                            // it is not refreshed from later pages.
                            string iteratorId = response.iteratorID;
                            // Each pass of this loop handles one page. Example: the first response
                            // reports iteratorRemainingCount 250; pass one handles that page,
                            // isFirstPage is then false, so the condition reads 250 and pass two
                            // fetches the next page, and passes continue until a page reports 0
                            // remaining. If the first response already reports 0, the loop stops
                            // after its single pass.
                            while (isFirstPage || response.iteratorRemainingCount > 0)
                            {
                                // Every pass after the first begins by fetching the next page, so
                                // the page whose remaining count kept the loop going was already
                                // processed on the previous pass.
                                if (!isFirstPage)
                                {
                                    try
                                    {
                                        // The continuation header is resource 13488 formatted with
                                        // QBXMLVersion and the stored iteratorId; the same
                                        // fromDate, toDate and closing resource are then appended
                                        // exactly as in the opening request.
                                        string header = string.Format(LocalizedStrings.StringResourceLookup.GetString(13488), Service1.QBXMLVersion, iteratorId);
                                        msgSetResponse = sessionManager.DoRequestsFromXMLString(string.Concat(string.Concat(header, fromDate), toDate, LocalizedStrings.StringResourceLookup.GetString(13278)));
                                        // Both responseList and response are replaced with the new
                                        // page. Only the first entry of the new list is read in
                                        // this loop, while the outer for loop sees the new list as
                                        // well from now on.
                                        responseList = msgSetResponse.ResponseList;
                                        response = responseList.GetAt(0);
                                    }
                                    catch
                                    {
                                        // If the continuation request throws, break leaves the
                                        // paging loop for this entry without retrying, the rest of
                                        // the iteration is not fetched, and the for loop carries
                                        // on with its next index.
                                        break;
                                    }
                                }
                                // Clearing the flag after the first pass is what makes the loop
                                // condition depend on iteratorRemainingCount from then on, for
                                // this entry and for every later one.
                                if (isFirstPage)
                                {
                                    isFirstPage = false;
                                }
                                // Logs how many items QuickBooks reports as still waiting in the
                                // iterator after this page, appended to a resource prefix.
                                this.logger.Log(LocalizedStrings.StringResourceLookup.GetString(13888) + response.iteratorRemainingCount.ToString());
                                // A failure while reading this page's contents is swallowed here,
                                // and the while loop then tests the remaining count of the current
                                // response again.
                                try
                                {
                                    // A page with no Detail carries nothing to import and is
                                    // passed over; the paging loop still advances according to its
                                    // remaining count.
                                    if (response.Detail != null)
                                    {
                                        // The response type is read as an integer code so it can
                                        // be compared with a plain number.
                                        int responseType = (int)response.Type.GetValue();
                                        // Only a response whose type code equals 1041 has its
                                        // Detail cast to a purchase order list; any other code
                                        // falls through untouched, so the cast below is not
                                        // attempted on another kind of detail.
                                        if (responseType == 1041)
                                        {
                                            IPurchaseOrderRetList orderList = (IPurchaseOrderRetList)response.Detail;
                                            // Orders are handled one at a time in list order. Each
                                            // continue in the body below jumps straight to the
                                            // next orderIndex, because the try blocks between it
                                            // and this loop are not loops themselves.
                                            for (int orderIndex = 0; orderIndex <= orderList.Count - 1; orderIndex++)
                                            {
                                                // An exception that escapes the per-field guards,
                                                // such as one from GetAt, from the unguarded vendor
                                                // lookup in the plain branch, or from reading a line
                                                // entry at the top of the line loop, abandons only
                                                // this order and processing moves to the next one.
                                                try
                                                {
                                                    IPurchaseOrderRet order = orderList.GetAt(orderIndex);
                                                    // All three dates start at the value parsed from
                                                    // resource 4768, which acts as a not-set marker: the
                                                    // save step writes a date field only when the date
                                                    // differs from this value. Convert.ToDateTime parses
                                                    // the string with the current culture, and the save
                                                    // step parses it again the same way for the
                                                    // comparison.
                                                    DateTime timeModified = Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768));
                                                    DateTime txnDate = Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768));
                                                    DateTime dueDate = Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768));
                                                    // Each date is read in its own try, so a missing
                                                    // field whose access or GetValue throws leaves only
                                                    // that date at the marker and does not affect the
                                                    // other two.
                                                    try
                                                    {
                                                        timeModified = order.TimeModified.GetValue();
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    try
                                                    {
                                                        txnDate = order.TxnDate.GetValue();
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    try
                                                    {
                                                        dueDate = order.DueDate.GetValue();
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    // vendorListId is the QuickBooks ListID of the
                                                    // order's vendor and is the key compared against the
                                                    // Act! field named by MatchNameField in both lookup
                                                    // branches.
                                                    string vendorListId = "";
                                                    // contacts is the set the saved record will be
                                                    // linked to. Both branches either leave it non-empty
                                                    // or skip the order with continue, apart from the
                                                    // case where the alternate branch's outer catch
                                                    // swallows a failure and lets the order go on with
                                                    // contacts as last assigned.
                                                    ContactList contacts = null;
                                                    // useAlternateLookup selects the fuller matching
                                                    // path: a ListID lookup that can be widened by
                                                    // company name, with further fallbacks when nothing
                                                    // matches. Otherwise only a single ListID lookup is
                                                    // tried.
                                                    if (Service1.useAlternateLookup)
                                                    {
                                                        // companyName stays empty unless a contact was found
                                                        // and its CompanyField could be read; an empty name
                                                        // is what keeps the widened second lookup from
                                                        // running.
                                                        string companyName = "";
                                                        // This try wraps the whole alternate lookup. An
                                                        // exception not handled inside it is swallowed, and
                                                        // the order goes on to the type and line steps and
                                                        // the save step with contacts as last assigned,
                                                        // which is null if the very first lookup threw.
                                                        try
                                                        {
                                                            try
                                                            {
                                                                // An order whose VendorRef or ListID is missing
                                                                // throws here, and continue skips the order entirely
                                                                // because there is nothing to match contacts on.
                                                                vendorListId = order.VendorRef.ListID.GetValue();
                                                            }
                                                            catch
                                                            {
                                                                continue;
                                                            }
                                                            // The criteria column is resolved from
                                                            // MatchNameField once and reused for both the ListID
                                                            // and the company name comparisons below, so both
                                                            // values are tested against the same contact field.
                                                            CriteriaColumn criteriaColumn = Service1.actFramework.Lookups.GetCriteriaColumn(this.MatchNameField);
                                                            // A single equality criterion on that column; the
                                                            // lookup runs it and GetContacts(null) returns the
                                                            // contacts that matched.
                                                            Criteria[] criteriaArray = new Criteria[] { new Criteria(0, 0, 0, criteriaColumn, OperatorEnum.EqualTo, vendorListId) };
                                                            ContactLookup contactLookup = Service1.actFramework.Lookups.LookupContactsReplace(criteriaArray, true, true);
                                                            contacts = contactLookup.GetContacts(null);
                                                            // Only when at least one contact matched are the
                                                            // probe and the company name read, and both come
                                                            // from contacts[0], the first match.
                                                            if (contacts.Count != 0)
                                                            {
                                                                try
                                                                {
                                                                    // The value is read only as a test and the resulting
                                                                    // string is discarded. If the field read throws, or
                                                                    // it returns null so that ToString throws, the catch
                                                                    // hands the ListID and the matched contacts to
                                                                    // SyncQuickBooksContacts.
                                                                    this.ContactIdField.GetValue(contacts[0]).ToString();
                                                                }
                                                                catch
                                                                {
                                                                    try
                                                                    {
                                                                        // Any failure inside SyncQuickBooksContacts is
                                                                        // swallowed, so the order still proceeds with the
                                                                        // contacts already found.
                                                                        this.SyncQuickBooksContacts(vendorListId, contacts, sessionManager);
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                }
                                                                try
                                                                {
                                                                    // CompanyField is read from the first match; a null
                                                                    // value or a failed read leaves companyName empty
                                                                    // and the widened lookup is skipped.
                                                                    companyName = this.CompanyField.GetValue(contacts[0]).ToString();
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }
                                                            if (companyName != "")
                                                            {
                                                                // With a company name, the lookup is rerun with two
                                                                // criteria joined by Or on the same column: equal to
                                                                // the ListID or equal to the company name. Example:
                                                                // ListID "A1" matched one contact whose company is
                                                                // "Sample Co", so contacts whose match field holds
                                                                // "Sample Co" are now picked up as well, and
                                                                // contacts is replaced by this wider result.
                                                                criteriaArray = new Criteria[] { new Criteria(LogicalOperator.Or, 0, 0, criteriaColumn, OperatorEnum.EqualTo, vendorListId), new Criteria(0, 0, 0, criteriaColumn, OperatorEnum.EqualTo, companyName) };
                                                                contactLookup = Service1.actFramework.Lookups.LookupContactsReplace(criteriaArray, true, true);
                                                                contacts = contactLookup.GetContacts(null);
                                                            }
                                                            // This fallback runs when no contact has been found
                                                            // so far, which includes the case where the ListID
                                                            // lookup matched nothing and companyName therefore
                                                            // stayed empty.
                                                            if (contacts.Count == 0)
                                                            {
                                                                try
                                                                {
                                                                    // MultiLevel selects between two fallbacks:
                                                                    // QBListBrokenChild is given the ListID directly,
                                                                    // while the other path first asks QuickBooks through
                                                                    // the session for a name via QueryFirstCustomerName
                                                                    // and then searches Act! with that name through
                                                                    // LookupContacts.
                                                                    if (this.MultiLevel)
                                                                    {
                                                                        contacts = this.QBListBrokenChild(vendorListId);
                                                                    }
                                                                    else
                                                                    {
                                                                        string customerName = "";
                                                                        customerName = this.QueryFirstCustomerName(vendorListId, sessionManager);
                                                                        contacts = this.LookupContacts(customerName);
                                                                    }
                                                                    // If the fallback still yields no contact, the order
                                                                    // is skipped, so no record is written without at
                                                                    // least one linked contact on this path.
                                                                    if (contacts.Count == 0)
                                                                    {
                                                                        continue;
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    // Any exception in the fallback, including one from
                                                                    // QueryFirstCustomerName or a null result whose
                                                                    // Count is read, also skips the order.
                                                                    continue;
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // The plain path needs the ListID as well; a missing
                                                        // VendorRef or ListID throws here and skips the
                                                        // order.
                                                        try
                                                        {
                                                            vendorListId = order.VendorRef.ListID.GetValue();
                                                        }
                                                        catch
                                                        {
                                                            continue;
                                                        }
                                                        // One exact match on the MatchNameField column, with
                                                        // no company-name widening and no fallback. These
                                                        // lookup calls have no try of their own, so a lookup
                                                        // exception lands in the order-level catch and skips
                                                        // the order.
                                                        CriteriaColumn vendorColumn = Service1.actFramework.Lookups.GetCriteriaColumn(this.MatchNameField);
                                                        Criteria[] vendorCriteria = new Criteria[] { new Criteria(0, 0, 0, vendorColumn, OperatorEnum.EqualTo, vendorListId) };
                                                        ContactLookup vendorLookup = Service1.actFramework.Lookups.LookupContactsReplace(vendorCriteria, true, true);
                                                        contacts = vendorLookup.GetContacts(null);
                                                        // When no contact matches the ListID, the order is
                                                        // skipped and no record is created or changed for
                                                        // it.
                                                        if (contacts.Count == 0)
                                                        {
                                                            continue;
                                                        }
                                                    }
                                                    // orderType holds the transaction type as text and
                                                    // stays empty when the type cannot be read.
                                                    string orderType = "";
                                                    try
                                                    {
                                                        orderType = order.Type.GetValue().ToString();
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    // Two particular type strings, resources 4918 and
                                                    // 13922, are replaced with the values in resources
                                                    // 4928 and 13932 respectively; any other value is
                                                    // stored as read.
                                                    if (orderType == LocalizedStrings.StringResourceLookup.GetString(4918))
                                                    {
                                                        orderType = LocalizedStrings.StringResourceLookup.GetString(4928);
                                                    }
                                                    else if (orderType == LocalizedStrings.StringResourceLookup.GetString(13922))
                                                    {
                                                        orderType = LocalizedStrings.StringResourceLookup.GetString(13932);
                                                    }
                                                    // refNumber defaults to an empty string, while
                                                    // poNumber, read from the same RefNumber further
                                                    // down, defaults to resource 2570, so when RefNumber
                                                    // is missing the Number and PO fields receive
                                                    // different placeholders.
                                                    string refNumber = "";
                                                    try
                                                    {
                                                        refNumber = order.RefNumber.GetValue();
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    // totalAmount stays 0 when the amount cannot be
                                                    // read, and the save step converts that 0 to a
                                                    // decimal, so a missing total is stored as 0 rather
                                                    // than left unset.
                                                    double totalAmount = 0;
                                                    try
                                                    {
                                                        totalAmount = order.TotalAmount.GetValue();
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    string shipDate = "";
                                                    string vendorName = "";
                                                    // The vendor's full name is later written into the
                                                    // record's qb_s_CustomerName field; it stays empty
                                                    // when VendorRef or its FullName is missing.
                                                    try
                                                    {
                                                        vendorName = order.VendorRef.FullName.GetValue();
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    double balanceRemaining = 0;
                                                    try
                                                    {
                                                        balanceRemaining = 0;
                                                    }
                                                    catch
                                                    {
                                                        balanceRemaining = 0;
                                                    }
                                                    // Terms, ship method, PO number and class share the
                                                    // fallback resource 2570: the default is assigned
                                                    // before the read and assigned again in the catch,
                                                    // so a missing reference leaves that placeholder
                                                    // rather than an empty string.
                                                    string terms = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                    try
                                                    {
                                                        terms = order.TermsRef.FullName.GetValue();
                                                    }
                                                    catch
                                                    {
                                                        terms = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                    }
                                                    string shipVia = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                    try
                                                    {
                                                        shipVia = order.ShipMethodRef.FullName.GetValue();
                                                    }
                                                    catch
                                                    {
                                                        shipVia = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                    }
                                                    string salesRep = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                    try
                                                    {
                                                        salesRep = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                    }
                                                    catch
                                                    {
                                                        salesRep = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                    }
                                                    string poNumber = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                    try
                                                    {
                                                        // poNumber repeats RefNumber so it can be written to
                                                        // the separate PO field.
                                                        poNumber = order.RefNumber.GetValue();
                                                    }
                                                    catch
                                                    {
                                                        poNumber = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                    }
                                                    string className = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                    try
                                                    {
                                                        // A missing ClassRef throws on member access and
                                                        // leaves the placeholder from resource 2570.
                                                        className = order.ClassRef.FullName.GetValue();
                                                    }
                                                    catch
                                                    {
                                                        className = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                    }
                                                    string memo = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                    try
                                                    {
                                                        memo = order.Memo.GetValue();
                                                    }
                                                    catch
                                                    {
                                                        memo = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                    }
                                                    // These accumulators build one text column per line
                                                    // attribute, each starting from resource 5120. Every
                                                    // line processed appends exactly one row to each of
                                                    // the six item columns, the value plus NewLine or
                                                    // just NewLine when the value is missing, so row n
                                                    // of each item column describes the same line.
                                                    // Example: two lines, the second without a rate:
                                                    // prices ends with "12.5" and NewLine followed by a
                                                    // bare NewLine, while quantities ends with both
                                                    // quantities.
                                                    string itemDescs = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                    string itemNumbers = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                    string quantities = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                    string amounts = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                    string prices = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                    string units = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                    // The five custom columns follow a similar row rule,
                                                    // but their rows come from the line's data
                                                    // extensions matched against Custom1Name to
                                                    // Custom5Name, so a line can add more than one row
                                                    // to one of them.
                                                    string custom1Values = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                    string custom2Values = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                    string custom3Values = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                    string custom4Values = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                    string custom5Values = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                    IORPurchaseOrderLineRetList oRPurchaseOrderLineRetList = order.ORPurchaseOrderLineRetList;
                                                    // A purchase order with no line list skips this
                                                    // block, and the accumulators keep only their
                                                    // starting text.
                                                    if (oRPurchaseOrderLineRetList != null)
                                                    {
                                                        // Each entry is either a plain line or a line group,
                                                        // and both blocks below run for every entry: the
                                                        // group block adds one row per line inside a group,
                                                        // then the plain block adds one row for the entry
                                                        // itself. For a group entry whose
                                                        // PurchaseOrderLineRet is null, every read in the
                                                        // plain block throws and adds blank rows, so a group
                                                        // appears as its member rows followed by one empty
                                                        // row.
                                                        for (int j = 0; j <= oRPurchaseOrderLineRetList.Count - 1; j++)
                                                        {
                                                            // This read has no inner try: if GetAt throws here,
                                                            // the whole order is abandoned by the order-level
                                                            // catch, along with any rows already gathered.
                                                            IPurchaseOrderLineRet purchaseOrderLineRet = oRPurchaseOrderLineRetList.GetAt(j).PurchaseOrderLineRet;
                                                            // The line and custom value locals hold only the
                                                            // value most recently read for one attribute; what
                                                            // reaches the record is the accumulated column
                                                            // strings.
                                                            string lineDesc = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                            double lineQuantity = 0d;
                                                            string lineItemNumber = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                            double lineAmount = 0d;
                                                            double lineRate = 0;
                                                            string lineUnit = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                            string custom1Value = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                            string custom2Value = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                            string custom3Value = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                            string custom4Value = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                            string custom5Value = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                            // When PurchaseOrderLineGroupRet or its line list is
                                                            // null, the member access below throws and the catch
                                                            // skips the group block without appending any row.
                                                            // If GetAt throws partway through a group, the
                                                            // members already processed keep their rows and the
                                                            // rest of the group is dropped.
                                                            try
                                                            {
                                                                IPurchaseOrderLineRetList groupLines = oRPurchaseOrderLineRetList.GetAt(j).PurchaseOrderLineGroupRet.PurchaseOrderLineRetList;
                                                                for (int k = 0; k < groupLines.Count; k++)
                                                                {
                                                                    IPurchaseOrderLineRet groupLine = groupLines.GetAt(k);
                                                                    // Per-member flags record whether an extension with
                                                                    // each configured name was seen; a custom column
                                                                    // whose flag stays false gets one blank row after
                                                                    // the scan, so it still gains a row for this member.
                                                                    bool hasCustom1 = false;
                                                                    bool hasCustom2 = false;
                                                                    bool hasCustom3 = false;
                                                                    bool hasCustom4 = false;
                                                                    bool hasCustom5 = false;
                                                                    try
                                                                    {
                                                                        // DataExtRetList holds the member's data extensions.
                                                                        // If it is null, reading Count throws, the catch
                                                                        // below swallows it, all five flags stay false and
                                                                        // each custom column gets one blank row.
                                                                        for (int l = 0; l < groupLine.DataExtRetList.Count; l++)
                                                                        {
                                                                            // Each extension is compared against all five
                                                                            // configured names, so one extension name configured
                                                                            // for two columns fills both. If a member carries
                                                                            // two extensions with the same matching name, both
                                                                            // values are appended and that column gains two rows
                                                                            // for the member, while the item columns gain one.
                                                                            if (groupLine.DataExtRetList.GetAt(l).DataExtName.GetValue() == this.Custom1Name)
                                                                            {
                                                                                hasCustom1 = true;
                                                                                try
                                                                                {
                                                                                    custom1Value = groupLine.DataExtRetList.GetAt(l).DataExtValue.GetValue();
                                                                                    custom1Values = custom1Values + custom1Value + Environment.NewLine;
                                                                                }
                                                                                catch
                                                                                {
                                                                                    // A matching extension whose value cannot be read
                                                                                    // still adds a row, a blank one, and its flag is
                                                                                    // already set, so no second blank row is added after
                                                                                    // the scan.
                                                                                    custom1Values = custom1Values + Environment.NewLine;
                                                                                }
                                                                            }
                                                                            if (groupLine.DataExtRetList.GetAt(l).DataExtName.GetValue() == this.Custom2Name)
                                                                            {
                                                                                hasCustom2 = true;
                                                                                try
                                                                                {
                                                                                    custom2Value = groupLine.DataExtRetList.GetAt(l).DataExtValue.GetValue();
                                                                                    custom2Values = custom2Values + custom2Value + Environment.NewLine;
                                                                                }
                                                                                catch
                                                                                {
                                                                                    custom2Values = custom2Values + Environment.NewLine;
                                                                                }
                                                                            }
                                                                            if (groupLine.DataExtRetList.GetAt(l).DataExtName.GetValue() == this.Custom3Name)
                                                                            {
                                                                                hasCustom3 = true;
                                                                                try
                                                                                {
                                                                                    custom3Value = groupLine.DataExtRetList.GetAt(l).DataExtValue.GetValue();
                                                                                    custom3Values = custom3Values + custom3Value + Environment.NewLine;
                                                                                }
                                                                                catch
                                                                                {
                                                                                    custom3Values = custom3Values + Environment.NewLine;
                                                                                }
                                                                            }
                                                                            if (groupLine.DataExtRetList.GetAt(l).DataExtName.GetValue() == this.Custom4Name)
                                                                            {
                                                                                hasCustom4 = true;
                                                                                try
                                                                                {
                                                                                    custom4Value = groupLine.DataExtRetList.GetAt(l).DataExtValue.GetValue();
                                                                                    custom4Values = custom4Values + custom4Value + Environment.NewLine;
                                                                                }
                                                                                catch
                                                                                {
                                                                                    custom4Values = custom4Values + Environment.NewLine;
                                                                                }
                                                                            }
                                                                            if (groupLine.DataExtRetList.GetAt(l).DataExtName.GetValue() == this.Custom5Name)
                                                                            {
                                                                                hasCustom5 = true;
                                                                                try
                                                                                {
                                                                                    custom5Value = groupLine.DataExtRetList.GetAt(l).DataExtValue.GetValue();
                                                                                    custom5Values = custom5Values + custom5Value + Environment.NewLine;
                                                                                }
                                                                                catch
                                                                                {
                                                                                    custom5Values = custom5Values + Environment.NewLine;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                    // Padding step: each configured name that no
                                                                    // extension matched gets one empty row here.
                                                                    if (!hasCustom1)
                                                                    {
                                                                        custom1Values = custom1Values + Environment.NewLine;
                                                                    }
                                                                    if (!hasCustom2)
                                                                    {
                                                                        custom2Values = custom2Values + Environment.NewLine;
                                                                    }
                                                                    if (!hasCustom3)
                                                                    {
                                                                        custom3Values = custom3Values + Environment.NewLine;
                                                                    }
                                                                    if (!hasCustom4)
                                                                    {
                                                                        custom4Values = custom4Values + Environment.NewLine;
                                                                    }
                                                                    if (!hasCustom5)
                                                                    {
                                                                        custom5Values = custom5Values + Environment.NewLine;
                                                                    }
                                                                    // The item attributes of a group member are appended
                                                                    // in the same order and with the same blank-row rule
                                                                    // as for plain lines below, each in its own try so
                                                                    // one missing value does not stop the others.
                                                                    try
                                                                    {
                                                                        lineDesc = groupLine.Desc.GetValue();
                                                                        itemDescs = itemDescs + lineDesc + Environment.NewLine;
                                                                    }
                                                                    catch
                                                                    {
                                                                        itemDescs = itemDescs + Environment.NewLine;
                                                                    }
                                                                    try
                                                                    {
                                                                        // ItemRef.FullName is used as the item number; a
                                                                        // member without an item reference gets a blank row.
                                                                        lineItemNumber = groupLine.ItemRef.FullName.GetValue();
                                                                        itemNumbers = itemNumbers + lineItemNumber + Environment.NewLine;
                                                                    }
                                                                    catch
                                                                    {
                                                                        itemNumbers = itemNumbers + Environment.NewLine;
                                                                    }
                                                                    try
                                                                    {
                                                                        // Numbers are turned into text with double.ToString,
                                                                        // which uses the current culture, so decimal
                                                                        // separators in the stored quantity, amount and
                                                                        // price columns follow the service's culture
                                                                        // settings.
                                                                        lineQuantity = groupLine.Quantity.GetValue();
                                                                        quantities = quantities + lineQuantity.ToString() + Environment.NewLine;
                                                                    }
                                                                    catch
                                                                    {
                                                                        quantities = quantities + Environment.NewLine;
                                                                    }
                                                                    try
                                                                    {
                                                                        lineAmount = groupLine.Amount.GetValue();
                                                                        amounts = amounts + lineAmount.ToString() + Environment.NewLine;
                                                                    }
                                                                    catch
                                                                    {
                                                                        amounts = amounts + Environment.NewLine;
                                                                    }
                                                                    try
                                                                    {
                                                                        lineRate = groupLine.Rate.GetValue();
                                                                        prices = prices + lineRate.ToString() + Environment.NewLine;
                                                                    }
                                                                    catch
                                                                    {
                                                                        prices = prices + Environment.NewLine;
                                                                    }
                                                                    try
                                                                    {
                                                                        lineUnit = groupLine.UnitOfMeasure.GetValue();
                                                                        units = units + lineUnit + Environment.NewLine;
                                                                    }
                                                                    catch
                                                                    {
                                                                        units = units + Environment.NewLine;
                                                                    }
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }
                                                            // The same extension scan runs for the entry itself
                                                            // as a separate copy of the group logic, with its
                                                            // own flags, so group members and the entry each add
                                                            // their own custom rows.
                                                            try
                                                            {
                                                                bool lineHasCustom1 = false;
                                                                bool lineHasCustom2 = false;
                                                                bool lineHasCustom3 = false;
                                                                bool lineHasCustom4 = false;
                                                                bool lineHasCustom5 = false;
                                                                try
                                                                {
                                                                    // If purchaseOrderLineRet or its DataExtRetList is
                                                                    // null, reading Count throws at once, the flags stay
                                                                    // false, and each custom column is padded with one
                                                                    // blank row below.
                                                                    for (int m = 0; m < purchaseOrderLineRet.DataExtRetList.Count; m++)
                                                                    {
                                                                        // As in the group scan, a name configured for two
                                                                        // columns fills both, and two extensions with the
                                                                        // same matching name add two rows to that column for
                                                                        // this entry.
                                                                        if (purchaseOrderLineRet.DataExtRetList.GetAt(m).DataExtName.GetValue() == this.Custom1Name)
                                                                        {
                                                                            lineHasCustom1 = true;
                                                                            try
                                                                            {
                                                                                custom1Value = purchaseOrderLineRet.DataExtRetList.GetAt(m).DataExtValue.GetValue();
                                                                                custom1Values = custom1Values + custom1Value + Environment.NewLine;
                                                                            }
                                                                            catch
                                                                            {
                                                                                custom1Values = custom1Values + Environment.NewLine;
                                                                            }
                                                                        }
                                                                        if (purchaseOrderLineRet.DataExtRetList.GetAt(m).DataExtName.GetValue() == this.Custom2Name)
                                                                        {
                                                                            lineHasCustom2 = true;
                                                                            try
                                                                            {
                                                                                custom2Value = purchaseOrderLineRet.DataExtRetList.GetAt(m).DataExtValue.GetValue();
                                                                                custom2Values = custom2Values + custom2Value + Environment.NewLine;
                                                                            }
                                                                            catch
                                                                            {
                                                                                custom2Values = custom2Values + Environment.NewLine;
                                                                            }
                                                                        }
                                                                        if (purchaseOrderLineRet.DataExtRetList.GetAt(m).DataExtName.GetValue() == this.Custom3Name)
                                                                        {
                                                                            lineHasCustom3 = true;
                                                                            try
                                                                            {
                                                                                custom3Value = purchaseOrderLineRet.DataExtRetList.GetAt(m).DataExtValue.GetValue();
                                                                                custom3Values = custom3Values + custom3Value + Environment.NewLine;
                                                                            }
                                                                            catch
                                                                            {
                                                                                custom3Values = custom3Values + Environment.NewLine;
                                                                            }
                                                                        }
                                                                        if (purchaseOrderLineRet.DataExtRetList.GetAt(m).DataExtName.GetValue() == this.Custom4Name)
                                                                        {
                                                                            lineHasCustom4 = true;
                                                                            try
                                                                            {
                                                                                custom4Value = purchaseOrderLineRet.DataExtRetList.GetAt(m).DataExtValue.GetValue();
                                                                                custom4Values = custom4Values + custom4Value + Environment.NewLine;
                                                                            }
                                                                            catch
                                                                            {
                                                                                custom4Values = custom4Values + Environment.NewLine;
                                                                            }
                                                                        }
                                                                        if (purchaseOrderLineRet.DataExtRetList.GetAt(m).DataExtName.GetValue() == this.Custom5Name)
                                                                        {
                                                                            lineHasCustom5 = true;
                                                                            try
                                                                            {
                                                                                custom5Value = purchaseOrderLineRet.DataExtRetList.GetAt(m).DataExtValue.GetValue();
                                                                                custom5Values = custom5Values + custom5Value + Environment.NewLine;
                                                                            }
                                                                            catch
                                                                            {
                                                                                custom5Values = custom5Values + Environment.NewLine;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                // Padding step for the entry: configured names with
                                                                // no matching extension get one empty row.
                                                                if (!lineHasCustom1)
                                                                {
                                                                    custom1Values = custom1Values + Environment.NewLine;
                                                                }
                                                                if (!lineHasCustom2)
                                                                {
                                                                    custom2Values = custom2Values + Environment.NewLine;
                                                                }
                                                                if (!lineHasCustom3)
                                                                {
                                                                    custom3Values = custom3Values + Environment.NewLine;
                                                                }
                                                                if (!lineHasCustom4)
                                                                {
                                                                    custom4Values = custom4Values + Environment.NewLine;
                                                                }
                                                                if (!lineHasCustom5)
                                                                {
                                                                    custom5Values = custom5Values + Environment.NewLine;
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }
                                                            try
                                                            {
                                                                // Plain-line attributes. When purchaseOrderLineRet
                                                                // is null, as it can be for a group entry, each read
                                                                // throws and a blank row is added, so the entry
                                                                // still takes one row in every item column.
                                                                lineDesc = purchaseOrderLineRet.Desc.GetValue();
                                                                itemDescs = itemDescs + lineDesc + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                itemDescs = itemDescs + Environment.NewLine;
                                                            }
                                                            try
                                                            {
                                                                // The item number column takes ItemRef.FullName,
                                                                // matching the group member rule above.
                                                                lineItemNumber = purchaseOrderLineRet.ItemRef.FullName.GetValue();
                                                                itemNumbers = itemNumbers + lineItemNumber + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                itemNumbers = itemNumbers + Environment.NewLine;
                                                            }
                                                            try
                                                            {
                                                                // Quantity, amount and rate are converted with the
                                                                // current culture, the same as for group members.
                                                                lineQuantity = purchaseOrderLineRet.Quantity.GetValue();
                                                                quantities = quantities + lineQuantity.ToString() + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                quantities = quantities + Environment.NewLine;
                                                            }
                                                            try
                                                            {
                                                                lineAmount = purchaseOrderLineRet.Amount.GetValue();
                                                                amounts = amounts + lineAmount.ToString() + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                amounts = amounts + Environment.NewLine;
                                                            }
                                                            try
                                                            {
                                                                lineRate = purchaseOrderLineRet.Rate.GetValue();
                                                                prices = prices + lineRate.ToString() + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                prices = prices + Environment.NewLine;
                                                            }
                                                            try
                                                            {
                                                                lineUnit = purchaseOrderLineRet.UnitOfMeasure.GetValue();
                                                                units = units + lineUnit + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                units = units + Environment.NewLine;
                                                            }
                                                        }
                                                    }
                                                    // SaveMode is static state read after
                                                    // FindChangedInvoice returns. Resetting it here
                                                    // keeps the previous order's value from carrying
                                                    // over if the call leaves it unchanged; if it is
                                                    // still -1 afterwards, or holds any value other than
                                                    // 1, 2 or 3, neither branch runs and this order is
                                                    // not written.
                                                    Service1.SaveMode = -1;
                                                    try
                                                    {
                                                        // FindChangedInvoice receives the balance as text,
                                                        // the modified time, the order's TxnID, the matched
                                                        // contacts and the entity manager; its return value
                                                        // is used as the record in modes 2 and 3. A missing
                                                        // TxnID throws before the call, this try swallows
                                                        // it, and the order is not written.
                                                        CustomSubEntity customSubEntity = this.FindChangedInvoice(Convert.ToString(balanceRemaining), timeModified, order.TxnID.GetValue(), contacts, entityManager);
                                                        // Mode 3 leaves the record's fields as they are and
                                                        // only refreshes its contact links.
                                                        if (Service1.SaveMode == 3)
                                                        {
                                                            try
                                                            {
                                                                // A failure reading or rewriting the links is
                                                                // swallowed and the record keeps whatever state it
                                                                // had.
                                                                ContactList linkedContacts = customSubEntity.GetContacts(null);
                                                                // Links are rewritten only when the number of linked
                                                                // contacts differs from the number just matched; two
                                                                // lists of the same size but with different members
                                                                // are left unchanged. Example: the record links 1
                                                                // contact and the lookup found 2, so SetContacts
                                                                // replaces the links and Update saves them.
                                                                if (contacts.Count != linkedContacts.Count)
                                                                {
                                                                    customSubEntity.SetContacts(contacts);
                                                                    customSubEntity.Update();
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                        else if (Service1.SaveMode == 1 || Service1.SaveMode == 2)
                                                        {
                                                            // Mode 1 creates a new record from the entity
                                                            // manager, while mode 2 keeps the record
                                                            // FindChangedInvoice returned; both then receive the
                                                            // same full field write.
                                                            if (Service1.SaveMode == 1)
                                                            {
                                                                customSubEntity = entityManager.CreateCustomEntity();
                                                            }
                                                            // Contacts are linked before any field is written.
                                                            // The field block below sits in one try, so a
                                                            // failure on any unguarded field assignment skips
                                                            // the remaining fields and the Update call for this
                                                            // order.
                                                            customSubEntity.SetContacts(contacts);
                                                            try
                                                            {
                                                                try
                                                                {
                                                                    customSubEntity.Fields[Service1.qb_s_ShipDate, true] = Convert.ToDateTime(shipDate);
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                try
                                                                {
                                                                    // The sales tax field is set to 0 on every purchase
                                                                    // order record written through this path.
                                                                    customSubEntity.Fields[this.qb_s_SalesTax, true] = Convert.ToDecimal(0);
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                try
                                                                {
                                                                    customSubEntity.Fields[this.qb_s_BalanceRemaining, true] = Convert.ToDecimal(balanceRemaining);
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                // Each date is written only when it differs from the
                                                                // marker parsed again from resource 4768, so a date
                                                                // that could not be read leaves the field as it was;
                                                                // on a mode 2 record that keeps the earlier stored
                                                                // date.
                                                                if (dueDate != Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768)))
                                                                {
                                                                    customSubEntity.Fields[this.qb_s_DueDate, true] = dueDate;
                                                                }
                                                                if (timeModified != Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768)))
                                                                {
                                                                    customSubEntity.Fields[this.qb_s_DateModified, true] = timeModified;
                                                                }
                                                                if (txnDate != Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768)))
                                                                {
                                                                    customSubEntity.Fields[this.qb_s_Date, true] = txnDate;
                                                                }
                                                                // Type and number, like the terms, ship method, rep,
                                                                // PO and class assignments below, have no guard of
                                                                // their own; an exception from any of them ends the
                                                                // field block before Update.
                                                                customSubEntity.Fields[this.qb_s_Type, true] = orderType;
                                                                customSubEntity.Fields[this.qb_s_Number, true] = refNumber;
                                                                try
                                                                {
                                                                    customSubEntity.Fields[this.qb_s_Amount, true] = Convert.ToDecimal(totalAmount);
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                customSubEntity.Fields[this.qb_s_Terms, true] = terms;
                                                                customSubEntity.Fields[this.qb_s_ShipVia, true] = shipVia;
                                                                customSubEntity.Fields[this.qb_s_Rep, true] = salesRep;
                                                                customSubEntity.Fields[this.qb_s_PO, true] = poNumber;
                                                                customSubEntity.Fields[this.qb_s_Class, true] = className;
                                                                try
                                                                {
                                                                    // The TxnID goes into the qb_s_InvoiceID field, the
                                                                    // same identifier handed to FindChangedInvoice when
                                                                    // the record was chosen.
                                                                    customSubEntity.Fields[this.qb_s_InvoiceID, true] = order.TxnID.GetValue();
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                // The six item columns are stored as the multi-row
                                                                // strings built above, and their rows line up by
                                                                // position.
                                                                customSubEntity.Fields[this.qb_d_ItemDesc, true] = itemDescs;
                                                                customSubEntity.Fields[this.qb_d_ItemNum, true] = itemNumbers;
                                                                customSubEntity.Fields[this.qb_d_Qty, true] = quantities;
                                                                customSubEntity.Fields[this.qb_d_Price, true] = prices;
                                                                customSubEntity.Fields[this.qb_d_Amount, true] = amounts;
                                                                customSubEntity.Fields[this.qb_d_UM, true] = units;
                                                                // The vendor's full name is stored in the customer
                                                                // name field; it is empty when it could not be read.
                                                                customSubEntity.Fields[this.qb_s_CustomerName, true] = vendorName;
                                                                try
                                                                {
                                                                    // The five custom columns are set together in one
                                                                    // try, so if one assignment throws the later ones
                                                                    // are skipped while the earlier ones keep the values
                                                                    // just set.
                                                                    customSubEntity.Fields[this.qb_d_Custom1, true] = custom1Values;
                                                                    customSubEntity.Fields[this.qb_d_Custom2, true] = custom2Values;
                                                                    customSubEntity.Fields[this.qb_d_Custom3, true] = custom3Values;
                                                                    customSubEntity.Fields[this.qb_d_Custom4, true] = custom4Values;
                                                                    customSubEntity.Fields[this.qb_d_Custom5, true] = custom5Values;
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                try
                                                                {
                                                                    // IsFullyReceived chooses whether resource 13940 or
                                                                    // 13960 goes into qb_d_isActive; if the flag cannot
                                                                    // be read, the field is left as it was.
                                                                    if (order.IsFullyReceived.GetValue())
                                                                    {
                                                                        customSubEntity.Fields[this.qb_d_isActive, true] = LocalizedStrings.StringResourceLookup.GetString(13940);
                                                                    }
                                                                    else
                                                                    {
                                                                        customSubEntity.Fields[this.qb_d_isActive, true] = LocalizedStrings.StringResourceLookup.GetString(13960);
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                try
                                                                {
                                                                    // Memo is read straight from the order here; when it
                                                                    // is missing the field keeps its current value.
                                                                    customSubEntity.Fields[this.qb_Memo, true] = order.Memo.GetValue();
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                try
                                                                {
                                                                    // Each ship address part is read separately and
                                                                    // defaults to an empty string, so an address with
                                                                    // missing parts still reaches the format step.
                                                                    string addr1 = "";
                                                                    try
                                                                    {
                                                                        addr1 = order.ShipAddress.Addr1.GetValue();
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                    string addr2 = "";
                                                                    try
                                                                    {
                                                                        addr2 = order.ShipAddress.Addr2.GetValue();
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                    string addr3 = "";
                                                                    try
                                                                    {
                                                                        addr3 = order.ShipAddress.Addr3.GetValue();
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                    string addr4 = "";
                                                                    try
                                                                    {
                                                                        addr4 = order.ShipAddress.Addr4.GetValue();
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                    string city = "";
                                                                    try
                                                                    {
                                                                        city = order.ShipAddress.City.GetValue();
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                    string state = "";
                                                                    try
                                                                    {
                                                                        state = order.ShipAddress.State.GetValue();
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                    string postalCode = "";
                                                                    try
                                                                    {
                                                                        postalCode = order.ShipAddress.PostalCode.GetValue();
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                    string country = "";
                                                                    try
                                                                    {
                                                                        country = order.ShipAddress.Country.GetValue();
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                    // The address field is written only when the city is
                                                                    // non-empty; without a city the field keeps its
                                                                    // current value.
                                                                    if (city != "")
                                                                    {
                                                                        // Resource 5266 is formatted with eight arguments in
                                                                        // this order: Addr1, NewLine, Addr2, Addr3, City,
                                                                        // State, PostalCode, Country; the template alone
                                                                        // decides where each appears.
                                                                        customSubEntity.Fields[this.qb_d_Ship, true] = string.Format(LocalizedStrings.StringResourceLookup.GetString(5266), new object[] { addr1, Environment.NewLine, addr2, addr3, city, state, postalCode, country });
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                // Update then saves all fields set above; if it
                                                                // throws, the catch swallows the error and the loop
                                                                // moves on to the next order.
                                                                savedCount++;
                                                                customSubEntity.Update();
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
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
                    }
                }
                catch
                {
                }
            }
            catch
            {
            }
        }
    }
}
