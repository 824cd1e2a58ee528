/*
 * Pulls credit memos out of QuickBooks through the QBFC session, page by page, and saves each one
 * as a custom sub-entity record linked to matching Act framework contacts. One method drives the
 * whole pass: it sends a qbXML iterator query, then for each returned memo it finds the contacts,
 * flattens the line items into newline-separated column strings, and writes or refreshes a record
 * through SOManager. The record lookup and the create/update choice run through the form's shared
 * ExistFlag field, which CheckExistingEntrySolo sets and this method reads right after the call.
 * Errors are swallowed at every level, so a bad memo or page is skipped rather than stopping the
 * import.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Timers;
using Act.Shared;
using Act.Shared.Collections;
using Act.Shared.Diagnostics;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Preferences;
using Act.Framework.Lookups;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using Act.UI.Core;
using DevExpress.XtraEditors;
using Keystroke.InteropQBFC8;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace QBImportTable
{
    public partial class Import : Form
    {
        /// <summary>
        /// Runs one full credit memo import for the date filter fragments Date1 and Date2 over an
        /// open QBSessionManager. The first request starts a QuickBooks iterator that returns 10
        /// memos per page. Later requests continue that iterator until its remaining count reaches
        /// zero. Every memo on a page is matched to contacts, then created, updated or only
        /// relinked in SOManager depending on ExistFlag. NoInlining keeps the JIT from folding this
        /// method into its callers. Nothing is returned, and every exception is caught inside the
        /// method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(
         System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SoloCreditMemo(CustomSubEntityManager<CustomSubEntity> SOManager, string Date1, 
            string Date2, QBSessionManager sessionManager)
        {
            // DoEvents lets the form repaint the status label before the blocking QuickBooks call.
            // The same pattern after each page keeps the label current during a long import.
            lbl_status.Text = "Searching for Bills...";
            System.Windows.Forms.Application.DoEvents();
            string respType = "";
            IMsgSetRequest request;

            request = QBCore.NewQBMsgSetRequest(sessionManager, 6);
            request.Attributes.OnError = ENRqOnError.roeRollback;
            IMsgSetResponse response;

            // The first page request opens a new iterator with iterator="Start" and asks for at
            // most 10 memos per page. String.Format puts QBCore.QBXMLVersion at {0}, between the
            // XML declaration and the QBXML root. The doubled quotes are verbatim-string escapes
            // for single quotes in the XML. The onError attribute in this text applies to the XML
            // actually sent.
            string RequestGetHalf = @"<?xml version=""1.0""?>
     {0}
     <QBXML>
   <QBXMLMsgsRq onError=""continueOnError"">
     <CreditMemoQueryRq metaData=""MetaDataAndResponseData"" iterator=""Start"" >
   <MaxReturned>10</MaxReturned>";

            // The closing half is kept separate because the caller's date fragments must sit
            // between MaxReturned and the closing CreditMemoQueryRq tag.
            string RequestFinalHalf = @"</CreditMemoQueryRq>
    </QBXMLMsgsRq>
    </QBXML>";

            // Date1 and Date2 are inserted verbatim as XML text after MaxReturned, so each must be
            // well-formed qbXML or an empty string. If both are empty, the query carries no date
            // filter and QuickBooks decides which memos to return. No escaping is applied to
            // either fragment.
            string RequestXML = string.Format(RequestGetHalf, QBCore.QBXMLVersion) + Date1 + Date2
                + RequestFinalHalf;
            // DoRequestsFromXMLString sends the raw XML on the session and returns the parsed
            // response set. Its ResponseList holds one response per query in the message set.
            response = sessionManager.DoRequestsFromXMLString(RequestXML);
            IResponseList responseList = response.ResponseList;
            // firstFlag forces one pass of the page loop even when the first response reports zero
            // remaining, so a result that fits in one page is still processed. count_s counts
            // records that reach Update.
            bool firstFlag = true;
            int count_s = 0;
            try
            {
                // The outer loop walks the responses in the current response list. Inside,
                // responseList is reassigned to each continuation page's list, so the loop
                // condition reads whichever list was fetched last.
                for (int i = 0; i <= responseList.Count - 1; i++)
                {
                    try
                    {
                        IResponse resp = responseList.GetAt(i);
                        // The iterator ID is captured once from the first response and reused for
                        // every Continue request. The loop then runs while this is the first page
                        // or QuickBooks reports memos still pending. For example, with 25 matching
                        // memos, the pages hold 10, 10 and 5, the remaining counts read 15, 5 and
                        // 0, and the loop ends after the third page.
                        string IteratorID = resp.iteratorID;

                        // Report the number of remaining items              
                        while (firstFlag == true || resp.iteratorRemainingCount > 0)
                        {
                            // Preparing request document for updating current iterator remaining
                            if (firstFlag == false)
                            {


                                // Continuation pages use iterator="Continue" and the saved
                                // iteratorID at {1}, keeping the same page size of 10. The date
                                // fragments are appended again so each continuation request has
                                // the same shape as the Start request.
                                RequestGetHalf = @"<?xml version=""1.0""?>
    {0}
    <QBXML>
     <QBXMLMsgsRq onError=""continueOnError"">
   <CreditMemoQueryRq iterator=""Continue"" iteratorID=""{1}"">
 <MaxReturned>10</MaxReturned>";

                                RequestFinalHalf = @"</CreditMemoQueryRq>
    </QBXMLMsgsRq>
    </QBXML>";

                                // Formatting replaces {0} with the qbXML version text and {1} with
                                // the iterator ID captured before the loop. The result is the same
                                // two halves joined around Date1 and Date2.
                                RequestXML = string.Format(RequestGetHalf, QBCore.QBXMLVersion, 
                                     IteratorID) + Date1 + Date2
                                    + RequestFinalHalf;
                                // Each continuation sends a single query, so the page's response
                                // is read from index 0 of the new list. It replaces resp, and the
                                // while condition then reads resp's iteratorRemainingCount.
                                response = sessionManager.DoRequestsFromXMLString
         (RequestXML);
                                responseList = response.ResponseList;
                                resp = responseList.GetAt(0);
                            }
                            // After the first pass, firstFlag stays false, so every later pass
                            // fetches a new page before processing it.
                            if (firstFlag == true) firstFlag = false;
                            // The label shows how many memos QuickBooks still holds beyond the
                            // current page, not the size of the page being processed.
                            lbl_status.Text = "Credit Memos remaining to import: "
                                + resp.iteratorRemainingCount.ToString();
                            System.Windows.Forms.Application.DoEvents();
                            // A response with no Detail, such as a page that returned no records,
                            // is skipped, but the while loop still checks the remaining count.
                            if (resp.Detail != null)
                            {
                                // Only a response whose type value equals 1037 is cast to
                                // ICreditMemoRetList. A response of any other type is skipped
                                // without error.
                                int resultType = resp.Type.GetValue();
                                if (resultType == 1037)
                                {
                                    ICreditMemoRetList CreditMemoList =
         (ICreditMemoRetList)resp.Detail;
                                    // Each memo is handled inside its own try, so an exception on
                                    // one memo, such as a missing Subtotal, drops only that memo.
                                    // A continue anywhere in this body moves on to the next memo
                                    // on the page.
                                    for (int j = 0; j <= CreditMemoList.Count - 1; j++)
                                    {
                                        try
                                        {
                                            ICreditMemoRet CreditMemoRet = CreditMemoList.GetAt(j);
                                            //QuickBooks adds new datetime fields all the time.
                                            //We only want to import and store data
                                            //that is supported by Quick Sales, so we use try-catch

                                            DateTime TimeModified = Convert.ToDateTime("1/1/0002 12:00:00 AM"); 
                                            DateTime TxnDate = Convert.ToDateTime("1/1/0002 12:00:00 AM"); 
                                            DateTime DueDate = Convert.ToDateTime("1/1/0002 12:00:00 AM"); 

                                            // The three dates start at the year-2 sentinel parsed
                                            // above, and each GetValue is tried separately. A date
                                            // that is absent or throws keeps the sentinel. The
                                            // save step compares against that same sentinel and
                                            // leaves the matching record field unwritten.
                                            try
                                            {
                                                TimeModified = CreditMemoRet.TimeModified.GetValue();
                                            }
                                            catch { }

                                            try
                                            {
                                                TxnDate = CreditMemoRet.TxnDate.GetValue();
                                            }
                                            catch { }

                                            try
                                            {
                                                DueDate = CreditMemoRet.DueDate.GetValue();
                                            }
                                            catch { }

                                            // QBID holds the memo's customer ListID. Both
                                            // contact-matching branches search the QB internal ID
                                            // contact field for it.
                                            string QBID = "";

                                            ContactList Contacts = null;
                                            // With vendor rollup on, the lookup can widen to the
                                            // customer's parent and fall back to helper lookups.
                                            // With it off, only an exact internal-ID match is
                                            // accepted. In either branch, a memo whose CustomerRef
                                            // ListID cannot be read is skipped.
                                            if (QBCore.pref_VendorRollup == true)
                                            {
                                                string QBParentID = "";
                                                // Reading the ListID throws when the memo has no
                                                // customer reference, and the catch then skips this
                                                // memo through continue.
                                                try
                                                {
                                                    QBID = CreditMemoRet.CustomerRef.ListID.GetValue();
                                                }
                                                catch
                                                {
                                                    //just want to continue the import here, since this one no longer exists in QB
                                                    continue;
                                                }
                                                try
                                                {
                                                    // The replace lookup returns the contacts whose QB
                                                    // internal ID field equals QBID. Its GetContacts
                                                    // result becomes the starting Contacts list for this
                                                    // memo.
                                                    CriteriaColumn MatchFieldExtColumn = actApplication.ActFramework.Lookups.
                                                        GetCriteriaColumn(QBCore.QB_ParentQBID);
                                                    CriteriaColumn MatchFieldColumn = actApplication.ActFramework.Lookups.
                                                        GetCriteriaColumn(QBCore.fd_QBInternalID);
                                                    Act.Framework.Lookups.Criteria[] IDCriteria = new[]{
                        new Act.Framework.Lookups.Criteria(LogicalOperator.And, 0, (byte)0, 
                        (CriteriaColumn)MatchFieldColumn, OperatorEnum.EqualTo, QBID), };
                                                    Act.Framework.Lookups.ContactLookup Lookup =
         actApplication.ActFramework.Lookups.LookupContactsReplace(IDCriteria, true, true);
                                                    Contacts = Lookup.GetContacts(null);
                                                    // Reading QB_RecordType from the first matched
                                                    // contact is only a probe. If the read throws,
                                                    // UpdateQBIDType is called with this QBID and
                                                    // contact list, and any failure from that call is
                                                    // also ignored.
                                                    if (Contacts.Count != 0)
                                                    {
                                                        try
                                                        {
                                                            string IsItParentORJob = QBCore.QB_RecordType
                                                                .GetValue(Contacts[0]).ToString();
                                                        }
                                                        catch
                                                        {
                                                            try
                                                            {
                                                                UpdateQBIDType(QBID, Contacts);
                                                            }
                                                            catch { }
                                                        }
                                                        try
                                                        {
                                                            // QBParentID stays empty when no contact matched or
                                                            // the parent field cannot be read, and an empty
                                                            // value skips the widened lookup.
                                                            QBParentID = QBCore.QB_ParentQBID
                                                                .GetValue(Contacts[0]).ToString();
                                                        }
                                                        catch { }
                                                    }
                                                    // With a parent ID, a second lookup builds two
                                                    // criteria on the internal-ID column, one for the
                                                    // memo's customer ID and one for the parent ID. The
                                                    // first criterion uses Or and the second uses And.
                                                    // Its result replaces Contacts entirely.
                                                    if (QBParentID != "")
                                                    {
                                                        IDCriteria = new[]{
                            new Act.Framework.Lookups.Criteria(LogicalOperator.Or, 0, (byte)0, 
                            (CriteriaColumn)MatchFieldColumn, OperatorEnum.EqualTo, QBID),
                            new Act.Framework.Lookups.Criteria(LogicalOperator.And, 0, (byte)0,
                            (CriteriaColumn)MatchFieldColumn, OperatorEnum.EqualTo, QBParentID), };
                                                        Lookup = actApplication.ActFramework.Lookups.
                                                            LookupContactsReplace(IDCriteria, true, true);
                                                        Contacts = Lookup.GetContacts(null);
                                                    }
                                                    // When no contact matched by ID, a fallback search
                                                    // runs. If it also finds nothing, or throws, the
                                                    // memo is skipped.
                                                    if (Contacts.Count == 0)
                                                    {
                                                        try
                                                        {
                                                            // Multi-level jobs resolve the contacts through
                                                            // QBListBrokenChild on the memo's customer ID.
                                                            // Otherwise, QBCustomerLookupByID turns the QB ID
                                                            // into a parent ID, and ActCustomerLookupByID finds
                                                            // contacts for that parent.
                                                            if (QBCore.pref_MultiLevelJobs)
               {
                   Contacts = QBListBrokenChild(QBID);
               }
             else
               {
                 string ParentID = "";
                   ParentID = QBCustomerLookupByID(QBID);
                   Contacts = ActCustomerLookupByID(ParentID);
               }
                                                            // An empty fallback result means no contact can hold
                                                            // this memo, so no record is written for it.
                                                            if (Contacts.Count == 0)
                                                            {
                                                                continue;
                                                            }
                                                        }
                                                        catch { continue; }
                                                    }

                                                }
                                                catch
                                                {
                                                }


                                            }
                                            else
                                            {
                                                // Without rollup, matching is a single exact lookup
                                                // of QBID in the QB internal ID field. There is no
                                                // parent or fallback search.
                                                try
                                                {
                                                    QBID = CreditMemoRet.CustomerRef.ListID.GetValue();
                                                }
                                                catch
                                                {
                                                    //just want to continue the import here, since this one no longer exists in QB
                                                    continue;
                                                }
                                                CriteriaColumn MatchFieldColumn =
                                                    actApplication.ActFramework.Lookups.
                                                    GetCriteriaColumn(QBCore.fd_QBInternalID);
                                                Act.Framework.Lookups.Criteria[] IDCriteria = new[]{
                        new Act.Framework.Lookups.Criteria(LogicalOperator.And, 0, (byte)0,
                        (CriteriaColumn)MatchFieldColumn, OperatorEnum.EqualTo, QBID), };
                                                Act.Framework.Lookups.ContactLookup Lookup =
                                                    actApplication.ActFramework.Lookups.
                                                    LookupContactsReplace(IDCriteria, true, true);
                                                Contacts = Lookup.GetContacts(null);
                                                // A memo with no matching contact is skipped, so
                                                // each saved record is linked to at least one
                                                // contact in this branch.
                                                if (Contacts.Count == 0)
                                                {
                                                    continue;
                                                }
                                            }
                                            // The memo's Type value is turned into text, and two
                                            // values are renamed before storage: "Percent" becomes
                                            // "% Charge" and "Fixed Amount" becomes "Fixed
                                            // Charge". Any other value is stored as returned.
                                            string CreditType = CreditMemoRet.Type.GetValue().ToString();
                                            if (CreditType == "Percent") CreditType = "% Charge";
                                            else if (CreditType == "Fixed Amount") CreditType = "Fixed Charge";
                                            string RefNum = "";
                                            try
                                            {
                                                RefNum = CreditMemoRet.RefNumber.GetValue();
                                            }
                                            catch { }
                                            // The stored amount includes sales tax when both
                                            // totals can be read. For example, a Subtotal of 100
                                            // and a SalesTaxTotal of 8 give 108, which is later
                                            // saved as -108. If SalesTaxTotal throws, only the
                                            // Subtotal is used. If Subtotal itself throws in the
                                            // catch, the exception reaches the per-memo catch and
                                            // the memo is dropped.
                                            double SubAmount = 0;
                                            try
                                            {
                                                SubAmount = CreditMemoRet.Subtotal.GetValue()
                                                    + CreditMemoRet.SalesTaxTotal.GetValue();
                                            }
                                            catch
                                            {
                                                SubAmount = CreditMemoRet.Subtotal.GetValue();
                                            }
                                            string CustomerName = "";
                                            try
                                            {
                                                CustomerName = CreditMemoRet.CustomerRef.FullName.GetValue();
                                            }
                                            catch { }
                                            // CreditRemaining is negated, so 50 of remaining
                                            // credit becomes -50 and is stored as a negative
                                            // balance. A missing value counts as 0. The same
                                            // figure, as a string, goes into the existing-entry
                                            // check.
                                            double UnPaid = 0;
                                            try
                                            {
                                                UnPaid = -CreditMemoRet.CreditRemaining.GetValue();
                                            }
                                            catch
                                            {
                                                UnPaid = 0;
                                            }
                                            // Terms, ship method, sales rep, PO number, class and
                                            // memo are each optional on the memo. Each one that is
                                            // missing or throws falls back to an empty string, so
                                            // the record field is written as empty rather than
                                            // left unchanged.
                                            string Terms = "";
                                            try
                                            {
                                                Terms = CreditMemoRet.TermsRef.FullName.GetValue();
                                            }
                                            catch
                                            {
                                                Terms = "";
                                            }
                                            string ShipVia = "";
                                            try
                                            {
                                                ShipVia = CreditMemoRet.ShipMethodRef.FullName.GetValue();
                                            }
                                            catch
                                            {
                                                ShipVia = "";
                                            }
                                            string Rep = "";
                                            try
                                            {
                                                Rep = CreditMemoRet.SalesRepRef.FullName.GetValue();
                                            }
                                            catch
                                            {
                                                Rep = "";
                                            }
                                            string PO = "";
                                            try
                                            {
                                                PO = CreditMemoRet.PONumber.GetValue();
                                            }
                                            catch
                                            {
                                                PO = "";
                                            }
                                            string SomeClass = "";
                                            try
                                            {
                                                SomeClass = CreditMemoRet.ClassRef.FullName.GetValue();
                                            }
                                            catch
                                            {
                                                SomeClass = "";
                                            }
                                            string Memo = "";
                                            try
                                            {
                                                Memo = CreditMemoRet.Memo.GetValue();
                                            }
                                            catch
                                            {
                                                Memo = "";
                                            }
                                            // These strings become multi-line detail columns, one
                                            // row per line item. Every line item appends exactly
                                            // one newline to each column, whether or not the value
                                            // could be read, so row n means the same item in every
                                            // column. For example, an item with no unit of measure
                                            // still adds an empty row to ItemUom.
                                            string ItemDesc = "";
                                            string ItemNum = "";
                                            string ItemQty = "";
                                            string ItemCost = "";
                                            string ItemPrice = "";
                                            string ItemUom = "";
                                            string Custom1 = "";
                                            string Custom2 = "";
                                            string Custom3 = "";
                                            string Custom4 = "";
                                            string Custom5 = "";

                                            // The memo's line list mixes plain lines and group
                                            // entries. A null list, meaning no lines, leaves every
                                            // detail column empty.
                                            IORCreditMemoLineRetList lines =
                                                CreditMemoRet.ORCreditMemoLineRetList;
                                            if (lines != null)
                                            {
                                                for (int iorlines = 0;
                                                    iorlines <= lines.Count - 1; iorlines++)
                                                {
                                                    // Line is the plain-line view of this entry. For a
                                                    // group entry, reading Line's values throws in the
                                                    // blocks below, and each column then gets one empty
                                                    // row for the entry itself.
                                                    ICreditMemoLineRet Line = lines.GetAt(iorlines).CreditMemoLineRet;
                                                    string TempItemDesc = "";
                                                    double TempItemQty = 0;
                                                    string TempItemNum = "";
                                                    double TempItemCost = 0;
                                                    double TempItemPrice = 0;
                                                    string TempItemUom = "";
                                                    // The group's sub-lines are read first. On a plain
                                                    // entry, reaching CreditMemoLineGroupRet throws, and
                                                    // the catch skips straight to the plain-line
                                                    // handling. On a group entry, each sub-line adds its
                                                    // own row to every column before the entry's own
                                                    // row.
                                                    try
                                                    {
                                                        ICreditMemoLineRetList GroupList = lines.GetAt(iorlines).
                                                            CreditMemoLineGroupRet.CreditMemoLineRetList;
                                                        for (int iglines = 0; iglines < GroupList.Count; iglines++)
                                                        {
                                                            ICreditMemoLineRet GroupLine = GroupList.GetAt(iglines);
                                                            try
                                                            {
                                                                // The Has flags are per line item. Each flag records
                                                                // whether the item carried a data extension whose
                                                                // name equals the configured custom field name, so
                                                                // that missing ones can be padded with an empty row
                                                                // afterward.
                                                                bool HasCustom1 = false;
                                                                bool HasCustom2 = false;
                                                                bool HasCustom3 = false;
                                                                bool HasCustom4 = false;
                                                                bool HasCustom5 = false;
                                                                try
                                                                {
                                                                    // Every data extension on the sub-line is compared
                                                                    // against all five configured names. If
                                                                    // DataExtRetList is null, reading Count throws, the
                                                                    // loop is skipped, and all five flags stay false.
                                                                    for (int DataExtIndex = 0;
         DataExtIndex < GroupLine.DataExtRetList.Count; DataExtIndex++)
                                                                    {
                                                                        try
                                                                        {
                                                                            // A matching extension appends its value and a
                                                                            // newline to the custom column. If reading the name
                                                                            // or value throws, the catch appends a bare newline
                                                                            // to that column instead.
                                                                            if (GroupLine.DataExtRetList.GetAt(
              DataExtIndex).DataExtName.GetValue() == QBCore.Custom1Name)
                                                                            {
                                                                                Custom1 = Custom1 + GroupLine.
                                                                                  DataExtRetList.GetAt(DataExtIndex).
                                                                                  DataExtValue.GetValue()
                                                                                    + Environment.NewLine;
                                                                                HasCustom1 = true;
                                                                            }
                                                                        }
                                                                        catch { Custom1 = Custom1 + Environment.NewLine; }
                                                                        try
                                                                        {
                                                                            if (GroupLine.DataExtRetList.GetAt(
              DataExtIndex).DataExtName.GetValue() == QBCore.Custom2Name)
                                                                            {
                                                                                Custom2 = Custom2 + GroupLine.
                                                                                    DataExtRetList.GetAt(DataExtIndex).
                                                                                    DataExtValue.GetValue()
                                                                                    + Environment.NewLine;
                                                                                HasCustom2 = true;
                                                                            }
                                                                        }
                                                                        catch { Custom2 = Custom2 + "" + Environment.NewLine; }
                                                                        try
                                                                        {
                                                                            if (GroupLine.DataExtRetList.GetAt(
              DataExtIndex).DataExtName.GetValue() == QBCore.Custom3Name)
                                                                            {
                                                                                Custom3 = Custom3 + GroupLine.
                                                                                    DataExtRetList.GetAt(
                                                                                    DataExtIndex).DataExtValue.GetValue()
                                                                                    + Environment.NewLine;
                                                                                HasCustom3 = true;
                                                                            }
                                                                        }
                                                                        catch { Custom3 = Custom3 + "" + Environment.NewLine; }
                                                                        try
                                                                        {
                                                                            if (GroupLine.DataExtRetList.GetAt(
              DataExtIndex).DataExtName.GetValue() == QBCore.Custom4Name)
                                                                            {
                                                                                Custom4 = Custom4 + GroupLine.
                                                                                    DataExtRetList.GetAt(DataExtIndex).
                                                                                    DataExtValue.GetValue()
                                                                                    + Environment.NewLine;
                                                                                HasCustom4 = true;
                                                                            }
                                                                        }
                                                                        catch { Custom4 = Custom4 + "" + Environment.NewLine; }
                                                                        try
                                                                        {
                                                                            if (GroupLine.DataExtRetList.GetAt(
              DataExtIndex).DataExtName.GetValue() == QBCore.Custom5Name)
                                                                            {
                                                                                Custom5 = Custom5 + GroupLine.
                                                                                    DataExtRetList.GetAt(
                                                                                    DataExtIndex).DataExtValue.GetValue()
                                                                                    + Environment.NewLine;
                                                                                HasCustom5 = true;
                                                                            }
                                                                        }
                                                                        catch { Custom5 = Custom5 + "" + Environment.NewLine; }
                                                                    }
                                                                }
                                                                catch { }
                                                                // Columns with no matching extension get one empty
                                                                // row, so with no extensions every custom column
                                                                // still gains exactly one row for this item. For
                                                                // example, an item carrying only Custom2 adds
                                                                // "value" plus a newline to Custom2 and an empty row
                                                                // to the other four.
                                                                if (HasCustom1 == false) Custom1 = Custom1 + "" + Environment.NewLine;
                                                                if (HasCustom2 == false) Custom2 = Custom2 + "" + Environment.NewLine;
                                                                if (HasCustom3 == false) Custom3 = Custom3 + "" + Environment.NewLine;
                                                                if (HasCustom4 == false) Custom4 = Custom4 + "" + Environment.NewLine;
                                                                if (HasCustom5 == false) Custom5 = Custom5 + "" + Environment.NewLine;

                                                            }
                                                            catch { }
                                                            // The sub-line's description, item full name,
                                                            // quantity, amount, rate and unit of measure are
                                                            // appended in the same order as for plain lines.
                                                            // Each value that is missing or throws adds an empty
                                                            // row.
                                                            try
                                                            {
                                                                TempItemDesc = GroupLine.Desc.GetValue();
                                                                ItemDesc = ItemDesc + TempItemDesc + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                ItemDesc = ItemDesc + Environment.NewLine;
                                                            }
                                                            try
                                                            {
                                                                TempItemNum = GroupLine.ItemRef.FullName.GetValue();
                                                                ItemNum = ItemNum + TempItemNum + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                ItemNum = ItemNum + Environment.NewLine;
                                                            }
                                                            try
                                                            {

                                                                // Doubles are turned into text with the current
                                                                // culture's ToString, so the decimal separator in
                                                                // the stored column follows the machine's regional
                                                                // settings.
                                                                TempItemQty = GroupLine.Quantity.GetValue();
                                                                ItemQty = ItemQty + TempItemQty.ToString()
                                                                    + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                ItemQty = ItemQty + Environment.NewLine;
                                                            }
                                                            try
                                                            {
                                                                TempItemCost = GroupLine.Amount.GetValue();
                                                                ItemCost = ItemCost + TempItemCost.ToString()
                                                                    + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                ItemCost = ItemCost + Environment.NewLine;
                                                            }
                                                            try
                                                            {
                                                                TempItemPrice = GroupLine.ORRate.Rate.GetValue();
                                                                ItemPrice = ItemPrice + TempItemPrice.ToString()
                                                                    + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                ItemPrice = ItemPrice + Environment.NewLine;
                                                            }
                                                            try
                                                            {
                                                                TempItemUom = GroupLine.UnitOfMeasure.GetValue();
                                                                ItemUom = ItemUom + TempItemUom + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                ItemUom = ItemUom + Environment.NewLine;
                                                            }
                                                        }
                                                    }
                                                    catch { }
                                                    // The same five-column custom field pass runs for
                                                    // the entry's own line. For a group entry, Line's
                                                    // extension list cannot be read, so every custom
                                                    // column gets one empty row there.
                                                    try
                                                    {
                                                        bool HasCustom1 = false;
                                                        bool HasCustom2 = false;
                                                        bool HasCustom3 = false;
                                                        bool HasCustom4 = false;
                                                        bool HasCustom5 = false;
                                                        try
                                                        {
                                                            // This walk mirrors the group sub-line scan. Each
                                                            // extension is checked against all five configured
                                                            // names, and a failed read on one extension pads
                                                            // only the column whose check threw.
                                                            for (int DataExtIndex = 0; DataExtIndex < Line.
                                                                DataExtRetList.Count; DataExtIndex++)
                                                            {
                                                                try
                                                                {
                                                                    try
                                                                    {
                                                                        if (Line.DataExtRetList.GetAt(DataExtIndex).
                                                                            DataExtName.GetValue() == QBCore.Custom1Name)
                                                                        {
                                                                            Custom1 = Custom1 + Line.DataExtRetList.
                                                                                GetAt(DataExtIndex).DataExtValue.GetValue()
                                                                                 + Environment.NewLine;
                                                                            HasCustom1 = true;
                                                                        }

                                                                    }
                                                                    catch { Custom1 = Custom1 + "" + Environment.NewLine; }
                                                                    try
                                                                    {
                                                                        if (Line.DataExtRetList.GetAt(DataExtIndex).
                                                                            DataExtName.GetValue() == QBCore.Custom2Name)
                                                                        {
                                                                            Custom2 = Custom2 + Line.DataExtRetList.
                                                                                GetAt(DataExtIndex).DataExtValue.GetValue()
                                                                                 + Environment.NewLine;
                                                                            HasCustom2 = true;
                                                                        }

                                                                    }
                                                                    catch { Custom2 = Custom2 + "" + Environment.NewLine; }
                                                                    try
                                                                    {
                                                                        if (Line.DataExtRetList.GetAt(DataExtIndex).
                                                                            DataExtName.GetValue() == QBCore.Custom3Name)
                                                                        {
                                                                            Custom3 = Custom3 + Line.DataExtRetList.
                                                                                GetAt(DataExtIndex).DataExtValue.GetValue()
                                                                                 + Environment.NewLine;
                                                                            HasCustom3 = true;
                                                                        }

                                                                    }
                                                                    catch { Custom3 = Custom3 + "" + Environment.NewLine; }
                                                                    try
                                                                    {
                                                                        if (Line.DataExtRetList.GetAt(DataExtIndex).
                                                                            DataExtName.GetValue() == QBCore.Custom4Name)
                                                                        {
                                                                            Custom4 = Custom4 + Line.DataExtRetList.GetAt(
                                                                                DataExtIndex).DataExtValue.GetValue() + Environment.NewLine;
                                                                            HasCustom4 = true;
                                                                        }

                                                                    }
                                                                    catch { Custom4 = Custom4 + "" + Environment.NewLine; }
                                                                    try
                                                                    {
                                                                        if (Line.
                                                                            DataExtRetList.GetAt(DataExtIndex).
                                                                            DataExtName.GetValue() == QBCore.Custom5Name)
                                                                        {
                                                                            Custom5 = Custom5 + Line.DataExtRetList.GetAt(
                                                                                DataExtIndex).DataExtValue.GetValue() + Environment.NewLine;
                                                                            HasCustom5 = true;
                                                                        }

                                                                    }
                                                                    catch { Custom5 = Custom5 + "" + Environment.NewLine; }

                                                                }
                                                                catch { }

                                                            }
                                                        }
                                                        catch { }
                                                        // Padding after the scan keeps the custom columns
                                                        // aligned with the item columns, one row per entry,
                                                        // even when the entry has no extensions.
                                                        if (HasCustom1 == false) Custom1 = Custom1 + "" + Environment.NewLine;
                                                        if (HasCustom2 == false) Custom2 = Custom2 + "" + Environment.NewLine;
                                                        if (HasCustom3 == false) Custom3 = Custom3 + "" + Environment.NewLine;
                                                        if (HasCustom4 == false) Custom4 = Custom4 + "" + Environment.NewLine;
                                                        if (HasCustom5 == false) Custom5 = Custom5 + "" + Environment.NewLine;


                                                    }
                                                    catch { }
                                                    // The plain line's item values are appended row by
                                                    // row. Desc and UnitOfMeasure are taken as strings,
                                                    // while Quantity, Amount and Rate are doubles turned
                                                    // into text.
                                                    try
                                                    {
                                                        TempItemDesc = Line.Desc.GetValue();
                                                        ItemDesc = ItemDesc + TempItemDesc + Environment.NewLine;
                                                    }
                                                    catch
                                                    {
                                                        ItemDesc = ItemDesc + Environment.NewLine;
                                                    }
                                                    try
                                                    {
                                                        TempItemNum = Line.ItemRef.FullName.GetValue();
                                                        ItemNum = ItemNum + TempItemNum + Environment.NewLine;
                                                    }
                                                    catch
                                                    {
                                                        ItemNum = ItemNum + Environment.NewLine;
                                                    }
                                                    try
                                                    {

                                                        TempItemQty = Line.Quantity.GetValue();
                                                        ItemQty = ItemQty + TempItemQty.ToString() + Environment.NewLine;

                                                    }
                                                    catch
                                                    {
                                                        ItemQty = ItemQty + Environment.NewLine;
                                                    }
                                                    try
                                                    {
                                                        TempItemCost = Line.Amount.GetValue();
                                                        ItemCost = ItemCost + TempItemCost.ToString()
                                                            + Environment.NewLine;
                                                    }
                                                    catch
                                                    {
                                                        ItemCost = ItemCost + Environment.NewLine;
                                                    }
                                                    try
                                                    {
                                                        TempItemPrice = Line.ORRate.Rate.GetValue();
                                                        ItemPrice = ItemPrice + TempItemPrice.ToString()
                                                            + Environment.NewLine;
                                                    }
                                                    catch
                                                    {
                                                        ItemPrice = ItemPrice + Environment.NewLine;
                                                    }
                                                    try
                                                    {
                                                        TempItemUom = Line.UnitOfMeasure.GetValue();
                                                        ItemUom = ItemUom + TempItemUom + Environment.NewLine;
                                                    }
                                                    catch
                                                    {
                                                        ItemUom = ItemUom + Environment.NewLine;
                                                    }
                                                }
                                            }
                                            // ExistFlag is a form field set by
                                            // CheckExistingEntrySolo. It is reset to -1 first so a
                                            // value left from the previous memo cannot pick the
                                            // branch. If the call leaves it at -1 or sets any
                                            // value other than 1, 2 or 3, nothing is written for
                                            // this memo.
                                            ExistFlag = -1;
                                            try
                                            {
                                                CustomSubEntity CurrentCredit;
                                                // The existing-entry check receives the negated
                                                // balance as text, the modification time, the memo's
                                                // TxnID, the matched contacts and the manager. It
                                                // returns the current record when one is found and
                                                // reports its decision through ExistFlag.
                                                CurrentCredit = CheckExistingEntrySolo(
                                                     Convert.ToString(UnPaid), TimeModified,
                                                     CreditMemoRet.TxnID.GetValue(), Contacts, SOManager);
                                                // With flag 3, the returned record's fields are left
                                                // untouched. Its contact links are replaced and
                                                // saved only when the number of linked contacts
                                                // differs from the number just matched.
                                                if (ExistFlag == 3)
                                                {
                                                    try
                                                    {
                                                        ContactList CurrentContacts =
                                                            CurrentCredit.GetContacts(null);
                                                        if (Contacts.Count != CurrentContacts.Count)
                                                        {
                                                            CurrentCredit.SetContacts(Contacts);
                                                            CurrentCredit.Update();
                                                        }
                                                    }
                                                    catch { }
                                                }
                                                else if (ExistFlag == 1 ||
                                                             ExistFlag == 2)
                                                {
                                                    // Flag 1 creates a new record in SOManager. Flag 2
                                                    // rewrites the record returned by the check. Both
                                                    // paths then go through the same full field write
                                                    // below.
                                                    CustomSubEntity CreditCustomEntity;
                                                    if (ExistFlag == 1)
                                                        CreditCustomEntity = SOManager.CreateCustomEntity();
                                                    else
                                                        CreditCustomEntity = CurrentCredit;
                                                    // Contacts are attached before any field is set, so
                                                    // a record is linked even if a later field write
                                                    // throws and its save is skipped.
                                                    CreditCustomEntity.SetContacts(Contacts);
                                                    try
                                                    {
                                                        try
                                                        {
                                                            // Sales tax is written on its own try, so a memo
                                                            // without SalesTaxTotal keeps whatever that field
                                                            // already held.
                                                            CreditCustomEntity.Fields[QBCore.
                                                                qb_s_SalesTax, true] = Convert.ToDecimal(CreditMemoRet.SalesTaxTotal.GetValue());
                                                        }
                                                        catch { }
                                                        // The balance written here is the negated remaining
                                                        // credit worked out above, converted from double to
                                                        // decimal.
                                                        CreditCustomEntity.Fields[QBCore.
                                                            qb_s_BalanceRemaining, true] = Convert.ToDecimal(UnPaid);
                                                        // Each date is written only when it differs from the
                                                        // year-2 sentinel. A date QuickBooks did not return
                                                        // therefore leaves the record's existing value in
                                                        // place on updates.
                                                        if (DueDate != Convert.ToDateTime("1/1/0002 12:00:00 AM"))
                                                            CreditCustomEntity.Fields[QBCore.
                                                                qb_s_DueDate, true] = DueDate;
                                                        if (TimeModified != Convert.ToDateTime("1/1/0002 12:00:00 AM"))
                                                            CreditCustomEntity.Fields[QBCore.
                                                                qb_s_DateModified, true] = TimeModified;
                                                        if (TxnDate != Convert.ToDateTime("1/1/0002 12:00:00 AM"))
                                                            CreditCustomEntity.Fields[QBCore.
                                                                qb_s_Date, true] = TxnDate;
                                                        CreditCustomEntity.Fields[QBCore.
                                                            qb_s_Type, true] = CreditType;
                                                        CreditCustomEntity.Fields[QBCore.
                                                            qb_s_Number, true] = RefNum;
                                                        // Negating the amount stores credits as negative
                                                        // figures. For example, 100 subtotal plus 8 tax is
                                                        // saved as -108, matching the negative balance
                                                        // field.
                                                        CreditCustomEntity.Fields[QBCore.
                                                            qb_s_Amount, true] = Convert.ToDecimal(SubAmount) * -1;
                                                        CreditCustomEntity.Fields[QBCore.
                                                            qb_s_Terms, true] = Terms;
                                                        CreditCustomEntity.Fields[QBCore.
                                                            qb_s_ShipVia, true] = ShipVia;
                                                        CreditCustomEntity.Fields[QBCore.
                                                            qb_s_Rep, true] = Rep;
                                                        CreditCustomEntity.Fields[QBCore.
                                                            qb_s_PO, true] = PO;
                                                        CreditCustomEntity.Fields[QBCore.
                                                            qb_s_Class, true] = SomeClass;
                                                        // The QuickBooks TxnID is stored in the InvoiceID
                                                        // field, which ties this record to the memo passed
                                                        // to the existing-entry check.
                                                        CreditCustomEntity.Fields[QBCore.
                                                            qb_s_InvoiceID, true] = CreditMemoRet.TxnID.GetValue();
                                                        // The newline-joined detail columns are stored
                                                        // row-aligned. For a memo with two plain lines, each
                                                        // of these fields holds two rows, with a trailing
                                                        // newline.
                                                        CreditCustomEntity.Fields[QBCore.
                                                            qb_d_ItemDesc, true] = ItemDesc;
                                                        CreditCustomEntity.Fields[QBCore.
                                                            qb_d_ItemNum, true] = ItemNum;
                                                        CreditCustomEntity.Fields[QBCore.
                                                            qb_d_Qty, true] = ItemQty;
                                                        CreditCustomEntity.Fields[QBCore.
                                                            qb_d_Price, true] = ItemPrice;
                                                        CreditCustomEntity.Fields[QBCore.
                                                            qb_d_Amount, true] = ItemCost;
                                                        CreditCustomEntity.Fields[QBCore.
                                                            UnitOfMeasureField, true] = ItemUom;
                                                        CreditCustomEntity.Fields[QBCore.
                                                            qb_s_CustomerName, true] = CustomerName;
                                                        // The five custom columns are written together in
                                                        // one try. If one assignment throws, the assignments
                                                        // after it are skipped, while the item fields above
                                                        // stay set.
                                                        try
                                                        {
                                                            CreditCustomEntity.Fields[QBCore.
                                                                qb_d_Custom1, true] = Custom1;
                                                            CreditCustomEntity.Fields[QBCore.
                                                                qb_d_Custom2, true] = Custom2;
                                                            CreditCustomEntity.Fields[QBCore.
                                                                qb_d_Custom3, true] = Custom3;
                                                            CreditCustomEntity.Fields[QBCore.
                                                                qb_d_Custom4, true] = Custom4;
                                                            CreditCustomEntity.Fields[QBCore.
                                                                qb_d_Custom5, true] = Custom5;
                                                        }
                                                        catch { }
                                                        // The memo field is read straight from the memo
                                                        // rather than from Memo above. A missing memo leaves
                                                        // the stored field unchanged instead of clearing it.
                                                        try
                                                        {
                                                            CreditCustomEntity.Fields[QBCore.
                                                                qb_Memo, true] = CreditMemoRet.Memo.GetValue();
                                                        }
                                                        catch { }
                                                        // Each bill address part is read separately and
                                                        // defaults to empty. The bill field is set only when
                                                        // a city is present, so an address without a city
                                                        // never replaces the stored one.
                                                        try
                                                        {
                                                            string BillAddr1 = "";
                                                            try
                                                            {
                                                                BillAddr1 = CreditMemoRet.BillAddress.Addr1.GetValue();
                                                            }
                                                            catch { }
                                                            string BillAddr2 = "";
                                                            try
                                                            {
                                                                BillAddr2 = CreditMemoRet.BillAddress.Addr2.GetValue();
                                                            }
                                                            catch { }
                                                            string BillAddr3 = "";
                                                            try
                                                            {
                                                                BillAddr3 = CreditMemoRet.BillAddress.Addr3.GetValue();
                                                            }
                                                            catch { }
                                                            string BillAddr4 = "";
                                                            try
                                                            {
                                                                BillAddr4 = CreditMemoRet.BillAddress.Addr4.GetValue();
                                                            }
                                                            catch { }
                                                            string BillCity = "";
                                                            try
                                                            {
                                                                BillCity = CreditMemoRet.BillAddress.City.GetValue();
                                                            }
                                                            catch { }
                                                            string BillState = "";
                                                            try
                                                            {
                                                                BillState = CreditMemoRet.BillAddress.State.GetValue();
                                                            }
                                                            catch { }
                                                            string BillZip = "";
                                                            try
                                                            {
                                                                BillZip = CreditMemoRet.BillAddress.PostalCode.GetValue();
                                                            }
                                                            catch { }
                                                            string BillCountry = "";
                                                            try
                                                            {
                                                                BillCountry = CreditMemoRet.BillAddress.Country.GetValue();
                                                            }
                                                            catch { }
                                                            // The stored text has Addr1, Addr2 and Addr3 each on
                                                            // its own line, then "City State Zip" separated by
                                                            // spaces, then Country. For example, empty Addr2 and
                                                            // Addr3 leave two blank lines between Addr1 and the
                                                            // city line.
                                                            if (BillCity != "") CreditCustomEntity.Fields[QBCore.
                                                            qb_d_Bill, true] = BillAddr1
                                           + Environment.NewLine + BillAddr2 + Environment.NewLine +
                                            BillAddr3 + Environment.NewLine + BillCity +
                                            " " + BillState + " " + BillZip + Environment.NewLine + BillCountry;
                                                        }
                                                        catch { }
                                                        // The ship address follows the same pattern as the
                                                        // bill address. Each part defaults to empty, and the
                                                        // ship field is written only when ShipCity is
                                                        // non-empty.
                                                        try
                                                        {
                                                            string ShipAddr1 = "";
                                                            try
                                                            {
                                                                ShipAddr1 = CreditMemoRet.ShipAddress.Addr1.GetValue();
                                                            }
                                                            catch { }
                                                            string ShipAddr2 = "";
                                                            try
                                                            {
                                                                ShipAddr2 = CreditMemoRet.ShipAddress.Addr2.GetValue();
                                                            }
                                                            catch { }
                                                            string ShipAddr3 = "";
                                                            try
                                                            {
                                                                ShipAddr3 = CreditMemoRet.ShipAddress.Addr3.GetValue();
                                                            }
                                                            catch { }
                                                            string ShipAddr4 = "";
                                                            try
                                                            {
                                                                ShipAddr4 = CreditMemoRet.ShipAddress.Addr4.GetValue();
                                                            }
                                                            catch { }
                                                            string ShipCity = "";
                                                            try
                                                            {
                                                                ShipCity = CreditMemoRet.ShipAddress.City.GetValue();
                                                            }
                                                            catch { }
                                                            string ShipState = "";
                                                            try
                                                            {
                                                                ShipState = CreditMemoRet.ShipAddress.State.GetValue();
                                                            }
                                                            catch { }
                                                            string ShipZip = "";
                                                            try
                                                            {
                                                                ShipZip = CreditMemoRet.ShipAddress.PostalCode.GetValue();
                                                            }
                                                            catch { }
                                                            string ShipCountry = "";
                                                            try
                                                            {
                                                                ShipCountry = CreditMemoRet.ShipAddress.Country.GetValue();
                                                            }
                                                            catch { }
                                                            // The ship address is laid out the same way as the
                                                            // bill address: three street lines, then "City State
                                                            // Zip", then Country.
                                                            if (ShipCity != "") CreditCustomEntity.Fields[QBCore.
                                                            qb_d_Ship, true] = ShipAddr1
                                           + Environment.NewLine + ShipAddr2 + Environment.NewLine +
                                            ShipAddr3 + Environment.NewLine + ShipCity +
                                            " " + ShipState + " " + ShipZip + Environment.NewLine + ShipCountry;
                                                        }
                                                        catch { }
                                                        // count_s is incremented before Update, so a save
                                                        // that throws is still counted. An exception from
                                                        // Update is caught by the enclosing try, and the
                                                        // loop moves on to the next memo.
                                                        count_s = count_s + 1;
                                                        CreditCustomEntity.Update();
                                                    }
                                                    catch { }
                                                }
                                            }
                                            catch { }
                                        }
                                        catch { }   //end of try for a particular record

                                    }   //end of for loop for list

                                }   //end of resultype if loop

                            }
                        }
                    }
                    catch { }
                }
            }
            catch
            {
            }
        }
    }
}
