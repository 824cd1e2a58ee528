/*
 * Pulls purchase orders for one entity and one transaction-date range from the accounting session
 * and mirrors each order into an Act custom sub-entity linked to the given contacts. SoloPO builds
 * a qbXML query string by hand, sends it through the session manager, then walks responses, orders
 * and order lines, flattening each order's lines into newline-separated column strings. Before
 * writing, it calls CheckExistingEntrySolo, which finds an existing record by transaction ID among
 * the first contact's sub-entities. That call reports through the shared ExistFlag field whether
 * to create (1), update (2) or leave (3) the record, so ExistFlag must be read right after it.
 * Nearly every read and write sits in its own catch-all block, so a missing value falls back to a
 * default and a failed order is skipped without stopping the rest.
 */
using System;
using System.Data;
using Microsoft.Win32;
using Act.UI;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using Keystroke.InteropQBFC8;

namespace QBImportTable {
    public partial class QBCore :  Act.UI.IPlugin {

        /// <summary>
        /// Runs one import pass and returns nothing; its only result is the sub-entities created or
        /// updated through SOManager. Each imported order is linked to every contact in CList,
        /// while the lookup for an existing record uses only the first contact. Errors are
        /// swallowed at each level: a failing line column leaves a default, a failing order is
        /// dropped, and a failing request ends the pass with nothing more written.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SoloPO(CustomSubEntityManager<Policy> SOManager, string Date1, string Date2, QBSessionManager sessionManager, string QBID ,ContactList CList, string CustomerName, string Status) {
            // Any exception while building or sending the request lands in the outermost catch, so
            // the method then returns quietly with no records touched.
            try {
                string query;
                // Date1 and Date2 are pasted into the XML text unchanged, so callers must pass
                // them already in the date text form the filter accepts; From comes before To
                // inside the range element.
                query = "<TxnDateRangeFilter> " +
                        "<FromTxnDate>" + Date1 + "</FromTxnDate> " +
                        "<ToTxnDate>" + Date2 + "</ToTxnDate> " +
                        "</TxnDateRangeFilter> ";

                // Lets pending window messages run before the request, which blocks the calling
                // thread until the session answers.
                System.Windows.Forms.Application.DoEvents();
                IMsgSetRequest request = NewQBMsgSetRequest(sessionManager, 6);

                request.Attributes.OnError = ENRqOnError.roeStop;
                IMsgSetResponse responseSets;
                string queryhead;
                queryhead = "";
                string splitquery, querystring;
                splitquery = "";
                // The header carries the encoding and message-set version, and
                // onError="stopOnError" makes the session stop at the first failing request; this
                // set holds just one query request.
                queryhead = "<?xml version=\"1.0\" encoding=\"utf-8\"?> <?qbxml version=\"6.0\"?> " +
                            "<QBXML><QBXMLMsgsRq onError=\"stopOnError\"> " +
                            "<PurchaseOrderQueryRq> ";
                // Limits the query to the single entity whose list ID is QBID; the value is
                // inserted as text, so an empty QBID yields an empty ListID element.
                string entityfilter = "<EntityFilter><ListID >" + QBID + "</ListID ></EntityFilter>";
                // OwnerID 0 asks for the data extensions on each returned line, which is where the
                // five custom columns below get their values; the closing tags end the request,
                // message set and document in that order.
                string queryend = "<OwnerID >0</OwnerID >" +
                                  "</PurchaseOrderQueryRq> </QBXMLMsgsRq> </QBXML>";
                // splitquery is empty, so the final string is header, date filter, entity filter,
                // then OwnerID and the closing tags.
                querystring = queryhead + query + splitquery + entityfilter + queryend;

                // Sends the hand-built XML string and gets back a response set whose list has one
                // entry per request in the message set.
                responseSets = sessionManager.DoRequestsFromXMLString(querystring);
                IResponseList responseList = responseSets.ResponseList;
                try {
                    // Each response is processed inside its own try, so a failure reading one
                    // response only skips that response; with a Count of 0 the loop body never
                    // runs.
                    for (int responseCount = 0; responseCount <= responseList.Count - 1; responseCount++) {
                        try {
                            IResponse response = responseList.GetAt(responseCount);
                            // A response with no Detail carries no order list, so it is passed
                            // over rather than cast.
                            if (response.Detail != null) {
                                int responseType = response.Type.GetValue();
                                // Only purchase-order query responses are cast to an order list;
                                // any other response type is ignored.
                                if (responseType == (int)ENResponseType.rtPurchaseOrderQueryRs) {

                                    IPurchaseOrderRetList ret = (IPurchaseOrderRetList)response.Detail;

                                    // Each order gets its own try starting on the next line, so an
                                    // exception from any unguarded read in this body, such as the
                                    // dates or TxnID, drops that one order and the loop moves on
                                    // to the next.
                                    for (int poRetCount = 0; poRetCount <= ret.Count - 1; poRetCount++) {
                                        try {
                                        IPurchaseOrderRet poRet = ret.GetAt(poRetCount);
                                       
                                        // TimeModified is later compared with the stored
                                        // DateModified field to decide whether an existing record
                                        // needs rewriting, and TxnDate goes to the Date field.
                                        DateTime dtm = poRet.TimeModified.GetValue();
                                        DateTime dttxn = poRet.TxnDate.GetValue();
                                        // The first two dates are read outside any inner guard. The
                                        // due date is optional; when absent, the due-date field is
                                        // not written.
                                        DateTime? dtdue = poRet.DueDate != null ? poRet.DueDate.GetValue() : (DateTime?)null;
                                        
                                        #region "PO and Vendor Info"
                                        // An order whose vendor list ID cannot be read hits
                                        // continue in the catch, so no record is created or
                                        // updated for it at all.
                                        string VID = "";                                        
                                        try {
                                            VID = poRet.VendorRef.ListID.GetValue();
                                        } catch {
                                            continue;
                                        }
                                        // The enum value's name is mapped for display: "None"
                                        // becomes "Opened" and "ToBeClosed" becomes "Closed"; any
                                        // other name is kept as is, and a failed read leaves an
                                        // empty string.
                                        string balance = "";
                                        try {
                                            balance = poRet.Type.GetValue().ToString();
                                        } catch {
                                        }
                                        if (balance == "None") balance = "Opened";
                                        else if (balance == "ToBeClosed") balance = "Closed";

                                        // RefNumber is read twice, here into ponumber and below
                                        // into refno, and the two end up in the Number and PO
                                        // fields; ponumber falls back to "" while refno falls back
                                        // to "N/A".
                                        string ponumber = "";
                                        try {
                                            ponumber = poRet.RefNumber.GetValue();
                                        } catch {
                                        }
                                        // An order with no readable total keeps 0, which is then
                                        // written to the Amount field as decimal 0.
                                        double total = 0;
                                        try {
                                            total = poRet.TotalAmount.GetValue();
                                        } catch {
                                        }

                                        // The vendor's full name is stored later in the
                                        // qb_s_CustomerName field; a failed read leaves an empty
                                        // string.
                                        string ComName = "";
                                        try {
                                            ComName = poRet.VendorRef.FullName.GetValue();
                                        } catch {
                                        }
                                        double totalopen = 0;
                                        try {
                                            totalopen = 0;
                                        } catch {
                                            totalopen = 0;
                                        }
                                        // Terms, ship method, class and memo each start at "N/A"
                                        // and keep it whenever the reference or its name cannot be
                                        // read, so the record never gets an empty value for them.
                                        string terms = "N/A";
                                        try {
                                            terms = poRet.TermsRef.FullName.GetValue();
                                        } catch {
                                            terms = "N/A";
                                        }
                                        string shipvia = "N/A";
                                        try {
                                            shipvia = poRet.ShipMethodRef.FullName.GetValue();
                                        } catch {
                                            shipvia = "N/A";
                                        }

                                        string rep = "N/A";
                                        try {
                                            rep = "N/A";
                                        } catch {
                                            rep = "N/A";
                                        }

                                        string refno = "N/A";
                                        try {
                                            refno = poRet.RefNumber.GetValue();
                                        } catch {
                                            refno = "N/A";
                                        }
                                        string classname = "N/A";
                                        try {
                                            classname = poRet.ClassRef.FullName.GetValue();
                                        } catch {
                                            classname = "N/A";
                                        }

                                        string otherstr = "N/A";
                                        try {
                                            otherstr = poRet.Memo.GetValue();
                                        } catch {
                                            otherstr = "N/A";
                                        }

                                        // Each line column starts with "*" and gains one row per
                                        // line: the value plus a newline, or just a newline when
                                        // the value is missing. For two lines described "Bolt" and
                                        // then missing, descs becomes "*Bolt", newline, newline;
                                        // the first value is glued to the "*" with no separator.
                                        string descs = "*";
                                        string itemnums = "*";
                                        string qtys = "*";
                                        string prices = "*";
                                        string amounts = "*";
                                        string ums = "*";


                                        // The five custom columns start with "*" like the line
                                        // columns, but a line with no value for that name adds "*"
                                        // plus a newline instead of an empty row.
                                        string c1year = "*";
                                        string c2year = "*";
                                        string c3year = "*";
                                        string c4year = "*";
                                        string c5year = "*";
                                        #endregion

                                        #region "PO Line Info"
                                        // With no line list the loop is skipped and every column
                                        // keeps just its leading "*".
                                        IORPurchaseOrderLineRetList lineItem = poRet.ORPurchaseOrderLineRetList;
                                        if (lineItem != null){
                                            // Each entry of the line list is either a plain line
                                            // or a group of lines; both branches below run for
                                            // every entry, the group part first.
                                            for (int lineReturnCount = 0; lineReturnCount <= lineItem.Count - 1; lineReturnCount++) {
                                                // For an entry that is a group, this plain-line
                                                // reference is the one the null checks in the custom
                                                // loop below guard against.
                                                IPurchaseOrderLineRet poLine = lineItem.GetAt(lineReturnCount).PurchaseOrderLineRet;
                                                string desc = "";
                                                double quan = 0;
                                                string itemnumber = "";
                                                double amount = 0;
                                                double price = 0;
                                                string um = "";
                                            
                                                #region GroupRec
                                                // Group branch: if the entry is not a group, reading
                                                // the sub-line list throws and the empty catch skips
                                                // straight to the plain-line handling. For a group,
                                                // its sub-lines are added to every column before the
                                                // entry's own row.
                                                try {
                                                IPurchaseOrderLineRetList subLineItem = lineItem.GetAt(lineReturnCount).PurchaseOrderLineGroupRet.PurchaseOrderLineRetList;
                                                // Sub-lines are flattened into the same columns as
                                                // plain lines, so a group of three adds three rows
                                                // to each column.
                                                for (int parenGROUNT = 0; parenGROUNT < subLineItem.Count; parenGROUNT++) {
                                                    IPurchaseOrderLineRet poLinexx = subLineItem.GetAt(parenGROUNT); 
                                                    //Custom
                                                    try {
                                                        // The has-flags record whether this sub-line
                                                        // produced a value for each custom name, so that
                                                        // exactly one fallback "*" row can be added when it
                                                        // did not.
                                                        bool c1has, c2has, c3has, c4has, c5has;
                                                        c1has = false;
                                                        c2has = false;
                                                        c3has = false;
                                                        c4has = false;
                                                        c5has = false;
                                                        // The loop stops at once when the sub-line or its
                                                        // extension list is null, leaving every flag false.
                                                        for (int poDataExtCount = 0; poLinexx != null && poLinexx.DataExtRetList != null && poDataExtCount < poLinexx.DataExtRetList.Count; poDataExtCount++) {
                                                            try {
                                                                try {
                                                                    // Each extension is checked against all five names
                                                                    // in turn, so a single extension can fill only the
                                                                    // column whose name it matches; a line with two
                                                                    // extensions of the same name adds two rows to that
                                                                    // column.
                                                                    if (poLinexx.DataExtRetList.GetAt(poDataExtCount).DataExtName.GetValue() == Custom1Name) {
                                                                        c1year = c1year + poLinexx.DataExtRetList.GetAt(poDataExtCount).DataExtValue.GetValue() + Environment.NewLine;
                                                                        c1has = true;
                                                                    }
                                                                } catch {
                                                                    c1year = c1year + "*" + Environment.NewLine;
                                                                }

                                                                try {
                                                                    if (poLinexx.DataExtRetList.GetAt(poDataExtCount).DataExtName.GetValue() == Custom2Name) {
                                                                        c2year = c2year + poLinexx.DataExtRetList.GetAt(poDataExtCount).DataExtValue.GetValue() + Environment.NewLine;
                                                                        c2has = true;
                                                                    }
                                                                } catch {
                                                                    c2year = c2year + "*" + Environment.NewLine;
                                                                }

                                                                try {
                                                                    if (poLinexx.DataExtRetList.GetAt(poDataExtCount).DataExtName.GetValue() == Custom3Name) {
                                                                        c3year = c3year + poLinexx.DataExtRetList.GetAt(poDataExtCount).DataExtValue.GetValue() + Environment.NewLine;
                                                                        c3has = true;
                                                                    }
                                                                } catch {
                                                                    c3year = c3year + "*" + Environment.NewLine;
                                                                }

                                                                try {
                                                                    if (poLinexx.DataExtRetList.GetAt(poDataExtCount).DataExtName.GetValue() == Custom4Name) {
                                                                        c4year = c4year + poLinexx.DataExtRetList.GetAt(poDataExtCount).DataExtValue.GetValue() + Environment.NewLine;
                                                                        c4has = true;
                                                                    }
                                                                } catch {
                                                                    c4year = c4year + "*" + Environment.NewLine;
                                                                }

                                                                try {
                                                                    if (poLinexx.DataExtRetList.GetAt(poDataExtCount).DataExtName.GetValue() == Custom5Name) {
                                                                        c5year = c5year + poLinexx.DataExtRetList.GetAt(poDataExtCount).DataExtValue.GetValue() + Environment.NewLine;
                                                                        c5has = true;
                                                                    }
                                                                } catch {
                                                                    c5year = c5year + "*" + Environment.NewLine;
                                                                }
                                                            } catch {
                                                            }
                                                        }
                                                        // These checks add a "*" row to any custom column
                                                        // that got no value from this sub-line, so every
                                                        // sub-line adds a row to each custom column.
                                                        if (!c1has) c1year = c1year + "*" + Environment.NewLine;
                                                        if (!c2has) c2year = c2year + "*" + Environment.NewLine;
                                                        if (!c3has) c3year = c3year + "*" + Environment.NewLine;
                                                        if (!c4has) c4year = c4year + "*" + Environment.NewLine;
                                                        if (!c5has) c5year = c5year + "*" + Environment.NewLine;

                                                    } catch {
                                                        
                                                    }
                                                            

                                                    // The six line fields are each read in their own
                                                    // try; a missing one adds only a newline, so one bad
                                                    // field does not shift the other columns.
                                                    try {
                                                        desc = poLinexx.Desc.GetValue();
                                                        descs = descs + desc + Environment.NewLine;
                                                    } catch {
                                                        descs = descs + Environment.NewLine;
                                                    }
                                                                
                                                    try {
                                                        itemnumber = poLinexx.ItemRef.FullName.GetValue();
                                                        itemnums = itemnums + itemnumber + Environment.NewLine;
                                                    } catch {
                                                        itemnums = itemnums + Environment.NewLine;
                                                    }

                                                    // Numbers are turned to text with the current
                                                    // culture, so a quantity of 2.5 may be written as
                                                    // "2.5" or "2,5" depending on the machine.
                                                    try {
                                                        quan = poLinexx.Quantity.GetValue();
                                                        qtys = qtys + quan.ToString() + Environment.NewLine;
                                                    } catch {
                                                        qtys = qtys + Environment.NewLine;
                                                    }

                                                    try {
                                                        amount = poLinexx.Amount.GetValue();
                                                        amounts = amounts + amount.ToString() + Environment.NewLine;
                                                    } catch {
                                                        amounts = amounts + Environment.NewLine;
                                                    }

                                                    try {
                                                        price = poLinexx.Rate.GetValue();
                                                        prices = prices + price.ToString() + Environment.NewLine;
                                                    } catch {
                                                        prices = prices + Environment.NewLine;
                                                    }
                                                    try {
                                                        um = poLinexx.UnitOfMeasure.GetValue();
                                                        ums = ums + um + Environment.NewLine;
                                                    } catch {
                                                        ums = ums + Environment.NewLine;
                                                    }
                                                }
                                                } catch {
                                                }
                                                #endregion
                                                //Custom
                                                
                                                try {
                                                    // Same per-line custom-column logic as for group
                                                    // sub-lines, here applied to the entry's own plain
                                                    // line.
                                                    bool c1has, c2has, c3has, c4has, c5has;
                                                     c1has = false;
                                                     c2has = false;
                                                     c3has = false;
                                                     c4has = false;
                                                     c5has = false;
                                                    // DataExtRetList is absent when a line has no custom
                                                    // fields or none were requested. The loop is then
                                                    // skipped and the has-checks below add a "*" row, so
                                                    // the custom columns stay aligned with the item columns.
                                                    for (int poDataExtCount = 0; poLine != null && poLine.DataExtRetList != null && poDataExtCount < poLine.DataExtRetList.Count; poDataExtCount++) {
                                                        try {
                                                            try {
                                                                if (poLine.DataExtRetList.GetAt(poDataExtCount).DataExtName.GetValue() == Custom1Name) {
                                                                    c1year = c1year + poLine.DataExtRetList.GetAt(poDataExtCount).DataExtValue.GetValue() + Environment.NewLine;
                                                                    c1has = true;
                                                                }
                                                            } catch {
                                                                c1year = c1year + "*" + Environment.NewLine;
                                                            }

                                                            try {
                                                                if (poLine.DataExtRetList.GetAt(poDataExtCount).DataExtName.GetValue() == Custom2Name) {
                                                                    c2year = c2year + poLine.DataExtRetList.GetAt(poDataExtCount).DataExtValue.GetValue() + Environment.NewLine;
                                                                    c2has = true;
                                                                }
                                                            } catch {
                                                                c2year = c2year + "*" + Environment.NewLine;
                                                            }

                                                            try {
                                                                if (poLine.DataExtRetList.GetAt(poDataExtCount).DataExtName.GetValue() == Custom3Name) {
                                                                    c3year = c3year + poLine.DataExtRetList.GetAt(poDataExtCount).DataExtValue.GetValue() + Environment.NewLine;
                                                                    c3has = true;
                                                                }
                                                            } catch {
                                                                c3year = c3year + "*" + Environment.NewLine;
                                                            }

                                                            try {
                                                                if (poLine.DataExtRetList.GetAt(poDataExtCount).DataExtName.GetValue() == Custom4Name) {
                                                                    c4year = c4year + poLine.DataExtRetList.GetAt(poDataExtCount).DataExtValue.GetValue() + Environment.NewLine;
                                                                    c4has = true;
                                                                }
                                                            } catch {
                                                                c4year = c4year + "*" + Environment.NewLine;
                                                            }

                                                            try {
                                                                if (poLine.DataExtRetList.GetAt(poDataExtCount).DataExtName.GetValue() == Custom5Name) {
                                                                    c5year = c5year + poLine.DataExtRetList.GetAt(poDataExtCount).DataExtValue.GetValue() + Environment.NewLine;
                                                                    c5has = true;
                                                                }
                                                            } catch {
                                                                c5year = c5year + "*" + Environment.NewLine;
                                                            }
                                                        } catch {
                                                        }
                                                    }
                                                    // Adds a "*" row to each custom column the plain
                                                    // line did not fill, keeping one row per line as the
                                                    // existing comment describes.
                                                    if (!c1has) c1year = c1year + "*" + Environment.NewLine;
                                                    if (!c2has) c2year = c2year + "*" + Environment.NewLine;
                                                    if (!c3has) c3year = c3year + "*" + Environment.NewLine;
                                                    if (!c4has) c4year = c4year + "*" + Environment.NewLine;
                                                    if (!c5has) c5year = c5year + "*" + Environment.NewLine;

                                                } catch {
                                                }

                                                // If the entry was a group and its plain-line
                                                // reference is null, each read below throws and its
                                                // catch adds an empty row, so the group contributes
                                                // one extra blank row after its sub-lines.
                                                try {
                                                    desc = poLine.Desc.GetValue();
                                                    descs = descs + desc + Environment.NewLine;
                                                } catch {
                                                    descs = descs + Environment.NewLine;
                                                }
                                                                
                                                try {
                                                    itemnumber = poLine.ItemRef.FullName.GetValue();
                                                    itemnums = itemnums + itemnumber + Environment.NewLine;
                                                } catch {
                                                    itemnums = itemnums + Environment.NewLine;
                                                }

                                                // Quantity, amount and rate are each written only
                                                // when readable; the local defaults of 0 are never
                                                // written to a column.
                                                try {
                                                    quan = poLine.Quantity.GetValue();
                                                    qtys = qtys + quan.ToString() + Environment.NewLine;
                                                } catch {
                                                    qtys = qtys + Environment.NewLine;
                                                }

                                                try {
                                                    amount = poLine.Amount.GetValue();
                                                    amounts = amounts + amount.ToString() + Environment.NewLine;
                                                } catch {
                                                    amounts = amounts + Environment.NewLine;
                                                }
                                                try {
                                                    price = poLine.Rate.GetValue();
                                                    prices = prices + price.ToString() + Environment.NewLine;
                                                } catch {
                                                    prices = prices + Environment.NewLine;
                                                }
                                                try {
                                                    um = poLine.UnitOfMeasure.GetValue();
                                                    ums = ums + um + Environment.NewLine;
                                                } catch {
                                                    ums = ums + Environment.NewLine;
                                                }
                                            }
                                        }
                                        #endregion
                                        // Reset to -1 so that if reading TxnID throws before the
                                        // lookup runs, neither branch below fires and the order is
                                        // left alone; the lookup itself always overwrites the
                                        // flag.
                                        ExistFlag = -1;
                                        try {
                                            CustomSubEntity se;
                                            // The flag set inside this call is read on the very
                                            // next line; anything that touched ExistFlag in
                                            // between would change which branch runs.
                                            se = CheckExistingEntrySolo( Convert.ToString(totalopen), dtm, poRet.TxnID.GetValue(), CList, SOManager);

                                            // Flag 3 means a matching record exists and is
                                            // current, so only its contact links are refreshed,
                                            // and only when the number of linked contacts differs
                                            // from CList.
                                            if (ExistFlag == 3) {
                                                try {
                                                    // Only the number of contacts is compared, so a
                                                    // same-sized list of different contacts leaves the
                                                    // links unchanged.
                                                    ContactList CListx = se.GetContacts((SortCriteria[])null);
                                                    if (CList.Count != CListx.Count) {
                                                        se.SetContacts(CList);
                                                        se.Update();
                                                    }

                                                } catch { }


                                            } else if (ExistFlag == 1 || ExistFlag == 2) {
                                                // Flag 1 creates a new sub-entity; flag 2 rewrites
                                                // the record the lookup returned. Both paths link
                                                // CList and then write every field below.
                                                CustomSubEntity se2;
                                                if (ExistFlag == 1) se2 = SOManager.CreateCustomEntity();
                                                else se2 = se;

                                                se2.SetContacts(CList);
                                               
                                                #region "Save to field"
                                                try {
                                                    try {
                                                        // The decimal conversion sits in its own try so that
                                                        // a failure here does not stop the other fields from
                                                        // being written.
                                                        se2.Fields[qb_s_BalanceRemaining, true] = Convert.ToDecimal(totalopen);
                                                    } catch {
                                                    }


                                                    // On an update with no due date, the previously
                                                    // stored due date is kept because the field is not
                                                    // touched.
                                                    if (dtdue.HasValue) se2.Fields[qb_s_DueDate, true] = dtdue.Value;
                                                    // DateModified is what the next lookup compares with
                                                    // the order's TimeModified; if it were not saved,
                                                    // every later run would see the record as out of
                                                    // date and rewrite it.
                                                    se2.Fields[qb_s_DateModified, true] = dtm;
                                                    se2.Fields[qb_s_Date, true] = dttxn;
                                                    // These assignments are unguarded: if one throws,
                                                    // the remaining writes and the Update call are
                                                    // skipped by the enclosing catch, and nothing for
                                                    // this order is saved.
                                                    se2.Fields[qb_s_Type, true] = balance;
                                                    se2.Fields[qb_s_Number, true] = ponumber;
                                                    try {
                                                        se2.Fields[qb_s_Amount, true] = Convert.ToDecimal(total);
                                                    } catch {
                                                    }
                                                    se2.Fields[qb_s_Terms, true] = terms;
                                                    se2.Fields[qb_s_ShipVia, true] = shipvia;
                                                    se2.Fields[qb_s_Rep, true] = rep;
                                                    se2.Fields[qb_s_PO, true] = refno;
                                                    se2.Fields[qb_s_Class, true] = classname;
                                                    try {
                                                        // The transaction ID written here is the key
                                                        // CheckExistingEntrySolo matches on, so a record
                                                        // without it will not be found on later runs.
                                                        se2.Fields[qb_s_InvoiceID, true] = poRet.TxnID.GetValue();
                                                    } catch {
                                                    }

                                                    // The flattened line columns go into their fields as
                                                    // multi-line text whose rows line up by position.
                                                    se2.Fields[qb_d_ItemDesc, true] = descs;
                                                    se2.Fields[qb_d_ItemNum, true] = itemnums;
                                                    se2.Fields[qb_d_Qty, true] = qtys;
                                                    se2.Fields[qb_d_Price, true] = prices;
                                                    se2.Fields[qb_d_Amount, true] = amounts;
                                                    se2.Fields[UnitOfMeasureField, true] = ums;
                                                    se2.Fields[qb_s_CustomerName, true] = ComName;

                                                    try {
                                                        // IsFullyReceived maps to "Closed" or "Open"; if the
                                                        // flag cannot be read, the field keeps whatever it
                                                        // held.
                                                        if (poRet.IsFullyReceived.GetValue()) se2.Fields[qb_d_isActive, true] = "Closed";
                                                        else se2.Fields[qb_d_isActive, true] = "Open";
                                                    } catch {
                                                    }
                                                    try {
                                                        // The five custom writes share one try, so a failure
                                                        // on one leaves the later custom fields unwritten
                                                        // while the rest of the save continues.
                                                        se2.Fields[qb_d_Custom1, true] = c1year;
                                                        se2.Fields[qb_d_Custom2, true] = c2year;
                                                        se2.Fields[qb_d_Custom3, true] = c3year;
                                                        se2.Fields[qb_d_Custom4, true] = c4year;
                                                        se2.Fields[qb_d_Custom5, true] = c5year;
                                                    } catch {

                                                    }

                                                    // Each ship-address part defaults to an empty string
                                                    // and is read separately, so one missing part does
                                                    // not lose the others.
                                                    try {
                                                        string addr1, addr2, addr3, addr4, city, state, zip, country;
                                                        addr1 = "";
                                                        try {
                                                            addr1 = poRet.ShipAddress.Addr1.GetValue();
                                                        } catch {
                                                        }
                                                        addr2 = "";
                                                        try {
                                                            addr2 = poRet.ShipAddress.Addr2.GetValue();
                                                        } catch {
                                                        }
                                                        addr3 = "";
                                                        try {
                                                            addr3 = poRet.ShipAddress.Addr3.GetValue();
                                                        } catch {
                                                        }
                                                        addr4 = "";
                                                        try {
                                                            addr4 = poRet.ShipAddress.Addr4.GetValue();
                                                        }
                                                        catch {
                                                        }
                                                        city = "";
                                                        try {
                                                            city = poRet.ShipAddress.City.GetValue();
                                                        } catch {
                                                        }
                                                        state = "";
                                                        try {
                                                            state = poRet.ShipAddress.State.GetValue();
                                                        } catch {
                                                        }
                                                        zip = "";
                                                        try {
                                                            zip = poRet.ShipAddress.PostalCode.GetValue();
                                                        } catch {
                                                        }
                                                        country = "";
                                                        try {
                                                            country = poRet.ShipAddress.Country.GetValue();
                                                        }
                                                        catch {
                                                        }
                                                        // The address is written only when a city was read.
                                                        // Example: "12 Main St", empty, empty,
                                                        // "Springfield", "IL", "62701", "USA" gives five
                                                        // lines, the fourth reading "Springfield, IL 62701".
                                                        try {
                                                            if (city != "") se2.Fields[qb_d_Ship, true] = addr1 + Environment.NewLine + addr2 + Environment.NewLine + addr3 +
                                                                                                                Environment.NewLine + city + ", " + state + " " + zip + Environment.NewLine + country;
                                                        } catch {
                                                        }
                                                    } catch {
                                                    }
                                                    // Update commits every field set above; without it
                                                    // the new or changed values are not persisted.
                                                    se2.Update();
                                                } catch {
                                                }
                                                #endregion
                                            }
                                        } catch {
                                        }
                                        } catch {
                                        }
                                    }
                                }
                            }
                        } catch {
                        }                        
                    }
                } catch {
                }                
            } catch {
            } 
        }


        /// <summary>
        /// Finds the stored record for one transaction among the sub-entities linked to the first
        /// contact in CList and sets ExistFlag to say what SoloPO should do. It returns null with
        /// flag 1 when none matches, the record with flag 2 when its balance text differs or its
        /// stored modified date is older than dtms, and the record with flag 3 otherwise. The
        /// checks run in that order and the first that decides wins.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CustomSubEntity CheckExistingEntrySolo(string BalRem, DateTime dtms, string accountid, ContactList CList, CustomSubEntityManager<Policy> sopolicy) {
            // Set before anything can throw, so every failure path ends as "create new".
            ExistFlag = 1;
            try {
                // Only records linked to CList[0] are searched; an empty CList makes this index
                // throw, and the catch reports flag 1 with null.
                CustomEntityList<Policy> se = sopolicy.GetCustomSubEntities(CList[0], (SortCriteria[])null);
                for (int x = 0; x < se.Count; x++) {
                    // The first record whose stored invoice ID text equals accountid is taken;
                    // later duplicates with the same ID are never looked at.
                    if (se[x].Fields[qb_s_InvoiceID, true].ToString() == accountid) {
                        try {
                            try {
                                // Balance is compared as text, so the stored value's string form
                                // must equal BalRem exactly for the record to pass; a read failure
                                // here is ignored and the date check decides.
                                if (se[x].Fields[qb_s_BalanceRemaining, true].ToString() != BalRem) {
                                    ExistFlag = 2;
                                    return se[x];
                                }
                            } catch { }
                        } catch {
                        }
                        // Example: stored modified time 10:00 and dtms 10:05 gives flag 2 and a
                        // rewrite; a stored time of 10:05 or later falls through to flag 3. If the
                        // stored text cannot be parsed as a date, the outer catch reports flag 1
                        // with null.
                        if (Convert.ToDateTime(se[x].Fields[qb_s_DateModified, true].ToString()) < dtms) {
                            ExistFlag = 2;
                            return se[x];
                        }
                        // The match is current, so SoloPO only checks the contact links.
                        ExistFlag = 3;
                        return se[x];
                    }
                }
                // No record with this invoice ID is linked to the first contact, so SoloPO will
                // create one.
                ExistFlag = 1;
                return null;
            } catch {
                ExistFlag = 1;
                return null;
            }
        }

        /// <summary>
        /// Same lookup as the overload above, with one more check between the balance and date
        /// checks: a stored qb_d_isActive text different from Status also gives flag 2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CustomSubEntity CheckExistingEntrySolo(string Status, string BalRem, DateTime dtms, string accountid, ContactList CList, CustomSubEntityManager<Policy> sopolicy) {
            ExistFlag = 1;
            try {
                CustomEntityList<Policy> se = sopolicy.GetCustomSubEntities(CList[0], (SortCriteria[])null);
                for (int x = 0; x < se.Count; x++) {
                    if (se[x].Fields[qb_s_InvoiceID, true].ToString() == accountid) {
                        try {
                            try {
                                if (se[x].Fields[qb_s_BalanceRemaining, true].ToString() != BalRem) {
                                    ExistFlag = 2;
                                    return se[x];
                                }
                            } catch { }
                            try {
                                // Example: a stored status of "Open" with Status "Closed" returns
                                // the record with flag 2; if the field cannot be read, the check
                                // is skipped and the date decides.
                                if (se[x].Fields[qb_d_isActive, true].ToString() != Status) {
                                    ExistFlag = 2;
                                    return se[x];
                                }
                            } catch { }
                         } catch {
                        }
                        // Runs only when balance and status both matched or could not be read; an
                        // older stored modified date gives flag 2, otherwise flag 3.
                        if (Convert.ToDateTime(se[x].Fields[qb_s_DateModified, true].ToString()) < dtms) {
                            ExistFlag = 2;
                            return se[x];
                        }
                        ExistFlag = 3;
                        return se[x];
                    }
                }
                ExistFlag = 1;
                return null;
            } catch {
                ExistFlag = 1;
                return null;
            }
        }
    }
}
