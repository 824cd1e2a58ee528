/*
 * Pages purchase orders out of a QuickBooks session with a qbXML iterator query and copies each
 * order into an Act custom sub-entity record linked to the vendor's contacts. For every order it
 * finds the contacts that carry the vendor's QuickBooks ID, optionally widened to the parent's ID.
 * It then flattens the order's lines into parallel newline-separated text columns. Finally it asks
 * CheckExistingEntrySolo whether to create a record, overwrite one, or only refresh its contact
 * links. Exceptions are swallowed at each level, so a failing field, order or page is skipped
 * silently, and the method itself never reports an error to its caller.
 */
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Lookups;
using Act.Shared;
using Act.Shared.Collections;
using Keystroke.InteropQBFC8;
using System;
using System.Data;
using System.Windows.Forms;

namespace QBImportTable
{
    public partial class Import : System.Windows.Forms.Form
    {
        /// <summary>
        /// NoInlining keeps the JIT from inlining SoloPO into its callers, so it always runs as its
        /// own method frame. Date1 and Date2 are spliced verbatim between the MaxReturned element
        /// and the closing query tag, so they are expected to be qbXML filter elements or empty
        /// strings. The same two strings are sent again with every continuation request, so each
        /// page is drawn from one result set. Records are created or changed through SOManager, and
        /// contacts are looked up through actApplication.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SoloPO(CustomSubEntityManager<CustomSubEntity> SOManager, String Date1, String Date2, QBSessionManager sessionManager)
        {
            // The outermost try has an empty catch, so any failure not handled deeper ends the
            // import silently, including a failed first request.
            try
            {
                lbl_status.Text = "Importing POs into " + QBCore.CustomerSubEntityName + " entity...";
                // The status label is set directly, and DoEvents lets the form process pending
                // window messages so the new text repaints before the long query starts.
                Application.DoEvents();

                IMsgSetRequest requestMsgSet = QBCore.NewQBMsgSetRequest(sessionManager, 6);
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                IMsgSetResponse responseMsgSet;

                // The request text is built by hand. onError=continueOnError asks QuickBooks to
                // keep processing after a failed request, and iterator=Start opens an iterator
                // that returns at most five orders per call through MaxReturned.
                String msg = "<?xml version=\"1.0\"?>" + QBCore.QBXMLVersion + "" +
                            "<QBXML><QBXMLMsgsRq onError=\"continueOnError\">" +
                            "<PurchaseOrderQueryRq iterator=\"Start\"><MaxReturned>5</MaxReturned>";

                // msg2 closes the elements msg left open, and the filters go between the two.
                String msg2 = "</PurchaseOrderQueryRq></QBXMLMsgsRq></QBXML>";

                // With both Date1 and Date2 empty, the query carries no filter beyond MaxReturned.
                String idata = msg + Date1 + Date2 + msg2;

                // DoRequestsFromXMLString sends the raw qbXML through the open session and returns
                // the parsed response set. An exception here falls to the outer catch and ends the
                // import.
                responseMsgSet = sessionManager.DoRequestsFromXMLString(idata);

                IResponseList responseList = responseMsgSet.ResponseList;

                // firstTime marks the pass that uses the Start response already in hand; every
                // later pass must fetch a Continue page first.
                Boolean firstTime = true;

                // Each response in the set is handled on its own, and a failure inside one is
                // swallowed by the catch at the end of this loop body.
                for (int i = 0; i <= responseList.Count - 1; i++)
                {
                    try
                    {
                        IResponse response = (IResponse)responseList.GetAt(i);

                        // The iterator ID is read once from the Start response and reused for
                        // every Continue request of this iterator.
                        String iterID = response.iteratorID;
                        // The loop runs once for the Start page, then again while QuickBooks
                        // reports orders left. Example: 12 matching orders give pages of 5, 5 and
                        // 2 with remaining counts 7, 2 and 0. Three passes run, and the loop stops
                        // after the third.
                        while (firstTime || response.iteratorRemainingCount > 0)
                        {
                            // Later passes replace response with the next page before any order is
                            // read.
                            if (!firstTime)
                            {
                                try
                                {
                                    // The Continue request repeats the same filters together with
                                    // the saved iteratorID, so QuickBooks returns the next page of
                                    // the same result set.
                                    msg = "<?xml version=\"1.0\"?>" + QBCore.QBXMLVersion + "" +
                                                "<QBXML><QBXMLMsgsRq onError=\"continueOnError\">" +
                                                "<PurchaseOrderQueryRq iterator=\"Continue\" iteratorID=\"" + iterID + "\"><MaxReturned>5</MaxReturned>";

                                    msg2 = "</PurchaseOrderQueryRq></QBXMLMsgsRq></QBXML>";

                                    idata = msg + Date1 + Date2 + msg2;
                                    responseMsgSet = sessionManager.DoRequestsFromXMLString(idata);
                                    responseList = responseMsgSet.ResponseList;
                                    // Only the first response of the continuation set is used,
                                    // since the request carries a single query.
                                    response = responseList.GetAt(0);
                                }
                                catch
                                {
                                    // A failed continuation request leaves the while loop, so the
                                    // remaining pages of this iterator are not fetched. Records
                                    // already saved from earlier pages stay saved.
                                    break;
                                }
                            }
                            if (firstTime)
                                firstTime = false;

                            // The label shows how many orders QuickBooks still holds beyond this
                            // page, and DoEvents repaints it between pages.
                            lbl_status.Text = "Importing POs into " + QBCore.CustomerSubEntityName + " entity..." + response.iteratorRemainingCount;
                            Application.DoEvents();

                            try
                            {
                                // A page whose Detail is null carries no order list and is skipped
                                // without touching any record.
                                if (response.Detail != null)
                                {
                                    ENResponseType responseType = response.Type.GetValue();

                                    // Only a purchase-order query response is cast to the order
                                    // list; a response of any other type is ignored.
                                    if (responseType == ENResponseType.rtPurchaseOrderQueryRs)
                                    {
                                        IPurchaseOrderRetList purchaseOrderList = (IPurchaseOrderRetList)response.Detail;



                                        // Each order is handled in its own try. A continue inside
                                        // skips only that order, so one bad order never stops the
                                        // rest of the page.
                                        for (int j = 0; j <= purchaseOrderList.Count - 1; j++)
                                        {
                                            try
                                            {
                                                IPurchaseOrderRet ipr = purchaseOrderList.GetAt(j);

                                                // 01/01/2001 is a sentinel meaning no value. The
                                                // field writes further down skip any date still
                                                // equal to it. Both sides of those comparisons parse
                                                // the same string under the current culture, so they
                                                // stay equal to each other.
                                                DateTime timeModDT = Convert.ToDateTime("01/01/2001");
                                                DateTime txnDT = Convert.ToDateTime("01/01/2001");
                                                DateTime dueDT = Convert.ToDateTime("01/01/2001");

                                                // Each optional date is read in its own try, so a
                                                // missing element leaves only that date at the
                                                // sentinel.
                                                try { timeModDT = ipr.TimeModified.GetValue(); } catch { }
                                                try { txnDT = ipr.TxnDate.GetValue(); } catch { }
                                                try { dueDT = ipr.DueDate.GetValue(); } catch { }

                                                // ListID holds the vendor's QuickBooks list ID, and
                                                // ca5 holds the Act contacts the record will be
                                                // linked to. Both are filled by one of the two
                                                // lookup branches below.
                                                String ListID = "";
                                                ContactList ca5 = null;

                                                // With vendor rollup on, the order can also be
                                                // linked to contacts carrying the vendor's parent
                                                // ID, and it gets a second chance through the
                                                // customer lookups. Without rollup, only a direct ID
                                                // match counts.
                                                if (QBCore.pref_VendorRollup == true) // Look for contact under these restrictions
                                                {
                                                    String ParentQBID = "";

                                                    // Exceptions from the lookup calls land in the empty
                                                    // catch at the end of this block. The order is then
                                                    // still processed with whatever ca5 holds at that
                                                    // point.
                                                    try
                                                    {
                                                        // An order with no vendor reference cannot be
                                                        // matched to a contact, so continue moves on to the
                                                        // next order.
                                                        try { ListID = ipr.VendorRef.ListID.GetValue(); } catch { continue; }

                                                        CriteriaColumn cc0 = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.QB_ParentQBID);
                                                        // cc1 is the contact field that stores a QuickBooks
                                                        // internal ID, and every lookup below compares it
                                                        // against a list ID.
                                                        CriteriaColumn cc1 = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);

                                                        // A single criterion with LogicalOperator.None
                                                        // matches the contacts whose stored ID equals the
                                                        // vendor's ListID.
                                                        Criteria[] crits = { new Criteria(LogicalOperator.None, 0, 0, cc1, OperatorEnum.EqualTo, ListID) };
                                                        ContactLookup contLookup = actApplication.ActFramework.Lookups.LookupContactsReplace(crits, true, true);

                                                        ca5 = contLookup.GetContacts(null);


                                                        // The record-type probe and the parent read run only
                                                        // when a contact matched, and they look at the first
                                                        // contact only.
                                                        if (ca5.Count != 0)
                                                        {
                                                            try
                                                            {
                                                                // Reading QB_RecordType acts as a probe. If it
                                                                // throws for the first contact, UpdateQBIDType is
                                                                // called with this ListID and the found contacts,
                                                                // and any failure there is ignored.
                                                                String tester = QBCore.QB_RecordType.GetValue(ca5[0]).ToString();
                                                            }
                                                            catch
                                                            {
                                                                try
                                                                {
                                                                    UpdateQBIDType(ListID, ca5);
                                                                }
                                                                catch { }
                                                            }

                                                            try
                                                            {
                                                                // ParentQBID stays empty when the read throws, which
                                                                // keeps the single-ID result.
                                                                ParentQBID = QBCore.QB_ParentQBID.GetValue(ca5[0]).ToString();
                                                            }
                                                            catch { }
                                                        }


                                                        // With a parent present, the lookup is rerun with
                                                        // two ID criteria, the first joined to the second by
                                                        // Or. ca5 is replaced by contacts matching either
                                                        // ID. Example: vendor ID V and parent ID P yield the
                                                        // contacts whose stored ID is V together with those
                                                        // whose stored ID is P.
                                                        if (ParentQBID != "")
                                                        {
                                                            crits = new Criteria[] { new Criteria(LogicalOperator.Or, 0, 0, cc1, OperatorEnum.EqualTo, ListID), new Criteria(LogicalOperator.None, 0, 0, cc1, OperatorEnum.EqualTo, ParentQBID) };
                                                            contLookup = actApplication.ActFramework.Lookups.LookupContactsReplace(crits, true, true);

                                                            ca5 = contLookup.GetContacts(null);
                                                        }

                                                        // When no contact carries the ID,
                                                        // QBCustomerLookupByID maps ListID to another ID,
                                                        // and ActCustomerLookupByID searches the contacts
                                                        // with it. If that also finds nothing, or either
                                                        // call throws, the order is skipped.
                                                        if (ca5.Count == 0)
                                                        {
                                                            try
                                                            {
                                                                String newListID = "";
                                                                newListID = QBCustomerLookupByID(ListID);
                                                                ca5 = ActCustomerLookupByID(newListID);

                                                                if (ca5.Count == 0)
                                                                    continue;
                                                            }
                                                            catch { continue; }
                                                        }
                                                    }
                                                    catch { }


                                                }

                                                else
                                                {
                                                    // Without rollup, only contacts whose stored ID
                                                    // equals the vendor's ListID are linked. An order
                                                    // with no vendor reference or no match is skipped.
                                                    try { ListID = ipr.VendorRef.ListID.GetValue(); } catch { continue; }

                                                    CriteriaColumn cc1 = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);

                                                    Criteria[] crits = { new Criteria(LogicalOperator.None, 0, 0, cc1, OperatorEnum.EqualTo, ListID) };
                                                    ContactLookup contLookup = actApplication.ActFramework.Lookups.LookupContactsReplace(crits, true, true);

                                                    ca5 = contLookup.GetContacts(null);

                                                    if (ca5.Count == 0)
                                                        continue;
                                                }

                                                // The order's type value becomes a label: Cash
                                                // becomes Purchase Order and Credit becomes Credit
                                                // Card. Any other name passes through unchanged, and
                                                // a failed read leaves an empty string.
                                                String rt = "";
                                                try { rt = ipr.Type.GetValue().ToString(); } catch { }

                                                if (rt == "Cash")
                                                    rt = "Purchase Order";
                                                else if (rt == "Credit")
                                                    rt = "Credit Card";

                                                // ponum is written to the number field and stays
                                                // empty when the order has no reference number.
                                                String ponum = "";
                                                try { ponum = ipr.RefNumber.GetValue(); } catch { }

                                                // tamt falls back to 0 when the total is missing.
                                                Double tamt = 0;
                                                try { tamt = ipr.TotalAmount.GetValue(); } catch { }

                                                String ship = "";

                                                String cust = "";
                                                // cust takes the vendor's full name, which is later
                                                // written to the customer-name field; it stays empty
                                                // when the reference is missing.
                                                try { cust = ipr.VendorRef.FullName.GetValue(); } catch { }

                                                Double bal = 0;
                                                try { bal = 0; } catch { bal = 0; }

                                                // These text fields default to a single space rather
                                                // than an empty string, and each catch resets its
                                                // field to that space when the reference is missing.
                                                String terms = " ";
                                                try { terms = ipr.TermsRef.FullName.GetValue(); } catch { terms = " "; }

                                                String shipvia = " ";
                                                try { shipvia = ipr.ShipMethodRef.FullName.GetValue(); } catch { shipvia = " "; }

                                                String rep = " ";
                                                try { rep = " "; } catch { rep = " "; }

                                                // po reads the same RefNumber as ponum but falls
                                                // back to a single space instead of an empty string.
                                                String po = " ";
                                                try { po = ipr.RefNumber.GetValue(); } catch { po = " "; }

                                                String classID = " ";
                                                try { classID = ipr.ClassRef.FullName.GetValue(); } catch { classID = " "; }

                                                String itemDesc = " ";
                                                try { itemDesc = ipr.Memo.GetValue(); } catch { itemDesc = " "; }



                                                // Each of these strings is one column of the order's
                                                // lines. Every line appends one newline-terminated
                                                // row, empty when the value is missing, so row n of
                                                // every column belongs to the same line. Example:
                                                // two lines, the first with Desc Bolt and Quantity
                                                // 4, the second with no Desc and Quantity 2. They
                                                // give DescTotal as Bolt, newline, newline, and
                                                // QtyTotal as 4, newline, 2, newline.
                                                String DescTotal = "";
                                                String ItemTotal = "";
                                                String QtyTotal = "";
                                                String AmountTotal = "";
                                                String RateTotal = "";
                                                String UomTotal = "";

                                                // C1Total to C5Total hold the values of the data
                                                // extensions named QBCore.Custom1Name to
                                                // Custom5Name, one row per line, in the same order
                                                // as the other columns.
                                                String C1Total = "";
                                                String C2Total = "";
                                                String C3Total = "";
                                                String C4Total = "";
                                                String C5Total = "";

                                                // Each entry in this list holds either a single line
                                                // or a group of lines. A null list leaves every
                                                // column empty.
                                                IORPurchaseOrderLineRetList orPurchaseOrderLine = ipr.ORPurchaseOrderLineRetList;

                                                if (orPurchaseOrderLine != null)
                                                {
                                                    // For each entry the group block runs first, then
                                                    // the single-line block, so a group's child rows
                                                    // come before the row written for the entry itself.
                                                    for (int k = 0; k <= orPurchaseOrderLine.Count - 1; k++)
                                                    {
                                                        // orP is the entry's single-line view. If it is
                                                        // null, every read in the single-line block throws
                                                        // and is caught, so that block still appends one
                                                        // empty row to each column.
                                                        IPurchaseOrderLineRet orP = orPurchaseOrderLine.GetAt(k).PurchaseOrderLineRet;

                                                        // These locals are scratch values overwritten on
                                                        // every read; only the columns keep what was read.
                                                        String descParser = "";
                                                        Double numParser = 0;
                                                        String itemParser = "";
                                                        Double qtyParser = 0;
                                                        Double priceParser = 0;
                                                        String uomParser2 = "";

                                                        try
                                                        {
                                                            // When reaching the group's child list fails, the
                                                            // empty catch below skips the group block without
                                                            // adding rows. Otherwise each child line adds one
                                                            // row to every column.
                                                            IPurchaseOrderLineRetList orb = orPurchaseOrderLine.GetAt(k).PurchaseOrderLineGroupRet.PurchaseOrderLineRetList;

                                                            for (int m = 0; m < orb.Count; m++)
                                                            {
                                                                IPurchaseOrderLineRet orP2 = orb.GetAt(m);

                                                                // c1 to c5 record whether this line supplied each
                                                                // custom field. A field not found still gets an
                                                                // empty row below, so the custom columns stay
                                                                // aligned with the others.
                                                                var c1 = false;
                                                                var c2 = false;
                                                                var c3 = false;
                                                                var c4 = false;
                                                                var c5 = false;

                                                                try
                                                                {
                                                                    // Every data extension on the line is compared by
                                                                    // name against the five configured names, and a name
                                                                    // matching none of them is ignored. If a line
                                                                    // carries the same name twice, both values are
                                                                    // appended and that column gains an extra row for
                                                                    // the line.
                                                                    for (int n = 0; n < orP2.DataExtRetList.Count; n++)
                                                                    {
                                                                        // If the extension list itself fails, the catch
                                                                        // below ends the scan and the flags not yet set stay
                                                                        // false.
                                                                        if (orP2.DataExtRetList.GetAt(n).DataExtName.GetValue() == QBCore.Custom1Name)
                                                                        {
                                                                            c1 = true;
                                                                            // The flag is set before the value is read, so an
                                                                            // unreadable value still appends an empty row here
                                                                            // and no second one is added after the scan.
                                                                            try
                                                                            {
                                                                                uomParser2 = orP2.DataExtRetList.GetAt(n).DataExtValue.GetValue();
                                                                                C1Total = C1Total + uomParser2 + System.Environment.NewLine;
                                                                            }
                                                                            catch
                                                                            {
                                                                                C1Total = C1Total + System.Environment.NewLine;
                                                                            }
                                                                        }

                                                                        if (orP2.DataExtRetList.GetAt(n).DataExtName.GetValue() == QBCore.Custom2Name)
                                                                        {
                                                                            c2 = true;
                                                                            try
                                                                            {
                                                                                uomParser2 = orP2.DataExtRetList.GetAt(n).DataExtValue.GetValue();
                                                                                C2Total = C2Total + uomParser2 + System.Environment.NewLine;
                                                                            }
                                                                            catch { C2Total = C2Total + System.Environment.NewLine; }
                                                                        }

                                                                        if (orP2.DataExtRetList.GetAt(n).DataExtName.GetValue() == QBCore.Custom3Name)
                                                                        {
                                                                            c3 = true;
                                                                            try
                                                                            {
                                                                                uomParser2 = orP2.DataExtRetList.GetAt(n).DataExtValue.GetValue();
                                                                                C3Total = C3Total + uomParser2 + System.Environment.NewLine;
                                                                            }
                                                                            catch { C3Total = C3Total + System.Environment.NewLine; }
                                                                        }

                                                                        if (orP2.DataExtRetList.GetAt(n).DataExtName.GetValue() == QBCore.Custom4Name)
                                                                        {
                                                                            c4 = true;
                                                                            try
                                                                            {
                                                                                uomParser2 = orP2.DataExtRetList.GetAt(n).DataExtValue.GetValue();
                                                                                C4Total = C4Total + uomParser2 + System.Environment.NewLine;
                                                                            }
                                                                            catch { C4Total = C4Total + System.Environment.NewLine; }
                                                                        }

                                                                        if (orP2.DataExtRetList.GetAt(n).DataExtName.GetValue() == QBCore.Custom5Name)
                                                                        {
                                                                            c5 = true;
                                                                            try
                                                                            {
                                                                                uomParser2 = orP2.DataExtRetList.GetAt(n).DataExtValue.GetValue();
                                                                                C5Total = C5Total + uomParser2 + System.Environment.NewLine;
                                                                            }
                                                                            catch { C5Total = C5Total + System.Environment.NewLine; }
                                                                        }
                                                                    }
                                                                }
                                                                catch { }

                                                                // Missing custom fields get their empty row here,
                                                                // after the scan. Each custom column therefore gets
                                                                // exactly one row per line when every name appears
                                                                // at most once.
                                                                if (c1 == false)
                                                                    C1Total = C1Total + System.Environment.NewLine;

                                                                if (c2 == false)
                                                                    C2Total = C2Total + System.Environment.NewLine;

                                                                if (c3 == false)
                                                                    C3Total = C3Total + System.Environment.NewLine;

                                                                if (c4 == false)
                                                                    C4Total = C4Total + System.Environment.NewLine;

                                                                if (c5 == false)
                                                                    C5Total = C5Total + System.Environment.NewLine;


                                                                // The standard columns follow the same pattern: the
                                                                // value plus a newline on success, a bare newline on
                                                                // failure.
                                                                try
                                                                {
                                                                    descParser = orP2.Desc.GetValue();
                                                                    DescTotal = DescTotal + descParser + System.Environment.NewLine;
                                                                }
                                                                catch
                                                                {
                                                                    DescTotal = DescTotal + System.Environment.NewLine;
                                                                }

                                                                try
                                                                {
                                                                    itemParser = orP2.ItemRef.FullName.GetValue();
                                                                    ItemTotal = ItemTotal + itemParser + System.Environment.NewLine;
                                                                }
                                                                catch
                                                                {
                                                                    ItemTotal = ItemTotal + System.Environment.NewLine;
                                                                }

                                                                try
                                                                {
                                                                    numParser = orP2.Quantity.GetValue();
                                                                    // Quantity is formatted with ToString() under the
                                                                    // current culture, so the decimal separator in the
                                                                    // stored text follows the machine's settings.
                                                                    QtyTotal = QtyTotal + numParser.ToString() + System.Environment.NewLine;
                                                                }
                                                                catch
                                                                {
                                                                    QtyTotal = QtyTotal + System.Environment.NewLine;
                                                                }

                                                                try
                                                                {
                                                                    qtyParser = orP2.Amount.GetValue();
                                                                    // Amount and Rate below are formatted the same way,
                                                                    // under the current culture.
                                                                    AmountTotal = AmountTotal + qtyParser.ToString() + System.Environment.NewLine;
                                                                }
                                                                catch
                                                                {
                                                                    AmountTotal = AmountTotal + System.Environment.NewLine;
                                                                }

                                                                try
                                                                {
                                                                    priceParser = orP2.Rate.GetValue();
                                                                    RateTotal = RateTotal + priceParser.ToString() + System.Environment.NewLine;
                                                                }
                                                                catch
                                                                {
                                                                    RateTotal = RateTotal + System.Environment.NewLine;
                                                                }

                                                                try
                                                                {
                                                                    uomParser2 = orP2.UnitOfMeasure.GetValue();
                                                                    // Unit of measure closes the child row, so a child
                                                                    // line always leaves every column exactly one row
                                                                    // longer.
                                                                    UomTotal = UomTotal + uomParser2 + System.Environment.NewLine;
                                                                }
                                                                catch
                                                                {
                                                                    UomTotal = UomTotal + System.Environment.NewLine;
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {

                                                        }



                                                        try
                                                        {
                                                            // The single-line block repeats the custom-field
                                                            // scan on orP itself. It runs for every entry, after
                                                            // any group rows.
                                                            var c1 = false;
                                                            var c2 = false;
                                                            var c3 = false;
                                                            var c4 = false;
                                                            var c5 = false;

                                                            try
                                                            {
                                                                // The scan matches the group version above,
                                                                // including the extra row when a name appears twice
                                                                // on the line.
                                                                for (int l = 0; l < orP.DataExtRetList.Count; l++)
                                                                {
                                                                    if (orP.DataExtRetList.GetAt(l).DataExtName.GetValue() == QBCore.Custom1Name)
                                                                    {
                                                                        c1 = true;
                                                                        try
                                                                        {
                                                                            uomParser2 = orP.DataExtRetList.GetAt(l).DataExtValue.GetValue();
                                                                            C1Total = C1Total + uomParser2 + System.Environment.NewLine;
                                                                        }
                                                                        catch
                                                                        {
                                                                            C1Total = C1Total + System.Environment.NewLine;
                                                                        }
                                                                    }

                                                                    if (orP.DataExtRetList.GetAt(l).DataExtName.GetValue() == QBCore.Custom2Name)
                                                                    {
                                                                        c2 = true;
                                                                        try
                                                                        {
                                                                            uomParser2 = orP.DataExtRetList.GetAt(l).DataExtValue.GetValue();
                                                                            C2Total = C2Total + uomParser2 + System.Environment.NewLine;
                                                                        }
                                                                        catch { C2Total = C2Total + System.Environment.NewLine; }
                                                                    }

                                                                    if (orP.DataExtRetList.GetAt(l).DataExtName.GetValue() == QBCore.Custom3Name)
                                                                    {
                                                                        c3 = true;
                                                                        try
                                                                        {
                                                                            uomParser2 = orP.DataExtRetList.GetAt(l).DataExtValue.GetValue();
                                                                            C3Total = C3Total + uomParser2 + System.Environment.NewLine;
                                                                        }
                                                                        catch { C3Total = C3Total + System.Environment.NewLine; }
                                                                    }

                                                                    if (orP.DataExtRetList.GetAt(l).DataExtName.GetValue() == QBCore.Custom4Name)
                                                                    {
                                                                        c4 = true;
                                                                        try
                                                                        {
                                                                            uomParser2 = orP.DataExtRetList.GetAt(l).DataExtValue.GetValue();
                                                                            C4Total = C4Total + uomParser2 + System.Environment.NewLine;
                                                                        }
                                                                        catch { C4Total = C4Total + System.Environment.NewLine; }
                                                                    }

                                                                    if (orP.DataExtRetList.GetAt(l).DataExtName.GetValue() == QBCore.Custom5Name)
                                                                    {
                                                                        c5 = true;
                                                                        try
                                                                        {
                                                                            uomParser2 = orP.DataExtRetList.GetAt(l).DataExtValue.GetValue();
                                                                            C5Total = C5Total + uomParser2 + System.Environment.NewLine;
                                                                        }
                                                                        catch { C5Total = C5Total + System.Environment.NewLine; }
                                                                    }
                                                                }
                                                            }
                                                            catch { }

                                                            // These empty rows keep the custom columns aligned
                                                            // with the standard ones for this entry.
                                                            if (c1 == false)
                                                                C1Total = C1Total + System.Environment.NewLine;

                                                            if (c2 == false)
                                                                C2Total = C2Total + System.Environment.NewLine;

                                                            if (c3 == false)
                                                                C3Total = C3Total + System.Environment.NewLine;

                                                            if (c4 == false)
                                                                C4Total = C4Total + System.Environment.NewLine;

                                                            if (c5 == false)
                                                                C5Total = C5Total + System.Environment.NewLine;

                                                        }
                                                        catch { }

                                                        // Each standard column gets one row for the entry,
                                                        // empty when the value is missing or orP is null.
                                                        try
                                                        {
                                                            descParser = orP.Desc.GetValue();
                                                            DescTotal = DescTotal + descParser + System.Environment.NewLine;
                                                        }

                                                        catch
                                                        {
                                                            DescTotal = DescTotal + System.Environment.NewLine;
                                                        }

                                                        try
                                                        {
                                                            itemParser = orP.ItemRef.FullName.GetValue();
                                                            ItemTotal = ItemTotal + itemParser + System.Environment.NewLine;
                                                        }
                                                        catch
                                                        {
                                                            ItemTotal = ItemTotal + System.Environment.NewLine;
                                                        }

                                                        try
                                                        {
                                                            numParser = orP.Quantity.GetValue();
                                                            QtyTotal = QtyTotal + numParser.ToString() + System.Environment.NewLine;
                                                        }
                                                        catch
                                                        {
                                                            QtyTotal = QtyTotal + System.Environment.NewLine;
                                                        }

                                                        try
                                                        {
                                                            qtyParser = orP.Amount.GetValue();
                                                            AmountTotal = AmountTotal + qtyParser.ToString() + System.Environment.NewLine;
                                                        }
                                                        catch
                                                        {
                                                            AmountTotal = AmountTotal + System.Environment.NewLine;
                                                        }

                                                        try
                                                        {
                                                            priceParser = orP.Rate.GetValue();
                                                            RateTotal = RateTotal + priceParser.ToString() + System.Environment.NewLine;
                                                        }
                                                        catch
                                                        {
                                                            RateTotal = RateTotal + System.Environment.NewLine;
                                                        }

                                                        try
                                                        {
                                                            uomParser2 = orP.UnitOfMeasure.GetValue();
                                                            UomTotal = UomTotal + uomParser2 + System.Environment.NewLine;
                                                        }
                                                        catch
                                                        {
                                                            UomTotal = UomTotal + System.Environment.NewLine;
                                                        }
                                                    }
                                                }

                                                // ExistFlag is reset before the check, so a value
                                                // left from the previous order cannot pick a branch.
                                                // The code below acts on 3, on 1 or 2, and does
                                                // nothing for any other value.
                                                ExistFlag = -1;



                                                try
                                                {
                                                    // CheckExistingEntrySolo gets the balance as text,
                                                    // the modification time, the transaction ID, the
                                                    // contacts and the manager. Its returned cse is used
                                                    // as the existing record in cases 3 and 2. If
                                                    // reading TxnID throws, the empty catch skips the
                                                    // order.
                                                    CustomSubEntity cse = CheckExistingEntrySolo(Convert.ToString(bal), timeModDT, ipr.TxnID.GetValue(), ca5, SOManager);

                                                    // Case 3 only refreshes the contact links. When the
                                                    // number of contacts found differs from the number
                                                    // already linked, the links are replaced and saved,
                                                    // and the data fields are left as they are. The
                                                    // comparison is by count only, so equal counts leave
                                                    // the links unchanged.
                                                    if (ExistFlag == 3)
                                                    {
                                                        try
                                                        {
                                                            ContactList oldCa1 = cse.GetContacts(null);

                                                            if (ca5.Count != oldCa1.Count)
                                                            {
                                                                cse.SetContacts(ca5);
                                                                cse.Update();
                                                            }
                                                        }
                                                        catch { }
                                                    }
                                                    else if (ExistFlag == 1 || ExistFlag == 2)
                                                    {
                                                        // Case 1 creates a new sub-entity, and case 2
                                                        // overwrites the fields of the existing cse. Both
                                                        // then go through the same field writes.
                                                        CustomSubEntity CSE;
                                                        if (ExistFlag == 1)
                                                            CSE = SOManager.CreateCustomEntity();
                                                        else
                                                            CSE = cse;

                                                        // The contacts found above replace the record's
                                                        // links in both cases.
                                                        CSE.SetContacts(ca5);

                                                        try
                                                        {
                                                            // Writes wrapped in their own try can fail on a
                                                            // value conversion or field lookup, and a failure
                                                            // skips only that field.
                                                            try { CSE.Fields[QBCore.qb_s_ShipDate, true] = Convert.ToDateTime(ship); }
                                                            catch { }

                                                            try { CSE.Fields[QBCore.qb_s_SalesTax, true] = Convert.ToDecimal(0); } // hardcode
                                                            catch { }

                                                            try { CSE.Fields[QBCore.qb_s_BalanceRemaining, true] = Convert.ToDecimal(bal); } //balance
                                                            catch { }

                                                            // Dates still at the sentinel are skipped, so an
                                                            // overwritten record keeps the date it held before
                                                            // and a new record leaves the field unset.
                                                            if (dueDT != Convert.ToDateTime("01/01/2001")) CSE.Fields[QBCore.qb_s_DueDate, true] = dueDT; //duedate
                                                            if (timeModDT != Convert.ToDateTime("01/01/2001")) CSE.Fields[QBCore.qb_s_DateModified, true] = timeModDT; //timemod
                                                            if (txnDT != Convert.ToDateTime("01/01/2001")) CSE.Fields[QBCore.qb_s_Date, true] = txnDT; //date

                                                            // The unguarded writes from here on jump to the
                                                            // empty catch at the end if they throw. That skips
                                                            // Update, so none of this order's field changes are
                                                            // saved.
                                                            CSE.Fields[QBCore.qb_s_Type, true] = rt; //type

                                                            CSE.Fields[QBCore.qb_s_Number, true] = ponum; //number

                                                            try { CSE.Fields[QBCore.qb_s_Amount, true] = Convert.ToDecimal(tamt); } //totalamt
                                                            catch { }

                                                            // Terms, ship method, rep, PO and class go in as
                                                            // read, with the single-space fallback when absent.
                                                            CSE.Fields[QBCore.qb_s_Terms, true] = terms;
                                                            CSE.Fields[QBCore.qb_s_ShipVia, true] = shipvia;
                                                            CSE.Fields[QBCore.qb_s_Rep, true] = rep;
                                                            CSE.Fields[QBCore.qb_s_PO, true] = po;
                                                            CSE.Fields[QBCore.qb_s_Class, true] = classID;
                                                            // The transaction ID is stored in the InvoiceID
                                                            // field, and a failed read leaves that field
                                                            // untouched.
                                                            try { CSE.Fields[QBCore.qb_s_InvoiceID, true] = ipr.TxnID.GetValue(); }
                                                            catch { }

                                                            // The line-item columns are written as the
                                                            // multi-line texts built above, so row n of each
                                                            // field describes the same line.
                                                            CSE.Fields[QBCore.qb_d_ItemDesc, true] = DescTotal;
                                                            CSE.Fields[QBCore.qb_d_ItemNum, true] = ItemTotal;
                                                            CSE.Fields[QBCore.qb_d_Qty, true] = QtyTotal;
                                                            CSE.Fields[QBCore.qb_d_Price, true] = RateTotal;
                                                            CSE.Fields[QBCore.qb_d_Amount, true] = AmountTotal;
                                                            CSE.Fields[QBCore.UnitOfMeasureField, true] = UomTotal;
                                                            CSE.Fields[QBCore.qb_s_CustomerName, true] = cust;

                                                            try
                                                            {
                                                                // The custom columns share one try, so a failing
                                                                // custom write stops the remaining custom writes but
                                                                // not the save.
                                                                CSE.Fields[QBCore.qb_d_Custom1, true] = C1Total;
                                                                CSE.Fields[QBCore.qb_d_Custom2, true] = C2Total;
                                                                CSE.Fields[QBCore.qb_d_Custom3, true] = C3Total;
                                                                CSE.Fields[QBCore.qb_d_Custom4, true] = C4Total;
                                                                CSE.Fields[QBCore.qb_d_Custom5, true] = C5Total;
                                                            }
                                                            catch { }

                                                            try
                                                            {
                                                                // Active status is stored as the text false once the
                                                                // order is fully received and true otherwise. If the
                                                                // flag cannot be read, the field is not written.
                                                                if (ipr.IsFullyReceived.GetValue())
                                                                    CSE.Fields[QBCore.qb_d_isActive, true] = "false";
                                                                else
                                                                    CSE.Fields[QBCore.qb_d_isActive, true] = "true";
                                                            }
                                                            catch { }

                                                            try
                                                            {
                                                                // The memo is copied only when it can be read; a
                                                                // missing memo leaves the field untouched.
                                                                CSE.Fields[QBCore.qb_Memo, true] = ipr.Memo.GetValue();
                                                            }
                                                            catch { }

                                                            try
                                                            {
                                                                // Each address part falls back to an empty string on
                                                                // its own, so a partial address still formats.
                                                                String shp1 = "";
                                                                try { shp1 = ipr.ShipAddress.Addr1.GetValue(); } catch { }

                                                                String shp2 = "";
                                                                try { shp2 = ipr.ShipAddress.Addr2.GetValue(); } catch { }

                                                                String shp3 = "";
                                                                try { shp3 = ipr.ShipAddress.Addr3.GetValue(); } catch { }

                                                                String shp4 = "";
                                                                try { shp4 = ipr.ShipAddress.Addr4.GetValue(); } catch { }

                                                                String shpcity = "";
                                                                try { shpcity = ipr.ShipAddress.City.GetValue(); } catch { }

                                                                String shpstate = "";
                                                                try { shpstate = ipr.ShipAddress.State.GetValue(); } catch { }

                                                                String sh5 = "";
                                                                try { sh5 = ipr.ShipAddress.PostalCode.GetValue(); } catch { }

                                                                String shpcountry = "";
                                                                try { shpcountry = ipr.ShipAddress.Country.GetValue(); } catch { }

                                                                // The ship block is written only when a city is
                                                                // present. Example: Addr1 A1, empty Addr2 and Addr3,
                                                                // City C, State S, PostalCode P and Country K give
                                                                // five rows. They are A1, two empty rows, then C, S
                                                                // P, then K.
                                                                if (shpcity != "")
                                                                    CSE.Fields[QBCore.qb_d_Ship, true] = shp1 + System.Environment.NewLine + shp2 + System.Environment.NewLine + shp3 + System.Environment.NewLine + shpcity + ", " + shpstate + " " + sh5 + System.Environment.NewLine + shpcountry;
                                                            }
                                                            catch { }

                                                            // Update saves the new or changed record once per
                                                            // order, after all field writes.
                                                            CSE.Update();
                                                        }
                                                        catch
                                                        { }

                                                    }
                                                }
                                                catch
                                                { }
                                            }
                                            catch { }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }

                        }
                    }
                    catch
                    {

                    }

                }
            }
            catch
            {

            }
        }
    }
}
