/*
 * Pulls credit memos from QuickBooks through a paged qbXML query and mirrors each one into a
 * custom sub-entity record linked to matching Act contacts. SyncCreditMemoReturns sends one Start
 * request, then keeps sending Continue requests with the returned iterator ID until the server
 * reports no items left, handling each page's credit-memo list as it arrives. For every memo it
 * resolves contacts from the customer ListID, flattens header values and line items, including
 * group lines and data-extension custom fields, into newline-joined text columns, and then asks
 * FindChangedInvoice whether to create, update or only relink a record. That decision comes back
 * through the shared SaveMode field, which is reset before each call. Nearly every read sits in
 * its own empty catch, so a missing QuickBooks value falls back to a default and a failure inside
 * one memo drops only that memo.
 */
using System;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using System.Windows.Forms;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Lookups;
using Keystroke.InteropQBFC8;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// Takes the sub-entity manager that holds the synced records, two filter fragments spliced
        /// into the query text, and an open QuickBooks session. It returns nothing: its effects are
        /// records created, updated or relinked through invoiceManager, lines added to logger and
        /// statusLog, and, when ShowErrorDialogs is set, message boxes for memos with no customer.
        /// The attribute tells the JIT not to inline this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SyncCreditMemoReturns(CustomSubEntityManager<CustomSubEntity> invoiceManager, string fromDate, string toDate, QBSessionManager sessionManager)
        {
            // CreditMemo for Returns and allowances
            logger.Log("QuickBooks Return only supports XML 1.3 or earlier");

            IMsgSetRequest requestSet = NewQBMsgSetRequest(sessionManager, 6);
            requestSet.Attributes.OnError = ENRqOnError.roeStop;

            IMsgSetResponse responseSet;

            // Header and opening tag of the first request: iterator="Start" asks QuickBooks to
            // open a paged query, and QBXMLVersion fills the qbxml processing instruction so one
            // version setting governs both the Start and the Continue requests.
            string one = string.Format(@"<?xml version=""1.0"" ?><?qbxml version=""{0}""?><QBXML><QBXMLMsgsRq onError=""stopOnError""><CreditMemoQueryRq requestID=""1"" iterator=""Start"">", QBXMLVersion);

            // Closing tags shared by the Start and Continue requests; the filter fragments sit
            // between the opening tag and this text.
            string three = @"</CreditMemoQueryRq></QBXMLMsgsRq></QBXML>";

            // fromDate and toDate are inserted verbatim, in that order, with nothing between them,
            // so each must already be a well-formed child element of the query or an empty string.
            // With two empty strings the request carries no filter elements at all.
            string ans = one + fromDate + toDate + three;

            // The raw XML string is what is sent to QuickBooks. This call is outside every try
            // block, so any exception it throws leaves this method and reaches the caller.
            responseSet = sessionManager.DoRequestsFromXMLString(ans);

            // respList is reassigned after every Continue request, so later code always reads the
            // most recent reply.
            IResponseList respList = responseSet.ResponseList;

            // True only for the first pass of the paging loop: it makes that pass work on the
            // Start reply already in hand instead of sending a Continue request, and it is cleared
            // as soon as the pass begins.
            bool countedConnect = true;

            //test status code info for entire request
            int countInvInt = 0;
            // Reads the first response only for status reporting. If the list is empty or the read
            // throws, the empty catch skips the report and syncing still goes ahead.
            try
            {
                IResponse responseRE = respList.GetAt(0);
                // Appends one line to whatever statusLog already holds, so the text grows with
                // each call rather than being replaced.
                statusLog += string.Format("Status Message: {0}" + Environment.NewLine, responseRE.StatusMessage);

                // Only a substring test on the message text chooses the red "Connection Refused"
                // entry. Every other message, success included, is logged as ready together with
                // the message itself.
                if (responseRE.StatusMessage.Contains("471"))
                    logger.Log("<span style=\"color: #DD4B39\">Connection Refused</span>");
                else
                {
                    logger.Log("Ready for Connection..." + responseRE.StatusMessage);
                }
            }
            catch { }

            // An exception that escapes the per-response handling below is swallowed here, which
            // ends the sync quietly for this call.
            try
            {
                // Walks the responses of the Start reply; one query was sent, so one response is
                // expected. The loop bound is re-read on every pass from respList, which the
                // paging below replaces with each Continue reply.
                for (int a = 0; a <= respList.Count - 1; a++)
                {
                    // A failure anywhere while paging one response is caught here. That ends the
                    // paging for that response and moves on to the next index.
                    try
                    {
                        IResponse n = respList.GetAt(a);
                        // The iterator ID from the Start reply is saved once and reused in every
                        // Continue request. The ID is never re-read from later replies.
                        string iterator = n.iteratorID;

                        // Paging rule: the first pass always runs on the Start reply, and later
                        // passes run while the latest reply still reports items remaining.
                        // Example: if the filter yields 250 memos at 100 per page, the remaining
                        // counts are 150, 50 and 0, so the Start page and two Continue pages are
                        // processed and the loop stops after the page reporting 0.
                        while ((countedConnect == true) || (n.iteratorRemainingCount > 0))
                        {
                            // On every pass after the first, the query is rebuilt with
                            // iterator="Continue" and the saved iteratorID, and it keeps the same
                            // filter fragments. Both respList and n are replaced with the new
                            // reply before the page is processed.
                            if (countedConnect == false)
                            {
                                one = string.Format(@"<?xml version=""1.0"" ?><?qbxml version=""{0}""?><QBXML><QBXMLMsgsRq onError=""stopOnError""><CreditMemoQueryRq requestID=""1"" iterator=""Continue"" iteratorID=""{1}"">", QBXMLVersion, iterator);
                                three = @"</CreditMemoQueryRq></QBXMLMsgsRq></QBXML>";
                                ans = one + fromDate + toDate + three;

                                // Unlike the Start request, this call is inside the paging try, so
                                // a failure here ends paging for the current response without
                                // leaving the method.
                                responseSet = sessionManager.DoRequestsFromXMLString(ans);
                                respList = responseSet.ResponseList;
                                // Only the first response of each Continue reply is read, because
                                // each request carries a single query.
                                n = respList.GetAt(0);
                            }
                            // Cleared here so that every later pass sends a Continue request
                            // before it processes anything.
                            countedConnect = false;

                            // Logs how many items the server still holds after this page, not how
                            // many this page contains.
                            logger.Log("Found:  " + n.iteratorRemainingCount.ToString());
                            object retDetail = null;
                            // A response without detail is skipped. The loop condition then still
                            // uses that response's remaining count to decide whether to fetch
                            // another page.
                            if (n.Detail != null)
                            {
                                retDetail = n.Detail;
                                // The response type is compared as a raw integer. Only the value
                                // 1037 leads to the cast to a credit-memo list below; any other
                                // type is passed over, and paging carries on.
                                int x = (int)n.Type.GetValue();
                                if (x == 1037)
                                {
                                    // Returns and allowances
                                    ICreditMemoRetList InvoiceRetList = (ICreditMemoRetList)retDetail;
                                    // Each memo is handled inside its own try block, so an
                                    // exception, including one from the bare Subtotal read in the
                                    // fallback below, drops only that memo and the loop moves on
                                    // to the next.
                                    for (int z = 0; z <= InvoiceRetList.Count - 1; z++)
                                    {
                                        try
                                        {
                                            ICreditMemoRet credMemRet = InvoiceRetList.GetAt(z);

                                            // 1/1/1900 acts as the marker for a date that could
                                            // not be read. The save step writes a date field only
                                            // when its value differs from this marker, so a
                                            // missing date leaves that field as it was on an
                                            // updated record.
                                            DateTime mod = Convert.ToDateTime("1/1/1900");
                                            DateTime invDate = Convert.ToDateTime("1/1/1900");
                                            DateTime invDueDate = Convert.ToDateTime("1/1/1900");

                                            // Each date is read in a separate try, so one missing
                                            // date does not discard the others.
                                            try
                                            {
                                                mod = credMemRet.TimeModified.GetValue();
                                            }
                                            catch { }
                                            try
                                            {
                                                invDate = credMemRet.TxnDate.GetValue();
                                            }
                                            catch { }
                                            try
                                            {
                                                invDueDate = credMemRet.DueDate.GetValue();
                                            }
                                            catch { }

                                            // token will hold the customer ListID, and contactList
                                            // will hold the Act contacts linked to the saved
                                            // record. Both matching paths below fill them in.
                                            string token = "";
                                            Act.Framework.Contacts.ContactList contactList = null;

                                            // There are two matching strategies. The alternate
                                            // path widens the search with the first contact's
                                            // company value and then falls back to parent lookups.
                                            // The plain path links only contacts whose match
                                            // column equals the ListID exactly.
                                            if (useAlternateLookup)
                                            {
                                                string tempToken = "";
                                                try
                                                {
                                                    try
                                                    {
                                                        // A memo without a customer reference cannot be
                                                        // matched. It is reported when dialogs are enabled
                                                        // and then skipped by continue, which moves on to
                                                        // the next memo in the page.
                                                        token = credMemRet.CustomerRef.ListID.GetValue();
                                                    }
                                                    catch
                                                    {
                                                        if (ShowErrorDialogs)
                                                        {
                                                            MessageBox.Show(string.Format("{0} had no Customer ID Assigned to it.", credMemRet.RefNumber.GetValue()));
                                                        }
                                                        continue;
                                                    }
                                                    // MatchNameField names the Act column that is
                                                    // compared with the ListID; the first lookup is a
                                                    // single equality test on that column.
                                                    CriteriaColumn fieldHere = actFramework.Lookups.GetCriteriaColumn(MatchNameField);//Customer ListID
                                                    Act.Framework.Lookups.Criteria[] containCriteria = {new Act.Framework.Lookups.Criteria(0,0,0, fieldHere,
                                                    Act.Framework.Lookups.OperatorEnum.EqualTo, token)};

                                                    // LookupContactsReplace runs the criteria, and
                                                    // GetContacts(null) returns the whole result. An
                                                    // empty list means that no contact holds this ListID
                                                    // in the match column.
                                                    Act.Framework.Lookups.ContactLookup lj = actFramework.Lookups.LookupContactsReplace(containCriteria, true, true);
                                                    contactList = lj.GetContacts(null);
                                                    if (contactList.Count != 0)
                                                    {
                                                        // Reading the first contact's ContactIdField acts as
                                                        // a probe. If the value cannot be read or turned
                                                        // into text, the catch passes the token, the matched
                                                        // contacts and the session to
                                                        // SyncQuickBooksContacts, and any error from that
                                                        // call is ignored.
                                                        try
                                                        {
                                                            ContactIdField.GetValue(contactList[0]).ToString();
                                                        }
                                                        catch
                                                        {
                                                            try
                                                            {
                                                                SyncQuickBooksContacts(token, contactList, sessionManager);
                                                            }
                                                            catch { }
                                                        }

                                                        try
                                                        {
                                                            // The first contact's company value becomes a second
                                                            // search key. If it cannot be read, tempToken stays
                                                            // empty and the widened search below is skipped.
                                                            tempToken = CompanyField.GetValue(contactList[0]).ToString();
                                                        }
                                                        catch { }

                                                    }
                                                    // When a company value was found, the lookup is run
                                                    // again with two criteria joined by Or, both against
                                                    // the same match column: one for the ListID and one
                                                    // for the company value. Example: ListID L and
                                                    // company text C link every contact whose match
                                                    // column holds either L or C.
                                                    if (tempToken != "")
                                                    {
                                                        containCriteria = new Act.Framework.Lookups.Criteria[]{
                                                            new Act.Framework.Lookups.Criteria(Act.Framework.Lookups.LogicalOperator.Or,0,0, fieldHere,
                                                            Act.Framework.Lookups.OperatorEnum.EqualTo, token),
                                                            new Act.Framework.Lookups.Criteria(0,0,0, fieldHere,
                                                            Act.Framework.Lookups.OperatorEnum.EqualTo, tempToken)};

                                                        lj = actFramework.Lookups.LookupContactsReplace(containCriteria, true, true);
                                                        contactList = lj.GetContacts(null);
                                                    }
                                                    // These fallbacks run only when no contact matched
                                                    // by ListID or by company value.
                                                    if (contactList.Count == 0)
                                                    {
                                                        try
                                                        {
                                                            // With MultiLevel set, QBListBrokenChild supplies
                                                            // the contacts for the token. Otherwise, the string
                                                            // that QueryFirstCustomerName returns for the token
                                                            // and session is passed to LookupContacts.
                                                            if (MultiLevel)
                                                            {
                                                                contactList = QBListBrokenChild(token);
                                                            }
                                                            else
                                                            {
                                                                string parenter = "";

                                                                parenter = QueryFirstCustomerName(token, sessionManager);
                                                                contactList = LookupContacts(parenter);

                                                            }

                                                            // A result that is still empty skips the memo, and
                                                            // so does an exception from either fallback, through
                                                            // the catch just below.
                                                            if (contactList.Count == 0)
                                                                continue;
                                                        }

                                                        catch
                                                        {
                                                            continue;
                                                        }
                                                    }
                                                }
                                                catch { }
                                            }
                                            else
                                            {
                                                // Plain path: the same ListID read and skip rule as
                                                // the alternate path, but with no company widening
                                                // and no fallbacks.
                                                try
                                                {
                                                    token = credMemRet.CustomerRef.ListID.GetValue();
                                                }
                                                catch
                                                {
                                                    if (ShowErrorDialogs)
                                                    {
                                                        MessageBox.Show(string.Format("{0} had no Customer ID Assigned to it.", credMemRet.RefNumber.GetValue()));
                                                    }
                                                    continue;
                                                }

                                                // A single equality criterion on the configured
                                                // match column against the ListID, the same as the
                                                // first lookup on the alternate path.
                                                CriteriaColumn fieldHere = actFramework.Lookups.GetCriteriaColumn(MatchNameField);//Customer ListID
                                                Act.Framework.Lookups.Criteria[] containCriteria = {new Act.Framework.Lookups.Criteria(0,0,0, fieldHere,
                                                Act.Framework.Lookups.OperatorEnum.EqualTo, token)};

                                                Act.Framework.Lookups.ContactLookup lj = actFramework.Lookups.LookupContactsReplace(containCriteria, true, true);
                                                contactList = lj.GetContacts(null);

                                                // With no matching contact the memo is skipped, so
                                                // on this path no record is created for a customer
                                                // that has no contact.
                                                if (contactList.Count == 0)
                                                    continue;
                                            }

                                            // The QuickBooks type name becomes display text for
                                            // two values: "StatementCharge" becomes "Statement
                                            // Charge" and "FinanceCharge" becomes "Finance
                                            // charge". Any other name is stored exactly as
                                            // returned.
                                            string invTransType = credMemRet.Type.GetValue().ToString();
                                            if (invTransType == "StatementCharge")
                                                invTransType = "Statement Charge";
                                            else if (invTransType == "FinanceCharge")
                                                invTransType = "Finance charge";

                                            // A missing reference number leaves invNum empty, and
                                            // the empty string is still written to the number
                                            // field.
                                            string invNum = "";
                                            try
                                            {
                                                invNum = credMemRet.RefNumber.GetValue();
                                            }
                                            catch
                                            {
                                            }

                                            double subtotal = 0;
                                            try
                                            {
                                                // The stored total includes tax. Example: Subtotal
                                                // 100 and SalesTaxTotal 8 give 108, which is saved
                                                // below as an Amount of -108.
                                                subtotal = credMemRet.Subtotal.GetValue() + credMemRet.SalesTaxTotal.GetValue();
                                            }
                                            catch
                                            {
                                                // If the tax read fails, only the subtotal is used.
                                                // If Subtotal itself throws here, the exception
                                                // leaves this catch and the per-memo catch drops the
                                                // memo.
                                                subtotal = credMemRet.Subtotal.GetValue();
                                            }
                                            string cust = "";
                                            try
                                            {
                                                // The customer's full name is stored as text
                                                // alongside the contact links; if it is missing, an
                                                // empty name is written.
                                                cust = credMemRet.CustomerRef.FullName.GetValue();
                                            }
                                            catch { }

                                            double balance = 0;
                                            try
                                            {
                                                // The credit still unapplied is stored as a negative
                                                // balance. For example, CreditRemaining 50 becomes
                                                // -50, and a missing value becomes 0. This same
                                                // number is passed as text to FindChangedInvoice and
                                                // written to the balance field.
                                                balance = -credMemRet.CreditRemaining.GetValue();
                                            }
                                            catch
                                            {
                                                balance = 0;
                                            }

                                            // The ship date is kept as short-date text in the
                                            // current culture and parsed back with
                                            // Convert.ToDateTime when saving. When no ship date is
                                            // read, the string stays empty, the parse throws, and
                                            // the field is left unset.
                                            string shipD = "";
                                            try
                                            {
                                                shipD = credMemRet.ShipDate.GetValue().ToShortDateString();
                                            }
                                            catch { }

                                            // DefaultDoubleNA is the fallback for each optional
                                            // reference or text value below whenever its read
                                            // throws. The save step therefore writes terms, ship
                                            // method, rep, PO and class with either the QuickBooks
                                            // value or that fallback.
                                            string termsQB = DefaultDoubleNA;
                                            try
                                            {
                                                termsQB = credMemRet.TermsRef.FullName.GetValue();
                                            }
                                            catch
                                            {
                                                termsQB = DefaultDoubleNA;
                                            }

                                            string shipViaQB = DefaultDoubleNA;
                                            try
                                            {
                                                shipViaQB = credMemRet.ShipMethodRef.FullName.GetValue();
                                            }
                                            catch
                                            {
                                                shipViaQB = DefaultDoubleNA;
                                            }

                                            string repQB = DefaultDoubleNA;
                                            try
                                            {
                                                repQB = credMemRet.SalesRepRef.FullName.GetValue();
                                            }
                                            catch
                                            {
                                                repQB = DefaultDoubleNA;
                                            }

                                            string poQB = DefaultDoubleNA;
                                            try
                                            {
                                                poQB = credMemRet.PONumber.GetValue();
                                            }
                                            catch
                                            {
                                                poQB = DefaultDoubleNA;
                                            }

                                            string classQB = DefaultDoubleNA;
                                            try
                                            {
                                                classQB = credMemRet.ClassRef.FullName.GetValue();
                                            }
                                            catch
                                            {
                                                classQB = DefaultDoubleNA;
                                            }

                                            string memQB = DefaultDoubleNA;
                                            try
                                            {
                                                memQB = credMemRet.Memo.GetValue();
                                            }
                                            catch
                                            {
                                                memQB = DefaultDoubleNA;
                                            }

                                            // These are the line-item columns. Each one starts as
                                            // BlankLine and gains one newline-terminated row per
                                            // credit-memo line, appended straight after that
                                            // starting text, so in the usual case row n of every
                                            // column describes the same line item. The finished
                                            // text is stored in the multi-line qb_d_ fields.
                                            string ItemDescTemp = BlankLine;
                                            string ItemNumTemp = BlankLine;
                                            string QtyTemp = BlankLine;
                                            string AmountTemp = BlankLine;
                                            string PriceTemp = BlankLine;
                                            string UMTemp = BlankLine;

                                            // The five data-extension columns follow the same
                                            // one-row-per-line layout. Custom1Name through
                                            // Custom5Name choose the extension that feeds each
                                            // column, in this order: CustomMinTemp, CustomMajTemp,
                                            // CustomUTemp, CustomDTetmp and CustomHTemp.
                                            string CustomMajTemp = BlankLine;
                                            string CustomMinTemp = BlankLine;
                                            string CustomUTemp = BlankLine;
                                            string CustomDTetmp = BlankLine;
                                            string CustomHTemp = BlankLine;

                                            // Each entry in this list holds either a single line
                                            // or a group of lines. The code reads both branches of
                                            // every entry and lets the branch that does not apply
                                            // fail inside its try block.
                                            IORCreditMemoLineRetList lineRetListOR = credMemRet.ORCreditMemoLineRetList;
                                            if (lineRetListOR != null)
                                            {
                                                for (int i = 0; i <= lineRetListOR.Count - 1; i++)
                                                {
                                                    // detail11 is the single-line branch. If it is null
                                                    // for a group entry, every read from it below throws
                                                    // and is caught, which adds an empty or BlankLine
                                                    // row to each column for that entry.
                                                    ICreditMemoLineRet detail11 = lineRetListOR.GetAt(i).CreditMemoLineRet;
                                                    string ItemDesc = BlankLine;
                                                    string ItemNum = BlankLine;
                                                    double Amount = 0;
                                                    double quanTemp = 0;
                                                    string UMo = BlankLine;

                                                    try
                                                    {
                                                        // For a group entry, each inner line adds its own
                                                        // row to every column, ahead of the rows for the
                                                        // entry's single-line branch. If the group branch is
                                                        // absent, reaching its inner list throws and the
                                                        // catch below skips the whole group block.
                                                        ICreditMemoLineRetList groupRetListOR = lineRetListOR.GetAt(i).CreditMemoLineGroupRet.CreditMemoLineRetList;
                                                        for (int x2 = 0; x2 < groupRetListOR.Count; x2++)
                                                        {
                                                            ICreditMemoLineRet detailInner2 = groupRetListOR.GetAt(x2);
                                                            try
                                                            {
                                                                //custom fields
                                                                bool F, G, H, J, K;
                                                                // F through K record whether this inner line
                                                                // supplied a value for Custom1 through Custom5. Any
                                                                // column whose flag is still false after the scan
                                                                // receives a BlankLine row, so each inner line adds
                                                                // at least one row to every custom column.
                                                                F = false;
                                                                G = false;
                                                                H = false;
                                                                J = false;
                                                                K = false;
                                                                try
                                                                {
                                                                    // Every extension on the line is compared with all
                                                                    // five configured names, and a match appends its
                                                                    // value as a row and sets the flag. Example: a line
                                                                    // whose only extension matches Custom2Name with
                                                                    // value V gives CustomMajTemp a row "V" and each of
                                                                    // the other four columns a BlankLine row.
                                                                    for (int j = 0; j < detailInner2.DataExtRetList.Count; j++)
                                                                    {
                                                                        try
                                                                        {
                                                                            try
                                                                            {
                                                                                // If reading an extension's name or value throws,
                                                                                // the catch still appends a row to that column, so a
                                                                                // failed read produces an extra empty row instead of
                                                                                // a missing one.
                                                                                if (detailInner2.DataExtRetList.GetAt(j).DataExtName.GetValue() == Custom1Name)
                                                                                {
                                                                                    CustomMinTemp = CustomMinTemp + detailInner2.DataExtRetList.GetAt(j).DataExtValue.GetValue() + System.Environment.NewLine;
                                                                                    F = true;
                                                                                }
                                                                            }
                                                                            catch
                                                                            {
                                                                                CustomMinTemp = CustomMinTemp + System.Environment.NewLine;
                                                                            }
                                                                            try
                                                                            {
                                                                                if (detailInner2.DataExtRetList.GetAt(j).DataExtName.GetValue() == Custom2Name)
                                                                                {
                                                                                    CustomMajTemp = CustomMajTemp + detailInner2.DataExtRetList.GetAt(j).DataExtValue.GetValue() + System.Environment.NewLine;
                                                                                    G = true;
                                                                                }
                                                                            }
                                                                            catch
                                                                            {
                                                                                CustomMajTemp = CustomMajTemp + BlankLine + System.Environment.NewLine;
                                                                            }
                                                                            try
                                                                            {
                                                                                if (detailInner2.DataExtRetList.GetAt(j).DataExtName.GetValue() == Custom3Name)
                                                                                {
                                                                                    CustomUTemp = CustomUTemp + detailInner2.DataExtRetList.GetAt(j).DataExtValue.GetValue() + System.Environment.NewLine;
                                                                                    H = true;
                                                                                }
                                                                            }
                                                                            catch
                                                                            {
                                                                                CustomUTemp = CustomUTemp + BlankLine + System.Environment.NewLine;
                                                                            }
                                                                            try
                                                                            {
                                                                                if (detailInner2.DataExtRetList.GetAt(j).DataExtName.GetValue() == Custom4Name)
                                                                                {
                                                                                    CustomDTetmp = CustomDTetmp + detailInner2.DataExtRetList.GetAt(j).DataExtValue.GetValue() + System.Environment.NewLine;
                                                                                    J = true;
                                                                                }
                                                                            }
                                                                            catch
                                                                            {
                                                                                CustomDTetmp = CustomDTetmp + BlankLine + System.Environment.NewLine;
                                                                            }
                                                                            try
                                                                            {
                                                                                if (detailInner2.DataExtRetList.GetAt(j).DataExtName.GetValue() == Custom5Name)
                                                                                {
                                                                                    CustomHTemp = CustomHTemp + detailInner2.DataExtRetList.GetAt(j).DataExtValue.GetValue() + System.Environment.NewLine;
                                                                                    K = true;
                                                                                }
                                                                            }
                                                                            catch
                                                                            {
                                                                                CustomHTemp = CustomHTemp + BlankLine + System.Environment.NewLine;
                                                                            }

                                                                        }
                                                                        catch { }

                                                                    }
                                                                }
                                                                catch { }

                                                                // Pads the columns that found no matching extension
                                                                // on this inner line, keeping them in step with the
                                                                // item columns.
                                                                if (!F)
                                                                    CustomMinTemp = CustomMinTemp + BlankLine + System.Environment.NewLine;
                                                                if (!G)
                                                                    CustomMajTemp = CustomMajTemp + BlankLine + System.Environment.NewLine;
                                                                if (!H)
                                                                    CustomUTemp = CustomUTemp + BlankLine + System.Environment.NewLine;
                                                                if (!J)
                                                                    CustomDTetmp = CustomDTetmp + BlankLine + System.Environment.NewLine;
                                                                if (!K)
                                                                    CustomHTemp = CustomHTemp + BlankLine + System.Environment.NewLine;

                                                            }
                                                            catch { }

                                                            // Standard item columns for the inner line. A read
                                                            // that throws appends a bare newline, so every
                                                            // column still gains exactly one row for this line.
                                                            try
                                                            {
                                                                ItemDesc = detailInner2.Desc.GetValue();
                                                                ItemDescTemp = ItemDescTemp + ItemDesc + System.Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                ItemDescTemp = ItemDescTemp + System.Environment.NewLine;
                                                            }

                                                            try
                                                            {
                                                                ItemNum = detailInner2.ItemRef.FullName.GetValue();
                                                                ItemNumTemp = ItemNumTemp + ItemNum + System.Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                ItemNumTemp = ItemNumTemp + System.Environment.NewLine;
                                                            }
                                                            try
                                                            {
                                                                // Quantity, amount and rate are formatted with
                                                                // double.ToString, so the text follows the current
                                                                // culture's number format.
                                                                quanTemp = detailInner2.Quantity.GetValue();
                                                                QtyTemp = QtyTemp + quanTemp.ToString() + System.Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                QtyTemp = QtyTemp + System.Environment.NewLine;
                                                            }
                                                            try
                                                            {
                                                                Amount = detailInner2.Amount.GetValue();
                                                                AmountTemp = AmountTemp + Amount.ToString() + System.Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                AmountTemp = AmountTemp + System.Environment.NewLine;
                                                            }
                                                            try
                                                            {
                                                                double Price;
                                                                // The rate is read through the ORRate branch. A line
                                                                // whose ORRate holds no Rate value throws here and
                                                                // gets an empty row.
                                                                Price = detailInner2.ORRate.Rate.GetValue();
                                                                PriceTemp = PriceTemp + Price.ToString() + System.Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                PriceTemp = PriceTemp + System.Environment.NewLine;
                                                            }
                                                            try
                                                            {
                                                                UMo = detailInner2.UnitOfMeasure.GetValue();
                                                                UMTemp = UMTemp + UMo + System.Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                UMTemp = UMTemp + System.Environment.NewLine;
                                                            }
                                                        }
                                                    }
                                                    catch { }

                                                    // The same five-column extension scan as for group
                                                    // lines, now applied to the entry's single-line
                                                    // branch, with flags A to E in place of F to K.
                                                    try
                                                    {
                                                        // custom fields
                                                        bool A, B, C, D, E;
                                                        A = false;
                                                        B = false;
                                                        C = false;
                                                        D = false;
                                                        E = false;

                                                        try
                                                        {
                                                            // If detail11 is null, reading the list count
                                                            // throws, the scan is skipped, and all five flags
                                                            // stay false, so each custom column gets a BlankLine
                                                            // row for this entry.
                                                            for (int k = 0; k < detail11.DataExtRetList.Count; k++)
                                                            {
                                                                try
                                                                {
                                                                    try
                                                                    {
                                                                        if (detail11.DataExtRetList.GetAt(k).DataExtName.GetValue() == Custom1Name)
                                                                        {
                                                                            CustomMinTemp = CustomMinTemp + detail11.DataExtRetList.GetAt(k).DataExtValue.GetValue() + System.Environment.NewLine;
                                                                            A = true;
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        CustomMinTemp = CustomMinTemp + BlankLine + System.Environment.NewLine;
                                                                    }
                                                                    try
                                                                    {
                                                                        if (detail11.DataExtRetList.GetAt(k).DataExtName.GetValue() == Custom2Name)
                                                                        {
                                                                            CustomMajTemp = CustomMajTemp + detail11.DataExtRetList.GetAt(k).DataExtValue.GetValue() + System.Environment.NewLine;
                                                                            B = true;
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        CustomMajTemp = CustomMajTemp + BlankLine + System.Environment.NewLine;
                                                                    }
                                                                    try
                                                                    {
                                                                        if (detail11.DataExtRetList.GetAt(k).DataExtName.GetValue() == Custom3Name)
                                                                        {
                                                                            CustomUTemp = CustomUTemp + detail11.DataExtRetList.GetAt(k).DataExtValue.GetValue() + System.Environment.NewLine;
                                                                            C = true;
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        CustomUTemp = CustomUTemp + BlankLine + System.Environment.NewLine;
                                                                    }
                                                                    try
                                                                    {
                                                                        if (detail11.DataExtRetList.GetAt(k).DataExtName.GetValue() == Custom4Name)
                                                                        {
                                                                            CustomDTetmp = CustomDTetmp + detail11.DataExtRetList.GetAt(k).DataExtValue.GetValue() + System.Environment.NewLine;
                                                                            D = true;
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        CustomDTetmp = CustomDTetmp + BlankLine + System.Environment.NewLine;
                                                                    }
                                                                    try
                                                                    {
                                                                        if (detail11.DataExtRetList.GetAt(k).DataExtName.GetValue() == Custom5Name)
                                                                        {
                                                                            CustomHTemp = CustomHTemp + detail11.DataExtRetList.GetAt(k).DataExtValue.GetValue() + System.Environment.NewLine;
                                                                            E = true;
                                                                        }
                                                                    }
                                                                    catch { CustomHTemp = CustomHTemp + BlankLine + System.Environment.NewLine; }
                                                                }
                                                                catch { }
                                                            }
                                                        }
                                                        catch { }

                                                        // Pads the custom columns that found no matching
                                                        // extension on this line, so every column advances
                                                        // by at least one row per entry.
                                                        if (!A)
                                                            CustomMinTemp = CustomMinTemp + BlankLine + System.Environment.NewLine;
                                                        if (!B)
                                                            CustomMajTemp = CustomMajTemp + BlankLine + System.Environment.NewLine;
                                                        if (!C)
                                                            CustomUTemp = CustomUTemp + BlankLine + System.Environment.NewLine;
                                                        if (!D)
                                                            CustomDTetmp = CustomDTetmp + BlankLine + System.Environment.NewLine;
                                                        if (!E)
                                                            CustomHTemp = CustomHTemp + BlankLine + System.Environment.NewLine;

                                                    }
                                                    catch { }

                                                    // Item columns for the single line. These rows come
                                                    // after any group rows from the same entry, and a
                                                    // failed read adds an empty row.
                                                    try
                                                    {
                                                        ItemDesc = detail11.Desc.GetValue();
                                                        ItemDescTemp = ItemDescTemp + ItemDesc + System.Environment.NewLine;
                                                    }
                                                    catch
                                                    {
                                                        ItemDescTemp = ItemDescTemp + System.Environment.NewLine;
                                                    }

                                                    try
                                                    {
                                                        ItemNum = detail11.ItemRef.FullName.GetValue();
                                                        ItemNumTemp = ItemNumTemp + ItemNum + System.Environment.NewLine;
                                                    }
                                                    catch
                                                    {
                                                        ItemNumTemp = ItemNumTemp + System.Environment.NewLine;
                                                    }

                                                    try
                                                    {
                                                        quanTemp = detail11.Quantity.GetValue();
                                                        QtyTemp = QtyTemp + quanTemp.ToString() + System.Environment.NewLine;
                                                    }
                                                    catch
                                                    {
                                                        QtyTemp = QtyTemp + System.Environment.NewLine;
                                                    }

                                                    try
                                                    {
                                                        Amount = detail11.Amount.GetValue();
                                                        AmountTemp = AmountTemp + Amount.ToString() + System.Environment.NewLine;
                                                    }
                                                    catch
                                                    {
                                                        AmountTemp = AmountTemp + System.Environment.NewLine;
                                                    }

                                                    try
                                                    {
                                                        double Price;
                                                        Price = detail11.ORRate.Rate.GetValue();
                                                        PriceTemp = PriceTemp + Price.ToString() + System.Environment.NewLine;
                                                    }
                                                    catch
                                                    {
                                                        PriceTemp = PriceTemp + System.Environment.NewLine;
                                                    }

                                                    try
                                                    {
                                                        UMo = detail11.UnitOfMeasure.GetValue();
                                                        UMTemp = UMTemp + UMo + System.Environment.NewLine;
                                                    }
                                                    catch
                                                    {
                                                        UMTemp = UMTemp + System.Environment.NewLine;
                                                    }
                                                } // end for
                                            } // end if

                                            // SaveMode is a field that FindChangedInvoice sets to
                                            // report its decision. Resetting it first stops the
                                            // previous memo's decision from carrying over if the
                                            // call returns without setting a value.
                                            SaveMode = -1; //int, either blank, -1 for not ready, 1 for insert, 2 for update, 3 for ignore
                                            try
                                            {
                                                // Passes the balance as text, the modified time, the
                                                // QuickBooks TxnID and the matched contacts. r is
                                                // the existing record, and it is used only when
                                                // SaveMode comes back as 2 or 3. If this call
                                                // throws, the catch at the end skips the memo
                                                // without saving anything.
                                                CustomSubEntity r = FindChangedInvoice(Convert.ToString(balance), mod, credMemRet.TxnID.GetValue(), contactList, invoiceManager);
                                                // Mode 3 leaves the record's fields untouched and
                                                // only replaces its contact links. It does so only
                                                // when the number of linked contacts differs from
                                                // the current match. Example: a record linked to one
                                                // contact, whose customer now matches two contacts,
                                                // is relinked to both.
                                                if (SaveMode == 3)
                                                {
                                                    try
                                                    {
                                                        ContactList listCont = r.GetContacts(null);
                                                        if (contactList.Count != listCont.Count)
                                                        {
                                                            r.SetContacts(contactList);
                                                            r.Update();
                                                        }
                                                    }
                                                    catch { }
                                                }
                                                else if (SaveMode == 1 || SaveMode == 2)
                                                {
                                                    CustomSubEntity pseudoCustSub;
                                                    // Mode 1 creates a new record from the manager, and
                                                    // mode 2 rewrites r in place. Any other value,
                                                    // including the -1 reset, saves nothing for this
                                                    // memo.
                                                    if (SaveMode == 1)
                                                        pseudoCustSub = invoiceManager.CreateCustomEntity();
                                                    else
                                                        pseudoCustSub = r;
                                                    // Contacts are set before the field writes, but
                                                    // nothing is stored until the Update call at the end
                                                    // of this block. An exception before that point
                                                    // therefore leaves the record unsaved.
                                                    pseudoCustSub.SetContacts(contactList);
                                                    try
                                                    {
                                                        try
                                                        {
                                                            // The ship date is parsed back from its short-date
                                                            // text. If it was never read, the parse fails and
                                                            // the field keeps its previous value.
                                                            pseudoCustSub.Fields[qb_s_ShipDate, true] = Convert.ToDateTime(shipD);
                                                        }
                                                        catch { }

                                                        // If SalesTaxTotal is missing, the field is left
                                                        // unset and the save goes on.
                                                        try { pseudoCustSub.Fields[qb_s_SalesTax, true] = Convert.ToDecimal(credMemRet.SalesTaxTotal.GetValue()); } catch { }
                                                        // The balance is stored as a decimal converted from
                                                        // the negated credit remaining computed above.
                                                        pseudoCustSub.Fields[qb_s_BalanceRemaining, true] = Convert.ToDecimal(balance);
                                                        // Each date is written only when its read succeeded,
                                                        // that is, when it differs from the 1/1/1900 marker.
                                                        if (invDueDate != Convert.ToDateTime("1/1/1900"))
                                                            pseudoCustSub.Fields[qb_s_DueDate, true] = invDueDate;
                                                        if (mod != Convert.ToDateTime("1/1/1900"))
                                                            pseudoCustSub.Fields[qb_s_DateModified, true] = mod;
                                                        if (invDate != Convert.ToDateTime("1/1/1900"))
                                                            pseudoCustSub.Fields[qb_s_Date, true] = invDate;

                                                        // The type, number and amount are written on every
                                                        // save. An empty number overwrites any earlier
                                                        // value.
                                                        pseudoCustSub.Fields[qb_s_Type, true] = invTransType;
                                                        pseudoCustSub.Fields[qb_s_Number, true] = invNum;
                                                        // Stored negative, so a memo whose total with tax is
                                                        // 108 appears as -108, the opposite sign to the
                                                        // positive total read from QuickBooks.
                                                        pseudoCustSub.Fields[qb_s_Amount, true] = -Convert.ToDecimal(subtotal);

                                                        pseudoCustSub.Fields[qb_s_Terms, true] = termsQB;
                                                        pseudoCustSub.Fields[qb_s_ShipVia, true] = shipViaQB;
                                                        pseudoCustSub.Fields[qb_s_Rep, true] = repQB;
                                                        pseudoCustSub.Fields[qb_s_PO, true] = poQB;
                                                        pseudoCustSub.Fields[qb_s_Class, true] = classQB;

                                                        // The QuickBooks TxnID is stored on the record; the
                                                        // same value was passed to FindChangedInvoice above.
                                                        pseudoCustSub.Fields[qb_s_InvoiceID, true] = credMemRet.TxnID.GetValue();

                                                        // Each multi-line column is stored whole, so on an
                                                        // update the new rows replace the previous text
                                                        // rather than being added to it.
                                                        pseudoCustSub.Fields[qb_d_ItemDesc, true] = ItemDescTemp;
                                                        pseudoCustSub.Fields[qb_d_ItemNum, true] = ItemNumTemp;
                                                        pseudoCustSub.Fields[qb_d_Qty, true] = QtyTemp;
                                                        pseudoCustSub.Fields[qb_d_Price, true] = PriceTemp;
                                                        pseudoCustSub.Fields[qb_d_Amount, true] = AmountTemp;
                                                        pseudoCustSub.Fields[qb_d_UM, true] = UMTemp;
                                                        pseudoCustSub.Fields[qb_s_CustomerName, true] = cust;
                                                        // The custom columns are written inside their own
                                                        // try, so a failure there does not stop the save.
                                                        try
                                                        {
                                                            pseudoCustSub.Fields[qb_d_Custom1, true] = CustomMinTemp;
                                                            pseudoCustSub.Fields[qb_d_Custom2, true] = CustomMajTemp;
                                                            pseudoCustSub.Fields[qb_d_Custom3, true] = CustomUTemp;
                                                            pseudoCustSub.Fields[qb_d_Custom4, true] = CustomDTetmp;
                                                            pseudoCustSub.Fields[qb_d_Custom5, true] = CustomHTemp;
                                                        }
                                                        catch { }

                                                        // The memo is read again here rather than taken from
                                                        // the fallback value. If it is missing, the field is
                                                        // left unset instead of being set to the fallback.
                                                        try
                                                        {
                                                            pseudoCustSub.Fields[qb_Memo, true] = credMemRet.Memo.GetValue();
                                                        }
                                                        catch { }

                                                        try
                                                        {
                                                            // The billing address parts are read one at a time,
                                                            // and any part that is missing stays empty.
                                                            string qb_Bill1 = "";
                                                            try
                                                            {
                                                                qb_Bill1 = credMemRet.BillAddress.Addr1.GetValue();
                                                            }
                                                            catch { }
                                                            string qb_Bill2 = "";
                                                            try
                                                            {
                                                                qb_Bill2 = credMemRet.BillAddress.Addr2.GetValue();
                                                            }
                                                            catch { }
                                                            string qb_Bill3 = "";
                                                            try
                                                            {
                                                                qb_Bill3 = credMemRet.BillAddress.Addr3.GetValue();
                                                            }
                                                            catch { }
                                                            string qb_Bill4 = "";
                                                            try
                                                            {
                                                                qb_Bill4 = credMemRet.BillAddress.Addr4.GetValue();
                                                            }
                                                            catch { }
                                                            string qb_Bill5 = "";
                                                            try
                                                            {
                                                                qb_Bill5 = credMemRet.BillAddress.City.GetValue();
                                                            }
                                                            catch { }
                                                            string qb_Bill6 = "";
                                                            try
                                                            {
                                                                qb_Bill6 = credMemRet.BillAddress.State.GetValue();
                                                            }
                                                            catch { }
                                                            string qb_Bill7 = "";
                                                            try
                                                            {
                                                                qb_Bill7 = credMemRet.BillAddress.PostalCode.GetValue();
                                                            }
                                                            catch { }
                                                            string qb_Bill8 = "";
                                                            try
                                                            {
                                                                qb_Bill8 = credMemRet.BillAddress.Country.GetValue();
                                                            }
                                                            catch { }

                                                            // The address is written only when a city was read.
                                                            // It is Addr1, Addr2, Addr3, City, State, PostalCode
                                                            // and Country joined by newlines, and empty parts
                                                            // leave blank lines. Example: Addr1 A and City C
                                                            // alone give seven lines, with text on the first and
                                                            // fourth. Without a city the field is left
                                                            // unchanged.
                                                            if (qb_Bill5 != "")
                                                                pseudoCustSub.Fields[qb_d_Bill, true] = string.Format("{0}{1}{2}{1}{3}{1}{4}{1}{5}{1}{6}{1}{7}", qb_Bill1, System.Environment.NewLine, qb_Bill2, qb_Bill3, qb_Bill5, qb_Bill6, qb_Bill7, qb_Bill8);
                                                        }
                                                        catch { }
                                                        //Ship
                                                        try
                                                        {
                                                            // The shipping address follows the same rules as the
                                                            // billing address: parts are read one at a time,
                                                            // missing parts stay empty, and the field is written
                                                            // only when a city was read.
                                                            string qb_Ship1 = "";
                                                            try
                                                            {
                                                                qb_Ship1 = credMemRet.ShipAddress.Addr1.GetValue();
                                                            }
                                                            catch { }
                                                            string qb_Ship2 = "";
                                                            try
                                                            {
                                                                qb_Ship2 = credMemRet.ShipAddress.Addr2.GetValue();
                                                            }
                                                            catch { }
                                                            string qb_Ship3 = "";
                                                            try
                                                            {
                                                                qb_Ship3 = credMemRet.ShipAddress.Addr3.GetValue();
                                                            }
                                                            catch { }
                                                            string qb_Ship4 = "";
                                                            try
                                                            {
                                                                qb_Ship4 = credMemRet.ShipAddress.Addr4.GetValue();
                                                            }
                                                            catch { }
                                                            string qb_Ship5 = "";
                                                            try
                                                            {
                                                                qb_Ship5 = credMemRet.ShipAddress.City.GetValue();
                                                            }
                                                            catch { }
                                                            string qb_Ship6 = "";
                                                            try
                                                            {
                                                                qb_Ship6 = credMemRet.ShipAddress.State.GetValue();
                                                            }
                                                            catch { }
                                                            string qb_Ship7 = "";
                                                            try
                                                            {
                                                                qb_Ship7 = credMemRet.ShipAddress.PostalCode.GetValue();
                                                            }
                                                            catch { }
                                                            string qb_Ship8 = "";
                                                            try
                                                            {
                                                                qb_Ship8 = credMemRet.ShipAddress.Country.GetValue();
                                                            }
                                                            catch { }

                                                            // The same seven-part newline layout as the billing
                                                            // address, written to the ship field.
                                                            if (qb_Ship5 != "")
                                                                pseudoCustSub.Fields[qb_d_Ship, true] = string.Format("{0}{1}{2}{1}{3}{1}{4}{1}{5}{1}{6}{1}{7}", qb_Ship1, System.Environment.NewLine, qb_Ship2, qb_Ship3, qb_Ship5, qb_Ship6, qb_Ship7, qb_Ship8);

                                                        }
                                                        catch { }

                                                        // The counter is raised just before Update, so it
                                                        // also counts saves whose Update throws.
                                                        ++countInvInt;
                                                        // Update commits the contact and field changes made
                                                        // above. An exception from it is swallowed by the
                                                        // catch below, and processing moves on to the next
                                                        // memo.
                                                        pseudoCustSub.Update();
                                                    } // try

                                                    catch { }
                                                }
                                            } // end try
                                            catch { }
                                        }
                                        catch { }
                                    } // end for
                                } // end returns and allowances
                            } // end if n.Detail != null
                        }
                    }
                    catch { }
                }
            }
            catch { }
        }
    }
}
