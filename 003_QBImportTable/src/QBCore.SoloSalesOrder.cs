/*
 * Imports sales orders from a QB session into Act custom sub-entity records, linked to matching
 * Act contacts. SoloSalesOrder builds one XML request from string-table fragments, sends it
 * through the session manager, and walks every response, every order in each response and every
 * line of each order. Each order is tied to contacts through its customer ListID; when
 * pref_VendorRollup is set, the first match's parent ID can widen the search, with the current Act
 * contact as a fallback. Line data is folded into newline-joined text columns.
 * CheckExistingEntrySolo and the shared ExistFlag field then decide whether to create a record,
 * overwrite a found one, or only re-link its contacts.
 */
using Act.Framework;
using Act.Framework.CustomEntities;
using System;
using System.Runtime.CompilerServices;
using Act.Framework.MutableEntities;
using Act.Shared;
using Act.Framework.Contacts;
using Act.Shared.Collections;
using Act.UI;
using QBImportTable;
using Keystroke.InteropQBFC8;
using DorleTro.Shared;
using Act.Framework.Lookups;

namespace QBImportTable
{
    public partial class QBCore :
        Act.UI.IPlugin
    {
        #region Sales Orders 

        /// <summary>
        /// The JIT is told never to inline this method. The method returns nothing and reports no
        /// errors: every stage sits inside catch-all blocks, so a failure in a response, an order,
        /// a line or a single field is swallowed and work moves on. The contact lookups reassign
        /// the CList parameter, so the list the caller passed in is replaced for any order that
        /// reaches a lookup.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SoloSalesOrder(CustomSubEntityManager<Policy> SOManager, String Date1, String Date2, QBSessionManager sessionManager, String QBID, ContactList CList,
        String CustomerName, String Status)
        {
            // The outermost catch covers building and sending the request and reading the response
            // list. If the send throws, the call ends quietly and nothing is imported.
            try
            {
                // soRqDate starts as the date part of the request, formatted from string-table
                // text with Date1 and Date2. Below, the other fragments wrap it into the full
                // request string.
                string soRqDate = String.Format(StringResources.StringTable.GetString(63722), Date1, Date2);

                IMsgSetRequest requestMsgSet = NewQBMsgSetRequest(sessionManager, 6);
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                // The response is filled only by the XML string send below.
                IMsgSetResponse oResponse;
                String startTag = "";
                String queryTag = "";

                // The request is five raw text pieces joined in a fixed order: opening, date part,
                // query part, one customer part, closing. Both customer parts are formatted with
                // QBID, and only one of them goes into the request.
                startTag = StringResources.StringTable.GetString(66876);
                queryTag = StringResources.StringTable.GetString(64234);
                String topTags = string.Format(StringResources.StringTable.GetString(64266), QBID);
                String endTag = StringResources.StringTable.GetString(67136);
                String bottomTags = string.Format(StringResources.StringTable.GetString(64586), QBID);
                // The rollup preference decides which customer fragment is used: bottomTags when
                // it is off, topTags when it is on. The pieces carry no structure of their own, so
                // the order of concatenation must stay as written for the combined string to be a
                // valid request.
                if (pref_VendorRollup == false)
                {
                    soRqDate = startTag + soRqDate + queryTag + bottomTags + endTag;
                }
                else
                {
                    soRqDate = startTag + soRqDate + queryTag + topTags + endTag;
                }

                // The complete request goes out in one call as an XML string. The returned message
                // set exposes its results through ResponseList, which the loop below walks.
                oResponse = sessionManager.DoRequestsFromXMLString(soRqDate);

                IResponseList oResponseList = oResponse.ResponseList;
                // Each response has its own try, so an error in one response moves on to the next.
                // The loop runs from 0 to Count - 1; an empty list runs it zero times.
                for (int rl = 0; rl <= oResponseList.Count - 1; rl++)
                {
                    try
                    {
                        IResponse oResponse1 = oResponseList.GetAt(rl);
                        // A response with no Detail carries no records to import and is skipped.
                        if (oResponse1.Detail != null)
                        {
                            int tyep = oResponse1.Type.GetValue();
                            // Only a response whose type code equals 1154 is treated as a
                            // sales-order list. Responses of any other type are ignored, which
                            // also keeps the cast below from running on a detail of another kind.
                            if (tyep == 1154)
                            {
                                ISalesOrderRetList oInvoiceLineRetList = (ISalesOrderRetList)oResponse1.Detail;
                                // Each order has its own try. An exception anywhere in one order,
                                // including a subtotal read that fails inside the amount fallback,
                                // drops that order and the loop goes on to the next.
                                for (int i = 0; i <= oInvoiceLineRetList.Count - 1; i++)
                                {
                                    try
                                    {
                                        ISalesOrderRet oInvoiceLineRet = oInvoiceLineRetList.GetAt(i);

                                        // All three dates start at the same sentinel parsed from
                                        // string-table text. A failed read leaves the sentinel in
                                        // place. The write step later parses the sentinel again
                                        // and compares, so a date that was never read is not
                                        // written.
                                        DateTime datemodified = Convert.ToDateTime(StringResources.StringTable.GetString(64630));
                                        DateTime date = Convert.ToDateTime(StringResources.StringTable.GetString(64630));
                                        DateTime duedate = Convert.ToDateTime(StringResources.StringTable.GetString(64630));


                                        try
                                        {
                                            // Each date read has its own try, so a missing
                                            // modification, transaction or due date keeps the
                                            // sentinel and does not stop the other reads.
                                            datemodified = oInvoiceLineRet.TimeModified.GetValue();
                                        }
                                        catch
                                        {

                                        }
                                        try
                                        {
                                            date = oInvoiceLineRet.TxnDate.GetValue();
                                        }
                                        catch
                                        {

                                        }


                                        try
                                        {
                                            duedate = oInvoiceLineRet.DueDate.GetValue();
                                        }
                                        catch
                                        {

                                        }

                                        // QBClient holds the order's customer ListID. Every
                                        // contact lookup for the order uses it as its key.
                                        string QBClient = "";

                                        // Rollup mode can match more than the customer's own
                                        // contacts. It first matches the customer ID, then may add
                                        // the parent ID found on the first match, and finally
                                        // falls back to the contact open in the application.
                                        if (pref_VendorRollup == true)
                                        {

                                            string qbid = "";

                                            try
                                            {
                                                try
                                                {
                                                    // Without a readable customer ListID the order
                                                    // cannot be tied to any contact, so continue skips
                                                    // it. Continue still works from inside this try.
                                                    QBClient = oInvoiceLineRet.CustomerRef.ListID.GetValue();
                                                }
                                                catch
                                                {
                                                    continue;
                                                }


                                                // Criteria Creator----------

                                                Act.Framework.Lookups.CriteriaColumn QBTriteriaColumn = _act.ActFramework.Lookups.GetCriteriaColumn(QB_ParentQBID); //QBTriteriaColumn
                                                // Every lookup built in this branch filters on the
                                                // internal-ID column held in QBTriteriaColumn2.
                                                Act.Framework.Lookups.CriteriaColumn QBTriteriaColumn2 = _act.ActFramework.Lookups.GetCriteriaColumn(fd_QBInternalID); //QBTriteriaColumn

                                                Act.Framework.Lookups.ContactLookup contactLookup;


                                                // First lookup: contacts whose internal ID equals
                                                // the order's customer ListID, as a single criterion
                                                // with no parentheses.
                                                Act.Framework.Lookups.Criteria[] criteria = new Act.Framework.Lookups.Criteria[] {
                                            new Act.Framework.Lookups.Criteria(
                                                LogicalOperator.And,
                                                0, // OpenParenthesesCount
                                                0, // CloseParenthesesCount
                                                QBTriteriaColumn2,
                                                OperatorEnum.EqualTo,
                                                QBClient) 
                                            };


                                                // The result of each lookup replaces CList
                                                // wholesale. Later steps see only the latest match
                                                // set, never a merge with earlier ones.
                                                contactLookup = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);

                                                CList = contactLookup.GetContacts(null);


                                                if (CList.Count != 0)
                                                {
                                                    // Reading QB_RecordType from the first match serves
                                                    // only as a probe. If the read throws,
                                                    // UpdateQBIDType is called with the customer ID and
                                                    // the matched list, and any failure there is
                                                    // swallowed too. When the read succeeds, nothing
                                                    // else happens.
                                                    try
                                                    {
                                                        string valstype = QB_RecordType.GetValue(CList[0]).ToString();
                                                    }
                                                    catch
                                                    {
                                                        try
                                                        {
                                                            UpdateQBIDType(QBClient, CList);
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }

                                                    try
                                                    {
                                                        // qbid gets the parent QB ID stored on the first
                                                        // matched contact. It stays empty when nothing
                                                        // matched or the field cannot be read, and that
                                                        // skips the widened lookup below.
                                                        qbid = QB_ParentQBID.GetValue(CList[0]).ToString();
                                                    }
                                                    catch
                                                    {

                                                    }
                                                }

                                                // When a parent ID is present, a second lookup on
                                                // the internal-ID column takes two criteria, one
                                                // with the customer ListID and one with the parent
                                                // ID, combined by the operators given on each. Its
                                                // result replaces CList. Example: customer X whose
                                                // first contact names parent P gives a lookup built
                                                // from X and P.
                                                if (qbid != "")
                                                {
                                                    criteria = new Act.Framework.Lookups.Criteria[] {
                        new Act.Framework.Lookups.Criteria(
                            LogicalOperator.Or,
                            0, // OpenParenthesesCount
                            0, // CloseParenthesesCount
                            QBTriteriaColumn2,
                            OperatorEnum.EqualTo,
                            QBClient),// Value
                        new Act.Framework.Lookups.Criteria(
                            LogicalOperator.And,
                            0, // OpenParenthesesCount
                            0, // CloseParenthesesCount
                            QBTriteriaColumn2,
                            OperatorEnum.EqualTo,
                            qbid)};


                                                    contactLookup = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);

                                                    CList = contactLookup.GetContacts(null);
                                                }

                                                // Fallback when no contacts have matched yet: take
                                                // the internal ID of the contact currently shown in
                                                // the application and look up contacts carrying the
                                                // same ID. The order then links to those contacts
                                                // rather than to any found through its own customer
                                                // ID.
                                                if (CList.Count == 0)
                                                {
                                                    try
                                                    {
                                                        // If there is no current contact, the cast fails, or
                                                        // its field value cannot be read, the exception is
                                                        // swallowed and CList keeps the empty result from
                                                        // before.
                                                        criteria = new Act.Framework.Lookups.Criteria[] {
                        new Act.Framework.Lookups.Criteria(
                            LogicalOperator.And,
                            0, // OpenParenthesesCount
                            0, // CloseParenthesesCount
                            QBTriteriaColumn2,
                            OperatorEnum.EqualTo,
                            fd_QBInternalID.GetValue((Contact)_act.ApplicationState.CurrentContact).ToString())};


                                                        contactLookup = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);

                                                        CList = contactLookup.GetContacts(null);
                                                    }
                                                    catch
                                                    {

                                                    }



                                                }
                                                // An order that still matches no contact is skipped
                                                // before any record is read or written.
                                                if (CList.Count == 0)
                                                {
                                                    continue;
                                                }
                                            }
                                            catch
                                            {

                                            }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                QBClient = oInvoiceLineRet.CustomerRef.ListID.GetValue();
                                            }
                                            catch
                                            {
                                                continue;
                                            }
                                            // Without rollup, only contacts whose internal ID
                                            // equals the customer ListID are linked. There is no
                                            // parent widening and no fallback to the current
                                            // contact.
                                            Act.Framework.Lookups.CriteriaColumn QBTriteriaColumn = _act.ActFramework.Lookups.GetCriteriaColumn(fd_QBInternalID); //QBTriteriaColumn

                                            Act.Framework.Lookups.ContactLookup contactLookup;


                                            Act.Framework.Lookups.Criteria[] criteria = new Act.Framework.Lookups.Criteria[] {
                                        new Act.Framework.Lookups.Criteria(
                                            LogicalOperator.And,
                                            0, // OpenParenthesesCount
                                            0, // CloseParenthesesCount
                                            QBTriteriaColumn,
                                            OperatorEnum.EqualTo,
                                            QBClient) // Value
                                        };


                                            // As in rollup mode, the lookup result replaces CList
                                            // for this order.
                                            contactLookup = _act.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);

                                            CList = contactLookup.GetContacts(null);


                                            // No match means this order is not imported.
                                            if (CList.Count == 0)
                                            {
                                                continue;
                                            }
                                        }




                                        // The transaction type is turned into text and mapped to
                                        // display text through four string-table pairs, checked in
                                        // order. A type that matches none of them is stored as its
                                        // raw enum text.
                                        string typestring = oInvoiceLineRet.Type.GetValue().ToString();

                                        if (typestring == StringResources.StringTable.GetString(67450))
                                        {
                                            typestring = StringResources.StringTable.GetString(40864);
                                        }
                                        else if (typestring == StringResources.StringTable.GetString(64660))
                                        {
                                            typestring = StringResources.StringTable.GetString(42754);
                                        }
                                        else if (typestring == StringResources.StringTable.GetString(65814))
                                        {
                                            typestring = StringResources.StringTable.GetString(40844);
                                        }
                                        else if (typestring == StringResources.StringTable.GetString(66346))
                                        {
                                            typestring = StringResources.StringTable.GetString(28772);
                                        }
                                        string invoicenum = "";
                                        try
                                        {
                                            // The reference number stays empty when the order has
                                            // none.
                                            invoicenum = oInvoiceLineRet.RefNumber.GetValue();
                                        }
                                        catch
                                        {

                                        }

                                        double amount = 0;

                                        try
                                        {
                                            // The amount is subtotal plus sales tax; for example,
                                            // 100.00 + 8.25 = 108.25. If either read throws, the
                                            // catch retries with the subtotal alone. If the
                                            // subtotal itself cannot be read, that second
                                            // exception leaves this try and the whole order is
                                            // dropped.
                                            amount = oInvoiceLineRet.Subtotal.GetValue() + oInvoiceLineRet.SalesTaxTotal.GetValue();
                                        }
                                        catch
                                        {
                                            amount = (oInvoiceLineRet.Subtotal.GetValue());
                                        }

                                        string customername = "";

                                        try
                                        {
                                            // The customer's full name is stored on the record as
                                            // text, apart from the ListID used to find contacts.
                                            customername = oInvoiceLineRet.CustomerRef.FullName.GetValue();
                                        }
                                        catch
                                        {

                                        }

                                        double balanceremaining = 0;
                                        try
                                        {
                                            balanceremaining = 0;
                                        }
                                        catch
                                        {
                                            balanceremaining = 0;
                                        }

                                        // Terms, ship method, sales rep, class and memo each start
                                        // from the same string-table default. The default is put
                                        // back whenever the reference or its full name cannot be
                                        // read.
                                        string terms = StringResources.StringTable.GetString(1034);
                                        try
                                        {
                                            terms = oInvoiceLineRet.TermsRef.FullName.GetValue();
                                        }
                                        catch
                                        {
                                            terms = StringResources.StringTable.GetString(1034);
                                        }

                                        string shipvia = StringResources.StringTable.GetString(1034);

                                        try
                                        {
                                            shipvia = oInvoiceLineRet.ShipMethodRef.FullName.GetValue();
                                        }
                                        catch
                                        {
                                            shipvia = StringResources.StringTable.GetString(1034);
                                        }

                                        string ShipDate = "";

                                        try
                                        {
                                            // The ship date is kept as a short date string in the
                                            // current culture, and Convert.ToDateTime parses it
                                            // back when written. An empty string fails that parse,
                                            // so an order with no ship date gets no ship-date
                                            // field.
                                            ShipDate = oInvoiceLineRet.ShipDate.GetValue().ToShortDateString();
                                        }
                                        catch
                                        {

                                        }

                                        string sales = StringResources.StringTable.GetString(1034);


                                        try
                                        {
                                            sales = oInvoiceLineRet.SalesRepRef.FullName.GetValue();
                                        }
                                        catch
                                        {
                                            sales = StringResources.StringTable.GetString(1034);
                                        }

                                        string classstring = StringResources.StringTable.GetString(1034);
                                        try
                                        {
                                            classstring = oInvoiceLineRet.ClassRef.FullName.GetValue();
                                        }
                                        catch
                                        {
                                            classstring = StringResources.StringTable.GetString(1034);
                                        }

                                        string other = StringResources.StringTable.GetString(1034);

                                        try
                                        {
                                            other = oInvoiceLineRet.Memo.GetValue();
                                        }
                                        catch
                                        {
                                            other = StringResources.StringTable.GetString(1034);
                                        }
                                        string isActive = "";

                                        try
                                        {
                                            // isActive takes one of two string-table texts
                                            // depending on IsFullyInvoiced. If the flag cannot be
                                            // read, isActive stays empty, and that empty text is
                                            // what gets written.
                                            if (oInvoiceLineRet.IsFullyInvoiced.GetValue())
                                            {
                                                isActive = StringResources.StringTable.GetString(67460);
                                            }
                                            else
                                            {
                                                isActive = StringResources.StringTable.GetString(63444);
                                            }
                                        }
                                        catch
                                        {

                                        }

                                        string poNumber = "";

                                        try
                                        {
                                            // The PO number stays empty when absent, and the empty
                                            // value is still written later.
                                            poNumber = oInvoiceLineRet.PONumber.GetValue();
                                        }
                                        catch
                                        {

                                        }

                                        // Each detail column is one text value. It starts from the
                                        // same string-table text and gets one line per row, so
                                        // line n of every column describes the same order line.
                                        // Example: two lines with quantities 3 and 5 give d_qty =
                                        // start text + "3" + newline + "5" + newline.
                                        string d_itemdesc = StringResources.StringTable.GetString(64670);
                                        string d_itemnum = StringResources.StringTable.GetString(64670);
                                        string d_qty = StringResources.StringTable.GetString(64670);
                                        string d_amount = StringResources.StringTable.GetString(64670);
                                        string d_price = StringResources.StringTable.GetString(64670);
                                        string d_UM = StringResources.StringTable.GetString(64670);
                                        // cust1 to cust5 collect the data-extension values whose
                                        // names equal Custom1Name to Custom5Name. They use the
                                        // same one-line-per-row layout and are reset for each
                                        // order.
                                        string cust1 = StringResources.StringTable.GetString(64670);
                                        string cust2 = StringResources.StringTable.GetString(64670);
                                        string cust3 = StringResources.StringTable.GetString(64670);
                                        string cust4 = StringResources.StringTable.GetString(64670);
                                        string cust5 = StringResources.StringTable.GetString(64670);


                                        // Each entry of the order's line list holds either a plain
                                        // line or a line group. When the list is null, every
                                        // detail column keeps only its starting text.
                                        IORSalesOrderLineRetList oInvoiceLineList = oInvoiceLineRet.ORSalesOrderLineRetList;

                                        if (oInvoiceLineList != null)
                                        {
                                            for (int k = 0; k <= oInvoiceLineList.Count - 1; k++)
                                            {
                                                // This is the plain-line view of entry k. For a
                                                // group entry it can be null, and then every read on
                                                // it below throws and the row gets only bare line
                                                // breaks.
                                                ISalesOrderLineRet oInvoiceLine = (ISalesOrderLineRet)oInvoiceLineList.GetAt(k).SalesOrderLineRet;


                                                string it_itemdesc = StringResources.StringTable.GetString(64670);
                                                double it_qty = 0;
                                                string it_itemnum = StringResources.StringTable.GetString(64670);
                                                double it_amount = 0;
                                                double it_price = 0;
                                                string it_UM = StringResources.StringTable.GetString(64670);

                                                #region itemline
                                                #region itemCust

                                                try
                                                {
                                                    // Group handling comes first. When entry k is a
                                                    // group, each of its member lines is added as a row
                                                    // before the entry's own plain-line row. For a plain
                                                    // entry, reaching the group's member list fails, and
                                                    // the catch skips directly to the plain-line part.
                                                    ISalesOrderLineRetList oORInvoiceLineList = oInvoiceLineList.GetAt(k).SalesOrderLineGroupRet.SalesOrderLineRetList;

                                                    for (int a = 0; a < oORInvoiceLineList.Count; a++)
                                                    {
                                                        ISalesOrderLineRet oORInvoiceLine = (ISalesOrderLineRet)oORInvoiceLineList.GetAt(a);

                                                        try
                                                        {

                                                            // comp1 to comp5 record whether this row gave each
                                                            // custom column a value. A column with no match
                                                            // still gets one placeholder line, so it stays
                                                            // aligned with the other columns.
                                                            bool comp1 = false;
                                                            bool comp2 = false;
                                                            bool comp3 = false;
                                                            bool comp4 = false;
                                                            bool comp5 = false;

                                                            try
                                                            {

                                                                int datcus = 0;

                                                                // Every data extension is checked against all five
                                                                // names. If two of the configured names are equal,
                                                                // one extension fills both columns. When the
                                                                // extension list itself cannot be read, the outer
                                                                // catch leaves all flags false, and each column then
                                                                // gets exactly one placeholder line.
                                                                while (datcus < oORInvoiceLine.DataExtRetList.Count)
                                                                {
                                                                    try
                                                                    {
                                                                        try
                                                                        {
                                                                            // Example: a line with extensions named Custom2Name
                                                                            // and an unlisted name gives cust2 its value plus a
                                                                            // newline. cust1, cust3, cust4 and cust5 each get a
                                                                            // placeholder line from the checks after the loop.
                                                                            if (oORInvoiceLine.DataExtRetList.GetAt(datcus).DataExtName.GetValue() == Custom1Name)
                                                                            {
                                                                                cust1 += oORInvoiceLine.DataExtRetList.GetAt(datcus).DataExtValue.GetValue() + Environment.NewLine;
                                                                                comp1 = true;

                                                                            }


                                                                        }
                                                                        catch
                                                                        {
                                                                            // A failed read adds a placeholder here, and the
                                                                            // flag check after the loop adds another because the
                                                                            // flag stays false. So an error can give a column
                                                                            // two lines for one row.
                                                                            cust1 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                                        }

                                                                        try
                                                                        {
                                                                            if (oORInvoiceLine.DataExtRetList.GetAt(datcus).DataExtName.GetValue() == Custom2Name)
                                                                            {
                                                                                cust2 += oORInvoiceLine.DataExtRetList.GetAt(datcus).DataExtValue.GetValue() + Environment.NewLine;
                                                                                comp2 = true;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            cust2 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                                        }

                                                                        try
                                                                        {
                                                                            if (oORInvoiceLine.DataExtRetList.GetAt(datcus).DataExtName.GetValue() == Custom3Name)
                                                                            {
                                                                                cust3 += oORInvoiceLine.DataExtRetList.GetAt(datcus).DataExtValue.GetValue() + Environment.NewLine;
                                                                                comp3 = true;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            cust3 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                                        }

                                                                        try
                                                                        {
                                                                            if (oORInvoiceLine.DataExtRetList.GetAt(datcus).DataExtName.GetValue() == Custom4Name)
                                                                            {
                                                                                cust4 += oORInvoiceLine.DataExtRetList.GetAt(datcus).DataExtValue.GetValue() + Environment.NewLine;
                                                                                comp4 = true;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            cust4 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                                        }
                                                                        try
                                                                        {
                                                                            if (oORInvoiceLine.DataExtRetList.GetAt(datcus).DataExtName.GetValue() == Custom5Name)
                                                                            {
                                                                                cust5 += oORInvoiceLine.DataExtRetList.GetAt(datcus).DataExtValue.GetValue() + Environment.NewLine;
                                                                                comp5 = true;
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            cust5 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                                        }

                                                                    }
                                                                    catch
                                                                    {

                                                                    }
                                                                    // The index moves on even when reads fail, so a bad
                                                                    // extension cannot stall the loop.
                                                                    datcus = datcus + 1;

                                                                }

                                                            }
                                                            catch
                                                            {

                                                            }
                                                            // These checks sit outside the try around the
                                                            // extension loop. They run even when the extension
                                                            // list could not be read at all.
                                                            if (comp1 == false)
                                                            {
                                                                cust1 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                            }
                                                            if (comp2 == false)
                                                            {
                                                                cust2 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                            }

                                                            if (comp3 == false)
                                                            {
                                                                cust3 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                            }

                                                            if (comp4 == false)
                                                            {
                                                                cust4 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                            }
                                                            if (comp5 == false)
                                                            {
                                                                cust5 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                            }
                                                        }
                                                        catch
                                                        {

                                                        }


                                                        // Six row columns follow for the group member line.
                                                        // Each read that fails appends only a line break, so
                                                        // this row still takes one line in every column.
                                                        try
                                                        {
                                                            it_itemdesc = oORInvoiceLine.Desc.GetValue();
                                                            d_itemdesc += it_itemdesc + Environment.NewLine;
                                                        }
                                                        catch
                                                        {
                                                            d_itemdesc += Environment.NewLine;

                                                        }
                                                        try
                                                        {
                                                            it_itemnum = oORInvoiceLine.ItemRef.FullName.GetValue();
                                                            d_itemnum += it_itemnum + Environment.NewLine;


                                                        }
                                                        catch
                                                        {
                                                            d_itemnum += Environment.NewLine;

                                                        }
                                                        try
                                                        {

                                                            // Quantities and amounts are written with
                                                            // double.ToString in the current culture. For
                                                            // example, 2.5 may appear as "2,5" under a culture
                                                            // that uses a comma for decimals.
                                                            it_qty = oORInvoiceLine.Quantity.GetValue();
                                                            d_qty += it_qty.ToString() + Environment.NewLine;


                                                        }
                                                        catch
                                                        {
                                                            d_qty += Environment.NewLine;

                                                        }
                                                        try
                                                        {
                                                            it_amount = oORInvoiceLine.Amount.GetValue();
                                                            d_amount += it_amount.ToString() + Environment.NewLine;


                                                        }
                                                        catch
                                                        {
                                                            d_amount += Environment.NewLine;

                                                        }
                                                        try
                                                        {
                                                            // The price comes from the Rate choice of ORRate.
                                                            // When that choice is not set, the read throws and
                                                            // the row's price line is blank.
                                                            it_price = oORInvoiceLine.ORRate.Rate.GetValue();
                                                            d_price += it_price.ToString() + Environment.NewLine;


                                                        }
                                                        catch
                                                        {
                                                            d_price += Environment.NewLine;

                                                        }
                                                        try
                                                        {
                                                            it_UM = oORInvoiceLine.UnitOfMeasure.GetValue();
                                                            d_UM += it_UM + Environment.NewLine;


                                                        }
                                                        catch
                                                        {
                                                            d_UM += Environment.NewLine;

                                                        }
                                                    }

                                                }
                                                catch
                                                {
                                                }
                                                #endregion

                                                // The plain line of entry k gets the same treatment
                                                // as group members: custom columns first, then the
                                                // six row columns. A group entry therefore adds its
                                                // member rows plus one more row here.
                                                try
                                                {

                                                    bool comp1 = false;
                                                    bool comp2 = false;
                                                    bool comp3 = false;
                                                    bool comp4 = false;
                                                    bool comp5 = false;

                                                    try
                                                    {

                                                        int datcus = 0;

                                                        // For a group entry, oInvoiceLine can be null. Then
                                                        // the Count read throws, the catch below swallows
                                                        // it, and each custom column gets one placeholder
                                                        // line from the flag checks.
                                                        while (datcus < oInvoiceLine.DataExtRetList.Count)
                                                        {
                                                            try
                                                            {
                                                                try
                                                                {
                                                                    if (oInvoiceLine.DataExtRetList.GetAt(datcus).DataExtName.GetValue() == Custom1Name)
                                                                    {
                                                                        cust1 += oInvoiceLine.DataExtRetList.GetAt(datcus).DataExtValue.GetValue() + Environment.NewLine;
                                                                        comp1 = true;

                                                                    }


                                                                }
                                                                catch
                                                                {
                                                                    cust1 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                                }

                                                                try
                                                                {
                                                                    if (oInvoiceLine.DataExtRetList.GetAt(datcus).DataExtName.GetValue() == Custom2Name)
                                                                    {
                                                                        cust2 += oInvoiceLine.DataExtRetList.GetAt(datcus).DataExtValue.GetValue() + Environment.NewLine;
                                                                        comp2 = true;
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    cust2 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                                }

                                                                try
                                                                {
                                                                    if (oInvoiceLine.DataExtRetList.GetAt(datcus).DataExtName.GetValue() == Custom3Name)
                                                                    {
                                                                        cust3 += oInvoiceLine.DataExtRetList.GetAt(datcus).DataExtValue.GetValue() + Environment.NewLine;
                                                                        comp3 = true;
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    cust3 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                                }

                                                                try
                                                                {
                                                                    if (oInvoiceLine.DataExtRetList.GetAt(datcus).DataExtName.GetValue() == Custom4Name)
                                                                    {
                                                                        cust4 += oInvoiceLine.DataExtRetList.GetAt(datcus).DataExtValue.GetValue() + Environment.NewLine;
                                                                        comp4 = true;
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    cust4 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                                }
                                                                try
                                                                {
                                                                    if (oInvoiceLine.DataExtRetList.GetAt(datcus).DataExtName.GetValue() == Custom5Name)
                                                                    {
                                                                        cust5 += oInvoiceLine.DataExtRetList.GetAt(datcus).DataExtValue.GetValue() + Environment.NewLine;
                                                                        comp5 = true;
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    cust5 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                                }

                                                            }
                                                            catch
                                                            {

                                                            }
                                                            // As in the group loop, the index always advances,
                                                            // so the loop ends after Count passes whether reads
                                                            // succeed or not.
                                                            datcus = datcus + 1;

                                                        }

                                                    }
                                                    catch
                                                    {

                                                    }
                                                    if (comp1 == false)
                                                    {
                                                        cust1 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                    }
                                                    if (comp2 == false)
                                                    {
                                                        cust2 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                    }

                                                    if (comp3 == false)
                                                    {
                                                        cust3 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                    }

                                                    if (comp4 == false)
                                                    {
                                                        cust4 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                    }
                                                    if (comp5 == false)
                                                    {
                                                        cust5 += StringResources.StringTable.GetString(64670) + Environment.NewLine;
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                                // Plain-line row columns. For a group entry whose
                                                // plain view is null, each read throws and the catch
                                                // appends a bare line break. That keeps the extra
                                                // row aligned across all six columns.
                                                try
                                                {
                                                    it_itemdesc = oInvoiceLine.Desc.GetValue();
                                                    d_itemdesc += it_itemdesc + Environment.NewLine;


                                                }
                                                catch
                                                {
                                                    d_itemdesc += Environment.NewLine;

                                                }
                                                try
                                                {
                                                    it_itemnum = oInvoiceLine.ItemRef.FullName.GetValue();
                                                    d_itemnum += it_itemnum + Environment.NewLine;


                                                }
                                                catch
                                                {
                                                    d_itemnum += Environment.NewLine;

                                                }
                                                try
                                                {

                                                    it_qty = oInvoiceLine.Quantity.GetValue();
                                                    d_qty += it_qty.ToString() + Environment.NewLine;


                                                }
                                                catch
                                                {
                                                    d_qty += Environment.NewLine;

                                                }
                                                try
                                                {
                                                    it_amount = oInvoiceLine.Amount.GetValue();
                                                    d_amount += it_amount.ToString() + Environment.NewLine;


                                                }
                                                catch
                                                {
                                                    d_amount += Environment.NewLine;

                                                }
                                                try
                                                {
                                                    // Same Rate rule as for group members: a line whose
                                                    // rate choice is not Rate gets a blank price line.
                                                    it_price = oInvoiceLine.ORRate.Rate.GetValue();
                                                    d_price += it_price.ToString() + Environment.NewLine;


                                                }
                                                catch
                                                {
                                                    d_price += Environment.NewLine;

                                                }
                                                try
                                                {
                                                    it_UM = oInvoiceLine.UnitOfMeasure.GetValue();
                                                    d_UM += it_UM + Environment.NewLine;


                                                }
                                                catch
                                                {
                                                    d_UM += Environment.NewLine;

                                                }


                                                #endregion
                                            }
                                        }

                                        // ExistFlag is a class field that steers the branch below.
                                        // Resetting it to -1 before each check means a value left
                                        // from an earlier order cannot carry over. If the check
                                        // leaves it at -1, neither branch runs and nothing is
                                        // written.
                                        ExistFlag = -1;

                                        try
                                        {
                                            // The existence check receives the balance as text
                                            // (always "0" here), the modification time, the
                                            // transaction ID and the matched contacts. It returns
                                            // the found entry, if any, for the branches below.
                                            CustomSubEntity foundEntry = CheckExistingEntrySolo(Convert.ToString(balanceremaining), datemodified, oInvoiceLineRet.TxnID.GetValue(), CList, SOManager);


                                            if (ExistFlag == 3) // Found S/O, just not associated with client
                                            {
                                                try
                                                {
                                                    // Only contact counts are compared. For example, two
                                                    // matched contacts and a record linked to one causes
                                                    // a re-link to both and an Update. A different set
                                                    // of the same size is left alone. No other field is
                                                    // refreshed in this branch.
                                                    ContactList dcontactlist = foundEntry.GetContacts(null);
                                                    if (CList.Count != dcontactlist.Count)
                                                    {
                                                        foundEntry.SetContacts(CList);

                                                        foundEntry.Update();
                                                    }
                                                }
                                                catch
                                                {

                                                }




                                            }
                                            else if (ExistFlag == 1 || ExistFlag == 2) // Brand New or Found by ID
                                            {
                                                CustomSubEntity entry;



                                                // Flag 1 creates a fresh record through SOManager;
                                                // flag 2 overwrites the record that was found. Both
                                                // go through the same field writes, so a reused
                                                // record keeps any old field value only where a
                                                // write below is skipped.
                                                if (ExistFlag == 1)
                                                    entry = SOManager.CreateCustomEntity();
                                                else
                                                    entry = foundEntry;



                                                // The matched contacts replace the record's contact
                                                // links before the fields are set. Update at the end
                                                // commits both.
                                                entry.SetContacts(CList);

                                                try
                                                {


                                                    try
                                                    {
                                                        // These first writes each have their own try, so a
                                                        // write that throws skips only that field.
                                                        entry.Fields[qb_s_PO, true] = poNumber;
                                                    }
                                                    catch
                                                    {

                                                    }
                                                    try
                                                    {
                                                        entry.Fields[qb_d_isActive, true] = isActive;
                                                    }
                                                    catch
                                                    {

                                                    }

                                                    try
                                                    {
                                                        // An empty ShipDate fails this parse, so the
                                                        // ship-date field is not written, and a reused
                                                        // record keeps its old value.
                                                        entry.Fields[qb_s_ShipDate, true] = Convert.ToDateTime(ShipDate);
                                                    }
                                                    catch
                                                    {

                                                    }


                                                    try
                                                    {
                                                        // Sales tax is read again here rather than taken
                                                        // from amount. If it cannot be read, the field is
                                                        // left unset.
                                                        entry.Fields[qb_s_SalesTax, true] = Convert.ToDecimal(oInvoiceLineRet.SalesTaxTotal.GetValue());
                                                    }
                                                    catch
                                                    {

                                                    }
                                                    // Unlike the guarded fields above, the writes from
                                                    // the balance to the memo are unguarded. One failure skips
                                                    // all remaining fields and the Update call, and the
                                                    // entry is not saved.
                                                    // The balance is always written as 0, because
                                                    // balanceremaining is never assigned anything else.
                                                    entry.Fields[qb_s_BalanceRemaining, true] = Convert.ToDecimal(balanceremaining);





                                                    // Each date is written only when its read replaced
                                                    // the sentinel. An unread date leaves the earlier
                                                    // value on a reused record untouched.
                                                    if (duedate != Convert.ToDateTime(StringResources.StringTable.GetString(64630)))
                                                        entry.Fields[qb_s_DueDate, true] = duedate;


                                                    if (datemodified != Convert.ToDateTime(StringResources.StringTable.GetString(64630)))
                                                        entry.Fields[qb_s_DateModified, true] = datemodified;

                                                    if (date != Convert.ToDateTime(StringResources.StringTable.GetString(64630)))
                                                        entry.Fields[qb_s_Date, true] = date;

                                                    // Type, number, amount, terms, ship method, rep and
                                                    // class are written as prepared above, with defaults
                                                    // in place wherever a read failed. Amount is
                                                    // converted from double to decimal.
                                                    entry.Fields[qb_s_Type, true] = typestring;
                                                    entry.Fields[qb_s_Number, true] = invoicenum;



                                                    entry.Fields[qb_s_Amount, true] = Convert.ToDecimal(amount);
                                                    entry.Fields[qb_s_Terms, true] = terms;
                                                    entry.Fields[qb_s_ShipVia, true] = shipvia;
                                                    entry.Fields[qb_s_Rep, true] = sales;
                                                    entry.Fields[qb_s_Class, true] = classstring;
                                                    // The stored invoice ID is the same TxnID passed to
                                                    // the existence check above.
                                                    entry.Fields[qb_s_InvoiceID, true] = oInvoiceLineRet.TxnID.GetValue();

                                                    // The detail columns are assigned whole, so on a
                                                    // reused record they replace earlier text rather
                                                    // than adding to it.
                                                    entry.Fields[qb_d_ItemDesc, true] = d_itemdesc;
                                                    entry.Fields[qb_d_ItemNum, true] = d_itemnum;
                                                    entry.Fields[qb_d_Qty, true] = d_qty;
                                                    entry.Fields[qb_d_Price, true] = d_price;
                                                    entry.Fields[qb_d_Amount, true] = d_amount;
                                                    entry.Fields[UnitOfMeasureField, true] = d_UM;
                                                    entry.Fields[qb_s_CustomerName, true] = customername;

                                                    try
                                                    {
                                                        // The memo is read again and written in its own try.
                                                        // If it is missing, the field is not written, and
                                                        // any earlier memo on a reused record stays.
                                                        entry.Fields[qb_Memo, true] = oInvoiceLineRet.Memo.GetValue();

                                                    }
                                                    catch
                                                    {

                                                    }
                                                    try
                                                    {
                                                        // The billing address parts are read one by one,
                                                        // each defaulting to an empty string when absent.
                                                        string bAddr1 = "";
                                                        try
                                                        {
                                                            bAddr1 = oInvoiceLineRet.BillAddress.Addr1.GetValue();
                                                        }
                                                        catch
                                                        {

                                                        }
                                                        string bAddr2 = "";
                                                        try
                                                        {
                                                            bAddr2 = oInvoiceLineRet.BillAddress.Addr2.GetValue();
                                                        }
                                                        catch
                                                        {

                                                        }
                                                        string bAddr3 = "";
                                                        try
                                                        {
                                                            bAddr3 = oInvoiceLineRet.BillAddress.Addr3.GetValue();
                                                        }
                                                        catch
                                                        {

                                                        }
                                                        string bAddr4 = "";
                                                        try
                                                        {
                                                            bAddr4 = oInvoiceLineRet.BillAddress.Addr4.GetValue();
                                                        }
                                                        catch
                                                        {

                                                        }
                                                        string bCity = "";
                                                        try
                                                        {
                                                            bCity = oInvoiceLineRet.BillAddress.City.GetValue();
                                                        }
                                                        catch
                                                        {

                                                        }
                                                        string bState = "";
                                                        try
                                                        {
                                                            bState = oInvoiceLineRet.BillAddress.State.GetValue();
                                                        }
                                                        catch
                                                        {

                                                        }
                                                        string bPostcode = "";
                                                        try
                                                        {
                                                            bPostcode = oInvoiceLineRet.BillAddress.PostalCode.GetValue();
                                                        }
                                                        catch
                                                        {

                                                        }
                                                        string bCountry = "";
                                                        try
                                                        {
                                                            bCountry = oInvoiceLineRet.BillAddress.Country.GetValue();
                                                        }
                                                        catch
                                                        {

                                                        }

                                                        // The billing block is written only when a city was
                                                        // read. Otherwise nothing is written and any earlier
                                                        // value stays. The format receives Addr1, a line
                                                        // break, Addr2, Addr3, city, state, postal code and
                                                        // country, in that order.
                                                        if (bCity != "")
                                                            entry.Fields[qb_d_Bill, true] = String.Format(StringResources.StringTable.GetString(64678), bAddr1, Environment.NewLine, bAddr2, bAddr3, bCity, bState, bPostcode, bCountry);
                                                    }
                                                    catch
                                                    {

                                                    }


                                                    try
                                                    {
                                                        // The shipping address follows the same pattern as
                                                        // billing: each part is read separately with an
                                                        // empty default.
                                                        string sAddr1 = "";
                                                        try
                                                        {
                                                            sAddr1 = oInvoiceLineRet.ShipAddress.Addr1.GetValue();
                                                        }
                                                        catch
                                                        {

                                                        }
                                                        string sAddr2 = "";
                                                        try
                                                        {
                                                            sAddr2 = oInvoiceLineRet.ShipAddress.Addr2.GetValue();
                                                        }
                                                        catch
                                                        {

                                                        }
                                                        string sAddr3 = "";
                                                        try
                                                        {
                                                            sAddr3 = oInvoiceLineRet.ShipAddress.Addr3.GetValue();
                                                        }
                                                        catch
                                                        {

                                                        }
                                                        string sAddr4 = "";
                                                        try
                                                        {
                                                            sAddr4 = oInvoiceLineRet.ShipAddress.Addr4.GetValue();
                                                        }
                                                        catch
                                                        {

                                                        }
                                                        string sCity = "";
                                                        try
                                                        {
                                                            sCity = oInvoiceLineRet.ShipAddress.City.GetValue();
                                                        }
                                                        catch
                                                        {

                                                        }
                                                        string sState = "";
                                                        try
                                                        {
                                                            sState = oInvoiceLineRet.ShipAddress.State.GetValue();
                                                        }
                                                        catch
                                                        {

                                                        }
                                                        string sPostcode = "";
                                                        try
                                                        {
                                                            sPostcode = oInvoiceLineRet.ShipAddress.PostalCode.GetValue();
                                                        }
                                                        catch
                                                        {

                                                        }
                                                        string sCountry = "";
                                                        try
                                                        {
                                                            sCountry = oInvoiceLineRet.ShipAddress.Country.GetValue();
                                                        }
                                                        catch
                                                        {

                                                        }

                                                        // As with billing, the shipping block is written
                                                        // only when a city was read. It uses the same
                                                        // string-table format and the same argument order.
                                                        if (sCity != "")
                                                            entry.Fields[qb_d_Ship, true] = String.Format(StringResources.StringTable.GetString(64678), sAddr1, Environment.NewLine, sAddr2, sAddr3, sCity, sState, sPostcode, sCountry);
                                                    }
                                                    catch
                                                    {

                                                    }

                                                    // Update commits the contact links and every field
                                                    // set on entry in one call. For a record created
                                                    // with flag 1, this is the step that stores it.
                                                    entry.Update();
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
                                    catch
                                    {
                                    }




                                }//item for ends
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

        #endregion Sales Orders
    }
}
