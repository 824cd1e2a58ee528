/*
 * Pulls sales orders for a date range from QuickBooks and mirrors each one into an Act! custom
 * sub-entity linked to the matching contacts. SyncSalesOrders sends a qbXML query and pages
 * through the results by iterator ID. For each order it resolves the contacts and flattens the
 * header fields and line items into strings. It then calls FindChangedInvoice and reads the shared
 * SaveMode field to decide whether to create, rewrite or only relink a record. It also uses other
 * service state: logger, statusLog, actFramework, the field descriptors and the option flags.
 * Almost every step sits in an empty catch, so a failure usually drops just the field, order or
 * page where it happens and the sync goes on.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Runtime.CompilerServices;
using Act.Framework.Lookups;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Keystroke.InteropQBFC8;
using System.Timers;
using Act.Shared.Collections;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// NoInlining keeps the JIT from inlining this method, so it stays a separate frame in
        /// stack traces. eSubScopeCustom supplies new records and is passed to FindChangedInvoice.
        /// fromDate and toDate are pasted into the request text verbatim. Every request goes
        /// through sessionManager, so its QuickBooks session must already be open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SyncSalesOrders(CustomSubEntityManager<CustomSubEntity> eSubScopeCustom, String fromDate, String toDate, QBSessionManager sessionManager)
        {
            // The outermost catch also swallows a failure of the first request. In that case the
            // method returns with nothing synced and nothing logged after the start message.
            try
            {
                // The start message is written before any request, so the log records the attempt
                // even when the query fails.
                logger.Log(LocalizedStrings.StringResourceLookup.GetString(20148));

                IMsgSetRequest requestOrders = NewQBMsgSetRequest(sessionManager, 6);
                requestOrders.Attributes.OnError = ENRqOnError.roeContinue;
                IMsgSetResponse responseOrders;
                // The first request is a resource template formatted with QBXMLVersion, then
                // fromDate and toDate appended as they are, then a closing resource string.
                // Nothing is escaped and no separator is added, so both arguments must already
                // have the form the template expects between its opening and closing parts.
                String strIntro = String.Format(LocalizedStrings.StringResourceLookup.GetString(20210), QBXMLVersion);

                String strOutro = LocalizedStrings.StringResourceLookup.GetString(20564);
                String sRequestOrders = strIntro + fromDate + toDate + strOutro;
                // QBFC parses the returned XML into a response list. The first entry is treated as
                // the main response, both for the status log and for paging.
                responseOrders = sessionManager.DoRequestsFromXMLString(sRequestOrders);

                IResponseList rlistOrders = responseOrders.ResponseList;
                // blnFirstOrders lets the paging loop run once for the response already in hand,
                // whatever its remaining count. It is never set back to true, so it is shared by
                // every pass of the outer loop. iSOCount counts orders that reach the final
                // Update.
                Boolean blnFirstOrders = true;
                int iSOCount = 0;

                try
                {
                    // The first response's status is read only for logging. A missing entry or
                    // status throws into the empty catch, which skips the logging, but the sync
                    // still proceeds. The status text is always appended to statusLog. The logger
                    // receives either a fixed message, when the status contains resource string
                    // 4094, or the status text itself.
                    IResponse rOuter = rlistOrders.GetAt(0);
                    statusLog += String.Format(LocalizedStrings.StringResourceLookup.GetString(20768), rOuter.StatusMessage);
                    if (rOuter.StatusMessage.Contains(LocalizedStrings.StringResourceLookup.GetString(4094)))
                        logger.Log(LocalizedStrings.StringResourceLookup.GetString(20808));
                    else
                        logger.Log(LocalizedStrings.StringResourceLookup.GetString(20928) + rOuter.StatusMessage);
                }
                catch {}

                // This catch also covers paging and processing, so anything escaping the per-entry
                // handlers ends the loop quietly.
                try
                {
                    // The loop bound is re-read on each pass. Paging replaces rlistOrders with
                    // each continuation response, so once a page chain is done the outer loop
                    // compares its index with the count of the latest page's list.
                    for (int u = 0; u <= rlistOrders.Count - 1; u++)
                    {
                        // A failure while paging, such as a continuation request that throws, ends
                        // paging for this entry and moves the outer loop to its next index.
                        try
                        {
                            IResponse rOrders = rlistOrders.GetAt(u);
                            // The iterator ID is captured once, before paging, and every
                            // continuation request for this entry reuses it.
                            string strItteratorID = rOrders.iteratorID;

                            // The first pass handles the response already received. Each later
                            // pass fetches the next page while the current page reports
                            // iteratorRemainingCount above zero. Example: a first response
                            // reporting 450 remaining makes the next pass request a continuation,
                            // and the loop stops once a page reports 0.
                            while ((blnFirstOrders) || (rOrders.iteratorRemainingCount > 0))
                            {
                                if (!blnFirstOrders)
                                {
                                    // A continuation uses a different template that takes both
                                    // QBXMLVersion and the iterator ID, followed by the same date
                                    // arguments and closing string. The new response replaces
                                    // rlistOrders and rOrders. The rest of this pass therefore
                                    // reads the new page, and the while test reads the new
                                    // remaining count.
                                    strIntro = String.Format(LocalizedStrings.StringResourceLookup.GetString(20958), QBXMLVersion, strItteratorID);
                                    strOutro = LocalizedStrings.StringResourceLookup.GetString(20564);
                                    sRequestOrders = strIntro + fromDate + toDate + strOutro;
                                    responseOrders = sessionManager.DoRequestsFromXMLString(sRequestOrders);
                                    rlistOrders = responseOrders.ResponseList;
                                    rOrders = rlistOrders.GetAt(0);
                                }
                                // Only the flag reset is guarded by the if. The log call is a
                                // separate statement, so it runs on every pass and records the
                                // remaining count of the page being processed.
                                if (blnFirstOrders) blnFirstOrders = false; logger.Log(LocalizedStrings.StringResourceLookup.GetString(21352) + rOrders.iteratorRemainingCount.ToString());

                                // A page without Detail is skipped, but paging still continues
                                // while its remaining count is above zero.
                                if (rOrders.Detail != null)
                                {
                                    int ResponseTypeOrders = rOrders.Type.GetValue();

                                    // Only sales order query responses are read. Any other
                                    // response type is passed over.
                                    if (ResponseTypeOrders == (int)ENResponseType.rtSalesOrderQueryRs)
                                    {
                                        ISalesOrderRetList tListRetOrders = (ISalesOrderRetList)rOrders.Detail;

                                        for (int k = 0; k <= tListRetOrders.Count - 1; k++)
                                        {
                                            // Any exception not caught inside abandons just this
                                            // order and moves on to the next one. Examples are a
                                            // missing Subtotal in the amount fallback, or the
                                            // failing Subtotal read in that fallback.
                                            try
                                            {
                                                ISalesOrderRet txnItemRetOrders;
                                                txnItemRetOrders = tListRetOrders.GetAt(k);

                                                // All three dates start at a sentinel parsed from
                                                // resource string 4768, and a value missing in
                                                // QuickBooks leaves that sentinel in place. The save
                                                // step writes a date only when it differs from the
                                                // sentinel, so an absent date never overwrites the
                                                // Act! field.
                                                DateTime modifiedDateOrders = Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768));
                                                DateTime txnDateOrders = Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768));
                                                DateTime dueDateOrders = Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768));

                                                try { modifiedDateOrders = txnItemRetOrders.TimeModified.GetValue(); }
                                                catch { }
                                                try { txnDateOrders = txnItemRetOrders.TxnDate.GetValue(); }
                                                catch { }
                                                try { dueDateOrders = txnItemRetOrders.DueDate.GetValue(); }
                                                catch { }

                                                String customerListID = "";
                                                // customerContacts ends up as the set of contacts
                                                // the record is linked to. It is also handed to
                                                // FindChangedInvoice.
                                                Act.Framework.Contacts.ContactList customerContacts = null;
                                                String transType = "";

                                                // The alternate lookup tries several ways to find
                                                // contacts before skipping the order. The plain
                                                // branch below tries only the ListID match.
                                                if (useAlternateLookup)
                                                {
                                                    string Codecustomer = "";
                                                    // Any failure here that is not handled inside is
                                                    // swallowed by the catch at the end of this block.
                                                    // The order then continues with customerContacts
                                                    // exactly as it stood at that point.
                                                    try
                                                    {
                                                        // An order without a readable customer ListID is
                                                        // skipped. When ShowErrorDialogs is set, a modal
                                                        // message box naming the order's RefNumber is shown
                                                        // first and holds the loop until it is dismissed.
                                                        try { customerListID = txnItemRetOrders.CustomerRef.ListID.GetValue(); }
                                                        catch { if (ShowErrorDialogs) { System.Windows.Forms.MessageBox.Show(String.Format(LocalizedStrings.StringResourceLookup.GetString(4788), txnItemRetOrders.RefNumber.GetValue())); } continue; }
                                                        CriteriaColumn customerIdCriteriaColumn = actFramework.Lookups.GetCriteriaColumn(MatchNameField);
                                                        // The first search finds contacts whose
                                                        // MatchNameField column equals the QuickBooks
                                                        // ListID.
                                                        ContactLookup customerLookup = actFramework.Lookups.LookupContactsReplace(new Criteria[] { new Criteria(LogicalOperator.None, 0, 0, customerIdCriteriaColumn, OperatorEnum.EqualTo, customerListID) }, true, true);
                                                        customerContacts = customerLookup.GetContacts(null);
                                                        if (customerContacts.Count != 0)
                                                        {
                                                            // Reading ContactIdField from the first match acts
                                                            // as a probe. If it throws, SyncQuickBooksContacts
                                                            // runs for this ListID and these contacts, and any
                                                            // failure of that call is ignored. The first match's
                                                            // company value is then read into Codecustomer,
                                                            // which stays empty if it can't be read.
                                                            try { ContactIdField.GetValue(customerContacts[0]).ToString(); }
                                                            catch
                                                            {
                                                                try { SyncQuickBooksContacts(customerListID, customerContacts, sessionManager); }
                                                                catch { }
                                                            }
                                                            try { Codecustomer = CompanyField.GetValue(customerContacts[0]).ToString(); }
                                                            catch { }
                                                        }
                                                        // When a company value exists, the search is
                                                        // widened. The Or on the first criterion joins the
                                                        // two conditions, so it finds contacts whose
                                                        // MatchNameField equals either the ListID or that
                                                        // company value. Example: with ListID L and company
                                                        // C, every contact whose field holds L or C is
                                                        // linked.
                                                        if (Codecustomer != "")
                                                        {
                                                            Criteria[] cscollection = new Criteria[] {new Criteria( LogicalOperator.Or, 0, 0, customerIdCriteriaColumn, OperatorEnum.EqualTo, customerListID),
                   new Criteria( LogicalOperator.None, 0, 0, customerIdCriteriaColumn, OperatorEnum.EqualTo, Codecustomer ) };
                                                            customerLookup = actFramework.Lookups.LookupContactsReplace(cscollection, true, true);
                                                            customerContacts = customerLookup.GetContacts(null);
                                                        }

                                                        // The fallback runs when nothing has matched yet.
                                                        // With MultiLevel set, QBListBrokenChild is given
                                                        // the ListID. Otherwise the customer's name is
                                                        // fetched from QuickBooks through
                                                        // QueryFirstCustomerName and contacts are looked up
                                                        // by that name. If this still finds none, or throws,
                                                        // the order is skipped.
                                                        if (customerContacts.Count == 0)
                                                        {
                                                            try
                                                            {
                                                                if (MultiLevel) customerContacts = QBListBrokenChild(customerListID);
                                                                else
                                                                {
                                                                    String customerName = "";
                                                                    customerName = QueryFirstCustomerName(customerListID, sessionManager);
                                                                    customerContacts = LookupContacts(customerName);
                                                                }
                                                                if (customerContacts.Count == 0) continue;
                                                            }
                                                            catch { continue; }
                                                        }
                                                    }
                                                    catch { }
                                                }
                                                else
                                                {
                                                    // The plain branch applies the same ListID check and
                                                    // dialog, then one lookup on MatchNameField. The
                                                    // order is skipped when no contact matches.
                                                    try { customerListID = txnItemRetOrders.CustomerRef.ListID.GetValue(); }
                                                    catch { if (ShowErrorDialogs) { System.Windows.Forms.MessageBox.Show(String.Format(LocalizedStrings.StringResourceLookup.GetString(4788), txnItemRetOrders.RefNumber.GetValue())); } continue; }
                                                    CriteriaColumn customerIdCriteriaColumn = actFramework.Lookups.GetCriteriaColumn(MatchNameField);
                                                    ContactLookup customerLookup = actFramework.Lookups.LookupContactsReplace(new Criteria[] { new Criteria(LogicalOperator.None, 0, 0, customerIdCriteriaColumn, OperatorEnum.EqualTo, customerListID) }, true, true);
                                                    customerContacts = customerLookup.GetContacts(null);
                                                    if (customerContacts.Count == 0) continue;
                                                }

                                                // The type enum is rendered with ToString. Four
                                                // resource-string pairs rename known values, and any
                                                // other value is stored as the enum text unchanged.
                                                transType = txnItemRetOrders.Type.GetValue().ToString();

                                                if (transType == LocalizedStrings.StringResourceLookup.GetString(21404))
                                                    transType = LocalizedStrings.StringResourceLookup.GetString(21414);

                                                else if (transType == LocalizedStrings.StringResourceLookup.GetString(4946))
                                                    transType = LocalizedStrings.StringResourceLookup.GetString(4956);

                                                else if (transType == LocalizedStrings.StringResourceLookup.GetString(6656))
                                                    transType = LocalizedStrings.StringResourceLookup.GetString(6666);

                                                else if (transType == LocalizedStrings.StringResourceLookup.GetString(15260))
                                                    transType = LocalizedStrings.StringResourceLookup.GetString(15270);

                                                String refnumberOrders = "";
                                                // refnumberOrders stays empty when the order has no
                                                // readable RefNumber, and is written to qb_s_Number.
                                                try { refnumberOrders = txnItemRetOrders.RefNumber.GetValue(); }
                                                catch { }

                                                double amountOrders = 0;

                                                // The stored amount is Subtotal plus SalesTaxTotal.
                                                // If either can't be read, it falls back to Subtotal
                                                // alone, and a missing Subtotal there throws out of
                                                // the order. Example: subtotal 250.00 and tax 20.00
                                                // give 270.00, while the same order without a tax
                                                // value gives 250.00.
                                                try { amountOrders = txnItemRetOrders.Subtotal.GetValue() + txnItemRetOrders.SalesTaxTotal.GetValue(); }
                                                catch { amountOrders = txnItemRetOrders.Subtotal.GetValue(); }

                                                String contactOrders = "";
                                                // contactOrders holds the customer's QuickBooks full
                                                // name for qb_s_CustomerName. It is empty when
                                                // unreadable.
                                                try { contactOrders = txnItemRetOrders.CustomerRef.FullName.GetValue(); }
                                                catch { }

                                                // openAmountOrders is always 0. BalanceRemaining is
                                                // therefore written as 0, and FindChangedInvoice
                                                // receives the string "0".
                                                double openAmountOrders = 0;
                                                try { openAmountOrders = 0; }
                                                catch { openAmountOrders = 0; }

                                                // Terms, ship method, sales rep, class and memo fall
                                                // back to resource string 2570 when absent. The ship
                                                // method starts empty, but its catch also sets 2570,
                                                // so a missing ref ends up as that string either
                                                // way.
                                                String termsOrders = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                try { termsOrders = txnItemRetOrders.TermsRef.FullName.GetValue(); }
                                                catch { termsOrders = LocalizedStrings.StringResourceLookup.GetString(2570); }

                                                String shipViaOrders = "";
                                                try { shipViaOrders = txnItemRetOrders.ShipMethodRef.FullName.GetValue(); }
                                                catch { shipViaOrders = LocalizedStrings.StringResourceLookup.GetString(2570); }

                                                String shipDate = "";
                                                // The ship date is kept as a short date string in
                                                // the current culture and converted back with the
                                                // same culture on save. When it stays empty,
                                                // Convert.ToDateTime of the empty string throws in
                                                // that guarded assignment and ShipDate is left
                                                // unset.
                                                try { shipDate = txnItemRetOrders.ShipDate.GetValue().ToShortDateString(); }
                                                catch { }

                                                String repOrders = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                try { repOrders = txnItemRetOrders.SalesRepRef.FullName.GetValue(); }
                                                catch { repOrders = LocalizedStrings.StringResourceLookup.GetString(2570); }

                                                String statusOrders = "";
                                                // A fully invoiced order gets resource string 21440
                                                // and any other order gets 5232. The status stays
                                                // empty when the flag can't be read, and it is
                                                // written to qb_d_isActive.
                                                try
                                                {
                                                    if (txnItemRetOrders.IsFullyInvoiced.GetValue())
                                                    {
                                                        statusOrders = LocalizedStrings.StringResourceLookup.GetString(21440);
                                                    }
                                                    else
                                                    {
                                                        statusOrders = LocalizedStrings.StringResourceLookup.GetString(5232);
                                                    }
                                                }
                                                catch { }

                                                String PONumber = "";
                                                try { PONumber = txnItemRetOrders.PONumber.GetValue(); }
                                                catch { }

                                                String m_Class = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                try { m_Class = txnItemRetOrders.ClassRef.FullName.GetValue(); }
                                                catch { m_Class = LocalizedStrings.StringResourceLookup.GetString(2570); }

                                                String m_Memo = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                try { m_Memo = txnItemRetOrders.Memo.GetValue(); }
                                                catch { m_Memo = LocalizedStrings.StringResourceLookup.GetString(2570); }

                                                // Each line-item accumulator starts from resource
                                                // string 5120 and gains one newline-terminated row
                                                // per line, so the columns line up by row. A value
                                                // that can't be read still adds its newline, which
                                                // keeps that alignment. Example: items A and B, with
                                                // no price on B, give m_ItemNum = start + "A\n" +
                                                // "B\n" and m_Price = start + priceA + "\n" + "\n".
                                                String m_Desc = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                String m_ItemNum = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                String m_Qty = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                String m_Amount = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                String m_Price = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                String m_UM = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                String m_Custom1 = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                String m_Custom2 = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                String m_Custom3 = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                String m_Custom4 = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                String m_Custom5 = LocalizedStrings.StringResourceLookup.GetString(5120);

                                                IORSalesOrderLineRetList tListRetTxnLns;
                                                // Each entry of this list is read both as a group
                                                // and as a plain line. A null list, meaning an order
                                                // without lines, leaves every accumulator at its
                                                // starting value.
                                                tListRetTxnLns = txnItemRetOrders.ORSalesOrderLineRetList;

                                                if (tListRetTxnLns != null)
                                                {
                                                    for (int i = 0; i <= tListRetTxnLns.Count - 1; i++)
                                                    {
                                                        // This is the entry's own line part. It is read
                                                        // after any group members below, so group rows come
                                                        // ahead of it in every column.
                                                        ISalesOrderLineRet txnLineRetOrders = tListRetTxnLns.GetAt(i).SalesOrderLineRet;

                                                        // These per-line values are reset for each entry.
                                                        // They are only appended when the corresponding read
                                                        // succeeds.
                                                        String desc = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                        double qty = 0;
                                                        String itemNum = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                        double amount = 0;
                                                        double price = 0;
                                                        String UM = LocalizedStrings.StringResourceLookup.GetString(5120);

                                                        // The members of the entry's SalesOrderLineGroupRet
                                                        // are each appended as rows of their own. If the
                                                        // group or its list can't be read, the empty catch
                                                        // moves straight on to the entry's own line part.
                                                        try
                                                        {
                                                            ISalesOrderLineRetList tListRetLns = tListRetTxnLns.GetAt(i).SalesOrderLineGroupRet.SalesOrderLineRetList;

                                                            for (int x = 0; x < tListRetLns.Count; x++)
                                                            {
                                                                ISalesOrderLineRet txnLineRet = tListRetLns.GetAt(x);
                                                                try
                                                                {
                                                                    // The five flags record whether this line produced a
                                                                    // row in each custom column. A column left without a
                                                                    // row gets a placeholder, so custom rows stay level
                                                                    // with the item rows.
                                                                    bool custom1 = false;
                                                                    bool custom2 = false;
                                                                    bool custom3 = false;
                                                                    bool custom4 = false;
                                                                    bool custom5 = false;
                                                                    try
                                                                    {
                                                                        // Each data extension is compared against all five
                                                                        // configured names, and a match appends its value as
                                                                        // a row. Two extensions with the same name both
                                                                        // append. A read failure appends a placeholder row
                                                                        // without setting the flag. Either way, one line can
                                                                        // add more than one row to a custom column.
                                                                        for (int iCustom = 0; iCustom < txnLineRet.DataExtRetList.Count; iCustom++)
                                                                        {
                                                                            try
                                                                            {
                                                                                try { if (txnLineRet.DataExtRetList.GetAt(iCustom).DataExtName.GetValue() == Custom1Name) { m_Custom1 = m_Custom1 + txnLineRet.DataExtRetList.GetAt(iCustom).DataExtValue.GetValue() + System.Environment.NewLine; custom1 = true; } }
                                                                                catch { m_Custom1 = m_Custom1 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine; }

                                                                                try { if (txnLineRet.DataExtRetList.GetAt(iCustom).DataExtName.GetValue() == Custom2Name) { m_Custom2 = m_Custom2 + txnLineRet.DataExtRetList.GetAt(iCustom).DataExtValue.GetValue() + System.Environment.NewLine; custom2 = true; } }
                                                                                catch { m_Custom2 = m_Custom2 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine; }

                                                                                try { if (txnLineRet.DataExtRetList.GetAt(iCustom).DataExtName.GetValue() == Custom3Name) { m_Custom3 = m_Custom3 + txnLineRet.DataExtRetList.GetAt(iCustom).DataExtValue.GetValue() + System.Environment.NewLine; custom3 = true; } }
                                                                                catch { m_Custom3 = m_Custom3 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine; }

                                                                                try { if (txnLineRet.DataExtRetList.GetAt(iCustom).DataExtName.GetValue() == Custom4Name) { m_Custom4 = m_Custom4 + txnLineRet.DataExtRetList.GetAt(iCustom).DataExtValue.GetValue() + System.Environment.NewLine; custom4 = true; } }
                                                                                catch { m_Custom4 = m_Custom4 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine; }

                                                                                try { if (txnLineRet.DataExtRetList.GetAt(iCustom).DataExtName.GetValue() == Custom5Name) { m_Custom5 = m_Custom5 + txnLineRet.DataExtRetList.GetAt(iCustom).DataExtValue.GetValue() + System.Environment.NewLine; custom5 = true; } }
                                                                                catch { m_Custom5 = m_Custom5 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine; }
                                                                            }
                                                                            catch { }
                                                                        }
                                                                    }
                                                                    catch { }
                                                                    // A name that no extension matched, including when
                                                                    // the extension list itself couldn't be read, adds
                                                                    // exactly one placeholder row to its column.
                                                                    if (!custom1) m_Custom1 = m_Custom1 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine;
                                                                    if (!custom2) m_Custom2 = m_Custom2 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine;
                                                                    if (!custom3) m_Custom3 = m_Custom3 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine;
                                                                    if (!custom4) m_Custom4 = m_Custom4 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine;
                                                                    if (!custom5) m_Custom5 = m_Custom5 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine;
                                                                }
                                                                catch { }

                                                                // Each group member line adds a row to the detail
                                                                // columns: the value plus a newline, or just a
                                                                // newline when the value is unreadable.
                                                                try { desc = txnLineRet.Desc.GetValue(); m_Desc = m_Desc + desc + System.Environment.NewLine; }
                                                                catch { m_Desc += System.Environment.NewLine; }

                                                                try { itemNum = txnLineRet.ItemRef.FullName.GetValue(); m_ItemNum = m_ItemNum + itemNum + System.Environment.NewLine; }
                                                                catch { m_ItemNum += System.Environment.NewLine; }

                                                                try { qty = txnLineRet.Quantity.GetValue(); m_Qty = m_Qty + qty.ToString() + System.Environment.NewLine; }
                                                                catch { m_Qty += System.Environment.NewLine; }

                                                                try { amount = txnLineRet.Amount.GetValue(); m_Amount = m_Amount + amount.ToString() + System.Environment.NewLine; }
                                                                catch { m_Amount += System.Environment.NewLine; }

                                                                // The price comes from ORRate.Rate. A line without a
                                                                // readable Rate gets an empty row in the price
                                                                // column.
                                                                try { price = txnLineRet.ORRate.Rate.GetValue(); m_Price = m_Price + price.ToString() + System.Environment.NewLine; }
                                                                catch { m_Price += System.Environment.NewLine; }

                                                                try { UM = txnLineRet.UnitOfMeasure.GetValue(); m_UM = m_UM + UM + System.Environment.NewLine; }
                                                                catch { m_UM += System.Environment.NewLine; }
                                                            }
                                                        }
                                                        catch { }
                                                        // The same custom-field collection runs for the
                                                        // entry's own line part. When that part can't be
                                                        // read at all, each custom column still receives one
                                                        // placeholder row.
                                                        try
                                                        {
                                                            bool custom1 = false;
                                                            bool custom2 = false;
                                                            bool custom3 = false;
                                                            bool custom4 = false;
                                                            bool custom5 = false;

                                                            try
                                                            {
                                                                for (int iCustom = 0; iCustom < txnLineRetOrders.DataExtRetList.Count; iCustom++)
                                                                {
                                                                    try
                                                                    {
                                                                        try { if (txnLineRetOrders.DataExtRetList.GetAt(iCustom).DataExtName.GetValue() == Custom1Name) { m_Custom1 = m_Custom1 + txnLineRetOrders.DataExtRetList.GetAt(iCustom).DataExtValue.GetValue() + System.Environment.NewLine; custom1 = true; } }
                                                                        catch { m_Custom1 = m_Custom1 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine; }

                                                                        try { if (txnLineRetOrders.DataExtRetList.GetAt(iCustom).DataExtName.GetValue() == Custom2Name) { m_Custom2 = m_Custom2 + txnLineRetOrders.DataExtRetList.GetAt(iCustom).DataExtValue.GetValue() + System.Environment.NewLine; custom2 = true; } }
                                                                        catch { m_Custom2 = m_Custom2 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine; }

                                                                        try { if (txnLineRetOrders.DataExtRetList.GetAt(iCustom).DataExtName.GetValue() == Custom3Name) { m_Custom3 = m_Custom3 + txnLineRetOrders.DataExtRetList.GetAt(iCustom).DataExtValue.GetValue() + System.Environment.NewLine; custom3 = true; } }
                                                                        catch { m_Custom3 = m_Custom3 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine; }

                                                                        try { if (txnLineRetOrders.DataExtRetList.GetAt(iCustom).DataExtName.GetValue() == Custom4Name) { m_Custom4 = m_Custom4 + txnLineRetOrders.DataExtRetList.GetAt(iCustom).DataExtValue.GetValue() + System.Environment.NewLine; custom4 = true; } }
                                                                        catch { m_Custom4 = m_Custom4 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine; }

                                                                        try { if (txnLineRetOrders.DataExtRetList.GetAt(iCustom).DataExtName.GetValue() == Custom5Name) { m_Custom5 = m_Custom5 + txnLineRetOrders.DataExtRetList.GetAt(iCustom).DataExtValue.GetValue() + System.Environment.NewLine; custom5 = true; } }
                                                                        catch { m_Custom5 = m_Custom5 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine; }
                                                                    }
                                                                    catch { }
                                                                }
                                                            }
                                                            catch { }
                                                            if (!custom1) m_Custom1 = m_Custom1 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine;
                                                            if (!custom2) m_Custom2 = m_Custom2 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine;
                                                            if (!custom3) m_Custom3 = m_Custom3 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine;
                                                            if (!custom4) m_Custom4 = m_Custom4 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine;
                                                            if (!custom5) m_Custom5 = m_Custom5 + LocalizedStrings.StringResourceLookup.GetString(5120) + System.Environment.NewLine;
                                                        }
                                                        catch { }

                                                        // The entry's own line adds one row to each detail
                                                        // column under the same rule: the value when
                                                        // readable, otherwise a bare newline.
                                                        try { desc = txnLineRetOrders.Desc.GetValue(); m_Desc = m_Desc + desc + System.Environment.NewLine; }
                                                        catch { m_Desc += System.Environment.NewLine; }

                                                        try { itemNum = txnLineRetOrders.ItemRef.FullName.GetValue(); m_ItemNum = m_ItemNum + itemNum + System.Environment.NewLine; }
                                                        catch { m_ItemNum += System.Environment.NewLine; }

                                                        try { qty = txnLineRetOrders.Quantity.GetValue(); m_Qty = m_Qty + qty.ToString() + System.Environment.NewLine; }
                                                        catch { m_Qty += System.Environment.NewLine; }

                                                        try { amount = txnLineRetOrders.Amount.GetValue(); m_Amount = m_Amount + amount.ToString() + System.Environment.NewLine; }
                                                        catch { m_Amount += System.Environment.NewLine; }

                                                        try { price = txnLineRetOrders.ORRate.Rate.GetValue(); m_Price = m_Price + price.ToString() + System.Environment.NewLine; }
                                                        catch { m_Price += System.Environment.NewLine; }

                                                        try { UM = txnLineRetOrders.UnitOfMeasure.GetValue(); m_UM = m_UM + UM + System.Environment.NewLine; }
                                                        catch { m_UM += System.Environment.NewLine; }
                                                    }
                                                }

                                                // SaveMode is read after the FindChangedInvoice call
                                                // to choose the action. Resetting it to -1 first
                                                // means that, unless that call sets it, no branch
                                                // below runs and the previous order's value is not
                                                // reused.
                                                SaveMode = -1;

                                                try
                                                {
                                                    // FindChangedInvoice receives the open amount as
                                                    // "0", the modified date (possibly the sentinel),
                                                    // the TxnID, the contacts and the manager. Its
                                                    // return value is used as the existing record in
                                                    // modes 2 and 3. A TxnID that can't be read throws
                                                    // here, and that order is dropped.
                                                    CustomSubEntity starNewOrder = FindChangedInvoice(Convert.ToString(openAmountOrders), modifiedDateOrders, txnItemRetOrders.TxnID.GetValue(), customerContacts, eSubScopeCustom);

                                                    // Mode 3 leaves field values alone and only relinks
                                                    // contacts, and only when the linked count differs
                                                    // from the matched count. A different set of the
                                                    // same size is left as it is.
                                                    if (SaveMode == 3)
                                                    {
                                                        try
                                                        {
                                                            ContactList contactWCustomer = starNewOrder.GetContacts(null);

                                                            if (customerContacts.Count != contactWCustomer.Count)
                                                            {
                                                                starNewOrder.SetContacts(customerContacts);
                                                                starNewOrder.Update();
                                                            }
                                                        }
                                                        catch { }
                                                    }
                                                    else if (SaveMode == 1 || SaveMode == 2)
                                                    {
                                                        // Mode 1 creates a fresh entity from
                                                        // eSubScopeCustom, and mode 2 rewrites the one
                                                        // FindChangedInvoice returned. Both get their
                                                        // contacts replaced and every field below written.
                                                        CustomSubEntity customEnititySO;

                                                        if (SaveMode == 1)
                                                            customEnititySO = eSubScopeCustom.CreateCustomEntity();
                                                        else
                                                            customEnititySO = starNewOrder;

                                                        customEnititySO.SetContacts(customerContacts);

                                                        try
                                                        {
                                                            // PO number, status and ship date are guarded one by
                                                            // one, so a failure leaves just that field unset.
                                                            try { customEnititySO.Fields[qb_s_PO, true] = PONumber; }
                                                            catch { }
                                                            try { customEnititySO.Fields[qb_d_isActive, true] = statusOrders; }
                                                            catch { }
                                                            try { customEnititySO.Fields[qb_s_ShipDate, true] = Convert.ToDateTime(shipDate); }
                                                            catch { }
                                                            // A missing SalesTaxTotal leaves the field unset. The
                                                            // assignments after it are not guarded, and any field
                                                            // failure from there to Update abandons the whole save
                                                            // for this order.
                                                            try { customEnititySO.Fields[qb_s_SalesTax, true] = Convert.ToDecimal(txnItemRetOrders.SalesTaxTotal.GetValue()); }
                                                            catch { }

                                                            // The balance is written as decimal 0, following
                                                            // openAmountOrders.
                                                            customEnititySO.Fields[qb_s_BalanceRemaining, true] = Convert.ToDecimal(openAmountOrders);

                                                            // Dates are written only when they differ from the
                                                            // sentinel. In mode 2 a date missing in QuickBooks
                                                            // therefore keeps whatever the record already held.
                                                            if (dueDateOrders != Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768))) customEnititySO.Fields[qb_s_DueDate, true] = dueDateOrders;

                                                            if (modifiedDateOrders != Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768))) customEnititySO.Fields[qb_s_DateModified, true] = modifiedDateOrders;

                                                            if (txnDateOrders != Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768))) customEnititySO.Fields[qb_s_Date, true] = txnDateOrders;

                                                            // The line-item fields receive the multi-row strings
                                                            // built above. InvoiceID gets the same TxnID that
                                                            // was passed to FindChangedInvoice.
                                                            customEnititySO.Fields[qb_s_Type, true] = transType;
                                                            customEnititySO.Fields[qb_s_Number, true] = refnumberOrders;
                                                            customEnititySO.Fields[qb_s_Amount, true] = Convert.ToDecimal(amountOrders);
                                                            customEnititySO.Fields[qb_s_Terms, true] = termsOrders;
                                                            customEnititySO.Fields[qb_s_ShipVia, true] = shipViaOrders;
                                                            customEnititySO.Fields[qb_s_Rep, true] = repOrders;
                                                            customEnititySO.Fields[qb_s_Class, true] = m_Class;
                                                            customEnititySO.Fields[qb_s_InvoiceID, true] = txnItemRetOrders.TxnID.GetValue();
                                                            customEnititySO.Fields[qb_d_ItemDesc, true] = m_Desc;
                                                            customEnititySO.Fields[qb_d_ItemNum, true] = m_ItemNum;
                                                            customEnititySO.Fields[qb_d_Qty, true] = m_Qty;
                                                            customEnititySO.Fields[qb_d_Price, true] = m_Price;
                                                            customEnititySO.Fields[qb_d_Amount, true] = m_Amount;
                                                            customEnititySO.Fields[qb_d_UM, true] = m_UM;
                                                            customEnititySO.Fields[qb_s_CustomerName, true] = contactOrders;

                                                            // The memo is written straight from the order. A
                                                            // missing memo leaves the field as it was.
                                                            try { customEnititySO.Fields[qb_Memo, true] = txnItemRetOrders.Memo.GetValue(); }
                                                            catch { }

                                                            // Each bill address part defaults to empty. The
                                                            // field is written only when City is non-empty, so
                                                            // an address without a city is not stored. Resource
                                                            // format 5266 receives Addr1, a newline, Addr2,
                                                            // Addr3, City, State, PostalCode and Country, in
                                                            // that order.
                                                            try
                                                            {
                                                                String addrBAddr1 = "";
                                                                try { addrBAddr1 = txnItemRetOrders.BillAddress.Addr1.GetValue(); }
                                                                catch { }
                                                                String addrBAddr2 = "";
                                                                try { addrBAddr2 = txnItemRetOrders.BillAddress.Addr2.GetValue(); }
                                                                catch { }
                                                                String addrBAddr3 = "";
                                                                try { addrBAddr3 = txnItemRetOrders.BillAddress.Addr3.GetValue(); }
                                                                catch { }
                                                                String addrBAddr4 = "";
                                                                try { addrBAddr4 = txnItemRetOrders.BillAddress.Addr4.GetValue(); }
                                                                catch { }
                                                                String addrBCity = "";
                                                                try { addrBCity = txnItemRetOrders.BillAddress.City.GetValue(); }
                                                                catch { }
                                                                String addrBState = "";
                                                                try { addrBState = txnItemRetOrders.BillAddress.State.GetValue(); }
                                                                catch { }
                                                                String addrBZip = "";
                                                                try { addrBZip = txnItemRetOrders.BillAddress.PostalCode.GetValue(); }
                                                                catch { }
                                                                String addrBCountry = "";
                                                                try { addrBCountry = txnItemRetOrders.BillAddress.Country.GetValue(); }
                                                                catch { }
                                                                if (addrBCity != "") customEnititySO.Fields[qb_d_Bill, true] = String.Format(LocalizedStrings.StringResourceLookup.GetString(5266), addrBAddr1, System.Environment.NewLine, addrBAddr2, addrBAddr3, addrBCity, addrBState, addrBZip, addrBCountry);
                                                            }
                                                            catch { }
                                                            // The ship address follows the same rule as the bill
                                                            // address and goes into qb_d_Ship.
                                                            try
                                                            {
                                                                String addrDAddr1 = "";
                                                                try { addrDAddr1 = txnItemRetOrders.ShipAddress.Addr1.GetValue(); }
                                                                catch { }
                                                                String addrDAddr2 = "";
                                                                try { addrDAddr2 = txnItemRetOrders.ShipAddress.Addr2.GetValue(); }
                                                                catch { }
                                                                String addrDAddr3 = "";
                                                                try { addrDAddr3 = txnItemRetOrders.ShipAddress.Addr3.GetValue(); }
                                                                catch { }
                                                                String addrDAddr4 = "";
                                                                try { addrDAddr4 = txnItemRetOrders.ShipAddress.Addr4.GetValue(); }
                                                                catch { }
                                                                String addrDCity = "";
                                                                try { addrDCity = txnItemRetOrders.ShipAddress.City.GetValue(); }
                                                                catch { }
                                                                String addrDState = "";
                                                                try { addrDState = txnItemRetOrders.ShipAddress.State.GetValue(); }
                                                                catch { }
                                                                String addrDZip = "";
                                                                try { addrDZip = txnItemRetOrders.ShipAddress.PostalCode.GetValue(); }
                                                                catch { }
                                                                String addrDCountry = "";
                                                                try { addrDCountry = txnItemRetOrders.ShipAddress.Country.GetValue(); }
                                                                catch { }
                                                                if (addrDCity != "") customEnititySO.Fields[qb_d_Ship, true] = String.Format(LocalizedStrings.StringResourceLookup.GetString(5266), addrDAddr1, System.Environment.NewLine, addrDAddr2, addrDAddr3, addrDCity, addrDState, addrDZip, addrDCountry);
                                                            }
                                                            catch { }

                                                            // The counter is raised before Update, so it also
                                                            // counts a save whose Update then throws.
                                                            iSOCount++;

                                                            // Update commits the new or rewritten record. An
                                                            // exception here is logged by its message only, and
                                                            // processing moves to the next order.
                                                            customEnititySO.Update();
                                                        }
                                                        catch (Exception ex) { logger.Log(ex.Message); }
                                                    }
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
            catch { }
        }
    }
}
