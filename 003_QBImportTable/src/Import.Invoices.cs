/*
 * Imports QuickBooks invoices into Act custom sub-entity records for the Import form. SoloInvoice
 * sends a qbXML invoice query through the supplied QuickBooks session and pages through the
 * results five invoices at a time using the iterator ID that comes back. For each invoice it finds
 * the Act contacts that carry the invoice's QuickBooks customer ID, then flattens the header, line
 * items, data-extension values and addresses into strings and numbers. It then calls
 * CheckExistingEntrySolo and reads the shared ExistFlag field to decide whether to create a
 * record, update one, or only re-link contacts. No failure is rethrown: each one is either
 * swallowed, skips the invoice, or is shown in a message box.
 */
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Lookups;
using Act.Framework.Contacts;
using Act.Shared.Collections;
using Act.Framework.Opportunities;
using Act.UI;
using Act.UI.Core;
using Keystroke.InteropQBFC8;
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net.NetworkInformation;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Newtonsoft.Json.Linq;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;



namespace QBImportTable
{
    public partial class Import : Form
    {



        /// <summary>
        /// Runs the whole import on the calling thread. That thread has to own the form, because
        /// the method writes lbl_status directly and pumps messages with DoEvents. Date1 and Date2
        /// are pasted verbatim into the request between MaxReturned and IncludeLineItem, so each
        /// must be valid qbXML element text for that position inside an InvoiceQueryRq; malformed
        /// text makes the request call fail, and the outermost catch reports it. sessionManager is
        /// used directly for every request, so the caller must open the session before calling and
        /// close it afterward. SOManager creates any new records. NoInlining keeps this method as
        /// its own frame in stack traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SoloInvoice(CustomSubEntityManager<CustomSubEntity> SOManager,  string Date1, string Date2, Keystroke.InteropQBFC8.QBSessionManager sessionManager)
        {
            // Outermost guard: anything not caught deeper, including a failure of the first
            // request, ends the import with one message box.
            try
            {
                lbl_status.Text = "Gathering Invoice Data from QB";
                // DoEvents lets the form repaint the status label before the blocking QuickBooks
                // call below; without it the new text would not show until the method returned.
                System.Windows.Forms.Application.DoEvents();

                // Create a MsgSetRequest object that is used to build up QBXML strings that will be sent to QuickBooks. For version 6.0 and higher, you should set the OnError attribute.
                IMsgSetRequest requestMsgSet = QBCore.NewQBMsgSetRequest(sessionManager, 6);
                requestMsgSet.Attributes.OnError = ENRqOnError.roeRollback;

                IMsgSetResponse responseMsgSet;

                string x1;
                string x3;
                // x1 and x3 are the fixed head and tail of the query, with onError set to
                // stopOnError in the XML itself. MaxReturned 5 caps each page at five invoices,
                // and that cap is why the iterator loop further down exists. IncludeLineItem true
                // is needed because the line-item columns are built from each invoice's line list.
                x1 = QBCore.QBXMLVersion + "<QBXML><QBXMLMsgsRq onError=\"stopOnError\"><InvoiceQueryRq requestID = \"6\"><MaxReturned>5</MaxReturned> ";
                x3 = "<IncludeLineItem>true</IncludeLineItem><IncludeLinkedTxn>false</IncludeLinkedTxn><IncludeRetElement>LineItemLinkedTxn</IncludeRetElement>" + "</InvoiceQueryRq></QBXMLMsgsRq></QBXML>";


                // The pieces are joined in a fixed order: head, Date1, Date2, tail. Any filter
                // elements therefore sit after MaxReturned and before IncludeLineItem.
                string xmlBuild = x1 + Date1 + Date2 + x3;

                // The XML string is sent as it is. The results are read from the returned message
                // set's ResponseList, and each entry in that list is handled by the loop below.
                responseMsgSet = sessionManager.DoRequestsFromXMLString(xmlBuild);
                IResponseList responseList = responseMsgSet.ResponseList;
                // flag marks the first pass of the iterator loop. While it is true, the loop works
                // on the response already in hand instead of sending a continue request.
                // importnumber counts invoices that reach the save step.
                bool flag = true;
                int importnumber = 0;

                try
                {
                    // Each response entry has its own try, so a failure on one entry shows a
                    // message and moves on to the next entry.
                    for (int i = 0; i <= responseList.Count - 1; i++)
                    {
                        try
                        {
                            IResponse response = responseList.GetAt(i);

                            // A response with status code 3020 is reported with its status message
                            // and skipped, and nothing from it is imported.
                            if (response.StatusCode == 3020)
                            {
                                System.Windows.Forms.MessageBox.Show("Error returned from query:\r" + response.StatusMessage);
                                continue;
                            }

                            // The iterator ID is captured once from the first response and reused
                            // in every continue request for that response.
                            string iteratorID = response?.iteratorID;



                            // The condition is checked against the response from the previous
                            // pass. Suppose the first response reports iteratorRemainingCount 7.
                            // The first pass handles the invoices in hand and clears flag. The
                            // condition then sees 7, so a continue request fetches up to five
                            // more. If that response reports 2, one more request follows, and when
                            // a response reports 0 the loop stops. If the first response reports
                            // 0, only one page is processed.
                            while (flag || response.iteratorRemainingCount > 0)
                            {


                                // Every pass after the first fetches the next page before
                                // processing anything.
                                if (flag == false)
                                {
                                    try
                                    {
                                        // The continue request replaces requestID with
                                        // iterator="Continue" and the saved iteratorID. Date1 and
                                        // Date2 and the same tail are sent again, so the request
                                        // keeps the same shape as the first one.
                                        x1 = string.Format("{0}<QBXML><QBXMLMsgsRq onError=\"stopOnError\"><InvoiceQueryRq iterator =\"Continue\" iteratorID =\"{1}\"><MaxReturned>5</MaxReturned> ", QBCore.QBXMLVersion, iteratorID);
                                        x3 = "<IncludeLineItem>true</IncludeLineItem><IncludeLinkedTxn>false</IncludeLinkedTxn><IncludeRetElement>LineItemLinkedTxn</IncludeRetElement>" + "</InvoiceQueryRq></QBXMLMsgsRq></QBXML>";

                                        xmlBuild = x1 + Date1 + Date2 + x3;
                                        responseMsgSet = sessionManager.DoRequestsFromXMLString(xmlBuild);
                                        responseList = responseMsgSet.ResponseList;
                                        // The new page replaces both responseList and response, so
                                        // the loop condition and the code below work on the newest
                                        // page.
                                        response = responseList.GetAt(0);
                                    }
                                    catch
                                    {
                                        // If a continue request fails, paging stops for this
                                        // response. Invoices already saved from earlier pages are
                                        // kept.
                                        break;
                                    }
                                }
                                // flag is cleared only after the first page is in hand, so the
                                // next pass sends a continue request.
                                if (flag) flag = false;
                                // The label shows how many invoices the current page says are
                                // still left. That number comes from the last response, not from a
                                // running count.
                                lbl_status.Text = "Iterator remaining count: " + response.iteratorRemainingCount.ToString();
                                System.Windows.Forms.Application.DoEvents();

                                try
                                {
                                    // A page with no Detail adds nothing, but the loop still goes
                                    // on while the remaining count is above zero.
                                    if (response.Detail != null)
                                    {
                                        ENResponseType responseType = (ENResponseType)response.Type.GetValue();
                                        // Detail is cast to an invoice list only when the response
                                        // type says it is an invoice query result; any other type
                                        // is passed over.
                                        if (responseType == ENResponseType.rtInvoiceQueryRs)
                                        {
                                            IInvoiceRetList invRetList = (IInvoiceRetList)response.Detail;

                                            // Some Detail elements contain a list (collection) of other elements, and QBFC interface creates a collection (list object) for these elements.
                                            // You typically iterate through these lists using a simple FOR loop, with the index to the list specified in an overloaded Item property.
                                            int j;
                                            // Each invoice gets its own try. A failure shows the
                                            // exception and moves on to the next invoice on the
                                            // page.
                                            for (j = 0; j <= invRetList.Count - 1; j++)
                                            {
                                                try
                                                {
                                                    IInvoiceRet invRet = invRetList.GetAt(j);

                                                    try
                                                    {
                                                        // Unless the "all invoices" radio button is checked,
                                                        // pending invoices are skipped. If IsPending cannot
                                                        // be read, the exception is swallowed and the
                                                        // invoice is kept.
                                                        if (!rad_Invoice_All.Checked && Convert.ToBoolean(invRet.IsPending.GetValue())) continue;
                                                    }
                                                    catch { }
                                                    // 1900-01-01 is used as a "not read" marker. Later,
                                                    // each date is written to the record only if it
                                                    // differs from this value, so a missing QuickBooks
                                                    // date leaves the existing field untouched and does
                                                    // not write the marker. For example, an invoice with
                                                    // no DueDate keeps invDueDate at 1900-01-01, and
                                                    // qb_s_DueDate is not set.
                                                    DateTime invTimeModified = Convert.ToDateTime("1900-01-01");
                                                    DateTime invTimeCreated = Convert.ToDateTime("1900-01-01");
                                                    DateTime invDueDate = Convert.ToDateTime("1900-01-01");
                                                    try
                                                    {
                                                        invTimeModified = invRet.TimeModified.GetValue();
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    try
                                                    {
                                                        // The record's main date comes from the transaction
                                                        // date (TxnDate), not from a creation timestamp. It
                                                        // is written to qb_s_Date later.
                                                        invTimeCreated = invRet.TxnDate.GetValue();
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    try
                                                    {
                                                        invDueDate = invRet.DueDate.GetValue();
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    // Both branches below must leave Clist holding the
                                                    // Act contacts the record will link to. Each branch
                                                    // skips the invoice when it finds no contact.
                                                    string CustomerID = "";
                                                    ContactList Clist = null;
                                                    // With the roll-up preference on, the invoice is
                                                    // linked to the customer's contact and, when that
                                                    // contact names a parent QuickBooks ID, to the
                                                    // parent's contact as well. If nothing matches, the
                                                    // method falls back to other lookups.
                                                    if (QBCore.pref_VendorRollup)
                                                    {
                                                        try
                                                        {
                                                            string S_QBParentName = "";
                                                            try
                                                            {
                                                                CustomerID = invRet.CustomerRef.ListID.GetValue();
                                                            }
                                                            catch
                                                            {
                                                                // An invoice without a readable customer ListID
                                                                // cannot be matched to any contact, so it is
                                                                // skipped.
                                                                continue;
                                                            }

                                                            CriteriaColumn QB_ParentID = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.QB_ParentQBID);
                                                            CriteriaColumn QB_ID = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
                                                            // A single criterion uses LogicalOperator.None. It
                                                            // matches contacts whose QuickBooks internal ID
                                                            // field equals the invoice's customer ListID.
                                                            Criteria[] criterias = new Criteria[] { new Criteria(LogicalOperator.None, 0, 0, QB_ID, OperatorEnum.EqualTo, CustomerID), };
                                                            ContactLookup contactLookup = actApplication.ActFramework.Lookups.LookupContactsReplace(criterias, true, true);
                                                            Clist = contactLookup.GetContacts((SortCriteria[])null);
                                                            // The two reads below look only at the first contact
                                                            // found.
                                                            if (Clist.Count != 0)
                                                            {
                                                                try
                                                                {
                                                                    // The record type is read only to see whether it can
                                                                    // be read. If reading it throws, UpdateQBIDType is
                                                                    // called for this customer ID and the contacts
                                                                    // found, and any failure there is swallowed.
                                                                    string type = QBCore.QB_RecordType.GetValue(Clist[0]).ToString();
                                                                }
                                                                catch
                                                                {
                                                                    try { UpdateQBIDType(CustomerID, Clist); }
                                                                    catch
                                                                    {
                                                                    }
                                                                }
                                                                try
                                                                {
                                                                    // If the first contact has no readable parent ID,
                                                                    // S_QBParentName stays empty and the lookup is not
                                                                    // widened.
                                                                    S_QBParentName = QBCore.QB_ParentQBID.GetValue(Clist[0]).ToString();
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }

                                                            // When a parent ID exists, the lookup is rerun with
                                                            // two criteria joined by Or. The first carries the
                                                            // Or and the second ends the chain with None. For
                                                            // example, with customer ID A and parent ID P, Clist
                                                            // ends up holding every contact whose QuickBooks ID
                                                            // is A or P, and the record is linked to all of
                                                            // them.
                                                            if (S_QBParentName != "")
                                                            {
                                                                criterias = new Criteria[] { new Criteria(LogicalOperator.Or, 0, 0, QB_ID, OperatorEnum.EqualTo, CustomerID), new Criteria(LogicalOperator.None, 0, 0, QB_ID, OperatorEnum.EqualTo, S_QBParentName) };
                                                                contactLookup = actApplication.ActFramework.Lookups.LookupContactsReplace(criterias, true, true);
                                                                Clist = contactLookup.GetContacts((SortCriteria[])null);

                                                            }
                                                            // If no contact carries the customer ID, fallback
                                                            // lookups run. With multi-level jobs on,
                                                            // QBListBrokenChild builds the list from the
                                                            // customer ID. Otherwise the customer ID is first
                                                            // resolved through QBCustomerLookupByID, and the
                                                            // result is then looked up in Act with
                                                            // ActCustomerLookupByID.
                                                            if (Clist.Count == 0)
                                                            {
                                                                try
                                                                {
                                                                    if (QBCore.pref_MultiLevelJobs)
                                                                    {
                                                                        Clist = QBListBrokenChild(CustomerID);

                                                                    }
                                                                    else
                                                                    {
                                                                        string Act_CustomerID = "";
                                                                        Act_CustomerID = QBCustomerLookupByID(CustomerID);
                                                                        Clist = ActCustomerLookupByID(Act_CustomerID);
                                                                    }
                                                                    // The invoice is skipped if the fallback finds no
                                                                    // contact or throws.
                                                                    if (Clist.Count == 0) continue;

                                                                }
                                                                catch
                                                                {
                                                                    continue;
                                                                }
                                                            }

                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }   //pref_VendorRollup
                                                    else
                                                    {
                                                        // Without roll-up, only contacts whose QuickBooks
                                                        // internal ID equals the invoice's customer ListID
                                                        // are linked. No parent or fallback lookup is done.
                                                        try
                                                        {
                                                            CustomerID = invRet.CustomerRef.ListID.GetValue();
                                                        }
                                                        catch
                                                        {
                                                            continue;
                                                        }

                                                        CriteriaColumn QB_ID = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
                                                        Criteria[] criterias = new Criteria[] { new Criteria(LogicalOperator.None, 0, 0, QB_ID, OperatorEnum.EqualTo, CustomerID), };
                                                        ContactLookup contactLookup = actApplication.ActFramework.Lookups.LookupContactsReplace(criterias, true, true);
                                                        Clist = contactLookup.GetContacts((SortCriteria[])null);
                                                        // An invoice whose customer has no matching Act
                                                        // contact is skipped here, before any field is read.
                                                        if (Clist.Count == 0) continue;
                                                    }





                                                    // type1 stays empty if the type cannot be read. The
                                                    // two values named below are replaced by fixed
                                                    // identifier strings before being stored, and any
                                                    // other value is stored unchanged.
                                                    string type1 = "";
                                                    try
                                                    {
                                                        type1 = invRet.Type.GetValue().ToString();
                                                    }
                                                    catch { }
                                                    if (type1 == "AccountsPayable")
                                                        type1 = "B3449EC9-7487-41c7-95C3-EF5B54993250";
                                                    else if (type1 == "AccountsReceivable")
                                                        type1 = "FF2E0C6A-1BCA-4c44-8178-06FC8DCCC58B";

                                                    string Num1 = "";
                                                    try
                                                    {
                                                        Num1 = invRet.RefNumber.GetValue();
                                                    }
                                                    catch { }
                                                    // The total is the subtotal plus sales tax; for
                                                    // example, subtotal 100 and tax 8.25 give 108.25. If
                                                    // either value cannot be read, the total falls back
                                                    // to the subtotal alone, and it stays 0 if that is
                                                    // missing too.
                                                    double TotalNum = 0;
                                                    try
                                                    {
                                                        TotalNum = invRet.Subtotal.GetValue() + invRet.SalesTaxTotal.GetValue();
                                                    }
                                                    catch
                                                    {
                                                        try
                                                        {
                                                            TotalNum = invRet.Subtotal.GetValue();
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                    // The ship date is kept as a short date string and
                                                    // converted back to a DateTime when it is written.
                                                    // An invoice with no ship date leaves the string
                                                    // empty, the conversion throws, and the field is not
                                                    // set.
                                                    string S_ShipDate = "";
                                                    try
                                                    {
                                                        S_ShipDate = invRet.ShipDate.GetValue().ToShortDateString();
                                                    }
                                                    catch { }

                                                    string CustomerName = "";
                                                    try
                                                    {
                                                        CustomerName = invRet.CustomerRef.FullName.GetValue();
                                                    }
                                                    catch { }

                                                    // A missing balance counts as 0. That 0 is what is
                                                    // passed to CheckExistingEntrySolo and stored on the
                                                    // record.
                                                    double BalanceRemaining = 0;
                                                    try
                                                    {
                                                        BalanceRemaining = invRet.BalanceRemaining.GetValue();
                                                    }
                                                    catch { BalanceRemaining = 0; }

                                                    // Missing header text fields default to a single
                                                    // space, and that space is written to the record as
                                                    // it is.
                                                    string Terms = " ";
                                                    try
                                                    {
                                                        Terms = invRet.TermsRef.FullName.GetValue();
                                                    }
                                                    catch { Terms = " "; }

                                                    string ShipMethod = " ";
                                                    try
                                                    {
                                                        ShipMethod = invRet.ShipMethodRef.FullName.GetValue();
                                                    }
                                                    catch { ShipMethod = " "; }

                                                    string Rep = " ";
                                                    try
                                                    {
                                                        Rep = invRet.SalesRepRef.FullName.GetValue();
                                                    }
                                                    catch { Rep = " "; }

                                                    string PO = " ";
                                                    try
                                                    {
                                                        PO = invRet.PONumber.GetValue();
                                                    }
                                                    catch { PO = " "; }

                                                    string Class = " ";
                                                    try
                                                    {
                                                        Class = invRet.ClassRef.FullName.GetValue();
                                                    }
                                                    catch { Class = " "; }

                                                    string Memo = " ";
                                                    try
                                                    {
                                                        Memo = invRet.Memo.GetValue();
                                                    }
                                                    catch { Memo = " "; }


                                                    // Each accumulator holds one column of the line-item
                                                    // grid as multi-line text. Every line entry appends
                                                    // its value plus a line break, or a bare line break
                                                    // when the value is missing, so row N of every
                                                    // column refers to the same line. The "{NP}" prefix
                                                    // shares the first row. For example, with quantity 2
                                                    // on the first entry and none on the second, the
                                                    // line pass makes Qty "{NP}2" on its first row
                                                    // followed by an empty row.
                                                    string ItemDesc = "{NP}";
                                                    string ItemName = "{NP}";
                                                    string Qty = "{NP}";
                                                    string Amount = "{NP}";
                                                    string Price = "{NP}";
                                                    string Um = "{NP}";
                                                    string Custom1 = "{NP}";
                                                    string Custom2 = "{NP}";
                                                    string Custom3 = "{NP}";
                                                    string Custom4 = "{NP}";
                                                    string Custom5 = "{NP}";
                                                    // An invoice with no line list keeps every column at
                                                    // "{NP}".
                                                    IORInvoiceLineRetList oRInvoiceLineRetList = invRet.ORInvoiceLineRetList;
                                                    if (oRInvoiceLineRetList != null)
                                                    {
                                                        // Each line entry goes through two passes: the
                                                        // sub-lines of a group, then the entry read as a
                                                        // plain line. Every read in both passes is guarded,
                                                        // so a read that fails still appends a line break
                                                        // and keeps the columns aligned.
                                                        for (int l = 0; l <= oRInvoiceLineRetList.Count - 1; l++)
                                                        {
                                                            IInvoiceLineRet invLineRet = oRInvoiceLineRetList.GetAt(l).InvoiceLineRet;

                                                            string ItemDesc1 = "";
                                                            double Qty1 = 0;
                                                            string ItemName1 = "";
                                                            double Amount1 = 0;
                                                            double price1 = 0;
                                                            string Um1 = "";
                                                            string c1 = "";
                                                            string c2 = "";
                                                            string c3 = "";
                                                            string c4 = "";
                                                            string c5 = "";

                                                            try
                                                            {
                                                                // This pass walks the lines inside a group. If the
                                                                // entry has no group, or any read here fails outside
                                                                // the per-field guards, the surrounding catch ends
                                                                // the pass for this entry. The entry then gets only
                                                                // the plain-line rows added below.
                                                                IInvoiceLineRetList invLineRetList = oRInvoiceLineRetList.GetAt(l).InvoiceLineGroupRet.InvoiceLineRetList;

                                                                for (int sub = 0; sub < invLineRetList.Count; sub++)
                                                                {
                                                                    IInvoiceLineRet invsubLineRet = invLineRetList.GetAt(sub);
                                                                    // The flags record whether each of the five
                                                                    // data-extension columns received a row from this
                                                                    // sub-line. Any column that did not get one is
                                                                    // padded afterward.
                                                                    bool isCust1 = false, isCust2 = false, isCust3 = false, isCust4 = false, isCust5 = false;
                                                                    try
                                                                    {
                                                                        for (int i1 = 0; i1 < invsubLineRet.DataExtRetList.Count; i1++)
                                                                        {
                                                                            // Each data extension is matched against the five
                                                                            // configured names from QBCore. A match appends the
                                                                            // extension's value, or a bare line break if the
                                                                            // value cannot be read.
                                                                            if (invsubLineRet.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom1Name)
                                                                            {
                                                                                isCust1 = true;
                                                                                try
                                                                                {
                                                                                    c1 = invsubLineRet.DataExtRetList.GetAt(i1).DataExtValue.GetValue();
                                                                                    Custom1 += c1 + System.Environment.NewLine;
                                                                                }
                                                                                catch
                                                                                {
                                                                                    Custom1 += System.Environment.NewLine;
                                                                                }
                                                                            }
                                                                            if (invsubLineRet.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom2Name)
                                                                            {
                                                                                isCust2 = true;
                                                                                try
                                                                                {
                                                                                    c2 = invsubLineRet.DataExtRetList.GetAt(i1).DataExtValue.GetValue();
                                                                                    Custom2 += c2 + System.Environment.NewLine;
                                                                                }
                                                                                catch
                                                                                {
                                                                                    Custom2 += System.Environment.NewLine;
                                                                                }
                                                                            }
                                                                            if (invsubLineRet.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom3Name)
                                                                            {
                                                                                isCust3 = true;
                                                                                try
                                                                                {
                                                                                    c3 = invsubLineRet.DataExtRetList.GetAt(i1).DataExtValue.GetValue();
                                                                                    Custom3 += c3 + System.Environment.NewLine;
                                                                                }
                                                                                catch
                                                                                {
                                                                                    Custom3 += System.Environment.NewLine;
                                                                                }
                                                                            }
                                                                            if (invsubLineRet.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom4Name)
                                                                            {
                                                                                isCust4 = true;
                                                                                try
                                                                                {
                                                                                    c4 = invsubLineRet.DataExtRetList.GetAt(i1).DataExtValue.GetValue();
                                                                                    Custom4 += c4 + System.Environment.NewLine;
                                                                                }
                                                                                catch
                                                                                {
                                                                                    Custom4 += System.Environment.NewLine;
                                                                                }
                                                                            }
                                                                            if (invsubLineRet.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom5Name)
                                                                            {
                                                                                isCust5 = true;
                                                                                try
                                                                                {
                                                                                    c5 = invsubLineRet.DataExtRetList.GetAt(i1).DataExtValue.GetValue();
                                                                                    Custom5 += c5 + System.Environment.NewLine;
                                                                                }
                                                                                catch
                                                                                {
                                                                                    Custom5 += System.Environment.NewLine;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    catch { }
                                                                    // A column with no matching extension on this
                                                                    // sub-line gets an empty row. This keeps the custom
                                                                    // columns in step with the item columns.
                                                                    if (isCust1 == false) Custom1 += System.Environment.NewLine;
                                                                    if (isCust2 == false) Custom2 += System.Environment.NewLine;
                                                                    if (isCust3 == false) Custom3 += System.Environment.NewLine;
                                                                    if (isCust4 == false) Custom4 += System.Environment.NewLine;
                                                                    if (isCust5 == false) Custom5 += System.Environment.NewLine;
                                                                    try
                                                                    {
                                                                        ItemDesc1 = invsubLineRet.Desc.GetValue();
                                                                        // Item description, name, quantity, amount, rate and
                                                                        // unit of measure each add one row per sub-line,
                                                                        // using the same append-or-blank rule as the custom
                                                                        // columns. Numbers are written with the default
                                                                        // ToString formatting.
                                                                        ItemDesc += ItemDesc1 + System.Environment.NewLine; ;
                                                                    }
                                                                    catch
                                                                    {
                                                                        ItemDesc += System.Environment.NewLine;
                                                                    }
                                                                    try
                                                                    {
                                                                        ItemName1 = invsubLineRet.ItemRef.FullName.GetValue();
                                                                        ItemName += ItemName1 + System.Environment.NewLine;

                                                                    }
                                                                    catch
                                                                    {
                                                                        ItemName += System.Environment.NewLine;
                                                                    }

                                                                    try
                                                                    {
                                                                        Qty1 = invsubLineRet.Quantity.GetValue();
                                                                        Qty += Qty1.ToString() + System.Environment.NewLine;
                                                                    }
                                                                    catch { Qty += System.Environment.NewLine; }

                                                                    try
                                                                    {
                                                                        Amount1 = invsubLineRet.Amount.GetValue();
                                                                        Amount += Amount1.ToString() + System.Environment.NewLine;
                                                                    }
                                                                    catch { Amount += System.Environment.NewLine; }

                                                                    try
                                                                    {
                                                                        price1 = invsubLineRet.ORRate.Rate.GetValue();
                                                                        Price += price1.ToString() + System.Environment.NewLine;
                                                                    }
                                                                    catch { Price += System.Environment.NewLine; }

                                                                    try
                                                                    {
                                                                        Um1 = invsubLineRet.UnitOfMeasure.GetValue();
                                                                        Um += Um1 + System.Environment.NewLine;
                                                                    }
                                                                    catch { Um += System.Environment.NewLine; }


                                                                }
                                                            }
                                                            catch { }

                                                            // Second pass: the entry itself read as a plain
                                                            // invoice line. The flags are reset here, so the
                                                            // custom columns get rows for this entry
                                                            // independently of the group pass.
                                                            try
                                                            {
                                                                bool isCust1 = false, isCust2 = false, isCust3 = false, isCust4 = false, isCust5 = false;
                                                                try
                                                                {
                                                                    // If DataExtRetList cannot be read, the inner catch
                                                                    // leaves every flag false. The padding below then
                                                                    // gives each custom column one empty row.
                                                                    for (int i1 = 0; i1 < invLineRet.DataExtRetList.Count; i1++)
                                                                    {
                                                                        if (invLineRet.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom1Name)
                                                                        {
                                                                            isCust1 = true;
                                                                            try
                                                                            {
                                                                                c1 = invLineRet.DataExtRetList.GetAt(i1).DataExtValue.GetValue();
                                                                                Custom1 += c1 + System.Environment.NewLine;
                                                                            }
                                                                            catch
                                                                            {
                                                                                Custom1 += System.Environment.NewLine;
                                                                            }
                                                                        }
                                                                        if (invLineRet.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom2Name)
                                                                        {
                                                                            isCust2 = true;
                                                                            try
                                                                            {
                                                                                c2 = invLineRet.DataExtRetList.GetAt(i1).DataExtValue.GetValue();
                                                                                Custom2 += c2 + System.Environment.NewLine;
                                                                            }
                                                                            catch
                                                                            {
                                                                                Custom2 += System.Environment.NewLine;
                                                                            }
                                                                        }
                                                                        if (invLineRet.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom3Name)
                                                                        {
                                                                            isCust3 = true;
                                                                            try
                                                                            {
                                                                                c3 = invLineRet.DataExtRetList.GetAt(i1).DataExtValue.GetValue();
                                                                                Custom3 += c3 + System.Environment.NewLine;
                                                                            }
                                                                            catch
                                                                            {
                                                                                Custom3 += System.Environment.NewLine;
                                                                            }
                                                                        }
                                                                        if (invLineRet.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom4Name)
                                                                        {
                                                                            isCust4 = true;
                                                                            try
                                                                            {
                                                                                c4 = invLineRet.DataExtRetList.GetAt(i1).DataExtValue.GetValue();
                                                                                Custom4 += c4 + System.Environment.NewLine;
                                                                            }
                                                                            catch
                                                                            {
                                                                                Custom4 += System.Environment.NewLine;
                                                                            }
                                                                        }
                                                                        if (invLineRet.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom5Name)
                                                                        {
                                                                            isCust5 = true;
                                                                            try
                                                                            {
                                                                                c5 = invLineRet.DataExtRetList.GetAt(i1).DataExtValue.GetValue();
                                                                                Custom5 += c5 + System.Environment.NewLine;
                                                                            }
                                                                            catch
                                                                            {
                                                                                Custom5 += System.Environment.NewLine;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                catch { }
                                                                // Same padding rule as in the group pass: one row
                                                                // per custom column for this entry.
                                                                if (isCust1 == false) Custom1 += System.Environment.NewLine;
                                                                if (isCust2 == false) Custom2 += System.Environment.NewLine;
                                                                if (isCust3 == false) Custom3 += System.Environment.NewLine;
                                                                if (isCust4 == false) Custom4 += System.Environment.NewLine;
                                                                if (isCust5 == false) Custom5 += System.Environment.NewLine;
                                                            }
                                                            catch { }

                                                            try
                                                            {
                                                                // These reads also run for group entries. When a
                                                                // read fails, the catch appends an empty row, so a
                                                                // group adds its sub-line rows plus one row from
                                                                // this pass.
                                                                ItemDesc1 = invLineRet.Desc.GetValue();
                                                                ItemDesc += ItemDesc1 + System.Environment.NewLine; ;
                                                            }
                                                            catch
                                                            {
                                                                ItemDesc += System.Environment.NewLine;
                                                            }
                                                            try
                                                            {
                                                                ItemName1 = invLineRet.ItemRef.FullName.GetValue();
                                                                ItemName += ItemName1 + System.Environment.NewLine;

                                                            }
                                                            catch
                                                            {
                                                                ItemName += System.Environment.NewLine;
                                                            }

                                                            try
                                                            {
                                                                Qty1 = invLineRet.Quantity.GetValue();
                                                                Qty += Qty1.ToString() + System.Environment.NewLine;
                                                            }
                                                            catch { Qty += System.Environment.NewLine; }

                                                            try
                                                            {
                                                                Amount1 = invLineRet.Amount.GetValue();
                                                                Amount += Amount1.ToString() + System.Environment.NewLine;
                                                            }
                                                            catch { Amount += System.Environment.NewLine; }

                                                            try
                                                            {
                                                                price1 = invLineRet.ORRate.Rate.GetValue();
                                                                Price += price1.ToString() + System.Environment.NewLine;
                                                            }
                                                            catch { Price += System.Environment.NewLine; }

                                                            try
                                                            {
                                                                Um1 = invLineRet.UnitOfMeasure.GetValue();
                                                                Um += Um1 + System.Environment.NewLine;
                                                            }
                                                            catch { Um += System.Environment.NewLine; }

                                                        }
                                                    }

                                                    // ExistFlag is a shared field. It is reset before
                                                    // each check so that a value left from the previous
                                                    // invoice cannot choose the branch. If the check
                                                    // leaves it at -1, or sets any value other than 1, 2
                                                    // or 3, nothing is written for this invoice.
                                                    ExistFlag = -1;
                                                    try
                                                    {
                                                        // The balance (as a string), the modified time, the
                                                        // QuickBooks transaction ID, the contacts and the
                                                        // manager are passed to the check. The branch taken
                                                        // below depends on the ExistFlag value the check
                                                        // leaves, and CustomEntity is the record it returns.
                                                        CustomSubEntity CustomEntity = CheckExistingEntrySolo(System.Convert.ToString(BalanceRemaining), invTimeModified, invRet.TxnID.GetValue(), Clist, SOManager);
                                                        // For flag 3, no invoice fields are rewritten. Only
                                                        // the record's contact links are synced with Clist.
                                                        if (ExistFlag == 3)
                                                        {
                                                            try
                                                            {
                                                                //reassign customer
                                                                ContactList CCCompare = CustomEntity.GetContacts((SortCriteria[])null);
                                                                // Only the number of linked contacts is compared.
                                                                // The links are replaced and saved when the count
                                                                // differs, for example when a parent contact is
                                                                // added under roll-up.
                                                                if (Clist.Count != CCCompare.Count)
                                                                {
                                                                    CustomEntity.SetContacts(Clist);
                                                                    CustomEntity.Update();
                                                                }
                                                            }
                                                            catch { }
                                                        }
                                                        else if (ExistFlag == 1 || ExistFlag == 2)
                                                        {
                                                            CustomSubEntity CSE;
                                                            // Flag 1 creates a new record through SOManager, and
                                                            // flag 2 rewrites the record the check returned.
                                                            // Both then get the full field set below.
                                                            if (ExistFlag == 1)
                                                                CSE = SOManager.CreateCustomEntity();
                                                            else
                                                                CSE = CustomEntity;
                                                            // Contacts are set before the fields so the record
                                                            // carries its links when Update saves it.
                                                            CSE.SetContacts(Clist);

                                                            try
                                                            {
                                                                // Fields that may be missing or fail to convert are
                                                                // written in their own try, so one bad value leaves
                                                                // only that field unset and the rest are still
                                                                // written.
                                                                try { CSE.Fields[QBCore.qb_s_ShipDate, true] = Convert.ToDateTime(S_ShipDate); }
                                                                catch { }
                                                                // Sales tax is read again from the invoice, not
                                                                // taken from the total. If the invoice has no tax
                                                                // value, the field is left as it was.
                                                                try { CSE.Fields[QBCore.qb_s_SalesTax, true] = Convert.ToDecimal(invRet.SalesTaxTotal.GetValue()); }
                                                                catch { }
                                                                try { CSE.Fields[QBCore.qb_s_BalanceRemaining, true] = Convert.ToDecimal(BalanceRemaining); }
                                                                catch { }
                                                                // The three dates are written only when they were
                                                                // actually read. See the 1900-01-01 marker set
                                                                // above.
                                                                if (invDueDate != Convert.ToDateTime("1900-01-01"))
                                                                    CSE.Fields[QBCore.qb_s_DueDate, true] = invDueDate;
                                                                if (invTimeModified != Convert.ToDateTime("1900-01-01"))
                                                                    CSE.Fields[QBCore.qb_s_DateModified, true] = invTimeModified;
                                                                if (invTimeCreated != Convert.ToDateTime("1900-01-01"))
                                                                    CSE.Fields[QBCore.qb_s_Date, true] = invTimeCreated;

                                                                // Type, number, terms, ship method, rep, PO and
                                                                // class are written without their own guard. A
                                                                // failure here jumps to the catch below, and the
                                                                // invoice is skipped without saving.
                                                                CSE.Fields[QBCore.qb_s_Type, true] = type1;
                                                                CSE.Fields[QBCore.qb_s_Number, true] = Num1;
                                                                try { CSE.Fields[QBCore.qb_s_Amount, true] = Convert.ToDecimal(TotalNum); }
                                                                catch { }
                                                                CSE.Fields[QBCore.qb_s_Terms, true] = Terms;
                                                                CSE.Fields[QBCore.qb_s_ShipVia, true] = ShipMethod;
                                                                CSE.Fields[QBCore.qb_s_Rep, true] = Rep;
                                                                CSE.Fields[QBCore.qb_s_PO, true] = PO;
                                                                CSE.Fields[QBCore.qb_s_Class, true] = Class;
                                                                // The transaction ID is read again here. If that
                                                                // read fails, the record is still saved without it.
                                                                try { CSE.Fields[QBCore.qb_s_InvoiceID, true] = invRet.TxnID.GetValue(); }
                                                                catch { }
                                                                // The multi-line item columns built above are stored
                                                                // as they are, each beginning with "{NP}".
                                                                CSE.Fields[QBCore.qb_d_ItemDesc, true] = ItemDesc;
                                                                CSE.Fields[QBCore.qb_d_ItemNum, true] = ItemName;
                                                                CSE.Fields[QBCore.qb_d_Qty, true] = Qty;
                                                                CSE.Fields[QBCore.qb_d_Price, true] = Price;
                                                                CSE.Fields[QBCore.qb_d_Amount, true] = Amount;
                                                                CSE.Fields[QBCore.UnitOfMeasureField, true] = Um;
                                                                CSE.Fields[QBCore.qb_s_CustomerName, true] = CustomerName;
                                                                // The five custom columns share one try. If one
                                                                // assignment throws, the columns after it are not
                                                                // written, but the rest of the record is still
                                                                // saved.
                                                                try
                                                                {
                                                                    CSE.Fields[QBCore.qb_d_Custom1, true] = Custom1;
                                                                    CSE.Fields[QBCore.qb_d_Custom2, true] = Custom2;
                                                                    CSE.Fields[QBCore.qb_d_Custom3, true] = Custom3;
                                                                    CSE.Fields[QBCore.qb_d_Custom4, true] = Custom4;
                                                                    CSE.Fields[QBCore.qb_d_Custom5, true] = Custom5;
                                                                }
                                                                catch { }

                                                                try
                                                                {
                                                                    // The status text comes from IsPending: pending
                                                                    // invoices are marked "Not Invoiced", and all others
                                                                    // "Invoiced". If IsPending cannot be read, the field
                                                                    // is left unchanged.
                                                                    if(invRet.IsPending.GetValue())
                                                                        CSE.Fields[QBCore.qb_d_isActive, true] = "Not Invoiced";
                                                                    else
                                                                        CSE.Fields[QBCore.qb_d_isActive, true] = "Invoiced";
                                                                }
                                                                catch { }
                                                                try
                                                                {
                                                                    // The memo is read again from the invoice, so a
                                                                    // missing memo leaves the field unchanged instead of
                                                                    // writing the single-space default.
                                                                    CSE.Fields[QBCore.qb_Memo, true] = invRet.Memo.GetValue();
                                                                }
                                                                catch { }
                                                                // Each part of the bill address is read on its own.
                                                                // Any missing part becomes empty text, and any
                                                                // failure in the block leaves the bill field unset.
                                                                try
                                                                {
                                                                    string bLine1 = "";
                                                                    try { bLine1 = invRet.BillAddress.Addr1.GetValue(); }
                                                                    catch { }
                                                                    string bLine2 = "";
                                                                    try { bLine2 = invRet.BillAddress.Addr2.GetValue(); }
                                                                    catch { }
                                                                    string bLine3 = "";
                                                                    try { bLine3 = invRet.BillAddress.Addr3.GetValue(); }
                                                                    catch { }
                                                                    string bLine4 = "";
                                                                    try { bLine4 = invRet.BillAddress.Addr4.GetValue(); }
                                                                    catch { }
                                                                    string bCity = "";
                                                                    try { bCity = invRet.BillAddress.City.GetValue(); }
                                                                    catch { }
                                                                    string bState = "";
                                                                    try { bState = invRet.BillAddress.State.GetValue(); }
                                                                    catch { }
                                                                    string bZip = "";
                                                                    try { bZip = invRet.BillAddress.PostalCode.GetValue(); }
                                                                    catch { }
                                                                    string bCountry = "";
                                                                    try { bCountry = invRet.BillAddress.Country.GetValue(); }
                                                                    catch { }

                                                                    // The address is written only when a city was read.
                                                                    // It is laid out as three street lines, then "City,
                                                                    // State Zip", then the country. For example, lines
                                                                    // "Suite 5", "", "" with city Springfield, state IL,
                                                                    // zip 62701 and country US give five lines, two of
                                                                    // them empty, ending "Springfield, IL 62701" and
                                                                    // "US".
                                                                    if (bCity != "")
                                                                        CSE.Fields[QBCore.qb_d_Bill, true] = bLine1 + System.Environment.NewLine +
                                                                        bLine2 + System.Environment.NewLine +
                                                                        bLine3 + System.Environment.NewLine +
                                                                        bCity + ", " +
                                                                        bState + " " +
                                                                        bZip + System.Environment.NewLine +
                                                                        bCountry;




                                                                }
                                                                catch { }

                                                                try
                                                                {
                                                                    string bLine1 = "";
                                                                    try { bLine1 = invRet.ShipAddress.Addr1.GetValue(); }
                                                                    catch { }
                                                                    string bLine2 = "";
                                                                    try { bLine2 = invRet.ShipAddress.Addr2.GetValue(); }
                                                                    catch { }
                                                                    string bLine3 = "";
                                                                    try { bLine3 = invRet.ShipAddress.Addr3.GetValue(); }
                                                                    catch { }
                                                                    string bLine4 = "";
                                                                    try { bLine4 = invRet.ShipAddress.Addr4.GetValue(); }
                                                                    catch { }
                                                                    string bCity = "";
                                                                    try { bCity = invRet.ShipAddress.City.GetValue(); }
                                                                    catch { }
                                                                    string bState = "";
                                                                    try { bState = invRet.ShipAddress.State.GetValue(); }
                                                                    catch { }
                                                                    string bZip = "";
                                                                    try { bZip = invRet.ShipAddress.PostalCode.GetValue(); }
                                                                    catch { }
                                                                    string bCountry = "";
                                                                    try { bCountry = invRet.ShipAddress.Country.GetValue(); }
                                                                    catch { }

                                                                    // The ship address uses the same layout and the same
                                                                    // city check as the bill address, and is stored in
                                                                    // qb_d_Ship.
                                                                    if (bCity != "")
                                                                        CSE.Fields[QBCore.qb_d_Ship, true] = bLine1 + System.Environment.NewLine +
                                                                        bLine2 + System.Environment.NewLine +
                                                                        bLine3 + System.Environment.NewLine +
                                                                        bCity + ", " +
                                                                        bState + " " +
                                                                        bZip + System.Environment.NewLine +
                                                                        bCountry;




                                                                }
                                                                catch { }
                                                                // The counter goes up before Update, so it also
                                                                // counts an invoice whose save then throws.
                                                                importnumber++;
                                                                CSE.Update();
                                                            }
                                                            catch
                                                            {
                                                                // If any unguarded assignment or the save fails, the
                                                                // invoice is dropped without a message and the loop
                                                                // moves on to the next invoice on the page.
                                                                continue;
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // A failure in the existence check or the contact
                                                        // re-link shows the exception text, and the loop
                                                        // moves on to the next invoice.
                                                        System.Windows.Forms.MessageBox.Show(ex.ToString());
                                                    }//try existing entry
                                                }
                                                catch (Exception ex)
                                                {
                                                    // A failure reading an invoice shows the exception
                                                    // text, and the loop moves on to the next invoice on
                                                    // the same page.
                                                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                                                }
                                            }


                                        }

                                    }

                                }
                                catch (Exception ex)
                                {
                                    // A failure while processing a page shows the exception text.
                                    // The iterator loop then checks the remaining count again and
                                    // may fetch the next page.
                                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                                }
                            } //iterator
                        }
                        catch (Exception ex)
                        {
                            // A failure with one response entry, including a paging failure
                            // outside the continue request's own guard, shows the exception and
                            // moves on to the next entry.
                            System.Windows.Forms.MessageBox.Show(ex.ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Reached if looping over the response list itself fails. Records already
                    // saved stay saved.
                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                }
            }
            catch (Exception ex)
            {
                // Last resort: reports failures from the first request, such as malformed Date1 or
                // Date2 text or a closed session, before any invoice is read.
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }



    }

}
