/*
 * UpdateQBIDType looks up one accounting list record by its list ID through a QBFC session. It
 * copies that record's name, parent ID and record type onto every contact in the given list and,
 * when company linking is on, onto each contact's company and all of that company's contacts. The
 * customer pass runs first; a vendor pass with the same shape runs only when the customer pass
 * sets checkVendors. Each pass opens a connection, sends one message set holding one query, then
 * ends the session and closes the connection before reading the response, so all Act writes happen
 * with no accounting session open. Almost every Act read and write sits in a try with an empty
 * catch, so a failing field, contact or company is skipped silently and the loops go on.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

using System.Runtime.CompilerServices;

using Act.Shared;
using Act.Shared.Collections;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Products;
using Act.UI;

namespace QBImportTable
{
    public partial class Import : Form
    {
        /// <summary>
        /// QBIDv is the list ID sent in both queries and written into the internal ID field of
        /// company contacts; CL_Temp is the set of Act contacts that receive the looked-up values.
        /// Nothing is returned. Exceptions from opening the connection, beginning the session or
        /// sending the request are not caught here and reach the caller. A null or failing CL_Temp
        /// is absorbed by the try around each contact loop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateQBIDType(string QBIDv, ContactList CL_Temp)
        {
            // One manager variable serves both passes; the vendor pass assigns a fresh instance
            // and opens its own connection rather than reusing the first.
            Keystroke.InteropQBFC8.QBSessionManager QBSessionManager;

            // The request and response variables are shared by the customer and vendor passes, and
            // each pass overwrites them before use.
            Keystroke.InteropQBFC8.IMsgSetRequest requestMsgSet;
            Keystroke.InteropQBFC8.ICustomerQuery requestCustomer;
            Keystroke.InteropQBFC8.IMsgSetResponse responseMsgSet;
            // This list holds the customer responses and is reused for the vendor responses, so
            // its name does not tell which pass filled it.
            Keystroke.InteropQBFC8.IResponseList responseCustomerList;

            // Set to true only inside the customer response loop, and only when a response's
            // status message matches. It is the sole gate for the vendor pass below.
            bool checkVendors = false;

            int index;

            Keystroke.InteropQBFC8.IResponse responseCustomer;

            bool statusMatchCustomer;
            bool SuccessCustomer;
            int customerCode;

            bool itemFound;
            Keystroke.InteropQBFC8.ICustomerRetList returnCustomerList;

            // Indexes the customer records inside one response.
            int I;
            Keystroke.InteropQBFC8.ICustomerRet Customer;
            string QBIDTemp;

            string RecordType;
            string CustomerName;
            string ParentQBID;

            // found2 records whether the current contact's company was resolved and guards the
            // extra company save.
            bool found;
            bool found2;

            // Comp_TEMP is reset to null for each contact, so a company resolved for one contact
            // is never applied to the next when its lookup fails.
            Company Comp_TEMP;
            // The company lookup takes an array of IDs, so a one-element array wraps the contact's
            // single company ID.
            Guid[] CompUIDs;
            ContactList CompanyContacts;

            // The vendor variables mirror the customer ones, and the vendor pass follows the same
            // steps with them.
            Keystroke.InteropQBFC8.IVendorQuery requestVendor;
            int Vindex;
            Keystroke.InteropQBFC8.IResponse responseVendor;
            bool statusMatchVendor;
            bool SuccessVendor;
            int vendorCode;

            bool itemFoundVendor;
            Keystroke.InteropQBFC8.IVendorRetList returnVendorList;
            // Indexes the vendor records inside one response.
            int I3;
            Keystroke.InteropQBFC8.IVendorRet Vendor;

            //Customer Section
            QBSessionManager = new Keystroke.InteropQBFC8.QBSessionManagerClass();

            // Failures here and in the next few calls are not wrapped in try blocks, so they end
            // the method before any contact is touched.
            QBSessionManager.OpenConnection("", "Qsales");
            // omDontCare lets the session start whether the company file is open in single-user or
            // multi-user mode.
            QBSessionManager.BeginSession("", Keystroke.InteropQBFC8.ENOpenMode.omDontCare);

            // The message set targets the US edition at spec version 6.0; fields from later
            // versions are not available to requests built on it.
            requestMsgSet = (Keystroke.InteropQBFC8.IMsgSetRequest)QBSessionManager.CreateMsgSetRequest("US", 6, 0);

            // roeContinue makes the SDK keep processing the set after a failing request and report
            // the error in that request's response status, instead of stopping.
            requestMsgSet.Attributes.OnError = Keystroke.InteropQBFC8.ENRqOnError.roeContinue;

            requestCustomer = (Keystroke.InteropQBFC8.ICustomerQuery)requestMsgSet.AppendCustomerQueryRq();
            // The query is limited to the single list ID passed in, so at most that one customer
            // record is expected back.
            requestCustomer.ORCustomerListQuery.ListIDList.Add(QBIDv);
            // Adds an owner ID entry to the query's owner filter, which controls which custom data
            // comes back with the customer.
            requestCustomer.OwnerIDList.Add("");

            // DoRequests is synchronous and returns one response per appended request; here there
            // is exactly one request.
            responseMsgSet = (Keystroke.InteropQBFC8.IMsgSetResponse)QBSessionManager.DoRequests(requestMsgSet);
            responseCustomerList = (Keystroke.InteropQBFC8.IResponseList)responseMsgSet.ResponseList;

            // The session ends and the connection closes before the response is read, so the loops
            // below work only on the response objects already in memory. EndSession must come
            // before CloseConnection.
            QBSessionManager.EndSession();
            QBSessionManager.CloseConnection();
            checkVendors = false;

            // Walks each response in the set; with one appended request this runs once unless the
            // response list is empty.
            for (index = 0; index <= (responseCustomerList.Count - 1); index++)
            {
                responseCustomer = (Keystroke.InteropQBFC8.IResponse)responseCustomerList.GetAt(index);

                // The status message check decides whether this pass stops here and hands off to
                // the vendor lookup.
                statusMatchCustomer = responseCustomer.StatusMessage.Contains("");

                if (statusMatchCustomer)
                {
                    // Breaking here skips the rest of the customer responses, so the customer pass
                    // updates no contact. Control falls through to the vendor pass.
                    checkVendors = true;
                    break;
                }

                // Detail is null when the query returned no record list, and then the response is
                // skipped.
                itemFound = responseCustomer.Detail != null;
                if (itemFound)
                {
                    // The response type is compared with the customer query type before Detail is
                    // cast to a customer list. This check keeps the cast from running on another
                    // kind of response.
                    customerCode = (int)responseCustomer.Type.GetValue();
                    SuccessCustomer = customerCode == (int)Keystroke.InteropQBFC8.ENResponseType.rtCustomerQueryRs;

                    if (SuccessCustomer)
                    {
                        returnCustomerList = (Keystroke.InteropQBFC8.ICustomerRetList)responseCustomer.Detail;

                        // Every customer record returned goes through the same writes, so with
                        // several records the contacts end up holding the values of the last one.
                        for (I = 0; I <= returnCustomerList.Count - 1; I++)
                        {
                            Customer = (Keystroke.InteropQBFC8.ICustomerRet)returnCustomerList.GetAt(I);

                            // The three values are reset for each record so that a field failing
                            // to read does not carry over the previous record's value.
                            RecordType = "";
                            ParentQBID = "";
                            CustomerName = "";

                            try
                            {
                                // A top-level customer has no parent reference, so ParentRef is
                                // null and this throws. The empty catch then leaves ParentQBID at
                                // its reset value.
                                ParentQBID = (string)Customer.ParentRef.ListID.GetValue();
                            }
                            catch { }

                            if (ParentQBID != "")
                            {
                                RecordType = "";
                            }
                            else
                            {
                                RecordType = "";
                            }

                            try
                            {
                                // If the name cannot be read, CustomerName keeps its reset value
                                // and that value is still written to the Act fields below.
                                CustomerName = (string)Customer.Name.GetValue();
                            }
                            catch
                            {
                            }

                            found = false;

                            try
                            {
                                // Every contact in CL_Temp gets the same customer values. The try
                                // around the loop only matters if CL_Temp itself is null or its
                                // Count or indexer throws.
                                for (int i = 0; i < CL_Temp.Count; i++)
                                {
                                    // Clearing the company first means that when the company
                                    // lookup below throws, every company step is skipped for this
                                    // contact.
                                    Comp_TEMP = null;
                                    try
                                    {
                                        // The contact is saved before its company ID is read and
                                        // its fields are changed.
                                        CL_Temp[i].Update();

                                        try
                                        {
                                            try
                                            {
                                                CompUIDs = new Guid[1];
                                                // A contact with no company makes this cast or the
                                                // lookup throw. The empty catch leaves Comp_TEMP
                                                // null.
                                                CompUIDs[0] = (Guid)CL_Temp[i].CompanyID;
                                                // GetCompaniesByID returns a list, and the first
                                                // element is taken. An empty result throws on the
                                                // indexer and is handled the same way as a missing
                                                // company.
                                                Comp_TEMP = (Company)actApplication.ActFramework.Companies.GetCompaniesByID(null, CompUIDs)[0];
                                            }
                                            catch
                                            {
                                            }

                                            if (found == false)
                                            {
                                                if (Comp_TEMP != null)
                                                {
                                                    // Company and company-contact updates run only when
                                                    // pref_CompanyLink is on; the contact's own fields
                                                    // below are written in either case.
                                                    if (QBCore.pref_CompanyLink == true)
                                                    {
                                                        try
                                                        {
                                                            // Every contact of the company is stamped with
                                                            // QBIDv, not only the contacts in CL_Temp. For
                                                            // example, a company with three contacts, one
                                                            // holding a different ID, ends with all three
                                                            // holding QBIDv.
                                                            CompanyContacts = (ContactList)Comp_TEMP.GetContacts(null);
                                                            for (int c = 0; c < CompanyContacts.Count; c++)
                                                            {
                                                                // Each company contact is saved before its internal
                                                                // ID field is read.
                                                                CompanyContacts[c].Update();
                                                                try
                                                                {
                                                                    // When the field is empty, GetValue can return null
                                                                    // and ToString throws. The catch then writes QBIDv
                                                                    // without comparing.
                                                                    QBIDTemp = ((string)QBCore.fd_QBInternalID.GetValue(CompanyContacts[c]).ToString());
                                                                    // A matching value is left alone, so a write is
                                                                    // issued only when the ID differs.
                                                                    if (QBIDTemp == QBIDv) { }
                                                                    else
                                                                    {
                                                                        QBCore.fd_QBInternalID.SetValue(CompanyContacts[c], QBIDv);
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    // This fallback write has no guard of its own. If it
                                                                    // throws, control jumps to the outer catch and the
                                                                    // remaining company contacts are skipped.
                                                                    QBCore.fd_QBInternalID.SetValue(CompanyContacts[c], QBIDv);
                                                                }

                                                                // Saves the company contact after its internal ID
                                                                // field may have changed.
                                                                CompanyContacts[c].Update();
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }

                                                        // The company is saved before its own three fields
                                                        // are compared and set.
                                                        Comp_TEMP.Update();

                                                        try
                                                        {
                                                            // The company fields use compare-then-set: write
                                                            // only when the stored text differs. If reading
                                                            // fails, for example a null value, the catch writes
                                                            // anyway inside its own guard, so one bad field does
                                                            // not stop the next.
                                                            if (((string)QBCore.QBC_RecordType.GetValue(Comp_TEMP).ToString()) != RecordType)
                                                            {
                                                                QBCore.QBC_RecordType.SetValue(Comp_TEMP, RecordType);
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            try
                                                            {
                                                                QBCore.QBC_RecordType.SetValue(Comp_TEMP, RecordType);
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }

                                                        try
                                                        {
                                                            // Same compare-then-set pattern for the company name
                                                            // field, fed by the record's Name value.
                                                            if (((string)QBCore.QBC_CustomerName.GetValue(Comp_TEMP).ToString()) != CustomerName)
                                                            {
                                                                QBCore.QBC_CustomerName.SetValue(Comp_TEMP, CustomerName);
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            try
                                                            {
                                                                QBCore.QBC_CustomerName.SetValue(Comp_TEMP, CustomerName);
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }

                                                        try
                                                        {
                                                            // Same pattern for the company's parent ID field.
                                                            // For a top-level customer this receives the reset
                                                            // value from the start of the record.
                                                            if (((string)QBCore.QBC_ParentQBID.GetValue(Comp_TEMP).ToString()) != ParentQBID)
                                                            {
                                                                QBCore.QBC_ParentQBID.SetValue(Comp_TEMP, ParentQBID);
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            try
                                                            {
                                                                QBCore.QBC_ParentQBID.SetValue(Comp_TEMP, ParentQBID);
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }

                                                        // Saves the company after its three fields may have
                                                        // changed.
                                                        Comp_TEMP.Update();
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        try
                                        {
                                            // This save runs for any resolved company, whether or
                                            // not company linking is on.
                                            if (Comp_TEMP != null == true)
                                            {
                                                Comp_TEMP.Update();
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        try
                                        {
                                            // When company linking is on, the company is saved
                                            // once more here, after the save above.
                                            found2 = Comp_TEMP != null;
                                            if (found2 == true)
                                            {
                                                if ((QBCore.pref_CompanyLink == true) != false)
                                                {
                                                    Comp_TEMP.Update();
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        try
                                        {
                                            // The contact's own fields mirror the company's with
                                            // the same compare-then-set pattern. They are written
                                            // even when the company lookup failed or linking is
                                            // off.
                                            if (((string)QBCore.QB_RecordType.GetValue(CL_Temp[i]).ToString()) != RecordType)
                                            {
                                                QBCore.QB_RecordType.SetValue(CL_Temp[i], RecordType);
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                QBCore.QB_RecordType.SetValue(CL_Temp[i], RecordType);
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        try
                                        {
                                            // The contact's customer name field gets the name read
                                            // from the accounting record.
                                            if (((string)QBCore.QB_CustomerName.GetValue(CL_Temp[i]).ToString()) != CustomerName)
                                            {
                                                QBCore.QB_CustomerName.SetValue(CL_Temp[i], CustomerName);
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                QBCore.QB_CustomerName.SetValue(CL_Temp[i], CustomerName);
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        try
                                        {
                                            // The contact's parent ID field gets the parent
                                            // reference read earlier, or its reset value when
                                            // there was none.
                                            if (((string)QBCore.QB_ParentQBID.GetValue(CL_Temp[i]).ToString()) != ParentQBID)
                                            {
                                                QBCore.QB_ParentQBID.SetValue(CL_Temp[i], ParentQBID);
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                QBCore.QB_ParentQBID.SetValue(CL_Temp[i], ParentQBID);
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        // The final save makes the three contact fields persist.
                                        // If an unguarded step above throws, this save is skipped
                                        // and the loop moves to the next contact.
                                        CL_Temp[i].Update();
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
            //Customer Section

            if (!checkVendors)
            {
                // The method ends here unless the customer pass broke out on a status match.
                return;
            }

            //Vendor Section
            QBSessionManager = new Keystroke.InteropQBFC8.QBSessionManagerClass();

            QBSessionManager.OpenConnection("", "Qsales");
            QBSessionManager.BeginSession("", Keystroke.InteropQBFC8.ENOpenMode.omDontCare);

            requestMsgSet = (Keystroke.InteropQBFC8.IMsgSetRequest)QBSessionManager.CreateMsgSetRequest("US", 6, 0);

            requestMsgSet.Attributes.OnError = Keystroke.InteropQBFC8.ENRqOnError.roeContinue;
            // The vendor query uses the same list ID, so the ID passed in is looked up as a
            // customer first and as a vendor second.
            requestVendor = (Keystroke.InteropQBFC8.IVendorQuery)requestMsgSet.AppendVendorQueryRq();
            requestVendor.ORVendorListQuery.ListIDList.Add(QBIDv);
            // Same owner filter entry as the customer query.
            requestVendor.OwnerIDList.Add("");

            responseMsgSet = (Keystroke.InteropQBFC8.IMsgSetResponse)QBSessionManager.DoRequests(requestMsgSet);
            // The vendor responses go into the variable first used for customer responses.
            responseCustomerList = (Keystroke.InteropQBFC8.IResponseList)responseMsgSet.ResponseList;

            QBSessionManager.EndSession();
            QBSessionManager.CloseConnection();

            for (Vindex = 0; Vindex <= (responseCustomerList.Count - 1); Vindex++)
            {
                responseVendor = (Keystroke.InteropQBFC8.IResponse)responseCustomerList.GetAt(Vindex);

                // In the vendor pass a status match ends the whole method, not just this loop, so
                // no contact is updated.
                statusMatchVendor = responseVendor.StatusMessage.Contains("");

                if (statusMatchVendor)
                {
                    return;
                }

                // A null Detail means no vendor record came back, and the response is skipped.
                itemFoundVendor = responseVendor.Detail != null;
                if (itemFoundVendor)
                {
                    vendorCode = (int)responseVendor.Type.GetValue();
                    // The response must be a vendor query response before Detail is cast to a
                    // vendor list.
                    SuccessVendor = vendorCode == (int)Keystroke.InteropQBFC8.ENResponseType.rtVendorQueryRs;

                    if (SuccessVendor)
                    {
                        returnVendorList = (Keystroke.InteropQBFC8.IVendorRetList)responseVendor.Detail;

                        for (I3 = 0; I3 <= returnVendorList.Count - 1; I3++)
                        {
                            Vendor = (Keystroke.InteropQBFC8.IVendorRet)returnVendorList.GetAt(I3);

                            // No parent reference is read for vendors, so the parent ID fields
                            // below always receive the value set here.
                            ParentQBID = "";
                            CustomerName = "";
                            // RecordType is not set again in the vendor pass, so the record type
                            // fields receive the value assigned here.
                            RecordType = "";

                            try
                            {
                                // The vendor's name goes into CustomerName, so the same Act name
                                // fields hold either a customer or a vendor name, depending on
                                // which pass wrote them.
                                CustomerName = (string)Vendor.Name.GetValue();
                            }
                            catch
                            {
                            }

                            found = false;

                            try
                            {
                                // From here the vendor pass repeats the customer pass step for
                                // step. A change to one copy usually needs the same change in the
                                // other.
                                for (int i = 0; i < CL_Temp.Count; i++)
                                {
                                    Comp_TEMP = null;
                                    try
                                    {
                                        CL_Temp[i].Update();

                                        try
                                        {
                                            try
                                            {
                                                // Same one-element ID array and company lookup as in
                                                // the customer pass. A contact with no company
                                                // leaves Comp_TEMP null.
                                                CompUIDs = new Guid[1];
                                                CompUIDs[0] = (Guid)CL_Temp[i].CompanyID;
                                                Comp_TEMP = (Company)actApplication.ActFramework.Companies.GetCompaniesByID(null, CompUIDs)[0];
                                            }
                                            catch
                                            {
                                            }

                                            if (found == false)
                                            {
                                                if (Comp_TEMP != null)
                                                {
                                                    // As in the customer pass, the company steps run
                                                    // only when company linking is on.
                                                    if (QBCore.pref_CompanyLink == true)
                                                    {
                                                        try
                                                        {
                                                            // As before, every contact of the company gets QBIDv
                                                            // in its internal ID field.
                                                            CompanyContacts = (ContactList)Comp_TEMP.GetContacts(null);
                                                            for (int c = 0; c < CompanyContacts.Count; c++)
                                                            {
                                                                CompanyContacts[c].Update();
                                                                try
                                                                {
                                                                    QBIDTemp = ((string)QBCore.fd_QBInternalID.GetValue(CompanyContacts[c]).ToString());
                                                                    if (QBIDTemp == QBIDv) { }
                                                                    else
                                                                    {
                                                                        QBCore.fd_QBInternalID.SetValue(CompanyContacts[c], QBIDv);
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    // An unguarded fallback write, as in the customer
                                                                    // pass. If it throws, the remaining company contacts
                                                                    // are skipped.
                                                                    QBCore.fd_QBInternalID.SetValue(CompanyContacts[c], QBIDv);
                                                                }

                                                                CompanyContacts[c].Update();
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }

                                                        // The company is saved before its fields are
                                                        // compared and set.
                                                        Comp_TEMP.Update();

                                                        try
                                                        {
                                                            // The compare-then-set writes on the company fields
                                                            // match the customer pass, but here they carry the
                                                            // vendor's name.
                                                            if (((string)QBCore.QBC_RecordType.GetValue(Comp_TEMP).ToString()) != RecordType)
                                                            {
                                                                QBCore.QBC_RecordType.SetValue(Comp_TEMP, RecordType);
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            try
                                                            {
                                                                QBCore.QBC_RecordType.SetValue(Comp_TEMP, RecordType);
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }

                                                        try
                                                        {
                                                            if (((string)QBCore.QBC_CustomerName.GetValue(Comp_TEMP).ToString()) != CustomerName)
                                                            {
                                                                QBCore.QBC_CustomerName.SetValue(Comp_TEMP, CustomerName);
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            try
                                                            {
                                                                QBCore.QBC_CustomerName.SetValue(Comp_TEMP, CustomerName);
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }

                                                        try
                                                        {
                                                            if (((string)QBCore.QBC_ParentQBID.GetValue(Comp_TEMP).ToString()) != ParentQBID)
                                                            {
                                                                QBCore.QBC_ParentQBID.SetValue(Comp_TEMP, ParentQBID);
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            try
                                                            {
                                                                QBCore.QBC_ParentQBID.SetValue(Comp_TEMP, ParentQBID);
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }

                                                        // Saves the company after the vendor values may have
                                                        // been written.
                                                        Comp_TEMP.Update();
                                                    }
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        try
                                        {
                                            // Saves any resolved company regardless of the linking
                                            // preference.
                                            if (Comp_TEMP != null == true)
                                            {
                                                Comp_TEMP.Update();
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        try
                                        {
                                            // An extra save when the company resolved and linking
                                            // is on.
                                            found2 = Comp_TEMP != null;
                                            if (found2 == true)
                                            {
                                                if ((QBCore.pref_CompanyLink == true) != false)
                                                {
                                                    Comp_TEMP.Update();
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        try
                                        {
                                            // The contact's fields get the vendor values with the
                                            // same compare-then-set pattern.
                                            if (((string)QBCore.QB_RecordType.GetValue(CL_Temp[i]).ToString()) != RecordType)
                                            {
                                                QBCore.QB_RecordType.SetValue(CL_Temp[i], RecordType);
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                QBCore.QB_RecordType.SetValue(CL_Temp[i], RecordType);
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        try
                                        {
                                            if (((string)QBCore.QB_CustomerName.GetValue(CL_Temp[i]).ToString()) != CustomerName)
                                            {
                                                QBCore.QB_CustomerName.SetValue(CL_Temp[i], CustomerName);
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                QBCore.QB_CustomerName.SetValue(CL_Temp[i], CustomerName);
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        try
                                        {
                                            if (((string)QBCore.QB_ParentQBID.GetValue(CL_Temp[i]).ToString()) != ParentQBID)
                                            {
                                                QBCore.QB_ParentQBID.SetValue(CL_Temp[i], ParentQBID);
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                QBCore.QB_ParentQBID.SetValue(CL_Temp[i], ParentQBID);
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        // The final contact save for the vendor pass. An exception
                                        // before it skips the save, and the loop continues with
                                        // the next contact.
                                        CL_Temp[i].Update();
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
            //Vendor Section
        }
    }
}
