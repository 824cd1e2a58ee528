/*
 * Imports QuickBooks estimates modified within a date window into Act custom sub-entities linked
 * to the matching contacts. SoloEstimate builds a qbXML EstimateQueryRq filtered by modification
 * date and one customer list ID, and sends it through the caller's QBFC session. It then walks
 * every estimate in the estimate-type responses. For each estimate it finds the Act contacts whose
 * QuickBooks internal ID matches the estimate's customer; with vendor rollup on, the search widens
 * to the parent record and then the current contact. It flattens the line items into
 * newline-separated columns and asks CheckExistingEntrySolo, through the shared ExistFlag field,
 * whether to create an entity, overwrite one or only relink contacts. Most reads and lookups sit
 * inside their own empty catch, so missing values become defaults and a failing estimate is
 * skipped rather than ending the run.
 */
using System;
using System.Data;
using System.Security;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Lookups;
using Act.UI;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
    public partial class QBCore : IPlugin
    {
        /// <summary>
        /// Runs one estimate import pass for a single QuickBooks customer. Date1 and Date2 bound
        /// the modification window, QBID is the customer's list ID, SOManager creates the
        /// sub-entities, and Status is passed on to CheckExistingEntrySolo. CList is only a
        /// starting value: each estimate reassigns it to the contacts found for that estimate.
        /// Because the parameter is passed by value, the caller's variable keeps its own list.
        /// NoInlining stops the JIT from inlining the method, so it keeps its own frame and is
        /// compiled separately when first called.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SoloEstimate(CustomSubEntityManager<Policy> SOManager, string Date1, string Date2, QBSessionManager sessionManager, string QBID, ContactList CList, string CustomerName, string Status)
        {
            // Opening part of the qbXML request; its closing tags come from EstOwner further down.
            // onError="continueOnError" asks QuickBooks to keep processing the message set after
            // an error. SecurityElement.Escape replaces XML special characters such as < and &, so
            // a date string containing them cannot break the document. Otherwise the dates are
            // sent as given, so they must already be in a form QuickBooks accepts.
            string EstQueryRq = "<?xml version=\"1.0\"?><?qbxml version=\"6.0\"?><QBXML><QBXMLMsgsRq onError=\"continueOnError\">" +
                                "<EstimateQueryRq>" +
                                "<ModifiedDateRangeFilter>" +
                                    "<FromModifiedDate >" + SecurityElement.Escape(Date1) + "</FromModifiedDate>" +
                                    "<ToModifiedDate >" + SecurityElement.Escape(Date2) + "</ToModifiedDate>" +
                                "</ModifiedDateRangeFilter>";
            // Outermost guard: a failure while building or sending the request, or anything that
            // escapes the inner loops, is swallowed. The method then returns quietly, and entities
            // already saved for earlier estimates stay saved.
            try
            {
                IMsgSetRequest requestMsgSet = NewQBMsgSetRequest(sessionManager, 6);
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                IMsgSetResponse responseMsgSet;
                string EstQueryRqCL = "";
                string EstQueryRqCLCustomer = "";

                // IncludeLineItems makes QuickBooks return each estimate's lines. Without it the
                // line list read further down has nothing in it, and the item, quantity, price,
                // amount, unit and custom columns are all saved as empty strings.
                EstQueryRqCL = "<IncludeLineItems >true</IncludeLineItems>";
                // OwnerID 0 asks QuickBooks to return the public data extensions (custom fields)
                // on each line. The Custom1Name to Custom5Name matching below reads these from
                // DataExtRetList.
                EstQueryRqCLCustomer = "<OwnerID>0</OwnerID>";
                // Exact-match entity filter: only estimates whose customer list ID equals QBID.
                // This variant is chosen when pref_VendorRollup is true.
                string EstQueryRqStatus = "<EntityFilter><ListID >" + SecurityElement.Escape(QBID) + "</ListID></EntityFilter>";
                // All elements are returned, together with OwnerID 0 and
                // the line-item flag. Changing either part changes which data the loops below can
                // find.
                string EstOwner = "</EstimateQueryRq>" +
                                    "</QBXMLMsgsRq></QBXML>";
                // Same filter using ListIDWithChildren, which also returns estimates for the
                // customer's child entries. This variant is chosen when pref_VendorRollup is
                // false.
                string EstQueryRqStatus1 = "<EntityFilter><ListIDWithChildren >" + SecurityElement.Escape(QBID) + "</ListIDWithChildren ></EntityFilter>";

                // The pieces are joined as date filter, entity filter, IncludeLineItems, OwnerID
                // and closing tags. qbXML checks element order inside EstimateQueryRq, so
                // reordering these fragments can get the request rejected.
                string EstimateQueryRq = "";
                // Without rollup the children filter is used. With rollup only the exact ID is
                // queried, and the parent relationship is handled later through the contact
                // lookups instead.
                if (!pref_VendorRollup)
                    EstimateQueryRq = EstQueryRq + EstQueryRqStatus1 + EstQueryRqCL + EstQueryRqCLCustomer + EstOwner;
                else
                    EstimateQueryRq = EstQueryRq + EstQueryRqStatus + EstQueryRqCL + EstQueryRqCLCustomer + EstOwner;
                // Sends the XML text through the caller's session, which must already be open. If
                // this call throws, the outermost catch ends the method and nothing is imported.
                responseMsgSet = sessionManager.DoRequestsFromXMLString(EstimateQueryRq);
                IResponseList responseList = responseMsgSet.ResponseList;
                {
                    try
                    {
                        // Each response is handled inside its own try, so an exception while
                        // reading one response does not stop the loop from reaching the next.
                        for (int i = 0; i <= responseList.Count - 1; i++)
                        {
                            try
                            {
                                IResponse response = responseList.GetAt(i);
                                // A response with no Detail is skipped. Its status code is neither
                                // checked nor reported, so an error from QuickBooks simply
                                // produces no entities.
                                if (response.Detail != null)
                                {
                                    ENResponseType test = response.Type.GetValue();
                                    // Only a response whose type code equals 1046 is cast to
                                    // IEstimateRetList. Every other response type is ignored,
                                    // which keeps the cast from being applied to other detail
                                    // kinds.
                                    if ((int)test == 1046)
                                    {
                                        IEstimateRetList iEstimateRetList = (IEstimateRetList)response.Detail;
                                        // The try inside this loop wraps all of an estimate's
                                        // processing. An exception at any point skips only that
                                        // estimate and moves on to the next index.
                                        for (int j = 0; j <= iEstimateRetList.Count - 1; j++)
                                        {
                                            try
                                            {
                                                IEstimateRet iEstimateRet = iEstimateRetList.GetAt(j);
                                                // 1/1/1900 is the "not read" marker for all three
                                                // dates. Day and month are both 1, so the string
                                                // parses to the same date under month-first and
                                                // day-first cultures. The field writes further down
                                                // compare against this marker to decide whether to
                                                // store each date.
                                                DateTime TModified = Convert.ToDateTime("1/1/1900");
                                                DateTime TxDate = Convert.ToDateTime("1/1/1900");
                                                DateTime DueDate = Convert.ToDateTime("1/1/1900");
                                                // Each date read has its own empty catch. An absent
                                                // TimeModified, TxnDate or DueDate therefore keeps
                                                // the marker instead of skipping the estimate.
                                                try
                                                {
                                                    TModified = iEstimateRet.TimeModified.GetValue();
                                                }
                                                catch { }
                                                try
                                                {
                                                    TxDate = iEstimateRet.TxnDate.GetValue();
                                                }
                                                catch { }
                                                try
                                                {
                                                    DueDate = iEstimateRet.DueDate.GetValue();
                                                }
                                                catch { }

                                                // cust receives the estimate's customer ListID in
                                                // either branch below. An estimate without a
                                                // readable CustomerRef is skipped, since there is
                                                // nothing to match contacts against.
                                                string cust = "";

                                                // Rollup branch: contacts are matched on the
                                                // customer ID, then on the parent QuickBooks ID
                                                // stored on the first match, and finally on the
                                                // current Act contact's ID. The branch sits inside a
                                                // catch-all. If a lookup throws, processing
                                                // continues with CList as it stood at that moment,
                                                // which may be the previous estimate's contacts or
                                                // the caller's list.
                                                if (pref_VendorRollup)
                                                {
                                                    string PQBID = "";
                                                    try
                                                    {
                                                        // A missing CustomerRef or ListID throws here. The
                                                        // catch uses continue to leave the try and move
                                                        // straight to the next estimate.
                                                        try
                                                        {
                                                            cust = iEstimateRet.CustomerRef.ListID.GetValue();
                                                        }
                                                        catch
                                                        {
                                                            continue;
                                                        }
                                                        // The parent-ID and QuickBooks-ID contact fields are
                                                        // resolved to criteria columns so the lookups below
                                                        // can filter on them.
                                                        CriteriaColumn pQBID = _act.ActFramework.Lookups.GetCriteriaColumn(QB_ParentQBID);
                                                        CriteriaColumn qbid = _act.ActFramework.Lookups.GetCriteriaColumn(fd_QBInternalID);
                                                        // Replaces any current lookup with the contacts
                                                        // whose QuickBooks ID equals cust. GetContacts(null)
                                                        // then gives the result as CList.
                                                        ContactLookup criterialookup = _act.ActFramework.Lookups.LookupContactsReplace(new Criteria[]{
                                                            new Criteria(LogicalOperator.None, 0, 0, qbid, OperatorEnum.EqualTo, cust) }, true, true);
                                                        CList = criterialookup.GetContacts(null);
                                                        if (CList.Count != 0)
                                                        {
                                                            // Reading the record type of the first matched
                                                            // contact serves only as a probe. If the read fails,
                                                            // or returns null so that ToString throws, the catch
                                                            // passes cust and the matches to UpdateQBIDType. Any
                                                            // error from that call is swallowed too.
                                                            try
                                                            {
                                                                string typ = QB_RecordType.GetValue(CList[0]).ToString();
                                                            }
                                                            catch
                                                            {
                                                                try
                                                                {
                                                                    UpdateQBIDType(cust, CList);
                                                                }
                                                                catch { }
                                                            }
                                                            try
                                                            {
                                                                // PQBID takes the first contact's parent QuickBooks
                                                                // ID. If that value is null, ToString throws and
                                                                // PQBID stays empty, which skips the widened lookup.
                                                                // Only CList[0] is consulted, even when several
                                                                // contacts matched.
                                                                PQBID = QB_ParentQBID.GetValue(CList[0]).ToString();
                                                            }
                                                            catch { }
                                                        }
                                                        // With a parent ID known, the lookup runs again for
                                                        // contacts matching either cust or PQBID. The Or on
                                                        // the first criterion joins it to the second, which
                                                        // ends the chain with None. Example: an estimate for
                                                        // ID A whose contact lists parent P yields the
                                                        // contacts with ID A and those with ID P.
                                                        if (PQBID != "")
                                                        {
                                                            criterialookup = _act.ActFramework.Lookups.LookupContactsReplace(new Criteria[]{
                                                                new Criteria(LogicalOperator.Or, 0, 0, qbid, OperatorEnum.EqualTo, cust),
                                                                new Criteria(LogicalOperator.None, 0, 0, qbid, OperatorEnum.EqualTo, PQBID) }, true, true);
                                                            CList = criterialookup.GetContacts(null);
                                                        }
                                                        // If CList is still empty, the fallback uses
                                                        // contacts that share the QuickBooks ID of the
                                                        // contact currently open in Act. If reading that ID
                                                        // or running the lookup throws, CList stays empty
                                                        // and the check after it skips the estimate.
                                                        if (CList.Count == 0)
                                                        {
                                                            try
                                                            {
                                                                criterialookup = _act.ActFramework.Lookups.LookupContactsReplace(new Criteria[]{
                                                                	new Criteria(LogicalOperator.None, 0, 0, qbid, OperatorEnum.EqualTo, fd_QBInternalID.GetValue(_act.ApplicationState.CurrentContact).ToString()) }, true, true);
                                                                CList = criterialookup.GetContacts(null);
                                                            }
                                                            catch { }
                                                            if (CList.Count == 0) continue;
                                                        }
                                                    }
                                                    catch { }
                                                }
                                                else
                                                {
                                                    // Non-rollup branch: a single exact match of cust
                                                    // against the QuickBooks ID field, with no parent or
                                                    // current-contact fallback. These lookups are not
                                                    // wrapped in a catch of their own, so a throwing
                                                    // lookup skips the estimate through the per-estimate
                                                    // catch.
                                                    try
                                                    {
                                                        cust = iEstimateRet.CustomerRef.ListID.GetValue();
                                                    }
                                                    catch
                                                    {
                                                        continue;
                                                    }
                                                    CriteriaColumn qbid = _act.ActFramework.Lookups.GetCriteriaColumn(fd_QBInternalID);
                                                    ContactLookup criterialookup = _act.ActFramework.Lookups.LookupContactsReplace(new Criteria[]{
                                                        new Criteria(LogicalOperator.None, 0, 0, qbid, OperatorEnum.EqualTo, cust) }, true, true);
                                                    CList = criterialookup.GetContacts(null);
                                                    // No contact with this exact ID means the estimate
                                                    // is not imported.
                                                    if (CList.Count == 0) continue;
                                                }

                                                // The QuickBooks estimate type is mapped onto the
                                                // configured labels: Recurring becomes
                                                // qb_FixedFeeInvoice, Progress becomes
                                                // qb_FinancialCharge and Standard becomes
                                                // qb_LabourInvoice. Any other name is stored
                                                // unchanged as its enum text. If reading Type
                                                // throws, the estimate is skipped.
                                                string type = iEstimateRet.Type.GetValue().ToString();
                                                if (type == "Recurring") type = qb_FixedFeeInvoice;
                                                else if (type == "Progress") type = qb_FinancialCharge;
                                                else if (type == "Standard") type = qb_LabourInvoice;

                                                // When RefNumber is missing, num stays empty and the
                                                // Number field is written blank.
                                                string num = "";
                                                try
                                                {
                                                    num = iEstimateRet.RefNumber.GetValue();
                                                }
                                                catch { }

                                                // amt is the subtotal plus sales tax; for example,
                                                // Subtotal 100 and SalesTaxTotal 8 give 108. If
                                                // either read throws, the catch retries with the
                                                // subtotal alone, giving 100. That retry has no
                                                // catch of its own, so an unreadable Subtotal drops
                                                // the whole estimate through the per-estimate catch.
                                                double amt = 0;
                                                try
                                                {
                                                    amt = iEstimateRet.Subtotal.GetValue() + iEstimateRet.SalesTaxTotal.GetValue();
                                                }
                                                catch
                                                {
                                                    amt = iEstimateRet.Subtotal.GetValue();
                                                }

                                                // cn is the customer's full name as QuickBooks
                                                // returns it, later stored in the CustomerName
                                                // field. It is empty when absent.
                                                string cn = "";
                                                try
                                                {
                                                    cn = iEstimateRet.CustomerRef.FullName.GetValue();
                                                }
                                                catch { }

                                                // bal is 0 on every path through this block. It
                                                // reaches CheckExistingEntrySolo as the string "0"
                                                // and is written to BalanceRemaining as 0.
                                                double bal = 0;
                                                try
                                                {
                                                    bal = 0;
                                                }
                                                catch
                                                {
                                                    bal = 0;
                                                }

                                                // Terms, sales rep, PO number and class each fall
                                                // back to an empty string when QuickBooks omits them
                                                // or the reference has no full name. The field
                                                // writes below therefore always receive a string.
                                                string term = "";
                                                try
                                                {
                                                    term = iEstimateRet.TermsRef.FullName.GetValue();
                                                }
                                                catch { term = ""; }

                                                // ship is not filled from the estimate, so the
                                                // ShipVia field is written with this empty string.
                                                string ship = "";

                                                // isact defaults to false when IsActive cannot be
                                                // read, and is later stored as the text "true" or
                                                // "false".
                                                bool isact = false;
                                                try
                                                {
                                                    isact = iEstimateRet.IsActive.GetValue();
                                                }
                                                catch { }

                                                string rep = "";
                                                try
                                                {
                                                    rep = iEstimateRet.SalesRepRef.FullName.GetValue();
                                                }
                                                catch { rep = ""; }

                                                string pon = "";
                                                try
                                                {
                                                    pon = iEstimateRet.PONumber.GetValue();
                                                }
                                                catch { pon = ""; }

                                                string cls = "";
                                                try
                                                {
                                                    cls = iEstimateRet.ClassRef.FullName.GetValue();
                                                }
                                                catch { cls = ""; }

                                                string memo = "";
                                                try
                                                {
                                                    memo = iEstimateRet.Memo.GetValue();
                                                }
                                                catch { memo = ""; }

                                                // Line items are flattened into parallel multi-line
                                                // strings. Each processed line adds one row, ended
                                                // by Environment.NewLine, to desc1 (descriptions),
                                                // num1 (item names), rate1 (quantities), rate3
                                                // (rates), amt1 (amounts) and um1 (units). A missing
                                                // value still adds an empty row, so row n of every
                                                // string describes the same line. Example: a line
                                                // "A" with qty 2 followed by a line with no
                                                // description and qty 1 gives desc1 = "A",NL,NL and
                                                // rate1 = "2",NL,"1",NL.
                                                string desc1 = "";
                                                string num1 = "";
                                                string amt1 = "";
                                                string rate1 = "";
                                                string rate3 = "";
                                                string um1 = "";

                                                // C1 to C5 collect, row by row, the values of the
                                                // line data extensions named Custom1Name to
                                                // Custom5Name. A line that lacks a given extension
                                                // contributes an empty row to that column.
                                                string C1 = "";
                                                string C2 = "";
                                                string C3 = "";
                                                string C4 = "";
                                                string C5 = "";
                                                // If the line list is null, the loop is skipped and
                                                // every column is saved as an empty string.
                                                IOREstimateLineRetList lineitem = iEstimateRet.OREstimateLineRetList;
                                                if (lineitem != null)
                                                {
                                                    for (int k = 0; k <= lineitem.Count - 1; k++)
                                                    {
                                                        // Each entry in the list holds either a plain line
                                                        // or a group, and irow is its plain-line view. If
                                                        // irow is null, every read in the ungrouped section
                                                        // throws into its catch, and each column still gains
                                                        // one empty row after whatever the group section
                                                        // added.
                                                        IEstimateLineRet irow = lineitem.GetAt(k).EstimateLineRet;
                                                        // Per-line scratch values. qty, amt2 and rate2 are
                                                        // doubles, so when appended they are formatted with
                                                        // the current culture's number format.
                                                        string desc2 = "";
                                                        double qty = 0;
                                                        string num2 = "";
                                                        double amt2 = 0;
                                                        double rate2 = 0;
                                                        string um2 = "";

                                                        // Grouped Items
                                                        try
                                                        {
                                                            // When EstimateLineGroupRet is null, this access
                                                            // throws and the catch at the end of the group
                                                            // section swallows it, so control falls through to
                                                            // the ungrouped reads. For a group, each child line
                                                            // becomes its own row in every column, ahead of the
                                                            // row the ungrouped section adds for the entry
                                                            // itself.
                                                            IEstimateLineRetList GIL = lineitem.GetAt(k).EstimateLineGroupRet.EstimateLineRetList;
                                                            for (int l = 0; l < GIL.Count; l++)
                                                            {
                                                                IEstimateLineRet grow = GIL.GetAt(l);
                                                                try
                                                                {
                                                                    // The found flags record whether each of the five
                                                                    // names appeared among this child line's data
                                                                    // extensions. A name never seen gets an empty row
                                                                    // after the scan, so a line without that custom
                                                                    // field still has a row in the column.
                                                                    bool foundC1 = false;
                                                                    bool foundC2 = false;
                                                                    bool foundC3 = false;
                                                                    bool foundC4 = false;
                                                                    bool foundC5 = false;

                                                                    try
                                                                    {
                                                                        // If DataExtRetList is null, the Count access throws
                                                                        // and the catch after the loop takes over. The flags
                                                                        // stay false, so all five custom columns get an
                                                                        // empty row.
                                                                        for (int m = 0; m < grow.DataExtRetList.Count; m++)
                                                                        {
                                                                            try
                                                                            {
                                                                                // Each of the five name checks has its own try, so a
                                                                                // failed read while checking one name does not stop
                                                                                // the checks for the other names on the same
                                                                                // extension. A matching extension appends its value
                                                                                // with a trailing newline.
                                                                                try
                                                                                {
                                                                                    if (grow.DataExtRetList.GetAt(m).DataExtName.GetValue() == Custom1Name)
                                                                                    {
                                                                                        C1 += grow.DataExtRetList.GetAt(m).DataExtValue.GetValue() + Environment.NewLine;
                                                                                        foundC1 = true;
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {
                                                                                    C1 += "" + Environment.NewLine;
                                                                                }
                                                                                try
                                                                                {
                                                                                    if (grow.DataExtRetList.GetAt(m).DataExtName.GetValue() == Custom2Name)
                                                                                    {
                                                                                        C2 += grow.DataExtRetList.GetAt(m).DataExtValue.GetValue() + Environment.NewLine;
                                                                                        foundC2 = true;
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {
                                                                                    C2 += "" + Environment.NewLine;
                                                                                }
                                                                                try
                                                                                {
                                                                                    if (grow.DataExtRetList.GetAt(m).DataExtName.GetValue() == Custom3Name)
                                                                                    {
                                                                                        C3 += grow.DataExtRetList.GetAt(m).DataExtValue.GetValue() + Environment.NewLine;
                                                                                        foundC3 = true;
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {
                                                                                    C3 += "" + Environment.NewLine;
                                                                                }
                                                                                try
                                                                                {
                                                                                    if (grow.DataExtRetList.GetAt(m).DataExtName.GetValue() == Custom4Name)
                                                                                    {
                                                                                        C4 += grow.DataExtRetList.GetAt(m).DataExtValue.GetValue() + Environment.NewLine;
                                                                                        foundC4 = true;
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {
                                                                                    C4 += "" + Environment.NewLine;
                                                                                }
                                                                                try
                                                                                {
                                                                                    if (grow.DataExtRetList.GetAt(m).DataExtName.GetValue() == Custom5Name)
                                                                                    {
                                                                                        C5 += grow.DataExtRetList.GetAt(m).DataExtValue.GetValue() + Environment.NewLine;
                                                                                        foundC5 = true;
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {
                                                                                    C5 += "" + Environment.NewLine;
                                                                                }
                                                                            }
                                                                            catch{}
                                                                        }
                                                                    }
                                                                    catch { }
                                                                    // These lines run even when the extension scan
                                                                    // threw, because the catch just before them is
                                                                    // empty. This is where a name missing from the child
                                                                    // line gets its empty row.
                                                                    if (!foundC1) C1 += "" + Environment.NewLine;
                                                                    if (!foundC2) C2 += "" + Environment.NewLine;
                                                                    if (!foundC3) C3 += "" + Environment.NewLine;
                                                                    if (!foundC4) C4 += "" + Environment.NewLine;
                                                                    if (!foundC5) C5 += "" + Environment.NewLine;
                                                                }
                                                                catch { }

                                                                // The six standard columns are read from the child
                                                                // line in the same order used for ungrouped lines.
                                                                // Each read appends exactly one row whether or not
                                                                // the value exists.
                                                                try
                                                                {
                                                                    desc2 = grow.Desc.GetValue();
                                                                    desc1 += desc2 + Environment.NewLine;
                                                                }
                                                                catch
                                                                {
                                                                    desc1 += Environment.NewLine;
                                                                }
                                                                try
                                                                {
                                                                    num2 = grow.ItemRef.FullName.GetValue();
                                                                    num1 += num2 + Environment.NewLine;
                                                                }
                                                                catch
                                                                {
                                                                    num1 += Environment.NewLine;
                                                                }
                                                                try
                                                                {
                                                                    // The quantity goes into rate1, which is later
                                                                    // written to the Qty field. The rate goes into
                                                                    // rate3, which is written to the Price field.
                                                                    qty = grow.Quantity.GetValue();
                                                                    rate1 += qty.ToString() + Environment.NewLine;
                                                                }
                                                                catch
                                                                {
                                                                    rate1 += Environment.NewLine;
                                                                }
                                                                try
                                                                {
                                                                    amt2 = grow.Amount.GetValue();
                                                                    amt1 += amt2.ToString() + Environment.NewLine;
                                                                }
                                                                catch
                                                                {
                                                                    amt1 += Environment.NewLine;
                                                                }
                                                                try
                                                                {
                                                                    // If ORRate.Rate is null, the read throws and the
                                                                    // price column gets an empty row for this child.
                                                                    rate2 = grow.ORRate.Rate.GetValue();
                                                                    rate3 += rate2.ToString() + Environment.NewLine;
                                                                }
                                                                catch
                                                                {
                                                                    rate3 += Environment.NewLine;
                                                                }
                                                                try
                                                                {
                                                                    // A child line with no unit of measure leaves an
                                                                    // empty row in um1.
                                                                    um2 = grow.UnitOfMeasure.GetValue();
                                                                    um1 += um2 + Environment.NewLine;
                                                                }
                                                                catch
                                                                {
                                                                    um1 += Environment.NewLine;
                                                                }
                                                            }
                                                        }
                                                        catch { }
                                                        // Ungrouped Items
                                                        try
                                                        {
                                                            // Same data-extension scan as for group children,
                                                            // applied to irow. It runs for every entry, group or
                                                            // not, so a group's child rows are always followed
                                                            // by one row for the entry itself.
                                                            bool foundC1 = false;
                                                            bool foundC2 = false;
                                                            bool foundC3 = false;
                                                            bool foundC4 = false;
                                                            bool foundC5 = false;
                                                            try
                                                            {
                                                                // A null irow or a null DataExtRetList throws here.
                                                                // The catch leaves all five flags false, so each
                                                                // custom column receives one empty row.
                                                                for (int m = 0; m < irow.DataExtRetList.Count; m++)
                                                                {
                                                                    try
                                                                    {
                                                                        try
                                                                        {
                                                                            if (irow.DataExtRetList.GetAt(m).DataExtName.GetValue() == Custom1Name)
                                                                            {
                                                                                C1 += irow.DataExtRetList.GetAt(m).DataExtValue.GetValue() + Environment.NewLine;
                                                                                foundC1 = true;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            C1 += "" + Environment.NewLine;
                                                                        }
                                                                        try
                                                                        {
                                                                            if (irow.DataExtRetList.GetAt(m).DataExtName.GetValue() == Custom2Name)
                                                                            {
                                                                                C2 += irow.DataExtRetList.GetAt(m).DataExtValue.GetValue() + Environment.NewLine;
                                                                                foundC2 = true;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            C2 += "" + Environment.NewLine;
                                                                        }
                                                                        try
                                                                        {
                                                                            if (irow.DataExtRetList.GetAt(m).DataExtName.GetValue() == Custom3Name)
                                                                            {
                                                                                C3 += irow.DataExtRetList.GetAt(m).DataExtValue.GetValue() + Environment.NewLine;
                                                                                foundC3 = true;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            C3 += "" + Environment.NewLine;
                                                                        }
                                                                        try
                                                                        {
                                                                            if (irow.DataExtRetList.GetAt(m).DataExtName.GetValue() == Custom4Name)
                                                                            {
                                                                                C4 += irow.DataExtRetList.GetAt(m).DataExtValue.GetValue() + Environment.NewLine;
                                                                                foundC4 = true;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            C4 += "" + Environment.NewLine;
                                                                        }
                                                                        try
                                                                        {
                                                                            if (irow.DataExtRetList.GetAt(m).DataExtName.GetValue() == Custom5Name)
                                                                            {
                                                                                C5 += irow.DataExtRetList.GetAt(m).DataExtValue.GetValue() + Environment.NewLine;
                                                                                foundC5 = true;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            C5 += "" + Environment.NewLine;
                                                                        }
                                                                    }
                                                                    catch{}
                                                                }
                                                            }
                                                            catch { }
                                                            // Empty rows for names not found on this line. When
                                                            // each name appears at most once, these keep C1 to
                                                            // C5 in step with the other columns.
                                                            if (!foundC1) C1 += "" + Environment.NewLine;
                                                            if (!foundC2) C2 += "" + Environment.NewLine;
                                                            if (!foundC3) C3 += "" + Environment.NewLine;
                                                            if (!foundC4) C4 += "" + Environment.NewLine;
                                                            if (!foundC5) C5 += "" + Environment.NewLine;
                                                        }
                                                        catch { }
                                                        // Standard columns for the line itself. As in the
                                                        // group section, every read appends exactly one row.
                                                        try
                                                        {
                                                            desc2 = irow.Desc.GetValue();
                                                            desc1 += desc2 + Environment.NewLine;
                                                        }
                                                        catch
                                                        {
                                                            desc1 += Environment.NewLine;
                                                        }
                                                        try
                                                        {
                                                            num2 = irow.ItemRef.FullName.GetValue();
                                                            num1 += num2 + Environment.NewLine;
                                                        }
                                                        catch
                                                        {
                                                            num1 += Environment.NewLine;
                                                        }
                                                        try
                                                        {
                                                            // An absent quantity or amount leaves an empty row
                                                            // rather than 0, so the saved text keeps "missing"
                                                            // distinct from zero.
                                                            qty = irow.Quantity.GetValue();
                                                            rate1 += qty.ToString() + Environment.NewLine;
                                                        }
                                                        catch
                                                        {
                                                            rate1 += Environment.NewLine;
                                                        }
                                                        try
                                                        {
                                                            amt2 = irow.Amount.GetValue();
                                                            amt1 += amt2.ToString() + Environment.NewLine;
                                                        }
                                                        catch
                                                        {
                                                            amt1 += Environment.NewLine;
                                                        }
                                                        try
                                                        {
                                                            rate2 = irow.ORRate.Rate.GetValue();
                                                            rate3 += rate2.ToString() + Environment.NewLine;
                                                        }
                                                        catch
                                                        {
                                                            rate3 += Environment.NewLine;
                                                        }
                                                        try
                                                        {
                                                            um2 = irow.UnitOfMeasure.GetValue();
                                                            um1 += um2 + Environment.NewLine;
                                                        }
                                                        catch
                                                        {
                                                            um1 += Environment.NewLine;
                                                        }
                                                    }
                                                }

                                                // Creation of custom entity and init. assignments
                                                ExistFlag = -1;
                                                // ExistFlag is a shared field that
                                                // CheckExistingEntrySolo uses to report what to do
                                                // with the returned entity. The reset to -1 just
                                                // above stops a value left from the previous
                                                // estimate from steering this one. -1 matches none
                                                // of the handled cases (3, 1, 2), so if the call
                                                // leaves the flag untouched, the estimate is neither
                                                // created nor updated.
                                                try
                                                {
                                                    // The existence check receives the status, the
                                                    // balance text "0", the modification time (or the
                                                    // 1900 marker), the TxnID and the matched contacts.
                                                    // If the TxnID cannot be read, the throw is caught
                                                    // at the end of this block and the estimate is
                                                    // skipped.
                                                    CustomSubEntity ce = CheckExistingEntrySolo(Status, Convert.ToString(bal), TModified, iEstimateRet.TxnID.GetValue(), CList, SOManager);

                                                    // Flag 3 rewrites no fields and only refreshes the
                                                    // contact links. It does so only when the number of
                                                    // linked contacts differs from CList; for example, 1
                                                    // linked versus 2 matched after a parent lookup
                                                    // triggers a relink and save. Equal counts leave the
                                                    // links alone even if the contacts themselves
                                                    // differ.
                                                    if (ExistFlag == 3)
                                                    {
                                                        try
                                                        {
                                                            ContactList cl = ce.GetContacts(null);
                                                            if (CList.Count != cl.Count)
                                                            {
                                                                ce.SetContacts(CList);
                                                                ce.Update();
                                                            }
                                                        }
                                                        catch { }
                                                        continue;
                                                    }
                                                    else if (ExistFlag == 1 || ExistFlag == 2)
                                                    {
                                                        CustomSubEntity invoice;

                                                        // Flag 1 creates a new entity through SOManager,
                                                        // while flag 2 overwrites the entity returned by the
                                                        // check. Both paths then receive the same links and
                                                        // the same set of field writes.
                                                        if (ExistFlag == 1)
                                                            invoice = SOManager.CreateCustomEntity();
                                                        else
                                                            invoice = ce;

                                                        // Links the entity to every contact found for this
                                                        // estimate before any field is written. In the
                                                        // rollup case this can include contacts matched
                                                        // through the parent ID.
                                                        invoice.SetContacts(CList);

                                                        // All field writes share one catch with the Update
                                                        // call at the end. If any write without its own try
                                                        // throws, Update is not called for this estimate, so
                                                        // none of its field values are saved.
                                                        try
                                                        {
                                                            // SalesTaxTotal is read again here. If it is
                                                            // missing, the field is left unset and the save
                                                            // still goes ahead.
                                                            try
                                                            {
                                                                invoice.Fields[qb_s_SalesTax, true] = Convert.ToDecimal(iEstimateRet.SalesTaxTotal.GetValue());
                                                            }
                                                            catch { }
                                                            // Balance, type, number, amount and the text fields
                                                            // are written unconditionally. On an overwritten
                                                            // entity, a value missing in QuickBooks therefore
                                                            // replaces the stored one with an empty string or 0.
                                                            invoice.Fields[qb_s_BalanceRemaining, true] = Convert.ToDecimal(bal);
                                                            // Dates are written only when they differ from the
                                                            // 1900 marker, so a date QuickBooks did not return
                                                            // keeps its earlier stored value on an overwritten
                                                            // entity.
                                                            if (DueDate != Convert.ToDateTime("1/1/1900")) invoice.Fields[qb_s_DueDate, true] = DueDate;
                                                            if (TModified != Convert.ToDateTime("1/1/1900")) invoice.Fields[qb_s_DateModified, true] = TModified;
                                                            if (TxDate != Convert.ToDateTime("1/1/1900")) invoice.Fields[qb_s_Date, true] = TxDate;
                                                            invoice.Fields[qb_s_Type, true] = type;
                                                            invoice.Fields[qb_s_Number, true] = num;
                                                            // amt is converted from double to decimal for the
                                                            // field; for example, 108.0 is stored as 108.
                                                            invoice.Fields[qb_s_Amount, true] = Convert.ToDecimal(amt);
                                                            invoice.Fields[qb_s_Terms, true] = term;
                                                            invoice.Fields[qb_s_ShipVia, true] = ship;
                                                            invoice.Fields[qb_s_Rep, true] = rep;
                                                            invoice.Fields[qb_s_PO, true] = pon;
                                                            invoice.Fields[qb_s_Class, true] = cls;
                                                            // InvoiceID receives the QuickBooks TxnID, the same
                                                            // value passed to CheckExistingEntrySolo.
                                                            invoice.Fields[qb_s_InvoiceID, true] = iEstimateRet.TxnID.GetValue();
                                                            // The six multi-line columns built from the line
                                                            // items go into the detail fields, with row n of
                                                            // each field describing the same line.
                                                            invoice.Fields[qb_d_ItemDesc, true] = desc1;
                                                            invoice.Fields[qb_d_ItemNum, true] = num1;
                                                            invoice.Fields[qb_d_Qty, true] = rate1;
                                                            invoice.Fields[qb_d_Price, true] = rate3;
                                                            invoice.Fields[qb_d_Amount, true] = amt1;
                                                            invoice.Fields[UnitOfMeasureField, true] = um1;
                                                            invoice.Fields[qb_s_CustomerName, true] = cn;
                                                            // The five custom columns share one try. If one
                                                            // write throws, the remaining custom writes are
                                                            // skipped, but the rest of the entity is still
                                                            // filled and saved.
                                                            try
                                                            {
                                                                invoice.Fields[qb_d_Custom1, true] = C1;
                                                                invoice.Fields[qb_d_Custom2, true] = C2;
                                                                invoice.Fields[qb_d_Custom3, true] = C3;
                                                                invoice.Fields[qb_d_Custom4, true] = C4;
                                                                invoice.Fields[qb_d_Custom5, true] = C5;
                                                            }
                                                            catch{}
                                                            try
                                                            {
                                                                // Stored as the text "true" or "false" rather than a
                                                                // boolean. A failing write is ignored.
                                                                if (isact) invoice.Fields[qb_d_isActive, true] = "true"; else invoice.Fields[qb_d_isActive, true] = "false";
                                                            }
                                                            catch { }
                                                            try
                                                            {
                                                                // Memo is read straight from the estimate here. If
                                                                // it is absent, the throw is caught and this field
                                                                // is not written.
                                                                invoice.Fields[qb_Memo, true] = iEstimateRet.Memo.GetValue();
                                                            }
                                                            catch { }
                                                            // The bill-to address is written only when City is
                                                            // non-empty; otherwise the field keeps its earlier
                                                            // value. Each part defaults to empty. Example: Addr1
                                                            // "L1", City "C", State "S", PostalCode "Z" and
                                                            // everything else empty give L1, four line breaks,
                                                            // "C, S Z", then a line break and the empty country.
                                                            try
                                                            {
                                                                string line1 = "";
                                                                try
                                                                {
                                                                    line1 = iEstimateRet.BillAddress.Addr1.GetValue();
                                                                }
                                                                catch { }
                                                                string line2 = "";
                                                                try
                                                                {
                                                                    line2 = iEstimateRet.BillAddress.Addr2.GetValue();
                                                                }
                                                                catch { }
                                                                string line3 = "";
                                                                try
                                                                {
                                                                    line3 = iEstimateRet.BillAddress.Addr3.GetValue();
                                                                }
                                                                catch { }
                                                                string line4 = "";
                                                                try
                                                                {
                                                                    line4 = iEstimateRet.BillAddress.Addr4.GetValue();
                                                                }
                                                                catch { }
                                                                string city = "";
                                                                try
                                                                {
                                                                    city = iEstimateRet.BillAddress.City.GetValue();
                                                                }
                                                                catch { }
                                                                string state = "";
                                                                try
                                                                {
                                                                    state = iEstimateRet.BillAddress.State.GetValue();
                                                                }
                                                                catch { }
                                                                string zip = "";
                                                                try
                                                                {
                                                                    zip = iEstimateRet.BillAddress.PostalCode.GetValue();
                                                                }
                                                                catch { }
                                                                string country = "";
                                                                try
                                                                {
                                                                    country = iEstimateRet.BillAddress.Country.GetValue();
                                                                }
                                                                catch { }
                                                                if (city != "") invoice.Fields[qb_d_Bill, true] = String.Format("{0}{1}{2}{1}{3}{1}{4}{1}{5}, {6} {7}{1}{8}", line1, Environment.NewLine, line2, line3, line4, city, state, zip, country);
                                                            }
                                                            catch { }
                                                            // Ship-to address, built with the same format from
                                                            // ShipAddress. It is likewise skipped when City is
                                                            // empty.
                                                            try
                                                            {
                                                                string line1 = "";
                                                                try
                                                                {
                                                                    line1 = iEstimateRet.ShipAddress.Addr1.GetValue();
                                                                }
                                                                catch { }
                                                                string line2 = "";
                                                                try
                                                                {
                                                                    line2 = iEstimateRet.ShipAddress.Addr2.GetValue();
                                                                }
                                                                catch { }
                                                                string line3 = "";
                                                                try
                                                                {
                                                                    line3 = iEstimateRet.ShipAddress.Addr3.GetValue();
                                                                }
                                                                catch { }
                                                                string line4 = "";
                                                                try
                                                                {
                                                                    line4 = iEstimateRet.ShipAddress.Addr4.GetValue();
                                                                }
                                                                catch { }
                                                                string city = "";
                                                                try
                                                                {
                                                                    city = iEstimateRet.ShipAddress.City.GetValue();
                                                                }
                                                                catch { }
                                                                string state = "";
                                                                try
                                                                {
                                                                    state = iEstimateRet.ShipAddress.State.GetValue();
                                                                }
                                                                catch { }
                                                                string zip = "";
                                                                try
                                                                {
                                                                    zip = iEstimateRet.ShipAddress.PostalCode.GetValue();
                                                                }
                                                                catch { }
                                                                string country = "";
                                                                try
                                                                {
                                                                    country = iEstimateRet.ShipAddress.Country.GetValue();
                                                                }
                                                                catch { }
                                                                if (city != "") invoice.Fields[qb_d_Ship, true] = String.Format("{0}{1}{2}{1}{3}{1}{4}{1}{5}, {6} {7}{1}{8}", line1, Environment.NewLine, line2, line3, line4, city, state, zip, country);
                                                            }
                                                            catch { }
                                                            // Saves the entity once all fields are set. It is
                                                            // reached only if none of the writes above that lack
                                                            // their own try has thrown.
                                                            invoice.Update();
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
                            catch { }
                        }
                    }
                    catch { }
                }
            }
            catch { }
        }
    }
}
