/*
 * Pulls bill and credit card charge transactions for a date range through qbXML requests on a
 * QBSessionManager, and mirrors each one into a custom sub-entity record linked to matching Act
 * contacts. Both methods take the same path: they build the request text from resource-string
 * fragments and the two date arguments, page through results with an iterator ID, and resolve each
 * transaction's vendor or payee ListID to a contact list. FindInvoiceByIdAndDate then runs, and
 * the shared SaveMode field decides whether a record is created, overwritten, relinked or left
 * alone. Progress goes to the shared statusLog and logger, and the flags useAlternateLookup,
 * MultiLevel and ShowErrorDialogs steer contact matching. Every level has an empty catch, so a
 * failure ends only the enclosing step and the method itself returns normally.
 */
using System;
using System.ServiceProcess;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Lookups;
using Act.Shared.Collections;
using Keystroke.InteropQBFC8;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// Syncs the bills returned for the FromDate/ToDate request into records held by manager.
        /// The first response is read only for status logging. Each response in the list is then
        /// walked, with continuation requests while its iterator reports records remaining. Each
        /// bill in a bill query detail is matched to contacts and saved. Nothing is returned, and
        /// the outermost catch means no exception reaches the caller.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SyncBill(CustomSubEntityManager<CustomSubEntity> manager, string FromDate, string ToDate, QBSessionManager sessionmanager)
        {
            // Any failure here, including one from sending the first request, is swallowed, so the
            // log and statusLog are the only trace the caller gets.
            try
            {
                this.logger.Log(LocalizedStrings.StringResourceLookup.GetString(9054));
                // The message set gets version argument 6 and continue-on-error, while the request
                // actually sent below is a raw XML string handed to DoRequestsFromXMLString.
                IMsgSetRequest requestMsgSet = NewQBMsgSetRequest(sessionmanager, 6);
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                // The request text is the prefix formatted with QBXMLVersion, then FromDate and
                // ToDate appended verbatim with no separator, then the fixed suffix; prefix P,
                // dates A and B and suffix S give the string P+A+B+S.
                string xml0 = string.Format(LocalizedStrings.StringResourceLookup.GetString(9102), QBXMLVersion);
                string xml1 = LocalizedStrings.StringResourceLookup.GetString(9444);
                string xml = xml0 + FromDate + ToDate + xml1;
                IMsgSetResponse responseMsgSet = sessionmanager.DoRequestsFromXMLString(xml);
                IResponseList responseList = responseMsgSet.ResponseList;
                // initial is declared outside the response loop and cleared after the first pass,
                // so only the first response gets an unconditional pass; later responses are
                // processed only while their remaining count is above zero.
                bool initial = true;
                // Counts records written through the create or overwrite branch during this call.
                int CreatedCount = 0;
                // The first response's status message is appended to statusLog through a format
                // resource and logged; any failure reading it is ignored and the sync goes on.
                try
                {
                    IResponse resp0 = responseList.GetAt(0);
                    statusLog += string.Format(LocalizedStrings.StringResourceLookup.GetString(9636), resp0.StatusMessage);
                    // When the message contains a resource-defined marker, a fixed entry is
                    // logged; otherwise a prefix plus the raw status message is logged.
                    if (resp0.StatusMessage.Contains(LocalizedStrings.StringResourceLookup.GetString(4094)))
                        this.logger.Log(LocalizedStrings.StringResourceLookup.GetString(9662));
                    else
                        this.logger.Log(LocalizedStrings.StringResourceLookup.GetString(9768) + resp0.StatusMessage);
                }
                catch { }
                try
                {
                    // The bound rereads responseList.Count on each pass, and continuation pages
                    // below replace responseList, so after paging the bound comes from the most
                    // recent page's list.
                    for (int q = 0; q <= responseList.Count - 1; ++q)
                    {
                        // A failure while handling one response or one of its pages abandons the
                        // remaining pages of that response, and the loop moves to the next index.
                        try
                        {
                            IResponse resp = responseList.GetAt(q);
                            // The iterator ID is captured once from the response that started the
                            // query and reused in every continuation request for it.
                            string iteratorID = resp.iteratorID;
                            // The first pass runs on the response already in hand. Later passes
                            // run while the latest page reports records waiting: a first page with
                            // remaining count 2 triggers one continuation, and if that page
                            // reports 0 the loop ends after processing it.
                            while (initial || resp.iteratorRemainingCount > 0)
                            {
                                if (!initial)
                                {
                                    // Continuation requests format a different prefix with
                                    // QBXMLVersion and the saved iterator ID, yet append the same
                                    // dates and suffix; the returned page replaces both resp and
                                    // responseList.
                                    xml0 = string.Format(LocalizedStrings.StringResourceLookup.GetString(9784), QBXMLVersion, iteratorID);
                                    xml1 = LocalizedStrings.StringResourceLookup.GetString(9444);
                                    xml = xml0 + FromDate + ToDate + xml1;

                                    responseMsgSet = sessionmanager.DoRequestsFromXMLString(xml);
                                    responseList = responseMsgSet.ResponseList;
                                    resp = responseList.GetAt(0);
                                }
                                if (initial) initial = false;
                                // Logs the remaining count the current page reports, before its
                                // bills are processed.
                                this.logger.Log(LocalizedStrings.StringResourceLookup.GetString(10166) + resp.iteratorRemainingCount.ToString());
                                // A page with no detail contributes no records, but its remaining
                                // count still drives the while condition.
                                if (resp.Detail != null)
                                {
                                    ENResponseType responseType = resp.Type.GetValue();
                                    // Only bill query responses are read; a response of any other
                                    // type is passed over without error.
                                    if (responseType == ENResponseType.rtBillQueryRs)
                                    {
                                        IBillRetList invoiceret = (IBillRetList)resp.Detail;
                                        // Each bill is processed in its own try, so one failing
                                        // record does not stop the rest of the page; every goto L3
                                        // lands at the end of this body and moves on to the next
                                        // bill.
                                        for (int w = 0; w <= invoiceret.Count - 1; ++w)
                                        {
                                            try
                                            {
                                                IBillRet inv = invoiceret.GetAt(w);

                                                // All three dates start at a sentinel parsed from a
                                                // resource string. A date that cannot be read keeps
                                                // the sentinel, and the write step compares against
                                                // the same sentinel so that field is left untouched.
                                                DateTime TimeModified = Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768));
                                                DateTime TxnDate = Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768));
                                                DateTime BillDueDate = Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768));
                                                try
                                                {
                                                    TimeModified = inv.TimeModified.GetValue();
                                                }
                                                catch
                                                {
                                                }
                                                try
                                                {
                                                    TxnDate = inv.TxnDate.GetValue();
                                                }
                                                catch
                                                {
                                                }
                                                try
                                                {
                                                    BillDueDate = inv.DueDate.GetValue();
                                                }
                                                catch
                                                {
                                                }
                                                // CompanyID receives the vendor ListID; companyList
                                                // receives the contacts the bill record will be
                                                // linked to.
                                                string CompanyID = "";

                                                ContactList companyList = null;
                                                // The alternate path can widen the match with a
                                                // second value and falls back to a parent lookup.
                                                // The plain path below only tries the direct match.
                                                if (useAlternateLookup)
                                                {
                                                    // Token takes the CompanyField value of the first
                                                    // direct match; it stays empty when nothing matched
                                                    // or the field cannot be read, and only a non-empty
                                                    // Token triggers the widened lookup.
                                                    string Token = "";
                                                    try
                                                    {
                                                        // A bill whose vendor reference yields no ListID is
                                                        // skipped, with a dialog naming its RefNumber when
                                                        // ShowErrorDialogs is set.
                                                        try
                                                        {
                                                            CompanyID = inv.VendorRef.ListID.GetValue();
                                                        }
                                                        catch
                                                        {
                                                            if (ShowErrorDialogs)
                                                            {
                                                                MessageBox.Show(String.Format(LocalizedStrings.StringResourceLookup.GetString(4788), inv.RefNumber.GetValue()));
                                                            }
                                                            goto L3;
                                                        }
                                                        // The first lookup finds contacts whose
                                                        // MatchNameField equals the vendor ListID exactly.
                                                        CriteriaColumn criteriaCompanyName = actFramework.Lookups.GetCriteriaColumn(MatchNameField);
                                                        Criteria[] criterias = new Criteria[] {
                                                                new Criteria(LogicalOperator.End, 0, 0, criteriaCompanyName,OperatorEnum.EqualTo, CompanyID)
                                                            };

                                                        ContactLookup lookupContacts = actFramework.Lookups.LookupContactsReplace(criterias, true, true);

                                                        companyList = lookupContacts.GetContacts(null);
                                                        if (companyList.Count != 0)
                                                        {
                                                            // Reading ContactIdField from the first match acts
                                                            // as a test: if the read throws,
                                                            // SyncQuickBooksContacts is called with the ListID
                                                            // and the matches, and any error from that call is
                                                            // ignored.
                                                            try
                                                            {
                                                                var token = ContactIdField.GetValue(companyList[0]).ToString();
                                                            }
                                                            catch
                                                            {
                                                                try
                                                                {
                                                                    SyncQuickBooksContacts(CompanyID, companyList, sessionmanager);
                                                                }
                                                                catch { }
                                                            }
                                                            try { Token = CompanyField.GetValue(companyList[0]).ToString(); } catch { }
                                                        }
                                                        // Because the widened criteria still include
                                                        // CompanyID, the replacement list holds the contacts
                                                        // matched before plus any whose match field equals
                                                        // Token.
                                                        if (Token != "")
                                                        {
                                                            // A contact matches when its match field equals
                                                            // either CompanyID or Token.
                                                            criterias = new Criteria[] {
                                                                    new Criteria(LogicalOperator.Or, 0, 0, criteriaCompanyName,OperatorEnum.EqualTo, CompanyID),
                                                                    new Criteria(LogicalOperator.End, 0, 0, criteriaCompanyName,OperatorEnum.EqualTo, Token)
                                                                };
                                                            lookupContacts = actFramework.Lookups.LookupContactsReplace(criterias, true, true);
                                                            companyList = lookupContacts.GetContacts(null);
                                                        }
                                                        // The fallback runs only when the direct lookups
                                                        // found nothing. With MultiLevel set,
                                                        // QBListBrokenChild resolves the ListID. Otherwise
                                                        // QueryFirstCustomerName asks the session for a
                                                        // parent value and LookupContacts searches by it. An
                                                        // empty result or any exception skips the bill.
                                                        if (companyList.Count == 0)
                                                        {
                                                            try
                                                            {
                                                                if (MultiLevel)
                                                                {
                                                                    companyList = this.QBListBrokenChild(CompanyID);
                                                                }
                                                                else
                                                                {
                                                                    string parentID = "";
                                                                    parentID = QueryFirstCustomerName(CompanyID, sessionmanager);
                                                                    companyList = this.LookupContacts(parentID);
                                                                }
                                                                if (companyList.Count == 0) goto L3;
                                                            }
                                                            catch { goto L3; }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                else
                                                {
                                                    // The plain path reads the same vendor ListID and
                                                    // skips the bill on failure or an empty direct
                                                    // lookup; it never calls SyncQuickBooksContacts or a
                                                    // fallback.
                                                    try
                                                    {
                                                        CompanyID = inv.VendorRef.ListID.GetValue();
                                                    }
                                                    catch
                                                    {
                                                        if (ShowErrorDialogs)
                                                        {
                                                            MessageBox.Show(String.Format(LocalizedStrings.StringResourceLookup.GetString(4788), inv.RefNumber.GetValue()));
                                                        }
                                                        goto L3;
                                                    }
                                                    CriteriaColumn criteriaCompanyName = actFramework.Lookups.GetCriteriaColumn(MatchNameField);
                                                    Criteria[] criterias = new Criteria[] {
                                                            new Criteria(LogicalOperator.End, 0, 0, criteriaCompanyName,OperatorEnum.EqualTo, CompanyID)
                                                        };
                                                    ContactLookup lookupContacts = actFramework.Lookups.LookupContactsReplace(criterias, true, true);

                                                    companyList = lookupContacts.GetContacts(null);
                                                    if (companyList.Count == 0) goto L3;
                                                }
                                                // The transaction type is the enum value's string
                                                // form and stays empty if it cannot be read.
                                                string ItemType = "";
                                                try
                                                {
                                                    ItemType = inv.Type.GetValue().ToString();
                                                }
                                                catch { }
                                                // One resource-defined type string is replaced by
                                                // another before storing; any other value is stored
                                                // unchanged.
                                                if (ItemType == LocalizedStrings.StringResourceLookup.GetString(10204)) ItemType = LocalizedStrings.StringResourceLookup.GetString(10214);

                                                // RefNumber and AmountDue fall back to an empty
                                                // string and 0 when they cannot be read, and those
                                                // defaults are still written.
                                                string CustomerTransID = "";
                                                try
                                                {
                                                    CustomerTransID = inv.RefNumber.GetValue();
                                                }
                                                catch { }
                                                double CustomerTransAmt = 0;
                                                try
                                                {
                                                    CustomerTransAmt = inv.AmountDue.GetValue();
                                                }
                                                catch { }
                                                string CompanyName = "";

                                                try
                                                {
                                                    CompanyName = inv.VendorRef.FullName.GetValue();
                                                }
                                                catch { }
                                                // The open amount becomes the balance remaining; if
                                                // it cannot be read, the bill is stored with a zero
                                                // balance.
                                                double inputInvBal = 0;
                                                try
                                                {
                                                    inputInvBal = inv.OpenAmount.GetValue();
                                                }
                                                catch
                                                {
                                                    inputInvBal = 0;
                                                }
                                                // Terms and ship-via take no value from the bill and
                                                // are written as a fixed resource string.
                                                string CustomerTerms = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                string ShipViaCode = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                string Customerisactive = "";
                                                try
                                                {
                                                    // IsPaid selects one of two resource strings for the
                                                    // isActive column; if IsPaid cannot be read, the
                                                    // value stays empty.
                                                    if (inv.IsPaid.GetValue()) Customerisactive = LocalizedStrings.StringResourceLookup.GetString(10226); else Customerisactive = LocalizedStrings.StringResourceLookup.GetString(10238);
                                                }
                                                catch { }
                                                string Customeremail1 = LocalizedStrings.StringResourceLookup.GetString(2570);

                                                try
                                                {
                                                    Customeremail1 = inv.Memo.GetValue();
                                                }
                                                catch
                                                {
                                                    Customeremail1 = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                }
                                                // The six line-item values all hold the same
                                                // resource string and are written as they are to the
                                                // item columns of the record.
                                                string ItemDescription = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                string ItemCode = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                string ItemQty = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                string lineamount = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                string lineUM = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                string itemtaxable = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                // SaveMode is reset before the lookup, so if the
                                                // call leaves it untouched, the value -1 matches no
                                                // branch and the bill is not written.
                                                SaveMode = -1;
                                                try
                                                {
                                                    // FindInvoiceByIdAndDate receives TimeModified, the
                                                    // TxnID and the matched contacts. The branches read
                                                    // SaveMode afterwards together with selCInv: 3 leads
                                                    // to a contact check, 1 and 2 lead to field writes,
                                                    // and any other value changes nothing.
                                                    CustomSubEntity selCInv = this.FindInvoiceByIdAndDate(TimeModified, inv.TxnID.GetValue(), companyList, manager);
                                                    if (SaveMode == 3)
                                                    {
                                                        //If changes on contacts, then we are updating the Transaction Contacts
                                                        try
                                                        {
                                                            ContactList contactTransaction = selCInv.GetContacts(null);
                                                            // Contacts are replaced only when the counts differ,
                                                            // so a list of the same size with different members
                                                            // is left linked as it is; no fields are written in
                                                            // this branch.
                                                            if (companyList.Count != contactTransaction.Count)
                                                            {
                                                                selCInv.SetContacts(companyList);
                                                                selCInv.Update();
                                                            }
                                                        }
                                                        catch { }
                                                    }
                                                    else if ((SaveMode == 1) || (SaveMode == 2))
                                                    {
                                                        CustomSubEntity cInv;
                                                        // SaveMode 1 creates a new record; SaveMode 2 reuses
                                                        // the found record and rewrites its columns.
                                                        if (SaveMode == 1)
                                                            cInv = manager.CreateCustomEntity();
                                                        else
                                                            cInv = selCInv;

                                                        // Contacts are set before the fields, and nothing is
                                                        // persisted until Update at the end; a failing field
                                                        // write before that point means Update is not
                                                        // reached for this bill.
                                                        cInv.SetContacts(companyList);

                                                        //Fill Columns

                                                        try
                                                        {
                                                            cInv.Fields[qb_s_BalanceRemaining, true] = Convert.ToDecimal(inputInvBal);
                                                            // The due, modified and transaction dates are
                                                            // written only when they differ from the sentinel,
                                                            // so on an overwrite an unreadable date keeps the
                                                            // value already stored.
                                                            if (BillDueDate != Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768))) cInv.Fields[qb_s_DueDate, true] = BillDueDate;
                                                            if (TimeModified != Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768))) cInv.Fields[qb_s_DateModified, true] = TimeModified;
                                                            if (TxnDate != Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768))) cInv.Fields[qb_s_Date, true] = TxnDate;
                                                            cInv.Fields[qb_s_Type, true] = ItemType;
                                                            cInv.Fields[qb_s_Number, true] = CustomerTransID;
                                                            cInv.Fields[qb_s_Amount, true] = Convert.ToDecimal(CustomerTransAmt);
                                                            cInv.Fields[qb_s_Terms, true] = CustomerTerms;
                                                            cInv.Fields[qb_s_ShipVia, true] = ShipViaCode;
                                                            // The TxnID is read again here; if that read throws,
                                                            // the remaining writes and Update are skipped.
                                                            cInv.Fields[qb_s_InvoiceID, true] = inv.TxnID.GetValue();
                                                            cInv.Fields[qb_d_ItemDesc, true] = ItemDescription;
                                                            cInv.Fields[qb_d_ItemNum, true] = ItemCode;
                                                            cInv.Fields[qb_d_Qty, true] = ItemQty;
                                                            cInv.Fields[qb_d_Price, true] = lineUM;
                                                            cInv.Fields[qb_d_Amount, true] = lineamount;
                                                            cInv.Fields[qb_d_UM, true] = itemtaxable;
                                                            cInv.Fields[qb_s_CustomerName, true] = CompanyName;

                                                            // The isActive and memo writes each have their own
                                                            // try, so a failure on either does not stop the
                                                            // update.
                                                            try
                                                            {
                                                                cInv.Fields[qb_d_isActive, true] = Customerisactive;
                                                            }
                                                            catch { }
                                                            try
                                                            {
                                                                cInv.Fields[qb_Memo, true] = inv.Memo.GetValue();
                                                            }
                                                            catch { }

                                                            // The counter rises just before Update and covers
                                                            // both created and overwritten records.
                                                            CreatedCount += 1;
                                                            cInv.Update();
                                                        }
                                                        catch { }
                                                    }
                                                }
                                                catch { }
                                            }
                                            catch
                                            {
                                            }
                                        // L3 is the shared skip target for this loop body;
                                        // reaching it ends the current bill and continues with the
                                        // next index.
                                        L3:;
                                        }
                                    }
                                }
                            }
                        }
                        catch {}
                    }
                }
                catch { }
            }
            catch {}
        }

        /// <summary>
        /// Syncs credit card charges the same way bills are synced, with card-specific request and
        /// log resources and card response types. The payee reference is used in place of the
        /// vendor, and Amount is used in place of AmountDue. No due date, paid state or open amount
        /// is read. Nothing is returned, and the outermost catch keeps every exception inside the
        /// method.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SyncCreditCardCharges(CustomSubEntityManager<CustomSubEntity> manager, string FromDate, string ToDate, QBSessionManager sessionmanager)
        {
            // Any failure here, including one from sending the first request, is swallowed.
            try
            {
                this.logger.Log(LocalizedStrings.StringResourceLookup.GetString(10254));
                IMsgSetRequest requestMsgSet = NewQBMsgSetRequest(sessionmanager, 6);
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                // The card request uses its own prefix and suffix resources with the same layout:
                // the prefix formatted with QBXMLVersion, then FromDate and ToDate appended
                // verbatim, then the suffix.
                string xml0 = string.Format(LocalizedStrings.StringResourceLookup.GetString(10330), QBXMLVersion);
                string xml1 = LocalizedStrings.StringResourceLookup.GetString(10696);
                string xml = xml0 + FromDate + ToDate + xml1;
                IMsgSetResponse responseMsgSet = sessionmanager.DoRequestsFromXMLString(xml);
                IResponseList responseList = responseMsgSet.ResponseList;
                // As in the bill method, initial lives outside the response loop, so only the
                // first response gets a pass regardless of its remaining count.
                bool initial = true;
                int CreatedCount = 0;
                // The first response's status message is added to statusLog through a
                // card-specific format and logged, and any failure doing so is ignored.
                try
                {
                    IResponse resp0 = responseList.GetAt(0);
                    statusLog += string.Format(LocalizedStrings.StringResourceLookup.GetString(10912), resp0.StatusMessage);
                    if (resp0.StatusMessage.Contains(LocalizedStrings.StringResourceLookup.GetString(4094)))
                        this.logger.Log(LocalizedStrings.StringResourceLookup.GetString(10966));
                    else
                        this.logger.Log(LocalizedStrings.StringResourceLookup.GetString(11100) + resp0.StatusMessage);
                }
                catch { }
                try
                {
                    // responseList is replaced by continuation pages below, so this bound is
                    // reread from the most recent page's list.
                    for (int q = 0; q <= responseList.Count - 1; ++q)
                    {
                        // A failure on one response or page ends paging for that response only,
                        // and the loop moves to the next index.
                        try
                        {
                            IResponse resp = responseList.GetAt(q);
                            // The iterator ID from the starting response is reused for all of its
                            // continuation requests.
                            string iteratorID = resp.iteratorID;
                            // After the first pass, another page is requested only while the
                            // current page reports a remaining count above zero.
                            while (initial || resp.iteratorRemainingCount > 0)
                            {
                                if (!initial)
                                {
                                    // Continuation pages use the card continuation prefix
                                    // formatted with QBXMLVersion and the iterator ID, followed by
                                    // the same dates and suffix.
                                    xml0 = string.Format(LocalizedStrings.StringResourceLookup.GetString(11144), QBXMLVersion, iteratorID);
                                    xml1 = LocalizedStrings.StringResourceLookup.GetString(10696);
                                    xml = xml0 + FromDate + ToDate + xml1;

                                    responseMsgSet = sessionmanager.DoRequestsFromXMLString(xml);
                                    responseList = responseMsgSet.ResponseList;
                                    resp = responseList.GetAt(0);
                                }
                                if (initial) initial = false;
                                // Logs the current page's remaining count before its charges are
                                // processed.
                                this.logger.Log(LocalizedStrings.StringResourceLookup.GetString(11550) + resp.iteratorRemainingCount.ToString());
                                if (resp.Detail != null)
                                {
                                    ENResponseType responseType = resp.Type.GetValue();
                                    // Only credit card charge query responses are read; any other
                                    // response type is passed over.
                                    if (responseType == ENResponseType.rtCreditCardChargeQueryRs)
                                    {
                                        ICreditCardChargeRetList invoiceret = (ICreditCardChargeRetList)resp.Detail;
                                        // Each charge is processed in its own try; goto L3 ends
                                        // the current charge and moves to the next.
                                        for (int w = 0; w <= invoiceret.Count - 1; ++w)
                                        {
                                            try
                                            {
                                                ICreditCardChargeRet inv = invoiceret.GetAt(w);

                                                // The modified and transaction dates start at the
                                                // resource-parsed sentinel and keep it when
                                                // unreadable, which suppresses their writes later.
                                                DateTime TimeModified = Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768));
                                                DateTime TxnDate = Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768));
                                                try
                                                {
                                                    TimeModified = inv.TimeModified.GetValue();
                                                }
                                                catch
                                                {
                                                }
                                                try
                                                {
                                                    TxnDate = inv.TxnDate.GetValue();
                                                }
                                                catch
                                                {
                                                }
                                                string CompanyID = "";

                                                ContactList companyList = null;
                                                // The alternate path mirrors the bill lookup: a
                                                // direct match on the payee ListID, a widened match
                                                // when the first hit has a CompanyField value, then
                                                // a MultiLevel or parent fallback.
                                                if (useAlternateLookup)
                                                {
                                                    string Token = "";
                                                    try
                                                    {
                                                        try
                                                        {
                                                            // A charge whose payee reference yields no ListID is
                                                            // skipped, with a dialog naming its RefNumber when
                                                            // ShowErrorDialogs is set.
                                                            CompanyID = inv.PayeeEntityRef.ListID.GetValue();
                                                        }
                                                        catch
                                                        {
                                                            if (ShowErrorDialogs)
                                                            {
                                                                MessageBox.Show(String.Format(LocalizedStrings.StringResourceLookup.GetString(4788), inv.RefNumber.GetValue()));
                                                            }
                                                            goto L3;
                                                        }
                                                        // The first lookup finds contacts whose
                                                        // MatchNameField equals the payee ListID exactly.
                                                        CriteriaColumn criteriaPayeeEntityName = actFramework.Lookups.GetCriteriaColumn(MatchNameField);
                                                        Criteria[] criterias = new Criteria[] {
                                                new Criteria(LogicalOperator.End, 0, 0, criteriaPayeeEntityName,OperatorEnum.EqualTo, CompanyID)
                                            };

                                                        ContactLookup lookupContacts = actFramework.Lookups.LookupContactsReplace(criterias, true, true);

                                                        companyList = lookupContacts.GetContacts(null);
                                                        if (companyList.Count != 0)
                                                        {
                                                            // If reading ContactIdField from the first match
                                                            // throws, SyncQuickBooksContacts runs for this
                                                            // ListID and its errors are ignored.
                                                            try
                                                            {
                                                                var token = ContactIdField.GetValue(companyList[0]).ToString();
                                                            }
                                                            catch
                                                            {
                                                                try
                                                                {
                                                                    SyncQuickBooksContacts(CompanyID, companyList, sessionmanager);
                                                                }
                                                                catch { }
                                                            }
                                                            // Token is left empty when the CompanyField read
                                                            // fails, which skips the widened lookup.
                                                            try { Token = CompanyField.GetValue(companyList[0]).ToString(); } catch { }
                                                        }
                                                        // The widened lookup replaces companyList with
                                                        // contacts whose match field equals either the payee
                                                        // ListID or Token.
                                                        if (Token != "")
                                                        {
                                                            // A contact matches when its match field equals
                                                            // either CompanyID or Token.
                                                            criterias = new Criteria[] {
                                                        new Criteria(LogicalOperator.Or, 0, 0, criteriaPayeeEntityName,OperatorEnum.EqualTo, CompanyID),
                                                        new Criteria(LogicalOperator.End, 0, 0, criteriaPayeeEntityName,OperatorEnum.EqualTo, Token)
                                                    };
                                                            lookupContacts = actFramework.Lookups.LookupContactsReplace(criterias, true, true);
                                                            companyList = lookupContacts.GetContacts(null);
                                                        }
                                                        // With no contact found, MultiLevel chooses
                                                        // QBListBrokenChild; otherwise a parent value from
                                                        // QueryFirstCustomerName is looked up. An empty
                                                        // result or an exception skips the charge.
                                                        if (companyList.Count == 0)
                                                        {
                                                            try
                                                            {
                                                                if (MultiLevel)
                                                                {
                                                                    companyList = this.QBListBrokenChild(CompanyID);
                                                                }
                                                                else
                                                                {
                                                                    string parentID = "";
                                                                    parentID = QueryFirstCustomerName(CompanyID, sessionmanager);
                                                                    companyList = this.LookupContacts(parentID);
                                                                }
                                                                if (companyList.Count == 0) goto L3;
                                                            }
                                                            catch { goto L3; }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                else
                                                {
                                                    // The plain path uses only the direct ListID match
                                                    // and skips the charge when it finds no contact.
                                                    try
                                                    {
                                                        CompanyID = inv.PayeeEntityRef.ListID.GetValue();
                                                    }
                                                    catch
                                                    {
                                                        if (ShowErrorDialogs)
                                                        {
                                                            MessageBox.Show(String.Format(LocalizedStrings.StringResourceLookup.GetString(4788), inv.RefNumber.GetValue()));
                                                        }
                                                        goto L3;
                                                    }
                                                    CriteriaColumn criteriaPayeeEntityName = actFramework.Lookups.GetCriteriaColumn(MatchNameField);
                                                    Criteria[] criterias = new Criteria[] {
                                            new Criteria(LogicalOperator.End, 0, 0, criteriaPayeeEntityName,OperatorEnum.EqualTo, CompanyID)
                                        };
                                                    ContactLookup lookupContacts = actFramework.Lookups.LookupContactsReplace(criterias, true, true);

                                                    companyList = lookupContacts.GetContacts(null);
                                                    if (companyList.Count == 0) goto L3;
                                                }
                                                string ItemType = "";
                                                try
                                                {
                                                    // The transaction type is stored as the enum value's
                                                    // string form, empty if unreadable.
                                                    ItemType = inv.Type.GetValue().ToString();
                                                }
                                                catch { }
                                                // One resource-defined type string is swapped for
                                                // another; any other value is kept.
                                                if (ItemType == LocalizedStrings.StringResourceLookup.GetString(11616)) ItemType = LocalizedStrings.StringResourceLookup.GetString(11626);

                                                string CustomerTransID = "";
                                                try
                                                {
                                                    // RefNumber falls back to an empty string when
                                                    // unreadable, and that empty value is still written.
                                                    CustomerTransID = inv.RefNumber.GetValue();
                                                }
                                                catch { }

                                                double CustomerTransAmt = 0;
                                                try
                                                {
                                                    // The charge total comes from Amount and is 0 when
                                                    // unreadable.
                                                    CustomerTransAmt = inv.Amount.GetValue();
                                                }
                                                catch { }

                                                string CompanyName = "";
                                                try
                                                {
                                                    // The payee's full name fills the customer name
                                                    // column and is empty if it cannot be read.
                                                    CompanyName = inv.PayeeEntityRef.FullName.GetValue();
                                                }
                                                catch { }

                                                // Card charges read no open amount, so the balance
                                                // remaining written below is 0 for every charge.
                                                double inputInvBal = 0;
                                                try
                                                {
                                                    inputInvBal = 0;
                                                }
                                                catch
                                                {
                                                    inputInvBal = 0;
                                                }

                                                // Terms and ship-via are the same fixed resource
                                                // string used for bills.
                                                string CustomerTerms = LocalizedStrings.StringResourceLookup.GetString(2570);
                                                string ShipViaCode = LocalizedStrings.StringResourceLookup.GetString(2570);

                                                // The six line-item values all hold one resource
                                                // string and are written unchanged to the item
                                                // columns.
                                                string ItemDescription = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                string ItemCode = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                string ItemQty = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                string lineamount = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                string lineUM = LocalizedStrings.StringResourceLookup.GetString(5120);
                                                string itemtaxable = LocalizedStrings.StringResourceLookup.GetString(5120);

                                                // Resetting SaveMode to -1 means a value left by the
                                                // previous charge cannot select a branch for this
                                                // one.
                                                SaveMode = -1;
                                                try
                                                {
                                                    // The branches depend on SaveMode after this call: 3
                                                    // checks contacts, 1 creates, 2 overwrites selCInv,
                                                    // and any other value does nothing.
                                                    CustomSubEntity selCInv = this.FindInvoiceByIdAndDate(TimeModified, inv.TxnID.GetValue(), companyList, manager);
                                                    if (SaveMode == 3)
                                                    {
                                                        //If changes on contacts, then we are updating the Transaction Contacts
                                                        try
                                                        {
                                                            ContactList contactTransaction = selCInv.GetContacts(null);
                                                            // The contact link is replaced only when the count
                                                            // differs; the record's fields are not touched in
                                                            // this branch.
                                                            if (companyList.Count != contactTransaction.Count)
                                                            {
                                                                selCInv.SetContacts(companyList);
                                                                selCInv.Update();
                                                            }
                                                        }
                                                        catch { }
                                                    }
                                                    else if ((SaveMode == 1) || (SaveMode == 2))
                                                    {
                                                        CustomSubEntity cInv;
                                                        // SaveMode 1 creates a new record; SaveMode 2
                                                        // rewrites the one found.
                                                        if (SaveMode == 1)
                                                            cInv = manager.CreateCustomEntity();
                                                        else
                                                            cInv = selCInv;

                                                        // Contacts are linked first, and the record is
                                                        // persisted only by Update at the end of the write
                                                        // block.
                                                        cInv.SetContacts(companyList);

                                                        //Fill Columns

                                                        try
                                                        {
                                                            // No due date or isActive value is written for card
                                                            // charges; the other columns follow the bill layout.
                                                            cInv.Fields[qb_s_BalanceRemaining, true] = Convert.ToDecimal(inputInvBal);
                                                            if (TimeModified != Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768))) cInv.Fields[qb_s_DateModified, true] = TimeModified;
                                                            if (TxnDate != Convert.ToDateTime(LocalizedStrings.StringResourceLookup.GetString(4768))) cInv.Fields[qb_s_Date, true] = TxnDate;
                                                            cInv.Fields[qb_s_Type, true] = ItemType;
                                                            cInv.Fields[qb_s_Number, true] = CustomerTransID;
                                                            cInv.Fields[qb_s_Amount, true] = Convert.ToDecimal(CustomerTransAmt);
                                                            cInv.Fields[qb_s_Terms, true] = CustomerTerms;
                                                            cInv.Fields[qb_s_ShipVia, true] = ShipViaCode;
                                                            // The TxnID is read again here, and a failure skips
                                                            // the remaining writes and Update.
                                                            cInv.Fields[qb_s_InvoiceID, true] = inv.TxnID.GetValue();
                                                            cInv.Fields[qb_d_ItemDesc, true] = ItemDescription;
                                                            cInv.Fields[qb_d_ItemNum, true] = ItemCode;
                                                            cInv.Fields[qb_d_Qty, true] = ItemQty;
                                                            cInv.Fields[qb_d_Price, true] = lineUM;
                                                            cInv.Fields[qb_d_Amount, true] = lineamount;
                                                            cInv.Fields[qb_d_UM, true] = itemtaxable;
                                                            cInv.Fields[qb_s_CustomerName, true] = CompanyName;
                                                            // The memo write has its own try so an unreadable
                                                            // memo does not block Update.
                                                            try
                                                            {
                                                                cInv.Fields[qb_Memo, true] = inv.Memo.GetValue();
                                                            }
                                                            catch { }

                                                            // Counts created and overwritten charges, just
                                                            // before Update.
                                                            CreatedCount += 1;
                                                            cInv.Update();
                                                        }
                                                        catch { }
                                                    }
                                                }
                                                catch { }
                                            }
                                            catch
                                            {
                                            }
                                        // L3 is the skip target that ends the current charge and
                                        // continues with the next index.
                                        L3:;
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
