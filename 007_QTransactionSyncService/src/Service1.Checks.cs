/*
 * Copies QuickBooks check transactions in a date range into Act custom sub-entities, each linked
 * to the contacts that match the check's payee. A qbXML CheckQueryRq is sent through the session
 * manager, and further requests continue the same iterator until the remaining count reaches zero.
 * For each check, the payee's ListID is matched against the contact field named by MatchNameField.
 * The alternate lookup can widen that match to the contact's company name or fall back to a parent
 * customer. The check's values are then read, and FindInvoiceByIdAndDate is called with SaveMode,
 * a field shared with the rest of the class, reset beforehand; its value afterwards decides
 * whether to create, update or only relink an entity. Exceptions are caught at every level, so a
 * failing record, page or request is skipped and the method still returns normally.
 */
using System;
using System.Linq;
using System.Text;

using System.ServiceProcess;

using System.Windows.Forms;

using Act.Framework;
using Act.Shared.Collections;
using Act.Framework.MutableEntities;
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using Act.Framework.CustomEntities;

using Keystroke.InteropQBFC8;
using QBImportTable.Classes;

using System.Runtime.CompilerServices;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// The attribute stops the JIT from inlining this method into its callers. eManager
        /// receives the new or updated entities, and sessionManager must already hold an open
        /// QuickBooks session. fromDate and toDate are inserted raw into the query XML.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImportCheckTransactions(CustomSubEntityManager<CustomSubEntity> eManager, string fromDate, string toDate, QBSessionManager sessionManager)
        {
            // The outer catch ends the whole import silently, so a failure in the first request
            // leaves nothing imported and nothing logged beyond the step message.
            try
            {
                logger.Log(QSales.Data.Resources.ResourceManager.GetString("strStep12"));
                //query the list first based on the filter
                IMsgSetRequest requestSet;
                requestSet = NewQBMsgSetRequest(sessionManager, 6);
                requestSet.Attributes.OnError = ENRqOnError.roeStop;
                IMsgSetResponse responseSet;
                // onError="stopOnError" makes QuickBooks stop processing the message set at the
                // first failing request. fromDate and toDate are placed as is between the opening
                // and closing CheckQueryRq tags, so they must already be valid qbXML filter
                // elements or empty strings.
                string requestQuery = @"<?xml version=""1.0"" ?><?qbxml version=""" + QBXMLVersion + @"""?><QBXML><QBXMLMsgsRq onError=""stopOnError""><CheckQueryRq>";
                string endString = "</CheckQueryRq></QBXMLMsgsRq></QBXML>";
                string requestInvoice = requestQuery + fromDate + toDate + endString;
                responseSet = sessionManager.DoRequestsFromXMLString(requestInvoice);
                IResponseList responseList = responseSet.ResponseList;
                // isFirstIteration lets the first pass of the paging loop reuse the response
                // already received instead of sending a Continue request.
                Boolean isFirstIteration = true;
                // numCreated counts every entity whose fields were written, whether it was created
                // or reused.
                int numCreated = 0;

                try
                {
                    // Only the first response's status is logged and appended to statusLog. If
                    // reading it throws, the import still proceeds to the loop below.
                    IResponse response = responseList.GetAt(0);
                    statusLog += "iterated through " + response.StatusMessage + "\n\r";

                    if (response.StatusMessage.Contains("Status OK"))
                        logger.Log(QSales.Data.Resources.ResourceManager.GetString("strStep13"));
                    else
                        logger.Log(QSales.Data.Resources.ResourceManager.GetString("strStep14") + response.StatusMessage);


                }
                catch { }

                try
                {
                    // Each response in the list is walked from index 0 to Count - 1. An exception
                    // inside one response is caught inside the loop, so the loop moves on to the
                    // next index.
                    for (int i = 0; i <= responseList.Count - 1; i++)
                    {
                        try
                        {
                            IResponse response = responseList.GetAt(i);
                            string iteratorID = response.iteratorID;


                            // The body runs once for the first page and then repeats while
                            // QuickBooks reports records still left on the iterator. For example,
                            // a first page reporting 250 remaining triggers Continue requests
                            // until a page reports 0.
                            while (isFirstIteration || response.iteratorRemainingCount > 0)
                            {
                                if (!isFirstIteration)
                                {
                                    // Continue requests reuse the iteratorID from the first
                                    // response and repeat the same date filter, so every page
                                    // belongs to one query.
                                    requestQuery = @"<?xml version=""1.0"" ?><?qbxml version=""" + QBXMLVersion + @"""?><QBXML><QBXMLMsgsRq onError=""stopOnError""><CheckQueryRq iterator=""Continue"" iteratorID=""" + iteratorID + @""">";
                                    endString = "</CheckQueryRq></QBXMLMsgsRq></QBXML>";
                                    requestInvoice = requestQuery + fromDate + toDate + endString;
                                    responseSet = sessionManager.DoRequestsFromXMLString(requestInvoice);
                                    responseList = responseSet.ResponseList;
                                    // Replacing response lets the while condition and the code
                                    // below read the new page's remaining count and detail.
                                    response = responseList.GetAt(0);
                                }

                                if (isFirstIteration)
                                    isFirstIteration = false;


                                // Logs the remaining count of the page just received, which gives
                                // a progress trace in the log.
                                logger.Log(QSales.Data.Resources.ResourceManager.GetString("strStep15") + response.iteratorRemainingCount.ToString());

                                if (response.Detail != null)
                                {
                                    // Only a CheckQueryRs detail is read; a page with any other
                                    // response type or with no detail produces no entities.
                                    ENResponseType responseType = (ENResponseType)response.Type.GetValue();


                                    if (responseType == ENResponseType.rtCheckQueryRs)
                                    {


                                        ICheckRetList invoiceRetList = (ICheckRetList)response.Detail;
                                        // Each check on the page is processed in its own try
                                        // block, so a failure in one record skips only that
                                        // record.
                                        for (int invRecord = 0; invRecord <= invoiceRetList.Count - 1; invRecord++)
                                        {
                                            try
                                            {
                                                ICheckRet invRet = invoiceRetList.GetAt(invRecord);
                                                // 1/1/1901 marks a date that could not be read. The
                                                // same value is compared before writing, so an
                                                // unreadable date leaves the entity's date field
                                                // unchanged.
                                                DateTime timeCreated = Convert.ToDateTime("1/1/1901");
                                                DateTime timeModified = Convert.ToDateTime("1/1/1901");

                                                try { timeModified = (DateTime)invRet.TimeModified.GetValue(); }
                                                catch { }
                                                // timeCreated is taken from the transaction date,
                                                // and that date is the value stored in qb_s_Date.
                                                try { timeCreated = (DateTime)invRet.TxnDate.GetValue(); }
                                                catch { }

                                                // QBcustomerID holds the payee's ListID. Both lookup
                                                // branches need it, and a check without one is
                                                // skipped.
                                                string QBcustomerID = "";

                                                ContactList conContactList = null;
                                                //try to lookup existing contact with QBID
                                                if (useAlternateLookup)
                                                {
                                                    string BillName = "";
                                                    try
                                                    {
                                                        try
                                                        {
                                                            // A check without a payee ListID cannot be matched
                                                            // to a contact. The user may be shown a dialog, and
                                                            // continue moves on to the next check.
                                                            QBcustomerID = invRet.PayeeEntityRef.ListID.GetValue();
                                                        }
                                                        catch
                                                        {
                                                            if (ShowErrorDialogs)
                                                            {
                                                                MessageBox.Show("No CustomerID found for " + invRet.RefNumber.GetValue() + " therefore it cannot be assigned to a customer with a parent child relationship.");
                                                            }
                                                            continue;
                                                        }

                                                        CriteriaColumn CID = actFramework.Lookups.GetCriteriaColumn(MatchNameField);
                                                        ContactLookup KeyLookup;
                                                        Criteria[] IDlookupStr = new Criteria[1] { 
                                                                        new Criteria(LogicalOperator.None, 0, 0, CID, OperatorEnum.EqualTo, QBcustomerID) 
                                                                    };
                                                        // The contact lookup matches the field named by
                                                        // MatchNameField against the payee ListID and
                                                        // replaces any previous lookup result.
                                                        KeyLookup = actFramework.Lookups.LookupContactsReplace(IDlookupStr, true, true);
                                                        conContactList = KeyLookup.GetContacts(null);

                                                        if (conContactList.Count != 0)
                                                        {
                                                            try
                                                            {
                                                                // The value read here is not used. Reading the
                                                                // contact id field acts as a test: when it throws,
                                                                // SyncQuickBooksContacts is called for this payee
                                                                // and the matched contacts, and any failure there is
                                                                // ignored.
                                                                string SynchronizeIds = ContactIdField.GetValue(conContactList[0]).ToString();
                                                            }
                                                            catch
                                                            {
                                                                try
                                                                {
                                                                    SyncQuickBooksContacts(QBcustomerID, conContactList, sessionManager);




                                                                }
                                                                catch { }

                                                            }

                                                            try
                                                            {
                                                                // BillName takes the first matched contact's company
                                                                // name and stays empty if the field cannot be read.
                                                                BillName = CompanyField.GetValue(conContactList[0]).ToString();

                                                            }
                                                            catch { }
                                                        }
                                                        //find billto to see if it is existing parent child pair
                                                        if (BillName != "")
                                                        {
                                                            // When the contact has a company name, the lookup is
                                                            // repeated for either the payee id or the company name,
                                                            // replacing the first result.
                                                            IDlookupStr = new Criteria[2] { 
                                                                        new Criteria(LogicalOperator.Or, 0, 0, CID, OperatorEnum.EqualTo, QBcustomerID) ,
                                                                        new Criteria(LogicalOperator.None, 0, 0, CID, OperatorEnum.EqualTo, BillName)
                                                                    };
                                                            // This second lookup overwrites conContactList, so
                                                            // the contacts linked below are the result of the
                                                            // two-criteria search.
                                                            KeyLookup = actFramework.Lookups.LookupContactsReplace(IDlookupStr, true, true);
                                                            conContactList = KeyLookup.GetContacts(null);
                                                        }
                                                        // An empty list after both lookups triggers the
                                                        // parent fallback. With MultiLevel set,
                                                        // QBListBrokenChild resolves the contacts; otherwise
                                                        // QueryFirstCustomerName asks QuickBooks for an id
                                                        // that is then looked up.
                                                        if (conContactList.Count == 0)
                                                        {
                                                            //no match found --> match child back to parent
                                                            try
                                                            {
                                                                if (MultiLevel)
                                                                {
                                                                    conContactList = QBListBrokenChild(QBcustomerID);
                                                                }
                                                                else
                                                                {
                                                                    string returnID = "";
                                                                    returnID = QueryFirstCustomerName(QBcustomerID, sessionManager);
                                                                    conContactList = LookupContacts(returnID);

                                                                }

                                                                // A check whose payee still maps to no contact, or
                                                                // whose fallback throws, is skipped without creating
                                                                // an entity.
                                                                if (conContactList.Count == 0) continue;
                                                            }
                                                            catch { continue; }
                                                        }
                                                    }
                                                    catch { }

                                                }
                                                else
                                                {
                                                    // Without the alternate lookup, only a direct match
                                                    // on the payee ListID is tried, and a check with no
                                                    // matching contact is skipped.
                                                    try
                                                    {
                                                        QBcustomerID = invRet.PayeeEntityRef.ListID.GetValue();
                                                    }
                                                    catch
                                                    {

                                                        if (ShowErrorDialogs)
                                                        {
                                                            MessageBox.Show("No CustomerID found for " + invRet.RefNumber.GetValue() + " therefore it cannot be assigned to a customer with a parent child relationship.");
                                                        }
                                                        continue;


                                                    }

                                                    CriteriaColumn CID = actFramework.Lookups.GetCriteriaColumn(MatchNameField);
                                                    ContactLookup KeyLookup;
                                                    Criteria[] IDlookupStr = new Criteria[1] { 
                                                                        new Criteria(LogicalOperator.None, 0, 0, CID, OperatorEnum.EqualTo, QBcustomerID) 
                                                                    };
                                                    KeyLookup = actFramework.Lookups.LookupContactsReplace(IDlookupStr, true, true);
                                                    conContactList = KeyLookup.GetContacts(null);
                                                    // Continue skips the check when no contact matches
                                                    // the payee ListID, so no entity is written without
                                                    // a contact.
                                                    if (conContactList.Count == 0) continue;

                                                }



                                                string type = "";
                                                try
                                                {
                                                    // The check's Type value is turned into text; if it
                                                    // cannot be read, type stays empty and the empty
                                                    // string is stored.
                                                    type = invRet.Type.GetValue().ToString();
                                                }
                                                catch { }
                                                // Turns the ItemSales type name into the spaced form
                                                // "Item Sales" before it is stored.
                                                if (type == "ItemSales") type = "Item Sales";

                                                string number = "";
                                                try { number = invRet.RefNumber.GetValue(); }
                                                catch { }

                                                double amount = 0;
                                                // The amount is cast to double here and converted to
                                                // decimal when stored. An unreadable amount is
                                                // written as 0.
                                                try { amount = (double)invRet.Amount.GetValue(); }
                                                catch { }

                                                string customerName = "";
                                                try { customerName = invRet.PayeeEntityRef.FullName.GetValue(); }
                                                catch { }

                                                // Nothing from the check fills balanceRemaining,
                                                // terms, shipVia or the d_ detail strings below, so
                                                // the entity always receives 0 and empty strings in
                                                // those fields.
                                                double balanceRemaining = 0;

                                                string terms = "";
                                                string shipVia = "";

                                                string memo = "";

                                                try { memo = invRet.Memo.GetValue(); }
                                                catch { memo = "";  }

                                                string d_itemDesc = "";
                                                string d_itemNum = "";
                                                string d_Qty = "";
                                                string d_UM = "";
                                                string d_Price = "";
                                                string d_Amount = "";


                                                // SaveMode is reset to -1 before the lookup. This
                                                // keeps the previous record's mode from being acted
                                                // on if the lookup leaves SaveMode untouched; -1
                                                // matches none of the branches, so nothing is
                                                // written.
                                                SaveMode = -1;
                                                try
                                                {
                                                    // The existing entity is searched by the check's
                                                    // modification time, its TxnID and the matched
                                                    // contacts. The code below then acts on the SaveMode
                                                    // value left after the call.
                                                    CustomSubEntity existingEntity = FindInvoiceByIdAndDate(timeModified, invRet.TxnID.GetValue(), conContactList, eManager);

                                                    // SaveMode 3 keeps the existing entity's field
                                                    // values and only refreshes its contact links.
                                                    if (SaveMode == 3)
                                                    {
                                                        try
                                                        {
                                                            ContactList linkedContacts = existingEntity.GetContacts(null);
                                                            // Links are replaced only when the counts differ.
                                                            // For example, an entity linked to 1 contact while
                                                            // the lookup now finds 2 is relinked to those 2, but
                                                            // an equal count leaves the links unchanged.
                                                            if (conContactList.Count != linkedContacts.Count)
                                                            {
                                                                existingEntity.SetContacts(conContactList);
                                                                existingEntity.Update();
                                                            }
                                                        }
                                                        catch { }
                                                    }
                                                    else if (SaveMode == 1 || SaveMode == 2)
                                                    {
                                                        CustomSubEntity InvoiceItemEntity;
                                                        // SaveMode 1 builds a new entity, and SaveMode 2
                                                        // overwrites the fields of the entity that was
                                                        // found.
                                                        if (SaveMode == 1)
                                                            InvoiceItemEntity = eManager.CreateCustomEntity();
                                                        else
                                                            InvoiceItemEntity = existingEntity;

                                                        // Contacts are set before the fields are written,
                                                        // and both take effect in the single Update call
                                                        // below.
                                                        InvoiceItemEntity.SetContacts(conContactList);

                                                        try
                                                        {
                                                            InvoiceItemEntity.Fields[qb_s_BalanceRemaining, true] = Convert.ToDecimal(balanceRemaining);
                                                            // The sentinel check keeps an unreadable date from
                                                            // overwriting a stored date with 1/1/1901.
                                                            if (timeModified != Convert.ToDateTime("1/1/1901")) InvoiceItemEntity.Fields[qb_s_DateModified, true] = timeModified;
                                                            if (timeCreated != Convert.ToDateTime("1/1/1901")) InvoiceItemEntity.Fields[qb_s_Date, true] = timeCreated;
                                                            InvoiceItemEntity.Fields[qb_s_Type, true] = type;
                                                            InvoiceItemEntity.Fields[qb_s_Number, true] = number;
                                                            InvoiceItemEntity.Fields[qb_s_Amount, true] = Convert.ToDecimal(amount);
                                                            InvoiceItemEntity.Fields[qb_s_Terms, true] = terms;
                                                            InvoiceItemEntity.Fields[qb_s_ShipVia, true] = shipVia;
                                                            // The TxnID stored here is the same value passed to
                                                            // FindInvoiceByIdAndDate above.
                                                            InvoiceItemEntity.Fields[qb_s_InvoiceID, true] = invRet.TxnID.GetValue();


                                                            InvoiceItemEntity.Fields[qb_d_ItemDesc, true] = d_itemDesc;
                                                            InvoiceItemEntity.Fields[qb_d_ItemNum, true] = d_itemNum;
                                                            InvoiceItemEntity.Fields[qb_d_Qty, true] = d_Qty;
                                                            InvoiceItemEntity.Fields[qb_d_Price, true] = d_Price;
                                                            InvoiceItemEntity.Fields[qb_d_Amount, true] = d_Amount;
                                                            InvoiceItemEntity.Fields[qb_d_UM, true] = d_UM;

                                                            InvoiceItemEntity.Fields[qb_s_CustomerName, true] = customerName;

                                                            // The memo is read again from the check; if that
                                                            // throws, the memo field keeps its earlier value.
                                                            try {InvoiceItemEntity.Fields[qb_Memo, true] = invRet.Memo.GetValue();}
                                                            catch { }

                                                            // The counter is incremented before Update, so it
                                                            // also counts an entity whose Update then throws.
                                                            numCreated++;

                                                            // Update saves the entity. An exception anywhere in
                                                            // this field block skips Update for this check only,
                                                            // and the loop continues with the next check.
                                                            InvoiceItemEntity.Update();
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
