/*
 * Pulls the credit card charges and vendor credits changed within a date range for one payee
 * ListID, and copies each one into a custom sub-entity record linked to the matching contacts.
 * Each method builds a qbXML query string by hand, sends it through the session manager, and then
 * walks every response and every transaction returned. For each transaction it finds the contacts
 * whose internal ID field equals the payee's ListID. With vendor rollup on, it also uses that
 * contact's parent ID, and falls back to the current contact when nothing matches. It then calls
 * CheckExistingEntrySolo, which reports through the shared ExistFlag field whether the record must
 * be created, rewritten or only re-linked. Errors are caught at every level and the work moves on,
 * so one failing response, transaction or field does not stop the others.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Keystroke.InteropQBFC8;
using System.Data;
using Act.Framework.Lookups;
using Act.Shared.Collections;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.UI;
using System.Net.Http;
using Newtonsoft.Json.Linq;

namespace QBImportTable
{
    public partial class QBCore : IPlugin
    {
        #region AddCreditCardCharge

        /// <summary>
        /// Imports the credit card charges for the payee with ListID QBID that were modified
        /// between Date1 and Date2. Each one becomes, or updates, a record created through
        /// SOManager. The incoming CList is replaced for each transaction by the result of a
        /// contact lookup. Because only this method's copy of the reference is reassigned, the
        /// caller's variable is not changed. The method returns nothing and reports no failure to
        /// the caller, because every exception is caught inside.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SoloCreditCardCharge(CustomSubEntityManager<Policy> SOManager, string Date1, string Date2,
          QBSessionManager sessionManager, string QBID, ContactList CList, string CustomerName, string Status)
        {
            try
            {
                // Date1 and Date2 are pasted into the filter unchanged, so the caller must pass
                // them in a form qbXML accepts for modified dates. They are not parsed or checked
                // here.
                string txnDateRange = "<ModifiedDateRangeFilter>" +
                                    "<FromModifiedDate>" + Date1 + "</FromModifiedDate>" +
                                    "<ToModifiedDate>" + Date2 + "</ToModifiedDate>" +
                                    "</ModifiedDateRangeFilter>";
                // Creates a request set through NewQBMsgSetRequest with the value 6 and sets it to
                // continue past failed requests.
                IMsgSetRequest requestMsgSet = NewQBMsgSetRequest(sessionManager, 6); 

                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                IMsgSetResponse responseMsgSet;

                string header = "";
                string ending = "";
                // The header opens one CreditCardChargeQueryRq with requestID 1 and the ending
                // closes it, so every filter must be concatenated between the two. The envelope
                // itself is marked to stop on error.
                header = @"<?xml version=""1.0"" ?>
<?qbxml version=""12.0""?>
  <QBXML>
    <QBXMLMsgsRq onError=""stopOnError"">
      <CreditCardChargeQueryRq requestID=""1"">";
                ending = @"</CreditCardChargeQueryRq>
        </QBXMLMsgsRq>
    </QBXML>";
                // Used when vendor rollup is off. It limits the query to transactions whose entity
                // has this ListID and asks for no particular return fields, so full transaction
                // records come back.
                string payeeFilter = "<EntityFilter><ListID>" + QBID + "</ListID></EntityFilter>";

                // With vendor rollup on, the query is limited to the entity with this ListID. It
                // also asks only for the fields read below, so any that come back unset are
                // caught by their read, which leaves its default.
                string payeeFilterVendorRollup = @"
<EntityFilter>
    <ListID>" + QBID + @"</ListID> 
</EntityFilter>" + "<IncludeRetElement>PayeeEntityRef</IncludeRetElement>" +
                    "<IncludeRetElement>TxnID</IncludeRetElement><IncludeRetElement>TimeModified</IncludeRetElement>" +
                    "<IncludeRetElement>TxnDate</IncludeRetElement><IncludeRetElement>RefNumber</IncludeRetElement>" +
                    "<IncludeRetElement>Amount</IncludeRetElement><IncludeRetElement>Memo</IncludeRetElement>";

                string myStr = "";
                string myStr2 = "";
                // myStr2 is empty, so the request is the header, the date filter, one of the two
                // entity filters and the ending, in that order. The elements in the query appear
                // in exactly this concatenation order, so reordering the pieces changes the XML
                // that is sent.
                if (!pref_VendorRollup) { myStr = header + txnDateRange + myStr2 + payeeFilter + ending; }
                else { myStr = header + txnDateRange + myStr2 + payeeFilterVendorRollup + ending; }

                // Sends the whole XML string in one call. If this throws, the outermost catch ends
                // the method with nothing written.
                responseMsgSet = sessionManager.DoRequestsFromXMLString(myStr);

                IResponseList responseList = responseMsgSet.ResponseList;
                try
                {
                    // Walks each response in the set; when Count is zero the loop body never runs.
                    // Each response has its own try, so a failure while reading one still lets the
                    // next be read.
                    for (var responseCounter = 0; responseCounter <= responseList.Count - 1; responseCounter++)
                    {
                        try
                        {
                            IResponse response = responseList.GetAt(responseCounter);

                            // Only responses that have a Detail and are of the charge-query type
                            // are read. Any other response in the set is passed over.
                            if (response.Detail != null)
                            {
                                ENResponseType responseType = (ENResponseType)response.Type.GetValue();

                                if (responseType == ENResponseType.rtCreditCardChargeQueryRs)
                                {
                                    ICreditCardChargeRetList pCCChargeRetList = (ICreditCardChargeRetList)response.Detail;
                                    // Each returned charge is handled inside its own try, so an
                                    // exception on one transaction skips only that transaction.
                                    for (var a = 0; a <= pCCChargeRetList.Count - 1; a++)
                                    {
                                        try
                                        {
                                            ICreditCardChargeRet pRet = pCCChargeRetList.GetAt(a);
                                            // Both dates start at a sentinel value, which lets the
                                            // write step tell whether a real date was read. A date
                                            // still equal to the sentinel is not written to the
                                            // record.
                                            DateTime DateModified1 = Convert.ToDateTime("01/01/1900");
                                            DateTime DateModified2 = Convert.ToDateTime("01/01/1900");

                                            try
                                            {
                                                // TimeModified is the change stamp passed to
                                                // CheckExistingEntrySolo. If it can't be read, the
                                                // sentinel is passed instead.
                                                DateModified1 = pRet.TimeModified.GetValue();
                                            }
                                            catch
                                            {
                                            }

                                            try
                                            {
                                                DateModified2 = pRet.TxnDate.GetValue();
                                            }
                                            catch
                                            {
                                            }

                                            // Holds the payee's ListID. It is the value matched
                                            // against the contacts' internal ID field in both
                                            // branches below.
                                            string s_QBInternalID2 = "";

                                            // With vendor rollup on, contacts are found in up to
                                            // three steps. First comes an exact match on the
                                            // payee's ListID. Then comes a wider lookup if that
                                            // contact has a parent ID. Last comes the current
                                            // contact's own ID when nothing matched.
                                            if (pref_VendorRollup)
                                            {
                                                string s_QBInternalID3 = "";
                                                try
                                                {
                                                    try
                                                    {
                                                        // A charge with no payee ListID cannot be tied to
                                                        // any contact, so the continue moves straight to the
                                                        // next transaction.
                                                        s_QBInternalID2 = pRet.PayeeEntityRef.ListID.GetValue();
                                                    }
                                                    catch (Exception ex)
                                                    { continue; }
                                                    CriteriaColumn col3 = _act.ActFramework.Lookups.GetCriteriaColumn(QBCore.QB_ParentQBID);
                                                    CriteriaColumn col2 = _act.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);

                                                    // First lookup: the contacts whose internal ID field
                                                    // equals the payee's ListID. The result replaces
                                                    // CList.
                                                    Criteria[] criteria = { new Criteria(LogicalOperator.And, 0, 0, col2, OperatorEnum.EqualTo, s_QBInternalID2) };
                                                    ContactLookup lookup = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                    CList = lookup.GetContacts(null);
                                                    // Only the first matched contact is examined, both
                                                    // for its record type and for its parent ID.
                                                    if (CList.Count != 0)
                                                    {
                                                        try
                                                        {
                                                            // The record type is read only to see whether the
                                                            // read succeeds. When it throws, UpdateQBIDType is
                                                            // called with the payee's ID and the matched
                                                            // contacts, and any error from that call is ignored.
                                                            string s_RecordType = QBCore.QB_RecordType.GetValue(CList[0]).ToString();
                                                        }
                                                        catch
                                                        {
                                                            try
                                                            {
                                                                UpdateQBIDType(s_QBInternalID2, CList);
                                                            }
                                                            catch { };
                                                        }

                                                        try
                                                        {
                                                            // If the parent ID can't be read, s_QBInternalID3
                                                            // stays empty and the wider lookup below is not run.
                                                            s_QBInternalID3 = QBCore.QB_ParentQBID.GetValue(CList[0]).ToString();
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }

                                                    // With a parent ID present, the lookup is repeated
                                                    // with two criteria on the internal ID column: an Or
                                                    // criterion for the payee ID and an And criterion
                                                    // for the parent ID. Its result replaces CList.
                                                    if (s_QBInternalID3 != "")
                                                    {
                                                        criteria = new Criteria[] { new Criteria(LogicalOperator.Or, 0, 0, col2, OperatorEnum.EqualTo, s_QBInternalID2), new Criteria(LogicalOperator.And, 0, 0, col2, OperatorEnum.EqualTo, s_QBInternalID3) };
                                                        lookup = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                        CList = lookup.GetContacts(null);
                                                    }

                                                    // Fallback when no contact matched. For example, if
                                                    // the payee's ListID is on no contact, the lookup
                                                    // uses the current contact's internal ID instead. If
                                                    // that value is missing, its ToString throws, the
                                                    // error is caught, CList stays empty and the
                                                    // transaction is skipped.
                                                    if (CList.Count == 0)
                                                    {
                                                        try
                                                        {
                                                            criteria = new Criteria[] { new Criteria(LogicalOperator.And, 0, 0, col2, OperatorEnum.EqualTo, QBCore.fd_QBInternalID.GetValue(_act.ApplicationState.CurrentContact).ToString()) };
                                                            lookup = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                            CList = lookup.GetContacts(null);
                                                        }
                                                        catch { };
                                                        if (CList.Count == 0) continue;
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            else
                                            {
                                                // Without rollup there is only the exact match on
                                                // the payee's ListID. There is no parent lookup and
                                                // no fallback to the current contact.
                                                try
                                                {
                                                    s_QBInternalID2 = pRet.PayeeEntityRef.ListID.GetValue();
                                                }
                                                catch
                                                {
                                                    continue;
                                                }

                                                CriteriaColumn col2 = _act.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
                                                Criteria[] criteria = { new Criteria(LogicalOperator.And, 0, 0, col2, OperatorEnum.EqualTo, s_QBInternalID2) };
                                                ContactLookup lookup = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                CList = lookup.GetContacts(null);
                                                // A charge whose payee matches no contact is
                                                // skipped, and no record is created for it.
                                                if (CList.Count == 0) continue;
                                            }

                                            string s_Type = "";
                                            try
                                            {
                                                s_Type = pRet.Type.GetValue().ToString();
                                            }
                                            catch
                                            {
                                            }

                                            // When QuickBooks reports the type text "Credit Card
                                            // Charge" exactly, the stored type becomes the value
                                            // of QBCore.qb_s_Amount. Any other text is stored as
                                            // read, and an unreadable type is stored as empty.
                                            if (s_Type == "Credit Card Charge") s_Type = QBCore.qb_s_Amount;
                                            string s_Number = "";
                                            try
                                            {
                                                // RefNumber is optional on a charge. When it is
                                                // absent the read throws, and the number is stored
                                                // as an empty string.
                                                s_Number = pRet.RefNumber.GetValue();
                                            }
                                            catch
                                            {
                                            }

                                            double d_Amount = 0;
                                            try
                                            {
                                                // The amount stays 0 when it can't be read. It is
                                                // converted to decimal when written, so a missing
                                                // amount is saved as 0 rather than left blank.
                                                d_Amount = pRet.Amount.GetValue();
                                            }
                                            catch
                                            {
                                            }

                                            string s_CustomerName = "";
                                            try
                                            {
                                                // The payee's full name from the transaction is what
                                                // gets stored in the customer name field.
                                                s_CustomerName = pRet.PayeeEntityRef.FullName.GetValue();
                                            }
                                            catch
                                            {
                                            }

                                            // d_BalanceRemaining is 0 on every path here, so
                                            // charge records are always saved with a balance
                                            // remaining of 0.
                                            double d_BalanceRemaining = 0;
                                            try
                                            {
                                                d_BalanceRemaining = 0;
                                            }
                                            catch
                                            {
                                                d_BalanceRemaining = 0;
                                            }

                                            // Terms, ship via, unit of measure and the line-item
                                            // fields are all written as empty strings. A record
                                            // that gets rewritten therefore loses any values it
                                            // held in those fields.
                                            string s_Terms = "";
                                            string s_ShipVia = "";

                                            s_Terms = "";
                                            s_ShipVia = "";
                                            string d_ItemDesc = "";
                                            string d_ItemNum, d_Qty, d_Price, d_ItemAmount;
                                            string d_UM = "";

                                            d_ItemDesc = "";
                                            d_ItemNum = "";
                                            d_Qty = @"";
                                            d_Price = @"";
                                            d_ItemAmount = @"";
                                            d_UM = "";

                                            // ExistFlag is a shared field that
                                            // CheckExistingEntrySolo reports through. It is reset
                                            // first so a value left over from the previous
                                            // transaction can't be acted on. If the call leaves it
                                            // at -1 or throws, nothing is written.
                                            ExistFlag = -1;
                                            try
                                            {
                                                // CheckExistingEntrySolo receives the modified time,
                                                // the TxnID, the contacts and the manager, and
                                                // returns the existing entity if there is one. The
                                                // branches below act on its flag: 3 re-links
                                                // contacts only, 1 creates a new record, and 2
                                                // rewrites the returned one. Any other value writes
                                                // nothing.
                                                CustomSubEntity Entity = CheckExistingEntrySolo(DateModified1, pRet.TxnID.GetValue(), CList, SOManager);
                                                if (ExistFlag == 3)
                                                {
                                                    try
                                                    {
                                                        ContactList checker = Entity.GetContacts(null);
                                                        // Only the number of contacts is compared. For
                                                        // example, a record linked to one contact is
                                                        // re-linked and saved when the lookup now finds two.
                                                        // A change that keeps the same count leaves the
                                                        // links as they are.
                                                        if (CList.Count != checker.Count)
                                                        {
                                                            Entity.SetContacts(CList);
                                                            Entity.Update();
                                                        }
                                                    }
                                                    catch { }
                                                }
                                                else if (ExistFlag == 1 || ExistFlag == 2)
                                                {
                                                    // Flag 1 gets a fresh entity from SOManager. Flag 2
                                                    // reuses the entity that CheckExistingEntrySolo
                                                    // returned, so the same record is overwritten rather
                                                    // than duplicated.
                                                    CustomSubEntity myEntity;
                                                    if (ExistFlag == 1)
                                                        myEntity = SOManager.CreateCustomEntity();
                                                    else
                                                        myEntity = Entity;

                                                    // Contacts are set before the fields, and Update at
                                                    // the end saves both. If any field write throws, the
                                                    // catch jumps past Update, so this transaction's
                                                    // changes are not saved.
                                                    myEntity.SetContacts(CList);
                                                    try
                                                    {
                                                        myEntity.Fields[QBCore.qb_s_BalanceRemaining, true] = Convert.ToDecimal(d_BalanceRemaining);
                                                        // The sentinel check keeps an unread modified date
                                                        // or transaction date from overwriting the field. A
                                                        // rewritten record then keeps whatever date it
                                                        // already had.
                                                        if (DateModified1 != Convert.ToDateTime("01/01/1900"))
                                                            myEntity.Fields[QBCore.qb_s_DateModified, true] = DateModified1;
                                                        if (DateModified2 != Convert.ToDateTime("01/01/1900"))
                                                            myEntity.Fields[QBCore.qb_s_Date, true] = DateModified2;
                                                        myEntity.Fields[QBCore.qb_s_Type, true] = s_Type;
                                                        myEntity.Fields[QBCore.qb_s_Number, true] = s_Number;
                                                        myEntity.Fields[QBCore.qb_s_Amount, true] = Convert.ToDecimal(d_Amount);
                                                        myEntity.Fields[QBCore.qb_s_Terms, true] = s_Terms;
                                                        myEntity.Fields[QBCore.qb_s_ShipVia, true] = s_ShipVia;
                                                        // The transaction's TxnID is stored in the invoice
                                                        // ID field of the record.
                                                        myEntity.Fields[QBCore.qb_s_InvoiceID, true] = pRet.TxnID.GetValue();
                                                        myEntity.Fields[QBCore.qb_d_ItemDesc, true] = d_ItemDesc;
                                                        myEntity.Fields[QBCore.qb_d_ItemNum, true] = d_ItemNum;
                                                        myEntity.Fields[QBCore.qb_d_Qty, true] = d_Qty;
                                                        myEntity.Fields[QBCore.qb_d_Price, true] = d_Price;
                                                        myEntity.Fields[QBCore.qb_d_Amount, true] = d_ItemAmount;
                                                        myEntity.Fields[QBCore.UnitOfMeasureField, true] = d_UM;
                                                        myEntity.Fields[QBCore.qb_s_CustomerName, true] = s_CustomerName;
                                                        try
                                                        {
                                                            // The memo is optional. If it can't be read, the
                                                            // field is left untouched, so a rewritten record
                                                            // keeps its earlier memo.
                                                            myEntity.Fields[QBCore.qb_Memo, true] = pRet.Memo.GetValue();
                                                        }
                                                        catch
                                                        {
                                                        }

                                                        // Saves the record. It is only reached when every
                                                        // field write above succeeded.
                                                        myEntity.Update();
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                            catch { };
                                        }
                                        catch { };
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }
                catch { };
            }
            catch { };
        }
        #endregion
        #region AddVendorCredit

        /// <summary>
        /// Imports the vendor credits for the vendor with ListID QBID that were modified between
        /// Date1 and Date2, and follows the same path as SoloCreditCardCharge. The differences are
        /// the query type, VendorRef in place of PayeeEntityRef, CreditAmount in place of Amount,
        /// and which entity filter narrows the returned fields. CList is replaced for each
        /// transaction, and the caller's variable is not changed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SoloCredit(CustomSubEntityManager<Policy> SOManager, string Date1, string Date2,
          QBSessionManager sessionManager, string QBID, ContactList CList, string CustomerName, string Status)
        {
            try
            {
                // As in the charge query, the caller must supply Date1 and Date2 already in a form
                // qbXML accepts. They are inserted without checking.
                string txnDateRange = "<ModifiedDateRangeFilter>" +
                                    "<FromModifiedDate>" + Date1 + "</FromModifiedDate>" +
                                    "<ToModifiedDate>" + Date2 + "</ToModifiedDate>" +
                                    "</ModifiedDateRangeFilter>";
                // Creates a request set through NewQBMsgSetRequest with the value 6 and sets it to
                // continue past failed requests, as the charge import does.
                IMsgSetRequest requestMsgSet = NewQBMsgSetRequest(sessionManager, 6);

                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                IMsgSetResponse responseMsgSet;

                string header = "";
                string ending = "";
                // One VendorCreditQueryRq with requestID 1 wraps the filters. The envelope is
                // marked to stop on error.
                header = @"<?xml version=""1.0"" ?>
<?qbxml version=""12.0""?>
  <QBXML>
    <QBXMLMsgsRq onError=""stopOnError"">
      <VendorCreditQueryRq requestID=""1"">";
                ending = @"</VendorCreditQueryRq>
        </QBXMLMsgsRq>
    </QBXML>";
                // Here the rollup filter is the plain entity filter. The non-rollup filter is the
                // one that narrows the returned fields to those read below.
                string payeeFilterVendorRollup = string.Format(@"
<EntityFilter>
    <ListID>{0}</ListID>
</EntityFilter>", QBID);

                // Asks only for the fields read below. Any that come back unset keep their
                // defaults.
                string payeeFilter = "<EntityFilter>" +
                "	<ListID>" + QBID + "</ListID> " +
                "</EntityFilter>" +
                "<IncludeRetElement>VendorRef</IncludeRetElement>" +
                "<IncludeRetElement>TxnID</IncludeRetElement><IncludeRetElement>TimeModified</IncludeRetElement>" +
                "<IncludeRetElement>TxnDate</IncludeRetElement><IncludeRetElement>RefNumber</IncludeRetElement>" +
                "<IncludeRetElement>CreditAmount</IncludeRetElement><IncludeRetElement>Memo</IncludeRetElement>";

                string myStr = "";
                string myStr2 = "";
                // The pieces are joined in the same order as the charge query. The rollup
                // preference decides only which of the two entity filters is placed between the
                // date filter and the ending.
                if (!pref_VendorRollup) { myStr = header + txnDateRange + myStr2 + payeeFilter + ending; }
                else { myStr = header + txnDateRange + myStr2 + payeeFilterVendorRollup + ending; }
                
                // The XML goes out in one call. Any exception here is caught by the outermost
                // handler and the method ends with nothing written.
                responseMsgSet = sessionManager.DoRequestsFromXMLString(myStr);

                IResponseList responseList = responseMsgSet.ResponseList;
                try
                {
                    // Each response is read inside its own try. An empty response list means the
                    // loop body never runs.
                    for (var responseCounter = 0; responseCounter <= responseList.Count - 1; responseCounter++)
                    {
                        try
                        {
                            IResponse response = responseList.GetAt(responseCounter);

                            if (response.Detail != null)
                            {
                                ENResponseType responseType = (ENResponseType)response.Type.GetValue();

                                // Only vendor-credit query responses that carry a Detail are
                                // processed. Any other response in the set is passed over.
                                if (responseType == ENResponseType.rtVendorCreditQueryRs)
                                {
                                    IVendorCreditRetList pVendredRetList = (IVendorCreditRetList)response.Detail;
                                    // Each credit is handled inside its own try, so an error on
                                    // one credit skips only that credit.
                                    for (var a = 0; a <= pVendredRetList.Count - 1; a++)
                                    {
                                        try
                                        {
                                            IVendorCreditRet pRet = pVendredRetList.GetAt(a);
                                            // Both dates start at the same sentinel used by the
                                            // charge import. Either date is written only when a
                                            // real value replaced the sentinel.
                                            DateTime DateModified1 = Convert.ToDateTime("01/01/1900");
                                            DateTime DateModified2 = Convert.ToDateTime("01/01/1900");

                                            try
                                            {
                                                DateModified1 = pRet.TimeModified.GetValue();
                                            }
                                            catch
                                            {
                                            }

                                            try
                                            {
                                                DateModified2 = pRet.TxnDate.GetValue();
                                            }
                                            catch
                                            {
                                            }

                                            // Holds the vendor's ListID. It is matched against the
                                            // contacts' internal ID field.
                                            string s_QBInternalID2 = "";

                                            // Rollup matching works the same three steps as for
                                            // charges. These are an exact match, then a wider
                                            // lookup when the first contact has a parent ID, then
                                            // the current contact's ID as a fallback.
                                            if (pref_VendorRollup)
                                            {
                                                string s_QBInternalID3 = "";
                                                try
                                                {
                                                    try
                                                    {
                                                        // A credit without a vendor ListID is skipped at
                                                        // once.
                                                        s_QBInternalID2 = pRet.VendorRef.ListID.GetValue();
                                                    }
                                                    catch
                                                    { continue; }
                                                    CriteriaColumn col3 = _act.ActFramework.Lookups.GetCriteriaColumn(QBCore.QB_ParentQBID);
                                                    CriteriaColumn col2 = _act.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);

                                                    // The first lookup matches contacts whose internal
                                                    // ID equals the vendor's ListID, and its result
                                                    // replaces CList.
                                                    Criteria[] criteria = { new Criteria(LogicalOperator.And, 0, 0, col2, OperatorEnum.EqualTo, s_QBInternalID2) };
                                                    ContactLookup lookup = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                    CList = lookup.GetContacts(null);
                                                    // The record type and the parent ID are read from
                                                    // the first contact found.
                                                    if (CList.Count != 0)
                                                    {
                                                        try
                                                        {
                                                            // A failed read of the record type triggers
                                                            // UpdateQBIDType for the vendor's ID and the matched
                                                            // contacts. Errors from that call are ignored.
                                                            string s_RecordType = QBCore.QB_RecordType.GetValue(CList[0]).ToString();
                                                        }
                                                        catch
                                                        {
                                                            try
                                                            {
                                                                UpdateQBIDType(s_QBInternalID2, CList);
                                                            }
                                                            catch { };
                                                        }

                                                        try
                                                        {
                                                            // An unreadable parent ID leaves s_QBInternalID3
                                                            // empty, and the wider lookup is then not run.
                                                            s_QBInternalID3 = QBCore.QB_ParentQBID.GetValue(CList[0]).ToString();
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }

                                                    // When a parent ID exists, the lookup is rerun with
                                                    // an Or criterion on the vendor's ID and an And
                                                    // criterion on the parent ID. Its result replaces
                                                    // CList.
                                                    if (s_QBInternalID3 != "")
                                                    {
                                                        criteria = new Criteria[] { new Criteria(LogicalOperator.Or, 0, 0, col2, OperatorEnum.EqualTo, s_QBInternalID2), new Criteria(LogicalOperator.And, 0, 0, col2, OperatorEnum.EqualTo, s_QBInternalID3) };
                                                        lookup = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                        CList = lookup.GetContacts(null);
                                                    }

                                                    // If nothing matched, the current contact's internal
                                                    // ID is tried instead. If that lookup also finds no
                                                    // contact, or throws because the value is missing,
                                                    // the credit is skipped.
                                                    if (CList.Count == 0)
                                                    {
                                                        try
                                                        {
                                                            criteria = new Criteria[] { new Criteria(LogicalOperator.And, 0, 0, col2, OperatorEnum.EqualTo, QBCore.fd_QBInternalID.GetValue(_act.ApplicationState.CurrentContact).ToString()) };
                                                            lookup = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                            CList = lookup.GetContacts(null);
                                                        }
                                                        catch { };
                                                        if (CList.Count == 0) continue;
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            else
                                            {
                                                // Without rollup, only contacts whose internal ID
                                                // exactly equals the vendor's ListID are linked.
                                                try
                                                {
                                                    s_QBInternalID2 = pRet.VendorRef.ListID.GetValue();
                                                }
                                                catch
                                                {
                                                    continue;
                                                }

                                                CriteriaColumn col2 = _act.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
                                                Criteria[] criteria = { new Criteria(LogicalOperator.And, 0, 0, col2, OperatorEnum.EqualTo, s_QBInternalID2) };
                                                ContactLookup lookup = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                CList = lookup.GetContacts(null);
                                                // A credit with no matching contact is skipped, and
                                                // no record is created for it.
                                                if (CList.Count == 0) continue;
                                            }

                                            string s_Type = "";
                                            try
                                            {
                                                s_Type = pRet.Type.GetValue().ToString();
                                            }
                                            catch
                                            {
                                            }

                                            // The type text "Vendor Credit" is replaced by the
                                            // value of QBCore.qb_s_Amount. Any other text is kept
                                            // as read.
                                            if (s_Type == "Vendor Credit") s_Type = QBCore.qb_s_Amount;
                                            string s_Number = "";
                                            try
                                            {
                                                // A missing reference number is stored as an empty
                                                // string.
                                                s_Number = pRet.RefNumber.GetValue();
                                            }
                                            catch
                                            {
                                            }

                                            double d_Amount = 0;
                                            try
                                            {
                                                // CreditAmount is read in place of Amount. It stays
                                                // 0 when it can't be read and is written as a
                                                // decimal.
                                                d_Amount = pRet.CreditAmount.GetValue();
                                            }
                                            catch
                                            {
                                            }

                                            string s_CustomerName = "";
                                            try
                                            {
                                                // The vendor's full name is stored in the customer
                                                // name field.
                                                s_CustomerName = pRet.VendorRef.FullName.GetValue();
                                            }
                                            catch
                                            {
                                            }

                                            // As with charges, the balance remaining is 0 on every
                                            // path and is saved as 0.
                                            double d_BalanceRemaining = 0;
                                            try
                                            {
                                                d_BalanceRemaining = 0;

                                            }
                                            catch
                                            {
                                                d_BalanceRemaining = 0;
                                            }

                                            // These fields are all written as empty strings, so
                                            // rewriting an existing credit record clears any
                                            // values it held in them.
                                            string s_Terms = "";
                                            string s_ShipVia = "";

                                            s_Terms = "";
                                            s_ShipVia = "";
                                            string d_ItemDesc = "";
                                            string d_ItemNum, d_Qty, d_Price, d_ItemAmount;
                                            string d_UM = "";

                                            d_ItemDesc = "";
                                            d_ItemNum = "";
                                            d_Qty = @"";
                                            d_Price = @"";
                                            d_ItemAmount = @"";
                                            d_UM = "";

                                            // Cleared before the check so that only the flag set
                                            // for this credit decides what is written.
                                            ExistFlag = -1;
                                            try
                                            {
                                                // The flag is handled as in the charge import: 3
                                                // means re-link contacts only, 1 means create, and 2
                                                // means rewrite the returned entity. Any other value
                                                // writes nothing.
                                                CustomSubEntity Entity = CheckExistingEntrySolo(DateModified1, pRet.TxnID.GetValue(), CList, SOManager);
                                                if (ExistFlag == 3)
                                                {
                                                    try
                                                    {
                                                        ContactList checker = Entity.GetContacts(null);
                                                        // Links are refreshed and saved only when the number
                                                        // of matched contacts differs from the number
                                                        // already on the record.
                                                        if (CList.Count != checker.Count)
                                                        {
                                                            Entity.SetContacts(CList);
                                                            Entity.Update();
                                                        }
                                                    }
                                                    catch { }
                                                }
                                                else if (ExistFlag == 1 || ExistFlag == 2)
                                                {
                                                    CustomSubEntity myEntity;
                                                    // A new entity comes from SOManager for flag 1. Flag
                                                    // 2 overwrites the entity that was returned by the
                                                    // check.
                                                    if (ExistFlag == 1)
                                                        myEntity = SOManager.CreateCustomEntity();
                                                    else
                                                        myEntity = Entity;

                                                    // Contacts are set first and saved together with the
                                                    // fields by the Update below. A throwing field write
                                                    // skips that Update.
                                                    myEntity.SetContacts(CList);
                                                    try
                                                    {
                                                        myEntity.Fields[QBCore.qb_s_BalanceRemaining, true] = Convert.ToDecimal(d_BalanceRemaining);
                                                        if (DateModified1 != Convert.ToDateTime("01/01/1900"))
                                                            myEntity.Fields[QBCore.qb_s_DateModified, true] = DateModified1;
                                                        if (DateModified2 != Convert.ToDateTime("01/01/1900"))
                                                            myEntity.Fields[QBCore.qb_s_Date, true] = DateModified2;
                                                        myEntity.Fields[QBCore.qb_s_Type, true] = s_Type;
                                                        myEntity.Fields[QBCore.qb_s_Number, true] = s_Number;
                                                        // The credit amount is saved in the same amount
                                                        // field that charges use.
                                                        myEntity.Fields[QBCore.qb_s_Amount, true] = Convert.ToDecimal(d_Amount);
                                                        myEntity.Fields[QBCore.qb_s_Terms, true] = s_Terms;
                                                        myEntity.Fields[QBCore.qb_s_ShipVia, true] = s_ShipVia;
                                                        // The credit's TxnID goes into the invoice ID field,
                                                        // as the charge's TxnID does.
                                                        myEntity.Fields[QBCore.qb_s_InvoiceID, true] = pRet.TxnID.GetValue();
                                                        myEntity.Fields[QBCore.qb_d_ItemDesc, true] = d_ItemDesc;
                                                        myEntity.Fields[QBCore.qb_d_ItemNum, true] = d_ItemNum;
                                                        myEntity.Fields[QBCore.qb_d_Qty, true] = d_Qty;
                                                        myEntity.Fields[QBCore.qb_d_Price, true] = d_Price;
                                                        myEntity.Fields[QBCore.qb_d_Amount, true] = d_ItemAmount;
                                                        myEntity.Fields[QBCore.UnitOfMeasureField, true] = d_UM;
                                                        myEntity.Fields[QBCore.qb_s_CustomerName, true] = s_CustomerName;
                                                        try
                                                        {
                                                            // An unreadable memo leaves the memo field unchanged
                                                            // on the record.
                                                            myEntity.Fields[QBCore.qb_Memo, true] = pRet.Memo.GetValue();
                                                        }
                                                        catch
                                                        {
                                                        }
                                                        // Saves the credit record. It is only reached after
                                                        // all the field writes above have succeeded.
                                                        myEntity.Update();
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                            catch { };
                                        }
                                        catch { };
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }
                catch { };
            }
            catch { };
        }
        #endregion
    }
}
