/*
 * Copies QuickBooks checks (SoloCheck) and bills (SoloBill) for one QuickBooks entity and date
 * range into Act custom sub-entities linked to matching contacts. Each method builds a qbXML query
 * as text, sends it through the given QBSessionManager and walks the returned records. For each
 * record it resolves the payee or vendor ListID to Act contacts through the fd_QBInternalID field,
 * widening the match to a parent ID when pref_VendorRollup is on. It then calls
 * CheckExistingEntrySolo, and the shared ExistFlag field, reset to -1 before that call and read
 * after it, selects whether a new entity is created, an existing one is overwritten or only its
 * contact links are refreshed. Exceptions are caught inside both methods, so neither reports
 * failure to its caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Keystroke.InteropQBFC8;
using Act.Framework;
using System.Windows.Forms;
using Act.UI;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Lookups;
using System.Security;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.CompilerServices;

namespace QBImportTable
{
    public partial class QBCore : IPlugin
    {
        #region Query and Save
        /// <summary>
        /// NoInlining keeps the JIT from folding this method into its callers, so it always runs as
        /// its own stack frame. The CList parameter is replaced by contact lookups for each check,
        /// so the caller's list is used only when a lookup throws before the first assignment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SoloCheck(CustomSubEntityManager<Policy> SOManager, string Date1, string Date2, QBSessionManager sessionManager, string QBID, ContactList CList, string CustomerName, string Status)
        {
            // Any failure while building or sending the request ends the method here without a
            // result or an exception.
            try
            {
                // Date1 and Date2 are only escaped, not checked, so they must already be in the
                // date format qbXML expects; Escape turns characters such as & or < into entities
                // so a value cannot break the markup.
                string TC1 = @"<TxnDateRangeFilter >
<FromTxnDate >" + SecurityElement.Escape(Date1) + @"</FromTxnDate >
<ToTxnDate >" + SecurityElement.Escape(Date2) + @"</ToTxnDate >
</TxnDateRangeFilter >
";
                string TrxnString = "";
                // The header opens one CheckQueryRq inside a message set whose continueOnError
                // attribute tells QuickBooks to keep processing after a failed request.
                TrxnString = @"<?xml version=""1.0""?>
<?qbxml version=""6.0""?>
<QBXML>
<QBXMLMsgsRq onError=""continueOnError"">
<CheckQueryRq >
";

                // Line items are requested, yet the item fields written below are filled with
                // empty strings, not with line data.
                string TC2 = @"
<IncludeLineItems >true</IncludeLineItems >
";
                // ListIDWithChildren matches the entity QBID together with its child entities,
                // which is what the rollup mode needs.
                string TCRollup = @"<EntityFilter >
	<ListIDWithChildren >" + SecurityElement.Escape(QBID) + @"</ListIDWithChildren >
</EntityFilter >
";
                // ListID matches only the one entity QBID, with no child entities.
                string TC3 = @"<EntityFilter >
	<ListID >" + SecurityElement.Escape(QBID) + @"</ListID >
</EntityFilter >
";
                // Closes the query, the message set and the document that TrxnString opened.
                string TC4 = @"
</CheckQueryRq >
</QBXMLMsgsRq>
</QBXML>";

                string TXML = "";

                // Pieces are joined as header, date filter, entity filter, IncludeLineItems and
                // closing tags; qbXML checks element order against its schema, so reordering them
                // can make QuickBooks reject the request.
                if (!pref_VendorRollup)
                    TXML = TrxnString + TC1 + TC3 + TC2 + TC4;
                else
                    TXML = TrxnString + TC1 + TCRollup + TC2 + TC4;

                IMsgSetRequest requestMsgSet = NewQBMsgSetRequest(sessionManager, 6);
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

                IMsgSetResponse responseMsgSet;
                // The assembled qbXML text is what goes to QuickBooks through the open session;
                // the reply comes back as a parsed response set.
                responseMsgSet = sessionManager.DoRequestsFromXMLString(TXML);
                IResponseList responseList = responseMsgSet.ResponseList;
                try
                {
                    // QBFC lists are zero-based, so the loop runs from 0 to Count - 1; an empty
                    // list runs no passes.
                    for (int j = 0; j <= responseList.Count - 1; j++)
                    {
                        try
                        {
                            IResponse response = responseList.GetAt(j);
                            // A response without Detail carries no records and is skipped.
                            if (response.Detail != null)
                            {
                                int responseType = response.Type.GetValue();

                                // Only CheckQueryRs responses are cast to ICheckRetList; any other
                                // response type would fail that cast.
                                if (responseType == (int)ENResponseType.rtCheckQueryRs)
                                {
                                    ICheckRetList query = (ICheckRetList)response.Detail;
                                    // Each check sits in its own try, so one unreadable record is
                                    // skipped and the rest are still imported.
                                    for (int jx = 0; jx <= query.Count - 1; jx++)
                                    {
                                        try
                                        {
                                            ICheckRet bill = query.GetAt(jx);
                                            // 1/1/1900 is a marker for a missing value; the writes
                                            // below compare against it so an unreadable date never
                                            // overwrites a stored one.
                                            DateTime TimeModified = Convert.ToDateTime("1/1/1900");
                                            try { TimeModified = bill.TimeModified.GetValue(); }
                                            catch
                                            { }

                                            DateTime TxnDate = Convert.ToDateTime("1/1/1900");

                                            try { TxnDate = bill.TxnDate.GetValue(); }
                                            catch
                                            { }

                                            // Stays empty until the payee ListID is read; a check
                                            // without a readable payee is skipped by the continue
                                            // in the catch.
                                            string Vendor_QBID = "";

                                            // Rollup mode can link the entry to the payee's parent
                                            // contact as well, and falls back to the current
                                            // contact when nothing matches.
                                            if (pref_VendorRollup)
                                            {
                                                string ParentQBID = "";
                                                // If a lookup throws, the catch below lets the check
                                                // go on with whatever CList last held instead of
                                                // skipping it.
                                                try
                                                {
                                                    try
                                                    {
                                                        Vendor_QBID = bill.PayeeEntityRef.ListID.GetValue();
                                                    }
                                                    catch
                                                    { continue; }

                                                    // CTC_QBID is the searchable column behind
                                                    // fd_QBInternalID, the Act field that holds a
                                                    // contact's QuickBooks ListID.
                                                    CriteriaColumn CTC_PQBID = _act.ActFramework.Lookups.GetCriteriaColumn(QB_ParentQBID);
                                                    CriteriaColumn CTC_QBID = _act.ActFramework.Lookups.GetCriteriaColumn(fd_QBInternalID);
                                                    // A single criterion ends with LogicalOperator.None
                                                    // because no further criterion follows it.
                                                    Criteria[] criteria = { new Criteria(LogicalOperator.None, 0, 0, CTC_QBID, OperatorEnum.EqualTo, Vendor_QBID) };
                                                    // The lookup result replaces CList, so from here on
                                                    // the list holds only contacts whose QB ID equals
                                                    // the payee's.
                                                    ContactLookup query1 = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                    CList = query1.GetContacts(null);
                                                    if (CList.Count != 0)
                                                    {
                                                        try
                                                        {
                                                            // The record type is read only to see whether it
                                                            // throws; a missing value makes ToString fail and
                                                            // sends control to UpdateQBIDType for this payee.
                                                            string u = QB_RecordType.GetValue(CList[0]).ToString();
                                                        }
                                                        catch
                                                        {
                                                            // Errors from UpdateQBIDType are ignored so the
                                                            // check is still imported.
                                                            try { UpdateQBIDType(Vendor_QBID, CList); }
                                                            catch
                                                            { }
                                                        }
                                                        try
                                                        {
                                                            // The parent ID comes from the first matching
                                                            // contact only; if it is unreadable ParentQBID stays
                                                            // empty and no widening happens.
                                                            ParentQBID = QB_ParentQBID.GetValue(CList[0]).ToString();
                                                        }
                                                        catch
                                                        { }
                                                    }

                                                    // With a parent, contacts matching either ID are
                                                    // fetched: payee V1 with parent P1 gives every
                                                    // contact whose QB ID is V1 or P1; the Or on the
                                                    // first criterion joins it to the second.
                                                    if (ParentQBID != "")
                                                    {
                                                        criteria = new Criteria[] {  new Criteria(LogicalOperator.Or, 0, 0, CTC_QBID, OperatorEnum.EqualTo, Vendor_QBID),
                                                                                 new Criteria(LogicalOperator.None, 0, 0, CTC_QBID, OperatorEnum.EqualTo, ParentQBID)};
                                                        query1 = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                        CList = query1.GetContacts(null);
                                                    }

                                                    // With no match at all, the contact currently open
                                                    // in Act is used by looking up its own QB ID.
                                                    if (CList.Count == 0)
                                                    {
                                                        try
                                                        {
                                                            // If the current contact has no QB ID, ToString
                                                            // throws, the catch keeps CList empty and the check
                                                            // is skipped below.
                                                            criteria = new Criteria[] { new Criteria(LogicalOperator.None, 0, 0, CTC_QBID, OperatorEnum.EqualTo, fd_QBInternalID.GetValue(_act.ApplicationState.CurrentContact).ToString()) };
                                                            query1 = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                            CList = query1.GetContacts(null);
                                                        }
                                                        catch
                                                        { }

                                                        // continue moves on to the next check in the list;
                                                        // no entity is created for a check with no linked
                                                        // contacts.
                                                        if (CList.Count==0)
                                                            continue;
                                                    }
                                                }
                                                catch
                                                { }
                                            }
                                            else
                                            {
                                                // Without rollup, only contacts whose QB ID equals
                                                // the payee's ListID are linked, with no parent or
                                                // current-contact fallback.
                                                try
                                                {
                                                    Vendor_QBID = bill.PayeeEntityRef.ListID.GetValue();
                                                }
                                                catch
                                                { continue; }

                                                CriteriaColumn CTC_QBID = _act.ActFramework.Lookups.GetCriteriaColumn(fd_QBInternalID);
                                                Criteria[] criteria = { new Criteria(LogicalOperator.None, 0, 0, CTC_QBID, OperatorEnum.EqualTo, Vendor_QBID) };
                                                ContactLookup query1 = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                CList = query1.GetContacts(null);


                                                // A payee with no Act contact is skipped, since the
                                                // entry needs at least one contact to attach to.
                                                if (CList.Count == 0)
                                                    continue;
                                            }

                                            string PaymentType = "";
                                            try
                                            {
                                                // The enum name of Type is stored as text; an
                                                // unreadable value leaves PaymentType empty.
                                                PaymentType = bill.Type.GetValue().ToString();
                                            }
                                            catch
                                            { }
                                            // rctChecking is stored as Check; any other name is
                                            // written unchanged.
                                            if (PaymentType == "rctChecking") PaymentType = "Check";

                                            string Number = "";

                                            // RefNumber is the check number; an empty string is
                                            // written when it is unreadable.
                                            try { Number = bill.RefNumber.GetValue(); }
                                            catch
                                            { }

                                            double amount = 0;

                                            // Amount is a double here and converted to decimal
                                            // when written; a missing value writes 0.
                                            try { amount = bill.Amount.GetValue(); }
                                            catch
                                            { }

                                            string vendor = "";

                                            try
                                            {
                                                // The payee's full name is stored in the
                                                // customer-name column of the entry.
                                                vendor = bill.PayeeEntityRef.FullName.GetValue();
                                            }
                                            catch
                                            { }

                                            double BalanceRemaining = 0;

                                            try
                                            {
                                                // Checks have no open balance in this code, so
                                                // BalanceRemaining is written as 0 for every check.
                                                BalanceRemaining = 0;
                                            }
                                            catch
                                            { BalanceRemaining = 0; }

                                            string terms = ""; string shipvia = ""; string memo = "";
                                            try
                                            {
                                                // This copy of the memo is not what gets written;
                                                // the Memo field is set from bill.Memo again further
                                                // down.
                                                memo = bill.Memo.GetValue();
                                            }
                                            catch
                                            { memo = ""; }

                                            // These item columns are written as empty strings,
                                            // which clears any values an existing entry had in
                                            // them.
                                            string itemdesc = ""; string itemnum = ""; string qty = "";
                                            string price = ""; string amt = ""; string um = "";


                                            #region Create or Modify
                                            // ExistFlag is shared state; resetting it to -1 keeps
                                            // a value left from the previous check from steering
                                            // this one.
                                            ExistFlag = -1;

                                            try
                                            {
                                                // CheckExistingEntrySolo gets the modification time,
                                                // the QuickBooks TxnID and the contact list, and the
                                                // branches below act on ExistFlag after it returns.
                                                CustomSubEntity E = CheckExistingEntrySolo(TimeModified, bill.TxnID.GetValue(), CList, SOManager);                                               

                                                // Flag 3 updates only the contact links of the
                                                // entity it returned; its field values are left as
                                                // they are.
                                                if (ExistFlag == 3)
                                                {
                                                    #region Update Contact List.
                                                    try
                                                    {
                                                        ContactList CL = E.GetContacts(null);
                                                        // Only counts are compared, so a list of the same
                                                        // size holding different contacts is not rewritten.
                                                        if (!(CList.Count==CL.Count))
                                                        {
                                                            E.SetContacts(CList);
                                                            E.Update();
                                                        }
                                                    }
                                                    catch
                                                    { }
                                                    #endregion
                                                }
                                                else if (ExistFlag == 1 || ExistFlag == 2)
                                                {
                                                    #region Create and write or write
                                                    // Flag 1 writes into a newly created entity and flag
                                                    // 2 into the one returned; any other flag value
                                                    // writes nothing.
                                                    CustomSubEntity CSubEntity;

                                                    if (ExistFlag == 1)
                                                        CSubEntity = SOManager.CreateCustomEntity();
                                                    else
                                                        CSubEntity = E;

                                                    // SetContacts runs outside the inner try, so if it
                                                    // throws the outer catch skips the whole record.
                                                    CSubEntity.SetContacts(CList);
                                                    try
                                                    {
                                                        // BalanceRemaining is converted from double to
                                                        // decimal for the currency field, for example 12.5
                                                        // becomes 12.5m.
                                                        CSubEntity.Fields[qb_s_BalanceRemaining, true] = Convert.ToDecimal(BalanceRemaining);

                                                        // Dates equal to the 1/1/1900 marker are not
                                                        // written, which keeps the stored value when
                                                        // QuickBooks gave none.
                                                        if (TimeModified != Convert.ToDateTime("1/1/1900"))
                                                            CSubEntity.Fields[qb_s_DateModified, true] = TimeModified;

                                                        if (TxnDate != Convert.ToDateTime("1/1/1900"))
                                                            CSubEntity.Fields[qb_s_Date, true] = TxnDate;

                                                        // Type, number and amount are written on every pass,
                                                        // so re-importing a check overwrites them with the
                                                        // current QuickBooks values.
                                                        CSubEntity.Fields[qb_s_Type, true] = PaymentType;

                                                        CSubEntity.Fields[qb_s_Number, true] = Number;

                                                        CSubEntity.Fields[qb_s_Amount, true] = Convert.ToDecimal(amount);

                                                        #region Additional Columns
                                                        // Terms and ship-via are always empty for checks, so
                                                        // these columns are cleared on each write.
                                                        CSubEntity.Fields[qb_s_Terms, true] = terms;

                                                        CSubEntity.Fields[qb_s_ShipVia, true] = shipvia;

                                                        // The QuickBooks TxnID goes into the InvoiceID
                                                        // column; it is the same value passed to
                                                        // CheckExistingEntrySolo above.
                                                        CSubEntity.Fields[qb_s_InvoiceID, true] = bill.TxnID.GetValue();


                                                        // These six writes use the empty strings set
                                                        // earlier, clearing the line-item columns.
                                                        CSubEntity.Fields[qb_d_ItemDesc, true] = itemdesc;
                                                        CSubEntity.Fields[qb_d_ItemNum, true] = itemnum;
                                                        CSubEntity.Fields[qb_d_Qty, true] = qty;
                                                        CSubEntity.Fields[qb_d_Price, true] = price;
                                                        CSubEntity.Fields[qb_d_Amount, true] = amt;
                                                        CSubEntity.Fields[UnitOfMeasureField, true] = um;

                                                        // The payee name read above; empty when the name
                                                        // could not be read.
                                                        CSubEntity.Fields[qb_s_CustomerName, true] = vendor;

                                                        #region Memo
                                                        try
                                                        {
                                                            // Memo is read again inside its own try, so a check
                                                            // without a memo leaves the field unchanged instead
                                                            // of aborting the other writes.
                                                            CSubEntity.Fields[qb_Memo, true] = bill.Memo.GetValue();
                                                        }
                                                        catch
                                                        { }
                                                        #endregion
                                                        #endregion

                                                        // Update saves the entity; if any assignment above
                                                        // throws, the catch skips Update and nothing from
                                                        // this pass is saved.
                                                        CSubEntity.Update();
                                                    }
                                                    catch
                                                    { }
                                                    #endregion
                                                }
                                            }
                                            catch
                                            { }
                                            #endregion
                                        }
                                        catch
                                        { }
                                    }


                                }
                            }
                        }
                        catch
                        { }
                    }
                }
                catch
                { }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Runs the same flow as SoloCheck for bills, reading the vendor from VendorRef and also
        /// filling the open balance and an Open or Closed status. The Status parameter is
        /// overwritten by each bill that has a readable IsPaid value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SoloBill(CustomSubEntityManager<Policy> SOManager, string Date1, string Date2, QBSessionManager sessionManager, string QBID, ContactList CList, string CustomerName, string Status)
        {
            // Any failure while building or sending the request ends the method here without a
            // result or an exception.
            try
            {
                // The date strings are escaped and placed as given, so they must already be in the
                // date format qbXML expects.
                string TC1 = @"<TxnDateRangeFilter >
<FromTxnDate >" + SecurityElement.Escape(Date1) + @"</FromTxnDate >
<ToTxnDate >" + SecurityElement.Escape(Date2) + @"</ToTxnDate >
</TxnDateRangeFilter >
";
                string TrxnString = "";
                // Same header as SoloCheck but opening a BillQueryRq.
                TrxnString = @"<?xml version=""1.0""?>
<?qbxml version=""6.0""?>
<QBXML>
<QBXMLMsgsRq onError=""continueOnError"">
<BillQueryRq >
";

                string TC2 = @"
<IncludeLineItems >true</IncludeLineItems >
";
                // ListIDWithChildren also matches bills of the child entities of QBID.
                string TCRollup = @"<EntityFilter >
	<ListIDWithChildren >" + SecurityElement.Escape(QBID) + @"</ListIDWithChildren >
</EntityFilter >
";
                // The indentation inside this literal ends up in the XML as whitespace between
                // elements, which an XML parser ignores.
                string TC3 = @"<EntityFilter >
	                <ListID >" + SecurityElement.Escape(QBID) + @"</ListID >
                </EntityFilter >
                ";
                string TC4 = @"
</BillQueryRq >
</QBXMLMsgsRq>
</QBXML>";

                string TXML = "";

                // Same element order as SoloCheck: date filter, entity filter, IncludeLineItems,
                // closing tags.
                if (!pref_VendorRollup)
                    TXML = TrxnString + TC1 + TC3 + TC2 + TC4;
                else
                    TXML = TrxnString + TC1 + TCRollup + TC2 + TC4;

                IMsgSetRequest requestMsgSet = NewQBMsgSetRequest(sessionManager, 6);
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

                IMsgSetResponse responseMsgSet;
                // Sends the bill query through the open session and takes back the parsed response
                // set.
                responseMsgSet = sessionManager.DoRequestsFromXMLString(TXML);
                IResponseList responseList = responseMsgSet.ResponseList;
                try
                {
                    for (int j = 0; j <= responseList.Count - 1; j++)
                    {
                        try
                        {
                            IResponse response = responseList.GetAt(j);
                            if (response.Detail != null)
                            {
                                int responseType = response.Type.GetValue();

                                // Only BillQueryRs responses are cast to IBillRetList.
                                if (responseType == (int)ENResponseType.rtBillQueryRs)
                                {
                                    // Each bill is handled in its own try, so one bad bill does
                                    // not stop the rest.
                                    IBillRetList query = (IBillRetList)response.Detail;
                                    for (int jx = 0; jx <= query.Count - 1; jx++)
                                    {
                                        try
                                        {
                                            IBillRet bill = query.GetAt(jx);
                                            // The 1/1/1900 marker again stands for a date
                                            // QuickBooks did not return.
                                            DateTime TimeModified = Convert.ToDateTime("1/1/1900");
                                            try { TimeModified = bill.TimeModified.GetValue(); }
                                            catch
                                            { }

                                            DateTime TxnDate = Convert.ToDateTime("1/1/1900");

                                            try { TxnDate = bill.TxnDate.GetValue(); }
                                            catch
                                            { }

                                            string Vendor_QBID = "";

                                            // The rollup matching below mirrors SoloCheck, with
                                            // VendorRef in place of PayeeEntityRef.
                                            if (pref_VendorRollup)
                                            {
                                                string ParentQBID = "";
                                                try
                                                {
                                                    try
                                                    {
                                                        // A bill without a readable vendor ListID is
                                                        // skipped.
                                                        Vendor_QBID = bill.VendorRef.ListID.GetValue();
                                                    }
                                                    catch
                                                    { continue; }

                                                    CriteriaColumn CTC_PQBID = _act.ActFramework.Lookups.GetCriteriaColumn(QB_ParentQBID);
                                                    CriteriaColumn CTC_QBID = _act.ActFramework.Lookups.GetCriteriaColumn(fd_QBInternalID);
                                                    Criteria[] criteria = { new Criteria(LogicalOperator.None, 0, 0, CTC_QBID, OperatorEnum.EqualTo, Vendor_QBID) };
                                                    ContactLookup query1 = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                    // The first lookup replaces CList with contacts
                                                    // whose QB ID equals the vendor's ListID.
                                                    CList = query1.GetContacts(null);
                                                    if (CList.Count != 0)
                                                    {
                                                        try
                                                        {
                                                            // Read only as a test; a missing record type sends
                                                            // control to UpdateQBIDType.
                                                            string u = QB_RecordType.GetValue(CList[0]).ToString();
                                                        }
                                                        catch
                                                        {
                                                            try { UpdateQBIDType(Vendor_QBID, CList); }
                                                            catch
                                                            { }
                                                        }
                                                        try
                                                        {
                                                            // The first contact's parent ID decides whether the
                                                            // search is widened below.
                                                            ParentQBID = QB_ParentQBID.GetValue(CList[0]).ToString();
                                                        }
                                                        catch
                                                        { }
                                                    }

                                                    // Contacts matching either the vendor ID or the
                                                    // parent ID are linked, joined by the Or on the
                                                    // first criterion.
                                                    if (ParentQBID != "")
                                                    {
                                                        criteria = new Criteria[] {  new Criteria(LogicalOperator.Or, 0, 0, CTC_QBID, OperatorEnum.EqualTo, Vendor_QBID),
                                                                                 new Criteria(LogicalOperator.None, 0, 0, CTC_QBID, OperatorEnum.EqualTo, ParentQBID)};
                                                        query1 = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                        CList = query1.GetContacts(null);
                                                    }

                                                    if (CList.Count == 0)
                                                    {
                                                        try
                                                        {
                                                            // Falls back to the current Act contact's QB ID; if
                                                            // reading it throws, CList stays empty.
                                                            criteria = new Criteria[] { new Criteria(LogicalOperator.None, 0, 0, CTC_QBID, OperatorEnum.EqualTo, fd_QBInternalID.GetValue(_act.ApplicationState.CurrentContact).ToString()) };
                                                            query1 = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                            CList = query1.GetContacts(null);
                                                        }
                                                        catch
                                                        { }

                                                        // No contact found even after the fallback, so this
                                                        // bill is skipped.
                                                        if (CList.Count==0)
                                                            continue;
                                                    }
                                                }
                                                catch
                                                { }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    // Without rollup, only an exact vendor ListID match
                                                    // is used.
                                                    Vendor_QBID = bill.VendorRef.ListID.GetValue();
                                                }
                                                catch
                                                { continue; }

                                                CriteriaColumn CTC_QBID = _act.ActFramework.Lookups.GetCriteriaColumn(fd_QBInternalID);
                                                Criteria[] criteria = { new Criteria(LogicalOperator.None, 0, 0, CTC_QBID, OperatorEnum.EqualTo, Vendor_QBID) };
                                                ContactLookup query1 = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                CList = query1.GetContacts(null);


                                                // A vendor with no Act contact is skipped.
                                                if (CList.Count == 0)
                                                    continue;
                                            }

                                            string PaymentType = "";
                                            try
                                            {
                                                PaymentType = bill.Type.GetValue().ToString();
                                            }
                                            catch
                                            { }
                                            // rctNotSpecified is stored as Bill; other names are
                                            // kept as they are.
                                            if (PaymentType == "rctNotSpecified") PaymentType = "Bill";

                                            string Number = "";

                                            try { Number = bill.RefNumber.GetValue(); }
                                            catch
                                            { }

                                            double amount = 0;
                                            // Bills store AmountDue in the amount column where
                                            // checks store Amount.
                                            try { amount = bill.AmountDue.GetValue(); }
                                            catch
                                            { }

                                            string vendor = "";

                                            try
                                            {
                                                // The vendor name is never read for bills, so the
                                                // customer-name column is written empty.
                                                vendor = "";
                                            }
                                            catch
                                            { }

                                            double BalanceRemaining = 0;

                                            try
                                            {
                                                // OpenAmount is the unpaid part of the bill; an
                                                // unreadable value writes 0.
                                                BalanceRemaining = bill.OpenAmount.GetValue();
                                            }
                                            catch
                                            { BalanceRemaining = 0; }


                                            // Terms and ship-via stay empty and clear those
                                            // columns on each write.
                                            string terms = "";
                                            string shipvia = "";

                                            try
                                            {
                                                // IsPaid maps to Closed or Open; if it cannot be
                                                // read, Status keeps the value from the previous
                                                // bill or from the caller.
                                                if (bill.IsPaid.GetValue())
                                                    Status = "Closed";
                                                else
                                                    Status = "Open";
                                            }
                                            catch
                                            { }


                                            string memo = "";
                                            try
                                            {
                                                // As in SoloCheck, this memo copy is not the one
                                                // written to the entity.
                                                memo = bill.Memo.GetValue();
                                            }
                                            catch
                                            { memo = ""; }

                                            string itemdesc = ""; string itemnum = ""; string qty = "";
                                            string price = ""; string amt = ""; string um = "";


                                            #region Create or Modify
                                            // Reset so that only the call below decides the branch
                                            // for this bill.
                                            ExistFlag = -1;

                                            try
                                            {
                                                // The bill's TxnID and modification time are passed
                                                // so that CheckExistingEntrySolo can set ExistFlag
                                                // for this bill.
                                                CustomSubEntity E = CheckExistingEntrySolo(TimeModified, bill.TxnID.GetValue(), CList, SOManager);                                               

                                                // Flag 3 only resyncs the contact links when the
                                                // count differs.
                                                if (ExistFlag == 3)
                                                {
                                                    #region Update Contact List
                                                    try
                                                    {
                                                        ContactList CL = E.GetContacts(null);
                                                        // Equal counts with different contacts are left
                                                        // unchanged.
                                                        if (!(CList.Count==CL.Count))
                                                        {
                                                            E.SetContacts(CList);
                                                            E.Update();
                                                        }
                                                    }
                                                    catch
                                                    { }
                                                    #endregion
                                                }
                                                else if (ExistFlag == 1 || ExistFlag == 2)
                                                {
                                                    #region Create and write or write
                                                    CustomSubEntity CSubEntity;

                                                    // Flag 1 creates a new entity; flag 2 writes over
                                                    // the existing one in E.
                                                    if (ExistFlag == 1)
                                                        CSubEntity = SOManager.CreateCustomEntity();
                                                    else
                                                        CSubEntity = E;

                                                    // If SetContacts throws, the record is skipped by
                                                    // the outer catch.
                                                    CSubEntity.SetContacts(CList);
                                                    try
                                                    {
                                                        // The open amount is written as a decimal balance,
                                                        // for example an OpenAmount of 40.25 gives 40.25m.
                                                        CSubEntity.Fields[qb_s_BalanceRemaining, true] = Convert.ToDecimal(BalanceRemaining);

                                                        if (TimeModified != Convert.ToDateTime("1/1/1900"))
                                                            CSubEntity.Fields[qb_s_DateModified, true] = TimeModified;

                                                        // Dates equal to the marker are not written, so
                                                        // stored dates are kept.
                                                        if (TxnDate != Convert.ToDateTime("1/1/1900"))
                                                            CSubEntity.Fields[qb_s_Date, true] = TxnDate;

                                                        CSubEntity.Fields[qb_s_Type, true] = PaymentType;

                                                        CSubEntity.Fields[qb_s_Number, true] = Number;

                                                        // AmountDue is converted from double to decimal for
                                                        // the currency field.
                                                        CSubEntity.Fields[qb_s_Amount, true] = Convert.ToDecimal(amount);

                                                        #region Additional Columns
                                                        CSubEntity.Fields[qb_s_Terms, true] = terms;

                                                        CSubEntity.Fields[qb_s_ShipVia, true] = shipvia;

                                                        // The TxnID is written to the InvoiceID column, the
                                                        // same value used in the existence check.
                                                        CSubEntity.Fields[qb_s_InvoiceID, true] = bill.TxnID.GetValue();


                                                        CSubEntity.Fields[qb_d_ItemDesc, true] = itemdesc;
                                                        CSubEntity.Fields[qb_d_ItemNum, true] = itemnum;
                                                        CSubEntity.Fields[qb_d_Qty, true] = qty;
                                                        CSubEntity.Fields[qb_d_Price, true] = price;
                                                        CSubEntity.Fields[qb_d_Amount, true] = amt;
                                                        // Line-item and unit columns are cleared with empty
                                                        // strings.
                                                        CSubEntity.Fields[UnitOfMeasureField, true] = um;

                                                        // Always empty for bills, since vendor is never
                                                        // filled.
                                                        CSubEntity.Fields[qb_s_CustomerName, true] = vendor;

                                                        #region Status
                                                        try
                                                        {
                                                            // The Open or Closed text goes into qb_d_isActive; a
                                                            // failure here is ignored so the remaining fields
                                                            // are still written.
                                                            CSubEntity.Fields[qb_d_isActive, true] = Status;
                                                        }
                                                        catch
                                                        { }
                                                        #endregion

                                                        #region Memo
                                                        try
                                                        {
                                                            // A bill without a memo leaves the existing Memo
                                                            // field as it was.
                                                            CSubEntity.Fields[qb_Memo, true] = bill.Memo.GetValue();
                                                        }
                                                        catch
                                                        { }
                                                        #endregion
                                                        #endregion

                                                        // Saves the entity; an exception in any write above
                                                        // skips this call and nothing from this pass is
                                                        // saved.
                                                        CSubEntity.Update();
                                                    }
                                                    catch
                                                    { }
                                                    #endregion
                                                }
                                            }
                                            catch
                                            { }
                                            #endregion
                                        }
                                        catch
                                        { }
                                    }


                                }
                            }
                        }
                        catch
                        { }
                    }
                }
                catch
                { }
            }
            catch
            {

            }
        }
        #endregion
    }
}
