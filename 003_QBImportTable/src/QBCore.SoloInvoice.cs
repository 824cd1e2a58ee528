/*
 * Imports QuickBooks invoices into Act by sending one hand-built qbXML invoice query and storing
 * each accepted invoice as a custom sub-entity linked to Act contacts. The query asks for invoices
 * modified between two dates, carries a QBDBID element with the given ID, and keeps only PO
 * numbers that end in RCV#. For each invoice the code first finds contacts by the customer's
 * ListID. When pref_VendorRollup is set, the customer's parent contacts can be added, and the
 * contact open in Act is used as a fallback. It then flattens header values, line items, custom
 * data extensions and addresses into strings. CheckExistingEntrySolo sets the shared ExistFlag
 * field, and that flag decides whether an entity is created, rewritten or only relinked. Nearly
 * every read sits in an empty catch, so a missing QuickBooks value becomes an empty string, a zero
 * or a minimum-date marker, and a failing invoice is dropped without stopping the rest.
 */
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Lookups;
using Act.Shared.Collections;
using Act.UI;
using Keystroke.InteropQBFC8;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace QBImportTable
{
    public partial class QBCore : IPlugin
    {

        #region QuickBooks

        /// <summary>
        /// Runs one invoice query for the modification window Date1 to Date2 and writes the results
        /// through SOManager. CList is only a working variable: it is reassigned for each invoice,
        /// and because it is passed by value the caller's reference is not changed. The outermost
        /// catch swallows any exception raised in the body, so the caller gets no error signal. It
        /// cannot tell whether every invoice, some invoices or none were imported.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SoloInvoice(CustomSubEntityManager<Policy> SOManager, string Date1, string Date2, QBSessionManager sessionManager, string QBID, ContactList CList, string CustomerName, string Status)
        {
            // The dates are pasted into the filter as raw text, so Date1 and Date2 must already be
            // in a form QuickBooks accepts for modified-date filters. Nothing here parses,
            // validates or escapes them.
            string Datecond = string.Format("<ModifiedDateRangeFilter><FromModifiedDate>{0}</FromModifiedDate><ToModifiedDate>{1}</ToModifiedDate></ModifiedDateRangeFilter>", Date1, Date2);
            try
            {
                // Lets the Windows Forms message loop handle pending messages before the blocking
                // QuickBooks round trip, so the host window can repaint. It runs once per call,
                // not once per invoice.
                Application.DoEvents();

                IMsgSetRequest requestSet = NewQBMsgSetRequest(sessionManager, 6);
                requestSet.Attributes.OnError = ENRqOnError.roeContinue;

                IMsgSetResponse responseSet;

                //Create the XML
                string BeginXML = "";
                string EndXML = "";
                // The request is sent as raw qbXML text. The processing instruction declares qbXML
                // 6.0, onError continueOnError asks QuickBooks to keep going past a failed
                // request, the request ID comes from the QBIDInvoice field, and NoMetaData
                // suppresses the metadata-only reply.
                BeginXML = "<?xml version=\"1.0\"?><?qbxml version=\"6.0\"?><QBXML><QBXMLMsgsRq onError=\"continueOnError\">" +
                    "<InvoiceQueryRq requestID=\"" + QBIDInvoice + "\" metaData=\"NoMetaData\">";
                // Closes InvoiceQueryRq, QBXMLMsgsRq and QBXML in reverse order of opening, so any
                // element added to BeginXML needs a matching closing tag here.
                EndXML = "</InvoiceQueryRq></QBXMLMsgsRq></QBXML>";

                // AddXML and AddXMLVendor are built from the same format string and the same QBID,
                // so their text is identical. Whichever branch below is taken, the query sent is
                // the same.
                string AddXML = string.Format("<QBDBID DataType=\"QBID\" Value=\"{0}\" />", QBID);
                // Keeps only invoices whose PO number ends with RCV#. The space inside the opening
                // PONumber tag is still well-formed XML.
                string ponumber = "<PONumberFilter MatchCriterion=\"EndsWith\"><PONumber >RCV#</PONumber></PONumberFilter>";
                string AddXMLVendor = (string.Format("<QBDBID DataType=\"QBID\" Value=\"{0}\" />", QBID));
                string DividerXML = "";
                // Both branches put the filters in the same order: date range, then QBDBID, then
                // PO filter. qbXML checks element order against its schema, so a new filter must
                // go in the position the schema expects.
                if (!pref_VendorRollup) { DividerXML = BeginXML + Datecond + AddXMLVendor + ponumber + EndXML; }
                else
                {
                    DividerXML = BeginXML + Datecond + AddXML + ponumber + EndXML;
					
                }
                // Sends the whole message set in one call and returns the parsed responses. An
                // exception here, such as from a closed session or XML that QuickBooks rejects,
                // falls to the outermost catch and no invoice is imported.
                responseSet = sessionManager.DoRequestsFromXMLString(DividerXML);


                // Holds one response per request in the message set. This XML carries one
                // InvoiceQueryRq, so the loop below usually sees a single entry.
                IResponseList responseList = responseSet.ResponseList;

                IResponse oResponse = responseList.GetAt(0);

   
                
                    // Each response is handled inside its own try, so a failure while processing
                    // one response does not stop the loop from reaching the next.
                    for (int b = 0; b <= responseList.Count - 1; b++)
                    {
                        try
                        {
                            IResponse response = responseList.GetAt(b);


                            // A response without a Detail object has no record list to cast, so it
                            // is skipped.
                            if (response.Detail != null)
                            {
                                int type = response.Type.GetValue();

                                // Only invoice query responses are cast to IInvoiceRetList. A
                                // response of any other type is ignored.
                                if (type == (int)ENResponseType.rtInvoiceQueryRs)
                                {
                                    IInvoiceRetList InvoiceRetList = (IInvoiceRetList)response.Detail;

                                    // Each invoice is mapped inside its own try. An exception
                                    // anywhere in its mapping drops that invoice only, and the
                                    // loop continues with the next one.
                                    for (int c = 0; c <= InvoiceRetList.Count - 1; c++)
                                    {
                                        try
                                        {
                                            IInvoiceRet InvoiceRet = InvoiceRetList.GetAt(c);

                                            // Pending invoices are skipped unless chk_PendingAll
                                            // is set. If IsPending cannot be read, the empty catch
                                            // lets the invoice through, so an unreadable flag is
                                            // treated as not pending.
                                            try
                                            {
                                                if (InvoiceRet.IsPending.GetValue() == true && !chk_PendingAll)
                                                {
                                                    continue;
                                                }
                                            }
                                            catch { }
                                            // 0001-01-01, which is DateTime.MinValue, marks a date
                                            // that has no value. Each of the three dates keeps
                                            // this marker when its QuickBooks field cannot be
                                            // read, and the write-back later stores only dates
                                            // that differ from it.
                                            DateTime mDate = Convert.ToDateTime("0001-01-01T00:00:00.0000000");
                                            DateTime mDate2 = Convert.ToDateTime("0001-01-01T00:00:00.0000000");
                                            DateTime mDate3 = Convert.ToDateTime("0001-01-01T00:00:00.0000000");
                                            #region data

                                            try
                                            {
                                                // mDate is the invoice's last-modified time. Besides
                                                // being written to qb_s_DateModified, it is passed
                                                // to CheckExistingEntrySolo together with the
                                                // balance and the transaction ID.
                                                mDate = InvoiceRet.TimeModified.GetValue();
                                            }
                                            catch
                                            { }
                                            try
                                            {
                                                // mDate2 is the transaction date and is written to
                                                // qb_s_Date. It stays at the marker if it is absent.
                                                mDate2 = InvoiceRet.TxnDate.GetValue();
                                            }
                                            catch
                                            { }
                                            try
                                            {
                                                // mDate3 is the due date and is written to
                                                // qb_s_DueDate. It stays at the marker if the
                                                // invoice has no due date.
                                                mDate3 = InvoiceRet.DueDate.GetValue();
                                            }
                                            catch
                                            { }

                                            // Holds the QuickBooks ListID of the invoice's
                                            // customer. It is the key compared against the
                                            // fd_QBInternalID contact field in both branches
                                            // below.
                                            string VendorID = "";



                                            
                                            // With roll-up on, the contact set can widen to the
                                            // customer's parent record, and it can fall back to
                                            // the current Act contact's group. With roll-up off,
                                            // only contacts storing the customer's own ListID are
                                            // linked.
                                            if (pref_VendorRollup)
                                            {
                                                // Stays empty unless the first matched contact has a
                                                // parent ID in QB_ParentQBID. While it is empty, the
                                                // parent lookup below does not run.
                                                string ParentVendorID = "";
                                                // The whole roll-up resolution shares this try and
                                                // its empty catch. If anything inside throws,
                                                // execution resumes after the block with CList
                                                // holding whatever value it had at that moment.
                                                try
                                                {
                                                try
                                                {
                                                    VendorID = InvoiceRet.CustomerRef.ListID.GetValue();
                                                }
                                                catch
                                                {
                                                    // An invoice without a readable customer ListID
                                                    // cannot be matched to any contact, so it is
                                                    // skipped. continue still applies to the invoice
                                                    // loop from inside this try.
                                                    continue;
                                                }
                                             

                                                CriteriaColumn Col1 = _act.ActFramework.Lookups.GetCriteriaColumn(QB_ParentQBID);
                                                // Col2 is the contact column that stores a
                                                // QuickBooks ListID. Every lookup in this branch
                                                // compares against it.
                                                CriteriaColumn Col2 = _act.ActFramework.Lookups.GetCriteriaColumn(fd_QBInternalID);


                                                // Finds contacts whose stored QuickBooks ID equals
                                                // the customer's ListID. LogicalOperator.End marks
                                                // this single criterion as the last one in the
                                                // chain.
                                                ContactLookup cntLookup = _act.ActFramework.Lookups.LookupContactsReplace(new Criteria[]
                                                    {
                                                            new Criteria
                                                            (
                                                                LogicalOperator.End,
                                                                0, 0,
                                                                Col2,
                                                                OperatorEnum.EqualTo,
                                                                VendorID
                                                            )
                                                    }
                                                            ,
                                                                true, true
                                                            );

                                                // CList now holds every contact sharing this ListID.
                                                // The record-type and parent checks below look only
                                                // at its first entry.
                                                CList = cntLookup.GetContacts();

                                             
                                                #region check for parent
    

                                                // The checks below index CList[0], so they run only
                                                // when the lookup found at least one contact.
                                                if (CList.Count != 0)
                                                {

                                                    // Reading QB_RecordType only probes whether the
                                                    // first contact has a readable record type, and the
                                                    // result is discarded. If reading or converting it
                                                    // throws, UpdateQBIDType is called with this ListID
                                                    // and contact list, and any error from that call is
                                                    // ignored as well.
                                                    try
                                                    {
                                                        string hm = (QB_RecordType.GetValue(CList[0])).ToString();
                                                    }
                                                    catch
                                                    {
                                                        try
                                                        {
                                                            UpdateQBIDType(VendorID, CList);
                                                        }
                                                        catch { }
                                                    }

                                                    //store the parent Vendor 
                                                    try
                                                    {
                                                        // Takes the parent's QuickBooks ID from the first
                                                        // contact. If the field cannot be read or converted
                                                        // to text, the catch leaves ParentVendorID empty.
                                                        ParentVendorID = QB_ParentQBID.GetValue(CList[0]).ToString();

                                                    }
                                                    catch { }


                                                }
                                                //add/update parent Vendor's
                                                if (ParentVendorID != "" )
                                                {
                                                    {

                                                        // Replaces CList with contacts whose ID equals
                                                        // either the customer's ListID or the parent's. The
                                                        // first criterion is joined with Or and the last
                                                        // ends the chain. For example, a customer with ID A
                                                        // and parent P yields the contacts of both, so the
                                                        // invoice is linked to the customer and the parent
                                                        // at once.
                                                        cntLookup = _act.ActFramework.Lookups.LookupContactsReplace(new Criteria[]
                                            {
                                                      new Criteria
                                                    (
                                                       LogicalOperator.Or,
                                                       0, 0,
                                                       Col2,
                                                     OperatorEnum.EqualTo,
                                                    VendorID
                                                    ),
                                                  new Criteria
                                                    (
                                                       LogicalOperator.End,
                                                       0, 0,
                                                       Col2,
                                                          OperatorEnum.EqualTo,
                                                            ParentVendorID
                                                    ),

                                            }

                                                    ,
                                                        true, true
                                                    );

                                                        // The new list includes the customer's own contacts
                                                        // again, because VendorID is one of the two
                                                        // criteria. A parent with no contact of its own
                                                        // therefore leaves the customer's contacts in place.
                                                        CList = cntLookup.GetContacts();

                                                    }
                                                }

                                             

                                                #endregion


                                                // Reached when no contact matched the customer's
                                                // ListID. The parent lookup needs a first match to
                                                // find a parent ID, so in this case it did not run.
                                                if (CList.Count == 0)
                                                {
                                                    #region create new contact

                                                    try
                                                    {
                                                    // Falls back to contacts sharing the QuickBooks ID
                                                    // of the contact currently open in Act, so the
                                                    // invoice attaches to that record's group. If there
                                                    // is no current contact or its ID cannot be read,
                                                    // the catch leaves CList empty, as it already was.
                                                    cntLookup = _act.ActFramework.Lookups.LookupContactsReplace(new Criteria[]
                                                                                        {
                                                                          new Criteria
                                                                        (
                                                                       LogicalOperator.End,
                                                                       0, 0,
                                                                       Col2,
                                                                     OperatorEnum.EqualTo,
                                                                    fd_QBInternalID.GetValue(_act.ApplicationState.CurrentContact).ToString()
                                                                    ),
                                                                            

                                                                                        }

                                                                                ,
                                                                                    true, true
                                                                                );

                                                        CList = cntLookup.GetContacts() ;
                                                    }
                                                    catch { }
        

                                                    // With still no contact to link, the invoice is
                                                    // skipped rather than stored without contacts.
                                                    if (CList.Count == 0 ) continue;
                                                  
                                                                                 
                                                    #endregion
                                                }

                                                #endregion
                                                }
                                                catch { }




                                            }
                                            else
                                            {
                                                // Without roll-up, a missing customer ListID skips
                                                // the invoice, just as in the roll-up branch.
                                                try
                                                {
                                                    VendorID = InvoiceRet.CustomerRef.ListID.GetValue();
                                                }
                                                catch
                                                {
                                                    continue;
                                                }
                                                // In this branch Col1 is the stored-ID column, the
                                                // role Col2 plays in the roll-up branch.
                                                CriteriaColumn Col1 = _act.ActFramework.Lookups.GetCriteriaColumn(fd_QBInternalID);


                                                // Matches contacts on the customer's ListID only,
                                                // with no parent or current-contact fallback.
                                                ContactLookup cntLookup = _act.ActFramework.Lookups.LookupContactsReplace(new Criteria[]
                                                    {
                                                            new Criteria
                                                            (
                                                                LogicalOperator.End,
                                                                0, 0,
                                                                Col1,
                                                                OperatorEnum.EqualTo,
                                                                VendorID
                                                            )
                                                    }
                                                            ,
                                                                true, true
                                                            );

                                                CList = cntLookup.GetContacts();

                                                // An invoice whose customer has no matching Act
                                                // contact is skipped.
                                                if (CList.Count == 0)
                                                {
                                                    continue;
                                                }
                                            }
                                            // BillType is the enum name of the invoice's Type. The
                                            // two memo names get a space for display, and any
                                            // other name is stored as it is. It stays an empty
                                            // string when Type is unreadable.
                                            string BillType = "";
                                            try
                                            {
                                                BillType = InvoiceRet.Type.GetValue().ToString();
                                            }
                                            catch { }
                                            if (BillType == "CreditMemo")
                                                BillType = "Credit Memo";
                                            else if (BillType == "DebitMemo")
                                                BillType = "Debit Memo";
                                            // RefNumber is the invoice number shown to users. It
                                            // stays empty if QuickBooks did not return one.
                                            string BillNumber = "";
                                            try
                                            {
                                                BillNumber = InvoiceRet.RefNumber.GetValue();
                                            }
                                            catch { }
                                            // The stored amount is subtotal plus sales tax, for
                                            // example 100.00 + 8.25 = 108.25. If either read
                                            // throws, the amount is retried with the subtotal
                                            // alone, and if that also fails it stays 0.00.
                                            double BillAmount = 0.00;
                                            try
                                            {
                                                BillAmount = InvoiceRet.Subtotal.GetValue() + InvoiceRet.SalesTaxTotal.GetValue();
                                            }
                                            catch
                                            {
                                               try
                                               {
                                                    BillAmount = InvoiceRet.Subtotal.GetValue();
                                                }
                                                catch { }
                                            }

                                            // The ship date is kept as a culture-formatted short
                                            // date string and converted back with
                                            // Convert.ToDateTime when written. An empty string
                                            // fails that conversion, so a missing ship date leaves
                                            // the entity field unchanged.
                                            string ShipDate = "";
                                            try
                                            {
                                                ShipDate = InvoiceRet.ShipDate.GetValue().ToShortDateString();
                                            }
                                            catch { }
                                            // Holds the customer's full name as QuickBooks shows
                                            // it. It is written to qb_s_CustomerName even when
                                            // empty.
                                            string InvoiceCustomerName = "";
                                            try
                                            {
                                                InvoiceCustomerName = InvoiceRet.CustomerRef.FullName.GetValue();
                                            }
                                            catch { }
                                            // The remaining balance is both written to the entity
                                            // and passed, as a string, to CheckExistingEntrySolo.
                                            // A missing value becomes 0.00.
                                            double Balance = 0.00;
                                            try
                                            {
                                                Balance = InvoiceRet.BalanceRemaining.GetValue();
                                            }
                                            catch
                                            {
                                                Balance = 0.00;
                                            }

                                            // Terms, ship method, rep, PO, class and memo each
                                            // fall back to an empty string when their reference or
                                            // value is missing. The string fields among them are
                                            // later written without a check, so an empty value
                                            // overwrites what an existing entity held.
                                            string Terms = "";
                                            try
                                            {
                                                Terms = InvoiceRet.TermsRef.FullName.GetValue();

                                            }
                                            catch {
                                                Terms = "";
                                            }

                                            string ShipMethod = "";

                                            try
                                            {
                                                ShipMethod = InvoiceRet.ShipMethodRef.FullName.GetValue();

                                            }
                                            catch {
                                                ShipMethod = "";
                                            }

                                            string Rep = "";

                                            try
                                            {
                                                Rep = InvoiceRet.SalesRepRef.FullName.GetValue();

                                            }
                                            catch {
                                                Rep = "";
                                            }

                                            string PO = "";
                                            try
                                            {
                                                PO = InvoiceRet.PONumber.GetValue();

                                            }
                                            catch {
                                                PO = "";
                                            }

                                            string Class = "";
                                            try
                                            {
                                                Class = InvoiceRet.ClassRef.FullName.GetValue();

                                            }
                                            catch {
                                                Class = "";
                                            }

                                            string Memo = "";

                                            try
                                            {
                                                Memo = InvoiceRet.Memo.GetValue();

                                            }
                                            catch {
                                                Memo = "";
                                            }


                                            // These strings are the item columns of the entity.
                                            // Each line appends one row, its text plus a newline,
                                            // to items, itemNum, itemQty, itemPrice, itemAmount
                                            // and UM, so the n-th row of each column refers to the
                                            // same line. For example, two lines with quantities 2
                                            // and none give itemQty the text "2", a newline, then
                                            // another newline.
                                            string items = "";
                                            string itemNum = "";
                                            string itemQty = "";
                                            string itemPrice = "";
                                            string itemAmount = "";
                                            // The five Custom columns gain at least one row per
                                            // line. A matching data extension adds its value, a
                                            // line with no match adds an empty row, and a read
                                            // failure adds an extra empty row, so these columns
                                            // can hold more rows than the item columns.
                                            string Custom1 = "";
                                            string Custom2 = "";
                                            string Custom3 = "";
                                            string Custom4 = "";
                                            string Custom5 = "";
                                            string UM = "";

                                            // Has one entry per invoice line, and each entry wraps
                                            // either a single line or a group of lines. A null
                                            // list, such as for an invoice without lines, leaves
                                            // every column empty.
                                            IORInvoiceLineRetList iLines = InvoiceRet.ORInvoiceLineRetList;
                                           


                                            #region items
                                            if (iLines != null)
                                            {
                                                // Every entry passes through both sections below:
                                                // the group section first, then the single-line
                                                // section. The rows of a group's children therefore
                                                // come before the row the entry itself adds.
                                                for (int L1 = 0; L1 <= iLines.Count - 1; L1++)
                                                {
                                                    // iLine is the entry's single-line view, used only
                                                    // by the single-line section. It is read here for
                                                    // every entry, whether or not the entry is a group.
                                                    IInvoiceLineRet iLine = iLines.GetAt(L1).InvoiceLineRet;
                                                    string Desc = "";
                                                    double Quantity = 0.00;
                                                    string itemName = "";
                                                    double Price = 0.00;
                                                    double Totals = 0.00;
                                                    string qbUM = "";


                                                    #region groupLine

                                                    try
                                                    {
                                                        // If reading the entry's group line list throws, the
                                                        // catch at the end of this section skips it, and no
                                                        // group rows are added for this entry.
                                                        IInvoiceLineRetList gLine = iLines.GetAt(L1).InvoiceLineGroupRet.InvoiceLineRetList;
                                                       

                                                        // Each child line of a group is flattened the same
                                                        // way as a single line, into the same columns, so
                                                        // the children become consecutive rows.
                                                        for (int L4 = 0; L4 < gLine.Count; L4++)
                                                        {
                                                            IInvoiceLineRet eLine2 = gLine.GetAt(L4);

                                                            try
                                                            {


                                                                // These flags record whether this child supplied a
                                                                // value for each of the five custom columns. The
                                                                // padding step after the loop uses them to add an
                                                                // empty row for each column that got none.
                                                                bool child1 = false;
                                                                bool child2 = false;
                                                                bool child3 = false;
                                                                bool child4 = false;
                                                                bool child5 = false;


                                                                try
                                                                {
                                                                    // Every data extension on the line is compared
                                                                    // against all five configured names. An extension
                                                                    // whose name equals more than one of Custom1Name to
                                                                    // Custom5Name fills each of those columns.
                                                                    for (int L5 = 0; L5 < eLine2.DataExtRetList.Count; L5++)
                                                                    {
                                                                        try
                                                                        {

                                                                            try
                                                                            {
                                                                                if (eLine2.DataExtRetList.GetAt(L5).DataExtName.GetValue() == Custom1Name)
                                                                                {
                                                                                    // A matching extension appends its value as a new
                                                                                    // row. Two extensions with the same configured name
                                                                                    // on one line give that column two rows for the
                                                                                    // line.
                                                                                    Custom1 = Custom1 + eLine2.DataExtRetList.GetAt(L5).DataExtValue.GetValue() + Environment.NewLine;
                                                                                    child1 = true;
                                                                                }
                                                                            }
                                                                            catch
                                                                            {
                                                                                // A read failure during this comparison appends an
                                                                                // empty row without setting the flag. The column can
                                                                                // then receive both this row and the padding row
                                                                                // added after the loop.
                                                                                Custom1 = Custom1 + "" + Environment.NewLine;

                                                                            }
                                                                            try
                                                                            {
                                                                                if (eLine2.DataExtRetList.GetAt(L5).DataExtName.GetValue() == Custom2Name)
                                                                                {
                                                                                    Custom2 = Custom2 + eLine2.DataExtRetList.GetAt(L5).DataExtValue.GetValue() + Environment.NewLine;
                                                                                    child2 = true;
                                                                                }
                                                                            }

                                                                            catch
                                                                            {
                                                                                Custom2 = Custom2 + "" + Environment.NewLine;
                                                                            }
                                                                            try
                                                                            {
                                                                                if (eLine2.DataExtRetList.GetAt(L5).DataExtName.GetValue() == Custom3Name)
                                                                                {
                                                                                    Custom3 = Custom3 + eLine2.DataExtRetList.GetAt(L5).DataExtValue.GetValue() + Environment.NewLine;
                                                                                    child3 = true;
                                                                                }
                                                                            }
                                                                            catch
                                                                            {
                                                                                Custom3 = Custom3 + "" + Environment.NewLine;
                                                                            }

                                                                            try
                                                                            {
                                                                                if (eLine2.DataExtRetList.GetAt(L5).DataExtName.GetValue() == Custom4Name)
                                                                                {
                                                                                    Custom4 = Custom4 + eLine2.DataExtRetList.GetAt(L5).DataExtValue.GetValue() + Environment.NewLine;
                                                                                    child4 = true;
                                                                                }
                                                                            }
                                                                            catch
                                                                            {
                                                                                Custom4 = Custom4 + "" + Environment.NewLine;
                                                                            }

                                                                            try
                                                                            {
                                                                                if (eLine2.DataExtRetList.GetAt(L5).DataExtName.GetValue() == Custom5Name)
                                                                                {
                                                                                    Custom5 = Custom5 + eLine2.DataExtRetList.GetAt(L5).DataExtValue.GetValue() + Environment.NewLine;
                                                                                    child5 = true;
                                                                                }
                                                                            }
                                                                            catch
                                                                            {
                                                                                Custom5 = Custom5 + "" + Environment.NewLine;
                                                                            }

                                                                        }

                                                                        catch { }
                                                                    }
                                                                }
                                                                catch { }

                                                                // Pads each custom column that found no match, so a
                                                                // child line without that extension still takes one
                                                                // row in it. If DataExtRetList itself could not be
                                                                // read, all five columns get an empty row here.
                                                                try
                                                                {
                                                                    if (child1 == false)
                                                                        Custom1 = Custom1 + "" + Environment.NewLine;

                                                                    if (child2 == false)
                                                                        Custom2 = Custom2 + "" + Environment.NewLine;

                                                                    if (child3 == false)
                                                                        Custom3 = Custom3 + "" + Environment.NewLine;

                                                                    if (child4 == false)
                                                                        Custom4 = Custom4 + "" + Environment.NewLine;

                                                                    if (child5 == false)
                                                                        Custom5 = Custom5 + "" + Environment.NewLine;
                                                                }
                                                                catch { }
                                                            }
                                                            catch { }
                                                            // Each of the six reads below appends the value or,
                                                            // when the value cannot be read, an empty row.
                                                            // Together they add exactly one row per child line
                                                            // to items, itemNum, itemQty, itemAmount, itemPrice
                                                            // and UM.
                                                            try
                                                            {
                                                                Desc = eLine2.Desc.GetValue();
                                                                items = items + Desc + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                items = items + Environment.NewLine;
                                                            }
                                                            try
                                                            {
                                                                // ItemRef.FullName is the item's full list name in
                                                                // QuickBooks. It is stored in itemNum, not in the
                                                                // description column.
                                                                itemName = eLine2.ItemRef.FullName.GetValue();
                                                                itemNum = itemNum + itemName + Environment.NewLine;
                                                            }
                                                            catch
                                                            {

                                                                itemNum = itemNum + Environment.NewLine;
                                                            }

                                                            try
                                                            {
                                                                Quantity = eLine2.Quantity.GetValue();
                                                                // Quantity is turned into text with double.ToString,
                                                                // so its format follows the current culture, for
                                                                // example 2.5 or 2,5.
                                                                itemQty = itemQty + Quantity.ToString() + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                itemQty = itemQty + Environment.NewLine;

                                                            }

                                                            try
                                                            {
                                                                Totals = eLine2.Amount.GetValue();
                                                                // The amount is joined into the string through the
                                                                // same implicit conversion of the double, so it
                                                                // follows the current culture as well.
                                                                itemAmount = itemAmount + Totals + Environment.NewLine;
                                                            }
                                                            catch
                                                            {
                                                                itemAmount = itemAmount + Environment.NewLine;
                                                            }
                                                            try
                                                            {
                                                                // The unit price is read from ORRate.Rate. A line
                                                                // whose Rate cannot be read gets an empty row.
                                                                Price = eLine2.ORRate.Rate.GetValue();
                                                                itemPrice = itemPrice + Price.ToString() + Environment.NewLine;
                                                            }
                                                            catch
                                                            {

                                                                itemPrice = itemPrice + Environment.NewLine;
                                                            }
                                                            try
                                                            {
                                                                // The unit of measure goes into UM, which is written
                                                                // to UnitOfMeasureField.
                                                                qbUM = eLine2.UnitOfMeasure.GetValue();
                                                                UM = UM + qbUM + Environment.NewLine;
                                                            }
                                                            catch
                                                            {

                                                                UM = UM + Environment.NewLine;
                                                            }


                                                        }

                                                    }
                                                    catch
                                                    { }
                                                    #endregion


                                                    #region SingleLine
                                                    // This section runs for every entry, group entries
                                                    // included. When the entry has no readable single
                                                    // line, each read below fails into its catch and
                                                    // appends an empty row, so a group entry still adds
                                                    // one blank row to every column after its children.
                                                    try
                                                    {
                                                        // The flags play the same role as in the group
                                                        // section, but they are reset for each entry's own
                                                        // line.
                                                        bool child1 = false;
                                                        bool child2 = false;
                                                        bool child3 = false;
                                                        bool child4 = false;
                                                        bool child5 = false;


                                                        try
                                                        {
                                                            // Uses the same five-name matching as the group
                                                            // section, applied to the entry's own data
                                                            // extensions.
                                                            for (int L3 = 0; L3 < iLine.DataExtRetList.Count; L3++)
                                                            {
                                                                try
                                                                {

                                                                    try
                                                                    {
                                                                        if (iLine.DataExtRetList.GetAt(L3).DataExtName.GetValue() == Custom1Name)
                                                                        {
                                                                            Custom1 = Custom1 + iLine.DataExtRetList.GetAt(L3).DataExtValue.GetValue() + Environment.NewLine;
                                                                            child1 = true;

                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        // As in the group section, a read failure appends an
                                                                        // empty row and leaves the flag false, so padding
                                                                        // adds a second row.
                                                                        Custom1 = Custom1 + "" + Environment.NewLine;

                                                                    }
                                                                    try
                                                                    {
                                                                        if (iLine.DataExtRetList.GetAt(L3).DataExtName.GetValue() == Custom2Name)
                                                                        {
                                                                            Custom2 = Custom2 + iLine.DataExtRetList.GetAt(L3).DataExtValue.GetValue() + Environment.NewLine;
                                                                            child2 = true;
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        Custom2 = Custom2 + "" + Environment.NewLine;
                                                                    }
                                                                    try
                                                                    {
                                                                        if (iLine.DataExtRetList.GetAt(L3).DataExtName.GetValue() == Custom3Name)
                                                                        {
                                                                            Custom3 = Custom3 + iLine.DataExtRetList.GetAt(L3).DataExtValue.GetValue() + Environment.NewLine;
                                                                            child3 = true;
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        Custom3 = Custom3 + "" + Environment.NewLine;
                                                                    }
                                                                    try
                                                                    {
                                                                        if (iLine.DataExtRetList.GetAt(L3).DataExtName.GetValue() == Custom4Name)
                                                                        {
                                                                            Custom4 = Custom4 + iLine.DataExtRetList.GetAt(L3).DataExtValue.GetValue() + Environment.NewLine;
                                                                            child4 = true;
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        Custom4 = Custom4 + "" + Environment.NewLine;
                                                                    }
                                                                    try
                                                                    {
                                                                        if (iLine.DataExtRetList.GetAt(L3).DataExtName.GetValue() == Custom5Name)
                                                                        {
                                                                            Custom5 = Custom5 + iLine.DataExtRetList.GetAt(L3).DataExtValue.GetValue() + Environment.NewLine;
                                                                            child5 = true;
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        Custom5 = Custom5 + "" + Environment.NewLine;
                                                                    }
                                                                }
                                                                catch { }
                                                            }
                                                        }
                                                        catch { }

                                                        // Pads each custom column that got no value from
                                                        // this line, which keeps at least one row per entry.
                                                        try
                                                        {
                                                            if (child1 == false)
                                                                Custom1 = Custom1 + "" + Environment.NewLine;

                                                            if (child2 == false)
                                                                Custom2 = Custom2 + "" + Environment.NewLine;

                                                            if (child3 == false)
                                                                Custom3 = Custom3 + "" + Environment.NewLine;

                                                            if (child4 == false)
                                                                Custom4 = Custom4 + "" + Environment.NewLine;

                                                            if (child5 == false)
                                                                Custom5 = Custom5 + "" + Environment.NewLine;
                                                        }
                                                        catch { }
                                                    }
                                                    catch { }

                                                    // The entry's own description row is appended after
                                                    // any group child rows added above.
                                                    try
                                                    {
                                                        Desc = iLine.Desc.GetValue();
                                                        items = items + Desc + Environment.NewLine;
                                                    }
                                                    catch
                                                    {
                                                        items = items + Environment.NewLine;
                                                    }
                                                    try
                                                    {
                                                        // An item name that cannot be read still takes a
                                                        // row, an empty one, in itemNum.
                                                        itemName = iLine.ItemRef.FullName.GetValue();
                                                        itemNum = itemNum + itemName + Environment.NewLine;
                                                    }
                                                    catch
                                                    {

                                                        itemNum = itemNum + Environment.NewLine;
                                                    }

                                                    try
                                                    {
                                                        // Quantity is formatted with double.ToString under
                                                        // the current culture, just as for group children.
                                                        Quantity = iLine.Quantity.GetValue();
                                                        itemQty = itemQty + Quantity.ToString() + Environment.NewLine;
                                                    }
                                                    catch
                                                    {
                                                        itemQty = itemQty + Environment.NewLine;

                                                    }

                                                    try
                                                    {
                                                        // The line amount follows the same current-culture
                                                        // conversion.
                                                        Totals = iLine.Amount.GetValue();
                                                        itemAmount = itemAmount + Totals + Environment.NewLine;
                                                    }
                                                    catch
                                                    {
                                                        itemAmount = itemAmount + Environment.NewLine;
                                                    }
                                                    try
                                                    {
                                                        // The unit price comes from ORRate.Rate, and an
                                                        // empty row is added when Rate is unreadable.
                                                        Price = iLine.ORRate.Rate.GetValue();
                                                        itemPrice = itemPrice + Price.ToString() + Environment.NewLine;
                                                    }
                                                    catch
                                                    {

                                                        itemPrice = itemPrice + Environment.NewLine;
                                                    }
                                                    try
                                                    {
                                                        // Holds the unit of measure for the entry's own
                                                        // line.
                                                        qbUM = iLine.UnitOfMeasure.GetValue();
                                                        UM = UM + qbUM + Environment.NewLine;
                                                    }
                                                    catch
                                                    {

                                                        UM = UM + Environment.NewLine;
                                                    }

                                                    #endregion

                                                }
                                            }
                                            #endregion


                                            // ExistFlag is a field shared with
                                            // CheckExistingEntrySolo. It is reset before each
                                            // call, so a value left over from the previous invoice
                                            // cannot choose this invoice's branch if the check
                                            // does not assign it.
                                            ExistFlag = -1;



                                            
                                            CustomSubEntity ExistingProp;

                                            try
                                            {
                                                // The check receives the balance as text, the
                                                // modification time, the QuickBooks transaction ID,
                                                // the resolved contacts and the manager, and it sets
                                                // ExistFlag. This code acts on three values: 3
                                                // relinks contacts, 1 creates a new entity, and 2
                                                // rewrites the returned one. Any other value,
                                                // including -1, leaves the store unchanged.
                                                ExistingProp = CheckExistingEntrySolo(Convert.ToString(Balance), mDate, InvoiceRet.TxnID.GetValue(), CList, SOManager);
                                                if (ExistFlag == 3)
                                                {
                                                    try
                                                    {

                                                        ContactList LPCList = ExistingProp.GetContacts();
                                                        // Contacts are compared by count only. A linked list
                                                        // with the same number of members but different
                                                        // contacts is left as it is.
                                                        if (CList.Count != LPCList.Count)
                                                        {
                                                            ExistingProp.SetContacts(CList);
                                                            // Update saves the new contact links. With flag 3
                                                            // none of the invoice's field values are written.
                                                            ExistingProp.Update();
                                                        }


                                                    }
                                                    catch { }

                                                }

                                                if (ExistFlag == 1 || ExistFlag == 2)
                                                {
                                                    CustomSubEntity RActivity;

                                                    // Flag 1 starts from a new entity created by
                                                    // SOManager. Flag 2 reuses the entity the check
                                                    // returned, so every field written below replaces
                                                    // its stored value.
                                                    if (ExistFlag == 1)
                                                        RActivity = SOManager.CreateCustomEntity();
                                                    else
                                                        RActivity = ExistingProp;

                                                    // The entity's contact links are replaced with CList
                                                    // whether it is new or existing.
                                                    RActivity.SetContacts(CList);

                                                    // The field writes and the final Update share this
                                                    // try. Guarded writes fail silently one at a time,
                                                    // but an exception from any unguarded write skips
                                                    // every later write and the Update.
                                                    try
                                                    {
                                                        #region set values
                                                        try
                                                        {
                                                            // An empty or unparsable ship date string makes
                                                            // Convert.ToDateTime throw, and the field keeps its
                                                            // previous value.
                                                            RActivity.Fields[qb_s_ShipDate, true] = Convert.ToDateTime(ShipDate);
                                                        }
                                                        catch
                                                        { }
                                                        try
                                                        {
                                                            // Sales tax is read again from the invoice rather
                                                            // than from BillAmount. If it is unreadable, the
                                                            // field is left unchanged.
                                                            RActivity.Fields[qb_s_SalesTax, true] = Convert.ToDecimal(InvoiceRet.SalesTaxTotal.GetValue());
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            // The balance is converted from double to decimal
                                                            // for the currency field. A value of 0.00 is still
                                                            // written.
                                                            RActivity.Fields[qb_s_BalanceRemaining, true] = Convert.ToDecimal(Balance);
                                                        }
                                                        catch
                                                        { }
                                                        // Each date is written only when it differs from the
                                                        // MinValue marker. A missing due date, modified time
                                                        // or transaction date keeps whatever the entity
                                                        // already holds.
                                                        if (mDate3 != Convert.ToDateTime("0001-01-01T00:00:00.0000000"))
                                                            RActivity.Fields[qb_s_DueDate, true] = mDate3;
                                                        if (mDate != Convert.ToDateTime("0001-01-01T00:00:00.0000000"))
                                                            RActivity.Fields[qb_s_DateModified, true] = mDate;
                                                        if (mDate2 != Convert.ToDateTime("0001-01-01T00:00:00.0000000"))
                                                            RActivity.Fields[qb_s_Date, true] = mDate2;
                                                        // From here the string fields are written
                                                        // unconditionally and without their own try. Empty
                                                        // strings are written too, and an exception here
                                                        // abandons everything after it, including Update.
                                                        RActivity.Fields[qb_s_Type, true] = BillType;
                                                        RActivity.Fields[qb_s_Number, true] = BillNumber;
                                                        try
                                                        {
                                                            // The amount is converted to decimal inside its own
                                                            // try. A failed conversion leaves the field
                                                            // unchanged and the writes continue.
                                                            RActivity.Fields[qb_s_Amount, true] = Convert.ToDecimal(BillAmount);
                                                        }
                                                        catch
                                                        { }
                                                        RActivity.Fields[qb_s_Terms, true] = Terms;
                                                        RActivity.Fields[qb_s_ShipVia, true] = ShipMethod;
                                                        RActivity.Fields[qb_s_Rep, true] = Rep;
                                                        RActivity.Fields[qb_s_PO, true] = PO;

                                                        RActivity.Fields[qb_s_Class, true] = Class;
                                                        try
                                                        {
                                                            // Stores the QuickBooks transaction ID, the same
                                                            // value passed to CheckExistingEntrySolo as the
                                                            // invoice's identity.
                                                            RActivity.Fields[qb_s_InvoiceID, true] = InvoiceRet.TxnID.GetValue();
                                                        }
                                                        catch
                                                        { }
                                                        // Writes the row-aligned item columns built above as
                                                        // multi-line text, one row per invoice line.
                                                        RActivity.Fields[qb_d_ItemDesc, true] = items;
                                                        RActivity.Fields[qb_d_ItemNum, true] = itemNum;

                                                        RActivity.Fields[qb_d_Qty, true] = itemQty;
                                                        RActivity.Fields[qb_d_Price, true] = itemPrice;
                                                        RActivity.Fields[qb_d_Amount, true] = itemAmount;
                                                        // The unit-of-measure column has the same row layout
                                                        // as the other item columns.
                                                        RActivity.Fields[UnitOfMeasureField, true] = UM;
                                                        RActivity.Fields[qb_s_CustomerName, true] = InvoiceCustomerName;

                                                        try
                                                        {

                                                            // The five custom columns are written together. If
                                                            // one assignment throws, the columns after it are
                                                            // not written.
                                                            RActivity.Fields[qb_d_Custom1, true] = Custom1;
                                                            RActivity.Fields[qb_d_Custom2, true] = Custom2;
                                                            RActivity.Fields[qb_d_Custom3, true] = Custom3;
                                                            RActivity.Fields[qb_d_Custom4, true] = Custom4;
                                                            RActivity.Fields[qb_d_Custom5, true] = Custom5;

                                                        }
                                                        catch { }

                                                        try
                                                        {
                                                            // qb_d_isActive receives "Yes" when IsPending is
                                                            // true and "No" otherwise. If IsPending cannot be
                                                            // read, the field is left unchanged.
                                                            if (InvoiceRet.IsPending.GetValue() == true)
                                                                RActivity.Fields[qb_d_isActive, true] = "Yes";
                                                            else
                                                                RActivity.Fields[qb_d_isActive, true] = "No";
                                                        }
                                                        catch
                                                        { }

                                                        try
                                                        {
                                                            // The memo is read again directly from the invoice.
                                                            // If it is unreadable, the field keeps its previous
                                                            // value instead of being cleared.
                                                            RActivity.Fields[qb_Memo, true] = InvoiceRet.Memo.GetValue();
                                                        }
                                                        catch
                                                        { }





                                                        #region Bill Address
                                                        // Each part of the billing address defaults to an
                                                        // empty string when QuickBooks did not return it.
                                                        try
                                                        {
                                                            string Address = "";

                                                            try
                                                            {
                                                                Address = InvoiceRet.BillAddress.Addr1.GetValue();
                                                            }
                                                            catch { }

                                                            string Address2 = "";
                                                            try
                                                            {
                                                                Address2 = InvoiceRet.BillAddress.Addr2.GetValue();
                                                            }
                                                            catch { }

                                                            string Address3 = "";
                                                            try
                                                            {
                                                                Address3 = InvoiceRet.BillAddress.Addr3.GetValue();
                                                            }
                                                            catch { }
                                                            string Address4 = "";
                                                            try
                                                            {
                                                                Address4 = InvoiceRet.BillAddress.Addr4.GetValue();
                                                            }
                                                            catch { }
                                                            string City = "";
                                                            try
                                                            {
                                                                City = InvoiceRet.BillAddress.City.GetValue();
                                                            }
                                                            catch { }
                                                            string State = "";
                                                            try
                                                            {
                                                                State = InvoiceRet.BillAddress.State.GetValue();
                                                            }
                                                            catch { }

                                                            string PostalCode = "";
                                                            try
                                                            {
                                                                PostalCode = InvoiceRet.BillAddress.PostalCode.GetValue();
                                                            }
                                                            catch { }


                                                            string Country = "";
                                                            try
                                                            {
                                                                Country = InvoiceRet.BillAddress.Country.GetValue();
                                                            }
                                                            catch { }

                                                            try
                                                            {
                                                                // The billing address is written only when City is
                                                                // present. The layout puts Addr1 to Addr4 on
                                                                // separate lines, then "City, State PostalCode",
                                                                // then Country, and empty parts still keep their
                                                                // line breaks. For example, Addr1 "A", City "C",
                                                                // State "S" and PostalCode "P" give A, three blank
                                                                // lines, "C, S P" and a trailing newline.
                                                                if (City != "")
                                                                    RActivity.Fields[qb_d_Bill, true] = string.Format("{0}{1}{2}{1}{3}{1}{4}{1}{5}, {6} {7}{1}{8}", Address, Environment.NewLine, Address2, Address3, Address4, City, State, PostalCode, Country);
                                                            }
                                                            catch { }
                                                        }
                                                        catch { }
                                                        #endregion

                                                        #region Ship Address
                                                        // The shipping address uses the same per-part
                                                        // defaults as the billing address.
                                                        try
                                                        {
                                                            string Address = "";

                                                            try
                                                            {
                                                                Address = InvoiceRet.ShipAddress.Addr1.GetValue();
                                                            }
                                                            catch { }

                                                            string Address2 = "";
                                                            try
                                                            {
                                                                Address2 = InvoiceRet.ShipAddress.Addr2.GetValue();
                                                            }
                                                            catch { }

                                                            string Address3 = "";
                                                            try
                                                            {
                                                                Address3 = InvoiceRet.ShipAddress.Addr3.GetValue();
                                                            }
                                                            catch { }
                                                            string Address4 = "";
                                                            try
                                                            {
                                                                Address4 = InvoiceRet.ShipAddress.Addr4.GetValue();
                                                            }
                                                            catch { }
                                                            string City = "";
                                                            try
                                                            {
                                                                City = InvoiceRet.ShipAddress.City.GetValue();
                                                            }
                                                            catch { }
                                                            string State = "";
                                                            try
                                                            {
                                                                State = InvoiceRet.ShipAddress.State.GetValue();
                                                            }
                                                            catch { }

                                                            string PostalCode = "";
                                                            try
                                                            {
                                                                PostalCode = InvoiceRet.ShipAddress.PostalCode.GetValue();
                                                            }
                                                            catch { }


                                                            string Country = "";
                                                            try
                                                            {
                                                                Country = InvoiceRet.ShipAddress.Country.GetValue();
                                                            }
                                                            catch { }
                                                            try
                                                            {
                                                                // Uses the same layout and City rule as the billing
                                                                // address, written to qb_d_Ship. With no ship city,
                                                                // the stored shipping address is left unchanged.
                                                                if (City != "")
                                                                    RActivity.Fields[qb_d_Ship, true] = string.Format("{0}{1}{2}{1}{3}{1}{4}{1}{5}, {6} {7}{1}{8}", Address, Environment.NewLine, Address2, Address3, Address4, City, State, PostalCode, Country);
                                                            }
                                                            catch { }
                                                        }
                                                        catch { }
                                                        #endregion
                                                        #endregion
                                                        // Saves the new or rewritten entity. It is reached
                                                        // only if none of the unguarded writes above threw.
                                                        RActivity.Update();
                                                    }
                                                    catch { }

                                                }
                                            }
                                            catch { }





                                        }
                                        catch
                                        { }

                                    }



    

                                }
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
