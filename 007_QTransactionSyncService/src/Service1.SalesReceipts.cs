/*
 * Sales receipts are pulled from the accounting company file with a hand-built qbXML query and
 * paged through with the response iterator. Each receipt is stored as a custom sub-entity linked
 * to matching contacts. The receipt's customer ListID is matched against contact records, and some
 * fallbacks widen the search by company value or resolve the customer through another query.
 * Header values become single fields, while each line item, including lines inside item groups,
 * adds one row to several newline-separated column strings so that rows line up by position.
 * SaveMode is read right after FindChangedInvoice returns and chooses between creating an entity,
 * refreshing one, or only relinking its contacts.
 */
using System;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Timers;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Data;
using Keystroke.InteropQBFC8;
using Act.Framework;
using Act.Framework.Lookups;
using Act.Shared.Collections;
using Act.Framework.CustomEntities;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using System.Windows.Forms;
using QSales.Lic;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// Copies sales receipts from the accounting package into the custom sub-entity manager entityManager,
        /// attaching each one to its matched contacts. The strings fromDate and toDate are placed as-is inside
        /// the SalesReceiptQueryRq element, so together they must form that element's body. sessionManager must be
        /// an open session. Per-receipt failures are swallowed so the rest of the batch still runs.
        /// NoInlining keeps this method as its own stack frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SyncSalesReceipts(CustomSubEntityManager<CustomSubEntity> entityManager, string fromDate, string toDate,
            QBSessionManager sessionManager)
        {
            // Almost every step below has its own empty catch, so a failure usually skips only the
            // value, receipt or page where it happens. Only exceptions that escape all the nested
            // handlers reach the logging catch at the end of this method.
            try
            {
                logger.Log("Before Do Requests.");

                IMsgSetRequest msgz = NewQBMsgSetRequest(sessionManager, 6);
                // The queries below are sent as raw XML text through DoRequestsFromXMLString, and
                // that text carries its own onError="stopOnError" attribute on QBXMLMsgsRq.
                msgz.Attributes.OnError = ENRqOnError.roeStop;

                IMsgSetResponse me;

                // The qbXML version is taken from QBXMLVersion, so fromDate and toDate may only use elements
                // that version supports.
                string begin = string.Format(@"<?xml version=""1.0"" ?><?qbxml version=""{0}""?><QBXML><QBXMLMsgsRq onError=""stopOnError""><SalesReceiptQueryRq>", QBXMLVersion);
                // endz closes the three elements that begin opened, in reverse order. The
                // continuation request further down rebuilds exactly the same closing text.
                string endz = @"</SalesReceiptQueryRq></QBXMLMsgsRq></QBXML>";
                // The request body is a plain concatenation with no escaping or validation. For
                // example, with fromDate "A" and toDate "B" the sent text ends in
                // <SalesReceiptQueryRq>AB</SalesReceiptQueryRq></QBXMLMsgsRq></QBXML>, so
                // malformed pieces produce a malformed request.
                string nz = begin + fromDate + toDate + endz;
                // The text is sent over the open session and the parsed response set comes back.
                // If this call throws, for example because the session is not open, control jumps
                // to the final catch, the exception is logged and no receipt is processed.
                me = sessionManager.DoRequestsFromXMLString(nz);
                IResponseList reso = me.ResponseList;

                // firstTimeRun forces the while loop below to run once for the first response even
                // when no records remain. It also makes that first pass reuse the response already
                // fetched instead of sending a continuation request. It is declared outside the
                // for loop and is never set back to true.
                bool firstTimeRun = true;
                // rec1 counts the entities that reach the save step in the add/update branch. It
                // is incremented before Update is called, so a save that then fails is still
                // counted.
                int rec1 = 0;

                try
                {
                    // Index 0 is inspected here only to log whether the query succeeded, by
                    // searching the status text for the substring "Status Code = 0". If the list
                    // is empty or the status can't be read, the empty catch lets processing
                    // continue anyway.
                    IResponse resp = reso.GetAt(0);
                    // statusLog is appended to without any separator or newline, so messages from
                    // successive calls run together in that shared string.
                    statusLog += string.Format("XML Response Message = {0}", resp.StatusMessage);

                    if (resp.StatusMessage.Contains("Status Code = 0"))
                        logger.Log("Query is not too broad.");
                    else
                        logger.Log("Possibly returned to many results. Reduce the date range. Error: " + resp.StatusMessage);
                }
                catch
                {

                }
                // A failure while walking the response list is swallowed here. Receipts already
                // saved stay saved, and the method returns normally.
                try
                {
                    // Inside the while loop, reso is reassigned to each continuation page's list.
                    // The bound reso.Count is therefore read from whichever list was fetched most
                    // recently.
                    for (int Idx = 0; Idx <= reso.Count - 1; Idx++)
                    {
                        try
                        {
                            IResponse resp = reso.GetAt(Idx);

                            // The iteratorID is captured once, from the first response. Every
                            // continuation request for this query reuses it.
                            string iterID = resp.iteratorID;
                            // Paging continues while the last response reports remaining records.
                            // Example: the first page reports iteratorRemainingCount 250, so a
                            // Continue request is sent; when a later page reports 0, that page is
                            // still processed and then the loop ends.
                            while (firstTimeRun || resp.iteratorRemainingCount > 0)
                            {
                                // On every pass after the first, the next page is fetched before
                                // any records are processed. The first pass works on the response
                                // already read from the initial query.
                                if (!firstTimeRun)
                                {
                                    // Continuation requests resend the same body fromDate + toDate with the
                                    // iteratorID taken from the first response. The XML body must
                                    // therefore stay identical between pages, or the iterator no
                                    // longer refers to the same query.
                                    begin = string.Format(@"<?xml version=""1.0"" ?><?qbxml version=""{0}""?><QBXML><QBXMLMsgsRq onError=""stopOnError""><SalesReceiptQueryRq iterator=""Continue"" iteratorID=""{1}"">", QBXMLVersion, iterID);
                                    // The closing tags are rebuilt unchanged, and the same
                                    // fromDate and toDate strings go between the opening and
                                    // closing tags.
                                    endz = @"</SalesReceiptQueryRq></QBXMLMsgsRq></QBXML>";
                                    nz = begin + fromDate + toDate + endz;
                                    // A failure here, such as an expired iterator, is caught by
                                    // the catch around this response index. Paging then stops, and
                                    // receipts from earlier pages stay saved.
                                    me = sessionManager.DoRequestsFromXMLString(nz);
                                    reso = me.ResponseList;
                                    // Only the first response of each continuation page is read.
                                    // The request holds a single SalesReceiptQueryRq, so one
                                    // response is expected per page.
                                    resp = reso.GetAt(0);

                                }

                                // The flag is cleared after the continuation check, so the first
                                // pass never sends a Continue request.
                                if (firstTimeRun)
                                    firstTimeRun = false;

                                // The remaining count comes from whichever response is current:
                                // the initial one on the first pass, or the latest continuation
                                // page after that.
                                logger.Log("Record count remaining: " + resp.iteratorRemainingCount.ToString());
                                // A null Detail means this page carried no receipt records. The
                                // loop condition is still checked, so paging goes on if records
                                // remain.
                                if (resp.Detail != null)
                                {
                                    // Only responses typed as sales receipt query results are cast
                                    // and processed. Any other response type is skipped silently.
                                    ENResponseType respType = resp.Type.GetValue();
                                    if (respType == ENResponseType.rtSalesReceiptQueryRs)
                                    {
                                        ISalesReceiptRetList salesReceiptRetList = (ISalesReceiptRetList)resp.Detail;

                                        // Each receipt is handled on its own. Every continue
                                        // statement inside this loop skips to the next receipt,
                                        // and exceptions are swallowed per receipt.
                                        for (int R = 0; R <= salesReceiptRetList.Count - 1; R++)
                                        {
                                            try
                                            {
                                                ISalesReceiptRet salesReceiptRet;
                                                salesReceiptRet = salesReceiptRetList.GetAt(R);

                                                // This inner try wraps all of the receipt's
                                                // extraction and saving. An exception that escapes
                                                // the smaller handlers drops only this receipt.
                                                try
                                                {
                                                    // The three dates start at the same parsed
                                                    // "0001/1/1" value, which marks "not read". Near the
                                                    // save step each date is compared with that same
                                                    // parsed value, and a field is written only when a
                                                    // real date replaced it.
                                                    DateTime modifyDate = Convert.ToDateTime("0001/1/1");
                                                    DateTime txDate = Convert.ToDateTime("0001/1/1");
                                                    DateTime dueDate = Convert.ToDateTime("0001/1/1");
                                                    try
                                                    {
                                                        // If the time-modified value can't be read, the
                                                        // empty catch leaves modifyDate at the "not read"
                                                        // value. FindChangedInvoice then receives that value
                                                        // as the modification date.
                                                        modifyDate = salesReceiptRet.TimeModified.GetValue();
                                                    }
                                                    catch { }
                                                    try
                                                    {
                                                        txDate = salesReceiptRet.TxnDate.GetValue();
                                                    }
                                                    catch { }
                                                    try
                                                    {
                                                        dueDate = salesReceiptRet.DueDate.GetValue();
                                                    }
                                                    catch { }


                                                    // Despite its name, CustomerName is filled with the
                                                    // customer reference's ListID. It is that ListID
                                                    // that the lookups below compare against
                                                    // MatchNameField.
                                                    string CustomerName = "";
                                                    ContactList contactList = null;
                                                    string sType, sNumber;
                                                    double sAmount;
                                                    string sCustomerName, sShipDate;
                                                    double sBalanceRemaining;

                                                    string sTerms, sShipVia, sRep, sPO, sClass, sMemo, dItemDesc, dItemNum;
                                                    string dQty, dAmount, dRate, dUM;
                                                    string dCustom1, dCustom2, dCustom3, dCustom4, dCustom5;

                                                    // sRRetList and ClassFromLines are declared here and
                                                    // set again for each receipt once the customer match
                                                    // has succeeded.
                                                    IORSalesReceiptLineRetList sRRetList = null;
                                                    string ClassFromLines = "";
                                                    // With useAlternateLookup set, contact matching has
                                                    // several stages. First an exact match on the
                                                    // ListID; then, if the first match has a company
                                                    // value, a widened match on either value; then, if
                                                    // nothing is found, a fallback through MultiLevel
                                                    // handling.
                                                    if (useAlternateLookup)
                                                    {
                                                        // CustomServ stays empty unless a contact was found
                                                        // and its CompanyField could be read. While it is
                                                        // empty, the widened lookup is skipped.
                                                        string CustomServ = "";
                                                        try
                                                        {
                                                            try
                                                            {
                                                                // A receipt without a readable customer ListID can't
                                                                // be matched to any contact, so it is skipped.
                                                                CustomerName = salesReceiptRet.CustomerRef.ListID.GetValue();
                                                            }
                                                            catch
                                                            {
                                                                // A dialog is shown only when ShowErrorDialogs is
                                                                // set. If RefNumber can't be read here, the
                                                                // exception escapes this catch and is swallowed by
                                                                // the catch around the whole alternate-lookup block.
                                                                // In that case the continue is not reached and the
                                                                // receipt goes on with contactList still null.
                                                                if (ShowErrorDialogs)
                                                                {

                                                                    MessageBox.Show($"Could not find Customer on Invoice # {salesReceiptRet.RefNumber.GetValue()}");
                                                                }
                                                                continue;
                                                            }

                                                            // The criteria column is resolved from
                                                            // MatchNameField, so the configured contact field is
                                                            // the one compared with the ListID.
                                                            CriteriaColumn customerNameCrit = actFramework.Lookups.GetCriteriaColumn(MatchNameField);
                                                            // A single criterion compares the column with the
                                                            // ListID, and LogicalOperator.End closes the
                                                            // criteria list.
                                                            var lookupContact = actFramework.Lookups.LookupContactsReplace(new Criteria[] { new Criteria(LogicalOperator.End, 0, 0, customerNameCrit, OperatorEnum.EqualTo, CustomerName) }, true, true);
                                                            contactList = lookupContact.GetContacts(null);

                                                            // Only the first matched contact is checked below,
                                                            // both for its contact ID and for its company value.
                                                            if (contactList.Count != 0)
                                                            {
                                                                try
                                                                {
                                                                    // The value read here is never used. Reading
                                                                    // ContactIdField only tests whether the first
                                                                    // contact has a usable ID, and a failure is what
                                                                    // triggers SyncQuickBooksContacts.
                                                                    var checkID = ContactIdField.GetValue(contactList[0]).ToString();

                                                                }
                                                                catch
                                                                {
                                                                    try
                                                                    {
                                                                        // This is reached only when ContactIdField can't be
                                                                        // read from the first contact. Any failure of the
                                                                        // sync is ignored and matching continues.
                                                                        SyncQuickBooksContacts(CustomerName, contactList, sessionManager);

                                                                    }
                                                                    catch { }
                                                                }
                                                                try
                                                                {
                                                                    // The first contact's CompanyField becomes
                                                                    // CustomServ. If the field is missing or null,
                                                                    // ToString throws, the catch leaves CustomServ
                                                                    // empty, and the widened lookup is skipped.
                                                                    CustomServ = CompanyField.GetValue(contactList[0]).ToString();
                                                                }
                                                                catch
                                                                {

                                                                }
                                                            }
                                                            // The lookup is widened to contacts whose match
                                                            // column equals either value. Example: ListID "X"
                                                            // with company value "Y" matches contacts whose
                                                            // column is "X" or "Y", and the result replaces the
                                                            // first list.
                                                            if (CustomServ != "")
                                                            {
                                                                // LogicalOperator.Or joins the first criterion to
                                                                // the second, and End closes the list. Both criteria
                                                                // test the same customerNameCrit column.
                                                                lookupContact = actFramework.Lookups.LookupContactsReplace(new Criteria[] { new Criteria(LogicalOperator.Or, 0, 0, customerNameCrit, OperatorEnum.EqualTo, CustomerName),
                                                            new Criteria(LogicalOperator.End, 0, 0, customerNameCrit, OperatorEnum.EqualTo, CustomServ)},true, true);
                                                                contactList = lookupContact.GetContacts(null);
                                                            }
                                                            // Nothing matched on the ListID or the company
                                                            // value, so the receipt is resolved through the
                                                            // parent-customer fallbacks. If those also find
                                                            // nothing, the receipt is skipped.
                                                            if (contactList.Count == 0)
                                                            {
                                                                // look for match and attach

                                                                try
                                                                {
                                                                    // MultiLevel chooses the fallback: QBListBrokenChild
                                                                    // works from the ListID directly, while the other
                                                                    // path first asks QueryFirstCustomerName over the
                                                                    // session for a value to search by.
                                                                    if (MultiLevel)
                                                                    {
                                                                        contactList = QBListBrokenChild(CustomerName);

                                                                    }
                                                                    else
                                                                    {
                                                                        string ParentView = "";
                                                                        // The value returned by QueryFirstCustomerName is
                                                                        // passed straight to LookupContacts. No check is
                                                                        // made whether it is empty.
                                                                        ParentView = QueryFirstCustomerName(CustomerName, sessionManager);
                                                                        contactList = LookupContacts(ParentView);
                                                                    }
                                                                    // If the fallback still finds no contacts, the
                                                                    // receipt is skipped, because there is nothing to
                                                                    // attach the entity to.
                                                                    if (contactList.Count == 0)
                                                                        continue;
                                                                }
                                                                catch
                                                                {
                                                                    // A failure in either fallback also skips the
                                                                    // receipt, and no entity is written for it.
                                                                    continue;
                                                                }
                                                            }
                                                        }
                                                        catch { }

                                                    }
                                                    else
                                                    {

                                                        // Without useAlternateLookup there is a single exact
                                                        // lookup on the ListID, with no company widening and
                                                        // no fallback.
                                                        try
                                                        {
                                                            CustomerName = salesReceiptRet.CustomerRef.ListID.GetValue();
                                                        }
                                                        catch
                                                        {
                                                            if (ShowErrorDialogs)
                                                            {

                                                                // If RefNumber can't be read inside this catch, the
                                                                // exception escapes to the catch around the receipt.
                                                                // The receipt is then skipped just as the continue
                                                                // would skip it.
                                                                MessageBox.Show($"Could not find Customer on Invoice # {salesReceiptRet.RefNumber.GetValue()}");
                                                            }
                                                            continue;
                                                        }

                                                        // This uses the same criteria column and
                                                        // single-criterion lookup as the first step of the
                                                        // alternate path.
                                                        CriteriaColumn customerNameCrit = actFramework.Lookups.GetCriteriaColumn(MatchNameField);
                                                        var lookupContact = actFramework.Lookups.LookupContactsReplace(new Criteria[] { new Criteria(LogicalOperator.End, 0, 0, customerNameCrit, OperatorEnum.EqualTo, CustomerName) }, true, true);
                                                        contactList = lookupContact.GetContacts(null);
                                                        // If no contact matches, the receipt is skipped
                                                        // before any field values are read.
                                                        if (contactList.Count == 0)
                                                        {
                                                            continue;
                                                        }
                                                    }

                                                    // The type value's ToString text is mapped onto two
                                                    // labels: "Invoice" and "SalesOrder" become
                                                    // "Invoice$", while "CreditMemo" and "SalesReceipt"
                                                    // become "Credit$". Any other text is stored
                                                    // unchanged.
                                                    sType = salesReceiptRet.Type.GetValue().ToString();
                                                    if (sType == "Invoice")
                                                        sType = "Invoice$";
                                                    else if (sType == "SalesOrder")
                                                        sType = "Invoice$";
                                                    else if (sType == "CreditMemo")
                                                        sType = "Credit$";
                                                    else if (sType == "SalesReceipt")
                                                        sType = "Credit$";

                                                    // The reference number stays empty if it can't be
                                                    // read. It is written to the entity as an empty
                                                    // string.
                                                    sNumber = "";
                                                    try
                                                    {
                                                        sNumber = salesReceiptRet.RefNumber.GetValue();
                                                    }
                                                    catch { }

                                                    sAmount = 0;
                                                    try
                                                    {
                                                        // The amount is the subtotal plus sales tax.
                                                        // Example: a subtotal of 100 and tax of 8.25 give
                                                        // 108.25. If the tax can't be read, the catch falls
                                                        // back to the subtotal alone.
                                                        sAmount = salesReceiptRet.Subtotal.GetValue() + salesReceiptRet.SalesTaxTotal.GetValue();
                                                    }
                                                    catch
                                                    {
                                                        // If the subtotal itself can't be read, this read
                                                        // throws from inside the catch. The exception
                                                        // propagates to the catch around the receipt, and
                                                        // the receipt is skipped.
                                                        sAmount = salesReceiptRet.Subtotal.GetValue();
                                                    }

                                                    // The customer's full name is kept separately from
                                                    // CustomerName, which holds the ListID. It is
                                                    // written to the entity as the visible customer
                                                    // name.
                                                    sCustomerName = "";
                                                    try
                                                    {
                                                        sCustomerName = salesReceiptRet.CustomerRef.FullName.GetValue();

                                                    }
                                                    catch { }

                                                    // The ship date is kept as short-date text and
                                                    // parsed back with Convert.ToDateTime at the save
                                                    // step. Both conversions use the current culture,
                                                    // and an empty string fails to parse, so the
                                                    // ship-date field is skipped.
                                                    sShipDate = "";
                                                    try
                                                    {
                                                        sShipDate = salesReceiptRet.ShipDate.GetValue().ToShortDateString();
                                                    }
                                                    catch { }

                                                    // sBalanceRemaining stays 0 along every path here.
                                                    // FindChangedInvoice therefore receives "0" and the
                                                    // entity's balance field is written as 0.
                                                    sBalanceRemaining = 0;
                                                    try
                                                    {
                                                        sBalanceRemaining = 0;
                                                    }
                                                    catch
                                                    {
                                                        sBalanceRemaining = 0;
                                                    }


                                                    // sTerms, sShipVia and sPO stay empty along every
                                                    // path. They are written to the entity as empty
                                                    // strings.
                                                    sTerms = "";
                                                    try
                                                    {
                                                        sTerms = "";
                                                    }
                                                    catch
                                                    {
                                                        sTerms = "";
                                                    }

                                                    sShipVia = "";
                                                    try
                                                    {
                                                        sShipVia = "";
                                                    }
                                                    catch
                                                    {
                                                        sShipVia = "";
                                                    }

                                                    // If the receipt has no sales rep or it can't be
                                                    // read, the rep is stored as an empty string.
                                                    sRep = "";
                                                    try
                                                    {
                                                        sRep = salesReceiptRet.SalesRepRef.FullName.GetValue();
                                                    }
                                                    catch
                                                    {
                                                        sRep = "";
                                                    }

                                                    sPO = "";
                                                    try
                                                    {
                                                        sPO = "";
                                                    }
                                                    catch
                                                    {
                                                        sPO = "";
                                                    }

                                                    // The receipt-level class name is later prefixed to
                                                    // the class names collected from the lines, when the
                                                    // class field is written.
                                                    sClass = "";
                                                    try
                                                    {
                                                        sClass = salesReceiptRet.ClassRef.FullName.GetValue();
                                                    }
                                                    catch
                                                    {
                                                        sClass = "";
                                                    }

                                                    // If the memo can't be read, it becomes an empty
                                                    // string.
                                                    sMemo = "";
                                                    try
                                                    {
                                                        sMemo = salesReceiptRet.Memo.GetValue();
                                                    }
                                                    catch
                                                    {
                                                        sMemo = "";
                                                    }

                                                    // These strings are column accumulators for the line
                                                    // items. Each line adds one value plus a newline, so
                                                    // the nth row of every column belongs to the same
                                                    // line. Example: quantities 2 and 5 give dQty "2" +
                                                    // NewLine + "5" + NewLine, and a line without a
                                                    // quantity adds an empty row.
                                                    dItemDesc = "";
                                                    dItemNum = "";
                                                    dQty = "";
                                                    dAmount = "";
                                                    dRate = "";
                                                    dUM = "";
                                                    dCustom1 = "";
                                                    dCustom2 = "";
                                                    dCustom3 = "";
                                                    dCustom4 = "";
                                                    dCustom5 = "";

                                                    // The line list may be null, for example for a
                                                    // receipt with no lines. In that case every column
                                                    // string stays empty.
                                                    sRRetList = salesReceiptRet.ORSalesReceiptLineRetList;
                                                    ClassFromLines = "";

                                                    if (sRRetList != null)
                                                    {
                                                        // Each entry in this list can be a plain line or an
                                                        // item group. Both shapes are tried in turn, and
                                                        // whichever one can't be read is skipped by its
                                                        // catch.
                                                        for (int k = 0; k <= sRRetList.Count - 1; k++)
                                                        {
                                                            // For a group entry, SalesReceiptLineRet may be
                                                            // null. The plain-line reads below then fail one by
                                                            // one, and each catch adds an empty row, so a group
                                                            // also adds one blank row per column after its
                                                            // member rows.
                                                            ISalesReceiptLineRet sLRetLine = sRRetList.GetAt(k).SalesReceiptLineRet;


                                                            // These temporaries hold the value last read and are
                                                            // shared by the group section and the plain-line
                                                            // section of this entry.
                                                            string tmpItemDesc = "";
                                                            double tmpQty = 0;
                                                            string tmpItemNumber = "";
                                                            double tmpPrice = 0;
                                                            double tmpAmount = 0;
                                                            string tmpUM = "";
                                                            // For a plain line, reading the group member fails
                                                            // at once. This catch then adds nothing, and only
                                                            // the plain-line section below adds rows.
                                                            try //grab group items
                                                            {
                                                                var itemGroup = sRRetList.GetAt(k).SalesReceiptLineGroupRet.SalesReceiptLineRetList;

                                                                // Each member of the group adds rows to the columns
                                                                // in the same order as a plain line, so group
                                                                // members appear as consecutive rows.
                                                                for (int li = 0; li < itemGroup.Count; li++)
                                                                {
                                                                    var itemGRP = itemGroup.GetAt(li);
                                                                    try
                                                                    {
                                                                        // One flag per custom column records whether this
                                                                        // group member supplied a value. A column with no
                                                                        // value gets a single empty row after the scan,
                                                                        // which keeps the rows aligned.
                                                                        bool FoundOneInLoop = false;
                                                                        bool FoundTwoInLoop = false;
                                                                        bool FoundThreeInLoop = false;
                                                                        bool FoundFourInLoop = false;
                                                                        bool FoundFiveInLoop = false;

                                                                        try //extended data
                                                                        {

                                                                            // Each extension entry is compared against all five
                                                                            // configured custom names. An entry whose name
                                                                            // matches appends its value, so a column gets one
                                                                            // row for every matching entry.
                                                                            for (int eI = 0; eI < itemGRP.DataExtRetList.Count; eI++) //grab Customs
                                                                            {
                                                                                try
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        // Example: if Custom1Name is "Color" and this entry
                                                                                        // is Color=Red, then dCustom1 gains "Red" plus a
                                                                                        // newline and FoundOneInLoop becomes true, so no
                                                                                        // blank row is added for this member.
                                                                                        if (itemGRP.DataExtRetList.GetAt(eI).DataExtName.GetValue() == Custom1Name)
                                                                                        {
                                                                                            dCustom1 = dCustom1 + itemGRP.DataExtRetList.GetAt(eI).DataExtValue.GetValue() + Environment.NewLine;
                                                                                            FoundOneInLoop = true;
                                                                                        }
                                                                                    }
                                                                                    catch
                                                                                    {
                                                                                        // When the name or value can't be read, an empty row
                                                                                        // is appended to this column in place of a value.
                                                                                        dCustom1 = dCustom1 + "" + Environment.NewLine;
                                                                                    }
                                                                                    try
                                                                                    {
                                                                                        if (itemGRP.DataExtRetList.GetAt(eI).DataExtName.GetValue() == Custom2Name)
                                                                                        {
                                                                                            dCustom2 = dCustom2 + itemGRP.DataExtRetList.GetAt(eI).DataExtValue.GetValue() + Environment.NewLine;
                                                                                            FoundTwoInLoop = true;
                                                                                        }
                                                                                    }
                                                                                    catch
                                                                                    {
                                                                                        dCustom2 = dCustom2 + "" + Environment.NewLine;
                                                                                    }
                                                                                    try
                                                                                    {
                                                                                        if (itemGRP.DataExtRetList.GetAt(eI).DataExtName.GetValue() == Custom3Name)
                                                                                        {
                                                                                            dCustom3 = dCustom3 + itemGRP.DataExtRetList.GetAt(eI).DataExtValue.GetValue() + Environment.NewLine;
                                                                                            FoundThreeInLoop = true;
                                                                                        }
                                                                                    }
                                                                                    catch
                                                                                    {
                                                                                        dCustom3 = dCustom3 + "" + Environment.NewLine;
                                                                                    }
                                                                                    try
                                                                                    {
                                                                                        if (itemGRP.DataExtRetList.GetAt(eI).DataExtName.GetValue() == Custom4Name)
                                                                                        {
                                                                                            dCustom4 = dCustom4 + itemGRP.DataExtRetList.GetAt(eI).DataExtValue.GetValue() + Environment.NewLine;
                                                                                            FoundFourInLoop = true;
                                                                                        }
                                                                                    }
                                                                                    catch
                                                                                    {
                                                                                        dCustom4 = dCustom4 + "" + Environment.NewLine;
                                                                                    }
                                                                                    try
                                                                                    {
                                                                                        if (itemGRP.DataExtRetList.GetAt(eI).DataExtName.GetValue() == Custom5Name)
                                                                                        {
                                                                                            dCustom5 = dCustom5 + itemGRP.DataExtRetList.GetAt(eI).DataExtValue.GetValue() + Environment.NewLine;
                                                                                            FoundFiveInLoop = true;
                                                                                        }
                                                                                    }
                                                                                    catch
                                                                                    {
                                                                                        dCustom5 = dCustom5 + "" + Environment.NewLine;
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                            }

                                                                        }
                                                                        catch { }
                                                                        // A blank row is appended for each custom column
                                                                        // that got no value from this member's extension
                                                                        // entries, including when DataExtRetList itself was
                                                                        // unreadable.
                                                                        if (!FoundOneInLoop)
                                                                            dCustom1 = dCustom1 + "" + Environment.NewLine;
                                                                        if (!FoundTwoInLoop)
                                                                            dCustom2 = dCustom2 + "" + Environment.NewLine;
                                                                        if (!FoundThreeInLoop)
                                                                            dCustom3 = dCustom3 + "" + Environment.NewLine;
                                                                        if (!FoundFourInLoop)
                                                                            dCustom4 = dCustom4 + "" + Environment.NewLine;
                                                                        if (!FoundFiveInLoop)
                                                                            dCustom5 = dCustom5 + "" + Environment.NewLine;
                                                                    }
                                                                    catch
                                                                    {
                                                                    }

                                                                    // As with the custom columns, an unreadable
                                                                    // description still appends a newline, so the
                                                                    // description column keeps one row for each member.
                                                                    try //desc
                                                                    {
                                                                        tmpItemDesc = itemGRP.Desc.GetValue();
                                                                        dItemDesc = dItemDesc + tmpItemDesc + Environment.NewLine; ;
                                                                    }
                                                                    catch
                                                                    {
                                                                        dItemDesc += Environment.NewLine;
                                                                    }

                                                                    // The item's full name goes into the item-number
                                                                    // column, and an empty row is added when there is no
                                                                    // item reference.
                                                                    try //item ref
                                                                    {
                                                                        tmpItemNumber = itemGRP.ItemRef.FullName.GetValue();
                                                                        dItemNum = dItemNum + tmpItemNumber + Environment.NewLine;
                                                                    }
                                                                    catch
                                                                    {
                                                                        dItemNum += Environment.NewLine;
                                                                    }
                                                                    // The quantity is written with double.ToString under
                                                                    // the current culture.
                                                                    try //qty
                                                                    {
                                                                        tmpQty = itemGRP.Quantity.GetValue();
                                                                        dQty = dQty + tmpQty.ToString() + Environment.NewLine;
                                                                    }
                                                                    catch
                                                                    {
                                                                        dQty += Environment.NewLine;
                                                                    }
                                                                    // Amounts are stored as text in the per-line column.
                                                                    // The receipt total is written separately as a
                                                                    // decimal.
                                                                    try //amount
                                                                    {
                                                                        tmpAmount = itemGRP.Amount.GetValue();
                                                                        dAmount = dAmount + tmpAmount.ToString() + Environment.NewLine;
                                                                    }
                                                                    catch
                                                                    {
                                                                        dAmount += Environment.NewLine;
                                                                    }
                                                                    // The rate column is filled only when the rate
                                                                    // variant of ORRate is present. Otherwise the column
                                                                    // gets an empty row.
                                                                    try //rate
                                                                    {
                                                                        tmpPrice = itemGRP.ORRate.Rate.GetValue();
                                                                        dRate = dRate + tmpPrice.ToString() + Environment.NewLine;
                                                                    }
                                                                    catch
                                                                    {
                                                                        dRate += Environment.NewLine;
                                                                    }
                                                                    // The unit-of-measure column gets an empty row when
                                                                    // the line has no unit.
                                                                    try //UM
                                                                    {
                                                                        tmpUM = itemGRP.UnitOfMeasure.GetValue();
                                                                        dUM = dUM + tmpUM + Environment.NewLine;
                                                                    }
                                                                    catch
                                                                    {
                                                                        dUM += Environment.NewLine;
                                                                    }

                                                                    // Line classes are appended to ClassFromLines with
                                                                    // no separator and no row alignment. Lines without a
                                                                    // class add nothing here.
                                                                    try
                                                                    {
                                                                        string TempItemClass = "";

                                                                        TempItemClass = itemGRP.ClassRef.FullName.GetValue();
                                                                        // Example: line classes "A" and "B" give "AB", and a
                                                                        // receipt-level class "H" later makes the stored
                                                                        // class "HAB".
                                                                        ClassFromLines = ClassFromLines + TempItemClass;

                                                                    }
                                                                    catch { }

                                                                }
                                                            }
                                                            catch { }

                                                            // The plain-line section repeats the group member's
                                                            // custom-column handling, using its own flags for
                                                            // this single line.
                                                            try
                                                            {
                                                                bool tmpCustom1Found = false;
                                                                bool tmpCustom2Found = false;
                                                                bool tmpCustom3Found = false;
                                                                bool tmpCustom4Found = false;
                                                                bool tmpCustom5Found = false;
                                                                try
                                                                {
                                                                    // For a group entry, sLRetLine is null, so this read
                                                                    // throws. The catch then leaves all five flags
                                                                    // false, and one blank row is added to each custom
                                                                    // column.
                                                                    for (int eI = 0; eI < sLRetLine.DataExtRetList.Count; eI++)
                                                                    {
                                                                        try
                                                                        {

                                                                            try
                                                                            {
                                                                                // A matching extension entry on the line appends its
                                                                                // value and sets the flag that suppresses the blank
                                                                                // row.
                                                                                if (sLRetLine.DataExtRetList.GetAt(eI).DataExtName.GetValue() == Custom1Name)
                                                                                {
                                                                                    dCustom1 = dCustom1 + sLRetLine.DataExtRetList.GetAt(eI).DataExtValue.GetValue() + Environment.NewLine;
                                                                                    tmpCustom1Found = true;
                                                                                }
                                                                            }
                                                                            catch
                                                                            {
                                                                                // An entry that can't be read adds an empty row to
                                                                                // the column.
                                                                                dCustom1 = dCustom1 + "" + Environment.NewLine;
                                                                            }
                                                                            try
                                                                            {
                                                                                if (sLRetLine.DataExtRetList.GetAt(eI).DataExtName.GetValue() == Custom2Name)
                                                                                {
                                                                                    dCustom2 = dCustom2 + sLRetLine.DataExtRetList.GetAt(eI).DataExtValue.GetValue() + Environment.NewLine;
                                                                                    tmpCustom2Found = true;
                                                                                }
                                                                            }
                                                                            catch
                                                                            {
                                                                                dCustom2 = dCustom2 + "" + Environment.NewLine;
                                                                            }
                                                                            try
                                                                            {
                                                                                if (sLRetLine.DataExtRetList.GetAt(eI).DataExtName.GetValue() == Custom3Name)
                                                                                {
                                                                                    dCustom3 = dCustom3 + sLRetLine.DataExtRetList.GetAt(eI).DataExtValue.GetValue() + Environment.NewLine;
                                                                                    tmpCustom3Found = true;
                                                                                }
                                                                            }
                                                                            catch
                                                                            {
                                                                                dCustom3 = dCustom3 + "" + Environment.NewLine;
                                                                            }
                                                                            try
                                                                            {
                                                                                if (sLRetLine.DataExtRetList.GetAt(eI).DataExtName.GetValue() == Custom4Name)
                                                                                {
                                                                                    dCustom4 = dCustom4 + sLRetLine.DataExtRetList.GetAt(eI).DataExtValue.GetValue() + Environment.NewLine;
                                                                                    tmpCustom4Found = true;
                                                                                }
                                                                            }
                                                                            catch
                                                                            {
                                                                                dCustom4 = dCustom4 + "" + Environment.NewLine;
                                                                            }
                                                                            try
                                                                            {
                                                                                if (sLRetLine.DataExtRetList.GetAt(eI).DataExtName.GetValue() == Custom5Name)
                                                                                {
                                                                                    dCustom5 = dCustom5 + sLRetLine.DataExtRetList.GetAt(eI).DataExtValue.GetValue() + Environment.NewLine;
                                                                                    tmpCustom5Found = true;
                                                                                }
                                                                            }
                                                                            catch
                                                                            {
                                                                                dCustom5 = dCustom5 + "" + Environment.NewLine;
                                                                            }
                                                                        }
                                                                        catch { }
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                // The same blank-row rule as for group members
                                                                // applies here. Each custom column without a value
                                                                // from this line gains one empty row.
                                                                if (!tmpCustom1Found) dCustom1 = dCustom1 + "" + Environment.NewLine;
                                                                if (!tmpCustom2Found) dCustom2 = dCustom2 + "" + Environment.NewLine;
                                                                if (!tmpCustom3Found) dCustom3 = dCustom3 + "" + Environment.NewLine;
                                                                if (!tmpCustom4Found) dCustom4 = dCustom4 + "" + Environment.NewLine;
                                                                if (!tmpCustom5Found) dCustom5 = dCustom5 + "" + Environment.NewLine;

                                                            }
                                                            catch
                                                            {
                                                            }

                                                            // The plain-line fields follow, in the same order
                                                            // and with the same empty-row fallbacks as the group
                                                            // members above.
                                                            try //grab item desc
                                                            {
                                                                tmpItemDesc = sLRetLine.Desc.GetValue();
                                                                dItemDesc = dItemDesc + tmpItemDesc + Environment.NewLine; ;
                                                            }
                                                            catch
                                                            {
                                                                dItemDesc += Environment.NewLine;
                                                            }

                                                            try // item ref
                                                            {
                                                                tmpItemNumber = sLRetLine.ItemRef.FullName.GetValue();
                                                                dItemNum = dItemNum + tmpItemNumber + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                dItemNum += Environment.NewLine;
                                                            }
                                                            // The quantity, amount and rate are converted with
                                                            // double.ToString, while the description, item and
                                                            // unit are appended as returned.
                                                            try //qty
                                                            {
                                                                tmpQty = sLRetLine.Quantity.GetValue();
                                                                dQty = dQty + tmpQty.ToString() + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                dQty += Environment.NewLine;
                                                            }
                                                            try //amount
                                                            {
                                                                tmpAmount = sLRetLine.Amount.GetValue();
                                                                dAmount = dAmount + tmpAmount.ToString() + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                dAmount += Environment.NewLine;
                                                            }
                                                            try //rate
                                                            {
                                                                tmpPrice = sLRetLine.ORRate.Rate.GetValue();
                                                                dRate = dRate + tmpPrice.ToString() + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                dRate += Environment.NewLine;
                                                            }
                                                            try //UM
                                                            {
                                                                tmpUM = sLRetLine.UnitOfMeasure.GetValue();
                                                                dUM = dUM + tmpUM + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                dUM += Environment.NewLine;
                                                            }
                                                            // The plain line's class is appended to
                                                            // ClassFromLines in the same way as the group
                                                            // members' classes.
                                                            try
                                                            {
                                                                string TempItemClass = "";

                                                                TempItemClass = sLRetLine.ClassRef.FullName.GetValue();
                                                                ClassFromLines = ClassFromLines + TempItemClass;

                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                    // SaveMode is reset before FindChangedInvoice, so no
                                                    // value left over from an earlier receipt can choose
                                                    // a branch. If it is still -1, or holds any value
                                                    // other than 1, 2 or 3, nothing is written for this
                                                    // receipt.
                                                    SaveMode = -1;
                                                    try
                                                    {
                                                        // FindChangedInvoice receives the balance as text
                                                        // ("0"), the modification date, the transaction ID,
                                                        // the matched contacts and the entity manager. The
                                                        // entity it returns is used by modes 2 and 3, and
                                                        // SaveMode is read right afterwards.
                                                        CustomSubEntity saveEntity = FindChangedInvoice(Convert.ToString(sBalanceRemaining), modifyDate, salesReceiptRet.TxnID.GetValue(), contactList, entityManager);

                                                        // Mode 3 leaves the stored fields as they are and
                                                        // only relinks contacts.
                                                        if (SaveMode == 3)//UPDATE
                                                        {
                                                            try
                                                            {
                                                                var ContactList = saveEntity.GetContacts(null);
                                                                // Only the contact count is compared. Example: if
                                                                // the entity is linked to 1 contact and the lookup
                                                                // found 2, the contacts are replaced and saved; two
                                                                // different contacts where two were linked leave the
                                                                // entity unchanged.
                                                                if (!(contactList.Count == ContactList.Count))
                                                                {
                                                                    saveEntity.SetContacts(contactList);
                                                                    saveEntity.Update();
                                                                }
                                                            }
                                                            catch { }
                                                        }
                                                        else if (SaveMode == 1 || SaveMode == 2)//ADD UPATE
                                                        {
                                                            CustomSubEntity nEntity;
                                                            // Mode 1 creates a new entity from the manager,
                                                            // while mode 2 overwrites the entity returned by
                                                            // FindChangedInvoice. Every field below is then
                                                            // written in full.
                                                            if (SaveMode == 1)
                                                                nEntity = entityManager.CreateCustomEntity();
                                                            else
                                                                nEntity = saveEntity;

                                                            // Contacts are set before any field, so that even an
                                                            // entity whose field writes fail already holds the
                                                            // new contact list in memory.
                                                            nEntity.SetContacts(contactList);
                                                            try
                                                            {
                                                                try
                                                                {
                                                                    // The short-date text is parsed back here. An empty
                                                                    // or unparsable ship date is skipped, and that field
                                                                    // is left as it was.
                                                                    nEntity.Fields[qb_s_ShipDate, true] = Convert.ToDateTime(sShipDate);
                                                                }
                                                                catch { }
                                                                // Tax is read again here with its own guard. If it
                                                                // cannot be read, the field is left unset and the
                                                                // save goes on.
                                                                try { nEntity.Fields[qb_s_SalesTax, true] = Convert.ToDecimal(salesReceiptRet.SalesTaxTotal.GetValue()); } catch { }
                                                                // Unlike most fields below, this assignment and the
                                                                // ones that follow are unguarded. If one of them
                                                                // throws, the outer catch skips the rest, and Update
                                                                // is never reached.
                                                                nEntity.Fields[qb_s_BalanceRemaining, true] = Convert.ToDecimal(sBalanceRemaining);
                                                                // Each date field is written only when the value
                                                                // differs from the "0001/1/1" marker. A date that
                                                                // couldn't be read therefore leaves that field unset
                                                                // on a new entity and unchanged on an existing one.
                                                                if (dueDate != Convert.ToDateTime("0001/1/1"))
                                                                    nEntity.Fields[qb_s_DueDate, true] = dueDate;
                                                                if (modifyDate != Convert.ToDateTime("0001/1/1"))
                                                                    nEntity.Fields[qb_s_DateModified, true] = modifyDate;
                                                                if (txDate != Convert.ToDateTime("0001/1/1"))
                                                                    nEntity.Fields[qb_s_Date, true] = txDate;
                                                                // The type written here is the mapped label
                                                                // "Invoice$" or "Credit$", or the unmapped text.
                                                                nEntity.Fields[qb_s_Type, true] = sType;
                                                                nEntity.Fields[qb_s_Number, true] = sNumber;
                                                                // The amount is the subtotal plus tax, or the
                                                                // subtotal alone, converted from double to decimal.
                                                                nEntity.Fields[qb_s_Amount, true] = Convert.ToDecimal(sAmount);
                                                                nEntity.Fields[qb_s_Terms, true] = sTerms;
                                                                nEntity.Fields[qb_s_ShipVia, true] = sShipVia;
                                                                nEntity.Fields[qb_s_Rep, true] = sRep;
                                                                nEntity.Fields[qb_s_PO, true] = sPO;
                                                                try
                                                                {
                                                                    // The receipt-level class and the joined line
                                                                    // classes are concatenated with no separator and
                                                                    // written as a single field.
                                                                    sClass = sClass + ClassFromLines;
                                                                    nEntity.Fields[qb_s_Class, true] = sClass;
                                                                }
                                                                catch { }
                                                                // The transaction ID is stored on the entity, and
                                                                // the same ID is passed to FindChangedInvoice.
                                                                nEntity.Fields[qb_s_InvoiceID, true] = salesReceiptRet.TxnID.GetValue();
                                                                // The line-item columns are written as their
                                                                // newline-joined strings. Row n of each field
                                                                // describes the same line item.
                                                                nEntity.Fields[qb_d_ItemDesc, true] = dItemDesc;
                                                                nEntity.Fields[qb_d_ItemNum, true] = dItemNum;
                                                                nEntity.Fields[qb_d_Qty, true] = dQty;
                                                                nEntity.Fields[qb_d_Price, true] = dRate;
                                                                nEntity.Fields[qb_d_Amount, true] = dAmount;
                                                                nEntity.Fields[qb_d_UM, true] = dUM;

                                                                // sCustomerName is the customer's full name, not the
                                                                // ListID used for matching.
                                                                nEntity.Fields[qb_s_CustomerName, true] = sCustomerName;
                                                                // The five custom fields share one guard. If one
                                                                // assignment fails, the custom fields after it are
                                                                // skipped, but the entity is still saved.
                                                                try
                                                                {
                                                                    nEntity.Fields[qb_d_Custom1, true] = dCustom1;
                                                                    nEntity.Fields[qb_d_Custom2, true] = dCustom2;
                                                                    nEntity.Fields[qb_d_Custom3, true] = dCustom3;
                                                                    nEntity.Fields[qb_d_Custom4, true] = dCustom4;
                                                                    nEntity.Fields[qb_d_Custom5, true] = dCustom5;
                                                                }
                                                                catch { }
                                                                // The counter is increased before the save, so it
                                                                // counts attempts rather than confirmed saves.
                                                                rec1 = rec1 + 1;
                                                                // Update saves the entity. If it throws, the empty
                                                                // catch drops this receipt, and a new entity created
                                                                // in mode 1 goes unsaved.
                                                                nEntity.Update();
                                                            }
                                                            catch
                                                            {

                                                            }


                                                        }


                                                    }
                                                    catch { }

                                                }
                                                catch { }

                                            }
                                            catch { }


                                        }


                                    }
                                }

                            }
                        }
                        catch { }
                    }
                }
                catch { }
            }
            catch (Exception ex)
            {
                // Only failures outside the inner catches reach here, for example while building
                // or sending the first request. They are logged.
                logger.Log(ex.ToString());
            }


        }
    }
}
