/*
 * Fetches one customer's QuickBooks sales receipts through a hand-built qbXML query and copies
 * each receipt into an Act custom sub-entity record linked to the matching contacts. The query
 * goes out over an already open QBFC session. Each returned receipt is matched to contacts by
 * comparing its customer ListID with the QB internal ID field on contacts. In rollup mode the
 * match is widened to the parent ID or to the current contact. The receipt's line items are
 * flattened into newline-separated column strings, one row per line. Then CheckExistingEntrySolo
 * sets the shared ExistFlag field, which decides whether a record is created, updated in full or
 * only relinked.
 */
using System;
using System.Windows.Forms;
using System.Security;

using System.Runtime.CompilerServices;

using Keystroke.InteropQBFC8;

using DevExpress.XtraEditors;

using Act.Framework.Contacts;
using Act.Framework.CustomEntities;

using Act.Framework.Lookups;

using Act.Framework.MutableEntities;

namespace QBImportTable
{
    public partial class QBCore
    {
        /// <summary>
        /// Returns nothing and reports no errors. Every failure is swallowed at some level, so a
        /// caller cannot tell a failed import from a date range with no receipts. SOManager creates
        /// and supplies the stored records. QBID is the customer ListID used as the filter in
        /// rollup mode, and CustomerName is the full-name filter otherwise. CList is a reference
        /// passed by value, so the lookups below that reassign it never change the caller's
        /// variable. NoInlining stops the JIT from folding this method into its callers, so it
        /// keeps its own stack frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SoloSalesReceipt(CustomSubEntityManager<Policy> SOManager, string Date1, string Date2, QBSessionManager sessionManager, string QBID, ContactList CList, string CustomerName, string Status)
        {
            // The outer catch is the last net for anything thrown outside the per-response and
            // per-receipt handlers. If it is reached, the method simply returns and any records
            // already updated stay as they are.
            try
            {
                string sInvDate = "WHERE TxnDate >= " + SecurityElement.Escape(Date1) + " AND TxnDate <= " + SecurityElement.Escape(Date2) + "";
                IMsgSetRequest request = NewQBMsgSetRequest(sessionManager, EnumQB.SalesReceiptRetType);
                request.Attributes.OnError = ENRqOnError.roeContinue;

                IMsgSetResponse response;
                string made;
                // The header declares qbXML 6.0 and sets continueOnError at the message-set level.
                // MaxReturned caps the query at 5000 receipts, so a date range holding more than
                // that returns only the first 5000 and the rest are never imported by this call.
                string StartR = "<?xml version=\"1.0\"?><?qbxml version=\"6.0\"?><QBXML><QBXMLMsgsRq onError=\"continueOnError\"><SalesReceiptQueryRq  requestID=\"1\"><MaxReturned>5000</MaxReturned>";
                // IncludeLineItems must be true, or the response carries no line list and every
                // detail column written later would stay empty.
                string Finalized = string.Format("<IncludeLineItems>{0}</IncludeLineItems>", "true");
                // Used only in rollup mode. Escape turns XML-special characters such as & or <
                // into entities so the ID cannot break the surrounding markup.
                string CustomerListID = "<CustomerListID>" + SecurityElement.Escape(QBID) + "</CustomerListID>";
                // Closes the query, the message set and the QBXML root opened in StartR.
                // IncludeLinkedTxns asks QuickBooks to also return transactions linked to each
                // receipt.
                string Ending = "<IncludeLinkedTxns>true</IncludeLinkedTxns></SalesReceiptQueryRq></QBXMLMsgsRq></QBXML>";
                // Used only when rollup is off. Escaping keeps names with special characters
                // valid, for example "A & B" is sent as "A &amp; B".
                string CListQuery = string.Format("<FullName>{0}</FullName>", SecurityElement.Escape(CustomerName));

                // With rollup the query filters by customer ListID. Otherwise the customer name
                // is sent as a full-name filter. Both values are escaped for XML.
                if (pref_VendorRollup == true)
                {
                    made = StartR + sInvDate + Finalized + CustomerListID + Ending;
                }
                else
                {
                    made = StartR + sInvDate + Finalized + CListQuery + Ending;
                }
                // Sends the assembled XML string directly and gets back the parsed response set.
                // Nothing here opens or closes the session, so the caller must have begun one and
                // must end it afterwards.
                response = sessionManager.DoRequestsFromXMLString(made);
                IResponseList responseList = response.ResponseList;


                // Walks every response in the set. Each response has its own try, so a throw while
                // handling one response only drops the rest of that response and moves on to the
                // next.
                for (int i = 0; i <= responseList.Count - 1; i++)
                {
                    try
                    {
                        IResponse myResponse = responseList.GetAt(i);
                        // Detail is null when the query matched no receipts or returned an error
                        // status, so such responses add nothing.
                        if (myResponse.Detail != null)
                        {
                            int unitType = (int)myResponse.Type.GetValue();

                            // Only sales receipt query responses are processed. This check is what
                            // makes the cast to ISalesReceiptRetList on the next line valid.
                            if (unitType == (int)ENResponseType.rtSalesReceiptQueryRs)
                            {
                                ISalesReceiptRetList iList = (ISalesReceiptRetList)myResponse.Detail;

                                // Each receipt is wrapped in its own try. A throw anywhere in its
                                // handling that is not caught closer in (for example Subtotal
                                // missing in the fallback read) skips just that receipt.
                                for (int j = 0; j <= iList.Count - 1; j++)
                                {
                                    try
                                    {
                                        ISalesReceiptRet retList = iList.GetAt(j);
                                        // 1/1/1753 is a sentinel meaning "not returned". Each read
                                        // below replaces it only if the value exists. When the
                                        // record is written, a date still equal to the sentinel is
                                        // left unwritten. For example, a receipt with no DueDate
                                        // leaves dDate at 1/1/1753, and the stored due date is
                                        // untouched.
                                        DateTime mDate = Convert.ToDateTime("1/1/1753");
                                        DateTime date = Convert.ToDateTime("1/1/1753");
                                        DateTime dDate = Convert.ToDateTime("1/1/1753");
                                        try
                                        {
                                            // TimeModified is also passed to
                                            // CheckExistingEntrySolo, so a missing value reaches
                                            // that check as the sentinel date.
                                            mDate = retList.TimeModified.GetValue();
                                        }
                                        catch { }
                                        try
                                        {
                                            date = retList.TxnDate.GetValue();
                                        }
                                        catch { }
                                        try
                                        {
                                            dDate = retList.DueDate.GetValue();
                                        }
                                        catch { }
                                        // Holds the receipt's own customer ListID. This, not the
                                        // QBID argument, is what each receipt is matched on, in
                                        // both branches.
                                        string CustomerListID2 = "";
                                        // Rollup mode tries, in order: contacts whose QB internal
                                        // ID equals the receipt's customer ListID; then that ID or
                                        // the first match's parent ID; and, if nothing matched,
                                        // the current contact's QB internal ID.
                                        if (pref_VendorRollup == true)
                                        {
                                            string ParentID = "";
                                            try
                                            {
                                                try
                                                {
                                                    CustomerListID2 = retList.CustomerRef.ListID.GetValue();
                                                }
                                                catch
                                                {
                                                    // A receipt whose customer reference cannot be read
                                                    // has no ListID to match, so it is skipped.
                                                    continue;
                                                }

                                                // One criterion: the contact field behind
                                                // fd_QBInternalID must equal the receipt's customer
                                                // ListID. The lookup's contacts replace CList.
                                                Criteria[] results = new Criteria[] { new Criteria((byte)0, (byte)0, (byte)0, _act.ActFramework.Lookups.GetCriteriaColumn(fd_QBInternalID), OperatorEnum.EqualTo, CustomerListID2) };

                                                ContactLookup lookup = _act.ActFramework.Lookups.LookupContactsReplace(results, true, true);
                                                CList = lookup.GetContacts();
                                                // Only the first matched contact is examined. If
                                                // reading its QB_RecordType throws, UpdateQBIDType
                                                // is called with the ListID and the list. A failure
                                                // there is also ignored, so the import goes on
                                                // either way.
                                                if (CList.Count != 0)
                                                {
                                                    try
                                                    {
                                                        string CHECKTHIS = QB_RecordType.GetValue(CList[0]).ToString();
                                                    }
                                                    catch
                                                    {
                                                        try
                                                        {
                                                            UpdateQBIDType(CustomerListID2, CList);
                                                        }
                                                        catch { }
                                                    }
                                                    try
                                                    {
                                                        // ParentID stays "" when no contact matched or when
                                                        // the first contact has no readable parent value. In
                                                        // that case the widened lookup below is not run.
                                                        ParentID = QB_ParentQBID.GetValue(CList[0]).ToString();
                                                    }
                                                    catch { }
                                                }
                                                // The first criterion carries LogicalOperator.Or, so
                                                // the lookup matches contacts whose QB internal ID
                                                // equals either value. For example, a receipt for a
                                                // sub-customer with ListID X whose contact names
                                                // parent Y is linked to the contacts of both X and
                                                // Y.
                                                if (ParentID != "")
                                                {
                                                    results = new Criteria[] { new Criteria(LogicalOperator.Or, (byte)0, (byte)0, _act.ActFramework.Lookups.GetCriteriaColumn(fd_QBInternalID), OperatorEnum.EqualTo, CustomerListID2)
                                                    ,new Criteria((byte)0, (byte)0, (byte)0, _act.ActFramework.Lookups.GetCriteriaColumn(fd_QBInternalID), OperatorEnum.EqualTo, ParentID) };
                                                    lookup = _act.ActFramework.Lookups.LookupContactsReplace(results, true, true);
                                                    CList = lookup.GetContacts();
                                                }
                                                // Reached when neither lookup found a contact. The
                                                // fallback uses the QB internal ID of the contact
                                                // currently open in Act. If that contact has no
                                                // value, the read throws, is caught, and CList stays
                                                // empty.
                                                if (CList.Count == 0)
                                                {
                                                    try
                                                    {
                                                        results = new Criteria[] { new Criteria((byte)0, (byte)0, (byte)0, _act.ActFramework.Lookups.GetCriteriaColumn(fd_QBInternalID), OperatorEnum.EqualTo, fd_QBInternalID.GetValue(_act.ApplicationState.CurrentContact).ToString()) };
                                                        lookup = _act.ActFramework.Lookups.LookupContactsReplace(results, true, true);
                                                        CList = lookup.GetContacts();
                                                    }
                                                    catch { }
                                                    if (CList.Count == 0)
                                                    {
                                                        // With no contact after the fallback, the receipt is
                                                        // skipped and no record is created or changed.
                                                        continue;
                                                    }
                                                }
                                            }
                                            catch { }
                                        }
                                        else
                                        {
                                            // Without rollup there is a single exact match on the
                                            // receipt's customer ListID. There is no parent
                                            // widening and no current-contact fallback.
                                            try
                                            {
                                                CustomerListID2 = retList.CustomerRef.ListID.GetValue();
                                            }
                                            catch
                                            {
                                                continue;
                                            }
                                            CriteriaColumn RealColumn = _act.ActFramework.Lookups.GetCriteriaColumn(fd_QBInternalID);
                                            Criteria[] results = new Criteria[] { new Criteria((byte)0, (byte)0, (byte)0, RealColumn, OperatorEnum.EqualTo, CustomerListID2) };
                                            ContactLookup lookup = _act.ActFramework.Lookups.LookupContactsReplace(results, true, true);
                                            CList = lookup.GetContacts();
                                            if (CList.Count == 0)
                                            {
                                                // A receipt whose customer has no contact with that
                                                // ListID is skipped.
                                                continue;
                                            }
                                        }

                                        // The receipt type's enum value is kept as text and stored
                                        // in the type field.
                                        string tType = retList.Type.GetValue().ToString();
                                        if (tType == "CreditMemo")
                                            tType = "CreditMemo";
                                        else if (tType == "CreditCardCharge")
                                            tType = "CreditCardCharge";
                                        else if (tType == "CreditCardCredit")
                                            tType = "CreditCardCredit";
                                        else if (tType == "Invoice")
                                            tType = "Invoice";

                                        string Number = "";
                                        try
                                        {
                                            // Number stays "" when the receipt has no reference
                                            // number.
                                            Number = retList.RefNumber.GetValue();
                                        }
                                        catch { }

                                        double tHold = 0.00;
                                        try
                                        {
                                            // The stored amount is subtotal plus sales tax, for
                                            // example 100 + 8.25 = 108.25. If the tax read throws,
                                            // the subtotal alone (100) is used. If the subtotal
                                            // read in the fallback also throws, the exception
                                            // reaches the per-receipt catch and the receipt is
                                            // skipped.
                                            tHold = retList.Subtotal.GetValue() + retList.SalesTaxTotal.GetValue();
                                        }
                                        catch
                                        {
                                            tHold = retList.Subtotal.GetValue();
                                        }

                                        string tCustomerName = "";
                                        try
                                        {
                                            // The customer's full name as QuickBooks reports it.
                                            // It is stored in the customer name field and stays ""
                                            // when absent.
                                            tCustomerName = retList.CustomerRef.FullName.GetValue();
                                        }
                                        catch
                                        {

                                        }

                                        double tBR = 0.00;
                                        try
                                        {
                                            tBR = 0.00;
                                        }
                                        catch
                                        {
                                            tBR = 0.00;
                                        }

                                        string tSD = "";
                                        try
                                        {
                                            // The ship date is turned into culture-formatted
                                            // short-date text. It stays "" when absent. Later,
                                            // converting "" back to a date throws and that write
                                            // is skipped, so the ship date field is left as it
                                            // was.
                                            tSD = retList.ShipDate.GetValue().ToShortDateString();
                                        }
                                        catch
                                        {

                                        }

                                        //NEW LINE CHECK TERMS / SHIP VIA / REP / PO
                                        string tTerms = " ";
                                        try
                                        {
                                            tTerms = " ";
                                        }
                                        catch
                                        {
                                            tTerms = " ";
                                        }

                                        string tShipVia = " ";
                                        try
                                        {
                                            tShipVia = " ";
                                        }
                                        catch
                                        {
                                            tShipVia = " ";
                                        }

                                        string tRep = " ";
                                        try
                                        {
                                            // Falls back to a single space when the receipt has no
                                            // sales rep.
                                            tRep = retList.SalesRepRef.FullName.GetValue();
                                        }
                                        catch
                                        {
                                            tRep = " ";
                                        }

                                        string tPO = " ";
                                        try
                                        {
                                            tPO = " ";
                                        }
                                        catch
                                        {
                                            tPO = " ";
                                        }

                                        //CHECK CLASS only
                                        string tClass = " ";
                                        try
                                        {
                                            // Header-level class, or a single space. Line-level
                                            // class names are appended to it later through
                                            // ClassDetermine.
                                            tClass = retList.ClassRef.FullName.GetValue();
                                        }
                                        catch
                                        {
                                            tClass = " ";
                                        }

                                        string tMemo = " ";
                                        try
                                        {
                                            tMemo = retList.Memo.GetValue();
                                        }
                                        catch
                                        {
                                            tMemo = " ";
                                        }

                                        // Detail columns: every handled line adds one
                                        // newline-terminated entry to each of these, holding its
                                        // value or nothing. Row n of each column therefore refers
                                        // to the same line item.
                                        string tItemDesc = "";
                                        string tItemNum = "";
                                        string tQty = "";
                                        string tUM = "";
                                        string tPrice = "";
                                        string tAmount = "";

                                        // Custom columns: these collect each line's data extension
                                        // values whose names equal Custom1Name to Custom5Name, one
                                        // row per line like the detail columns.
                                        string tCustom1 = "";
                                        string tCustom2 = "";
                                        string tCustom3 = "";
                                        string tCustom4 = "";
                                        string tCustom5 = "";

                                        // The line list can be null when the receipt has no lines.
                                        // In that case every column stays "" and ClassDetermine
                                        // stays a single space.
                                        IORSalesReceiptLineRetList tSalesRecGRet = retList.ORSalesReceiptLineRetList;
                                        // Starts as one space and collects each line's class full
                                        // name with no separator between them.
                                        string ClassDetermine = " ";
                                        if (tSalesRecGRet != null)
                                        {
                                            for (int y = 0; y <= tSalesRecGRet.Count - 1; y++)
                                            {
                                                // The single line held by this element. If the
                                                // element holds no single line, each read on tSRet
                                                // below throws and its catch appends an empty entry,
                                                // so this element still adds one blank row to every
                                                // column.
                                                ISalesReceiptLineRet tSRet = tSalesRecGRet.GetAt(y).SalesReceiptLineRet;

                                                string lineDesc = " ";
                                                double lineQty = 0.00;
                                                string lineItemNum = " ";
                                                double lineAmount = 0.00;
                                                double linePrice = 0.00;
                                                string lineUMounit = " ";

                                                try
                                                {
                                                    // Group part of the element: each line inside a
                                                    // group is added as its own row before the element's
                                                    // single-line row. When the element is not a group,
                                                    // this access throws and the catch below skips
                                                    // straight to the single line.
                                                    ISalesReceiptLineRetList Ops = tSalesRecGRet.GetAt(y).SalesReceiptLineGroupRet.SalesReceiptLineRetList;
                                                    for (int ol = 0; ol < Ops.Count; ol++)
                                                    {
                                                        ISalesReceiptLineRet po = Ops.GetAt(ol);
                                                        try
                                                        {
                                                            // Flags record which custom columns got a value from
                                                            // this line, so each one left empty can be padded
                                                            // with one blank row after the scan.
                                                            bool isCustom1 = false;
                                                            bool isCustom2 = false;
                                                            bool isCustom3 = false;
                                                            bool isCustom4 = false;
                                                            bool isCustom5 = false;
                                                            try
                                                            {
                                                                // Each data extension on the line is compared by
                                                                // exact, case-sensitive string equality against the
                                                                // five configured names.
                                                                for (int xx = 0; xx < po.DataExtRetList.Count; xx++)
                                                                {
                                                                    try
                                                                    {
                                                                        try
                                                                        {
                                                                            // Each name is tested in its own try. A throw while
                                                                            // reading appends a blank entry to that column only.
                                                                            // A name that matches two extensions on one line
                                                                            // appends two values, so that column gains two rows
                                                                            // for the line.
                                                                            if (po.DataExtRetList.GetAt(xx).DataExtName.GetValue() == Custom1Name)
                                                                            {
                                                                                tCustom1 += po.DataExtRetList.GetAt(xx).DataExtValue.GetValue() + Environment.NewLine;
                                                                                isCustom1 = true;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            tCustom1 += " " + Environment.NewLine;
                                                                        }
                                                                        try
                                                                        {
                                                                            if (po.DataExtRetList.GetAt(xx).DataExtName.GetValue() == Custom2Name)
                                                                            {
                                                                                tCustom2 += po.DataExtRetList.GetAt(xx).DataExtValue.GetValue() + Environment.NewLine;
                                                                                isCustom2 = true;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            tCustom2 += " " + Environment.NewLine;
                                                                        }
                                                                        try
                                                                        {
                                                                            if (po.DataExtRetList.GetAt(xx).DataExtName.GetValue() == Custom3Name)
                                                                            {
                                                                                tCustom3 += po.DataExtRetList.GetAt(xx).DataExtValue.GetValue() + Environment.NewLine;
                                                                                isCustom3 = true;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            tCustom3 += " " + Environment.NewLine;
                                                                        }
                                                                        try
                                                                        {
                                                                            if (po.DataExtRetList.GetAt(xx).DataExtName.GetValue() == Custom4Name)
                                                                            {
                                                                                tCustom4 += po.DataExtRetList.GetAt(xx).DataExtValue.GetValue() + Environment.NewLine;
                                                                                isCustom4 = true;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            tCustom4 += " " + Environment.NewLine;
                                                                        }
                                                                        try
                                                                        {
                                                                            if (po.DataExtRetList.GetAt(xx).DataExtName.GetValue() == Custom5Name)
                                                                            {
                                                                                tCustom5 += po.DataExtRetList.GetAt(xx).DataExtValue.GetValue() + Environment.NewLine;
                                                                                isCustom5 = true;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            tCustom5 += " " + Environment.NewLine;
                                                                        }
                                                                    }
                                                                    catch { }
                                                                }
                                                            }
                                                            catch { }
                                                            // Padding keeps a line without a given extension
                                                            // from taking no row at all. For example, a line
                                                            // whose only extension is Custom2Name adds its value
                                                            // to tCustom2 and one blank row to each of the other
                                                            // four.
                                                            if (isCustom1 == false)
                                                                tCustom1 += " " + Environment.NewLine;
                                                            if (isCustom2 == false)
                                                                tCustom2 += " " + Environment.NewLine;
                                                            if (isCustom3 == false)
                                                                tCustom3 += " " + Environment.NewLine;
                                                            if (isCustom4 == false)
                                                                tCustom4 += " " + Environment.NewLine;
                                                            if (isCustom5 == false)
                                                                tCustom5 += " " + Environment.NewLine;
                                                        }
                                                        catch { }


                                                        // Each field adds its value plus a newline, or just
                                                        // a newline when absent. For example, two lines with
                                                        // descriptions "Widget" and none give "Widget" +
                                                        // NewLine + NewLine.
                                                        try
                                                        {
                                                            lineDesc = po.Desc.GetValue();
                                                            tItemDesc += lineDesc + Environment.NewLine;
                                                        }
                                                        catch
                                                        {
                                                            tItemDesc += Environment.NewLine;
                                                        }
                                                        try
                                                        {
                                                            lineItemNum = po.ItemRef.FullName.GetValue();
                                                            tItemNum += lineItemNum + Environment.NewLine;
                                                        }
                                                        catch
                                                        {
                                                            tItemNum += Environment.NewLine;
                                                        }
                                                        try
                                                        {
                                                            // double.ToString uses the current culture, so 2.5
                                                            // becomes "2.5" or "2,5" depending on the machine's
                                                            // settings. The same holds for amount and price.
                                                            lineQty = po.Quantity.GetValue();
                                                            tQty += lineQty.ToString() + Environment.NewLine;
                                                        }
                                                        catch
                                                        {
                                                            tQty += Environment.NewLine;
                                                        }
                                                        try
                                                        {
                                                            lineAmount = po.Amount.GetValue();
                                                            tAmount += lineAmount.ToString() + Environment.NewLine;
                                                        }
                                                        catch
                                                        {
                                                            tAmount += Environment.NewLine;
                                                        }
                                                        try
                                                        {
                                                            // Only a plain Rate is read. If the line's rate is
                                                            // not available as Rate, the read throws and the
                                                            // price row is left blank.
                                                            linePrice = po.ORRate.Rate.GetValue();
                                                            tPrice += linePrice.ToString() + Environment.NewLine;
                                                        }
                                                        catch
                                                        {
                                                            tPrice += Environment.NewLine;
                                                        }
                                                        try
                                                        {
                                                            lineUMounit = po.UnitOfMeasure.GetValue();
                                                            tUM += lineUMounit + Environment.NewLine;
                                                        }
                                                        catch
                                                        {
                                                            tUM += Environment.NewLine;
                                                        }
                                                        try
                                                        {
                                                            // The line's class name is appended to
                                                            // ClassDetermine with nothing in between. Lines
                                                            // without a class add nothing.
                                                            string loneCheck = "";
                                                            loneCheck = po.ClassRef.FullName.GetValue();
                                                            ClassDetermine += loneCheck;
                                                        }
                                                        catch { }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                                try
                                                {
                                                    // Same custom-column scan and padding as for group
                                                    // lines, applied to the element's single line. Its
                                                    // rows follow any group rows added above.
                                                    bool isCustom1 = false;
                                                    bool isCustom2 = false;
                                                    bool isCustom3 = false;
                                                    bool isCustom4 = false;
                                                    bool isCustom5 = false;
                                                    try
                                                    {
                                                        for (int xx = 0; xx < tSRet.DataExtRetList.Count; xx++)
                                                        {
                                                            try
                                                            {
                                                                try
                                                                {
                                                                    if (tSRet.DataExtRetList.GetAt(xx).DataExtName.GetValue() == Custom1Name)
                                                                    {
                                                                        tCustom1 += tSRet.DataExtRetList.GetAt(xx).DataExtValue.GetValue() + Environment.NewLine;
                                                                        isCustom1 = true;
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    tCustom1 += " " + Environment.NewLine;
                                                                }
                                                                try
                                                                {
                                                                    if (tSRet.DataExtRetList.GetAt(xx).DataExtName.GetValue() == Custom2Name)
                                                                    {
                                                                        tCustom2 += tSRet.DataExtRetList.GetAt(xx).DataExtValue.GetValue() + Environment.NewLine;
                                                                        isCustom2 = true;
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    tCustom2 += " " + Environment.NewLine;
                                                                }
                                                                try
                                                                {
                                                                    if (tSRet.DataExtRetList.GetAt(xx).DataExtName.GetValue() == Custom3Name)
                                                                    {
                                                                        tCustom3 += tSRet.DataExtRetList.GetAt(xx).DataExtValue.GetValue() + Environment.NewLine;
                                                                        isCustom3 = true;
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    tCustom3 += " " + Environment.NewLine;
                                                                }
                                                                try
                                                                {
                                                                    if (tSRet.DataExtRetList.GetAt(xx).DataExtName.GetValue() == Custom4Name)
                                                                    {
                                                                        tCustom4 += tSRet.DataExtRetList.GetAt(xx).DataExtValue.GetValue() + Environment.NewLine;
                                                                        isCustom4 = true;
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    tCustom4 += " " + Environment.NewLine;
                                                                }
                                                                try
                                                                {
                                                                    if (tSRet.DataExtRetList.GetAt(xx).DataExtName.GetValue() == Custom5Name)
                                                                    {
                                                                        tCustom5 += tSRet.DataExtRetList.GetAt(xx).DataExtValue.GetValue() + Environment.NewLine;
                                                                        isCustom5 = true;
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    tCustom5 += " " + Environment.NewLine;
                                                                }
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                    catch { }
                                                    if (isCustom1 == false)
                                                        tCustom1 += " " + Environment.NewLine;
                                                    if (isCustom2 == false)
                                                        tCustom2 += " " + Environment.NewLine;
                                                    if (isCustom3 == false)
                                                        tCustom3 += " " + Environment.NewLine;
                                                    if (isCustom4 == false)
                                                        tCustom4 += " " + Environment.NewLine;
                                                    if (isCustom5 == false)
                                                        tCustom5 += " " + Environment.NewLine;
                                                }
                                                catch { }

                                                try
                                                {
                                                    // The single line's fields are appended exactly like
                                                    // the group lines' fields, one newline-terminated
                                                    // entry per column.
                                                    lineDesc = tSRet.Desc.GetValue();
                                                    tItemDesc += lineDesc + Environment.NewLine;
                                                }
                                                catch
                                                {
                                                    tItemDesc += Environment.NewLine;
                                                }
                                                try
                                                {
                                                    lineItemNum = tSRet.ItemRef.FullName.GetValue();
                                                    tItemNum += lineItemNum + Environment.NewLine;
                                                }
                                                catch
                                                {
                                                    tItemNum += Environment.NewLine;
                                                }
                                                try
                                                {
                                                    lineQty = tSRet.Quantity.GetValue();
                                                    tQty += lineQty.ToString() + Environment.NewLine;
                                                }
                                                catch
                                                {
                                                    tQty += Environment.NewLine;
                                                }
                                                try
                                                {
                                                    lineAmount = tSRet.Amount.GetValue();
                                                    tAmount += lineAmount.ToString() + Environment.NewLine;
                                                }
                                                catch
                                                {
                                                    tAmount += Environment.NewLine;
                                                }
                                                try
                                                {
                                                    linePrice = tSRet.ORRate.Rate.GetValue();
                                                    tPrice += linePrice.ToString() + Environment.NewLine;
                                                }
                                                catch
                                                {
                                                    tPrice += Environment.NewLine;
                                                }
                                                try
                                                {
                                                    lineUMounit = tSRet.UnitOfMeasure.GetValue();
                                                    tUM += lineUMounit + Environment.NewLine;
                                                }
                                                catch
                                                {
                                                    tUM += Environment.NewLine;
                                                }
                                                try
                                                {
                                                    string loneCheck = "";
                                                    // Line classes of single lines join the same run as
                                                    // group lines, in the order the lines are met.
                                                    loneCheck = tSRet.ClassRef.FullName.GetValue();
                                                    ClassDetermine += loneCheck;
                                                }
                                                catch { }
                                            }
                                        }

                                        // ExistFlag is shared state set by CheckExistingEntrySolo.
                                        // Resetting it first means that if the check leaves the
                                        // flag alone, neither branch below runs, rather than
                                        // acting on the previous receipt's value.
                                        ExistFlag = -1;
                                        try
                                        {
                                            // The check receives the balance as text, the
                                            // modification date (or the sentinel), the receipt's
                                            // TxnID, the matched contacts and the manager. It
                                            // returns the existing record it found and sets
                                            // ExistFlag.
                                            CustomSubEntity checkINFO = CheckExistingEntrySolo(Convert.ToString(tBR), mDate, retList.TxnID.GetValue(), CList, SOManager);
                                            // Flag 3 only relinks contacts, and only when the
                                            // number of contacts differs. For example, a stored
                                            // record with one contact and a new match of two is
                                            // relinked. A new match of two different contacts in
                                            // place of two stored ones is left unchanged.
                                            if (ExistFlag == 3)
                                            {
                                                try
                                                {
                                                    ContactList oldList = checkINFO.GetContacts();

                                                    if (CList.Count != oldList.Count)
                                                    {
                                                        checkINFO.SetContacts(CList);
                                                        checkINFO.Update();
                                                    }
                                                }
                                                catch
                                                {

                                                }
                                            }
                                            else if (ExistFlag == 1 || ExistFlag == 2)
                                            {
                                                CustomSubEntity itemINFO;
                                                // Flag 1 creates a new record through the manager.
                                                // Flag 2 rewrites the record the check returned.
                                                // Both then get the same full set of writes.
                                                if (ExistFlag == 1)
                                                    itemINFO = SOManager.CreateCustomEntity();
                                                else
                                                    itemINFO = checkINFO;
                                                // Contacts are set before any field, so a record
                                                // that reaches Update is always linked to the
                                                // current CList.
                                                itemINFO.SetContacts(CList);
                                                try
                                                {
                                                    try
                                                    {
                                                        // Converts the short-date text back to a date. An
                                                        // empty tSD throws here and the field keeps its
                                                        // previous value.
                                                        itemINFO.Fields[qb_s_ShipDate, true] = Convert.ToDateTime(tSD);
                                                    }
                                                    catch
                                                    {

                                                    }
                                                    // A receipt without a sales tax total leaves the
                                                    // sales tax field as it was.
                                                    try { itemINFO.Fields[qb_s_SalesTax, true] = Convert.ToDecimal(retList.SalesTaxTotal.GetValue()); } catch { }
                                                    itemINFO.Fields[qb_s_BalanceRemaining, true] = Convert.ToDecimal(tBR);
                                                    // Each date is written only when it was actually
                                                    // read. A sentinel value leaves the stored field as
                                                    // it was instead of writing 1/1/1753.
                                                    if (dDate != Convert.ToDateTime("1/1/1753"))
                                                        itemINFO.Fields[qb_s_DueDate, true] = dDate;
                                                    if (mDate != Convert.ToDateTime("1/1/1753"))
                                                        itemINFO.Fields[qb_s_DateModified, true] = mDate;
                                                    if (date != Convert.ToDateTime("1/1/1753"))
                                                        itemINFO.Fields[qb_s_Date, true] = date;
                                                    // These writes are not individually guarded. If one
                                                    // throws, control jumps to the catch after Update,
                                                    // so none of this receipt's changes are saved by
                                                    // Update.
                                                    itemINFO.Fields[qb_s_Type, true] = tType;
                                                    itemINFO.Fields[qb_s_Number, true] = Number;
                                                    itemINFO.Fields[qb_s_Amount, true] = Convert.ToDecimal(tHold);
                                                    itemINFO.Fields[qb_s_Terms, true] = tTerms;
                                                    itemINFO.Fields[qb_s_ShipVia, true] = tShipVia;
                                                    itemINFO.Fields[qb_s_Rep, true] = tRep;
                                                    itemINFO.Fields[qb_s_PO, true] = tPO;
                                                    try
                                                    {
                                                        // Header class plus line classes. For example,
                                                        // header "East" with line classes "A" and "B" gives
                                                        // "East" + " AB" = "East AB". With no header class
                                                        // the result starts with two spaces.
                                                        tClass += ClassDetermine;
                                                        itemINFO.Fields[qb_s_Class, true] = tClass;
                                                    }
                                                    catch { }
                                                    // The same TxnID that is passed to
                                                    // CheckExistingEntrySolo above is stored on the
                                                    // record.
                                                    itemINFO.Fields[qb_s_InvoiceID, true] = retList.TxnID.GetValue();

                                                    // The detail columns are stored as multi-line text,
                                                    // with row n of each field describing the same line
                                                    // item.
                                                    itemINFO.Fields[qb_d_ItemDesc, true] = tItemDesc;
                                                    itemINFO.Fields[qb_d_ItemNum, true] = tItemNum;
                                                    itemINFO.Fields[qb_d_Qty, true] = tQty;
                                                    itemINFO.Fields[qb_d_Price, true] = tPrice;
                                                    itemINFO.Fields[qb_d_Amount, true] = tAmount;
                                                    itemINFO.Fields[UnitOfMeasureField, true] = tUM;

                                                    itemINFO.Fields[qb_s_CustomerName, true] = tCustomerName;
                                                    // The five custom writes share one try. If, say, the
                                                    // Custom3 write throws, Custom4 and Custom5 are not
                                                    // written, but the remaining writes and Update still
                                                    // run.
                                                    try
                                                    {
                                                        itemINFO.Fields[qb_d_Custom1, true] = tCustom1;
                                                        itemINFO.Fields[qb_d_Custom2, true] = tCustom2;
                                                        itemINFO.Fields[qb_d_Custom3, true] = tCustom3;
                                                        itemINFO.Fields[qb_d_Custom4, true] = tCustom4;
                                                        itemINFO.Fields[qb_d_Custom5, true] = tCustom5;
                                                    }
                                                    catch
                                                    {

                                                    }

                                                    // The memo is read straight from the receipt. When
                                                    // absent, the stored memo is left unchanged rather
                                                    // than cleared.
                                                    try { itemINFO.Fields[qb_Memo, true] = retList.Memo.GetValue(); } catch { }

                                                    try
                                                    {
                                                        string tAdd1 = "";

                                                        try
                                                        {
                                                            // Each address part defaults to "" when missing, so
                                                            // absent lines appear as empty lines in the
                                                            // formatted block.
                                                            tAdd1 = retList.BillAddress.Addr1.GetValue();
                                                        }
                                                        catch { }

                                                        string tAdd2 = "";
                                                        try
                                                        {
                                                            tAdd2 = retList.BillAddress.Addr2.GetValue();
                                                        }
                                                        catch { }

                                                        string tAdd3 = "";
                                                        try
                                                        {
                                                            tAdd3 = retList.BillAddress.Addr3.GetValue();
                                                        }
                                                        catch { }

                                                        string tAdd4 = "";
                                                        try
                                                        {
                                                            tAdd4 = retList.BillAddress.Addr4.GetValue();
                                                        }
                                                        catch { }

                                                        string tCity = "";
                                                        try
                                                        {
                                                            tCity = retList.BillAddress.City.GetValue();
                                                        }
                                                        catch { }

                                                        string tState = "";
                                                        try
                                                        {
                                                            tState = retList.BillAddress.State.GetValue();
                                                        }
                                                        catch { }

                                                        string tZip = "";
                                                        try
                                                        {
                                                            tZip = retList.BillAddress.PostalCode.GetValue();
                                                        }
                                                        catch { }

                                                        string tCountry = "";
                                                        try
                                                        {
                                                            tCountry = retList.BillAddress.Country.GetValue();
                                                        }
                                                        catch { }

                                                        // The bill address is written only when a city was
                                                        // returned, so an address without a city leaves the
                                                        // stored value unchanged. Addr1 to Addr4, the
                                                        // "City, State Zip" line and the country each
                                                        // take a line of their own.
                                                        if (tCity != "")
                                                            itemINFO.Fields[qb_d_Bill, true] = string.Format("{0}{1}{2}{1}{3}{1}{4}{1}{5}, {6} {7}{1}{8}", tAdd1, Environment.NewLine, tAdd2, tAdd3, tAdd4, tCity, tState, tZip, tCountry);
                                                    }
                                                    catch { }

                                                    // The ship address follows the same rules as the
                                                    // bill address: every part defaults to "", and the
                                                    // block is written only when a city was returned.
                                                    try
                                                    {
                                                        string tAdd1 = "";
                                                        try
                                                        {
                                                            tAdd1 = retList.ShipAddress.Addr1.GetValue();
                                                        }
                                                        catch { }

                                                        string tAdd2 = "";
                                                        try
                                                        {
                                                            tAdd2 = retList.ShipAddress.Addr2.GetValue();
                                                        }
                                                        catch { }

                                                        string tAdd3 = "";
                                                        try
                                                        {
                                                            tAdd3 = retList.ShipAddress.Addr3.GetValue();
                                                        }
                                                        catch { }

                                                        string tAdd4 = "";
                                                        try
                                                        {
                                                            tAdd4 = retList.ShipAddress.Addr4.GetValue();
                                                        }
                                                        catch { }

                                                        string tCity = "";
                                                        try
                                                        {
                                                            tCity = retList.ShipAddress.City.GetValue();
                                                        }
                                                        catch { }

                                                        string tState = "";
                                                        try
                                                        {
                                                            tState = retList.ShipAddress.State.GetValue();
                                                        }
                                                        catch { }

                                                        string tZip = "";
                                                        try
                                                        {
                                                            tZip = retList.ShipAddress.PostalCode.GetValue();
                                                        }
                                                        catch { }

                                                        string tCountry = "";
                                                        try
                                                        {
                                                            tCountry = retList.ShipAddress.Country.GetValue();
                                                        }
                                                        catch { }

                                                        // Same layout as the bill address. For example,
                                                        // Addr1 "A1", no Addr2 to Addr4, city "C", state
                                                        // "S", zip "Z" and no country give A1, three empty
                                                        // lines, "C, S Z", then an empty country line.
                                                        if (tCity != "")
                                                            itemINFO.Fields[qb_d_Ship, true] = string.Format("{0}{1}{2}{1}{3}{1}{4}{1}{5}, {6} {7}{1}{8}", tAdd1, Environment.NewLine, tAdd2, tAdd3, tAdd4, tCity, tState, tZip, tCountry);
                                                    }
                                                    catch { }

                                                    // Saves the created or rewritten record. It is
                                                    // reached only when every unguarded write above
                                                    // succeeded.
                                                    itemINFO.Update();
                                                }
                                                catch { }
                                            }
                                        }
                                        catch
                                        {

                                        }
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
}
