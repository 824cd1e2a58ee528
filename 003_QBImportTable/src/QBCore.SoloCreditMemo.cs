/*
 * Imports QuickBooks credit memos into Act custom sub-entity records that are linked to contacts.
 * The method builds a qbXML credit memo query, sends it through the session manager and walks the
 * reply. For each memo it finds the contacts whose internal ID matches the memo's customer, and it
 * flattens the memo's lines into parallel newline-separated text columns. The shared ExistFlag
 * field, set by CheckExistingEntrySolo, then decides whether a new record is created, an existing
 * one is rewritten, or only its contact links are refreshed. The pref_VendorRollup setting decides
 * both the query shape and how contacts are resolved.
 */
using System;
using System.CodeDom;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Keystroke.InteropQBFC8;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using Microsoft.Win32;


using DevExpress.XtraEditors;
using DevExpress.Utils.Menu;

using Act.UI;
using Act.UI.Core;
using Act.Framework;
using Act.Framework.Lookups;
using Act.Framework.Contacts;
using Act.Framework.Entities;
using Act.Framework.CustomEntities;
using Act.Shared;
using Act.Shared.Collections;
using QSync.Properties;
using System.Reflection.Emit;

namespace QBImportTable
{
    public partial class QBCore : IPlugin
    {
        /// <summary>
        /// Import just one Credit Memo Transaction from QB
        /// </summary>
        #region Import Solo CreditMemo
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SoloCreditMemo(CustomSubEntityManager<Policy> SOManager, String Date1, string Date2, QBSessionManager sessionManager, string QBID, ContactList CList, string CustomerName, string Status)
        {
            // A modified-date window is sent with the customer ListID query, so a memo is returned
            // only when it was changed between Date1 and Date2 as well as matching that ListID.
            // A TxnID query cannot carry the window.
            string DateString = "<ModifiedDateRangeFilter>" +
                                    "<FromModifiedDate >" + Date1 + "</FromModifiedDate>" +
                                    "<ToModifiedDate >" + Date2 + "</ToModifiedDate>" +
                                    "</ModifiedDateRangeFilter>";
            // A QBFC message set is created for this session, with 6 passed as the second argument
            // to NewQBMsgSetRequest. The credit memo query itself is sent further down as a raw
            // XML string through DoRequestsFromXMLString.
            IMsgSetRequest requestMsgSet = NewQBMsgSetRequest(sessionManager, 6);
            // roeStop tells QBFC to stop the set at the first failing request.
            requestMsgSet.Attributes.OnError = ENRqOnError.roeStop;

            IMsgSetResponse responseMsgSet;
            #region V5.0 xml code
            string xmlStart = "";
            string xmlLineItems = "";
            // The header declares qbXML 6.0, so QuickBooks parses the request against that schema.
            // stopOnError on QBXMLMsgsRq halts any later requests in the set after one fails. The
            // string stops after the opening CreditMemoQueryRq tag so that the filter for either
            // mode can be spliced in next.
            xmlStart = "<?xml version=\"1.0\" ?>\n" +
                "<?qbxml version=\"6.0\"?>\n" +
                "<QBXML><QBXMLMsgsRq onError = " + "\"" + "stopOnError" + "\"" + "> " +
                "<CreditMemoQueryRq>";
            // Asks QuickBooks to return line detail and linked transactions. Without
            // IncludeLineItems the ORCreditMemoLineRetList read below would not be filled, and
            // every item column of the record would stay empty.
            xmlLineItems = "<IncludeLineItems>true</IncludeLineItems>" +
                "<IncludeLinkedTxns>true</IncludeLinkedTxns>";

            // Filter for the single memo whose transaction ID equals QBID. It is used only when
            // rollup is on.
            string toQBID = "<TxnID>" + QBID + "</TxnID>";
            // IncludeRetElement limits the reply to the listed top-level elements. An element not
            // named here comes back absent, so its GetValue call below throws and the empty catch
            // around that call keeps the default. The closing tags finish the document opened in
            // xmlStart.
            string xmlEnd = "<IncludeRetElement>TxnType</IncludeRetElement>" +
                "<IncludeRetElement>Subtotal</IncludeRetElement>" +
                "<IncludeRetElement>SalesTaxTotal</IncludeRetElement>" +
                "<IncludeRetElement>CustomerRef</IncludeRetElement>" +
                "<IncludeRetElement>TxnID</IncludeRetElement>" +
                "<IncludeRetElement>TimeModified</IncludeRetElement>" +
                "<IncludeRetElement>EditSequence</IncludeRetElement>" +
                "<IncludeRetElement>Type</IncludeRetElement>" +
                "<IncludeRetElement>TxnDate</IncludeRetElement>" +
                "<IncludeRetElement>RefNumber</IncludeRetElement>" +
                "<IncludeRetElement>PONumber</IncludeRetElement>" +
                "<IncludeRetElement>ShipDate</IncludeRetElement>" +
                "<IncludeRetElement>CreditRemaining</IncludeRetElement>" +
                "<IncludeRetElement>DueDate</IncludeRetElement>" +
                "<IncludeRetElement>ShipMethodRef</IncludeRetElement>" +
                "<IncludeRetElement>TermsRef</IncludeRetElement>" +
                "<IncludeRetElement>SalesRepRef</IncludeRetElement>" +
                "<IncludeRetElement>ClassRef</IncludeRetElement>" +
                "<IncludeRetElement>IsPending</IncludeRetElement>" +
                "<IncludeRetElement>Memo</IncludeRetElement>" +
                "<IncludeRetElement>IsTaxIncluded</IncludeRetElement>" +
                "<IncludeRetElement>BillAddress</IncludeRetElement>" +
                "<IncludeRetElement>ShipAddress</IncludeRetElement>" +
                "<IncludeRetElement>ORCreditMemoLineRetList</IncludeRetElement>" +
                "</CreditMemoQueryRq>" +
                "</QBXMLMsgsRq>\n" + "</QBXML>\n";
            // In the non-rollup path QBID is read as the customer's ListID, not as a transaction
            // ID. The same parameter therefore selects every memo of that customer that falls
            // inside the date window.
            string toCustomerLIST = "<ListID>" + QBID + "</ListID>";
            #endregion

            string xmlString2use = "";
            // The pieces are joined in the order the CreditMemoQueryRq schema expects: the filter
            // first, then the IncludeLineItems and IncludeLinkedTxns flags, then the
            // IncludeRetElement list. With rollup off the filter is the modified-date window plus
            // an EntityFilter on the ListID. With rollup on it is the TxnID alone, and Date1 and
            // Date2 are not sent.
            if (!pref_VendorRollup)
                xmlString2use = xmlStart + DateString + "<EntityFilter>" + toCustomerLIST + "</EntityFilter>" + xmlLineItems + xmlEnd;
            else
                xmlString2use = xmlStart + toQBID + xmlLineItems + xmlEnd;

            // QBID, Date1 and Date2 are placed into the XML exactly as given. They must therefore
            // already be well-formed XML text, and the dates must be in a form QuickBooks accepts,
            // or the request fails.
            responseMsgSet = sessionManager.DoRequestsFromXMLString(xmlString2use);

            // The list holds one response per request in the set. This set carries one query, but
            // the loop below reads however many responses come back.
            IResponseList responseList = responseMsgSet.ResponseList;
            // Errors are absorbed at several levels: here, per response, per memo and around most
            // single reads. A failure abandons only the smallest enclosing unit, and the method
            // always returns normally to its caller.
            try
            {
                // An empty response list runs the loop zero times and nothing is written.
                for (int i = 0; i <= responseList.Count - 1; i++)
                {
                    try
                    {
                        // Each response is read in its own try, so a bad entry moves on to the
                        // next index.
                        IResponse response = responseList.GetAt(i);

                        // A reply with no Detail, for example when no memo matched or the request
                        // failed, is skipped without touching any record.
                        if (response.Detail != null)
                        {
                            ENResponseType responseType = response.Type.GetValue();

                            #region 1037 = CreditMemoRetList
                            // Only credit memo query replies are processed. Detail is cast to the
                            // memo list only after this type check, so the cast matches.
                            if (responseType == ENResponseType.rtCreditMemoQueryRs)
                            {
                                ICreditMemoRetList InvoiceRetList = (ICreditMemoRetList)response.Detail;

                                // Each ICreditMemoRet is one memo. Everything inside this loop
                                // runs once per memo and ends with at most one sub-entity created,
                                // rewritten or relinked.
                                for (int j = 0; j <= InvoiceRetList.Count - 1; j++)
                                {
                                    try
                                    {
                                        ICreditMemoRet myRecord = InvoiceRetList.GetAt(j);

                                        // 1/1/1900 marks a date that QuickBooks did not supply. It
                                        // reads as January 1 under both month-first and day-first
                                        // cultures. The writes further down skip any date still
                                        // equal to it.
                                        DateTime myDateTimeModified = Convert.ToDateTime("1/1/1900");
                                        DateTime myDateEstimate = Convert.ToDateTime("1/1/1900");
                                        DateTime myDueDate = Convert.ToDateTime("1/1/1900");

                                        // Each date is read in its own try, so a missing DueDate,
                                        // for example, leaves only that date at the marker.
                                        try { myDateTimeModified = myRecord.TimeModified.GetValue(); } catch { }
                                        try { myDateEstimate = myRecord.TxnDate.GetValue(); } catch { }
                                        try { myDueDate = myRecord.DueDate.GetValue(); } catch { }

                                        // myVendorRef holds the memo's CustomerRef ListID. Every
                                        // contact lookup below compares it against the
                                        // fd_QBInternalID field.
                                        string myVendorRef = "";
                                        #region Rollup
                                        // Rollup mode resolves contacts in three steps: a direct
                                        // match, a widened match through the stored parent ID, and
                                        // a fallback to the contact currently open in Act. CList
                                        // is the method parameter and is reassigned here. The
                                        // caller's own variable keeps its list, because the
                                        // reference was passed by value.
                                        if (pref_VendorRollup)
                                        {
                                            string myParentQBID = "";
                                            // An error anywhere in this block is swallowed, and
                                            // processing goes on with CList as it stands at that
                                            // point. If the error comes before the first lookup,
                                            // that is still the list the caller passed in.
                                            try
                                            {
                                                try
                                                {
                                                    // A memo without a customer ListID cannot be matched
                                                    // to any contact, so continue moves to the next
                                                    // memo.
                                                    myVendorRef = myRecord.CustomerRef.ListID.GetValue();
                                                }
                                                catch
                                                {
                                                    continue;
                                                }
                                                //First - Lookup the Incoming QBID only
                                                CriteriaColumn QBParentQBIDColumn2 = _act.ActFramework.Lookups.GetCriteriaColumn(QB_ParentQBID);
                                                // Criteria column for the internal ID field. Each
                                                // lookup below compares this column with a ListID.
                                                CriteriaColumn QBInternalIDColumn2 = _act.ActFramework.Lookups.GetCriteriaColumn(fd_QBInternalID);
                                                // LookupContactsReplace returns the contacts whose
                                                // internal ID equals the memo's customer ListID, and
                                                // that result replaces CList.
                                                ContactLookup C = _act.ActFramework.Lookups.LookupContactsReplace(
                                                    new Criteria[]
                                                    {
                                                    new Criteria(LogicalOperator.And, 0, 0,   QBInternalIDColumn2,  OperatorEnum.EqualTo, myVendorRef),
                                                    }, true, true);
                                                CList = C.GetContacts();
                                                // When at least one contact matched, only the first
                                                // one is read for its record type and parent ID.
                                                if (CList.Count != 0)
                                                {
                                                    try
                                                    {
                                                        // The QB_RecordType read acts only as a presence
                                                        // check, and its value is discarded. When the read
                                                        // throws, UpdateQBIDType is called with the ListID
                                                        // and the matched contacts, and any error from that
                                                        // call is ignored.
                                                        string myQBType = QB_RecordType.GetValue(CList[0]).ToString();

                                                    }
                                                    catch
                                                    {
                                                        try { UpdateQBIDType(myVendorRef, CList); } catch { }
                                                    }
                                                    try
                                                    {
                                                        // A parent ID that is missing or cannot be read
                                                        // leaves myParentQBID empty, and the parent lookup
                                                        // below is then skipped.
                                                        myParentQBID = QB_ParentQBID.GetValue(CList[0]).ToString();
                                                    }
                                                    catch { }
                                                }
                                                // When a parent ID is present, the lookup is run
                                                // again with two criteria on the internal ID column.
                                                // One criterion compares against the customer ListID
                                                // and the other against the parent ID, and the
                                                // result replaces CList.
                                                if (myParentQBID != "")
                                                {
                                                    #region Lookup Parent QBID
                                                    C = _act.ActFramework.Lookups.LookupContactsReplace(
                                                        new Criteria[]
                                                        {
                                                            new Criteria(LogicalOperator.Or, 0, 0,   QBInternalIDColumn2,  OperatorEnum.EqualTo, myVendorRef),
                                                            new Criteria(LogicalOperator.And, 0, 0,   QBInternalIDColumn2,  OperatorEnum.EqualTo, myParentQBID),
                                                        }, true, true);
                                                    CList = C.GetContacts();
                                                    #endregion
                                                }
                                                // If no contact matched, the lookup falls back to
                                                // the contact currently selected in Act and uses
                                                // that contact's internal ID. If there is no current
                                                // contact or the read fails, the catch leaves CList
                                                // empty and the memo is skipped.
                                                if (CList.Count == 0)
                                                {
                                                    #region Lookup Selected QBID
                                                    try
                                                    {
                                                        C = _act.ActFramework.Lookups.LookupContactsReplace(
                                                            new Criteria[]
                                                                {
                                                            new Criteria(LogicalOperator.And, 0, 0,   QBInternalIDColumn2,  OperatorEnum.EqualTo, fd_QBInternalID.GetValue(_act.ApplicationState.CurrentContact).ToString()),
                                                                }, true, true);
                                                        CList = C.GetContacts();
                                                    }
                                                    catch { }
                                                    if (CList.Count == 0)
                                                        continue;
                                                    #endregion
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        #endregion
                                        else
                                        {
                                            #region No Rollup
                                            // Without rollup only the direct match counts. A memo
                                            // whose customer ListID is missing, or matches no
                                            // contact's internal ID, is skipped, and there is no
                                            // parent or current-contact fallback.
                                            try
                                            {
                                                myVendorRef = myRecord.CustomerRef.ListID.GetValue();
                                            }
                                            catch
                                            {
                                                continue;
                                            }
                                            CriteriaColumn QBInternalIDColumn2 = _act.ActFramework.Lookups.GetCriteriaColumn(fd_QBInternalID);
                                            ContactLookup C = _act.ActFramework.Lookups.LookupContactsReplace(
                                                new Criteria[]
                                                {
                                                        new Criteria(LogicalOperator.And, 0, 0,   QBInternalIDColumn2,  OperatorEnum.EqualTo, myVendorRef),
                                                }, true, true);
                                            // Every contact that matches the ListID is linked to
                                            // the record, not just the first one.
                                            CList = C.GetContacts();
                                            if (CList.Count == 0)
                                                continue;
                                            #endregion
                                        }
                                        // The QuickBooks type name is replaced by the matching
                                        // Quote label when it equals QB_CreditOrder or
                                        // QB_CreditSalesOrder. Any other type name is stored as
                                        // given.
                                        string myType = myRecord.Type.GetValue().ToString();
                                        if (myType == QB_CreditOrder) myType = Quote.CreditOrder;
                                        else if (myType == QB_CreditSalesOrder) myType = Quote.CreditSalesOrder;
                                        string myRefNumber = "";
                                        try { myRefNumber = myRecord.RefNumber.GetValue(); } catch { }
                                        double mySubtotal = 0.0;
                                        // The stored amount includes tax: a Subtotal of 100 plus a
                                        // SalesTaxTotal of 8 gives 108. If the tax read throws,
                                        // the catch reads Subtotal alone. If Subtotal itself is
                                        // missing, that second read throws out of the catch, and
                                        // the per-memo catch skips the whole memo.
                                        try { mySubtotal = myRecord.Subtotal.GetValue() + myRecord.SalesTaxTotal.GetValue(); } catch { mySubtotal = myRecord.Subtotal.GetValue(); }
                                        string myName = "";
                                        try { myName = myRecord.CustomerRef.FullName.GetValue(); }catch { }
                                        double myBalance = 0.0;
                                        // CreditRemaining is negated, so 25 remaining on the memo
                                        // is stored as -25. A missing value gives 0.
                                        try { myBalance = -myRecord.CreditRemaining.GetValue(); } catch { myBalance = 0.0; }
                                        string myShipDate = "";
                                        // The ship date is kept as a short date string and
                                        // converted back to a date when it is written. An empty
                                        // string fails that conversion, and the ship date field is
                                        // left as it was.
                                        try { myShipDate = myRecord.ShipDate.GetValue().ToShortDateString(); }catch { }

                                        #region New Attributes Not being used anywhere else
                                        // Each optional reference name falls back to an empty
                                        // string. When QuickBooks returns none, these fields are
                                        // written as empty text rather than left unchanged.
                                        string myTerms = "";
                                        try { myTerms = myRecord.TermsRef.FullName.GetValue(); } catch { myTerms = ""; }
                                        string myShipVia = "";
                                        try { myShipVia = myRecord.ShipMethodRef.FullName.GetValue(); } catch { myShipVia = ""; }
                                        string myRep = "";
                                        try { myRep = myRecord.SalesRepRef.FullName.GetValue(); } catch { myRep = ""; }
                                        string myPO = "";
                                        try { myPO = myRecord.PONumber.GetValue(); } catch { myPO = ""; }
                                        string myClass = "";
                                        try { myClass = myRecord.ClassRef.FullName.GetValue(); } catch { myClass = ""; }
                                        string myMemo = "";
                                        try { myMemo = myRecord.Memo.GetValue(); } catch { myMemo = ""; }
                                        #endregion

                                        // These strings are parallel columns. The six item columns
                                        // each get one newline-terminated row per processed line,
                                        // so row k in each column refers to the same line. For
                                        // example, lines Widget qty 2 and a description-only note
                                        // give myItemNum "Widget", newline, newline, and myQty
                                        // "2", newline, newline.
                                        string myDesc = "";
                                        string myItemNum = "";
                                        string myQty = "";
                                        string myAmount = "";
                                        string myUM = "";
                                        string myPrice = "";
                                        // Custom1 to Custom5 collect the values of DataExt entries
                                        // whose names equal Custom1Name to Custom5Name. Each of
                                        // them gets rows for every line as well.
                                        string myCustom1 = "";
                                        string myCustom2 = "";
                                        string myCustom3 = "";
                                        string myCustom4 = "";
                                        string myCustom5 = "";
                                        // A null line list leaves every column empty, and those
                                        // empty strings are still written to the record later.
                                        IORCreditMemoLineRetList AA = myRecord.ORCreditMemoLineRetList;
                                        if (AA != null)
                                        {
                                            for (int LI = 0; LI <= AA.Count - 1; LI++)
                                            {
                                                // Each entry holds either a plain line or a group.
                                                // For a group entry CreditMemoLineRet is absent, so
                                                // the reads on LineRet further down throw into their
                                                // catches.
                                                ICreditMemoLineRet LineRet = ((IORCreditMemoLineRetList)AA).GetAt(LI).CreditMemoLineRet;

                                                string MyDesc = "";
                                                double MyQty = 0;
                                                string MyItem = "";
                                                double MyAmount = 0;
                                                double MyPrice = 0;
                                                string MyUM = "";

                                                #region Grouped Items
                                                // For a group entry, each sub-line inside the group
                                                // is appended to the columns. For a plain entry the
                                                // CreditMemoLineGroupRet chain throws before
                                                // anything is appended, and the catch moves straight
                                                // on to the plain-line reads.
                                                try
                                                {
                                                    ICreditMemoLineRetList MyLineRetList = ((IORCreditMemoLineRetList)AA).GetAt(LI).CreditMemoLineGroupRet.CreditMemoLineRetList;
                                                    for (int k = 0; k < MyLineRetList.Count; k++)
                                                    {
                                                        ICreditMemoLineRet MyCreditMemoLineRet = MyLineRetList.GetAt(k);
                                                        try
                                                        {
                                                            #region Custom Fields
                                                            // The flags record whether a DataExt entry with each
                                                            // custom column's name was found on this sub-line.
                                                            // Any flag still false after the loop adds a blank
                                                            // row, so that column still gets a row for the
                                                            // sub-line.
                                                            bool C1 = false;
                                                            bool C2 = false;
                                                            bool C3 = false;
                                                            bool C4 = false;
                                                            bool C5 = false;
                                                            try
                                                            {
                                                                // Each DataExt entry is tested against all five
                                                                // configured names in turn. A read that throws while
                                                                // testing one name appends a blank row to that
                                                                // column and leaves its flag false.
                                                                for (int i2 = 0; i2 < MyCreditMemoLineRet.DataExtRetList.Count; i2++)
                                                                {
                                                                    try
                                                                    {
                                                                        try
                                                                        {
                                                                            if (MyCreditMemoLineRet.DataExtRetList.GetAt(i2).DataExtName.GetValue() == Custom1Name)
                                                                            {
                                                                                myCustom1 += (MyCreditMemoLineRet.DataExtRetList.GetAt(i2).DataExtValue.GetValue() + Environment.NewLine);
                                                                                C1 = true;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            myCustom1 += ("" + Environment.NewLine);
                                                                        }
                                                                        try
                                                                        {
                                                                            if (MyCreditMemoLineRet.DataExtRetList.GetAt(i2).DataExtName.GetValue() == Custom2Name)
                                                                            {
                                                                                myCustom2 += (MyCreditMemoLineRet.DataExtRetList.GetAt(i2).DataExtValue.GetValue() + Environment.NewLine);
                                                                                C2 = true;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            myCustom2 += ("" + Environment.NewLine);
                                                                        }
                                                                        try
                                                                        {
                                                                            if (MyCreditMemoLineRet.DataExtRetList.GetAt(i2).DataExtName.GetValue() == Custom3Name)
                                                                            {
                                                                                myCustom3 += (MyCreditMemoLineRet.DataExtRetList.GetAt(i2).DataExtValue.GetValue() + Environment.NewLine);
                                                                                C3 = true;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            myCustom3 += ("" + Environment.NewLine);
                                                                        }
                                                                        try
                                                                        {
                                                                            if (MyCreditMemoLineRet.DataExtRetList.GetAt(i2).DataExtName.GetValue() == Custom4Name)
                                                                            {
                                                                                myCustom4 += (MyCreditMemoLineRet.DataExtRetList.GetAt(i2).DataExtValue.GetValue() + Environment.NewLine);
                                                                                C4 = true;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            myCustom4 += ("" + Environment.NewLine);
                                                                        }
                                                                        try
                                                                        {
                                                                            if (MyCreditMemoLineRet.DataExtRetList.GetAt(i2).DataExtName.GetValue() == Custom5Name)
                                                                            {
                                                                                myCustom5 += (MyCreditMemoLineRet.DataExtRetList.GetAt(i2).DataExtValue.GetValue() + Environment.NewLine);
                                                                                C5 = true;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            myCustom5 += ("" + Environment.NewLine);
                                                                        }
                                                                    }
                                                                    catch
                                                                    { }
                                                                }
                                                            }
                                                            catch { }
                                                            // When the sub-line has no DataExtRetList, reading
                                                            // its Count throws and the loop's catch ends the
                                                            // loop. Each column then still receives its blank
                                                            // row here.
                                                            if (!C1)
                                                                myCustom1 += ("" + Environment.NewLine);
                                                            if (!C2)
                                                                myCustom2 += ("" + Environment.NewLine);
                                                            if (!C3)
                                                                myCustom3 += ("" + Environment.NewLine);
                                                            if (!C4)
                                                                myCustom4 += ("" + Environment.NewLine);
                                                            if (!C5)
                                                                myCustom5 += ("" + Environment.NewLine);

                                                            #endregion
                                                        }
                                                        catch { }
                                                        // Each item column follows the same rule: the value
                                                        // plus a newline when present, a bare newline
                                                        // otherwise. Each sub-line therefore adds exactly
                                                        // one row to each of the six columns.
                                                        try
                                                        {
                                                            MyDesc = MyCreditMemoLineRet.Desc.GetValue();
                                                            myDesc += (MyDesc + Environment.NewLine);
                                                        }
                                                        catch
                                                        {
                                                            myDesc += Environment.NewLine;
                                                        }
                                                        try
                                                        {
                                                            MyItem = MyCreditMemoLineRet.ItemRef.FullName.GetValue();
                                                            myItemNum += (MyItem + Environment.NewLine);
                                                        }
                                                        catch
                                                        {
                                                            myItemNum += Environment.NewLine;
                                                        }
                                                        try
                                                        {
                                                            // Numbers are turned into text with ToString under
                                                            // the current culture, so 2.5 appears as 2,5 on a
                                                            // system that uses a decimal comma.
                                                            MyQty = MyCreditMemoLineRet.Quantity.GetValue();
                                                            myQty += (MyQty.ToString() + Environment.NewLine);
                                                        }
                                                        catch
                                                        {
                                                            myQty += Environment.NewLine;
                                                        }
                                                        try
                                                        {
                                                            MyAmount = MyCreditMemoLineRet.Amount.GetValue();
                                                            myAmount += (MyAmount.ToString() + Environment.NewLine);
                                                        }
                                                        catch
                                                        {
                                                            myAmount += Environment.NewLine;
                                                        }
                                                        try
                                                        {
                                                            // The price is taken from ORRate.Rate. When the line
                                                            // carries no plain rate, the read throws and the
                                                            // price row is blank.
                                                            MyPrice = MyCreditMemoLineRet.ORRate.Rate.GetValue();
                                                            myPrice += (MyPrice.ToString() + Environment.NewLine);
                                                        }
                                                        catch
                                                        {
                                                            myPrice += Environment.NewLine;
                                                        }
                                                        try
                                                        {
                                                            MyUM = MyCreditMemoLineRet.UnitOfMeasure.GetValue();
                                                            myUM += (MyUM + Environment.NewLine);
                                                        }
                                                        catch
                                                        {
                                                            myUM += Environment.NewLine;
                                                        }
                                                    }
                                                }
                                                catch
                                                { }
                                                #endregion
                                                // The plain-line pass repeats the custom field and
                                                // item column logic on LineRet. For a group entry
                                                // LineRet is absent, so every read fails and the
                                                // group ends with one blank row per column after its
                                                // sub-lines. A group with two sub-lines thus adds
                                                // three rows.
                                                try
                                                {
                                                    #region Custom Fields
                                                    bool C1 = false;
                                                    bool C2 = false;
                                                    bool C3 = false;
                                                    bool C4 = false;
                                                    bool C5 = false;
                                                    try
                                                    {
                                                        // Same name matching as the grouped pass. A line
                                                        // with no DataExtRetList throws on Count and falls
                                                        // through to the blank-row step below.
                                                        for (int i2 = 0; i2 < LineRet.DataExtRetList.Count; i2++)
                                                        {
                                                            try
                                                            {
                                                                try
                                                                {
                                                                    if (LineRet.DataExtRetList.GetAt(i2).DataExtName.GetValue() == Custom1Name)
                                                                    {
                                                                        myCustom1 += (LineRet.DataExtRetList.GetAt(i2).DataExtValue.GetValue() + Environment.NewLine);
                                                                        C1 = true;
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    myCustom1 += ("" + Environment.NewLine);
                                                                }
                                                                try
                                                                {
                                                                    if (LineRet.DataExtRetList.GetAt(i2).DataExtName.GetValue() == Custom2Name)
                                                                    {
                                                                        myCustom2 += (LineRet.DataExtRetList.GetAt(i2).DataExtValue.GetValue() + Environment.NewLine);
                                                                        C2 = true;
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    myCustom2 += ("" + Environment.NewLine);
                                                                }
                                                                try
                                                                {
                                                                    if (LineRet.DataExtRetList.GetAt(i2).DataExtName.GetValue() == Custom3Name)
                                                                    {
                                                                        myCustom3 += (LineRet.DataExtRetList.GetAt(i2).DataExtValue.GetValue() + Environment.NewLine);
                                                                        C3 = true;
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    myCustom3 += ("" + Environment.NewLine);
                                                                }
                                                                try
                                                                {
                                                                    if (LineRet.DataExtRetList.GetAt(i2).DataExtName.GetValue() == Custom4Name)
                                                                    {
                                                                        myCustom4 += (LineRet.DataExtRetList.GetAt(i2).DataExtValue.GetValue() + Environment.NewLine);
                                                                        C4 = true;
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    myCustom4 += ("" + Environment.NewLine);
                                                                }
                                                                try
                                                                {
                                                                    if (LineRet.DataExtRetList.GetAt(i2).DataExtName.GetValue() == Custom5Name)
                                                                    {
                                                                        myCustom5 += (LineRet.DataExtRetList.GetAt(i2).DataExtValue.GetValue() + Environment.NewLine);
                                                                        C5 = true;
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    myCustom5 += ("" + Environment.NewLine);
                                                                }
                                                            }
                                                            catch
                                                            { }
                                                        }
                                                    }
                                                    catch { }
                                                    if (!C1)
                                                        myCustom1 += ("" + Environment.NewLine);
                                                    if (!C2)
                                                        myCustom2 += ("" + Environment.NewLine);
                                                    if (!C3)
                                                        myCustom3 += ("" + Environment.NewLine);
                                                    if (!C4)
                                                        myCustom4 += ("" + Environment.NewLine);
                                                    if (!C5)
                                                        myCustom5 += ("" + Environment.NewLine);

                                                    #endregion
                                                }
                                                catch { }

                                                // Each field is read on its own, so a text-only line
                                                // with Desc but no ItemRef still fills its
                                                // description row.
                                                try
                                                {
                                                    MyDesc = LineRet.Desc.GetValue();
                                                    myDesc += (MyDesc + Environment.NewLine);
                                                }
                                                catch
                                                {
                                                    myDesc += Environment.NewLine;
                                                }
                                                try
                                                {
                                                    MyItem = LineRet.ItemRef.FullName.GetValue();
                                                    myItemNum += (MyItem + Environment.NewLine);
                                                }
                                                catch
                                                {
                                                    myItemNum += Environment.NewLine;
                                                }
                                                try
                                                {
                                                    // Quantity, amount and price are doubles turned into
                                                    // text. A missing one leaves a blank row rather than
                                                    // a 0.
                                                    MyQty = LineRet.Quantity.GetValue();
                                                    myQty += (MyQty.ToString() + Environment.NewLine);
                                                }
                                                catch
                                                {
                                                    myQty += Environment.NewLine;
                                                }
                                                try
                                                {
                                                    MyAmount = LineRet.Amount.GetValue();
                                                    myAmount += (MyAmount.ToString() + Environment.NewLine);
                                                }
                                                catch
                                                {
                                                    myAmount += Environment.NewLine;
                                                }
                                                try
                                                {
                                                    MyPrice = LineRet.ORRate.Rate.GetValue();
                                                    myPrice += (MyPrice.ToString() + Environment.NewLine);
                                                }
                                                catch
                                                {
                                                    myPrice += Environment.NewLine;
                                                }
                                                try
                                                {
                                                    MyUM = LineRet.UnitOfMeasure.GetValue();
                                                    myUM += (MyUM + Environment.NewLine);
                                                }
                                                catch
                                                {
                                                    myUM += Environment.NewLine;
                                                }

                                            }
                                        }
                                        // ExistFlag is a shared field whose value is read after
                                        // the call below. Resetting it first stops a value left
                                        // from the previous memo from being acted on if that call
                                        // does not set it. With -1 none of the branches below
                                        // runs.
                                        ExistFlag = -1;
                                        try
                                        {
                                            // The check receives the negated balance as text, the
                                            // modification time, the TxnID, the resolved contacts
                                            // and the manager. The sub-entity it returns is used
                                            // when ExistFlag comes back 2 or 3. If the call
                                            // throws, the memo is skipped.
                                            CustomSubEntity CSE = CheckExistingEntrySolo(Convert.ToString(myBalance), myDateTimeModified, myRecord.TxnID.GetValue(), CList, SOManager);
                                            // When ExistFlag is 3, only the contact links are
                                            // refreshed, and only when the number of linked
                                            // contacts differs from CList. No field of the record
                                            // is rewritten.
                                            if (ExistFlag == 3)
                                            {
                                                try
                                                {
                                                    ContactList tempList = CSE.GetContacts();
                                                    if (CList.Count != tempList.Count)
                                                    {
                                                        CSE.SetContacts(CList);
                                                        CSE.Update();
                                                    }
                                                }
                                                catch { }
                                            }
                                            else if (ExistFlag == 1 || ExistFlag == 2)
                                            {
                                                // ExistFlag 1 creates a new sub-entity from the
                                                // manager, and 2 reuses the one returned by the
                                                // check. Both paths then write the same fields, with
                                                // the contacts set before any field.
                                                CustomSubEntity myBox;
                                                if (ExistFlag == 1)
                                                    myBox = SOManager.CreateCustomEntity();
                                                else
                                                    myBox = CSE;
                                                myBox.SetContacts(CList);

                                                try
                                                {
                                                    #region Date Fields
                                                    // Writes that depend on data that may be missing
                                                    // each have their own try. If an unguarded write
                                                    // below throws, the rest of this block is skipped,
                                                    // Update included.
                                                    try { myBox.Fields[qb_s_ShipDate, true] = Convert.ToDateTime(myShipDate); } catch { }
                                                    try { myBox.Fields[qb_s_SalesTax, true] = Convert.ToDecimal(myRecord.SalesTaxTotal.GetValue()); } catch { }
                                                    // The balance is written even when it is 0 because
                                                    // CreditRemaining was missing.
                                                    myBox.Fields[qb_s_BalanceRemaining, true] = Convert.ToDecimal(myBalance);
                                                    // Dates still at the 1/1/1900 marker are not
                                                    // written, so an existing record keeps the values it
                                                    // has for them.
                                                    if (myDueDate != Convert.ToDateTime("1/1/1900"))
                                                        myBox.Fields[qb_s_DueDate, true] = myDueDate;
                                                    if (myDateTimeModified != Convert.ToDateTime("1/1/1900"))
                                                        myBox.Fields[qb_s_DateModified, true] = myDateTimeModified;
                                                    if (myDateEstimate != Convert.ToDateTime("1/1/1900"))
                                                        myBox.Fields[qb_s_Date, true] = myDateEstimate;

                                                    #endregion
                                                    #region Strings
                                                    myBox.Fields[qb_s_Type, true] = myType;
                                                    myBox.Fields[qb_s_Number, true] = myRefNumber;
                                                    // The amount is stored negated: a memo total of 108
                                                    // becomes -108, which gives it the same sign as the
                                                    // stored balance.
                                                    myBox.Fields[qb_s_Amount, true] = -Convert.ToDecimal(mySubtotal);
                                                    myBox.Fields[qb_s_Terms, true] = myTerms;
                                                    myBox.Fields[qb_s_ShipVia, true] = myShipVia;
                                                    myBox.Fields[qb_s_Rep, true] = myRep;
                                                    myBox.Fields[qb_s_PO, true] = myPO;
                                                    myBox.Fields[qb_s_Class, true] = myClass;
                                                    myBox.Fields[qb_s_InvoiceID, true] = myRecord.TxnID.GetValue();     //Switched from RefNumber to TxnID for v1.1.6.11
                                                    // The newline-joined columns go into the detail
                                                    // fields as text, one row per line item, in the same
                                                    // order in every column.
                                                    myBox.Fields[qb_d_ItemDesc, true] = myDesc;
                                                    myBox.Fields[qb_d_ItemNum, true] = myItemNum;
                                                    myBox.Fields[qb_d_Qty, true] = myQty;
                                                    myBox.Fields[qb_d_Price, true] = myPrice;
                                                    myBox.Fields[qb_d_Amount, true] = myAmount;
                                                    myBox.Fields[UnitOfMeasureField, true] = myUM;
                                                    myBox.Fields[qb_s_CustomerName, true] = myName;

                                                    #region IsPending
                                                    try
                                                    {
                                                        // IsPending is stored as Yes or No in qb_d_isActive.
                                                        // If it cannot be read, the field is left unchanged.
                                                        if (myRecord.IsPending.GetValue())
                                                            myBox.Fields[qb_d_isActive, true] = "Yes";
                                                        else
                                                            myBox.Fields[qb_d_isActive, true] = "No";
                                                    }
                                                    catch { }
                                                    #endregion
                                                    #region Custom Fields
                                                    try
                                                    {
                                                        // The five custom columns are written together. If
                                                        // one write fails, the later ones in this group are
                                                        // skipped.
                                                        myBox.Fields[qb_d_Custom1, true] = myCustom1;
                                                        myBox.Fields[qb_d_Custom2, true] = myCustom2;
                                                        myBox.Fields[qb_d_Custom3, true] = myCustom3;
                                                        myBox.Fields[qb_d_Custom4, true] = myCustom4;
                                                        myBox.Fields[qb_d_Custom5, true] = myCustom5;
                                                    }
                                                    catch { }
                                                    #endregion
                                                    #region Memo
                                                    try
                                                    {
                                                        // Memo is read straight from the record here. When
                                                        // it is missing, the field is left unchanged instead
                                                        // of being cleared.
                                                        myBox.Fields[qb_Memo, true] = myRecord.Memo.GetValue();
                                                    }
                                                    catch { }
                                                    #endregion
                                                    #region Bill To
                                                    try
                                                    {
                                                        string myBillLine1 = "";
                                                        // Each address part falls back to empty on its own,
                                                        // so a missing Addr3 does not stop Addr4, City or
                                                        // the rest from being read.
                                                        try { myBillLine1 = myRecord.BillAddress.Addr1.GetValue(); } catch { }
                                                        string myBillLine2 = "";
                                                        try { myBillLine2 = myRecord.BillAddress.Addr2.GetValue(); } catch { }
                                                        string myBillLine3 = "";
                                                        try { myBillLine3 = myRecord.BillAddress.Addr3.GetValue(); } catch { }
                                                        string myBillLine4 = "";
                                                        try { myBillLine4 = myRecord.BillAddress.Addr4.GetValue(); } catch { }
                                                        string myBillCity = "";
                                                        try { myBillCity = myRecord.BillAddress.City.GetValue(); } catch { }
                                                        string myBillState = "";
                                                        try { myBillState = myRecord.BillAddress.State.GetValue(); } catch { }
                                                        string myBillZip = "";
                                                        try { myBillZip = myRecord.BillAddress.PostalCode.GetValue(); } catch { }
                                                        string myBillCountry = "";
                                                        try { myBillCountry = myRecord.BillAddress.Country.GetValue(); } catch { }

                                                        // The address is only written when a city is
                                                        // present. A result looks like
                                                        // "Line1\r\nLine2\r\nCity, ST 12345\nCountry". Empty
                                                        // address lines are left out.
                                                        if (myBillCity != "")
                                                            myBox.Fields[qb_d_Bill, true] = string.Format("{0}{1}{2}, {3} {4}\n{5}", string.Join(Environment.NewLine, new[] { myBillLine1, myBillLine2, myBillLine3, myBillLine4 }.Where(l => !string.IsNullOrEmpty(l))), Environment.NewLine, myBillCity, myBillState, myBillZip, myBillCountry);
                                                    }
                                                    catch { }
                                                    #endregion
                                                    #region Ship To
                                                    try
                                                    {
                                                        string myShipLine1 = "";
                                                        try { myShipLine1 = myRecord.ShipAddress.Addr1.GetValue(); } catch { }
                                                        string myShipLine2 = "";
                                                        try { myShipLine2 = myRecord.ShipAddress.Addr2.GetValue(); } catch { }
                                                        string myShipLine3 = "";
                                                        try { myShipLine3 = myRecord.ShipAddress.Addr3.GetValue(); } catch { }
                                                        string myShipLine4 = "";
                                                        try { myShipLine4 = myRecord.ShipAddress.Addr4.GetValue(); } catch { }
                                                        string myShipCity = "";
                                                        try { myShipCity = myRecord.ShipAddress.City.GetValue(); } catch { }
                                                        string myShipState = "";
                                                        try { myShipState = myRecord.ShipAddress.State.GetValue(); } catch { }
                                                        string myShipZip = "";
                                                        try { myShipZip = myRecord.ShipAddress.PostalCode.GetValue(); } catch { }
                                                        string myShipCountry = "";
                                                        try { myShipCountry = myRecord.ShipAddress.Country.GetValue(); } catch { }

                                                        // The ship-to text uses the same layout as the
                                                        // bill-to text and the same rule: without a ship
                                                        // city nothing is written.
                                                        if (myShipCity != "")
                                                            myBox.Fields[qb_d_Ship, true] = string.Format("{0}{1}{2}, {3} {4}\n{5}", string.Join(Environment.NewLine, new[] { myShipLine1, myShipLine2, myShipLine3, myShipLine4 }.Where(l => !string.IsNullOrEmpty(l))), Environment.NewLine, myShipCity, myShipState, myShipZip, myShipCountry);
                                                    }
                                                    catch { }
                                                    #endregion
                                                    #endregion
                                                    // Update saves the new or changed sub-entity. It
                                                    // runs only when none of the unguarded writes above
                                                    // threw.
                                                    myBox.Update();
                                                }
                                                catch { }
                                            }
                                        }
                                        catch { }
                                    }
                                    catch
                                    {
                                        // Any error not handled for this memo skips it, and the
                                        // loop moves on to the next one. Memos already saved stay
                                        // saved.
                                        continue;
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                    catch { }
                }
            }
            catch { }
        }
        #endregion
    }
}
