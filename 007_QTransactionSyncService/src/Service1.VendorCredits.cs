/*
 * Imports vendor credit transactions from a QuickBooks company file into Act custom sub-entities
 * that are linked to the contacts matching each credit's vendor. A qbXML VendorCreditQueryRq is
 * sent through the session manager and then continued by iterator ID until QuickBooks reports no
 * remaining records. Each credit is matched to Act contacts by its vendor list ID, with name-based
 * and hierarchy-based fallbacks when the alternate lookup mode is on. The shared SaveMode field is
 * reset before an existing-record helper runs, and its value afterwards decides whether a record
 * is created, rewritten or only relinked. Errors are swallowed at every level, so a bad record or
 * response is skipped rather than stopping the import.
 */
using System;
using System.Data;
using System.Linq;
using System.ServiceProcess;
using System.IO;
using System.Windows.Forms;
using Keystroke.InteropQBFC8;
using Act.Framework;
using Act.Framework.Lookups;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using QBImportTable.Classes;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {

#pragma warning disable
        /// <summary>
        /// Pulls the vendor credits selected by the date filter from QuickBooks and writes each one
        /// to billPayem, linked to the Act contacts found for its vendor. fromDate and toDate are
        /// spliced verbatim between the query tags, so they must be well-formed qbXML fragments or
        /// empty strings. Nothing is returned: results show only through the saved entities,
        /// statusLog and the logger.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ImportVendorCredits(CustomSubEntityManager<CustomSubEntity> billPayem, string fromDate, string toDate, QBSessionManager sessionManager)
        {
            // Because this catch is empty, a failure while building or sending the first request
            // ends the import silently and no exception reaches the caller.
            try
            {
                logger.Log("Bill Payment Check");
                IMsgSetRequest msg = NewQBMsgSetRequest(sessionManager, 6);
                // The request actually sent below is the XML string, which carries its own
                // onError="continueOnError" attribute.
                msg.Attributes.OnError = ENRqOnError.roeContinue;
                IMsgSetResponse response;
                // The first request opens a QuickBooks iterator with iterator="Start". Later pages
                // use iterator="Continue" with the iterator ID returned by this response.
                string str1 = "<?xml version=\"1.0\"?>" + "<?qbxml version=\"" + QBXMLVersion + "\"?>" + "<QBXML>" + "<QBXMLMsgsRq onError=\"continueOnError\">" + "<VendorCreditQueryRq iterator=\"Start\">";
                string strEnd = "</VendorCreditQueryRq>" +
              "</QBXMLMsgsRq>" +
            "</QBXML>";
                // The request body between the opening and closing query tags is fromDate followed
                // by toDate, in that order.
                var str = str1 + fromDate + toDate + strEnd; ;
                response = (IMsgSetResponse)sessionManager.DoRequestsFromXMLString(str);
                IResponseList lists = (IResponseList)response.ResponseList;
                // bcont marks the first pass of the paging loop, when the Start response is
                // already in hand and no Continue request may be sent. cnt counts the records
                // written.
                Boolean bcont = true;
                int cnt = 0;
                try
                {
                    // Only the first response's status is appended to statusLog and logged. A
                    // missing response or status is ignored by the empty catch.
                    IResponse res = lists.GetAt(0);
                    statusLog += string.Format("BillPaymentCheckQueryRq {0}\n", res.StatusMessage);
                    // The check is a substring match on the status message text.
                    if (res.StatusMessage.Contains("Status OK"))
                        logger.Log("Bill Payment Status OK");
                    else
                        logger.Log("Bill Payment Check Status:" + res.StatusMessage);
                }
                catch { }

                try
                {
                    // Walks each response in the list. Each response may carry an iterator, which
                    // the inner while loop drains page by page.
                    for (int i = 0; i <= (int)lists.Count - 1; i++)
                    {
                        try
                        {
                            // An exception while handling one response abandons it, including any
                            // pages not yet fetched, and moves on to the next response.
                            IResponse res = lists.GetAt(i);

                            // The iterator ID is captured once from the Start response and reused
                            // for every Continue request.
                            string iterID = res.iteratorID;
                            // The loop body always runs once while bcont is true, then repeats
                            // while QuickBooks reports records remaining. Example: if the Start
                            // page reports 150 remaining and the next page reports 0, exactly one
                            // Continue request is sent.
                            while (bcont || res.iteratorRemainingCount > 0)
                            {
                                if (bcont == false)
                                {
                                    // The Continue request reuses the same filter fragments and
                                    // the stored iterator ID.
                                    str1 = "<?xml version=\"1.0\"?>" + "<?qbxml version=\"" + QBXMLVersion + "\"?>" + "<QBXML>" +
                                        "<QBXMLMsgsRq onError=\"continueOnError\">" +
                                             "<VendorCreditQueryRq iterator=\"Continue\" iteratorID=\"" + iterID + "\">";

                                    str = str1 + fromDate + toDate + strEnd;
                                    response = (IMsgSetResponse)sessionManager.DoRequestsFromXMLString(str);
                                    // lists and res are replaced by the new page, so the remaining
                                    // count in the while condition is read from the page just
                                    // fetched.
                                    lists = (IResponseList)response.ResponseList;
                                    res = lists.GetAt(0);
                                }
                                // Cleared after the first pass so every later iteration fetches a
                                // fresh page before processing it.
                                if (bcont)
                                    bcont = false;
                                logger.Log("RemainingCount=" + (res.iteratorRemainingCount).ToString());
                                // A response without Detail is skipped, but the loop still checks
                                // the remaining count and may fetch further pages.
                                if (res.Detail != null)
                                {
                                    int resType = res.Type.GetValue();
                                    switch (resType)
                                    {
                                        // Only vendor credit results are handled; any other
                                        // response type falls through the switch and is skipped.
                                        case (int)ENResponseType.rtVendorCreditQueryRs:
                                            {
                                                IVendorCreditRetList RetList = (IVendorCreditRetList)res.Detail;

                                                // Each credit returned on this page is processed
                                                // independently.
                                                for (int cc = 0; cc <= RetList.Count - 1; cc++)
                                                {
                                                    // Each credit has its own try, so a failure on one
                                                    // credit skips only that credit.
                                                    try
                                                    {
                                                        IVendorCreditRet Ret = RetList.GetAt(cc);
                                                        // 01/01/1775 marks a date that could not be read. A
                                                        // field whose date stays at this value is not
                                                        // written on save.
                                                        DateTime modifDate = Convert.ToDateTime("01/01/1775");
                                                        DateTime Date = Convert.ToDateTime("01/01/1775");
                                                        try
                                                        {
                                                            modifDate = Ret.TimeModified.GetValue();
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            Date = Ret.TxnDate.GetValue();
                                                        }
                                                        catch { }
                                                        // VendorID and contacts are declared per credit, so
                                                        // no value from the previous credit can carry over
                                                        // after a failure.
                                                        string VendorID = "";
                                                        ContactList contacts = null;

                                                        // In alternate lookup mode the vendor is matched by
                                                        // list ID, then widened to the first match's company
                                                        // name, then to hierarchy or name fallbacks.
                                                        // Otherwise only the list ID match is tried.
                                                        if (useAlternateLookup)
                                                        {
                                                            string LookupFullName = "";
                                                            try
                                                            {
                                                                try
                                                                {
                                                                    // A credit without a readable vendor list ID cannot
                                                                    // be matched. continue moves to the next credit,
                                                                    // after a dialog if ShowErrorDialogs is set.
                                                                    VendorID = Ret.VendorRef.ListID.GetValue();
                                                                }
                                                                catch
                                                                {

                                                                    if (ShowErrorDialogs)
                                                                    {
                                                                        // MessageBox.Show blocks this import until the
                                                                        // dialog is closed.
                                                                        MessageBox.Show(string.Format("The Vendor for BillPayment{0} does not exist. You need to create the Vendor in the Company File. Then import again, no errors should occur.", Ret.RefNumber.GetValue()));
                                                                    }
                                                                    continue;
                                                                }
                                                                // Finds the contacts whose MatchNameField column
                                                                // equals the vendor's QuickBooks list ID.
                                                                CriteriaColumn column = actFramework.Lookups.GetCriteriaColumn(MatchNameField);
                                                                ContactLookup lookup;
                                                                var criterias = new Act.Framework.Lookups.Criteria[] { new Act.Framework.Lookups.Criteria(Act.Framework.Lookups.LogicalOperator.None, 0, 0, column, OperatorEnum.EqualTo, VendorID) };
                                                                lookup = actFramework.Lookups.LookupContactsReplace(criterias, true, true);
                                                                contacts = lookup.GetContacts(null);
                                                                if (contacts.Count != 0)
                                                                {
                                                                    try
                                                                    {
                                                                        // Reading ContactIdField on the first contact acts
                                                                        // as a probe: the value is discarded, and if reading
                                                                        // throws, SyncQuickBooksContacts is called with this
                                                                        // vendor and the found contacts.
                                                                        ContactIdField.GetValue(contacts[0]).ToString();
                                                                    }
                                                                    catch
                                                                    {
                                                                        try
                                                                        {
                                                                            SyncQuickBooksContacts(VendorID, contacts, sessionManager);
                                                                        }
                                                                        catch { }
                                                                    }
                                                                    try
                                                                    {
                                                                        // The company name of the first match becomes a
                                                                        // second search key. It stays empty if the field
                                                                        // cannot be read.
                                                                        LookupFullName = CompanyField.GetValue(contacts[0]).ToString();
                                                                    }
                                                                    catch { }
                                                                }
                                                                // When a company name was found, the lookup is
                                                                // repeated as VendorID OR that name on the same
                                                                // column. Example: a vendor with list ID X whose
                                                                // first match has company Acme links every contact
                                                                // whose column holds either X or Acme.
                                                                if (LookupFullName != "")
                                                                {
                                                                    criterias = new Act.Framework.Lookups.Criteria[] { new Act.Framework.Lookups.Criteria(Act.Framework.Lookups.LogicalOperator.Or, 0, 0, column, OperatorEnum.EqualTo, VendorID), new Act.Framework.Lookups.Criteria(Act.Framework.Lookups.LogicalOperator.None, 0, 0, column, OperatorEnum.EqualTo, LookupFullName) };
                                                                    lookup = actFramework.Lookups.LookupContactsReplace(criterias, true, true);
                                                                    contacts = lookup.GetContacts(null);
                                                                }
                                                                // With no contacts, MultiLevel uses
                                                                // QBListBrokenChild on the list ID; otherwise the
                                                                // full name returned by QueryFirstCustomerName is
                                                                // looked up. The credit is skipped if either route
                                                                // finds nothing or throws.
                                                                if (contacts.Count == 0)
                                                                {
                                                                    try
                                                                    {
                                                                        if (MultiLevel)
                                                                        {
                                                                            contacts = QBListBrokenChild(VendorID);
                                                                        }
                                                                        else
                                                                        {
                                                                            string FullNameID = "";
                                                                            FullNameID = QueryFirstCustomerName(VendorID, sessionManager);
                                                                            contacts = LookupContacts(FullNameID);
                                                                        }

                                                                        if (contacts.Count == 0)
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
                                                            #region
                                                            // Standard path: same list ID lookup as above, but
                                                            // without the name widening or the fallbacks.
                                                            try
                                                            {
                                                                VendorID = Ret.VendorRef.ListID.GetValue();
                                                            }
                                                            catch
                                                            {
                                                                if (ShowErrorDialogs)
                                                                {
                                                                    MessageBox.Show(string.Format("The Vendor for BillPayment{0} does not exist. You need to create the Vendor in the Company File. Then import again, no errors should occur.", Ret.RefNumber.GetValue()));
                                                                }
                                                                continue;
                                                            }
                                                            CriteriaColumn column = actFramework.Lookups.GetCriteriaColumn(MatchNameField);
                                                            ContactLookup lookup;
                                                            var criterias = new Act.Framework.Lookups.Criteria[] { new Act.Framework.Lookups.Criteria(Act.Framework.Lookups.LogicalOperator.None, 0, 0, column, OperatorEnum.EqualTo, VendorID) };
                                                            lookup = actFramework.Lookups.LookupContactsReplace(criterias, true, true);
                                                            contacts = lookup.GetContacts(null);
                                                            // A credit whose list ID matches no contact is
                                                            // skipped.
                                                            if (contacts.Count == 0)
                                                                continue;
                                                            #endregion
                                                        }

                                                        string TxnType = "";
                                                        try { TxnType = Ret.Type.GetValue().ToString(); } catch { }
                                                        // BillPaymentCreditCard is stored under the
                                                        // BillPaymentCheck label. Any other type text is
                                                        // stored as read, or as empty if Ret.Type cannot be
                                                        // read.
                                                        if (TxnType == "BillPaymentCreditCard")
                                                            TxnType = "BillPaymentCheck";
                                                        string RefNumber = "";
                                                        try
                                                        {
                                                            RefNumber = Ret.RefNumber.GetValue();
                                                        }
                                                        catch { }
                                                        // CreditAmount is read as a double and converted to
                                                        // decimal when stored. It stays 0 if it cannot be
                                                        // read.
                                                        Double Amount = 0;
                                                        try
                                                        {
                                                            Amount = Ret.CreditAmount.GetValue();
                                                        }
                                                        catch { }
                                                        String CustomerName = "";
                                                        try
                                                        {
                                                            CustomerName = Ret.VendorRef.FullName.GetValue();
                                                        }
                                                        catch { }
                                                        // Both branches assign 0, so every credit is saved
                                                        // with a balance remaining of 0.
                                                        Double BalanceRemaining = 0;
                                                        try
                                                        {
                                                            BalanceRemaining = 0;
                                                        }
                                                        catch
                                                        {
                                                            BalanceRemaining = 0;
                                                        }
                                                        // These detail fields are saved as empty strings. In
                                                        // mode 2 this overwrites whatever those fields held
                                                        // before.
                                                        string Terms = "";
                                                        string ShipVia = "";
                                                        string ItemDesc = "";
                                                        string ItemNum = "";
                                                        string Qty = "";
                                                        string Amt = "";
                                                        string Price = "";
                                                        string UM = "";
                                                        // SaveMode is shared state. It is reset here so that
                                                        // a value left over from the previous credit cannot
                                                        // select a save path.
                                                        SaveMode = -1;
                                                        try
                                                        {
                                                            // The helper receives the modification date,
                                                            // transaction ID, matched contacts and billPayem.
                                                            // Its result is used only in modes 2 and 3, and
                                                            // SaveMode after the call selects the path.
                                                            CustomSubEntity inventoryItem = FindInvoiceByIdAndDate(modifDate, Ret.TxnID.GetValue(), contacts, billPayem);
                                                            // Mode 3 leaves the record's fields unchanged and
                                                            // only relinks contacts. The comparison is by
                                                            // contact count alone, so a different set of the
                                                            // same size is not relinked.
                                                            if (SaveMode == 3)
                                                            {
                                                                try
                                                                {
                                                                    ContactList newContacts = inventoryItem.GetContacts(null);
                                                                    if (contacts.Count != newContacts.Count)
                                                                    {
                                                                        // The cast to MutableEntity is what gives access to
                                                                        // Update, which persists the new links.
                                                                        inventoryItem.SetContacts(contacts);

                                                                        ((MutableEntity)inventoryItem).Update();
                                                                    }
                                                                }
                                                                catch { }

                                                            }
                                                            else if (SaveMode == 1 || SaveMode == 2)
                                                            {
                                                                CustomSubEntity sentinventoryItem;
                                                                // Mode 1 creates a new entity in billPayem and mode
                                                                // 2 rewrites the one found. Any other SaveMode,
                                                                // including the -1 set above, saves nothing.
                                                                if (SaveMode == 1)
                                                                    sentinventoryItem = billPayem.CreateCustomEntity();
                                                                else
                                                                    sentinventoryItem = inventoryItem;


                                                                // In both modes the full set of matched contacts
                                                                // becomes the record's links before any field is
                                                                // written.
                                                                sentinventoryItem.SetContacts(contacts);

                                                                try
                                                                {
                                                                    // Each field is set with the second indexer argument
                                                                    // true. A failure on any field skips the remaining
                                                                    // fields and the Update for this credit.
                                                                    sentinventoryItem.Fields[qb_s_BalanceRemaining, true] = Convert.ToDecimal(BalanceRemaining);
                                                                    // A date still at the 1775 marker is not written, so
                                                                    // in mode 2 the record keeps its earlier value for
                                                                    // that field.
                                                                    if (modifDate != Convert.ToDateTime("01/01/1775"))
                                                                        sentinventoryItem.Fields[qb_s_DateModified, true] = modifDate;
                                                                    if (Date != Convert.ToDateTime("01/01/1775"))
                                                                        sentinventoryItem.Fields[qb_s_Date, true] = Date;
                                                                    sentinventoryItem.Fields[qb_s_Type, true] = TxnType;
                                                                    sentinventoryItem.Fields[qb_s_Number, true] = RefNumber;
                                                                    sentinventoryItem.Fields[qb_s_Amount, true] = Convert.ToDecimal(Amount);
                                                                    sentinventoryItem.Fields[qb_s_Terms, true] = Terms;
                                                                    sentinventoryItem.Fields[qb_s_ShipVia, true] = ShipVia;

                                                                    // The TxnID stored here is the same value passed to
                                                                    // FindInvoiceByIdAndDate above.
                                                                    sentinventoryItem.Fields[qb_s_InvoiceID, true] = Ret.TxnID.GetValue();
                                                                    sentinventoryItem.Fields[qb_d_ItemDesc, true] = ItemDesc;
                                                                    sentinventoryItem.Fields[qb_d_ItemNum, true] = ItemNum;
                                                                    sentinventoryItem.Fields[qb_d_Qty, true] = Qty;
                                                                    sentinventoryItem.Fields[qb_d_Price, true] = Price;
                                                                    sentinventoryItem.Fields[qb_d_Amount, true] = Amt;
                                                                    sentinventoryItem.Fields[qb_d_UM, true] = UM;

                                                                    sentinventoryItem.Fields[qb_s_CustomerName, true] = CustomerName;

                                                                    // The memo has its own try, so a credit without a
                                                                    // readable memo is still saved.
                                                                    try { sentinventoryItem.Fields[qb_Memo, true] = Ret.Memo.GetValue(); } catch { }
                                                                    // cnt is incremented before Update, so it also
                                                                    // counts a record whose Update then throws.
                                                                    cnt++;
                                                                    ((MutableEntity)sentinventoryItem).Update();
                                                                }
                                                                catch { }
                                                            }
                                                        }
                                                        catch { }
                                                    }
                                                    catch { }
                                                }
                                            }
                                            // Ends the vendor credit case. Other response types
                                            // never reach this code.
                                            break;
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
#pragma warning restore
    }
}
