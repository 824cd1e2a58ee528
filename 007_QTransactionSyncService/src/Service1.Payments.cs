/*
 * Imports received payments from QuickBooks into Act transaction records. It sends a qbXML
 * ReceivePaymentQuery built from fragments supplied by the caller, then pages through the results
 * using the iterator ID from the first response. For each payment it matches the QuickBooks
 * customer to Act contacts, derives the field values, and calls FindChangedInvoice, which reports
 * through the shared SaveMode field whether to create a record, overwrite one, or only relink
 * contacts. Errors are mostly swallowed at the page, payment or step level, so one bad record is
 * skipped without stopping the run. The session manager must already be able to carry requests.
 */
using System;
using System.ServiceProcess;
using Act.Framework;
using System.Windows.Forms;
using Keystroke.InteropQBFC8;
using System.Net.NetworkInformation;
using System.Data;
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using Act.Framework.CustomEntities;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// Reads the received payments from QuickBooks and stores them as transactions
        /// </summary>
        private void ImportReceivePayments(CustomSubEntityManager<CustomSubEntity> entityManager, string fromDate, string toDate, QBSessionManager sessionManager)
        {
            try
            {
                logger.Log("Starting ProcessResults");
                IMsgSetRequest requestMsgSet = NewQBMsgSetRequest(sessionManager, 6);
                requestMsgSet.Attributes.OnError = ENRqOnError.roeStop;

                IMsgSetResponse responseMsgSet;
                // The query is sent as raw qbXML. The caller supplies the query body through fromDate
                // and toDate, and that body sits between these opening and closing envelope tags.
                string request1 = string.Format(@"<?xml version=""1.0"" encoding=""utf-8""?><?qbxml version=""{0}""?><QBXML><QBXMLMsgsRq onError=""stopOnError""><ReceivePaymentQueryRq>", QBXMLVersion);
                string request2 = @"</ReceivePaymentQueryRq></QBXMLMsgsRq></QBXML>";
                // The fragments are joined exactly as given, with no escaping or checks. The
                // finished document is the opening envelope, then fromDate, then toDate, then the
                // closing tags.
                string requestbody = request1 + fromDate + toDate + request2;
                // DoRequestsFromXMLString sends the whole document over the session and returns
                // the parsed response set. A failure here skips every inner handler and goes to
                // the outermost one, which ends the import.
                responseMsgSet = sessionManager.DoRequestsFromXMLString(requestbody);

                IResponseList responseList = responseMsgSet.ResponseList;
                // While loop is true the paging loop is on its first pass. On that pass the
                // response already in hand is processed and no continuation request is sent.
                bool loop = true;
                // processed counts payments that reach the field-writing step.
                int processed = 0;
                try
                {
                    // This block is only a diagnostic and writes the first response's status into
                    // statusLog and the log. The empty handler ignores an empty list or an
                    // unreadable message, so this check never stops the import.
                    IResponse oRsponse = responseList.GetAt(0);
                    statusLog += string.Format("Initial itterator processed {0} records. \n", oRsponse.StatusMessage);
                    // A status text containing "iterator" is logged as the end of records, and any
                    // other text is logged as unexpected. Processing continues in both cases.
                    if (oRsponse.StatusMessage.Contains("iterator")) logger.Log("No more records");
                    else logger.Log("Unexpected message received from QuickBooks" + oRsponse.StatusMessage);
                }
                catch
                {
                }

                try
                {
                    // Count is read again on every pass. responseList is replaced by each
                    // continuation response below, so the bound follows the most recently received
                    // list.
                    for (int i = 0; i <= responseList.Count - 1; i++)
                    {
                        try
                        {
                            IResponse response = responseList.GetAt(i);
                            // The iterator ID of this response is kept and sent with every
                            // continuation request, which ties all later pages to this one query.
                            string gut = response.iteratorID;
                            // The first pass always runs because loop is true. After that, a new
                            // page is fetched only while the last response reports remaining
                            // records. For example, if the reported counts are 120, then 20, then
                            // 0, two continuations are sent and the loop stops. loop is declared
                            // outside the for loop and stays false, so a later response in the
                            // list runs only while its own remaining count is above zero.
                            while (loop || response.iteratorRemainingCount > 0)
                            {
                                if (!loop)
                                {
                                    // Continuation request: it uses the same iterator ID and
                                    // appends the same fromDate and toDate. Those two must therefore also
                                    // be valid after an opening tag that already carries the
                                    // iterator attributes.
                                    request1 = string.Format(@"<?xml version=""1.0"" encoding=""utf-8""?><?qbxml version=""{0}""?><QBXML><QBXMLMsgsRq onError=""stopOnError""><ReceivePaymentQueryRq iterator=""Continue"" iteratorID=""{1}"">", QBXMLVersion, gut);
                                    request2 = @"</ReceivePaymentQueryRq></QBXMLMsgsRq></QBXML>";
                                    requestbody = request1 + fromDate + toDate + request2;
                                    // Each continuation replaces both responseList and response.
                                    // Only the first entry of the new list is read.
                                    responseMsgSet = sessionManager.DoRequestsFromXMLString(requestbody);

                                    responseList = responseMsgSet.ResponseList;
                                    response = responseList.GetAt(0);
                                }
                                // Clearing loop after the first pass makes every later pass send a
                                // continuation request before it processes anything.
                                if (loop == true) loop = false;
                                logger.Log("QuickBooks reports that we'll be processing (after this message) " + response.iteratorRemainingCount);
                                // A response without Detail is not processed, but the while
                                // condition still checks its remaining count.
                                if (response.Detail != null)
                                {
                                    ENResponseType responseType = (ENResponseType)response.Type.GetValue();

                                    // The cast of Detail to the payment list is made only after
                                    // this type check. Responses of any other type are passed
                                    // over.
                                    if (responseType == ENResponseType.rtReceivePaymentQueryRs)
                                    {
                                        IReceivePaymentRetList paymentList = (IReceivePaymentRetList)response.Detail;
                                        for (int j = 0; j <= paymentList.Count - 1; j++)
                                        {
                                            // Each payment has its own handler, so a failure on
                                            // one record skips only that record and the loop goes
                                            // on to the next index.
                                            try
                                            {
                                                IReceivePaymentRet payment = paymentList.GetAt(j);
                                                // 1/1/1900 marks a date that could not be read. If
                                                // reading TimeModified or TxnDate fails, the empty
                                                // handler keeps this value, and the matching date
                                                // field is then not written.
                                                DateTime TimeModified = Convert.ToDateTime("1/1/1900");
                                                DateTime txnDate = Convert.ToDateTime("1/1/1900");
                                                try
                                                {
                                                    TimeModified = payment.TimeModified.GetValue();
                                                }
                                                catch { }
                                                try
                                                {
                                                    txnDate = payment.TxnDate.GetValue();
                                                }
                                                catch { }
                                                string gutID = "";
                                                ContactList conls = null;
                                                // The alternate lookup first looks for an exact
                                                // match, then widens the search by company name,
                                                // then falls back to name-based matching. The
                                                // default lookup below uses Contains and has no
                                                // fallback.
                                                if (useAlternateLookup)
                                                {
                                                    string companyName = "";
                                                    try
                                                    {
                                                        try
                                                        {
                                                            // If CustomerRef or ListID can't be read, control
                                                            // goes to the catch. Its continue moves straight to
                                                            // the next payment in paymentList, with an optional
                                                            // dialog shown first.
                                                            gutID = payment.CustomerRef.ListID.GetValue();
                                                        }
                                                        catch
                                                        {
                                                            if (ShowErrorDialogs)
                                                            {
                                                                MessageBox.Show(string.Format("Invoice: {0} could not lookup contact, cannot import invoice, since data not avaialble.", payment.RefNumber.GetValue()));
                                                            }
                                                            continue;
                                                        }
                                                        CriteriaColumn col = actFramework.Lookups.GetCriteriaColumn(MatchNameField);

                                                        ContactLookup look;
                                                        // This is a single criterion ended by
                                                        // LogicalOperator.End. It selects contacts whose
                                                        // MatchNameField value equals the ListID.
                                                        Criteria[] criteria = new Criteria[1] { new Criteria(LogicalOperator.End, 0, 0, col, OperatorEnum.EqualTo, gutID) };
                                                        look = actFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                        conls = look.GetContacts(null);
                                                        if (conls.Count != 0)
                                                        {
                                                            try
                                                            {
                                                                // The value read here is discarded, so the line
                                                                // works only as a test. If reading the contact-ID
                                                                // field or calling ToString throws,
                                                                // SyncQuickBooksContacts runs for this ListID and
                                                                // these contacts, and any failure of that sync is
                                                                // ignored.
                                                                ContactIdField.GetValue(conls[0]).ToString();
                                                            }
                                                            catch
                                                            {
                                                                try
                                                                {
                                                                    SyncQuickBooksContacts(gutID, conls, sessionManager);
                                                                }
                                                                catch { }
                                                            }
                                                            try
                                                            {
                                                                // The company name of the first matched contact
                                                                // feeds the wider lookup. If reading it fails, the
                                                                // name stays empty and the wider lookup is skipped.
                                                                companyName = CompanyField.GetValue(conls[0]).ToString();
                                                            }
                                                            catch { }
                                                        }
                                                        if (companyName != "")
                                                        {
                                                            // The wider lookup joins two criteria with Or and
                                                            // replaces the earlier result. With ListID L and
                                                            // company name C, it returns every contact whose
                                                            // MatchNameField holds either L or C.
                                                            criteria = new Criteria[2] { new Criteria(LogicalOperator.Or, 0, 0, col, OperatorEnum.EqualTo, gutID), new Criteria(LogicalOperator.End, 0, 0, col, OperatorEnum.EqualTo, companyName) };
                                                            look = actFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                            conls = look.GetContacts(null);
                                                        }
                                                        // When no contact matches yet, a fallback runs. If
                                                        // it still finds nothing, or throws, the payment is
                                                        // skipped through continue.
                                                        if (conls.Count == 0)
                                                        {
                                                            try
                                                            {
                                                                // With MultiLevel set, matching goes through
                                                                // QBListBrokenChild using the ListID. Otherwise the
                                                                // customer's name is first fetched from QuickBooks
                                                                // by ListID, and contacts are then looked up by that
                                                                // name.
                                                                if (MultiLevel)
                                                                {
                                                                    conls = QBListBrokenChild(gutID);
                                                                }
                                                                else
                                                                {
                                                                    string customerName = "";
                                                                    customerName = QueryFirstCustomerName(gutID, sessionManager);
                                                                    conls = LookupContacts(customerName);
                                                                }
                                                                if (conls.Count == 0) continue;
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
                                                    try
                                                    {
                                                        gutID = payment.CustomerRef.ListID.GetValue();
                                                    }
                                                    catch
                                                    {
                                                        if (ShowErrorDialogs)
                                                        {
                                                            MessageBox.Show(string.Format("Invoice: {0} could not lookup contact, cannot import invoice, since data not avaialble.", payment.RefNumber.GetValue()));
                                                        }
                                                        continue;
                                                    }
                                                    CriteriaColumn col = actFramework.Lookups.GetCriteriaColumn(MatchNameField);

                                                    ContactLookup look;
                                                    // This lookup uses Contains instead of EqualTo, so a
                                                    // contact whose MatchNameField holds the ListID
                                                    // inside a longer value also matches. GetContacts is
                                                    // called here without an argument.
                                                    Criteria[] criteria = new Criteria[1] { new Criteria(LogicalOperator.End, 0, 0, col, OperatorEnum.Contains, gutID) };
                                                    look = actFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                    conls = look.GetContacts();
                                                    // When nothing matches, a warning is logged through
                                                    // the separate QBImportTable logger and the payment
                                                    // is skipped.
                                                    if (conls.Count == 0)
                                                    {
                                                        QBImportTable.Classes.Logger.GetInstance.Log("Cannot localize a contact in Dratavio with ListID = " + gutID, QBImportTable.Classes.LogLevel.WARNING);
                                                        continue;
                                                    }
                                                }
                                                string Type = payment.Type.GetValue().ToString();
                                                // QuickBooks type names are mapped to short codes;
                                                // for example, "CreditMemo" becomes "CM" and
                                                // "ReceivePayment" becomes "RCP". A name not in this
                                                // list is stored unchanged.
                                                if (Type == "Invoice") Type = "INV";
                                                else if (Type == "CashSale") Type = "CA";
                                                else if (Type == "ReceivePayment") Type = "RCP";
                                                else if (Type == "Credit") Type = "CRD";
                                                else if (Type == "CreditMemo") Type = "CM";
                                                string Number = "";
                                                try
                                                {
                                                    Number = payment.RefNumber.GetValue();
                                                }
                                                catch { }
                                                // Amount stays 0 when TotalAmount can't be read, so
                                                // the record is still written with a zero amount.
                                                double Amount = 0;
                                                try
                                                {
                                                    Amount = payment.TotalAmount.GetValue();
                                                }
                                                catch { Amount = 0; }
                                                string CustomerName = "";
                                                try
                                                {
                                                    CustomerName = payment.CustomerRef.FullName.GetValue();
                                                }
                                                catch { }
                                                double ss_BalanceRemaining = 0;
                                                try
                                                {
                                                    // The unused part of the payment is stored negated
                                                    // as the remaining balance, so an unused amount of
                                                    // 40.00 becomes -40.00. If UnusedPayment can't be
                                                    // read, the balance stays 0.
                                                    ss_BalanceRemaining =-payment.UnusedPayment.GetValue();
                                                }
                                                catch { }
                                                // Terms, ship-via, rep, PO and class end up as "Not
                                                // set" on every path, so records written from
                                                // payments always carry that text in these columns.
                                                string term = "Not set";
                                                try
                                                {
                                                    term = "Not set";
                                                }
                                                catch { term = "Not set"; }
                                                string s_ShipVia = "Not set";
                                                string s_Rep = "Not set";
                                                try
                                                {
                                                    s_Rep = "Not set";
                                                }
                                                catch { s_Rep = "Not set"; }
                                                string s_PO = "Not set";
                                                try
                                                {
                                                    s_PO = "Not set";
                                                }
                                                catch { s_PO = "Not set"; }

                                                string s_Class = "Not set";
                                                try
                                                {
                                                    s_Class = "Not set";
                                                }
                                                catch { s_Class = "Not set"; }
                                                // The memo falls back to "Not set" when it can't be
                                                // read.
                                                string s_Memo = "Not set";
                                                try
                                                {
                                                    s_Memo = payment.Memo.GetValue();
                                                }
                                                catch
                                                {
                                                    s_Memo = "Not set";
                                                }

                                                // The item-detail fields are written as empty
                                                // strings, except d_Amount, which gets "Not set".
                                                // Records created from payments therefore hold no
                                                // line-item data.
                                                string d_ItemDesc = "";
                                                string d_ItemNum = "";
                                                string d_Qty = "";
                                                string d_Amount = "Not set";
                                                string d_Price = "";
                                                string d_UM = "";

                                                // SaveMode is a shared field reset to -1 before the
                                                // lookup, and the branches below read it after
                                                // FindChangedInvoice returns. -1 matches none of
                                                // them, so the payment is written only if that call
                                                // sets a mode.
                                                SaveMode = -1;
                                                {
                                                    try
                                                    {
                                                        // FindChangedInvoice gets the balance as text, the
                                                        // modification time, the TxnID and the matched
                                                        // contacts, and modes 3 and 2 use the entity it
                                                        // returns. Convert.ToString follows the current
                                                        // culture, so -40.5 can become "-40,5".
                                                        CustomSubEntity search = FindChangedInvoice(System.Convert.ToString(ss_BalanceRemaining), TimeModified, payment.TxnID.GetValue(), conls, entityManager);
                                                        // Mode 3 changes only the contact links, and only
                                                        // when the number of linked contacts differs from
                                                        // the current match.
                                                        if (SaveMode == 3)
                                                        {
                                                            try
                                                            {
                                                                ContactList exists = search.GetContacts(null);
                                                                if (conls.Count != exists.Count)
                                                                {
                                                                    search.SetContacts(conls);
                                                                    search.Update();
                                                                }
                                                            }
                                                            catch { }
                                                        }
                                                        else if (SaveMode == 1 || SaveMode == 2)
                                                        {
                                                            CustomSubEntity transaction;
                                                            // Mode 1 creates a new record and mode 2 reuses the
                                                            // found one. In both cases every field below is
                                                            // written and the contact links are replaced.
                                                            if (SaveMode == 1) transaction = entityManager.CreateCustomEntity();
                                                            else transaction = search;
                                                            transaction.SetContacts(conls);
                                                            try
                                                            {
                                                                // Sales tax is always stored as zero for payments.
                                                                transaction.Fields[qb_s_SalesTax, true] = Convert.ToDecimal(0);
                                                                transaction.Fields[qb_s_BalanceRemaining, true] = Convert.ToDecimal( ss_BalanceRemaining);
                                                                // Dates still holding the 1/1/1900 marker are
                                                                // skipped, so an existing date value is not
                                                                // overwritten with it.
                                                                if (TimeModified != Convert.ToDateTime("1/1/1900")) transaction.Fields[qb_s_DateModified, true] = TimeModified;
                                                                if (txnDate != Convert.ToDateTime("1/1/1900")) transaction.Fields[qb_s_Date, true] = txnDate;
                                                                transaction.Fields[qb_s_Type, true] = Type;
                                                                transaction.Fields[qb_s_Number, true] = Number;
                                                                transaction.Fields[qb_s_Amount, true] = Convert.ToDecimal(Amount);
                                                                transaction.Fields[qb_s_Terms, true] = term;
                                                                transaction.Fields[qb_s_ShipVia, true] = s_ShipVia;
                                                                transaction.Fields[qb_s_Rep, true] = s_Rep;
                                                                transaction.Fields[qb_s_PO, true] = s_PO;
                                                                transaction.Fields[qb_s_Class, true] = s_Class;
                                                                // The QuickBooks TxnID goes into the invoice-ID
                                                                // field. It is the same TxnID that was passed to
                                                                // FindChangedInvoice above.
                                                                transaction.Fields[qb_s_InvoiceID, true] = payment.TxnID.GetValue();
                                                                transaction.Fields[qb_d_ItemDesc, true] = d_ItemDesc;
                                                                transaction.Fields[qb_d_ItemNum, true] = d_ItemNum;
                                                                transaction.Fields[qb_d_Qty, true] = d_Qty;
                                                                transaction.Fields[qb_d_Price, true] = d_Price;
                                                                transaction.Fields[qb_d_Amount, true] = d_Amount;
                                                                transaction.Fields[qb_d_UM, true] = d_UM;
                                                                transaction.Fields[qb_s_CustomerName, true] = CustomerName;
                                                                // The memo is written in its own handler, so a
                                                                // payment without a memo leaves this field untouched
                                                                // and doesn't block the update.
                                                                try
                                                                {
                                                                    transaction.Fields[qb_Memo, true] = payment.Memo.GetValue();
                                                                }
                                                                catch { }
                                                                // The counter includes records whose Update below
                                                                // then throws.
                                                                processed++;
                                                                // Update saves the field values and contact links. A
                                                                // failure here is caught by the surrounding empty
                                                                // handler, and the loop moves on to the next
                                                                // payment.
                                                                transaction.Update();
                                                            }
                                                            catch { }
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
            catch (Exception ex)
            {
                // Only failures outside the inner handlers reach here, for example a failure of
                // the first request. These are logged.
                logger.Log("SalesReceipts_ proc results " + ex);
            }
        }
    }
}
