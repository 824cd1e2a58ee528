/*
 * Pulls invoices from QuickBooks with a qbXML InvoiceQueryRq sent on the caller's session and
 * pages through the results with iterator continuations. For each invoice it finds the matching
 * contacts in the Act framework, flattens header values and line items into text and number
 * values, and inserts or updates a custom sub-entity record through cxmEM. Contact matching is
 * either one exact lookup on MatchNameField or, when useAlternateLookup is set, a widened lookup
 * with parent or child fallbacks. FindChangedInvoice decides for each invoice, through the shared
 * SaveMode field, whether to create, update, relink or skip. Most reads are wrapped so that a
 * missing value becomes a default instead of ending the run.
 */
using Act.Framework;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using Act.Framework.Contacts;
using System;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.ServiceProcess;
using Act.Framework.CustomEntities;
using Keystroke.InteropQBFC8;

//References:
//Keystroke.InteropQBFC8.dll

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
          /// <summary>
          /// Reads the invoices selected by the caller's date fragments and writes them through
          /// cxmEM as custom sub-entities. FromDate and ToDate are spliced verbatim into the qbXML
          /// body, so each must be a complete XML element or an empty string, in the order the
          /// InvoiceQueryRq schema expects before OwnerID. oSessionManager must already have an
          /// open session, because the first query and every continuation are sent through it.
          /// Nothing is returned: results show up as saved records, log lines and text appended to
          /// statusLog.
          /// </summary>
          private void SyncQuickBooksInvoices(Act.Framework.CustomEntities.CustomSubEntityManager<Act.Framework.CustomEntities.CustomSubEntity> cxmEM, string FromDate, string ToDate, QBSessionManager oSessionManager)
          {
     
               // This try wraps the whole sync. Records that Update has already written for
               // earlier invoices are not undone when a later step fails, so a run that stops
               // midway leaves a partial set of records that the next run reconciles through
               // FindChangedInvoice.
               try
               {
                    // Marks the start of an invoice pass in the log, so that later "Message:" and
                    // "Iteration Remaining:" lines can be attributed to this method.
                    logger.Log("Processing Sync Invoice Request..");
                    // Builds a message set on the session with the value 6 and sets stop-on-error
                    // on it. The query actually sent below is the XML string, which carries its
                    // own onError="stopOnError" attribute, so that setting is repeated inside the
                    // string.
                    IMsgSetRequest msgSetRequest = NewQBMsgSetRequest(oSessionManager, 6);
                    msgSetRequest.Attributes.OnError = ENRqOnError.roeStop;
                    // Starts as null and is set by each DoRequestsFromXMLString call. The first
                    // page and every continuation reuse this same variable.
                    IMsgSetResponse msgSetResponse = null;
                    
                    // Opening half of the query: the XML prolog, the qbXML version taken from
                    // QBXMLVersion, and the InvoiceQueryRq element with requestID 1. The tag is
                    // left open so that the caller's filter fragments can be appended before it is
                    // closed.
                    string xmlStart = string.Format("<?xml version=\"1.0\" ?><?qbxml version=\"{0}\"?><QBXML><QBXMLMsgsRq onError=\"stopOnError\"><InvoiceQueryRq requestID =\"1\">", QBXMLVersion);
                    
                    // Closing half of the query. OwnerID 0 asks QuickBooks to return the public
                    // custom fields with each invoice, which fill the DataExtRetList collections
                    // read further down. Without it, the five custom columns would get only blank
                    // rows.
                    string xmlEnd = "<OwnerID>0</OwnerID></InvoiceQueryRq></QBXMLMsgsRq></QBXML>";
                    // Assembled in a fixed order: opening tag, FromDate, ToDate, then OwnerID and
                    // the closing tags. For example, with both date strings empty, the body is
                    // just xmlStart followed by xmlEnd, which is a query with no date filter added
                    // by this method.
                    string qmlBody = xmlStart + FromDate + ToDate + xmlEnd;
                    
                    // Sends the raw XML on the open session and blocks until QuickBooks answers.
                    // An exception from this first call is not caught by any inner block, so it
                    // ends the method through the outermost catch.
                    msgSetResponse = oSessionManager.DoRequestsFromXMLString(qmlBody);
                    // The body holds a single InvoiceQueryRq, so this list is expected to hold one
                    // response. The for loop below still walks however many responses the list
                    // reports.
                    IResponseList responseList1 = msgSetResponse.ResponseList;

                    try
                    {
                         // This status check only feeds the log. The empty catch covers an empty
                         // list or an unreadable status, so that a failure here does not prevent
                         // the data pass below.
                         IResponse response1 = responseList1.GetAt(0);
                         // Appends to the shared statusLog field with no separator or newline, so
                         // messages from successive calls run together in that field.
                         statusLog += string.Format("Message: {0}", response1.StatusMessage);
                         // A plain substring test on the status text. Any message that contains
                         // the phrase is logged as "No Records", and every other message is logged
                         // in full.
                         if (response1.StatusMessage.Contains("status code = 0"))
                         {
                              logger.Log("No Records");
                         }
                         else
                         {
                              logger.Log("Message: " + response1.StatusMessage);
                         }
                    }
                    catch
                    {
                    }

                    // bFirst makes the paging loop run at least once for the first response even
                    // when no iterator count is reported. iCnt counts invoices that reach the save
                    // step. Both live outside the for loop, so they carry over from one response
                    // to the next.
                    bool bFirst = true;
                    int iCnt = 0;
                    try
                    {
                         // Bound is Count - 1 inclusive, so an empty list runs zero times. Because
                         // a continuation reassigns responseList1, the bound is checked against
                         // the most recent response list on each pass.
                         for (int i = 0; i <= responseList1.Count - 1; i++)
                         {
                              try
                              {
                                   // Each response has its own try, so a failure while handling
                                   // one response moves on to the next instead of leaving the for
                                   // loop.
                                   IResponse response = responseList1.GetAt(i);
                                   // The iterator ID is captured once from the first page. Every
                                   // continuation request reuses it and does not read a new ID
                                   // from later pages.
                                   string strIteratorID = response.iteratorID;

                                   // Runs once through bFirst, then repeats while QuickBooks
                                   // reports pages remaining. For example, if the first page
                                   // reports iteratorRemainingCount 2, two continuation requests
                                   // follow, and the loop stops when the last page reports 0.
                                   while (bFirst || response.iteratorRemainingCount > 0)
                                   {
                                        // Continuation branch: skipped on the first pass, because
                                        // the first page came from the initial request above.
                                        if (!bFirst)
                                        {

                                             try
                                             {
                                                  // Same query shape as the first request, but with
                                                  // iterator="Continue" and the saved iteratorID on
                                                  // the open tag. The caller's date fragments and
                                                  // OwnerID are sent again unchanged.
                                                  xmlStart = string.Format("<?xml version=\"1.0\" ?><?qbxml version=\"{0}\"?><QBXML><QBXMLMsgsRq onError=\"stopOnError\"><InvoiceQueryRq requestID =\"1\" iterator=\"Continue\" iteratorID=\"{1}\">", QBXMLVersion, strIteratorID);
                                                  xmlEnd = "<OwnerID>0</OwnerID></InvoiceQueryRq></QBXMLMsgsRq></QBXML>";
                                                  qmlBody = xmlStart + FromDate + ToDate + xmlEnd;

                                                  // Each continuation is a separate round trip on the
                                                  // same session. Its failure is caught just below,
                                                  // not by the outer handler.
                                                  msgSetResponse = oSessionManager.DoRequestsFromXMLString(qmlBody);

                                                  responseList1 = msgSetResponse.ResponseList;
                                                  // Replaces response with the first response of the
                                                  // new page. The while condition then reads that
                                                  // page's iteratorRemainingCount, which ends the loop
                                                  // once QuickBooks reports none left.
                                                  response = responseList1.GetAt(0);
                                             }
                                             catch (Exception ex)
                                             {
                                                  // A failed continuation is logged with the full
                                                  // exception text. The break leaves only the paging
                                                  // loop: invoices already saved from earlier pages
                                                  // stay saved, and the for loop moves on.
                                                  logger.Log("Unable to get remaining iterations: " + ex.ToString());
                                                  break;
                                             }

                                        }
                                        // Cleared after the first pass so that every later pass
                                        // goes through the continuation branch and fetches a new
                                        // page before processing it.
                                        if (bFirst)
                                        {
                                             bFirst = false;
                                        }

                                        // Logs the count as QuickBooks reported it for the page
                                        // about to be processed, which gives a trace of paging
                                        // progress.
                                        logger.Log("Iteration Remaining: " + response.iteratorRemainingCount.ToString());
                                        // Any failure while handling this page, outside the
                                        // per-invoice try, is swallowed here, and the paging loop
                                        // goes on to its next check.
                                        try
                                        {
                                             // A response without Detail carries no records, for
                                             // example an empty result or an error status, so the
                                             // page is skipped.
                                             if (response.Detail != null)
                                             {
                                                  // Only invoice query responses are cast below. A
                                                  // response of any other type is skipped without a
                                                  // log line.
                                                  short response1type = response.Type.GetValue();

                                                  if (response1type == 1069) // 1069 = ENResponseType.rtInvoiceQueryRs
                                                 {
                                                      // The cast relies on the type check above. Each
                                                      // invoice is handled inside its own try, so a
                                                      // failure on one invoice skips only that invoice.
                                                      IInvoiceRetList responses = (IInvoiceRetList)response.Detail;
                                                      for (int val = 0, loopTo = responses.Count - 1; val <= loopTo; val++)
                                                      {
                                                           try
                                                           {
                                                                // pRet is the invoice being mapped. Every field read
                                                                // from it below is wrapped separately, because QBFC
                                                                // value objects throw when a field is absent from
                                                                // the response.
                                                                IInvoiceRet pRet = responses.GetAt(val);
                                                                // Pending invoices are skipped only while
                                                                // isInitialized is false. Once it is set, pending
                                                                // invoices are synced as well and flagged through
                                                                // qb_d_isActive further down. If IsPending cannot be
                                                                // read, the invoice is processed.
                                                                if (!isInitialized)
                                                                {
                                                                     try
                                                                     {
                                                                          if (pRet.IsPending.GetValue())
                                                                          {
                                                                               continue;
                                                                          }
                                                                     }
                                                                     catch
                                                                     {
                                                                     }
                                                                }
                                                                // All three dates start at one fixed sentinel. The
                                                                // save step compares against the same literal and
                                                                // writes a date field only when it differs, so a
                                                                // date that QuickBooks omits leaves the stored field
                                                                // untouched instead of overwriting it with the
                                                                // sentinel.
                                                                DateTime dtMod = System.Convert.ToDateTime("1/1/1980");
                                                                DateTime dtDate = System.Convert.ToDateTime("1/1/1980");
                                                                DateTime dtDue = System.Convert.ToDateTime("1/1/1980");
                                                                try
                                                                {
                                                                     // TimeModified feeds FindChangedInvoice, which uses
                                                                     // it to decide whether a stored record needs
                                                                     // updating. When it is missing, the sentinel is
                                                                     // passed instead.
                                                                     dtMod = pRet.TimeModified.GetValue();
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                try
                                                                {
                                                                     dtDate = pRet.TxnDate.GetValue();
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                 try
                                                                 {
                                                                      dtDue = pRet.DueDate.GetValue();
                                                                 }
                                                                 catch
                                                                 {
                                                                 }

                                                                // q_Client ends up holding the QuickBooks customer
                                                                // ListID. cntCl stays default, which is null, until
                                                                // a lookup runs. Every path below either fills cntCl
                                                                // or skips the invoice, except when an exception is
                                                                // swallowed in the alternate path.
                                                                string q_Client = "";
                                                                ContactList cntCl = default;
                                                                // Alternate lookup: match on ListID, then widen
                                                                // with the company value of the first hit, and fall
                                                                // back to a parent or child customer lookup when
                                                                // nothing matches. Any exception inside this block
                                                                // is swallowed and processing goes on with whatever
                                                                // cntCl holds, which may be null.
                                                                if (useAlternateLookup)
                                                                {
                                                                     // Stays empty unless the first matched contact
                                                                     // yields a company value. An empty value keeps the
                                                                     // lookup to the ListID alone.
                                                                     string strRefNum = "";
                                                                     try
                                                                     {
                                                                          try
                                                                          {
                                                                               // Without a customer ListID there is nothing to
                                                                               // match on. The catch shows an optional dialog and
                                                                               // moves on to the next invoice.
                                                                               q_Client = pRet.CustomerRef.ListID.GetValue();
                                                                          }
                                                                          catch
                                                                          {
                                                                               if (ShowErrorDialogs)
                                                                               {
                                                                                    MessageBox.Show(String.Format("Couldn't locate Client in QuickSales. Invoice number {0}", pRet.RefNumber.GetValue()));
                                                                               }
                                                                               continue;
                                                                          }
                                                                          // MatchNameField names the contact column that
                                                                          // stores the QuickBooks ListID. Both lookup paths
                                                                          // build their criteria on this column.
                                                                          CriteriaColumn criteriaCol = actFramework.Lookups.GetCriteriaColumn(MatchNameField);
                                                                          // A single equality criterion: contacts whose match
                                                                          // column equals the ListID exactly.
                                                                          // LogicalOperator.None marks it as the last or only
                                                                          // criterion.
                                                                          ContactLookup criteria = actFramework.Lookups.LookupContactsReplace(new Criteria[] {
                                                                               new Criteria(LogicalOperator.None, 0, 0, criteriaCol, OperatorEnum.EqualTo, (object) q_Client)
                                                                          }, true, true);
                                                                          // A null sort array returns the matches in the
                                                                          // framework's default order. cntCl[0] below is
                                                                          // therefore whichever contact comes first in that
                                                                          // order.
                                                                          cntCl = criteria.GetContacts((SortCriteria[])null);

                                                                          // The probes below run only when at least one
                                                                          // contact matched, which keeps cntCl[0] in range.
                                                                          if (cntCl.Count != 0)
                                                                          {
                                                                               try
                                                                               {
                                                                                    // Probes ContactIdField on the first match; the
                                                                                    // value read is not used. If the read throws, for
                                                                                    // example because the value is null and ToString
                                                                                    // fails, the contact is refreshed from QuickBooks
                                                                                    // through SyncQuickBooksContacts before processing
                                                                                    // continues.
                                                                                    string q_isActive = ((PropertyDescriptor)ContactIdField).GetValue(cntCl[0]).ToString();
                                                                               }
                                                                               catch
                                                                               {
                                                                                    try
                                                                                    {
                                                                                         // Receives the ListID, the matched list and the
                                                                                         // session. Its failures are ignored, and the invoice
                                                                                         // goes on with the contacts already found.
                                                                                         SyncQuickBooksContacts(q_Client, cntCl, oSessionManager);
                                                                                    }
                                                                                    catch
                                                                                    {
                                                                                    }
                                                                               }
                                                                               try
                                                                               {
                                                                                    // Reads the first match's CompanyField to widen the
                                                                                    // search. For example, if that contact's company is
                                                                                    // "Acme", the next lookup also returns contacts
                                                                                    // whose match column holds "Acme", not only the
                                                                                    // ListID.
                                                                                    strRefNum = ((PropertyDescriptor)CompanyField).GetValue(cntCl[0]).ToString();
                                                                               }
                                                                               catch
                                                                               {
                                                                               }
                                                                          }
                                                                          // The new lookup replaces cntCl entirely. The
                                                                          // contacts found by the first lookup are kept
                                                                          // because they still satisfy the ListID arm of the
                                                                          // OR, and the company arm adds others.
                                                                          if (strRefNum != "")
                                                                          {
                                                                               // A contact matches when its match field equals
                                                                               // either q_Client or strRefNum.
                                                                               criteria = actFramework.Lookups.LookupContactsReplace(new Criteria[] {
                                                                                    new Criteria(LogicalOperator.Or, 0, 0, criteriaCol, OperatorEnum.EqualTo, (object) q_Client),
                                                                                    new Criteria(LogicalOperator.None, 0, 0, criteriaCol, OperatorEnum.EqualTo, (object) strRefNum)
                                                                               }, true, true);
                                                                               // From here on, cntCl is the widened set. That set
                                                                               // is what gets linked to the invoice record and
                                                                               // compared in the relink check.
                                                                               cntCl = criteria.GetContacts((SortCriteria[])null);
                                                                          }


                                                                          // Fallback when nothing matched at all, including
                                                                          // the case where the widened lookup ran and came
                                                                          // back empty.
                                                                          if (cntCl.Count == 0)
                                                                          {
                                                                               try
                                                                               {
                                                                                    // MultiLevel chooses between two fallback
                                                                                    // strategies. The result of either one replaces
                                                                                    // cntCl and is checked for emptiness right after.
                                                                                    if (MultiLevel)
                                                                                    {
                                                                                         // With MultiLevel set, QBListBrokenChild resolves
                                                                                         // contacts from the ListID directly.
                                                                                         cntCl = QBListBrokenChild(q_Client);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                         string strParentRef = "";
                                                                                         // Otherwise QueryFirstCustomerName asks QuickBooks,
                                                                                         // on the same session, for a customer name for this
                                                                                         // ListID, and LookupContacts searches contacts by
                                                                                         // that name.
                                                                                         strParentRef = QueryFirstCustomerName(q_Client, oSessionManager);
                                                                                         cntCl = LookupContacts(strParentRef);
                                                                                    }

                                                                                    // An invoice whose fallback also finds nobody is
                                                                                    // skipped, so no record is created without linked
                                                                                    // contacts.
                                                                                    if (cntCl.Count == 0)
                                                                                         continue;
                                                                               }
                                                                               catch
                                                                               {
                                                                                    // An exception in either fallback also skips the
                                                                                    // invoice rather than saving it unlinked.
                                                                                    continue;
                                                                               }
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
                                                                          // Default path: the same ListID read as the
                                                                          // alternate path, and a missing ListID likewise
                                                                          // skips the invoice after an optional dialog.
                                                                          q_Client = pRet.CustomerRef.ListID.GetValue();
                                                                     }
                                                                     catch
                                                                     {
                                                                          if (ShowErrorDialogs)
                                                                          {
                                                                               MessageBox.Show(String.Format("Couldn't locate Client in QuickSales. Invoice number {0}", pRet.RefNumber.GetValue()));
                                                                          }
                                                                          continue;
                                                                     }
                                                                     // Exact-match lookup on MatchNameField with no
                                                                     // widening and no fallback.
                                                                     CriteriaColumn criteriaCol = actFramework.Lookups.GetCriteriaColumn(MatchNameField);
                                                                     ContactLookup criteria = actFramework.Lookups.LookupContactsReplace(new Criteria[] {
                                                                          new Criteria(LogicalOperator.None, 0, 0, criteriaCol, OperatorEnum.EqualTo, (object) q_Client)
                                                                     }, true, true);
                                                                     // Unlike the alternate path, this lookup has no
                                                                     // surrounding catch beyond the per-invoice one, so a
                                                                     // lookup failure skips the invoice.
                                                                     cntCl = criteria.GetContacts((SortCriteria[])null);

                                                                     // No matching contact means the invoice is skipped.
                                                                     if (cntCl.Count == 0)
                                                                          continue;
                                                                }

                                                                // Starts empty, so an unreadable type is stored as
                                                                // an empty string.
                                                                string strType = "";
                                                                try
                                                                {
                                                                     // The value read is turned into its enum member name
                                                                     // with ToString, which the comparisons below rely
                                                                     // on.
                                                                     strType = pRet.Type.GetValue().ToString();
                                                                }
                                                                catch
                                                                {
                                                                }
                                                                // Compares that name with the names of
                                                                // JournalEntryType.jetCredit and jetDebit, storing
                                                                // "C" or "D" when they match. Any other name is
                                                                // stored as it is.
                                                                if (strType == JournalEntryType.jetCredit.ToString())
                                                                     strType = "C";
                                                                else if (strType == JournalEntryType.jetDebit.ToString())
                                                                     strType = "D";

                                                                string q_RefNum = "";
                                                                try
                                                                {
                                                                     // The invoice number shown to users. It is empty if
                                                                     // absent, and it is written unconditionally at save
                                                                     // time, so an absent number clears the stored one.
                                                                     q_RefNum = pRet.RefNumber.GetValue();
                                                                }
                                                                catch
                                                                {
                                                                }

                                                                double q_CurrentBal = 0.0;
                                                                try
                                                                {
                                                                     // Total as subtotal plus sales tax. For example, a
                                                                     // subtotal of 100.00 with a tax of 8.25 gives
                                                                     // 108.25. If either read throws, the catch retries
                                                                     // with the subtotal alone.
                                                                     q_CurrentBal = pRet.Subtotal.GetValue() + pRet.SalesTaxTotal.GetValue();
                                                                }
                                                                catch
                                                                {
                                                                     try
                                                                     {
                                                                          // When the tax total is missing, the amount is the
                                                                          // subtotal alone: in the same example, 100.00.
                                                                          q_CurrentBal = pRet.Subtotal.GetValue();
                                                                     }
                                                                     catch
                                                                     {
                                                                          // Both reads failed, so q_CurrentBal stays 0.0 and
                                                                          // is saved as 0. A dialog appears only if
                                                                          // ShowErrorDialogs is set.
                                                                          if (ShowErrorDialogs)
                                                                          {
                                                                               MessageBox.Show(String.Format("Unable to retrieve total from invoice. Invoice number {0}", pRet.RefNumber.GetValue()));
                                                                          }
                                                                     }
                                                                }

                                                                string q_ShipDate = "";
                                                                try
                                                                {
                                                                     // Stored as a short date string in the current
                                                                     // culture and parsed back in the same culture at
                                                                     // save time. An absent ship date leaves "", whose
                                                                     // conversion throws, so the ship date field is not
                                                                     // written.
                                                                     q_ShipDate = pRet.ShipDate.GetValue().ToShortDateString();
                                                                }
                                                                catch
                                                                {
                                                                }

                                                                string q_CustName = "";
                                                                try
                                                                {
                                                                     // The customer's full name is written to
                                                                     // qb_s_CustomerName. It stays empty when absent,
                                                                     // which then clears the stored name.
                                                                     q_CustName = pRet.CustomerRef.FullName.GetValue();
                                                                }
                                                                catch
                                                                {
                                                                }

                                                                double q_BalRemain = 0.0;
                                                                try
                                                                {
                                                                     // Defaults to 0.0. The value serves twice: as the
                                                                     // string passed to FindChangedInvoice and as the
                                                                     // decimal stored in qb_s_BalanceRemaining, so a
                                                                     // missing balance is treated as fully paid.
                                                                     q_BalRemain = pRet.BalanceRemaining.GetValue();
                                                                }
                                                                catch
                                                                {
                                                                     q_BalRemain = 0.0;
                                                                }

                                                                // Invoice Options
                                                                 
                                                                string q_Terms = XMLNull;
                                                                // Terms, ship method, sales rep, PO number and class
                                                                // all default to XMLNull and are written
                                                                // unconditionally at save time. A value QuickBooks
                                                                // omits therefore replaces any stored one with
                                                                // XMLNull.
                                                                try
                                                                {
                                                                     // Each of these option fields is read from its own
                                                                     // reference, so a missing terms reference affects
                                                                     // only this field and leaves the others untouched.
                                                                     q_Terms = pRet.TermsRef.FullName.GetValue();
                                                                }
                                                                catch
                                                                {
                                                                     q_Terms = XMLNull;
                                                                }

                                                                string q_ShipMeth = XMLNull;
                                                                try
                                                                {
                                                                     q_ShipMeth = pRet.ShipMethodRef.FullName.GetValue();
                                                                }
                                                                catch
                                                                {
                                                                     q_ShipMeth = XMLNull;
                                                                }

                                                                string q_SalesRep = XMLNull;
                                                                try
                                                                {
                                                                     q_SalesRep = pRet.SalesRepRef.FullName.GetValue();
                                                                }
                                                                catch
                                                                {
                                                                     q_SalesRep = XMLNull;
                                                                }

                                                                string q_PONumber = XMLNull;
                                                                try
                                                                {
                                                                     q_PONumber = pRet.PONumber.GetValue();
                                                                }
                                                                catch
                                                                {
                                                                     q_PONumber = XMLNull;
                                                                }

                                                                string q_TxnClass = XMLNull;
                                                                try
                                                                {
                                                                     q_TxnClass = pRet.ClassRef.FullName.GetValue();
                                                                }
                                                                catch
                                                                {
                                                                     q_TxnClass = XMLNull;
                                                                }

                                                                string q_TxnMemo = XMLNull;
                                                                try
                                                                {
                                                                     q_TxnMemo = pRet.Memo.GetValue();
                                                                }
                                                                catch
                                                                {
                                                                     q_TxnMemo = XMLNull;
                                                                }

                                                                // Accumulators for the invoice's line items. Each
                                                                // one starts at XMLNullChar and gets one
                                                                // newline-terminated row per line item, so row n of
                                                                // every column describes the same item and the
                                                                // columns line up when shown side by side.
                                                                string q_s_ItemDesc_line = XMLNullChar;
                                                                string q_s_ItemNum_line = XMLNullChar;
                                                                string q_s_Qty_line = XMLNullChar;
                                                                string q_s_Amount_line = XMLNullChar;
                                                                string q_s_Price_line = XMLNullChar;
                                                                string q_s_UM_line = XMLNullChar;
                                                                string q_s_Custom1 = XMLNullChar;
                                                                string q_s_Custom2 = XMLNullChar;
                                                                string q_s_Custom3 = XMLNullChar;
                                                                string q_s_Custom4 = XMLNullChar;
                                                                string q_s_Custom5 = XMLNullChar;
                                                          
                                                                // Null when the invoice has no lines, in which case
                                                                // the columns stay at their XMLNullChar start and
                                                                // the else branch shows an optional dialog.
                                                                IORInvoiceLineRetList response1csls = pRet.ORInvoiceLineRetList;
                                                                 
                                                                //For the first item add charachers like Item Desc and Num
                                                                //add multiple time if the Invoice has multiple items
                                                                if (response1csls is object)
                                                                     {
                                                                          // Each entry is either a plain line or a line group.
                                                                          // Both branches below run for every entry, and a
                                                                          // branch that does not apply adds rows only where
                                                                          // its reads fail into a catch that appends a
                                                                          // newline.
                                                                          for (int csls = 0; csls <= response1csls.Count - 1; csls++)
                                                                          {
                                                                               // Holds the plain line of this entry. If the entry
                                                                               // is a group, this is not a usable line, and the
                                                                               // reads on it in the plain-line section fall into
                                                                               // their catches.
                                                                               IInvoiceLineRet oInvoiceLineRet = response1csls.GetAt(csls).InvoiceLineRet;

                                                                               // Scratch values for the current line. The fields
                                                                               // written to the record are the accumulated *_line
                                                                               // strings and q_s_Custom1 to q_s_Custom5, not these.
                                                                               string q_s_ItemDesc = XMLNullChar;
                                                                               double q_s_Qty = 0.00;
                                                                               string q_s_ItemNum = XMLNullChar;
                                                                               double q_s_Price = 0.0;
                                                                               double q_s_Amount = 0.0;
                                                                               string q_s_UM = XMLNullChar;
                                                                                string q_s_Custom1_line = XMLNullChar;
                                                                                string q_s_Custom2_line = XMLNullChar;
                                                                                string q_s_Custom3_line = XMLNullChar;
                                                                                string q_s_Custom4_line = XMLNullChar;
                                                                                string q_s_Custom5_line = XMLNullChar;

                                                                                try
                                                                               {
                                                                                    // Group branch: if the entry carries no group, this
                                                                                    // access throws and the catch skips the whole block,
                                                                                    // adding no rows for it.
                                                                                    IInvoiceLineRetList response1csl = response1csls.GetAt(csls).InvoiceLineGroupRet.InvoiceLineRetList;

                                                                                    // Each line inside a group becomes one row in every
                                                                                    // column, exactly as a plain line does.
                                                                                    for (int csl = 0; csl < response1csl.Count; csl++)
                                                                                    {
                                                                                         IInvoiceLineRet response1cs = response1csl.GetAt(csl);

                                                                                         // The found flags reset for each sub-line. A custom
                                                                                         // column that gets no value for this line still
                                                                                         // receives one blank row, which keeps its rows in
                                                                                         // step with the other columns.
                                                                                         bool custom1found = false;
                                                                                         bool custom2found = false;
                                                                                         bool custom3found = false;
                                                                                         bool custom4found = false;
                                                                                         bool custom5found = false;
                                                                                          try
                                                                                          {
                                                                                               // If the line has no custom data and the list access
                                                                                               // throws, the catch leaves every flag false, so each
                                                                                               // custom column gets a blank row for this line.
                                                                                               for (int csl_c = 0; csl_c < response1cs.DataExtRetList.Count; csl_c++)
                                                                                               {
                                                                                                    // Matches by exact name against the configured
                                                                                                    // Custom1Name. If the line carries two entries with
                                                                                                    // that name, two rows are appended, and this column
                                                                                                    // then has one more row than the item columns.
                                                                                                    if (response1cs.DataExtRetList.GetAt(csl_c).DataExtName.GetValue() == Custom1Name)
                                                                                                    {
                                                                                                         custom1found = true;
                                                                                                         try
                                                                                                         {
                                                                                                              q_s_Custom1_line = response1cs.DataExtRetList.GetAt(csl_c).DataExtValue.GetValue();
                                                                                                              // The value is appended with a newline. If it cannot
                                                                                                              // be read, only the newline is appended: the entry
                                                                                                              // exists but its row is blank.
                                                                                                              q_s_Custom1 = q_s_Custom1 + q_s_Custom1_line + Environment.NewLine;
                                                                                                         }
                                                                                                         catch
                                                                                                         {
                                                                                                              q_s_Custom1 = q_s_Custom1 + Environment.NewLine;
                                                                                                         }

                                                                                                    }

                                                                                                    // Checked independently of the Custom1 test. If two
                                                                                                    // configured names are equal, one data entry fills
                                                                                                    // both columns.
                                                                                                    if (response1cs.DataExtRetList.GetAt(csl_c).DataExtName.GetValue() == Custom2Name)
                                                                                                    {
                                                                                                         custom2found = true;
                                                                                                         try
                                                                                                         {
                                                                                                              q_s_Custom2_line = response1cs.DataExtRetList.GetAt(csl_c).DataExtValue.GetValue();
                                                                                                              q_s_Custom2 = q_s_Custom2 + q_s_Custom2_line + Environment.NewLine;
                                                                                                         }
                                                                                                         catch
                                                                                                         {
                                                                                                              q_s_Custom2 = q_s_Custom2 + Environment.NewLine;
                                                                                                         }

                                                                                                    }

                                                                                                    if (response1cs.DataExtRetList.GetAt(csl_c).DataExtName.GetValue() == Custom3Name)
                                                                                                    {
                                                                                                         custom3found = true;
                                                                                                         try
                                                                                                         {
                                                                                                              q_s_Custom3_line = response1cs.DataExtRetList.GetAt(csl_c).DataExtValue.GetValue();
                                                                                                              q_s_Custom3 = q_s_Custom3 + q_s_Custom3_line + Environment.NewLine;
                                                                                                         }
                                                                                                         catch
                                                                                                         {
                                                                                                              q_s_Custom3 = q_s_Custom3 + Environment.NewLine;
                                                                                                         }

                                                                                                    }

                                                                                                    if (response1cs.DataExtRetList.GetAt(csl_c).DataExtName.GetValue() == Custom4Name)
                                                                                                    {
                                                                                                         custom4found = true;
                                                                                                         try
                                                                                                         {
                                                                                                              q_s_Custom4_line = response1cs.DataExtRetList.GetAt(csl_c).DataExtValue.GetValue();
                                                                                                              q_s_Custom4 = q_s_Custom4 + q_s_Custom4_line + Environment.NewLine;
                                                                                                         }
                                                                                                         catch
                                                                                                         {
                                                                                                              q_s_Custom4 = q_s_Custom4 + Environment.NewLine;
                                                                                                         }

                                                                                                    }

                                                                                                    if (response1cs.DataExtRetList.GetAt(csl_c).DataExtName.GetValue() == Custom5Name)
                                                                                                    {
                                                                                                         custom5found = true;
                                                                                                         try
                                                                                                         {
                                                                                                              q_s_Custom5_line = response1cs.DataExtRetList.GetAt(csl_c).DataExtValue.GetValue();
                                                                                                              q_s_Custom5 = q_s_Custom5 + q_s_Custom5_line + Environment.NewLine;
                                                                                                         }
                                                                                                         catch
                                                                                                         {
                                                                                                              q_s_Custom5 = q_s_Custom5 + Environment.NewLine;
                                                                                                         }
                                                                                                    }
                                                                                               }
                                                                                          }
                                                                                          catch
                                                                                          {

                                                                                          }
                                                                                          // These blank rows stand in for columns this line
                                                                                          // does not carry. For example, with two lines where
                                                                                          // only the second has Custom1, q_s_Custom1 ends up
                                                                                          // as the start value, an empty row, then the second
                                                                                          // line's value.
                                                                                          if (!custom1found)
                                                                                          {
                                                                                               q_s_Custom1 = q_s_Custom1 + Environment.NewLine;
                                                                                          }
                                                                                          if (!custom2found)
                                                                                          {
                                                                                               q_s_Custom2 = q_s_Custom2 + Environment.NewLine;
                                                                                          }
                                                                                          if (!custom3found)
                                                                                          {
                                                                                               q_s_Custom3 = q_s_Custom3 + Environment.NewLine;
                                                                                          }
                                                                                          if (!custom4found)
                                                                                          {
                                                                                               q_s_Custom4 = q_s_Custom4 + Environment.NewLine;
                                                                                          }
                                                                                          if (!custom5found)
                                                                                          {
                                                                                               q_s_Custom5 = q_s_Custom5 + Environment.NewLine;
                                                                                          }

                                                                                          // From here on, each item column gets exactly one
                                                                                          // row for this sub-line: the value followed by a
                                                                                          // newline, or a newline alone when the read fails.
                                                                                          try
                                                                                         {
                                                                                              q_s_ItemDesc = response1cs.Desc.GetValue();
                                                                                              // For example, two sub-lines described "Widget" and
                                                                                              // "Bolt" give q_s_ItemDesc_line the start value
                                                                                              // followed by "Widget", a newline, "Bolt" and a
                                                                                              // newline.
                                                                                              q_s_ItemDesc_line = q_s_ItemDesc_line + q_s_ItemDesc + Environment.NewLine;
                                                                                         }
                                                                                         catch
                                                                                         {
                                                                                              q_s_ItemDesc_line = q_s_ItemDesc_line + Environment.NewLine;
                                                                                         }

                                                                                         try
                                                                                         {
                                                                                              // The item's full name is used as the item number
                                                                                              // column, so parent and child items appear with
                                                                                              // their full path name.
                                                                                              q_s_ItemNum = response1cs.ItemRef.FullName.GetValue();
                                                                                              q_s_ItemNum_line = q_s_ItemNum_line + q_s_ItemNum + Environment.NewLine;
                                                                                         }
                                                                                         catch
                                                                                         {
                                                                                              q_s_ItemNum_line = q_s_ItemNum_line + Environment.NewLine;
                                                                                         }

                                                                                          try
                                                                                         {
                                                                                              // Numbers are turned into text with double.ToString
                                                                                              // in the current culture. A quantity of 2.5 may
                                                                                              // therefore appear as "2.5" or "2,5" depending on
                                                                                              // the machine.
                                                                                              q_s_Qty = response1cs.Quantity.GetValue();
                                                                                              q_s_Qty_line = q_s_Qty_line + q_s_Qty.ToString() + Environment.NewLine;
                                                                                         }
                                                                                         catch
                                                                                         {
                                                                                              q_s_Qty_line = q_s_Qty_line + Environment.NewLine;
                                                                                         }

                                                                                         try
                                                                                         {
                                                                                              // The line amount is stored as text in the
                                                                                              // multi-line column, separate from the invoice total
                                                                                              // written to qb_s_Amount.
                                                                                              q_s_Amount = response1cs.Amount.GetValue();
                                                                                              q_s_Amount_line = q_s_Amount_line + q_s_Amount.ToString() + Environment.NewLine;
                                                                                         }
                                                                                         catch
                                                                                         {
                                                                                              q_s_Amount_line = q_s_Amount_line + Environment.NewLine;
                                                                                         }

                                                                                         try
                                                                                         {
                                                                                              // Only a plain rate is read. A line priced another
                                                                                              // way, such as a percentage, throws here and gets a
                                                                                              // blank price row.
                                                                                              q_s_Price = response1cs.ORRate.Rate.GetValue();
                                                                                              q_s_Price_line = q_s_Price_line + q_s_Price.ToString() + Environment.NewLine;
                                                                                         }
                                                                                         catch
                                                                                         {
                                                                                              q_s_Price_line = q_s_Price_line + Environment.NewLine;
                                                                                         }

                                                                                         try
                                                                                         {
                                                                                              // The unit of measure is often absent, in which case
                                                                                              // the row stays blank so that the columns stay
                                                                                              // aligned.
                                                                                              q_s_UM = response1cs.UnitOfMeasure.GetValue();
                                                                                              q_s_UM_line = q_s_UM_line + q_s_UM + Environment.NewLine;
                                                                                         }
                                                                                         catch
                                                                                         {
                                                                                              q_s_UM_line = q_s_UM_line + Environment.NewLine;
                                                                                         }

                                                                                    }

                                                                               }
                                                                               catch
                                                                               {
                                                                               }
                                                                                // Plain-line branch for the custom columns. It
                                                                                // mirrors the group branch but reads the entry's own
                                                                                // line, and it runs for group entries too, where its
                                                                                // failing reads add one blank row per custom column.
                                                                                try
                                                                               {
                                                                                    // These flags are declared in this block and are
                                                                                    // separate from the group branch's per-sub-line
                                                                                    // flags, so each branch's blank-row padding is
                                                                                    // decided on its own.
                                                                                    bool custom1found = false;
                                                                                    bool custom2found = false;
                                                                                    bool custom3found = false;
                                                                                    bool custom4found = false;
                                                                                    bool custom5found = false;
                                                                                    try
                                                                                    {
                                                                                         // A missing or unreadable custom data list throws on
                                                                                         // Count and lands in the empty catch. All five flags
                                                                                         // then stay false and the padding below adds a blank
                                                                                         // row to each column.
                                                                                         for (int csl_c = 0; csl_c < oInvoiceLineRet.DataExtRetList.Count; csl_c++)
                                                                                         {

                                                                                              // Same name matching as in the group branch: the
                                                                                              // exact configured name, duplicates add extra rows,
                                                                                              // and equal configured names fill more than one
                                                                                              // column.
                                                                                              if (oInvoiceLineRet.DataExtRetList.GetAt(csl_c).DataExtName.GetValue() == Custom1Name)
                                                                                              {
                                                                                                   custom1found = true;
                                                                                                   try
                                                                                                   {
                                                                                                        q_s_Custom1_line = oInvoiceLineRet.DataExtRetList.GetAt(csl_c).DataExtValue.GetValue();
                                                                                                        q_s_Custom1 = q_s_Custom1 + q_s_Custom1_line + Environment.NewLine;
                                                                                                   }
                                                                                                   catch
                                                                                                   {
                                                                                                        q_s_Custom1 = q_s_Custom1 + Environment.NewLine;
                                                                                                   }

                                                                                              }

                                                                                              if (oInvoiceLineRet.DataExtRetList.GetAt(csl_c).DataExtName.GetValue() == Custom2Name)
                                                                                              {
                                                                                                   custom2found = true;
                                                                                                   try
                                                                                                   {
                                                                                                        q_s_Custom2_line = oInvoiceLineRet.DataExtRetList.GetAt(csl_c).DataExtValue.GetValue();
                                                                                                        q_s_Custom2 = q_s_Custom2 + q_s_Custom2_line + Environment.NewLine;
                                                                                                   }
                                                                                                   catch
                                                                                                   {
                                                                                                        q_s_Custom2 = q_s_Custom2 + Environment.NewLine;
                                                                                                   }

                                                                                              }

                                                                                              if (oInvoiceLineRet.DataExtRetList.GetAt(csl_c).DataExtName.GetValue() == Custom3Name)
                                                                                              {
                                                                                                   custom3found = true;
                                                                                                   try
                                                                                                   {
                                                                                                        q_s_Custom3_line = oInvoiceLineRet.DataExtRetList.GetAt(csl_c).DataExtValue.GetValue();
                                                                                                        q_s_Custom3 = q_s_Custom3 + q_s_Custom3_line + Environment.NewLine;
                                                                                                   }
                                                                                                   catch
                                                                                                   {
                                                                                                        q_s_Custom3 = q_s_Custom3 + Environment.NewLine;
                                                                                                   }

                                                                                              }

                                                                                              if (oInvoiceLineRet.DataExtRetList.GetAt(csl_c).DataExtName.GetValue() == Custom4Name)
                                                                                              {
                                                                                                   custom4found = true;
                                                                                                   try
                                                                                                   {
                                                                                                        q_s_Custom4_line = oInvoiceLineRet.DataExtRetList.GetAt(csl_c).DataExtValue.GetValue();
                                                                                                        q_s_Custom4 = q_s_Custom4 + q_s_Custom4_line + Environment.NewLine;
                                                                                                   }
                                                                                                   catch
                                                                                                   {
                                                                                                        q_s_Custom4 = q_s_Custom4 + Environment.NewLine;
                                                                                                   }

                                                                                              }

                                                                                              if (oInvoiceLineRet.DataExtRetList.GetAt(csl_c).DataExtName.GetValue() == Custom5Name)
                                                                                              {
                                                                                                   custom5found = true;
                                                                                                   try
                                                                                                   {
                                                                                                        q_s_Custom5_line = oInvoiceLineRet.DataExtRetList.GetAt(csl_c).DataExtValue.GetValue();
                                                                                                        q_s_Custom5 = q_s_Custom5 + q_s_Custom5_line + Environment.NewLine;
                                                                                                   }
                                                                                                   catch
                                                                                                   {
                                                                                                        q_s_Custom5 = q_s_Custom5 + Environment.NewLine;
                                                                                                   }
                                                                                              }
                                                                                         }
                                                                                    }
                                                                                    catch
                                                                                    {

                                                                                    }
                                                                                    // Pads each custom column that got no value from
                                                                                    // this line with one empty row, matching the single
                                                                                    // row this entry adds to the item columns below.
                                                                                    if (!custom1found)
                                                                                    {
                                                                                         q_s_Custom1 = q_s_Custom1 + Environment.NewLine;
                                                                                    }
                                                                                    if (!custom2found)
                                                                                    {
                                                                                         q_s_Custom2 = q_s_Custom2 + Environment.NewLine;
                                                                                    }
                                                                                    if (!custom3found)
                                                                                    {
                                                                                         q_s_Custom3 = q_s_Custom3 + Environment.NewLine;
                                                                                    }
                                                                                    if (!custom4found)
                                                                                    {
                                                                                         q_s_Custom4 = q_s_Custom4 + Environment.NewLine;
                                                                                    }
                                                                                    if (!custom5found)
                                                                                    {
                                                                                         q_s_Custom5 = q_s_Custom5 + Environment.NewLine;
                                                                                    }
                                                                                    
                                                                               }
                                                                               catch
                                                                               {
                                                                               }

                                                                                // Plain-line item columns. For a group entry, each
                                                                                // read here fails and appends a newline, so every
                                                                                // group adds one trailing blank row after its
                                                                                // sub-lines.
                                                                                try
                                                                               {
                                                                                    q_s_ItemDesc = oInvoiceLineRet.Desc.GetValue();
                                                                                    q_s_ItemDesc_line = q_s_ItemDesc_line + q_s_ItemDesc + Environment.NewLine;
                                                                               }
                                                                               catch
                                                                               {
                                                                                    q_s_ItemDesc_line = q_s_ItemDesc_line + Environment.NewLine;
                                                                               }

                                                                               try
                                                                               {
                                                                                    // Uses the same full-name source as the group
                                                                                    // branch, so group sub-lines and plain lines look
                                                                                    // alike in the item number column.
                                                                                    q_s_ItemNum = oInvoiceLineRet.ItemRef.FullName.GetValue();
                                                                                    q_s_ItemNum_line = q_s_ItemNum_line + q_s_ItemNum + Environment.NewLine;
                                                                               }
                                                                               catch
                                                                               {
                                                                                    q_s_ItemNum_line = q_s_ItemNum_line + Environment.NewLine;
                                                                               }

                                                                                try
                                                                               {
                                                                                    // Same culture-dependent number text as the group
                                                                                    // branch, and one row is still appended when the
                                                                                    // quantity is missing.
                                                                                    q_s_Qty = oInvoiceLineRet.Quantity.GetValue();
                                                                                    q_s_Qty_line = q_s_Qty_line + q_s_Qty.ToString() + Environment.NewLine;
                                                                               }
                                                                               catch
                                                                               {
                                                                                    q_s_Qty_line = q_s_Qty_line + Environment.NewLine;
                                                                               }

                                                                               try
                                                                               {
                                                                                    // The amount row for a plain line. It is independent
                                                                                    // of the invoice-level total computed earlier.
                                                                                    q_s_Amount = oInvoiceLineRet.Amount.GetValue();
                                                                                    q_s_Amount_line = q_s_Amount_line + q_s_Amount.ToString() + Environment.NewLine;
                                                                               }
                                                                               catch
                                                                               {
                                                                                    q_s_Amount_line = q_s_Amount_line + Environment.NewLine;
                                                                               }

                                                                               try
                                                                               {
                                                                                    // As in the group branch, a line without a plain
                                                                                    // rate gets an empty price row rather than a zero.
                                                                                    q_s_Price = oInvoiceLineRet.ORRate.Rate.GetValue();
                                                                                    q_s_Price_line = q_s_Price_line + q_s_Price.ToString() + Environment.NewLine;
                                                                               }
                                                                               catch
                                                                               {
                                                                                    q_s_Price_line = q_s_Price_line + Environment.NewLine;
                                                                               }

                                                                               try
                                                                               {
                                                                                    // The last item column. After it, every column holds
                                                                                    // the same number of rows for this entry.
                                                                                    q_s_UM = oInvoiceLineRet.UnitOfMeasure.GetValue();
                                                                                    q_s_UM_line = q_s_UM_line + q_s_UM + Environment.NewLine;
                                                                               }
                                                                               catch
                                                                               {
                                                                                    q_s_UM_line = q_s_UM_line + Environment.NewLine;
                                                                               }
                                                                     }
                                                                }
                                                                else
                                                                {
                                                                     // An invoice with no line list still goes on to
                                                                     // FindChangedInvoice and may be saved, with its line
                                                                     // columns left at their start values. Only the
                                                                     // optional dialog signals the gap.
                                                                     if (ShowErrorDialogs)
                                                                     {
                                                                          MessageBox.Show(string.Format("Missing Sales Line. Check Quanities and Amounts. Invoice number {0}", pRet.RefNumber.GetValue()));
                                                                     }
                                                                }

                                                                // SaveMode is a shared field that FindChangedInvoice
                                                                // sets as a side effect. Resetting it first makes
                                                                // sure a value left over from the previous invoice
                                                                // is not acted on: if the call leaves it at -1, no
                                                                // branch below runs and nothing is saved.
                                                                SaveMode = -1;
                                                                Act.Framework.CustomEntities.CustomSubEntity defCst;
                                                                // Passes the remaining balance as text, the
                                                                // modification time, the QuickBooks TxnID, the
                                                                // matched contacts and the entity manager. The
                                                                // returned record is used only when SaveMode is 2 or
                                                                // 3. A TxnID that cannot be read throws here and
                                                                // skips the invoice.
                                                                defCst = FindChangedInvoice(Convert.ToString(q_BalRemain), dtMod, pRet.TxnID.GetValue(), cntCl, cxmEM);
                                                                if (SaveMode == 3) // Found it based on different basis; update link if needed
                                                                {
                                                                     try 
                                                                     { 
                                                                          // Fetches the contacts currently linked to the
                                                                          // stored record, with a null sort, only to compare
                                                                          // their count with the current matches.
                                                                          ContactList cnt = defCst.GetContacts((SortCriteria[])null);
                                                                          // Relinks only when the counts differ. For example,
                                                                          // a record linked to one contact whose invoice now
                                                                          // matches two is relinked to both. A different
                                                                          // contact set of the same size leaves the link
                                                                          // unchanged.
                                                                          if (cntCl.Count != cnt.Count)
                                                                          {

                                                                               // Replaces the links with the current matches and
                                                                               // saves the record without touching any other field.
                                                                               // Failures are swallowed by the empty catch.
                                                                               defCst.SetContacts(cntCl);
                                                                               defCst.Update();
                                                                          }
                                                                    }
                                                                    catch { }
                                                                }
                                                                else if (SaveMode == 1 || SaveMode == 2)// Insert or Update
                                                                {
                                                                     Act.Framework.CustomEntities.CustomSubEntity newCst;
                                                                     // SaveMode 1 creates a fresh record from cxmEM.
                                                                     // SaveMode 2 reuses the record FindChangedInvoice
                                                                     // returned, so field writes below overwrite its
                                                                     // stored values.
                                                                     if (SaveMode == 1)
                                                                          newCst = cxmEM.CreateCustomEntity();
                                                                     else
                                                                          newCst = defCst;

                                                                     // The contacts are linked before any field is set.
                                                                     // If cntCl is empty or null here, the result depends
                                                                     // on SetContacts, and nothing in this method checks
                                                                     // for it.
                                                                     newCst.SetContacts(cntCl);

                                                                     // A failure in this block that is not caught by an
                                                                     // inner try skips the remaining field writes and the
                                                                     // Update, and shows an optional dialog instead.
                                                                     try
                                                                    {
                                                                         try
                                                                         {
                                                                             // Parses the short date string kept earlier. An
                                                                             // empty string throws, so an absent ship date leaves
                                                                             // the field unchanged on updates and unset on new
                                                                             // records.
                                                                             newCst.Fields[qb_s_ShipDate, true] = Convert.ToDateTime(q_ShipDate);
                                                                         }
                                                                         catch
                                                                         {
                                                                         }

                                                                         try
                                                                         {
                                                                             // Sales tax is read again from the invoice and
                                                                             // converted to decimal. If it is missing, the field
                                                                             // is left as it was.
                                                                             newCst.Fields[qb_s_SalesTax, true] = Convert.ToDecimal(pRet.SalesTaxTotal.GetValue());
                                                                         }
                                                                         catch
                                                                         {
                                                                         }

                                                                         try
                                                                         {
                                                                             // Always written, because q_BalRemain has a value
                                                                             // even when QuickBooks omitted it: 0.0 in that case.
                                                                             newCst.Fields[qb_s_BalanceRemaining, true] = Convert.ToDecimal(q_BalRemain);
                                                                         }
                                                                         catch
                                                                         {
                                                                         }

                                                                         // Each date is written only when it differs from the
                                                                         // sentinel set at the top. This keeps an existing
                                                                         // stored date from being replaced when QuickBooks
                                                                         // omits it.
                                                                         if (dtDue != System.Convert.ToDateTime("1/1/1980"))
                                                                              newCst.Fields[qb_s_DueDate, true] = dtDue;
                                                                         if (dtMod != System.Convert.ToDateTime("1/1/1980"))
                                                                              newCst.Fields[qb_s_DateModified, true] = dtMod;
                                                                         if (dtDate != System.Convert.ToDateTime("1/1/1980"))
                                                                              newCst.Fields[qb_s_Date, true] = dtDate;

                                                                         // Type and number are written unconditionally. For
                                                                         // example, a debit stores "D", and an invoice whose
                                                                         // type could not be read stores an empty type.
                                                                         newCst.Fields[qb_s_Type, true] = strType;
                                                                         newCst.Fields[qb_s_Number, true] = q_RefNum;

                                                                         try
                                                                         {
                                                                             // The total from the subtotal and tax step: 108.25
                                                                             // in the earlier example, or 0 if neither read
                                                                             // succeeded.
                                                                             newCst.Fields[qb_s_Amount, true] = Convert.ToDecimal(q_CurrentBal);
                                                                         }
                                                                         catch
                                                                         {
                                                                         }

                                                                         // These five assignments are not wrapped. If any of
                                                                         // them throws, the rest of the record, including
                                                                         // Update, is skipped for this invoice.
                                                                         newCst.Fields[qb_s_Terms, true] = q_Terms;
                                                                         newCst.Fields[qb_s_ShipVia, true] = q_ShipMeth;
                                                                         newCst.Fields[qb_s_Rep, true] = q_SalesRep;
                                                                         newCst.Fields[qb_s_PO, true] = q_PONumber;
                                                                         newCst.Fields[qb_s_Class, true] = q_TxnClass;
                                                                         try
                                                                         {
                                                                             // Stores the TxnID, the same value handed to
                                                                             // FindChangedInvoice for this invoice.
                                                                             newCst.Fields[qb_s_InvoiceID, true] = pRet.TxnID.GetValue();
                                                                         }
                                                                         catch
                                                                         {
                                                                         }

                                                                         // The multi-line column strings are written as
                                                                         // built, including their start value and trailing
                                                                         // newline. Row n of each column corresponds to the
                                                                         // same line item.
                                                                         newCst.Fields[qb_d_ItemDesc, true] = q_s_ItemDesc_line;
                                                                         newCst.Fields[qb_d_ItemNum, true] = q_s_ItemNum_line;
                                                                         newCst.Fields[qb_d_Qty, true] = q_s_Qty_line;
                                                                         newCst.Fields[qb_d_Price, true] = q_s_Price_line;
                                                                         newCst.Fields[qb_d_Amount, true] = q_s_Amount_line;
                                                                         newCst.Fields[qb_d_UM, true] = q_s_UM_line;
                                                                         newCst.Fields[qb_s_CustomerName, true] = q_CustName;

                                                                         try
                                                                         {
                                                                             // The five custom columns share one try, so a
                                                                             // failure on one column skips the remaining ones but
                                                                             // still lets the record save.
                                                                             newCst.Fields[qb_d_Custom1, true] = q_s_Custom1;
                                                                             newCst.Fields[qb_d_Custom2, true] = q_s_Custom2;
                                                                             newCst.Fields[qb_d_Custom3, true] = q_s_Custom3;
                                                                             newCst.Fields[qb_d_Custom4, true] = q_s_Custom4;
                                                                             newCst.Fields[qb_d_Custom5, true] = q_s_Custom5;
                                                                         }
                                                                         catch
                                                                         {
                                                                         }
                                                                         
                                                                         try 
                                                                         {
                                                                              // qb_d_isActive receives "Yes" for a pending invoice
                                                                              // and "No" otherwise. If IsPending cannot be read,
                                                                              // the field is left untouched.
                                                                              if (pRet.IsPending.GetValue())
                                                                                   newCst.Fields[qb_d_isActive, true] = "Yes";
                                                                              else
                                                                                   newCst.Fields[qb_d_isActive, true] = "No";
                                                                         }
                                                                         catch
                                                                         {
                                                                         }
                                                                         
                                                                         try
                                                                         {
                                                                             // The memo is taken from the invoice directly and
                                                                             // left unchanged when absent, unlike the option
                                                                             // fields, which fall back to XMLNull.
                                                                             newCst.Fields[qb_Memo, true] = pRet.Memo.GetValue();
                                                                         }
                                                                         catch
                                                                         {
                                                                         }
 
                                                                         try
                                                                         {
                                                                             // Each bill address part defaults to an empty
                                                                             // string, so a missing part leaves a gap in the
                                                                             // formatted text instead of failing the whole
                                                                             // address.
                                                                             string BillAddrAddr1 = "";
                                                                             try
                                                                             {
                                                                                  BillAddrAddr1 = pRet.BillAddress.Addr1.GetValue();
                                                                             }
                                                                             catch
                                                                             {
                                                                             }
                                                                             string BillAddrAddr2 = "";
                                                                             try
                                                                             {
                                                                                  BillAddrAddr2 = pRet.BillAddress.Addr2.GetValue();
                                                                             }
                                                                             catch
                                                                             {
                                                                             }
                                                                             string BillAddrAddr3 = "";
                                                                             try
                                                                             {
                                                                                  BillAddrAddr3 = pRet.BillAddress.Addr3.GetValue();
                                                                             }
                                                                             catch
                                                                             {
                                                                             }

                                                                             string BillAddrAddr4 = "";
                                                                             try
                                                                             {
                                                                                  BillAddrAddr4 = pRet.BillAddress.Addr4.GetValue();
                                                                             }
                                                                             catch
                                                                             {
                                                                             }

                                                                             string BillAddrCity = "";
                                                                             try
                                                                             {
                                                                                  BillAddrCity = pRet.BillAddress.City.GetValue();
                                                                             }
                                                                             catch
                                                                             {
                                                                             }

                                                                             string BillAddrState = "";
                                                                             try
                                                                             {
                                                                                  BillAddrState = pRet.BillAddress.State.GetValue();
                                                                             }
                                                                             catch
                                                                             {
                                                                             }

                                                                             string BillAddrZip = "";
                                                                             try
                                                                             {
                                                                                  BillAddrZip = pRet.BillAddress.PostalCode.GetValue();
                                                                             }
                                                                             catch
                                                                             {
                                                                             }

                                                                             string BillAddrCountry = "";
                                                                             try
                                                                             {
                                                                                  BillAddrCountry = pRet.BillAddress.Country.GetValue();
                                                                             }
                                                                             catch
                                                                             {
                                                                             }

                                                                             // Written only when a city is present. For example,
                                                                             // parts A1, A2, A3, City, ST, Zip and Country
                                                                             // produce "A1", a line break, then "A2 A3 City, ST
                                                                             // Zip  Country", with single spaces around the break
                                                                             // and double spaces before zip and country.
                                                                             if (BillAddrCity != "")
                                                                                  newCst.Fields[qb_d_Bill, true] = string.Format("{0} {1} {2} {3} {4}, {5}  {6}  {7}", BillAddrAddr1, Environment.NewLine, BillAddrAddr2, BillAddrAddr3, BillAddrCity, BillAddrState, BillAddrZip, BillAddrCountry);

                                                                         }
                                                                         catch
                                                                         {
                                                                         };

                                                                         try
                                                                         {
                                                                             // The ship address follows the same pattern as the
                                                                             // bill address, with its own catch, so a failure
                                                                             // here does not affect the bill address already set.
                                                                             string ShipAddrAddr1 = "";
                                                                             try
                                                                             {
                                                                                  ShipAddrAddr1 = pRet.ShipAddress.Addr1.GetValue();
                                                                             }
                                                                             catch
                                                                             {
                                                                             }

                                                                             string ShipAddrAddr2 = "";
                                                                             try
                                                                             {
                                                                                  ShipAddrAddr2 = pRet.ShipAddress.Addr2.GetValue();
                                                                             }
                                                                             catch
                                                                             {
                                                                             }

                                                                             string ShipAddrAddr3 = "";
                                                                             try
                                                                             {
                                                                                  ShipAddrAddr3 = pRet.ShipAddress.Addr3.GetValue();
                                                                             }
                                                                             catch
                                                                             {
                                                                             }

                                                                             string ShipAddrAddr4 = "";
                                                                             try
                                                                             {
                                                                                  ShipAddrAddr4 = pRet.ShipAddress.Addr4.GetValue();
                                                                             }
                                                                             catch
                                                                             {
                                                                             }

                                                                             string ShipAddrCity = "";
                                                                             try
                                                                             {
                                                                                  ShipAddrCity = pRet.ShipAddress.City.GetValue();
                                                                             }
                                                                             catch
                                                                             {
                                                                             }

                                                                             string ShipAddrState = "";
                                                                             try
                                                                             {
                                                                                  ShipAddrState = pRet.ShipAddress.State.GetValue();
                                                                             }
                                                                             catch
                                                                             {
                                                                             }

                                                                             string ShipAddrZip = "";
                                                                             try
                                                                             {
                                                                                  ShipAddrZip = pRet.ShipAddress.PostalCode.GetValue();
                                                                             }
                                                                             catch
                                                                             {
                                                                             }

                                                                             string ShipAddrCountry = "";
                                                                             try
                                                                             {
                                                                                  ShipAddrCountry = pRet.ShipAddress.Country.GetValue();
                                                                             }
                                                                             catch
                                                                             {
                                                                             }

                                                                             // As with the bill address, no city means the ship
                                                                             // field is not written, so a stored ship address
                                                                             // survives an invoice with no city.
                                                                             if (ShipAddrCity != "")
                                                                                  newCst.Fields[qb_d_Ship, true] = string.Format("{0} {1} {2} {3} {4}, {5}  {6}  {7}", ShipAddrAddr1, Environment.NewLine, ShipAddrAddr2, ShipAddrAddr3, ShipAddrCity, ShipAddrState, ShipAddrZip, ShipAddrCountry);
                                                                         }
                                                                         catch
                                                                         { }

                                                                              // Incremented before Update, so the count includes
                                                                              // records whose Update then throws.
                                                                              iCnt = iCnt + 1;
                                                                         // Commits the new or changed record. This single
                                                                         // call persists all the field assignments made
                                                                         // above.
                                                                         newCst.Update();
                                                                         
                                                                    }
                                                                    catch
                                                                    {
                                                                         // Reached when a field write or Update fails. The
                                                                         // dialog shows the invoice number when
                                                                         // ShowErrorDialogs is set, and processing moves on
                                                                         // to the next invoice either way.
                                                                         if (ShowErrorDialogs)
                                                                         {
                                                                              MessageBox.Show(String.Format("Error saving to Txn Number {0}", pRet.RefNumber.GetValue()));
                                                                         }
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
               catch (System.Exception e)
               {
                    // Only failures outside the per-item catches, such as the first request, end
                    // up here, and they are logged.
                    logger.Log(e.ToString());
               }
          }
     }
}
