/*
 * Builds an in-memory index of Act! records, then uses it to copy QuickBooks customer data onto
 * matching Act! contacts. It reads the contacts (every contact, or the list currently shown) and
 * all companies into the CCache and CompCache arrays, pairing each record's GUID with the text of
 * its "Account Number" field. It then opens a QuickBooks session through QBFC, sends one customer
 * query that also asks for custom fields, and closes the session before reading the reply. Each
 * returned customer's ListID is compared with the cached contact account numbers, and every match
 * is reloaded by GUID, given its QuickBooks name and Customer/Job type, and saved. When that
 * contact's "Sync Status" reads "0", custom fields, email, billing address, phones, terms, rep and
 * alternate contact are copied over and the contact is saved again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Act.Framework;
using Keystroke.InteropQBFC8;
using QBImportTable.Classes;

namespace QBImportTable
{
    public partial class Import : Form
    {
        /// <summary>
        /// Runs the whole QuickBooks-to-Act! pass on the UI thread, reporting progress through
        /// lbl_status, and returns nothing. Most failures are swallowed per field or per record
        /// rather than reported. NoInlining stops the JIT from inlining this method into a caller,
        /// so it always runs as its own stack frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ProcessQBToAct()
        {
            // aList, i and Count drive the contact cache pass. i is reused later as the index when
            // CCache is scanned for each QuickBooks customer, so its value after the first loop
            // has no meaning there.
            Act.Framework.Contacts.ContactList aList;
            Int32 i, Count;
            // Descriptor for the Act! contact field that holds each contact's QuickBooks ListID.
            // It is resolved once and read for every contact.
            Act.Framework.Contacts.ContactFieldDescriptor fdAccNumber;
            // cList, cCount and cfdAccNumber play the same roles for the company cache pass that
            // aList, Count and fdAccNumber play for contacts.
            Act.Framework.Companies.CompanyList cList;
            Int32 cCount;
            Act.Framework.Companies.CompanyFieldDescriptor cfdAccNumber;

            // QBFC objects for one request/response round trip. They are filled strictly in order:
            // session manager, then request set, then customer query, then response set and
            // response list.
            QBSessionManager rProcessSessionManager = null;
            ICustomerQuery CustomerQ = null;
            IMsgSetRequest requestMsgSet = null;
            IMsgSetResponse responseMsgSet = null;
            IResponseList responseMsgSetList = null;
            // aCount indexes the company pass. AcctNum is a scratch string shared by both cache
            // loops and holds only the latest value read.
            Int32 aCount; String AcctNum;
            // exitboolean is reset to false for each matched contact. It becomes true only when
            // that contact's Sync Status field reads "0", and it gates every sync step after the
            // first save.
            Boolean exitboolean;
            // CheckResult holds the parent ListID of a QuickBooks record, if it has one. CheckType
            // holds the "Job" or "Customer" label derived from it.
            String CheckResult, CheckType;

            //Get the Contacts List
            if (rad_AllContacts.Checked == true)
            {
                // Used when the all-contacts option is selected. The cast to ContactList lets the
                // result be indexed by position in the loop below.
                aList = (Act.Framework.Contacts.ContactList)actApplication.ActFramework.Contacts.GetContacts(null);
            }
            else
            {
                // Otherwise only the contact list currently shown in Act! is cached, so only those
                // contacts can ever be matched to QuickBooks customers.
                aList = (Act.Framework.Contacts.ContactList)actApplication.ApplicationState.CurrentContactList;
            }
            lbl_status.Text = "Getting Act! Count: " + aList.Count.ToString();
            // DoEvents processes pending window messages so the label change above repaints while
            // this long method holds the UI thread. The same pairing recurs throughout the method.
            Application.DoEvents();
            // One cache slot per contact, by position: CCache[i] describes aList[i]. With an empty
            // list the array has length zero and the loop below does not run.
            CCache = new ContactCache[aList.Count];
            //Get the count
            Count = aList.Count;
            //Define the Field
            fdAccNumber = (Act.Framework.Contacts.ContactFieldDescriptor)FindContactFieldByName("Account Number");
            // The inclusive upper bound Count - 1 visits every index from 0 to Count-1. For Count
            // = 3 it visits 0, 1 and 2.
            for (i = 0; i <= Count - 1; i++)
            {
                // Shows the zero-based index. The last of three contacts therefore displays as
                // "Contact: 2 / 3".
                lbl_status.Text = "Contact: " + i.ToString() + " / " + Count.ToString();
                Application.DoEvents();
                try
                {
                    // The GUID is stored as text and later turned back into a Guid to reload the
                    // contact. It is written before the account number, so it is kept even if the
                    // field read on the next line fails.
                    CCache[i].Guid = aList[i].ID.ToString();
                    // ToString on the field value throws when the value is null. Contacts with an
                    // empty Account Number therefore reach the catch below.
                    AcctNum = fdAccNumber.GetValue(aList[i]).ToString();
                    CCache[i].AccountNumber = AcctNum;
                }
                catch
                {
                    // A failed or empty read still leaves this slot with a non-null account number
                    // string. The GUID written above, if that step succeeded, is kept.
                    CCache[i].AccountNumber = "";
                }
            }

            //Get the Companies List
            cList = (Act.Framework.Companies.CompanyList)actApplication.ActFramework.Companies.GetCompanies(null);
            // The company pass mirrors the contact pass and fills CompCache from the full company
            // list.
            lbl_status.Text = "Getting Act! Count: " + cList.Count.ToString();
            Application.DoEvents();
            // CompCache[n] corresponds to cList[n], and the array length equals the company count
            // at the time of this read.
            CompCache = new CompanyCache[cList.Count];
            //Get the count
            cCount = cList.Count;
            //Define the custom account number
            cfdAccNumber = (Act.Framework.Companies.CompanyFieldDescriptor)FindCompanyFieldByName("Account Number");
            // Same inclusive bounds as the contact loop: indices 0 through cCount-1.
            for (aCount = 0; aCount <= cCount - 1; aCount++)
            {
                // Progress reads as index over total; the first of twelve companies shows
                // "Contact: 0 / 12".
                lbl_status.Text = "Contact: " + aCount.ToString() + " / " + cCount.ToString();
                Application.DoEvents();
                // UpdateMe is cleared before the try, so the flag is set even when the reads below
                // fail.
                CompCache[aCount].UpdateMe = false;
                try
                {
                    // As with contacts, the GUID text is stored first. The account number follows,
                    // and a null field value makes ToString throw into the catch.
                    CompCache[aCount].Guid = cList[aCount].ID.ToString();
                    AcctNum = cfdAccNumber.GetValue(cList[aCount]).ToString();
                    CompCache[aCount].AccountNumber = AcctNum;
                }
                catch
                {
                    // An unreadable or empty company account number is stored as an empty string,
                    // while any GUID already stored for the slot is kept.
                    CompCache[aCount].AccountNumber = "";
                }

            }
            // Both Act! caches are complete before QuickBooks is contacted. Matching below
            // therefore only compares strings in memory, apart from reloading each matched
            // contact.
            lbl_status.Text = "Connecting to QuickBooks...";
            Application.DoEvents();

            //Need a QuickBooks session to get list 
            rProcessSessionManager = new QBSessionManagerClass();

            //Open the session  QuickBooks
            rProcessSessionManager.OpenConnection("", "QuickBooks Import (Act!)");

            //Open the session with a specific QuickBooks company file 
            rProcessSessionManager.BeginSession("", ENOpenMode.omDontCare);

            // The request set targets the US edition of QuickBooks at qbXML version 6.0. The
            // customer query appended below is the only request in the set.
            requestMsgSet = (IMsgSetRequest)rProcessSessionManager.CreateMsgSetRequest("US", 6, 0);
            // If a request in the set fails, QuickBooks rolls the set back instead of carrying on;
            // here the set holds a single query.
            requestMsgSet.Attributes.OnError = ENRqOnError.roeRollback;
            // AppendCustomerQueryRq adds the query to the set and returns it so its filters can be
            // filled in before sending.
            CustomerQ = (ICustomerQuery)requestMsgSet.AppendCustomerQueryRq();
            // Owner ID "0" asks QuickBooks to return public custom fields (data extensions) with
            // each customer. Without it, custRet.DataExtRetList is not populated and the
            // custom-field sync has nothing to read.
            CustomerQ.OwnerIDList.Add("0");
            // The modified-date window runs from a fixed start up to the current moment. Every
            // customer changed within it is returned, which in practice is nearly the whole list.
            CustomerQ.ORCustomerListQuery.CustomerListFilter.FromModifiedDate.SetValue(DateTime.Parse("01/01/2000"), true);
            CustomerQ.ORCustomerListQuery.CustomerListFilter.ToModifiedDate.SetValue(DateTime.Now, false);
            // DoRequests sends the whole set in one round trip and waits for QuickBooks to answer.
            responseMsgSet = (IMsgSetResponse)rProcessSessionManager.DoRequests(requestMsgSet);
            responseMsgSetList = (IResponseList)responseMsgSet.ResponseList;
            // The session and connection are closed as soon as the reply arrives. Everything after
            // this reads only the response objects already returned.
            rProcessSessionManager.EndSession();
            rProcessSessionManager.CloseConnection();

            // Any exception not handled by the inner try blocks lands in the empty catch at the
            // end. That stops the walk for all remaining customers, and the status label is still
            // set to done.
            try
            {
                // There is one response per request in the set, so with a single query this loop
                // runs once.
                for (int pp = 0; pp <= responseMsgSetList.Count - 1; ++pp)
                {
                    IResponse o_PkgResponse = null;
                    // GetAt returns the response at that position, cast to IResponse so its Type
                    // and Detail can be read.
                    o_PkgResponse = (IResponse)responseMsgSetList.GetAt(pp);
                    // Detail is null when a response carries no records, for example when the
                    // query matched nothing or ended with an error status. Such responses are
                    // skipped.
                    if (o_PkgResponse.Detail != null)
                    {
                        // The response type is read as an integer so it can be compared with the
                        // QBFC enum value below.
                        Int32 rmtype = (int)o_PkgResponse.Type.GetValue();
                        // Only customer query responses are handled, and the cast to
                        // ICustomerRetList on the next line relies on this check.
                        if (rmtype == (int)ENResponseType.rtCustomerQueryRs)
                        {
                            // The detail holds every returned customer, including jobs, which
                            // QuickBooks returns as customers with a parent reference.
                            ICustomerRetList custList = (ICustomerRetList)o_PkgResponse.Detail;
                            // Customers are visited in the order QuickBooks returned them, from
                            // index 0 to Count-1.
                            for (int c = 0; c <= (custList.Count - 1); c++)
                            {
                                // Each element is one customer or job record. All fields read from
                                // it below come from this object.
                                ICustomerRet custRet = (ICustomerRet)custList.GetAt(c);
                                // The QuickBooks ListID is the matching key. It is compared with
                                // the text each Act! contact stores in its Account Number field.
                                string accNo = (string)custRet.ListID.GetValue();
                                // Progress is per customer in the reply, zero-based; the first of
                                // 40 shows "Looking for contact 0 of 40".
                                this.lbl_status.Text = "Looking for contact " + c.ToString() + " of " + custList.Count.ToString();
                                Application.DoEvents();
                                // This is a linear scan of every cached contact with no break.
                                // When several contacts share an account number, each one is
                                // reloaded and updated. The cost is customers times contacts
                                // comparisons, e.g. 500 × 2,000 = 1,000,000 string compares.
                                for (i = 0; i <= CCache.Length - 1; i++)
                                {
                                    // String == compares exact text, case included. The Act! field
                                    // must therefore hold the ListID exactly as QuickBooks returns
                                    // it.
                                    if (CCache[i].AccountNumber == accNo)
                                    {
                                        // new Guid throws on a null or malformed GUID string. That
                                        // exception is not caught locally, so it ends the walk
                                        // through the outer catch.
                                        Guid[] guids = { new Guid(CCache[i].Guid) };
                                        // The contact is reloaded by ID rather than taken from
                                        // aList, so the same code works whichever list filled the
                                        // cache. [0] takes the single contact requested.
                                        Act.Framework.Contacts.Contact myContact = actApplication.ActFramework.Contacts.GetContactsByID(null, guids)[0];
                                        // Reset for each match, so one contact's sync status never
                                        // carries over to the next.
                                        exitboolean = false;
                                        try
                                        {
                                            // Only a Sync Status of exactly "0" enables the full
                                            // sync. A missing field or null value throws inside
                                            // the try and leaves exitboolean false, so only the
                                            // name and type get written.
                                            if ((String)((Act.Framework.Contacts.ContactFieldDescriptor)FindContactFieldByName("Sync Status")).GetValue(myContact).ToString() == "0")
                                            {
                                                exitboolean = true;
                                            }
                                        }
                                        catch { };
                                        try
                                        {
                                            // Reset for each match, so a parent ListID read for an
                                            // earlier contact cannot decide this contact's type.
                                            CheckResult = null;
                                            // ParentRef is set only on records that sit under
                                            // another customer. Both it and its ListID are checked
                                            // for null before GetValue is called.
                                            if (custRet.ParentRef != null && custRet.ParentRef.ListID != null)
                                            {
                                                CheckResult = (String)custRet.ParentRef.ListID.GetValue();
                                            }
                                            // A record with a parent ListID, such as a job under a
                                            // customer, gets "Job". One with no parent, or an
                                            // empty parent id, gets "Customer".
                                            if (!String.IsNullOrEmpty(CheckResult))
                                            {
                                                CheckType = "Job";
                                            }
                                            else
                                            {
                                                CheckType = "Customer";
                                            }
                                            // Name and record type are written for every matched
                                            // contact, whatever its Sync Status. A null Name
                                            // object passes null through to SetValue as the value.
                                            SetValue(QBCore.QB_CustomerName, myContact, custRet.Name == null ? null : (String)custRet.Name.GetValue(), "String");
                                            // The record type goes through the same SetValue
                                            // helper with the "String" type hint.
                                            SetValue(QBCore.QB_RecordType, myContact, CheckType, "String");
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failure here is logged with its message, and the
                                            // contact is still saved below with whatever was
                                            // written before the failure.
                                            MyEventLog.WriteEntry(QBCommon.logEventSource, "Trying to update QB Name (" + ex.Message, Classes.LogLevel.ERROR);
                                        }
                                        // First save. It commits the name and record type even
                                        // when the fuller sync below is skipped because Sync
                                        // Status is not "0".
                                        myContact.Update();
                                        //Start of custom field sync
                                        if (exitboolean == true)
                                        {
                                            // Custom-field sync runs only when both hold: the CDS
                                            // custom checkbox is ticked and the Sync Status gate
                                            // above passed.
                                            if (chk_CDSCustom.Checked == true)
                                            {
                                                // If the customer has no custom-field list, reading
                                                // Count throws and this outer catch skips the whole
                                                // custom sync for that contact.
                                                try
                                                {
                                                    Int32 zz = 0;
                                                    // Each QuickBooks custom field is tested against all
                                                    // ten configured names in turn. If two configured
                                                    // names are equal, one QuickBooks field feeds both
                                                    // mapped Act! fields.
                                                    while (zz < custRet.DataExtRetList.Count)
                                                    {
                                                        try
                                                        {
                                                            // The QuickBooks custom field name must equal the
                                                            // FCustom1 name exactly for its value to be copied
                                                            // into MapFD_Custom1.
                                                            if (custRet.DataExtRetList.GetAt(zz).DataExtName.GetValue() == QBCore.FCustom1)
                                                            {
                                                                try
                                                                {
                                                                    // The value is written only when the Act! text
                                                                    // differs. Act! "Gold" against QuickBooks "Gold"
                                                                    // skips the write, while "Gold" against "Silver"
                                                                    // writes "Silver". The comparison is case-sensitive.
                                                                    if ((string)QBCore.MapFD_Custom1.GetValue(myContact).ToString() != (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue())
                                                                    {
                                                                        // MapFD_Custom1_Type is passed along so SetValue
                                                                        // receives the type configured for that Act! field.
                                                                        SetValue(QBCore.MapFD_Custom1, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom1_Type);
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    // Reading the Act! value throws when it is empty, so
                                                                    // this fallback writes the QuickBooks value without
                                                                    // comparing. If that write fails too, the field is
                                                                    // left as it was.
                                                                    try
                                                                    {
                                                                        SetValue(QBCore.MapFD_Custom1, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom1_Type);
                                                                    }
                                                                    catch { }
                                                                }
                                                            }
                                                        }
                                                        catch { }
                                                        // Each configured name has its own try, so a failure
                                                        // while checking one name does not stop the checks
                                                        // for the names after it.
                                                        try
                                                        {
                                                            // Second configured name: a match copies the
                                                            // QuickBooks value into MapFD_Custom2 when the texts
                                                            // differ.
                                                            if (custRet.DataExtRetList.GetAt(zz).DataExtName.GetValue() == QBCore.FCustom2)
                                                            {
                                                                try
                                                                {
                                                                    if ((string)QBCore.MapFD_Custom2.GetValue(myContact).ToString() != (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue())
                                                                    {
                                                                        SetValue(QBCore.MapFD_Custom2, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom2_Type);
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    // Same fallback for MapFD_Custom2: an unreadable
                                                                    // Act! value leads to an unconditional write.
                                                                    try
                                                                    {
                                                                        SetValue(QBCore.MapFD_Custom2, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom2_Type);
                                                                    }
                                                                    catch { }
                                                                }
                                                            }
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            // Third configured name, FCustom3, mapped into
                                                            // MapFD_Custom3 with its own type hint.
                                                            if (custRet.DataExtRetList.GetAt(zz).DataExtName.GetValue() == QBCore.FCustom3)
                                                            {
                                                                try
                                                                {
                                                                    if ((string)QBCore.MapFD_Custom3.GetValue(myContact).ToString() != (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue())
                                                                    {
                                                                        SetValue(QBCore.MapFD_Custom3, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom3_Type);
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    // If reading the current MapFD_Custom3 value fails,
                                                                    // the QuickBooks value is written directly.
                                                                    try
                                                                    {
                                                                        SetValue(QBCore.MapFD_Custom3, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom3_Type);
                                                                    }
                                                                    catch { }
                                                                }
                                                            }
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            // Fourth configured name, FCustom4, copied into
                                                            // MapFD_Custom4 only when the stored text differs.
                                                            if (custRet.DataExtRetList.GetAt(zz).DataExtName.GetValue() == QBCore.FCustom4)
                                                            {
                                                                try
                                                                {
                                                                    if ((string)QBCore.MapFD_Custom4.GetValue(myContact).ToString() != (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue())
                                                                    {
                                                                        SetValue(QBCore.MapFD_Custom4, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom4_Type);
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    // Fallback write for MapFD_Custom4 when the compare
                                                                    // could not be done.
                                                                    try
                                                                    {
                                                                        SetValue(QBCore.MapFD_Custom4, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom4_Type);
                                                                    }
                                                                    catch { }
                                                                }
                                                            }
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            // Fifth configured name, FCustom5, follows the same
                                                            // compare-then-write rule into MapFD_Custom5.
                                                            if (custRet.DataExtRetList.GetAt(zz).DataExtName.GetValue() == QBCore.FCustom5)
                                                            {
                                                                try
                                                                {
                                                                    if ((string)QBCore.MapFD_Custom5.GetValue(myContact).ToString() != (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue())
                                                                    {
                                                                        SetValue(QBCore.MapFD_Custom5, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom5_Type);
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    // Fallback write for MapFD_Custom5. A second failure
                                                                    // is ignored and the field keeps its old value.
                                                                    try
                                                                    {
                                                                        SetValue(QBCore.MapFD_Custom5, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom5_Type);
                                                                    }
                                                                    catch { }
                                                                }
                                                            }
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            // Sixth configured name, FCustom6, mapped into
                                                            // MapFD_Custom6.
                                                            if (custRet.DataExtRetList.GetAt(zz).DataExtName.GetValue() == QBCore.FCustom6)
                                                            {
                                                                try
                                                                {
                                                                    if ((string)QBCore.MapFD_Custom6.GetValue(myContact).ToString() != (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue())
                                                                    {
                                                                        SetValue(QBCore.MapFD_Custom6, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom6_Type);
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    // Fallback write for MapFD_Custom6 when reading the
                                                                    // Act! side throws.
                                                                    try
                                                                    {
                                                                        SetValue(QBCore.MapFD_Custom6, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom6_Type);
                                                                    }
                                                                    catch { }
                                                                }
                                                            }
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            // Seventh configured name, FCustom7, mapped into
                                                            // MapFD_Custom7.
                                                            if (custRet.DataExtRetList.GetAt(zz).DataExtName.GetValue() == QBCore.FCustom7)
                                                            {
                                                                try
                                                                {
                                                                    if ((string)QBCore.MapFD_Custom7.GetValue(myContact).ToString() != (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue())
                                                                    {
                                                                        SetValue(QBCore.MapFD_Custom7, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom7_Type);
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    // Fallback write for MapFD_Custom7.
                                                                    try
                                                                    {
                                                                        SetValue(QBCore.MapFD_Custom7, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom7_Type);
                                                                    }
                                                                    catch { }
                                                                }
                                                            }
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            // Eighth configured name, FCustom8, mapped into
                                                            // MapFD_Custom8.
                                                            if (custRet.DataExtRetList.GetAt(zz).DataExtName.GetValue() == QBCore.FCustom8)
                                                            {
                                                                try
                                                                {
                                                                    if ((string)QBCore.MapFD_Custom8.GetValue(myContact).ToString() != (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue())
                                                                    {
                                                                        SetValue(QBCore.MapFD_Custom8, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom8_Type);
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    // Fallback write for MapFD_Custom8.
                                                                    try
                                                                    {
                                                                        SetValue(QBCore.MapFD_Custom8, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom8_Type);
                                                                    }
                                                                    catch { }
                                                                }
                                                            }
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            // Ninth configured name, FCustom9, mapped into
                                                            // MapFD_Custom9.
                                                            if (custRet.DataExtRetList.GetAt(zz).DataExtName.GetValue() == QBCore.FCustom9)
                                                            {
                                                                try
                                                                {
                                                                    if ((string)QBCore.MapFD_Custom9.GetValue(myContact).ToString() != (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue())
                                                                    {
                                                                        SetValue(QBCore.MapFD_Custom9, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom9_Type);
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    // Fallback write for MapFD_Custom9.
                                                                    try
                                                                    {
                                                                        SetValue(QBCore.MapFD_Custom9, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom9_Type);
                                                                    }
                                                                    catch { }
                                                                }
                                                            }
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            // Tenth and last configured name, FCustom10, mapped
                                                            // into MapFD_Custom10.
                                                            if (custRet.DataExtRetList.GetAt(zz).DataExtName.GetValue() == QBCore.FCustom10)
                                                            {
                                                                try
                                                                {
                                                                    if ((string)QBCore.MapFD_Custom10.GetValue(myContact).ToString() != (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue())
                                                                    {
                                                                        SetValue(QBCore.MapFD_Custom10, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom10_Type);
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    // Fallback write for MapFD_Custom10.
                                                                    try
                                                                    {
                                                                        SetValue(QBCore.MapFD_Custom10, myContact, (string)custRet.DataExtRetList.GetAt(zz).DataExtValue.GetValue(), QBCore.MapFD_Custom10_Type);
                                                                    }
                                                                    catch { }
                                                                }
                                                            }
                                                        }
                                                        catch { }
                                                        // zz advances only here, after all ten name checks.
                                                        // Every custom field in the list is therefore tested
                                                        // exactly once per contact.
                                                        zz++;
                                                    }
                                                }
                                                catch { }
                                            }
                                            //End of custom field sync
                                            //Start sync from CDS
                                            if (chk_CoreSync.Checked == true)
                                            {
                                                try
                                                {
                                                    var checkEmail = (string)QBCore.MapFD_Email.GetValue(myContact).ToString();
                                                    if (checkEmail.ToUpper() != ((string)custRet.Email.GetValue()).ToUpper())
                                                    {
                                                        QBCore.MapFD_Email.SetValue(myContact, (string)custRet.Email.GetValue());
                                                    }
                                                }
                                                catch
                                                {
                                                    // Used when either side's email cannot be read: the
                                                    // QuickBooks email is written directly.
                                                    try
                                                    {
                                                        QBCore.MapFD_Email.SetValue(myContact, (string)custRet.Email.GetValue());
                                                    }
                                                    catch
                                                    {
                                                        // If QuickBooks has no email object, GetValue throws
                                                        // again and the Act! email is cleared instead.
                                                        try
                                                        {
                                                            QBCore.MapFD_Email.SetValue(myContact, "");
                                                        }
                                                        catch { }
                                                    }
                                                }
                                            }
                                            // Only the email step depends on the core-sync
                                            // checkbox. From here on, every block runs for each
                                            // contact that passed the Sync Status gate. usingBill
                                            // chooses which QuickBooks address lines fill BillA3
                                            // to BillA5, and it stays 0 if the try below throws.
                                            int usingBill = 0;
                                            try
                                            {
                                                // bl1 to bl8 hold uppercased copies of the name,
                                                // contact, company name and the five billing address
                                                // lines. A missing part keeps its initial value
                                                // because its GetValue or ToUpper throws inside its
                                                // own try.
                                                String bl1 = "";
                                                String bl2 = "";
                                                String bl3 = "";
                                                String bl4 = "";
                                                String bl5 = "";
                                                String bl6 = "";
                                                String bl7 = "";
                                                String bl8 = "";
                                                try
                                                {
                                                    // Name, contact and company name are gathered so the
                                                    // address lines can be compared with them.
                                                    bl1 = ((string)custRet.Name.GetValue()).ToUpper();
                                                }
                                                catch { };
                                                try
                                                {
                                                    bl2 = ((string)custRet.Contact.GetValue()).ToUpper();
                                                }
                                                catch { };
                                                try
                                                {
                                                    bl3 = ((string)custRet.CompanyName.GetValue()).ToUpper();
                                                }
                                                catch { };
                                                try
                                                {
                                                    // The address lines are uppercased the same way, so
                                                    // comparisons with the names ignore case.
                                                    bl4 = ((string)custRet.BillAddress.Addr1.GetValue()).ToUpper();
                                                }
                                                catch { };
                                                try
                                                {
                                                    bl5 = ((string)custRet.BillAddress.Addr2.GetValue()).ToUpper();
                                                }
                                                catch { };
                                                try
                                                {
                                                    bl6 = ((string)custRet.BillAddress.Addr3.GetValue()).ToUpper();
                                                }
                                                catch { };
                                                try
                                                {
                                                    bl7 = ((string)custRet.BillAddress.Addr4.GetValue()).ToUpper();
                                                }
                                                catch { };
                                                try
                                                {
                                                    bl8 = ((string)custRet.BillAddress.Addr5.GetValue()).ToUpper();
                                                }
                                                catch { };
                                                System.String NoFlag = "";
                                                System.String UseThis = "";
                                                if ((bl4 == bl3) || (bl4 == bl1) || (bl4 == bl2))
                                                {
                                                    NoFlag = "";
                                                }
                                                if ((bl5 == bl3) || (bl5 == bl1) || (bl5 == bl2))
                                                {
                                                    UseThis = "";
                                                }
                                                // The pair of flags picks the layout: both empty
                                                // gives 0, NoFlag empty with UseThis set gives 1,
                                                // both set gives 2. Any other pair leaves the
                                                // initial 0.
                                                if (((NoFlag == "") && (UseThis == "")))
                                                    usingBill = 0;
                                                else if (((NoFlag == "") && (UseThis != "")))
                                                    usingBill = 1;
                                                else if (((NoFlag != "") && (UseThis != "")))
                                                    usingBill = 2;
                                            }
                                            catch { };
                                            // Layout 0 copies Addr3 into BillA3 and Addr4 into
                                            // BillA4. BillA5 is not touched in this layout.
                                            if (usingBill == 0)
                                            {
                                                try
                                                {
                                                    // Same read-compare-write pattern as email: a
                                                    // case-insensitive compare, a direct write if a read
                                                    // fails, and a clear when QuickBooks has no value.
                                                    var checkBL1 = (string)QBCore.MapFD_BillA3.GetValue(myContact).ToString();
                                                    if (checkBL1.ToUpper() != ((string)custRet.BillAddress.Addr3.GetValue()).ToUpper())
                                                    { 
                                                        QBCore.MapFD_BillA3.SetValue(myContact, (string)custRet.BillAddress.Addr3.GetValue());
                                                    }
                                                }
                                                catch
                                                {
                                                    // Reached when the Act! value or Addr3 could not be
                                                    // read. If BillAddress is missing, this write throws
                                                    // too and the clear below runs.
                                                    try
                                                    {
                                                        QBCore.MapFD_BillA3.SetValue(myContact, (string)custRet.BillAddress.Addr3.GetValue());
                                                    }
                                                    catch
                                                    {
                                                        try
                                                        {
                                                            QBCore.MapFD_BillA3.SetValue(myContact, "");
                                                        }
                                                        catch { }
                                                    }
                                                }
                                                // Second line of layout 0: Addr4 goes into BillA4
                                                // under the same rules.
                                                try
                                                {
                                                    var checkBL2 = (string)QBCore.MapFD_BillA4.GetValue(myContact).ToString();
                                                    if (checkBL2.ToUpper() != ((string)custRet.BillAddress.Addr4.GetValue()).ToUpper())
                                                    { 
                                                        QBCore.MapFD_BillA4.SetValue(myContact, (string)custRet.BillAddress.Addr4.GetValue());
                                                    }
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillA4.SetValue(myContact, (string)custRet.BillAddress.Addr4.GetValue());
                                                    }
                                                    catch
                                                    {
                                                        try
                                                        {
                                                            QBCore.MapFD_BillA4.SetValue(myContact, "");
                                                        }
                                                        catch { }
                                                    }
                                                }
                                            }
                                            else if (usingBill == 1)
                                            {
                                                // Layout 1 starts one line earlier: Addr2, Addr3 and
                                                // Addr4 fill BillA3, BillA4 and BillA5.
                                                try
                                                {
                                                    var checkBL1 = (string)QBCore.MapFD_BillA3.GetValue(myContact).ToString();
                                                    if (checkBL1.ToUpper() != ((string)custRet.BillAddress.Addr2.GetValue()).ToUpper())
                                                    {
                                                        QBCore.MapFD_BillA3.SetValue(myContact, (string)custRet.BillAddress.Addr2.GetValue());
                                                    }
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillA3.SetValue(myContact, (string)custRet.BillAddress.Addr2.GetValue());
                                                    }
                                                    catch
                                                    {
                                                        try
                                                        {
                                                            QBCore.MapFD_BillA3.SetValue(myContact, "");
                                                        }
                                                        catch { }
                                                    }
                                                }
                                                // Middle line of layout 1: Addr3 goes into BillA4.
                                                try
                                                {
                                                    var checkBL2 = (string)QBCore.MapFD_BillA4.GetValue(myContact).ToString();
                                                    if (checkBL2.ToUpper() != ((string)custRet.BillAddress.Addr3.GetValue()).ToUpper())
                                                    {
                                                        QBCore.MapFD_BillA4.SetValue(myContact, (string)custRet.BillAddress.Addr3.GetValue());
                                                    }
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillA4.SetValue(myContact, (string)custRet.BillAddress.Addr3.GetValue());
                                                    }
                                                    catch
                                                    {
                                                        try
                                                        {
                                                            QBCore.MapFD_BillA4.SetValue(myContact, "");
                                                        }
                                                        catch { }
                                                    }
                                                }
                                                // Last line of layout 1: Addr4 goes into BillA5.
                                                try
                                                {
                                                    var checkBL3 = (string)QBCore.MapFD_BillA5.GetValue(myContact).ToString();
                                                    if (checkBL3.ToUpper() != ((string)custRet.BillAddress.Addr4.GetValue()).ToUpper())
                                                    {
                                                        QBCore.MapFD_BillA5.SetValue(myContact, (string)custRet.BillAddress.Addr4.GetValue());
                                                    }
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillA5.SetValue(myContact, (string)custRet.BillAddress.Addr4.GetValue());
                                                    }
                                                    catch
                                                    {
                                                        try
                                                        {
                                                            QBCore.MapFD_BillA5.SetValue(myContact, "");
                                                        }
                                                        catch { }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Layout 2 starts from the first line: Addr1, Addr2
                                                // and Addr3 fill BillA3, BillA4 and BillA5.
                                                try
                                                {
                                                    var checkBL1 = (string)QBCore.MapFD_BillA3.GetValue(myContact).ToString();
                                                    if (checkBL1.ToUpper() != ((string)custRet.BillAddress.Addr1.GetValue()).ToUpper())
                                                    {
                                                        QBCore.MapFD_BillA3.SetValue(myContact, (string)custRet.BillAddress.Addr1.GetValue());
                                                    }
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillA3.SetValue(myContact, (string)custRet.BillAddress.Addr1.GetValue());
                                                    }
                                                    catch
                                                    {
                                                        try
                                                        {
                                                            QBCore.MapFD_BillA3.SetValue(myContact, "");
                                                        }
                                                        catch { }
                                                    }
                                                }
                                                // Middle line of layout 2: Addr2 goes into BillA4.
                                                try
                                                {
                                                    var checkBL2 = (string)QBCore.MapFD_BillA4.GetValue(myContact).ToString();
                                                    if (checkBL2.ToUpper() != ((string)custRet.BillAddress.Addr2.GetValue()).ToUpper())
                                                    {
                                                        QBCore.MapFD_BillA4.SetValue(myContact, (string)custRet.BillAddress.Addr2.GetValue());
                                                    }
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillA4.SetValue(myContact, (string)custRet.BillAddress.Addr2.GetValue());
                                                    }
                                                    catch
                                                    {
                                                        try
                                                        {
                                                            QBCore.MapFD_BillA4.SetValue(myContact, "");
                                                        }
                                                        catch { }
                                                    }
                                                }
                                                // Last line of layout 2: Addr3 goes into BillA5.
                                                try
                                                {
                                                    var checkBL3 = (string)QBCore.MapFD_BillA5.GetValue(myContact).ToString();
                                                    if (checkBL3.ToUpper() != ((string)custRet.BillAddress.Addr3.GetValue()).ToUpper())
                                                    {
                                                        QBCore.MapFD_BillA5.SetValue(myContact, (string)custRet.BillAddress.Addr3.GetValue());
                                                    }
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillA5.SetValue(myContact, (string)custRet.BillAddress.Addr3.GetValue());
                                                    }
                                                    catch
                                                    {
                                                        try
                                                        {
                                                            QBCore.MapFD_BillA5.SetValue(myContact, "");
                                                        }
                                                        catch { }
                                                    }
                                                }
                                            }
                                            // City, state, postal code and country are copied
                                            // after the street lines for every layout, each with
                                            // the same compare-then-write logic.
                                            try
                                            {
                                                var checkBC = (string)QBCore.MapFD_BillCity.GetValue(myContact).ToString();
                                                if (checkBC.ToUpper() != ((string)custRet.BillAddress.City.GetValue()).ToUpper())
                                                {
                                                    QBCore.MapFD_BillCity.SetValue(myContact, (string)custRet.BillAddress.City.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                // If BillAddress itself is null, both the compare
                                                // and this retry throw, so the Act! billing city is
                                                // cleared.
                                                try
                                                {
                                                    QBCore.MapFD_BillCity.SetValue(myContact, (string)custRet.BillAddress.City.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillCity.SetValue(myContact, "");
                                                    }
                                                    catch { }
                                                }
                                            }
                                            // The state is compared ignoring case; "ca" in Act!
                                            // against "CA" in QuickBooks causes no write.
                                            try
                                            {
                                                var checkBCt = (string)QBCore.MapFD_BillState.GetValue(myContact).ToString();
                                                if (checkBCt.ToUpper() != ((string)custRet.BillAddress.State.GetValue()).ToUpper())
                                                {
                                                    QBCore.MapFD_BillState.SetValue(myContact, (string)custRet.BillAddress.State.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    QBCore.MapFD_BillState.SetValue(myContact, (string)custRet.BillAddress.State.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillState.SetValue(myContact, "");
                                                    }
                                                    catch { }
                                                }
                                            }
                                            // The postal code follows the same rule. A QuickBooks
                                            // record with no postal code clears the Act! value
                                            // through the last fallback.
                                            try
                                            {
                                                var checkBZip = (string)QBCore.MapFD_BillZip.GetValue(myContact).ToString();
                                                if (checkBZip.ToUpper() != ((string)custRet.BillAddress.PostalCode.GetValue()).ToUpper())
                                                {
                                                    QBCore.MapFD_BillZip.SetValue(myContact, (string)custRet.BillAddress.PostalCode.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    QBCore.MapFD_BillZip.SetValue(myContact, (string)custRet.BillAddress.PostalCode.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillZip.SetValue(myContact, "");
                                                    }
                                                    catch { }
                                                }
                                            }
                                            // The country is synced last among the billing address
                                            // parts.
                                            try
                                            {
                                                var checkBCt = (string)QBCore.MapFD_BillCountry.GetValue(myContact).ToString();
                                                if (checkBCt.ToUpper() != ((string)custRet.BillAddress.Country.GetValue()).ToUpper())
                                                {
                                                    QBCore.MapFD_BillCountry.SetValue(myContact, (string)custRet.BillAddress.Country.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    QBCore.MapFD_BillCountry.SetValue(myContact, (string)custRet.BillAddress.Country.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillCountry.SetValue(myContact, "");
                                                    }
                                                    catch { }
                                                }
                                            }
                                            // A changed QuickBooks phone overwrites the mapped
                                            // Act! field, and a missing one clears it through the
                                            // last fallback.
                                            try
                                            {
                                                var checkPh = (string)QBCore.MapFD_Phone.GetValue(myContact).ToString();
                                                if (checkPh.ToUpper() != (string)custRet.Phone.GetValue())
                                                {
                                                    QBCore.MapFD_Phone.SetValue(myContact, (string)custRet.Phone.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    QBCore.MapFD_Phone.SetValue(myContact, (string)custRet.Phone.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_Phone.SetValue(myContact, "");
                                                    }
                                                    catch { }
                                                }
                                            }
                                            // The fax number follows the phone pattern into
                                            // MapFD_Fax.
                                            try
                                            {
                                                var checkPh = (string)QBCore.MapFD_Fax.GetValue(myContact).ToString();
                                                if (checkPh.ToUpper() != (string)custRet.Fax.GetValue())
                                                {
                                                    QBCore.MapFD_Fax.SetValue(myContact, (string)custRet.Fax.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    QBCore.MapFD_Fax.SetValue(myContact, (string)custRet.Fax.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_Fax.SetValue(myContact, "");
                                                    }
                                                    catch { }
                                                }
                                            }
                                            // The alternate phone follows the phone pattern into
                                            // MapFD_AltPhone.
                                            try
                                            {
                                                var checkPh = (string)QBCore.MapFD_AltPhone.GetValue(myContact).ToString();
                                                if (checkPh.ToUpper() != (string)custRet.AltPhone.GetValue())
                                                {
                                                    QBCore.MapFD_AltPhone.SetValue(myContact, (string)custRet.AltPhone.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    QBCore.MapFD_AltPhone.SetValue(myContact, (string)custRet.AltPhone.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_AltPhone.SetValue(myContact, "");
                                                    }
                                                    catch { }
                                                }
                                            }
                                            // TermsRef.FullName holds the terms' name. With no
                                            // terms set, the ref is null, every attempt throws,
                                            // and the Act! terms field is cleared.
                                            try
                                            {
                                                var checkTerm = (string)QBCore.MapFD_Terms.GetValue(myContact).ToString();
                                                if (checkTerm.ToUpper() != ((string)custRet.TermsRef.FullName.GetValue()).ToUpper())
                                                {
                                                    QBCore.MapFD_Terms.SetValue(myContact, (string)custRet.TermsRef.FullName.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    QBCore.MapFD_Terms.SetValue(myContact, (string)custRet.TermsRef.FullName.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_Terms.SetValue(myContact, "");
                                                    }
                                                    catch { }
                                                }
                                            }
                                            // The sales rep is read through SalesRepRef.FullName
                                            // under the same rules, so a customer without a rep
                                            // clears MapFD_Rep.
                                            try
                                            {
                                                var checkRep = (string)QBCore.MapFD_Rep.GetValue(myContact).ToString();
                                                if (checkRep.ToUpper() != ((string)custRet.SalesRepRef.FullName.GetValue()).ToUpper())
                                                {
                                                    QBCore.MapFD_Rep.SetValue(myContact, (string)custRet.SalesRepRef.FullName.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    QBCore.MapFD_Rep.SetValue(myContact, (string)custRet.SalesRepRef.FullName.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_Rep.SetValue(myContact, "");
                                                    }
                                                    catch { }
                                                }
                                            }
                                            // The alternate contact is the last field copied. The
                                            // second save that follows commits every change made
                                            // since the first save.
                                            try
                                            {
                                                var checkAc = (string)QBCore.MapFD_AltContact.GetValue(myContact).ToString();
                                                if (checkAc.ToUpper() != ((string)custRet.AltContact.GetValue()).ToUpper())
                                                {
                                                    QBCore.MapFD_AltContact.SetValue(myContact, (string)custRet.AltContact.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    QBCore.MapFD_AltContact.SetValue(myContact, (string)custRet.AltContact.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_AltContact.SetValue(myContact, "");
                                                    }
                                                    catch { }
                                                }
                                            }
                                            //Save the Act! Contact
                                            myContact.Update();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            // Reached after a normal finish or after the outer catch ended the customer walk
            // early. The label looks the same in both cases.
            lbl_status.Text = "Done with contacts...";
        }
    }
}
