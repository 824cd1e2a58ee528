/*
 * Pulls received-payment transactions from QuickBooks with a qbXML query and stores each one in
 * Act as a custom sub-entity record linked to matching contacts. SoloPayment sends the query built
 * from caller-supplied filter text, then pages through the results with iterator continuation
 * requests on the same session manager. For each payment it resolves the customer ListID to Act
 * contacts, optionally rolling child jobs up to their parent. It then calls
 * CheckExistingEntrySolo, whose result together with the shared ExistFlag field decides whether to
 * create a record, rewrite an existing one or only refresh its contacts. Exceptions are caught at
 * every level, so a failing record is skipped and a failed continuation ends paging.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;
using Keystroke.InteropQBFC8;
using Act.UI;
using Act.Framework.Lookups;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using Act.Framework.CustomEntities;
using Act.Shared.Collections;
using System.Net.Http;
using Newtonsoft.Json;

namespace QBImportTable
{
    public partial class Import : Form
    {
        /// <summary>
        /// SOManager both creates new payment entities and is handed to CheckExistingEntrySolo for
        /// matching, and sessionManager must already hold an open QuickBooks session. Date1 and
        /// Date2 are spliced into the request as raw text. The method returns nothing, and all
        /// outcomes show only through lbl_status and the records written.
        /// </summary>
        public void SoloPayment(CustomSubEntityManager<CustomSubEntity> SOManager, string Date1, string Date2, QBSessionManager sessionManager)
        {
            try
            {

                // DoEvents pumps pending window messages so the label repaints before the blocking
                // QuickBooks call.
                lbl_status.Text = "Getting Solo Payment List ...";
                Application.DoEvents();
                IMsgSetRequest mrq;

                mrq = QBCore.NewQBMsgSetRequest(sessionManager, 6);
                mrq.Attributes.OnError = ENRqOnError.roeRollback;
                IMsgSetResponse mresult;
                // Date1 and Date2 go in verbatim between the opening and closing query tags, so
                // together they must form valid filter elements. This first request carries no
                // iterator attribute.
                string mprefix = QBCore.QBXMLVersion + "<QBXML><QBXMLMsgsRq onError=\"stopOnError\"><ReceivePaymentQueryRq>";
                string mpostfix = "</ReceivePaymentQueryRq></QBXMLMsgsRq></QBXML>";
                string mpassed = mprefix + Date1 + Date2 + mpostfix;
                mresult = sessionManager.DoRequestsFromXMLString(mpassed);
                IResponseList mproto = mresult.ResponseList;
                // first is declared outside the for loop, so only the very first response gets the
                // unconditional pass; later responses in the list are processed only while their
                // remaining count is above zero.
                bool first = true;
                int SubsCounter = 0;
                // The loop bound reads mproto on every pass, and mproto is replaced by each
                // continuation page below, so after paging the bound is the size of the last
                // page's list.
                for (int i = 0; i <= mproto.Count - 1; i++)
                {
                    try
                    {
                        IResponse mres = mproto.GetAt(i);
                        // The iterator ID is captured once from the original response and reused
                        // for every continuation of it.
                        string IteratorItemGuid = mres.iteratorID;
                        // The first pass processes the response already in hand. After that each
                        // pass fetches the next page while QuickBooks reports records remaining,
                        // for example 2 passes when the first page leaves one page remaining.
                        while (first || mres.iteratorRemainingCount > 0)
                        {
                            if (!first)
                            {
                                try
                                {
                                    // The continuation prefix is rebuilt on every page, inside the
                                    // same envelope as the first request and with the same date text,
                                    // with the iterator GUID as iteratorID and the previous response's
                                    // request ID as requestID.
                                    mprefix = QBCore.QBXMLVersion + "<QBXML><QBXMLMsgsRq onError=\"stopOnError\">" + string.Format("<ReceivePaymentQueryRq " + "iterator=\"Continue\" iteratorID=\"{0}\" requestID=\"{1}\">", IteratorItemGuid, mres.RequestID);
                                    mpostfix = "</ReceivePaymentQueryRq></QBXMLMsgsRq></QBXML>";
                                    mpassed = mprefix + Date1 + Date2 + mpostfix;
                                    mresult = sessionManager.DoRequestsFromXMLString(mpassed);
                                    mproto = mresult.ResponseList;
                                    // Only the first response of each continuation page is
                                    // processed, and it replaces mres, so the next loop test reads
                                    // that page's remaining count.
                                    mres = mproto.GetAt(0);
                                }
                                catch
                                {
                                    // A failed continuation ends paging for this response instead
                                    // of retrying, so the rest of the query's results are not
                                    // loaded.
                                    break;
                                }
                            }
                            if (first)
                                first = false;
                            // The status shows how many records QuickBooks still holds beyond the
                            // current page, not a running total.
                            lbl_status.Text = "Loading " + mres.iteratorRemainingCount.ToString();
                            Application.DoEvents();
                            try
                            {
                                // Responses without a detail list, such as an empty result, are
                                // skipped without error.
                                if (mres.Detail is null == false)
                                {
                                    int m_type = mres.Type.GetValue();
                                    // Only responses whose type value equals 1093 are cast to the
                                    // payment return list; any other response type falls through
                                    // untouched.
                                    if (m_type == 1093)
                                    {
                                        IReceivePaymentRetList mretList = (IReceivePaymentRetList)mres.Detail;
                                        for (int m = 0; m <= mretList.Count - 1; m++)
                                        {
                                            try
                                            {
                                                IReceivePaymentRet mret = mretList.GetAt(m);
                                                // The date 1/2/1900 is a sentinel for "not read".
                                                // Both this value and the later comparisons parse
                                                // the same string under the current culture, so the
                                                // equality check stays consistent whichever way the
                                                // day and month are read.
                                                DateTime Modified = Convert.ToDateTime("1/2/1900");
                                                DateTime TxnDate = Convert.ToDateTime("1/2/1900");
                                                try
                                                {
                                                    Modified = mret.TimeModified.GetValue();
                                                }
                                                catch
                                                {
                                                }

                                                try
                                                {
                                                    TxnDate = mret.TxnDate.GetValue();
                                                }
                                                catch
                                                {
                                                }

                                                // Despite its name, QBEditSequence holds the
                                                // payment's customer ListID in both branches below
                                                // and is the key for every contact lookup.
                                                string QBEditSequence = "";
                                                ContactList contacts = null;
                                                //Contact data
                                                //In QB terminology the customer is called a customer
                                                //we have to look up the contact by either finding them by their
                                                //QBID and ListID. If the contact ID (ListID) does not match any of the 
                                                //custoemrs, then we do a second lookup to see if the QBID (ParentListID) 
                                                //exists and if they do we use that contact. The reason is because in 
                                                //QBs the users may enter the child names with different names and we 
                                                //want to rollup those differences so the records match in Act.  We 
                                                //want the records to rollup to the parents, hence we do the 2nd lookup

                                                if (QBCore.pref_VendorRollup == true)
                                                {
                                                    string parentID = "";
                                                    try
                                                    {
                                                        try
                                                        {
                                                            // A payment with no readable customer ListID is
                                                            // skipped because nothing can link it to a contact.
                                                            QBEditSequence = mret.CustomerRef.ListID.GetValue();
                                                        }
                                                        catch
                                                        {
                                                            //No customer found so we skip this record
                                                            continue;
                                                        }
                                                        //finding by contactID, which is the listid
                                                        CriteriaColumn ParID = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.QB_ParentQBID);
                                                        CriteriaColumn QBID = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
                                                        ContactLookup contactLookup;
                                                        Criteria[] criteria =
                                                        {
                                                        new Criteria(LogicalOperator.None, 0, 0, QBID, OperatorEnum.EqualTo, QBEditSequence)
                                                        };
                                                        // The first lookup matches contacts whose QuickBooks
                                                        // internal ID field equals the customer ListID
                                                        // exactly.
                                                        contactLookup = actApplication.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                        contacts = contactLookup.GetContacts(null);
                                                        if (contacts.Count > 0)
                                                        {
                                                            try
                                                            {                  //check to see if we are a parent or child
                                                                // The record type is read only to see whether the
                                                                // read throws. A missing value triggers
                                                                // UpdateQBIDType to fill the type in from the job or
                                                                // parent fields, and any failure there is ignored.
                                                                string recordType = QBCore.QB_RecordType.GetValue(contacts[0]).ToString();
                                                            }
                                                            catch
                                                            {                                        // it wasn't list type as part of the data, update it based on jobs or parent fields
                                                                try
                                                                {
                                                                    UpdateQBIDType(QBEditSequence, contacts);
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }

                                                            try
                                                            {
                                                                // The parent ID comes from the first matched contact
                                                                // only. If it cannot be read, parentID stays empty
                                                                // and no rollup lookup happens.
                                                                parentID = QBCore.QB_ParentQBID.GetValue(contacts[0]).ToString();
                                                            }
                                                            catch
                                                            {
                                                                // no parent id
                                                            }
                                                        }
                                                        //We have a parentID so we need to do another lookup and add the contact to the found customer/job list
                                                        //it is either of the id's that we are looking for as the parent or the child
                                                        if (parentID != "")
                                                        {
                                                            // The Or criterion joins the two ID tests, so both
                                                            // child and parent contacts are returned. For
                                                            // example, a payment for job ListID "J1" under
                                                            // parent "P1" ends up linked to the contacts with
                                                            // internal ID J1 or P1.
                                                            criteria = new[]
                                                            {
                                                            new Criteria(LogicalOperator.Or, 0, 0, QBID, OperatorEnum.EqualTo, QBEditSequence),
                                                            new Criteria(LogicalOperator.None, 0, 0, QBID, OperatorEnum.EqualTo, parentID)
                                                        };
                                                            contactLookup = actApplication.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                            contacts = contactLookup.GetContacts(null);
                                                        }

                                                        //we didn't find a match, so do something based on some settings
                                                        if (contacts.Count == 0)
                                                        {
                                                            try
                                                            {
                                                                // As a fallback when no contact matched, multi-level
                                                                // job mode resolves the ListID through
                                                                // QBListBrokenChild. Otherwise the ListID is turned
                                                                // into a QuickBooks customer name, which is then
                                                                // matched against Act.
                                                                if (QBCore.pref_MultiLevelJobs)
                                                                {
                                                                    contacts = QBListBrokenChild(QBEditSequence);
                                                                }
                                                                else
                                                                {
                                                                    string QBCustomerName = "";
                                                                    QBCustomerName = QBCustomerLookupByID(QBEditSequence);
                                                                    contacts = ActCustomerLookupByID(QBCustomerName);
                                                                }

                                                                // continue here moves on to the next payment in the
                                                                // page, so unmatched payments are never written.
                                                                if (contacts.Count == 0)
                                                                {
                                                                    //full stop since we didn't find a match
                                                                    continue;
                                                                }
                                                            }
                                                            catch
                                                            {
                                                                // A failure in either fallback lookup also skips the
                                                                // payment rather than writing it with no contacts.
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
                                                    // Without rollup, only an exact internal-ID match
                                                    // counts. There is no parent lookup or fallback, so
                                                    // a payment whose customer has no matching contact
                                                    // is skipped.
                                                    try
                                                    {
                                                        QBEditSequence = (mret.CustomerRef.ListID.GetValue());
                                                    }
                                                    catch
                                                    {
                                                        //No customer found so we skip this record
                                                        continue;
                                                    }

                                                    CriteriaColumn QBID = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
                                                    ContactLookup contactLookup;
                                                    Criteria[] criteria =
                                                {
                                            new Criteria(LogicalOperator.None, 0, 0, QBID, OperatorEnum.EqualTo, QBEditSequence)
                                        };
                                                    contactLookup = actApplication.ActFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                    contacts = contactLookup.GetContacts(null);
                                                    if (contacts.Count == 0)
                                                    {
                                                        continue;
                                                    }
                                                }

                                                string Type = "";
                                                try
                                                {
                                                    Type = mret.Type.GetValue().ToString();
                                                }
                                                catch
                                                {
                                                }
                                                // Type values 0 and 1 get text labels. Any other
                                                // value is stored as its raw text, and a failed read
                                                // leaves it empty.
                                                if (Type == "0")
                                                    Type = "Purchase";
                                                else if (Type == "1")
                                                    Type = "Bill";
                                                string Num = "";
                                                try
                                                {
                                                    Num = mret.RefNumber.GetValue();
                                                }
                                                catch
                                                {
                                                }

                                                double Amount = 0;
                                                try
                                                {
                                                    Amount = mret.TotalAmount.GetValue();
                                                }
                                                catch
                                                {
                                                    Amount = 0;
                                                }

                                                string Ship = "";
                                                string CustomerName = "";
                                                try
                                                {
                                                    CustomerName = mret.CustomerRef.FullName.GetValue();
                                                }
                                                catch
                                                {
                                                }
                                                double BalanceRemaining = 0;
                                                try
                                                {
                                                    // The unused amount is stored negated, so a payment
                                                    // with 40.00 left unapplied records a balance
                                                    // remaining of -40.00. The same negated value is
                                                    // passed as text to the existence check.
                                                    BalanceRemaining = mret.UnusedPayment.GetValue() * -1;
                                                }
                                                catch
                                                {
                                                    BalanceRemaining = 0;
                                                }

                                                // these are used by items, not these type of records, but we are trying to simplify the import process by always checking INCLUDELINEITEMS and treating the records as an object type
                                                string Terms = "";
                                                string Via = "";
                                                string Rep = "";
                                                string po = "";
                                                string classname = "";
                                                string Memo = "";
                                                try
                                                {
                                                    Memo = mret.Memo.GetValue();
                                                }
                                                catch
                                                {
                                                    Memo = "";
                                                }
                                                // These item-detail values stay empty for payments
                                                // but are still written below, so payment records
                                                // get the same field set as line-item records.
                                                string description = "";
                                                string sn = "";
                                                string qty = "";
                                                string total = "";
                                                string price = "";
                                                string uom = "";

                                                //this is used when we search to see if that order already exists
                                                ExistFlag = -1;
                                                // ExistFlag was reset to -1 just before, so a value
                                                // left from the previous payment cannot drive this
                                                // one. It is read after CheckExistingEntrySolo
                                                // returns, and if it is still -1 or holds any other
                                                // unhandled value, nothing is written.
                                                try
                                                {
                                                    CustomSubEntity myEntityToPass;
                                                    //we use the string that we will be replacing later so things line up and we are comparing to empty strings for these items in this case
                                                    myEntityToPass = CheckExistingEntrySolo(Convert.ToString(BalanceRemaining), Modified, mret.TxnID.GetValue(), contacts, SOManager);

                                                    // Flag 3 leaves the matched record's data alone and
                                                    // only relinks contacts. The replacement happens
                                                    // just when the number of linked contacts differs,
                                                    // so a record with the same count but different
                                                    // contacts is kept as is.
                                                    if (ExistFlag == 3)
                                                    {
                                                        //check to see if Customer is same, replace if not
                                                        try
                                                        {
                                                            ContactList mycon = myEntityToPass.GetContacts(null);
                                                            if (contacts.Count != mycon.Count)
                                                            {
                                                                myEntityToPass.SetContacts(contacts);
                                                                myEntityToPass.Update();
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                    else if (ExistFlag == 1 || ExistFlag == 2)
                                                    {
                                                        CustomSubEntity myEntity;
                                                        // Flag 1 creates a fresh entity from SOManager. Flag
                                                        // 2 overwrites every field below on the entity the
                                                        // check returned.
                                                        if (ExistFlag == 1)
                                                            myEntity = SOManager.CreateCustomEntity();
                                                        else
                                                            myEntity = myEntityToPass;

                                                        // Contacts are set before the fields, so a failure
                                                        // while writing fields still leaves the link in
                                                        // place, although Update is then skipped by the
                                                        // catch.
                                                        myEntity.SetContacts(contacts);
                                                        try
                                                        {
                                                            try
                                                            {
                                                                // Ship is always empty here, so the conversion
                                                                // throws and the catch leaves the ship date field
                                                                // unset.
                                                                myEntity.Fields[QBCore.qb_s_ShipDate, true] = Convert.ToDateTime(Ship);
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            try
                                                            {
                                                                // Payments carry no sales tax, so the field is
                                                                // written as zero to keep the record shape uniform.
                                                                myEntity.Fields[QBCore.qb_s_SalesTax, true] = Convert.ToDecimal(0);
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            try
                                                            {
                                                                myEntity.Fields[QBCore.qb_s_BalanceRemaining, true] = Convert.ToDecimal(BalanceRemaining);
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            // Sentinel dates are skipped so an unreadable
                                                            // timestamp never overwrites a stored date with
                                                            // 1900.
                                                            if (Modified != Convert.ToDateTime("1/2/1900"))
                                                                myEntity.Fields[QBCore.qb_s_DateModified, true] = Modified;
                                                            if (TxnDate != Convert.ToDateTime("1/2/1900"))
                                                                myEntity.Fields[QBCore.qb_s_Date, true] = TxnDate;
                                                            myEntity.Fields[QBCore.qb_s_Type, true] = Type;
                                                            myEntity.Fields[QBCore.qb_s_Number, true] = Num;
                                                            try
                                                            {
                                                                myEntity.Fields[QBCore.qb_s_Amount, true] = Convert.ToDecimal(Amount);
                                                            }
                                                            catch
                                                            {
                                                            }
                                                            myEntity.Fields[QBCore.qb_s_Terms, true] = Terms;
                                                            myEntity.Fields[QBCore.qb_s_ShipVia, true] = Via;
                                                            myEntity.Fields[QBCore.qb_s_Rep, true] = Rep;
                                                            myEntity.Fields[QBCore.qb_s_PO, true] = po;
                                                            myEntity.Fields[QBCore.qb_s_Class, true] = classname;
                                                            //added 2/21/2020 for the invoice external id planning
                                                            try
                                                            {
                                                                // The QuickBooks transaction ID is stored as the
                                                                // external invoice ID. It is the same ID handed to
                                                                // CheckExistingEntrySolo, so a later run can find
                                                                // this record again.
                                                                myEntity.Fields[QBCore.qb_s_InvoiceID, true] = mret.TxnID.GetValue();
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            //added this 12/17/15 for featurerequest
                                                            myEntity.Fields[QBCore.qb_d_ItemDesc, true] = description;
                                                            // All item-detail fields receive the empty strings
                                                            // set earlier, which blanks any value a flag-2
                                                            // record held before.
                                                            myEntity.Fields[QBCore.qb_d_ItemNum, true] = sn;
                                                            myEntity.Fields[QBCore.qb_d_Qty, true] = qty;
                                                            myEntity.Fields[QBCore.qb_d_Price, true] = price;
                                                            myEntity.Fields[QBCore.qb_d_Amount, true] = total;
                                                            myEntity.Fields[QBCore.UnitOfMeasureField, true] = uom;

                                                            //customername
                                                            myEntity.Fields[QBCore.qb_s_CustomerName, true] = CustomerName;
                                                            // The counter is bumped before Update, so it counts
                                                            // records attempted, including ones whose save then
                                                            // throws.
                                                            SubsCounter += 1;

                                                            // Update saves the entity. An exception here is
                                                            // swallowed by the catch below, and the loop goes on
                                                            // to the next payment.
                                                            myEntity.Update();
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
