/*
 * Pulls credit card charges and vendor credits from QuickBooks through qbXML queries and mirrors
 * each transaction as a custom sub-entity record linked to matching Act! contacts. Both methods
 * follow the same path. They send a query built from caller-supplied date filters and follow the
 * iterator with continue requests while records remain. They resolve the payee or vendor ListID to
 * contacts through the QB internal ID field, also taking in the parent contact when vendor rollup
 * is on. CheckExistingEntrySolo is then called, and the ExistFlag field decides whether to create
 * a record, rewrite one or only relink it. Progress goes to lbl_status, and Application.DoEvents
 * keeps the form repainting during the long loops. Failures are caught at every level, so a bad
 * transaction is skipped and the loop goes on.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Keystroke.InteropQBFC8;                //Reference must be added for the QBFC dll
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using Act.UI.Core;
using Act.Shared.Diagnostics;


using System.Runtime.CompilerServices;

namespace QBImportTable
{
    public partial class Import : Form
    {
        #region Methods

        /// <summary>
        /// Imports credit card charges into the sub-entity type managed by SOManager. Date1 and
        /// Date2 narrow the query, and every request goes through
        /// sessionManager.DoRequestsFromXMLString, so no session setup happens in this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SoloCreditCardCharge(Act.Framework.CustomEntities.CustomSubEntityManager<Act.Framework.CustomEntities.CustomSubEntity> SOManager, string Date1, string Date2, Keystroke.InteropQBFC8.QBSessionManager sessionManager)
        {
            // Any exception not caught deeper, including one from the initial request, ends the
            // method without a message, and the status label keeps its last text.
            try
            {
                // The label is updated and DoEvents is called before the first request, so the
                // user sees which pass is running while QuickBooks answers.
                lbl_status.Text = "Synchronizing Creditcard Charges";
                Application.DoEvents();

                Keystroke.InteropQBFC8.IMsgSetRequest msgSetRequest = QBCore.NewQBMsgSetRequest(sessionManager, 6);

                msgSetRequest.Attributes.OnError = Keystroke.InteropQBFC8.ENRqOnError.roeContinue;
                Keystroke.InteropQBFC8.IMsgSetResponse responseMsgSet;

                // Header and footer XML remains the same for future requests
                string header = "<?xml version=\"1.0\" ?>" + QBCore.QBXMLVersion + "\r\n<QBXML>\r\n<QBXMLMsgsRq onError=\"stopOnError\">\r\n<CreditCardChargeQueryRq>\r\n";
                // The footer closes the query, message set and root elements in reverse order of
                // the header. Date1 and Date2 are inserted verbatim between them, so they must be
                // complete qbXML filter elements or empty strings.
                string footer = "</CreditCardChargeQueryRq>\r\n</QBXMLMsgsRq>\r\n</QBXML>";

                // Request
                string requestXML = header  + Date1 + Date2 + footer;

                // Initial request
                responseMsgSet = sessionManager.DoRequestsFromXMLString(requestXML);



                // The first response list comes from the initial request, and each entry in it is
                // one query response.
                Keystroke.InteropQBFC8.IResponseList responseList = responseMsgSet.ResponseList;
                // firstRequest is declared once for the whole method, not once per response. Only
                // the first response enters the while loop without a check; any later response
                // enters only if its iteratorRemainingCount is above zero.
                bool firstRequest = true;

                // Counts records handed to Update. It is raised before Update runs, so it also
                // counts writes whose Update then throws.
                int lc = 0;
                try
                {
                    // The continue branch below reassigns responseList. After a continuation, this
                    // bound is evaluated against the latest response list and not the first one.
                    for (int i = 0; i <= (responseList.Count - 1); ++i)
                    {
                        try
                        {
                            Keystroke.InteropQBFC8.IResponse response = responseList.GetAt(i);
                            // The iterator ID is taken once from the response that opened the
                            // iteration and reused in every continue request for it.
                            string iteratorID = response.iteratorID;

                            // If the iterator is not done iterating, send a continue request
                            while (firstRequest || response.iteratorRemainingCount > 0)
                            {
                                // A continue request repeats the header, the saved iteratorID and
                                // the same date filters, and it replaces the current response with
                                // the first entry of the new list.
                                if (!firstRequest)
                                {
                                    requestXML = header + "<iterator=\"Continue\" iteratorID=\"" + iteratorID + "\">\r\n" + Date1 + Date2 + footer;
                                    responseMsgSet = sessionManager.DoRequestsFromXMLString(requestXML);
                                    responseList = responseMsgSet.ResponseList;
                                    // Only entry 0 of each continuation is read, because a
                                    // continue request carries a single query.
                                    response = responseList.GetAt(0);
                                }
                                // Clearing the flag after the first pass means that from now on
                                // the loop ends as soon as QuickBooks reports no remaining
                                // records.
                                if (firstRequest) { firstRequest = false; }

                                // Shows the count still to come. For example, a page with 40
                                // records left after it shows "Creditcard Charge 40".
                                lbl_status.Text = "Creditcard Charge " + response.iteratorRemainingCount;
                                Application.DoEvents();

                                // When the response carries no records, Detail is null and this
                                // page is skipped, but the while condition still checks
                                // iteratorRemainingCount.
                                if (response.Detail != null)
                                {
                                    int responseType = response.Type.GetValue();
                                    // Checking the response type before the cast keeps a different
                                    // response kind from throwing an invalid cast.
                                    if (responseType == (int)ENResponseType.rtCreditCardChargeQueryRs)
                                    {
                                        Keystroke.InteropQBFC8.ICreditCardChargeRetList SalesBarterList = (Keystroke.InteropQBFC8.ICreditCardChargeRetList)response.Detail;

                                        // Loop through each credit card charge in the list
                                        for (int ii = 0; ii <= (SalesBarterList.Count - 1); ++ii)
                                        {
                                            // DoEvents is called once per charge so the form stays
                                            // responsive while hundreds of records are written.
                                            System.Windows.Forms.Application.DoEvents();
                                            try
                                            {
                                                Keystroke.InteropQBFC8.ICreditCardChargeRet SalesBarterOrder = SalesBarterList.GetAt(ii);
                                                // 1/1/1900 is the "no value" marker for both dates.
                                                // It is compared against again before writing, so a
                                                // missing date never overwrites a stored one.
                                                DateTime TimeModified = Convert.ToDateTime("1/1/1900");
                                                DateTime TxnDate = Convert.ToDateTime("1/1/1900");
                                                try
                                                {
                                                    // If the element is absent, reading it throws, the
                                                    // empty catch swallows the exception, and the marker
                                                    // value stays in place.
                                                    TimeModified = SalesBarterOrder.TimeModified.GetValue();
                                                }
                                                catch { }
                                                try
                                                {
                                                    TxnDate = SalesBarterOrder.TxnDate.GetValue();
                                                }
                                                catch { }


                                                string payeelisttxt = "";
                                                Act.Framework.Contacts.ContactList payeecontactlist = null;


                                                // With vendor rollup on, the record is linked to the
                                                // payee's contact and also to the payee's parent
                                                // contact when one is recorded.
                                                if (QBCore.pref_VendorRollup)
                                                {
                                                    string thisparent = "";
                                                    try
                                                    {
                                                        // A charge with no payee ListID cannot be matched to
                                                        // a contact, so the continue moves on to the next
                                                        // charge.
                                                        try { payeelisttxt = SalesBarterOrder.PayeeEntityRef.ListID.GetValue(); }
                                                        catch { if (DebugTime) { } continue; }

                                                        CriteriaColumn ParentRelationshipColumn = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.QB_ParentQBID);
                                                        CriteriaColumn QBIDColumn = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
                                                        // Finds contacts whose QB internal ID field equals
                                                        // the payee ListID, which gives the child contact or
                                                        // contacts the record belongs to.
                                                        ContactLookup ContactsToUpdate = actApplication.ActFramework.Lookups.LookupContactsReplace(new Criteria[] { new Criteria(LogicalOperator.None, 0, 0, QBIDColumn, OperatorEnum.EqualTo, payeelisttxt) }, true, true);
                                                        payeecontactlist = ContactsToUpdate.GetContacts(null);
                                                        if (payeecontactlist.Count != 0)
                                                        {
                                                            // RT1 is read only as a probe. If reading the record
                                                            // type of the first match throws, UpdateQBIDType is
                                                            // called to fill it in from the payee ListID.
                                                            try { string RT1 = QBCore.QB_RecordType.GetValue(payeecontactlist[0]).ToString(); }
                                                            catch
                                                            {
                                                                try
                                                                {

                                                                    UpdateQBIDType(payeelisttxt, payeecontactlist);

                                                                }
                                                                catch { }
                                                            }

                                                            // The parent ID is read from the first matching
                                                            // contact only. If that contact has no parent value,
                                                            // thisparent stays empty and the single-contact list
                                                            // is kept.
                                                            try { thisparent = QBCore.QB_ParentQBID.GetValue(payeecontactlist[0]).ToString(); }
                                                            catch { }

                                                        }


                                                        // When a parent is known, the lookup is redone with
                                                        // an OR of the two IDs. For example, a payee whose
                                                        // contact holds parent ID P returns both the payee
                                                        // contact and the contact whose QB ID is P, and the
                                                        // record links to both.
                                                        if (thisparent != "")
                                                        {

                                                            ContactsToUpdate = actApplication.ActFramework.Lookups.LookupContactsReplace(new Criteria[] { new Criteria(LogicalOperator.Or, 0, 0, QBIDColumn, OperatorEnum.EqualTo, payeelisttxt), new Criteria(LogicalOperator.None, 0, 0, QBIDColumn, OperatorEnum.EqualTo, thisparent) }, true, true);
                                                            payeecontactlist = ContactsToUpdate.GetContacts(null);

                                                        }
                                                        // No contact for the payee means there is nothing to
                                                        // attach the record to, so the charge is skipped.
                                                        if (payeecontactlist.Count == 0) { continue; }






                                                    }
                                                    catch { }
                                                }
                                                else
                                                {


                                                    // Without rollup, only contacts whose QB internal ID
                                                    // equals the payee ListID are linked.
                                                    try { payeelisttxt = SalesBarterOrder.PayeeEntityRef.ListID.GetValue(); }
                                                    catch { if (DebugTime) { } continue; }


                                                    CriteriaColumn QBIDColumn = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
                                                    ContactLookup ContactsToUpdate = actApplication.ActFramework.Lookups.LookupContactsReplace(new Criteria[] { new Criteria(LogicalOperator.None, 0, 0, QBIDColumn, OperatorEnum.EqualTo, payeelisttxt) }, true, true);
                                                    payeecontactlist = ContactsToUpdate.GetContacts(null);

                                                    // Charges whose payee has no matching contact are
                                                    // skipped.
                                                    if (payeecontactlist.Count == 0) continue;
                                                }

                                                string SOType = "";
                                                try { SOType = SalesBarterOrder.Type.GetValue().ToString(); } catch { }
                                                // The NonPosting type value is stored as "Credit
                                                // Card Charge". Any other type keeps the text of its
                                                // value.
                                                if (SOType == "NonPosting") SOType = "Credit Card Charge";






                                                string RefNum = "";
                                                // Each optional header value falls back to an empty
                                                // string or 0.00 when QuickBooks omits it, so one
                                                // missing element does not drop the whole charge.
                                                try { RefNum = SalesBarterOrder.RefNumber.GetValue(); } catch { }
                                                double TransAmt = 0.00;
                                                try { TransAmt = SalesBarterOrder.Amount.GetValue(); } catch { }
                                                string CustomerName = "";
                                                try { CustomerName = SalesBarterOrder.PayeeEntityRef.FullName.GetValue(); } catch { }
                                                double BalRem = 0.00;
                                                // The balance remaining is written as 0.00 for every
                                                // charge.
                                                try { BalRem = 0.00; } catch { BalRem = 0.00; }



                                                // These item-level, terms and ship fields stay
                                                // empty, so creating or rewriting a record blanks
                                                // those fields on it.
                                                string Terms = "";
                                                string Ship = "";
                                                string ItemDesc = "";
                                                string ItemNum = "";
                                                string Qty = "";
                                                string UPrice = "";
                                                string ItemAmount = "";
                                                string UM = "";
                                                CustomSubEntity SB = null;


                                                // ExistFlag is reset before each lookup so a value
                                                // left from the previous charge is not read. The
                                                // branches below act only on 1, 2 or 3, and any
                                                // other value writes nothing.
                                                ExistFlag = -1;
                                                try
                                                {

                                                    // The lookup gets the modification time, the
                                                    // QuickBooks TxnID and the resolved contacts. SB is
                                                    // the existing record used by branches 2 and 3.
                                                    SB = CheckExistingEntrySolo(TimeModified, SalesBarterOrder.TxnID.GetValue(), payeecontactlist, SOManager);
                                                    if (ExistFlag == 3)
                                                    {
                                                        try
                                                        {
                                                            Act.Framework.Contacts.ContactList CLCheck = SB.GetContacts(null);


                                                            // With flag 3, only the contact links are refreshed,
                                                            // and only when the number of contacts differs. A
                                                            // set of the same size with different members is
                                                            // left unchanged.
                                                            if (payeecontactlist.Count != CLCheck.Count)
                                                            {
                                                                SB.SetContacts(payeecontactlist);
                                                                SB.Update();
                                                            }

                                                        }
                                                        catch { }


                                                    }
                                                    else if (ExistFlag == 1 || ExistFlag == 2)
                                                    {
                                                        CustomSubEntity ASalesBarter;

                                                        // Flag 1 creates a new record. Flag 2 rewrites every
                                                        // field on the existing record SB.
                                                        if (ExistFlag == 1) { ASalesBarter = SOManager.CreateCustomEntity(); }
                                                        else { ASalesBarter = SB; }
                                                        // Contacts are set outside the field-writing try, so
                                                        // a failure here skips the record through the
                                                        // enclosing catch.
                                                        ASalesBarter.SetContacts(payeecontactlist);

                                                        try
                                                        {


                                                            ASalesBarter.Fields[QBCore.qb_s_BalanceRemaining, true] = Convert.ToDecimal(BalRem);
                                                            // The dates are written only when QuickBooks
                                                            // supplied them, which keeps earlier stored dates on
                                                            // a rewritten record.
                                                            if (TimeModified != Convert.ToDateTime("1/1/1900")) { ASalesBarter.Fields[QBCore.qb_s_DateModified, true] = TimeModified; }
                                                            if (TxnDate != Convert.ToDateTime("1/1/1900")) { ASalesBarter.Fields[QBCore.qb_s_Date, true] = TxnDate; }
                                                            ASalesBarter.Fields[QBCore.qb_s_Type, true] = SOType;
                                                            ASalesBarter.Fields[QBCore.qb_s_Number, true] = RefNum;
                                                            ASalesBarter.Fields[QBCore.qb_s_Amount, true] = Convert.ToDecimal(TransAmt);
                                                            ASalesBarter.Fields[QBCore.qb_s_Terms, true] = Terms;
                                                            ASalesBarter.Fields[QBCore.qb_s_ShipVia, true] = Ship;
                                                            // The QuickBooks TxnID is stored in the InvoiceID
                                                            // field of the record.
                                                            ASalesBarter.Fields[QBCore.qb_s_InvoiceID, true] = SalesBarterOrder.TxnID.GetValue();
                                                            ASalesBarter.Fields[QBCore.qb_d_ItemDesc, true] = ItemDesc;
                                                            ASalesBarter.Fields[QBCore.qb_d_ItemNum, true] = ItemNum;
                                                            ASalesBarter.Fields[QBCore.qb_d_Qty, true] = Qty;
                                                            ASalesBarter.Fields[QBCore.qb_d_Price, true] = UPrice;
                                                            ASalesBarter.Fields[QBCore.qb_d_Amount, true] = ItemAmount;
                                                            ASalesBarter.Fields[QBCore.UnitOfMeasureField, true] = UM;
                                                            ASalesBarter.Fields[QBCore.qb_s_CustomerName, true] = CustomerName;
                                                            // The memo is optional. If it is missing, the field
                                                            // is left untouched and the write continues.
                                                            try { ASalesBarter.Fields[QBCore.qb_Memo, true] = SalesBarterOrder.Memo.GetValue(); } catch   { }
                                                            lc++;
                                                            // Update saves the contact links and all the field
                                                            // values set above in one call.
                                                            ASalesBarter.Update();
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
                        catch  { }
                    }



                }
                catch { }


            }
            catch { }
        }



        /// <summary>
        /// Imports vendor credits in the same way SoloCreditCardCharge imports charges, into the
        /// sub-entity type managed by SOManager. The only differences are the query element, the
        /// vendor reference used for matching, the amount field and the type label.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        public void SoloCredit(Act.Framework.CustomEntities.CustomSubEntityManager<Act.Framework.CustomEntities.CustomSubEntity> SOManager, string Date1, string Date2, Keystroke.InteropQBFC8.QBSessionManager sessionManager)
        {
            // Any exception not caught deeper ends this pass without a message, and the status
            // label keeps its last text.
            try
            {


                lbl_status.Text = "Synchronizing Credits";
                Application.DoEvents();

                Keystroke.InteropQBFC8.IMsgSetRequest msgSetRequest = QBCore.NewQBMsgSetRequest(sessionManager, 6);

                msgSetRequest.Attributes.OnError = Keystroke.InteropQBFC8.ENRqOnError.roeContinue;
                Keystroke.InteropQBFC8.IMsgSetResponse responseMsgSet;

                // Header and footer XML remains the same for future requests
                string header = "<?xml version=\"1.0\" ?>" + QBCore.QBXMLVersion + "\r\n<QBXML>\r\n<QBXMLMsgsRq onError=\"stopOnError\">\r\n<VendorCreditQueryRq>\r\n";
                // As with the charge query, Date1 and Date2 sit verbatim inside
                // VendorCreditQueryRq and must be valid filter elements or empty strings.
                string footer = "</VendorCreditQueryRq>\r\n</QBXMLMsgsRq>\r\n</QBXML>";

                // Request
                string requestXML = header  + Date1 + Date2 + footer;

                // Initial request
                responseMsgSet = sessionManager.DoRequestsFromXMLString(requestXML);



                Keystroke.InteropQBFC8.IResponseList responseList = responseMsgSet.ResponseList;
                // firstRequest is shared by every response in the outer loop, so only the first
                // response is processed even when its remaining count is zero.
                bool firstRequest = true;
                // Counts vendor credits handed to Update, including any whose Update then throws.
                int lc = 0;


                try
                {
                    // responseList can be replaced by a continuation inside the loop, and the
                    // bound is then taken from the newest list.
                    for (int i = 0; i <= (responseList.Count - 1); ++i)
                    {
                        try
                        {
                            Keystroke.InteropQBFC8.IResponse response = responseList.GetAt(i);
                            // This iterator ID is reused by every continue request for this query.
                            string iteratorID = response.iteratorID;

                            // If the iterator is not done iterating, send a continue request
                            while (firstRequest || response.iteratorRemainingCount > 0)
                            {
                                if (!firstRequest)
                                {
                                    // The continue request repeats the saved iteratorID and the
                                    // same date filters, and only the first response of the reply
                                    // is used.
                                    requestXML = header + "<iterator=\"Continue\" iteratorID=\"" + iteratorID + "\">\r\n" + Date1 + Date2 + footer;
                                    responseMsgSet = sessionManager.DoRequestsFromXMLString(requestXML);
                                    responseList = responseMsgSet.ResponseList;
                                    response = responseList.GetAt(0);
                                }
                                if (firstRequest) { firstRequest = false; }

                                // Shows how many vendor credits QuickBooks still holds back after
                                // this page.
                                lbl_status.Text = "Credit " + response.iteratorRemainingCount;
                                Application.DoEvents();

                                // A null Detail means this page has no records to import, but the
                                // while condition still checks the remaining count.
                                if (response.Detail != null)
                                {
                                    int responseType = response.Type.GetValue();
                                    // The type check protects the cast to the vendor credit list
                                    // below.
                                    if (responseType == (int)ENResponseType.rtVendorCreditQueryRs)
                                    {
                                        Keystroke.InteropQBFC8.IVendorCreditRetList SalesBarterList = (Keystroke.InteropQBFC8.IVendorCreditRetList)response.Detail;

                                        // Loop through each vendor credit in the list
                                        for (int ii = 0; ii <= (SalesBarterList.Count - 1); ++ii)
                                        {
                                            // DoEvents is called per credit so the form stays
                                            // responsive during long imports.
                                            System.Windows.Forms.Application.DoEvents();
                                            try
                                            {
                                                Keystroke.InteropQBFC8.IVendorCreditRet SalesBarterOrder = SalesBarterList.GetAt(ii);
                                                // 1/1/1900 marks a date QuickBooks did not supply,
                                                // and such a date is not written to the record.
                                                DateTime TimeModified = Convert.ToDateTime("1/1/1900");
                                                DateTime TxnDate = Convert.ToDateTime("1/1/1900");
                                                try
                                                {
                                                    TimeModified = SalesBarterOrder.TimeModified.GetValue();
                                                }
                                                catch { }
                                                try
                                                {
                                                    TxnDate = SalesBarterOrder.TxnDate.GetValue();
                                                }
                                                catch { }


                                                string payeelisttxt = "";
                                                Act.Framework.Contacts.ContactList payeecontactlist = null;


                                                // With rollup on, the credit is linked to the
                                                // vendor's contact and also to its parent contact if
                                                // one is stored.
                                                if (QBCore.pref_VendorRollup)
                                                {
                                                    string thisparent = "";
                                                    try
                                                    {
                                                        // Vendor credits are matched on VendorRef rather
                                                        // than a payee reference. A credit without a vendor
                                                        // ListID is skipped.
                                                        try { payeelisttxt = SalesBarterOrder.VendorRef.ListID.GetValue(); }
                                                        catch { if (DebugTime) { } continue; }

                                                        CriteriaColumn ParentRelationshipColumn = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.QB_ParentQBID);
                                                        CriteriaColumn QBIDColumn = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
                                                        // Finds contacts whose QB internal ID equals the
                                                        // vendor ListID.
                                                        ContactLookup ContactsToUpdate = actApplication.ActFramework.Lookups.LookupContactsReplace(new Criteria[] { new Criteria(LogicalOperator.None, 0, 0, QBIDColumn, OperatorEnum.EqualTo, payeelisttxt) }, true, true);
                                                        payeecontactlist = ContactsToUpdate.GetContacts(null);
                                                        if (payeecontactlist.Count != 0)
                                                        {
                                                            // RT1 only tests whether the record type can be
                                                            // read. If the read throws, UpdateQBIDType fills the
                                                            // value in for this vendor.
                                                            try { string RT1 = QBCore.QB_RecordType.GetValue(payeecontactlist[0]).ToString(); }
                                                            catch
                                                            {
                                                                try
                                                                {

                                                                    UpdateQBIDType(payeelisttxt, payeecontactlist);

                                                                }
                                                                catch { }
                                                            }

                                                            // The parent ID comes from the first matching
                                                            // contact only.
                                                            try { thisparent = QBCore.QB_ParentQBID.GetValue(payeecontactlist[0]).ToString(); }
                                                            catch { }

                                                        }


                                                        if (thisparent != "")
                                                        {

                                                            // Re-queries with vendor ID OR parent ID, so a
                                                            // vendor with a recorded parent links the credit to
                                                            // both contacts.
                                                            ContactsToUpdate = actApplication.ActFramework.Lookups.LookupContactsReplace(new Criteria[] { new Criteria(LogicalOperator.Or, 0, 0, QBIDColumn, OperatorEnum.EqualTo, payeelisttxt), new Criteria(LogicalOperator.None, 0, 0, QBIDColumn, OperatorEnum.EqualTo, thisparent) }, true, true);
                                                            payeecontactlist = ContactsToUpdate.GetContacts(null);

                                                        }
                                                        // A vendor with no matching contact leaves the
                                                        // credit without an owner, so it is skipped.
                                                        if (payeecontactlist.Count == 0) { continue; }






                                                    }
                                                    catch { }
                                                }
                                                else
                                                {


                                                    // Without rollup, only contacts whose QB internal ID
                                                    // equals the vendor ListID are used.
                                                    try { payeelisttxt = SalesBarterOrder.VendorRef.ListID.GetValue(); }
                                                    catch { if (DebugTime) { } continue; }


                                                    CriteriaColumn QBIDColumn = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
                                                    ContactLookup ContactsToUpdate = actApplication.ActFramework.Lookups.LookupContactsReplace(new Criteria[] { new Criteria(LogicalOperator.None, 0, 0, QBIDColumn, OperatorEnum.EqualTo, payeelisttxt) }, true, true);
                                                    payeecontactlist = ContactsToUpdate.GetContacts(null);

                                                    if (payeecontactlist.Count == 0) continue;
                                                }

                                                string SOType = "";
                                                try { SOType = SalesBarterOrder.Type.GetValue().ToString(); } catch { }
                                                // The NonPosting type value is stored as "Credit".
                                                // Any other value keeps the text of its value.
                                                if (SOType == "NonPosting") SOType = "Credit";






                                                string RefNum = "";
                                                try { RefNum = SalesBarterOrder.RefNumber.GetValue(); } catch { }
                                                double TransAmt = 0.00;
                                                // CreditAmount fills the same amount field that the
                                                // charge import fills from Amount. It falls back to
                                                // 0.00 when missing.
                                                try { TransAmt = SalesBarterOrder.CreditAmount.GetValue(); } catch { }
                                                string CustomerName = "";
                                                // The vendor's full name goes into the customer name
                                                // field of the record.
                                                try { CustomerName = SalesBarterOrder.VendorRef.FullName.GetValue(); } catch { }
                                                double BalRem = 0.00;
                                                // The balance remaining is 0.00 for every vendor
                                                // credit.
                                                try { BalRem = 0.00; } catch { BalRem = 0.00; }



                                                // These fields stay empty, so a created or rewritten
                                                // credit record has them blanked.
                                                string Terms = "";
                                                string Ship = "";
                                                string ItemDesc = "";
                                                string ItemNum = "";
                                                string Qty = "";
                                                string UPrice = "";
                                                string ItemAmount = "";
                                                string UM = "";
                                                CustomSubEntity SB = null;


                                                // The reset keeps the previous credit's flag from
                                                // being reused when the lookup below throws early.
                                                ExistFlag = -1;
                                                try
                                                {

                                                    // The existing-entry lookup uses the modification
                                                    // time, the TxnID and the resolved contacts. The
                                                    // flag then selects relink, rewrite or create.
                                                    SB = CheckExistingEntrySolo(TimeModified, SalesBarterOrder.TxnID.GetValue(), payeecontactlist, SOManager);
                                                    if (ExistFlag == 3)
                                                    {
                                                        try
                                                        {
                                                            Act.Framework.Contacts.ContactList CLCheck = SB.GetContacts(null);


                                                            // Contacts are replaced only when the count differs
                                                            // from the existing links.
                                                            if (payeecontactlist.Count != CLCheck.Count)
                                                            {
                                                                SB.SetContacts(payeecontactlist);
                                                                SB.Update();
                                                            }

                                                        }
                                                        catch { }


                                                    }
                                                    else if (ExistFlag == 1 || ExistFlag == 2)
                                                    {
                                                        CustomSubEntity ASalesBarter;

                                                        // Flag 1 creates a new record and flag 2 rewrites SB
                                                        // in place. Both paths then write the full field
                                                        // set.
                                                        if (ExistFlag == 1) { ASalesBarter = SOManager.CreateCustomEntity(); }
                                                        else { ASalesBarter = SB; }
                                                        ASalesBarter.SetContacts(payeecontactlist);

                                                        try
                                                        {


                                                            ASalesBarter.Fields[QBCore.qb_s_BalanceRemaining, true] = Convert.ToDecimal(BalRem);
                                                            // Dates are written only when present, so a rewrite
                                                            // keeps previously stored dates if QuickBooks
                                                            // omitted them.
                                                            if (TimeModified != Convert.ToDateTime("1/1/1900")) { ASalesBarter.Fields[QBCore.qb_s_DateModified, true] = TimeModified; }
                                                            if (TxnDate != Convert.ToDateTime("1/1/1900")) { ASalesBarter.Fields[QBCore.qb_s_Date, true] = TxnDate; }
                                                            ASalesBarter.Fields[QBCore.qb_s_Type, true] = SOType;
                                                            ASalesBarter.Fields[QBCore.qb_s_Number, true] = RefNum;
                                                            ASalesBarter.Fields[QBCore.qb_s_Amount, true] = Convert.ToDecimal(TransAmt);
                                                            ASalesBarter.Fields[QBCore.qb_s_Terms, true] = Terms;
                                                            ASalesBarter.Fields[QBCore.qb_s_ShipVia, true] = Ship;
                                                            // The vendor credit's TxnID is stored in the
                                                            // InvoiceID field, as with charges.
                                                            ASalesBarter.Fields[QBCore.qb_s_InvoiceID, true] = SalesBarterOrder.TxnID.GetValue();
                                                            ASalesBarter.Fields[QBCore.qb_d_ItemDesc, true] = ItemDesc;
                                                            ASalesBarter.Fields[QBCore.qb_d_ItemNum, true] = ItemNum;
                                                            ASalesBarter.Fields[QBCore.qb_d_Qty, true] = Qty;
                                                            ASalesBarter.Fields[QBCore.qb_d_Price, true] = UPrice;
                                                            ASalesBarter.Fields[QBCore.qb_d_Amount, true] = ItemAmount;
                                                            ASalesBarter.Fields[QBCore.UnitOfMeasureField, true] = UM;
                                                            ASalesBarter.Fields[QBCore.qb_s_CustomerName, true] = CustomerName;
                                                            try { ASalesBarter.Fields[QBCore.qb_Memo, true] = SalesBarterOrder.Memo.GetValue(); } catch { }
                                                            // The count rises before Update. The Update call
                                                            // then saves the contacts and fields together.
                                                            lc++;
                                                            ASalesBarter.Update();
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





        #endregion
    }
}
