/*
 * Builds two in-memory caches and finds stored invoices: it reads account numbers from Act
 * contacts, reads active customers from QuickBooks, and lists in a grid the QuickBooks customers
 * that no Act contact holds yet. BuildCacheActData fills CCache from every Act contact through
 * MatchNameField. BuildCacheQBData then fills QBCache from a QuickBooks customer query and checks
 * each entry against CCache, so the Act cache must be built first because the comparison reads
 * CCache.Length. FindChangedInvoice and FindInvoiceByIdAndDate look up an invoice among a
 * contact's custom sub-entities and report the result through the shared SaveMode field: 1 when
 * not found, 2 when the stored record needs updating, 3 when it is current. ClearQBItems deletes
 * every Act product.
 */
using System;
using System.Data;
using System.Linq;
using System.ServiceProcess;

using System.Data.SqlClient;
using System.Windows.Forms;
using System.Windows;
using System.Timers;

using Act.Shared.Collections;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;

using Keystroke.InteropQBFC8;


namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {

        /// <summary>
        /// Searches only the first contact in ctcsx and returns the first sub-entity whose invoice
        /// ID field matches InvoiceID. SaveMode tells the caller what the return value means.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private CustomSubEntity FindChangedInvoice(string BalanceRemaining, DateTime DateModified, string InvoiceID, ContactList ctcsx, CustomSubEntityManager<CustomSubEntity> mgr)
        {

            SaveMode = 1;

            try
            {
                CustomEntityList<CustomSubEntity> customSubEntities;
                // If ctcsx is empty, ctcsx[0] throws, and the outer catch returns null with
                // SaveMode 1.
                customSubEntities = mgr.GetCustomSubEntities(ctcsx[0], null);

                for (int i= 0; i <customSubEntities.Count;i++)
                {

                    // This is a plain string equality test, so IDs that differ only in format,
                    // such as "100" and "0100", do not match.
                    if (customSubEntities[i].Fields[qb_s_InvoiceID, true].ToString() == InvoiceID)
                    {

                        try
                        {
                            // The balance test runs before the date test, so a different balance
                            // marks the record as changed even when the dates are equal. For
                            // example, stored "250.00" against incoming "200.00" returns the
                            // record with SaveMode 2. If reading the balance throws, the empty
                            // catch falls through to the date test.
                            if (customSubEntities[i].Fields[qb_s_BalanceRemaining, true].ToString() != BalanceRemaining)
                            {
                                SaveMode = 2;
                                return customSubEntities[i];
                            }
                        }
                        catch { }



                        // A stored date older than DateModified gives SaveMode 2. For example,
                        // stored 1 March against incoming 2 March gives 2, while an equal or newer
                        // stored date gives 3. If the stored date cannot be parsed, Convert
                        // throws, and the outer catch reports the invoice as not found.
                        if (Convert.ToDateTime(customSubEntities[i].Fields[qb_s_DateModified, true].ToString()) < DateModified)
                        {
                            SaveMode = 2;
                            return customSubEntities[i];
                        }

                        SaveMode = 3;
                        return customSubEntities[i];

                    }
                }

                // No sub-entity carried the ID, so SaveMode 1 tells the caller to create a new
                // record.
                SaveMode = 1;


                return null;
            }
            catch
            {

                // Any failure, including a missing field, is reported exactly like "not found".
                SaveMode = 1;

                return null;

            }



        }


        /// <summary>
        /// Works like FindChangedInvoice without the balance test, so only the modification date
        /// decides between SaveMode 2 and 3.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private CustomSubEntity FindInvoiceByIdAndDate(DateTime DateModified, string InvoiceID, ContactList ctcsx, CustomSubEntityManager<CustomSubEntity> mgr)
        {

            SaveMode = 1;

            try
            {
                CustomEntityList<CustomSubEntity> customSubEntities;
                customSubEntities = mgr.GetCustomSubEntities(ctcsx[0], null);

                for (int i = 0; i < customSubEntities.Count; i++)
                {
                    if (customSubEntities[i].Fields[qb_s_InvoiceID, true].ToString() == InvoiceID)
                    {

                        // A stored date that cannot be parsed throws here and sends a matching
                        // invoice to the catch, which reports it as not found.
                        if (Convert.ToDateTime(customSubEntities[i].Fields[qb_s_DateModified, true].ToString()) < DateModified)
                        {
                            SaveMode = 2;
                            return customSubEntities[i];
                        }

                        SaveMode = 3;
                        return customSubEntities[i];

                    }
                }

                SaveMode = 1;
                return null;
            }
            catch
            {
                SaveMode = 1;
                return null;
            }



        }


        /// <summary>
        /// Logs a looked-up message and then deletes every product returned by GetProducts(null),
        /// passing one single-element array per DeleteProducts call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearQBItems()
        {

            logger.Log((string)LookupString(2194));

            ProductList prods = actFramework.Products.GetProducts(null);

            for (int i = 0; i < prods.Count; i++)
            {
                Product[] prod = new Product[1];
                prod[0] = prods[i];
                actFramework.Products.DeleteProducts(prod);
            }

        }


        /// <summary>
        /// Makes two passes over all Act contacts. The first pass reads and counts the non-empty
        /// account numbers. The second pass copies them into a CCache array of exactly that size.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void BuildCacheActData()
        {

            ContactList ctcs = actFramework.Contacts.GetContacts(null);

            logger.Log(this.GetType().Name + " - Total Active Records: " + ctcs.Count.ToString());

            #region Init ContactCache, Get total count of Active Contacts
            ContactCache[] ActCache = new ContactCache[ctcs.Count];

            int ActiveContacts = ctcs.Count;
            #endregion


            int i = 0;

            for (int x = 0; x < ActiveContacts; x++)
            {
                logger.Log(string.Format((string)LookupString(2314), x, ActiveContacts));

                try
                {
                    // The account number is whatever MatchNameField yields for the contact. If
                    // reading it throws, the contact gets "" and is left out of CCache.
                    ActCache[x].QBAccountNumber = MatchNameField.GetValue(ctcs[x]).ToString();
                }
                catch
                {
                    ActCache[x].QBAccountNumber = "";
                }

                if (!string.IsNullOrEmpty(ActCache[x].QBAccountNumber))
                {
                    i++;

                }
            }

            // For example, 10 contacts of which 7 have a value give CCache a length of 7, and the
            // second loop copies those 7 in contact order.
            CCache = new ContactCache[i];
            i = 0;

            for (int x = 0; x < ActiveContacts; x++)
            {
                if (ActCache[x].QBAccountNumber != "")
                {
                    CCache[i].QBAccountNumber = ActCache[x].QBAccountNumber;
                    i++;
                }
            }

        }
        
        
        
        
        /// <summary>
        /// Queries QuickBooks for customers, then makes three passes: one counts the customers, one
        /// fills QBCache, and one adds each unskipped customer missing from CCache to grid_QBBuild
        /// as a "New" row. Errors outside the inner catches are logged, and any rows already added
        /// stay in the grid.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void BuildCacheQBData(Keystroke.InteropQBFC8.QBSessionManager sessionManager)
        {
            try
            {

                #region QBDataQuery


                logger.Log(this.GetType().Name + " - Starting iResponses");

                // Builds the request for the UK edition at qbXML version 6.0.
                Keystroke.InteropQBFC8.IMsgSetRequest requestMsgSet = sessionManager.CreateMsgSetRequest("UK", 6, 0);

                // With roeContinue, QuickBooks goes on processing the remaining requests in the
                // set after one of them fails.
                requestMsgSet.Attributes.OnError = Keystroke.InteropQBFC8.ENRqOnError.roeContinue;



                Keystroke.InteropQBFC8.ICustomerQuery customerQry;
                customerQry = requestMsgSet.AppendCustomerQueryRq();
                customerQry.ORCustomerListQuery.CustomerListFilter.ActiveStatus.SetValue(Keystroke.InteropQBFC8.ENActiveStatus.asActiveOnly);

                // When CreateDayFilter is set, only customers modified between CreateDays days ago
                // and one day ahead are returned. For example, CreateDays = 7 gives a window from
                // seven days before now to tomorrow.
                if (CreateDayFilter)
                {
                    customerQry.ORCustomerListQuery.CustomerListFilter.FromModifiedDate.SetValue(DateTime.Now.AddDays((-1) * this.CreateDays), true);
                    customerQry.ORCustomerListQuery.CustomerListFilter.ToModifiedDate.SetValue(DateTime.Now.AddDays(1), true);

                }

                // responses2 and BuildresponseList are fields, so they still hold this query's
                // results after the method returns.
                responses2 = sessionManager.DoRequests(requestMsgSet);

                BuildresponseList = responses2.ResponseList;

                #endregion

                logger.Log(this.GetType().Name + " - Starting Cache Mapping");




                int i = 0, ii = 0;

                // The first pass only counts the customers in customer-query responses, so that
                // QBCache can be given exact size.
                for (ii = 0; ii <= BuildresponseList.Count - 1; ii++)
                {
                    IResponse response = BuildresponseList.GetAt(ii);

                    if (response.Detail != null)
                    {
                        int responseType = response.Type.GetValue();

                        if (responseType == (int)Keystroke.InteropQBFC8.ENResponseType.rtCustomerQueryRs)
                        {
                            Keystroke.InteropQBFC8.ICustomerRetList RetList = (Keystroke.InteropQBFC8.ICustomerRetList)response.Detail;

                            for (int w = 0; w <= RetList.Count - 1; w++)
                            {
                                i++;
                            }
                        }
                    }
                }




                ii = 0;
                QBCache = new QBAccountCache[i];
                i = 0;


                
                // The second pass fills QBCache in the same order, using i as the slot index. An
                // exception abandons the rest of that response and leaves its remaining slots at
                // their default values.
                for (ii = 0; ii <= BuildresponseList.Count - 1; ii++)
                {
                    try
                    {
                    IResponse response = BuildresponseList.GetAt(ii);

                    if (response.Detail != null)
                    {
                        int responseType = response.Type.GetValue();

                        if (responseType == (int)Keystroke.InteropQBFC8.ENResponseType.rtCustomerQueryRs)
                        {



                            Keystroke.InteropQBFC8.ICustomerRetList RetList = (Keystroke.InteropQBFC8.ICustomerRetList)response.Detail;

                            for (int w = 0; w <= RetList.Count - 1; w++)
                            {
                                Keystroke.InteropQBFC8.ICustomerRet CustomerRet = RetList.GetAt(w);




                                try
                                {
                                    // When IncludeJobs is false, a customer with a parent ListID
                                    // is marked SkipMe. If reading the parent reference throws,
                                    // the customer is kept.
                                    if (!IncludeJobs)
                                    {
                                        if (CustomerRet.ParentRef.ListID.GetValue() != "")
                                        {
                                            QBCache[i].SkipMe = true;
                                        }
                                    }


                                }
                                catch
                                {
                                    QBCache[i].SkipMe = false;
                                }



                                try
                                {
                                    // The type filter overrides the job decision. A type name
                                    // containing FilterType, compared in upper case, clears SkipMe
                                    // even for a child, so "retail" matches "WHOLESALE/RETAIL". A
                                    // non-matching type sets SkipMe. A type reference that cannot
                                    // be read also sets SkipMe. An empty type name leaves the
                                    // earlier value in place.
                                    if (FilterByType)
                                    {
                                        try
                                        {
                                            string CompareType = ((string)CustomerRet.CustomerTypeRef.FullName.GetValue()).ToUpper();

                                            if (!string.IsNullOrEmpty(CompareType))
                                            {
                                                if (CompareType.Contains(FilterType.ToUpper()))
                                                {
                                                    QBCache[i].SkipMe = false;
                                                }
                                                else
                                                {
                                                    QBCache[i].SkipMe = true;
                                                }
                                            }

                                        }
                                        catch
                                        {
                                            QBCache[i].SkipMe = true;
                                        }
                                    }
                                }
                                catch
                                {

                                }




                                try
                                {
                                    // The parent's ListID, or "" when the customer has no readable
                                    // parent.
                                    QBCache[i].ParentGuid = (string)CustomerRet.ParentRef.ListID.GetValue();
                                }
                                catch
                                {
                                    QBCache[i].ParentGuid = "";
                                }





                                try
                                {
                                // Subbed is true when there is no parent, and that case is
                                // labelled "Parent". A customer with a parent is labelled "Child".
                                bool Subbed = string.IsNullOrEmpty(QBCache[i].ParentGuid);

                                if (Subbed)
                                {
                                    QBCache[i].Type = "Parent";

                                }
                                else
                                {
                                    QBCache[i].Type = "Child";
                                }
                                }
                                catch
                                {
                                    QBCache[i].Type = "Parent";
                                }

                                try
                                {
                                    QBCache[i].Company = (string)CustomerRet.Name.GetValue();
                                }
                                catch
                                {
                                    QBCache[i].Company = "";
                                }


                                try
                                {
                                    // The full name comes from the Contact field. If that cannot
                                    // be read, it falls back to first and last name joined by a
                                    // space, and then to "".
                                    QBCache[i].Fullname = (string)CustomerRet.Contact.GetValue();
                                }
                                catch
                                {
                                    try
                                    {
                                        QBCache[i].Fullname = (string)(CustomerRet.FirstName.GetValue() + " " + CustomerRet.LastName.GetValue());

                                    }
                                    catch
                                    {
                                        QBCache[i].Fullname = "";
                                    }

                                }




                                try
                                {
                                    // The customer's ListID is the key compared against CCache
                                    // account numbers in the last pass.
                                    QBCache[i].QBAccountNumber = (string)CustomerRet.ListID.GetValue();
                                }
                                catch
                                {
                                    QBCache[i].QBAccountNumber = "";
                                }


                                i++;


                            }

                        }



                    }

                    }
                    catch { }
                }

                ii = 0;
                // The third pass checks each unskipped customer against every CCache entry, which
                // costs QBCache.Length × CCache.Length comparisons. A match means an Act contact
                // already holds this ListID.
                for(int x = 0;x < QBCache.Length; x++)
                {


                    bool AddToList = true;

                    if (QBCache[x].SkipMe)
                    {

                    }
                    else
                    {
                        // This loop reuses i, which is free again now that QBCache is filled.
                        for (i = 0; i < CCache.Length; i++)
                        {
                            string s = QBCache[x].QBAccountNumber;
                            try
                            {
                                    if (s == CCache[i].QBAccountNumber)
                                    {
                                        AddToList = false;
                                        break;

                                    }
                            }
                            catch { }

                        }

                        if (AddToList)
                        {

                                // Three kinds of customer are not shown: those with both name
                                // fields empty, those with both set to "N/A", and those without a
                                // ListID.
                                if (QBCache[x].Company == "" && QBCache[x].Fullname == "")
                                {

                                }
                                else if (QBCache[x].Company == "N/A" && QBCache[x].Fullname == "N/A")
                                {

                                }
                                else if (QBCache[x].QBAccountNumber == "")
                                {

                                }
                                else
                                {

                                    // Each row holds, in order: ListID, company, full name, status
                                    // "New", Parent/Child label and parent ListID.
                                    grid_QBBuild.Rows.Add(QBCache[x].QBAccountNumber, QBCache[x].Company, QBCache[x].Fullname, "New", QBCache[x].Type, QBCache[x].ParentGuid);
                                }

                         
                        }
                    }


                }




                logger.Log(this.GetType().Name + " - Finished Cache Mapping");

            }
            catch (Exception ex)
            {
                // This also catches a CCache that was never built, in which case only the log
                // records the failure.
                logger.Log((string)LookupString(2638) + ex.ToString());
            }

        }
    }


}
