/*
 * Pulls estimate transactions from QuickBooks through a qbXML session and mirrors each one into an
 * Act custom sub-entity linked to the matching contacts. A single method sends an EstimateQueryRq
 * built from caller-supplied date fragments, then walks every response, following the query
 * iterator with continuation requests while items remain. For each estimate it finds contacts by
 * the customer's ListID, with optional fallbacks through a company-value match and helper lookups.
 * It then flattens header fields, plain and grouped line items and data-extension values into
 * text. FindChangedInvoice then decides whether to create, rewrite, relink or skip the entity, and
 * it reports that decision through the shared SaveMode field, which is reset before the call and
 * read right after it.
 */
using Act.Shared;
using System;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using System.Timers;
using System.Windows.Forms;

using Act.Framework;
using Act.Framework.Lookups;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Keystroke.InteropQBFC8;
using Act.Shared.Collections;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// Takes the Act sub-entity manager that creates entities, two date strings that are
        /// spliced verbatim into the query body, and the QBFC session manager that carries every
        /// request. It returns nothing. Its results are the entities it saves, plus logger output,
        /// the statusLog field and optional message boxes. Nearly every step sits in its own empty
        /// catch, so a failed read falls back to a default and a failed estimate is skipped without
        /// stopping the run. NoInlining stops the JIT from inlining the method, so it always runs
        /// in its own stack frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SyncEstimatesToEntities(CustomSubEntityManager<CustomSubEntity> cseMan, string fromDate, string toDate, QBSessionManager sessionManager)
        {
            // Every nested block ends in an empty catch, and this outermost one takes whatever the
            // others let through, such as a failure of the first DoRequestsFromXMLString call. The
            // method then returns normally, so a caller cannot tell from it whether any estimate
            // was synced; the only traces are the logger output and statusLog.
            try
            {
                logger.Log(string.Format("Coming From line:97"));

                IMsgSetRequest requestMsgSet = NewQBMsgSetRequest(sessionManager, 6);
                requestMsgSet.Attributes.OnError = ENRqOnError.roeRollback;
                IMsgSetResponse responseMsgSet;
                // fromDate and toDate are inserted verbatim between the opening and closing
                // EstimateQueryRq tags, with nothing between them. Each therefore has to be either
                // empty or a complete qbXML filter element, or the request text is malformed. With
                // both empty, the query carries no filter at all. QBXMLVersion fills the version
                // in the qbxml processing instruction at the top of the document.
                string header = string.Format(@"<?xml version='1.0' encoding='utf-8'?><?qbxml version='{0}'?><QBXML><QBXMLMsgsRq onError='continueOnError'><EstimateQueryRq>", QBXMLVersion);
                string footer = @"</EstimateQueryRq></QBXMLMsgsRq></QBXML>";
                string xmlstring = header + fromDate + toDate + footer;

                // DoRequestsFromXMLString sends the assembled text through the caller's session
                // and parses the reply; ResponseList then exposes the individual responses by
                // index through GetAt.
                responseMsgSet = sessionManager.DoRequestsFromXMLString(xmlstring);
                IResponseList responseList = responseMsgSet.ResponseList;
                // Loop is true only while the response already in hand is being processed; once it
                // turns false, each later pass of the iterator loop has to fetch the next chunk
                // from QuickBooks before it can read anything.
                bool Loop = true;
                // cnt counts create or update attempts and is raised just before each Update call.
                int cnt = 0;
                // The first response's status is read for logging only. If the list is empty or
                // the status is missing, GetAt or Contains throws. The empty catch swallows that,
                // and the sync below still runs.
                try
                {
                    IResponse response = responseList.GetAt(0);
                    // The status message is appended to the shared statusLog field whether the
                    // request succeeded or not.
                    statusLog += string.Format("Error message Received from SEND: {0}", response.StatusMessage);

                    // A substring test picks out the empty-result message; the two branches differ
                    // only in the log line they write, and neither stops the sync.
                    if (response.StatusMessage.Contains("There is no information to send."))
                        logger.Log(string.Format("There is no information to send."));
                    else
                        logger.Log("Some other message" + response.StatusMessage);
                }
                catch { }

                // Responses are handled one by one. The try around each single response limits a
                // failure to that response. This outer try catches anything raised by the loop
                // bookkeeping itself.
                try
                {
                    for (int j = 0; j <= responseList.Count - 1; j++)
                    {
                        try
                        {
                            IResponse response = responseList.GetAt(j);
                            // A response whose Detail is null carries no estimates and is skipped
                            // without entering the iterator loop.
                            if ((response.Detail) != null)
                            {
                                //Gets the type number of the response
                                int type = response.Type.GetValue();
                                //Gets the iterator id from the query result
                                string iid = response.iteratorID;
                                // Loop is reset for every response, so the first pass of the while
                                // loop uses this response directly instead of requesting a
                                // continuation.
                                Loop = true;
                                // The body runs at least once and then repeats while the last
                                // reply reports items left on the iterator. Example: a first reply
                                // reporting 1200 remaining causes one continuation request; if
                                // that reply reports 0 remaining, the loop ends after its
                                // estimates are processed.
                                while (Loop || response.iteratorRemainingCount > 0)
                                {
                                    // From the second pass on, a continuation request is built
                                    // from the iteratorID captured from the first reply, with
                                    // iterator='Continue'. In qbXML this asks for the next chunk
                                    // of the same query instead of starting a new one. MaxReturned
                                    // caps the size of each chunk.
                                    if (Loop == false)
                                    {
                                        //All the access to the query result
                                        header = string.Format(@"<?xml version='1.0' encoding='utf-8'?><?qbxml version='{0}'?><QBXML><QBXMLMsgsRq onError='continueOnError'><EstimateQueryRq iterator='Continue' iteratorID='{1}' ><MaxReturned>10000000</MaxReturned></EstimateQueryRq>", QBXMLVersion, iid);
                                        footer = @"</QBXMLMsgsRq></QBXML>";
                                        xmlstring = header + fromDate + toDate + footer;
                                        //Sends and receives query request message
                                        responseMsgSet = sessionManager.DoRequestsFromXMLString(xmlstring);
                                        // responseList and response now refer to the continuation
                                        // reply, and only its first response is read. type and iid
                                        // keep the values taken from the first reply, so the type
                                        // check below applies to every continuation chunk too.
                                        responseList = responseMsgSet.ResponseList;
                                        response = responseList.GetAt(0);
                                    }

                                    // After the first pass the while condition rests on
                                    // iteratorRemainingCount alone.
                                    if (Loop == true)
                                        Loop = false;

                                    // The remaining count is logged on every pass, so the log
                                    // shows the iterator draining chunk by chunk.
                                    logger.Log("Count - " + response.iteratorRemainingCount);


                                    //Gets the object from the query response
                                    if (type == 1046)
                                    {
                                        //Accesses the object from the estimate response
                                        IEstimateRetList RetList = (IEstimateRetList)response.Detail;

                                        // Only a response whose type value is 1046 has its Detail
                                        // cast to an estimate list; for any other type a pass does
                                        // nothing but log. Each estimate is handled inside its own
                                        // try. Any exception that escapes the steps below lands in
                                        // that try's empty catch and skips just that estimate.
                                        for (int i = 0; i <= RetList.Count - 1; i++)
                                        {
                                            try
                                            {
                                                //Gets the estimate object from the response list
                                                IEstimateRet inv = RetList.GetAt(i);

                                                // 1/1/1900 is the "not read" marker for all three
                                                // dates. Each date is replaced only when QuickBooks
                                                // returned a value, and the save step writes a date
                                                // field only when it differs from the marker.
                                                // Because day and month are both 1, the string
                                                // parses to the same date whether the culture reads
                                                // the day or the month first.
                                                DateTime TimeModified = Convert.ToDateTime(@"1/1/1900");
                                                DateTime Date = Convert.ToDateTime(@"1/1/1900");
                                                DateTime dueDate = Convert.ToDateTime(@"1/1/1900");


                                                // Each optional date has its own try, so a missing
                                                // TimeModified does not prevent reading TxnDate or
                                                // DueDate.
                                                try
                                                { TimeModified = inv.TimeModified.GetValue(); }
                                                catch { }
                                                try
                                                { Date = inv.TxnDate.GetValue(); }
                                                catch { }
                                                try
                                                { dueDate = inv.DueDate.GetValue(); }
                                                catch { }


                                                // CustomerID gets the ListID of the estimate's
                                                // customer reference. cl ends up as the Act contact
                                                // list the entity is linked to; it stays null until
                                                // a lookup runs.
                                                string CustomerID = "";

                                                ContactList cl = null;

                                                // With useAlternateLookup set, contact resolution
                                                // widens in stages. First, MatchNameField must match
                                                // the ListID exactly. Next, an Or match also accepts
                                                // the first contact's company value. If nothing
                                                // matched at all, the helper lookups run.
                                                if (useAlternateLookup)
                                                {
                                                    // criteria receives the company value of the first
                                                    // matched contact. It stays empty when nothing
                                                    // matched or the company field cannot be read, and
                                                    // then the widened second lookup is skipped.
                                                    string criteria = "";
                                                    try
                                                    {
                                                        try
                                                        {
                                                            // Without a customer reference there is nothing to
                                                            // link the estimate to. The dialog appears only when
                                                            // ShowErrorDialogs is set, and continue then moves
                                                            // to the next estimate in RetList.
                                                            CustomerID = inv.CustomerRef.ListID.GetValue();
                                                        }
                                                        catch
                                                        {
                                                            if (ShowErrorDialogs)
                                                            {
                                                                MessageBox.Show(string.Format("There is no Customer:Job set for Invoice Ref Number {0}.", inv.RefNumber.GetValue()));
                                                            }
                                                            continue;
                                                        }

                                                        // The contact field named by MatchNameField is
                                                        // compared with CustomerID, so that field has to
                                                        // hold the customer's ListID for a match. A single
                                                        // criterion carries LogicalOperator.End. In the
                                                        // two-criterion list further down, the first
                                                        // criterion is joined to the second with Or.
                                                        CriteriaColumn lu = actFramework.Lookups.GetCriteriaColumn(MatchNameField);
                                                        Criteria[] c = new Criteria[] { new Criteria(LogicalOperator.End, 0, 0, lu, OperatorEnum.EqualTo, CustomerID) };
                                                        ContactLookup cLookup = actFramework.Lookups.LookupContactsReplace(c, true, true);
                                                        // GetContacts(null) fetches the contacts matched by
                                                        // the lookup into cl.
                                                        cl = cLookup.GetContacts(null);
                                                        // Only cl[0] is examined for the ID and company
                                                        // checks, however many contacts matched.
                                                        if (cl.Count != 0)
                                                        {
                                                            try
                                                            {
                                                                // The resulting string is discarded; the call acts
                                                                // only as a test. If reading ContactIdField on the
                                                                // first contact throws, or the value is null so that
                                                                // ToString throws, SyncQuickBooksContacts is called
                                                                // with the ListID, the matched contacts and the
                                                                // session. Its own failures are ignored.
                                                                ContactIdField.GetValue(cl[0]).ToString();
                                                            }
                                                            catch
                                                            {
                                                                try
                                                                {
                                                                    SyncQuickBooksContacts(CustomerID, cl, sessionManager);
                                                                }
                                                                catch { }
                                                            }

                                                            try
                                                            {
                                                                // A failed read leaves criteria empty, which skips
                                                                // the widened lookup.
                                                                criteria = CompanyField.GetValue(cl[0]).ToString();
                                                            }
                                                            catch { }
                                                        }

                                                        if (criteria != "")
                                                        {
                                                            // The new criteria match contacts whose
                                                            // MatchNameField equals either the ListID or the
                                                            // company value. With ListID L and company value C,
                                                            // every contact filed under L or under C is
                                                            // returned. That result replaces cl, so contacts
                                                            // sharing the company value are linked to the
                                                            // estimate as well.
                                                            c = new Criteria[] { new Criteria(LogicalOperator.Or, 0, 0, lu, OperatorEnum.EqualTo, CustomerID), new Criteria(LogicalOperator.End, 0, 0, lu, OperatorEnum.EqualTo, criteria) };
                                                            cLookup = actFramework.Lookups.LookupContactsReplace(c, true, true);
                                                            cl = cLookup.GetContacts(null);
                                                        }

                                                        // Nothing matched the ListID. With MultiLevel set,
                                                        // QBListBrokenChild(CustomerID) supplies the
                                                        // contacts. Otherwise QueryFirstCustomerName is
                                                        // called with the ListID and session, and
                                                        // LookupContacts searches with the string it
                                                        // returns. An empty result, or an exception from
                                                        // either path, skips the estimate.
                                                        if (cl.Count == 0)
                                                        {
                                                            try
                                                            {
                                                                if (MultiLevel)
                                                                {
                                                                    cl = QBListBrokenChild(CustomerID);
                                                                }
                                                                else
                                                                {
                                                                    string getCIDByChild = "";
                                                                    getCIDByChild = QueryFirstCustomerName(CustomerID, sessionManager);
                                                                    cl = LookupContacts(getCIDByChild);
                                                                }
                                                                if (cl.Count == 0)
                                                                    continue;
                                                            }
                                                            catch
                                                            {
                                                                continue;
                                                            }
                                                        }
                                                    }
                                                    catch { }
                                                }
                                                else
                                                {
                                                    // Without useAlternateLookup only the exact
                                                    // MatchNameField match is tried. An estimate with no
                                                    // customer reference, or whose ListID matches no
                                                    // contact, is skipped.
                                                    try
                                                    {
                                                        CustomerID = inv.CustomerRef.ListID.GetValue();
                                                    }
                                                    catch
                                                    {
                                                        if (ShowErrorDialogs)
                                                        {
                                                            MessageBox.Show(string.Format("There is no Customer:Job set for Invoice Ref Number {0}.", inv.RefNumber.GetValue()));
                                                        }
                                                        continue;
                                                    }

                                                    CriteriaColumn lu = actFramework.Lookups.GetCriteriaColumn(MatchNameField);
                                                    Criteria[] c = new Criteria[] { new Criteria(LogicalOperator.End, 0, 0, lu, OperatorEnum.EqualTo, CustomerID) };
                                                    ContactLookup cLookup = actFramework.Lookups.LookupContactsReplace(c, true, true);

                                                    //Execute the lookup
                                                    cl = cLookup.GetContacts(null);
                                                    if (cl.Count == 0)
                                                        continue;
                                                }

                                                // The transaction type's string form is mapped to
                                                // the label stored in Act: AnyTransaction becomes
                                                // Proposal and OrderPlacement becomes "Order
                                                // Placement". Quote, and any value not listed, is
                                                // stored exactly as its string form.
                                                string INVType = inv.Type.GetValue().ToString();
                                                if (INVType == "AnyTransaction")
                                                    INVType = "Proposal";
                                                else if (INVType == "Quote")
                                                    INVType = "Quote";
                                                else if (INVType == "OrderPlacement")
                                                    INVType = "Order Placement";

                                                // A missing RefNumber leaves the number empty
                                                // instead of skipping the estimate.
                                                string INVNumber = "";
                                                try
                                                {
                                                    INVNumber = inv.RefNumber.GetValue();
                                                }
                                                catch { }

                                                // The stored amount is subtotal plus sales tax, e.g.
                                                // 100.00 + 8.25 = 108.25. If the tax cannot be read,
                                                // the catch retries with the subtotal alone. If the
                                                // subtotal is missing too, that second read throws
                                                // out of the catch and the estimate is skipped.
                                                double INVAmount = 0.00;
                                                try
                                                {
                                                    INVAmount = inv.Subtotal.GetValue() + inv.SalesTaxTotal.GetValue();
                                                }
                                                catch
                                                {
                                                    INVAmount = inv.Subtotal.GetValue();
                                                }

                                                // The customer reference's full name becomes the
                                                // customer name field; it stays empty when absent.
                                                string CompanyName = "";
                                                try
                                                {
                                                    CompanyName = inv.CustomerRef.FullName.GetValue();
                                                }
                                                catch { }

                                                // Both branches assign 0.00, so the balance is zero
                                                // for every estimate. It is passed to
                                                // FindChangedInvoice as Convert.ToString(0.0), which
                                                // is "0", and written to the balance field as a
                                                // decimal zero.
                                                double INVAmtBalRem = 0.00;
                                                try
                                                {
                                                    INVAmtBalRem = 0.00;
                                                }
                                                catch
                                                {
                                                    INVAmtBalRem = 0.00;
                                                }

                                                // Terms, rep, PO and class fall back to
                                                // DefaultString when QuickBooks leaves them out, so
                                                // each of those fields gets a value on every save.
                                                string INVTerms = DefaultString;
                                                try
                                                {
                                                    INVTerms = inv.TermsRef.FullName.GetValue();
                                                }
                                                catch
                                                {
                                                    INVTerms = DefaultString;
                                                }

                                                // No shipping method is read from the estimate, so
                                                // the ship-via field is written as DefaultString on
                                                // every save.
                                                string INVShippingMethod = DefaultString;

                                                // isActive stays false when the flag is absent,
                                                // which the save step writes as "No".
                                                bool isActive = false;
                                                try
                                                {
                                                    isActive = inv.IsActive.GetValue();
                                                }
                                                catch { }

                                                string INVRepName = DefaultString;
                                                try
                                                {
                                                    // Rep, PO and class below follow the same pattern as
                                                    // terms: read the full name or value, otherwise keep
                                                    // DefaultString.
                                                    INVRepName = inv.SalesRepRef.FullName.GetValue();
                                                }
                                                catch
                                                {
                                                    INVRepName = DefaultString;
                                                }

                                                string INVPO = DefaultString;
                                                try
                                                {
                                                    INVPO = inv.PONumber.GetValue();
                                                }
                                                catch
                                                {
                                                    INVPO = DefaultString;
                                                }

                                                string Classname = DefaultString;
                                                try
                                                {
                                                    Classname = inv.ClassRef.FullName.GetValue();
                                                }
                                                catch
                                                {
                                                    Classname = DefaultString;
                                                }

                                                string distributionNote = DefaultString;
                                                try
                                                {
                                                    distributionNote = inv.Memo.GetValue();
                                                }
                                                catch
                                                {
                                                    distributionNote = DefaultString;
                                                }
                                                // The six item columns start from DefaultNote, and
                                                // each line adds one row ending in
                                                // Environment.NewLine whether or not its value could
                                                // be read, so the rows of all six stay in step.
                                                // Example with two lines of quantity 2 and 10:
                                                // ItemQty becomes DefaultNote + "2" + NewLine + "10"
                                                // + NewLine, so the first row carries the
                                                // DefaultNote prefix.
                                                string ItemDescription = DefaultNote;
                                                string ItemNumber = DefaultNote;
                                                string ItemQty = DefaultNote;
                                                string ItemNetAmt = DefaultNote;
                                                string ItemRate = DefaultNote;
                                                string ItemUnitOfMeasure = DefaultNote;
                                                // The five custom columns collect data-extension
                                                // values whose names equal Custom1Name to
                                                // Custom5Name. When each name appears at most once
                                                // per line and every read works, each line adds
                                                // exactly one row per column, either its value or an
                                                // empty row, matching the item columns.
                                                string custom1 = DefaultNote,
                                                        custom2 = DefaultNote,
                                                        custom3 = DefaultNote,
                                                        custom4 = DefaultNote,
                                                        custom5 = DefaultNote;

                                                // The list is null when the estimate returned no
                                                // lines, and then every column keeps only its
                                                // starting DefaultNote.
                                                IOREstimateLineRetList ListOfItems = inv.OREstimateLineRetList;
                                                if (!(null == ListOfItems))
                                                {
                                                    // Each entry is either a plain line or a line group.
                                                    // The entry is first read as a group, and rows are
                                                    // written for the group's child lines; when the
                                                    // entry is not a group that read fails and the catch
                                                    // moves on. The entry's own line is then read. For a
                                                    // group, any failed read there still appends an
                                                    // empty row, so a group contributes its children
                                                    // plus one row.
                                                    for (int itr = 0; itr <= ListOfItems.Count - 1; itr++)
                                                    {
                                                        IEstimateLineRet RetLineItem = ListOfItems.GetAt(itr).EstimateLineRet;
                                                        string iDescription = DefaultNote;
                                                        // These locals carry each line's raw values between
                                                        // reading and appending; only the appended column
                                                        // strings are saved.
                                                        double iQuantity = 0.00;
                                                        string iISale = DefaultNote;
                                                        double amount = 0.00;
                                                        double orRate = 0.00;
                                                        string iUnitOfMeasure = DefaultNote;

                                                        try
                                                        {
                                                            // ORBundleList holds the group's child lines. Each
                                                            // child goes through the same custom-field and
                                                            // column steps as a plain line further down.
                                                            IEstimateLineRetList ORBundleList = ListOfItems.GetAt(itr).EstimateLineGroupRet.EstimateLineRetList;
                                                            for (int subItems = 0; subItems < ORBundleList.Count; subItems++)
                                                            {
                                                                IEstimateLineRet BundleItem = ORBundleList.GetAt(subItems);
                                                                try
                                                                {
                                                                    // The flags start false for every child line, so
                                                                    // each line, matched or not, can add its own row to
                                                                    // each custom column.
                                                                    bool isCustom1Exists = false;
                                                                    bool isCustom2Exists = false;
                                                                    bool isCustom3Exists = false;
                                                                    bool isCustom4Exists = false;
                                                                    bool isCustom5Exists = false;
                                                                    try
                                                                    {
                                                                        // Every data-extension entry is compared with all
                                                                        // five names, and a match appends the value as a new
                                                                        // row. If reading an entry throws, each of the five
                                                                        // columns gets an empty row from its own catch. One
                                                                        // unreadable entry can therefore add rows to all
                                                                        // five columns.
                                                                        for (int extInd = 0; extInd < BundleItem.DataExtRetList.Count; extInd++)
                                                                        {
                                                                            try
                                                                            {
                                                                                try
                                                                                {
                                                                                    if (BundleItem.DataExtRetList.GetAt(extInd).DataExtName.GetValue() == Custom1Name)
                                                                                    {
                                                                                        custom1 = custom1 + BundleItem.DataExtRetList.GetAt(extInd).DataExtValue.GetValue() + Environment.NewLine;
                                                                                        isCustom1Exists = true;
                                                                                    }
                                                                                }
                                                                                catch { custom1 = custom1 + "" + Environment.NewLine; }

                                                                                try
                                                                                {
                                                                                    if (BundleItem.DataExtRetList.GetAt(extInd).DataExtName.GetValue() == Custom2Name)
                                                                                    {
                                                                                        custom2 = custom2 + BundleItem.DataExtRetList.GetAt(extInd).DataExtValue.GetValue() + Environment.NewLine;
                                                                                        isCustom2Exists = true;
                                                                                    }
                                                                                }
                                                                                catch { custom2 = custom2 + "" + Environment.NewLine; }

                                                                                try
                                                                                {
                                                                                    if (BundleItem.DataExtRetList.GetAt(extInd).DataExtName.GetValue() == Custom3Name)
                                                                                    {
                                                                                        custom3 = custom3 + BundleItem.DataExtRetList.GetAt(extInd).DataExtValue.GetValue() + Environment.NewLine;
                                                                                        isCustom3Exists = true;
                                                                                    }
                                                                                }
                                                                                catch { custom3 = custom3 + "" + Environment.NewLine; }

                                                                                try
                                                                                {
                                                                                    if (BundleItem.DataExtRetList.GetAt(extInd).DataExtName.GetValue() == Custom4Name)
                                                                                    {
                                                                                        custom4 = custom4 + BundleItem.DataExtRetList.GetAt(extInd).DataExtValue.GetValue() + Environment.NewLine;
                                                                                        isCustom4Exists = true;
                                                                                    }
                                                                                }
                                                                                catch { custom4 = custom4 + "" + Environment.NewLine; }

                                                                                try
                                                                                {
                                                                                    if (BundleItem.DataExtRetList.GetAt(extInd).DataExtName.GetValue() == Custom5Name)
                                                                                    {
                                                                                        custom5 = custom5 + BundleItem.DataExtRetList.GetAt(extInd).DataExtValue.GetValue() + Environment.NewLine;
                                                                                        isCustom5Exists = true;
                                                                                    }
                                                                                }
                                                                                catch { custom5 = custom5 + "" + Environment.NewLine; }

                                                                            }
                                                                            catch { continue; }
                                                                        }
                                                                    }
                                                                    catch { }

                                                                    // When no entry matched a name, one empty row keeps
                                                                    // that column in step with the item columns. This
                                                                    // includes a line with no data-extension list, where
                                                                    // the loop threw at once. Two entries with the same
                                                                    // name add two rows.
                                                                    if (!isCustom1Exists)
                                                                        custom1 = custom1 + "" + Environment.NewLine;
                                                                    if (!isCustom2Exists)
                                                                        custom2 = custom2 + "" + Environment.NewLine;
                                                                    if (!isCustom3Exists)
                                                                        custom3 = custom3 + "" + Environment.NewLine;
                                                                    if (!isCustom4Exists)
                                                                        custom4 = custom4 + "" + Environment.NewLine;
                                                                    if (!isCustom5Exists)
                                                                        custom5 = custom5 + "" + Environment.NewLine;
                                                                }
                                                                catch { }

                                                                // Description, item full name, quantity, amount,
                                                                // rate and unit of measure each append either the
                                                                // value or an empty row, so a missing value never
                                                                // shifts the rows that follow it.
                                                                try
                                                                {
                                                                    iDescription = BundleItem.Desc.GetValue();
                                                                    ItemDescription = ItemDescription + iDescription + Environment.NewLine;

                                                                }
                                                                catch { ItemDescription = ItemDescription + Environment.NewLine; }
                                                                try
                                                                {
                                                                    iISale = BundleItem.ItemRef.FullName.GetValue();
                                                                    ItemNumber = ItemNumber + iISale + Environment.NewLine;
                                                                }
                                                                catch { ItemNumber = ItemNumber + Environment.NewLine; }
                                                                try
                                                                {
                                                                    // Quantity, amount and rate are doubles formatted by
                                                                    // ToString under the current culture, so 2.5 may
                                                                    // appear as "2.5" or "2,5" depending on the machine.
                                                                    iQuantity = BundleItem.Quantity.GetValue();
                                                                    ItemQty = ItemQty + iQuantity.ToString() + Environment.NewLine;
                                                                }
                                                                catch { ItemQty = ItemQty + Environment.NewLine; }
                                                                try
                                                                {
                                                                    amount = BundleItem.Amount.GetValue();
                                                                    ItemNetAmt = ItemNetAmt + amount.ToString() + Environment.NewLine;
                                                                }
                                                                catch { ItemNetAmt = ItemNetAmt + Environment.NewLine; }
                                                                try
                                                                {
                                                                    // When ORRate carries no Rate, this read fails and
                                                                    // the rate column gets an empty row for the line.
                                                                    orRate = BundleItem.ORRate.Rate.GetValue();
                                                                    ItemRate = ItemRate + orRate.ToString() + Environment.NewLine;
                                                                }
                                                                catch { ItemRate = ItemRate + Environment.NewLine; }
                                                                try
                                                                {
                                                                    iUnitOfMeasure = BundleItem.UnitOfMeasure.GetValue();
                                                                    ItemUnitOfMeasure = ItemUnitOfMeasure + iUnitOfMeasure + Environment.NewLine;
                                                                }
                                                                catch { ItemUnitOfMeasure = ItemUnitOfMeasure + Environment.NewLine; }
                                                            }
                                                        }
                                                        catch { }

                                                        // The entry's own line goes through the same
                                                        // custom-field steps as a group child. When the
                                                        // entry has no readable plain line these reads fail,
                                                        // and each custom column gets one empty row.
                                                        try
                                                        {
                                                            bool isCustom1Exists = false;
                                                            bool isCustom2Exists = false;
                                                            bool isCustom3Exists = false;
                                                            bool isCustom4Exists = false;
                                                            bool isCustom5Exists = false;
                                                            try
                                                            {
                                                                for (int extInd = 0; extInd < RetLineItem.DataExtRetList.Count; extInd++)
                                                                {
                                                                    try
                                                                    {
                                                                        try
                                                                        {
                                                                            if (RetLineItem.DataExtRetList.GetAt(extInd).DataExtName.GetValue() == Custom1Name)
                                                                            {
                                                                                custom1 = custom1 + RetLineItem.DataExtRetList.GetAt(extInd).DataExtValue.GetValue() + Environment.NewLine;
                                                                                isCustom1Exists = true;
                                                                            }
                                                                        }
                                                                        catch { custom1 = custom1 + "" + Environment.NewLine; }

                                                                        try
                                                                        {
                                                                            if (RetLineItem.DataExtRetList.GetAt(extInd).DataExtName.GetValue() == Custom2Name)
                                                                            {
                                                                                custom2 = custom2 + RetLineItem.DataExtRetList.GetAt(extInd).DataExtValue.GetValue() + Environment.NewLine;
                                                                                isCustom2Exists = true;
                                                                            }
                                                                        }
                                                                        catch { custom2 = custom2 + "" + Environment.NewLine; }

                                                                        try
                                                                        {
                                                                            if (RetLineItem.DataExtRetList.GetAt(extInd).DataExtName.GetValue() == Custom3Name)
                                                                            {
                                                                                custom3 = custom3 + RetLineItem.DataExtRetList.GetAt(extInd).DataExtValue.GetValue() + Environment.NewLine;
                                                                                isCustom3Exists = true;
                                                                            }
                                                                        }
                                                                        catch { custom3 = custom3 + "" + Environment.NewLine; }

                                                                        try
                                                                        {
                                                                            if (RetLineItem.DataExtRetList.GetAt(extInd).DataExtName.GetValue() == Custom4Name)
                                                                            {
                                                                                custom4 = custom4 + RetLineItem.DataExtRetList.GetAt(extInd).DataExtValue.GetValue() + Environment.NewLine;
                                                                                isCustom4Exists = true;
                                                                            }
                                                                        }
                                                                        catch { custom4 = custom4 + "" + Environment.NewLine; }

                                                                        try
                                                                        {
                                                                            if (RetLineItem.DataExtRetList.GetAt(extInd).DataExtName.GetValue() == Custom5Name)
                                                                            {
                                                                                custom5 = custom5 + RetLineItem.DataExtRetList.GetAt(extInd).DataExtValue.GetValue() + Environment.NewLine;
                                                                                isCustom5Exists = true;
                                                                            }
                                                                        }
                                                                        catch { custom5 = custom5 + "" + Environment.NewLine; }

                                                                    }
                                                                    catch { continue; }
                                                                }
                                                            }
                                                            catch { }

                                                            // As for group children, a name with no match adds
                                                            // one empty row for this line.
                                                            if (!isCustom1Exists)
                                                                custom1 = custom1 + "" + Environment.NewLine;
                                                            if (!isCustom2Exists)
                                                                custom2 = custom2 + "" + Environment.NewLine;
                                                            if (!isCustom3Exists)
                                                                custom3 = custom3 + "" + Environment.NewLine;
                                                            if (!isCustom4Exists)
                                                                custom4 = custom4 + "" + Environment.NewLine;
                                                            if (!isCustom5Exists)
                                                                custom5 = custom5 + "" + Environment.NewLine;
                                                        }
                                                        catch { }

                                                        // The six item columns gain one row each for this
                                                        // entry, value or empty, matching the rows just
                                                        // added to the custom columns.
                                                        try
                                                        {
                                                            iDescription = RetLineItem.Desc.GetValue();
                                                            ItemDescription = ItemDescription + iDescription + Environment.NewLine;

                                                        }
                                                        catch { ItemDescription = ItemDescription + Environment.NewLine; }
                                                        try
                                                        {
                                                            iISale = RetLineItem.ItemRef.FullName.GetValue();
                                                            ItemNumber = ItemNumber + iISale + Environment.NewLine;
                                                        }
                                                        catch { ItemNumber = ItemNumber + Environment.NewLine; }
                                                        try
                                                        {
                                                            iQuantity = RetLineItem.Quantity.GetValue();
                                                            ItemQty = ItemQty + iQuantity.ToString() + Environment.NewLine;
                                                        }
                                                        catch { ItemQty = ItemQty + Environment.NewLine; }
                                                        try
                                                        {
                                                            amount = RetLineItem.Amount.GetValue();
                                                            ItemNetAmt = ItemNetAmt + amount.ToString() + Environment.NewLine;
                                                        }
                                                        catch { ItemNetAmt = ItemNetAmt + Environment.NewLine; }
                                                        try
                                                        {
                                                            orRate = RetLineItem.ORRate.Rate.GetValue();
                                                            ItemRate = ItemRate + orRate.ToString() + Environment.NewLine;
                                                        }
                                                        catch { ItemRate = ItemRate + Environment.NewLine; }
                                                        try
                                                        {
                                                            iUnitOfMeasure = RetLineItem.UnitOfMeasure.GetValue();
                                                            ItemUnitOfMeasure = ItemUnitOfMeasure + iUnitOfMeasure + Environment.NewLine;
                                                        }
                                                        catch { ItemUnitOfMeasure = ItemUnitOfMeasure + Environment.NewLine; }

                                                    }
                                                }
                                                // FindChangedInvoice reports its decision through
                                                // the shared SaveMode field rather than a return
                                                // value. Resetting it to -1 first means that no
                                                // branch below runs if the call sets nothing. If the
                                                // call throws, the catch skips the estimate.
                                                SaveMode = -1;
                                                try
                                                {
                                                    // The match uses the estimate's TxnID together with
                                                    // the balance string, TimeModified and the resolved
                                                    // contacts; ent is treated as the existing entity in
                                                    // modes 2 and 3.
                                                    CustomSubEntity ent = FindChangedInvoice(Convert.ToString(INVAmtBalRem), TimeModified, inv.TxnID.GetValue(), cl, cseMan);

                                                    // Mode 3 leaves the fields alone and only relinks
                                                    // contacts. When the number of contacts linked to
                                                    // the entity differs from the count in cl, the links
                                                    // are replaced and saved. Since only counts are
                                                    // compared, a different set of the same size is left
                                                    // unchanged.
                                                    if (SaveMode == 3)
                                                    {
                                                        try
                                                        {
                                                            // GetContacts(null) lists the contacts currently
                                                            // linked to ent.
                                                            ContactList cl1 = ent.GetContacts(null);
                                                            if (!(cl.Count == cl1.Count))
                                                            {
                                                                ent.SetContacts(cl);
                                                                ent.Update();
                                                            }
                                                        }
                                                        catch { }
                                                    }
                                                    // Modes 1 and 2 write the full record: mode 1
                                                    // creates a new entity from cseMan, and mode 2
                                                    // rewrites ent in place.
                                                    if (SaveMode == 1 || SaveMode == 2)
                                                    {

                                                        CustomSubEntity cse;
                                                        if (SaveMode == 1)
                                                            cse = cseMan.CreateCustomEntity();
                                                        else
                                                            cse = ent;


                                                        // Contacts are attached before any field is written.
                                                        cse.SetContacts(cl);

                                                        // Every required field write and the Update call
                                                        // share this try, so one failed write abandons the
                                                        // save of this estimate. Only the tax, custom,
                                                        // active, memo and address writes have catches of
                                                        // their own.
                                                        try
                                                        {
                                                            // The sales tax is read again here. If it is
                                                            // missing, the field is not written and the save
                                                            // goes on.
                                                            try
                                                            {
                                                                cse.Fields[qb_s_SalesTax, true] = Convert.ToDecimal(inv.SalesTaxTotal.GetValue());
                                                            }
                                                            catch { }
                                                            // The balance is stored as the decimal zero computed
                                                            // above.
                                                            cse.Fields[qb_s_BalanceRemaining, true] = Convert.ToDecimal(INVAmtBalRem);
                                                            // A date still equal to the 1/1/1900 marker is not
                                                            // written, so in mode 2 the entity keeps its earlier
                                                            // value for that field.
                                                            if (dueDate != Convert.ToDateTime(@"1/1/1900"))
                                                                cse.Fields[qb_s_DueDate, true] = dueDate;
                                                            if (TimeModified != Convert.ToDateTime(@"1/1/1900"))
                                                                cse.Fields[qb_s_DateModified, true] = TimeModified;
                                                            if (Date != Convert.ToDateTime(@"1/1/1900"))
                                                                cse.Fields[qb_s_Date, true] = Date;
                                                            cse.Fields[qb_s_Type, true] = INVType;
                                                            cse.Fields[qb_s_Number, true] = INVNumber;
                                                            // Convert.ToDecimal on a double keeps at most 15
                                                            // significant digits, so 108.25 is stored as 108.25.
                                                            cse.Fields[qb_s_Amount, true] = Convert.ToDecimal(INVAmount);
                                                            cse.Fields[qb_s_Terms, true] = INVTerms;
                                                            cse.Fields[qb_s_ShipVia, true] = INVShippingMethod;
                                                            cse.Fields[qb_s_Rep, true] = INVRepName;
                                                            cse.Fields[qb_s_PO, true] = INVPO;
                                                            cse.Fields[qb_s_Class, true] = Classname;
                                                            cse.Fields[qb_s_InvoiceID, true] = inv.TxnID.GetValue();
                                                            // The line columns go in as multi-line text, one row
                                                            // per line item, in the order the lines came back
                                                            // from QuickBooks.
                                                            cse.Fields[qb_d_ItemDesc, true] = ItemDescription;
                                                            cse.Fields[qb_d_ItemNum, true] = ItemNumber;
                                                            cse.Fields[qb_d_Qty, true] = ItemQty;
                                                            cse.Fields[qb_d_Price, true] = ItemRate;
                                                            cse.Fields[qb_d_Amount, true] = ItemNetAmt;
                                                            cse.Fields[qb_d_UM, true] = ItemUnitOfMeasure;
                                                            cse.Fields[qb_s_CustomerName, true] = CompanyName;

                                                            // The custom columns share one try. If one write
                                                            // throws, the writes after it are skipped, but the
                                                            // save goes on.
                                                            try
                                                            {
                                                                cse.Fields[qb_d_Custom1, true] = custom1;
                                                                cse.Fields[qb_d_Custom2, true] = custom2;
                                                                cse.Fields[qb_d_Custom3, true] = custom3;
                                                                cse.Fields[qb_d_Custom4, true] = custom4;
                                                                cse.Fields[qb_d_Custom5, true] = custom5;
                                                            }
                                                            catch { }

                                                            try
                                                            {
                                                                // The active flag is stored as the text "Yes" or
                                                                // "No".
                                                                if (isActive)
                                                                    cse.Fields[qb_d_isActive, true] = "Yes";
                                                                else
                                                                    cse.Fields[qb_d_isActive, true] = "No";
                                                            }
                                                            catch { }

                                                            try
                                                            {
                                                                // The memo is read again here; when it is absent the
                                                                // memo field is left unwritten rather than set to
                                                                // DefaultString.
                                                                cse.Fields[qb_Memo, true] = inv.Memo.GetValue();
                                                            }
                                                            catch { }
                                                            // Each bill address part defaults to empty. The
                                                            // format puts Addr1 on its own line, then runs
                                                            // Addr2, Addr3, city, state, postal code and country
                                                            // together with no separator. The field is written
                                                            // only when a city is present, so an address without
                                                            // a city leaves the field as it was.
                                                            try
                                                            {
                                                                string baddr1 = "";
                                                                try
                                                                {
                                                                    baddr1 = inv.BillAddress.Addr1.GetValue();
                                                                }
                                                                catch { }
                                                                string baddr2 = "";
                                                                try
                                                                {
                                                                    baddr2 = inv.BillAddress.Addr2.GetValue();
                                                                }
                                                                catch { }
                                                                string baddr3 = "";
                                                                try
                                                                {
                                                                    baddr3 = inv.BillAddress.Addr3.GetValue();
                                                                }
                                                                catch { }
                                                                string baddr4 = "";
                                                                try
                                                                {
                                                                    baddr4 = inv.BillAddress.Addr4.GetValue();
                                                                }
                                                                catch { }
                                                                string bcity = "";
                                                                try
                                                                {
                                                                    bcity = inv.BillAddress.City.GetValue();
                                                                }
                                                                catch { }
                                                                string bstate = "";
                                                                try
                                                                {
                                                                    bstate = inv.BillAddress.State.GetValue();
                                                                }
                                                                catch { }
                                                                string bpostalCode = "";
                                                                try
                                                                {
                                                                    bpostalCode = inv.BillAddress.PostalCode.GetValue();
                                                                }
                                                                catch { }
                                                                string bcountry = "";
                                                                try
                                                                {
                                                                    bcountry = inv.BillAddress.Country.GetValue();
                                                                }
                                                                catch { }
                                                                if (bcity != "")
                                                                    cse.Fields[qb_d_Bill, true] = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", baddr1, Environment.NewLine, baddr2, baddr3, bcity, bstate, bpostalCode, bcountry);
                                                            }
                                                            catch { }
                                                            // The ship address is built the same way as the bill
                                                            // address and, like it, is written only when its
                                                            // city is non-empty.
                                                            try
                                                            {
                                                                string saddr1 = "";
                                                                try
                                                                {
                                                                    saddr1 = inv.ShipAddress.Addr1.GetValue();
                                                                }
                                                                catch { }
                                                                string saddr2 = "";
                                                                try
                                                                {
                                                                    saddr2 = inv.ShipAddress.Addr2.GetValue();
                                                                }
                                                                catch { }
                                                                string saddr3 = "";
                                                                try
                                                                {
                                                                    saddr3 = inv.ShipAddress.Addr3.GetValue();
                                                                }
                                                                catch { }
                                                                string saddr4 = "";
                                                                try
                                                                {
                                                                    saddr4 = inv.ShipAddress.Addr4.GetValue();
                                                                }
                                                                catch { }
                                                                string scity = "";
                                                                try
                                                                {
                                                                    scity = inv.ShipAddress.City.GetValue();
                                                                }
                                                                catch { }
                                                                string sstate = "";
                                                                try
                                                                {
                                                                    sstate = inv.ShipAddress.State.GetValue();
                                                                }
                                                                catch { }
                                                                string spostalCode = "";
                                                                try
                                                                {
                                                                    spostalCode = inv.ShipAddress.PostalCode.GetValue();
                                                                }
                                                                catch { }
                                                                string scountry = "";
                                                                try
                                                                {
                                                                    scountry = inv.ShipAddress.Country.GetValue();
                                                                }
                                                                catch { }
                                                                if (scity != "")
                                                                    cse.Fields[qb_d_Ship, true] = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", saddr1, Environment.NewLine, saddr2, saddr3, scity, sstate, spostalCode, scountry);
                                                            }
                                                            catch { }
                                                            // cnt rises before Update, so it counts save
                                                            // attempts, including one whose Update then throws.
                                                            cnt = cnt + 1;
                                                            // Update saves the new or rewritten entity; if it
                                                            // throws, the empty catch drops only this estimate
                                                            // and the loop moves to the next one.
                                                            cse.Update();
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
            catch
            {
            }
        }
    }
}
