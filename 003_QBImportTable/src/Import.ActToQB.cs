/*
 * Pushes Act contact data into matching QuickBooks customers. It first caches each Act contact's
 * and company's ID and account-number field. It then asks QuickBooks through QBFC for customers
 * modified between a date parsed from a resource string and now. For every returned customer it
 * scans the contact cache for entries whose account number equals the customer's ListID and skips
 * contacts not marked for sync. It optionally writes up to ten mapped custom fields as data
 * extensions, then sends one modify request holding only the differing fields, built on a freshly
 * read edit sequence.
 */
using System;
using System.Windows.Forms;
using Keystroke.InteropQBFC8;
using Act.Framework.Companies;
using Act.Framework.Contacts;

namespace QBImportTable
{
    public partial class Import : Form
    {
        /// <summary>
        /// Runs the whole pass on the UI thread, and the repeated Application.DoEvents calls let
        /// the form repaint the status label between blocking steps. Its behaviour depends on form
        /// and shared state. rad_AllContacts picks the contact source, and chk_CDSCustom enables
        /// the custom-field step. chk_CoreSync gates company name, contact names and email, and
        /// QBCore supplies every field mapping and custom-field name. CCache and CompCache are
        /// reallocated on each call, so nothing from a previous run survives into the matching
        /// step.
        /// </summary>
        public void ProcessActToQB()
        {
            // Shared by the contact and company cache loops; each loop starts it again at 0, so
            // the reuse carries no value from one loop into the other.
            int iCount; // counter for active items
            // The contact list, its count and the account-number descriptor declared here are used
            // together to fill CCache slot by slot.
            Act.Framework.Contacts.ContactList activeContactList;
            int activeContactCount;
            Act.Framework.Contacts.ContactFieldDescriptor activeConFD;
            // The company list, count and descriptor play the same role for CompCache as the
            // contact trio above does for CCache.
            Act.Framework.Companies.CompanyList activeCompanyList;
            int activeCompanyCount;
            Act.Framework.Companies.CompanyFieldDescriptor activeCFD;
            // Declared outside the loop and overwritten on each pass; a failed read never stores
            // the previous contact's value because the catch writes an empty string instead.
            string contactAccountNumber = "";
            // Same reuse pattern as the contact account number, for the company loop.
            string companyAccountNumber = "";

            //loop through contacts
            if (rad_AllContacts.Checked)
            {
                // With the all-contacts option every Act contact is fetched. Otherwise only the
                // contacts in Act's current contact list are cached, so a narrowed list in Act
                // limits which QuickBooks customers can be matched at all.
                activeContactList = (Act.Framework.Contacts.ContactList)actApplication.ActFramework.Contacts.GetContacts(null);
            }
            else
            {
                activeContactList = (Act.Framework.Contacts.ContactList)actApplication.ApplicationState.CurrentContactList;
            }

            // Shows the number of contacts before any per-contact work starts; this label text,
            // like every label and field name in this method, comes from DecodeResourceString.
            lbl_status.Text = DecodeResourceString(22458) + activeContactList.Count.ToString();
            // Lets the label repaint before the loop, which may take a while on large lists.
            Application.DoEvents();

            // One slot per contact, so slot i is filled from list entry i. An empty list gives a
            // zero-length array, and the later scan over CCache then finds nothing to match.
            CCache = new Import.ContactCache[activeContactList.Count];

            // The count is read once and used as the loop bound, matching the length of the array
            // allocated just above.
            activeContactCount = activeContactList.Count;

            // The account-number descriptor is looked up once by its decoded name and reused for
            // every contact. If the lookup yields null, each GetValue call below throws, so every
            // slot gets an empty account number.
            activeConFD = (Act.Framework.Contacts.ContactFieldDescriptor)FindContactFieldByName(DecodeResourceString(9726));

            // Visits indexes 0 to count-1; with 3 contacts it runs for 0, 1 and 2, and with 0
            // contacts not at all.
            for (iCount = 0; iCount <= activeContactCount - 1; iCount++)
            {
                // The index passed is zero-based, so the first update shows 0 and the last shows
                // count-1 against the total.
                lbl_status.Text = string.Format(DecodeResourceString(55478), iCount, activeContactCount);
                // DoEvents per contact keeps the label current but also lets other form events run
                // in the middle of the loop.
                Application.DoEvents();

                try
                {
                    // The ID is stored in string form; the matching step later rebuilds a Guid
                    // from it to reload the contact.
                    CCache[iCount].Guid = activeContactList[iCount].ID.ToString();
                    // A null field value makes ToString throw, which lands in the catch, so a
                    // missing account number is stored as an empty string rather than left unset.
                    contactAccountNumber = activeConFD.GetValue(activeContactList[iCount]).ToString();
                    // The account number stored here is the key later compared with each
                    // QuickBooks customer's ListID.
                    CCache[iCount].AccountNumber = contactAccountNumber;
                }
                catch
                {
                    // If the ID read succeeded the slot keeps its Guid; only the account number is
                    // blanked. An empty account number can only match a ListID that is itself
                    // empty.
                    CCache[iCount].AccountNumber = "";
                }
            }

            //loop through companies
            activeCompanyList = (Act.Framework.Companies.CompanyList)actApplication.ActFramework.Companies.GetCompanies(null);

            // Companies are always read in full, whatever the contact-source option says.
            lbl_status.Text = DecodeResourceString(21198) + activeCompanyList.Count.ToString();
            Application.DoEvents();

            // Same slot-per-entry layout as the contact cache, filled from the company list.
            CompCache = new Import.CompanyCache[activeCompanyList.Count];

            // As with contacts, the count is read once and bounds the loop below.
            activeCompanyCount = activeCompanyList.Count;

            // Uses the same decoded field name as the contact account field, looked up among
            // company fields instead.
            activeCFD = (Act.Framework.Companies.CompanyFieldDescriptor)FindCompanyFieldByName(DecodeResourceString(9726));

            // Runs from 0 to count-1 in list order, so CompCache[i] corresponds to
            // activeCompanyList[i].
            for (iCount = 0; iCount <= activeCompanyCount - 1; iCount++)
            {
                // Reuses the contact progress format, passing the zero-based company index and the
                // company total.
                lbl_status.Text = string.Format(DecodeResourceString(55478), iCount, activeCompanyCount);
                Application.DoEvents();

                // Cleared before the try so every slot starts with UpdateMe false even when the ID
                // or account read fails.
                CompCache[iCount].UpdateMe = false;

                try
                {
                    // The company ID is kept as a string, the same way contact IDs are.
                    CompCache[iCount].Guid = activeCompanyList[iCount].ID.ToString();
                    companyAccountNumber = activeCFD.GetValue(activeCompanyList[iCount]).ToString();
                    // Only reached when both the ID and the account value were read; a null value
                    // throws at ToString first.
                    CompCache[iCount].AccountNumber = companyAccountNumber;
                }
                catch
                {
                    // Same fallback as the contact cache: a failed account read leaves an empty
                    // account number in the slot.
                    CompCache[iCount].AccountNumber = "";
                }
            }

            // Status shown while the QuickBooks query runs; DoEvents lets it paint before the
            // blocking COM calls start.
            lbl_status.Text = DecodeResourceString(21340);
            Application.DoEvents();

            // get customers modified in QB
            QBSessionManager sessionManagerRead = new QBSessionManagerClass();
            // The connection identity comes from two decoded resource strings; every session in
            // this method is opened with the same pair.
            sessionManagerRead.OpenConnection(DecodeResourceString(542), DecodeResourceString(552));
            // BeginSession is called with an empty path and the don't-care open mode, the same
            // arguments used for every session here.
            sessionManagerRead.BeginSession("", ENOpenMode.omDontCare);

            // Country "US" with version 6.0; every message set in this method is created with
            // these values.
            IMsgSetRequest requestMsgSetRead = sessionManagerRead.CreateMsgSetRequest("US", 6, 0);
            // With roeContinue QuickBooks keeps processing later requests in a set after one fails
            // and reports each status in the response list.
            requestMsgSetRead.Attributes.OnError = ENRqOnError.roeContinue;

            // A single customer query whose only restriction is the modified-date window set
            // below.
            ICustomerQuery CustomerQuery = requestMsgSetRead.AppendCustomerQueryRq();
            // The window start is a resource string parsed with DateTime.Parse in the current
            // culture; a parse failure here is not caught anywhere in this method.
            CustomerQuery.ORCustomerListQuery.CustomerListFilter.FromModifiedDate.SetValue(DateTime.Parse(DecodeResourceString(20630)), true);
            // The window ends at the local time when the request is built, so customers changed
            // after that moment are not returned.
            CustomerQuery.ORCustomerListQuery.CustomerListFilter.ToModifiedDate.SetValue(DateTime.Now, false);

            // Runs the query synchronously and keeps the response object for the loop further
            // down.
            IMsgSetResponse responseMsgSetRead = sessionManagerRead.DoRequests(requestMsgSetRead);

            // The loop below reads this list after the read session has been ended and closed.
            IResponseList folderResponseListRead = responseMsgSetRead.ResponseList;

            // The read session is ended before the update session is opened, so the query and the
            // updates run in separate sessions.
            sessionManagerRead.EndSession();
            // The connection is closed after its session ends, the order used for every session in
            // this method.
            sessionManagerRead.CloseConnection();

            // Main session that carries every customer modify request; the custom-field writes and
            // edit-sequence reads use their own short sessions.
            QBSessionManager sessionManager = new QBSessionManagerClass();
            // Opened with the same connection pair as the read session.
            sessionManager.OpenConnection(DecodeResourceString(542), DecodeResourceString(552));
            sessionManager.BeginSession("", ENOpenMode.omDontCare);

            // One handler wraps the whole customer loop. An exception not caught lower down is
            // passed as text to QBCore.ActCodeUpdate, and all remaining responses and customers
            // are skipped.
            try
            {
                // Visits every response in the list in order, starting at index 0.
                for (int iResponse = 0; iResponse <= folderResponseListRead.Count - 1; iResponse++)
                {
                    // Each response corresponds to one request in the read message set.
                    IResponse response = folderResponseListRead.GetAt(iResponse);

                    // A response with null Detail carries no customer list and is skipped.
                    if (response.Detail != null)
                    {
                        // The type value is compared with a number rather than an enum member;
                        // only value 1015 is handled as a customer list.
                        int responseType = response.Type.GetValue();

                        if (responseType == 1015)
                        {
                            // Each entry of this list is one customer returned by the
                            // modified-date query.
                            ICustomerRetList CustomerList = (ICustomerRetList)response.Detail;

                            // For each customer the whole contact cache is scanned, so work grows
                            // as customers times contacts; 200 customers and 5,000 cached contacts
                            // give 1,000,000 account comparisons.
                            for (int iCustomer = 0; iCustomer <= CustomerList.Count - 1; iCustomer++)
                            {
                                ICustomerRet customerRet = CustomerList.GetAt(iCustomer);
                                // Holds the customer's ListID, the key matched against the cached
                                // account numbers.
                                string QBID;
                                try
                                {
                                    // GetValue on the ListID is wrapped because a customer without
                                    // a readable ID cannot be matched.
                                    QBID = customerRet.ListID.GetValue();
                                }
                                catch (Exception exc)
                                {
                                    // The exception text goes to QBCore.ActCodeUpdate before the
                                    // customer is skipped.
                                    QBCore.ActCodeUpdate(exc.ToString());
                                    // Moves on to the next customer; the contact scan never runs
                                    // for this one.
                                    continue;
                                }

                                // Zero-based progress per customer; the third of 40 customers
                                // reports 2 and 40.
                                lbl_status.Text = string.Format(DecodeResourceString(91934), iCustomer, CustomerList.Count);
                                Application.DoEvents();

                                // Scans every slot instead of stopping at the first match, so
                                // several Act contacts with the same account number each update
                                // the same customer in turn.
                                for (int iContact = 0; iContact < CCache.Length; iContact++)
                                {
                                    // All flags and values are declared inside the slot loop, so
                                    // each matched contact starts with every flag false and every
                                    // value empty; nothing carries over between slots.
                                    bool updateCustomer = false;
                                    bool updateCompanyName = false;
                                    // Each string pairs with the flag above it, and a value is
                                    // written to the modify request only when its flag is set.
                                    string companyName = "";
                                    bool updateContact = false;
                                    string contactName = "";
                                    bool updateAddr1 = false;
                                    string addr1 = "";
                                    bool updateAddr2 = false;
                                    string addr2 = "";
                                    bool updateAddr3 = false;
                                    string addr3 = "";
                                    bool updateAddr4 = false;
                                    string addr4 = "";
                                    bool updateAddr5 = false;
                                    string addr5 = "";
                                    bool updateCity = false;
                                    string city = "";
                                    bool updateState = false;
                                    string state = "";
                                    bool updateZip = false;
                                    string zip = "";
                                    bool updateCountry = false;
                                    string country = "";
                                    bool updatePhone = false;
                                    string phone = "";
                                    bool updateFax = false;
                                    string fax = "";
                                    bool updateAltPhone = false;
                                    string altPhone = "";
                                    bool updateEmail = false;
                                    string email = "";
                                    bool updateAltContact = false;
                                    string altContact = "";

                                    // An exact, case-sensitive comparison; "c-100" and "C-100" do
                                    // not match. Slots that do not match do nothing and the scan
                                    // moves on.
                                    if (CCache[iContact].AccountNumber == QBID)
                                    {
                                        // GetContactsByID takes an array, so a one-element array
                                        // is built. A cached ID that is not a valid Guid string
                                        // throws here, outside any inner try, and ends the loop
                                        // via the outer handler.
                                        Guid[] contactIds = new Guid[1];
                                        contactIds[0] = new Guid(CCache[iContact].Guid);

                                        // Every field read below for this contact uses this object
                                        // fetched by ID, not the entry in the original list.
                                        Act.Framework.Contacts.Contact QBContact = (Act.Framework.Contacts.Contact)actApplication.ActFramework.Contacts.GetContactsByID(null, contactIds)[0];
                                        QBContact.Update();

                                        // check to see if the contact is marked for sync
                                        bool syncContact = false;
                                        // The sync field is looked up by decoded name for each
                                        // matched contact instead of once like the account field.
                                        try
                                        {
                                            // A missing field or null value throws here, and the
                                            // empty catch leaves syncContact false.
                                            string syncValue = ((Act.Framework.Contacts.ContactFieldDescriptor)FindContactFieldByName(DecodeResourceString(9628))).GetValue(QBContact).ToString();

                                            // Only an exact match with the decoded marker value
                                            // enables syncing; any other value, including an empty
                                            // one, skips the contact.
                                            if (syncValue == DecodeResourceString(46208))
                                            {
                                                syncContact = true;
                                            }
                                        }
                                        catch
                                        {
                                        }

                                        // Contacts not marked for sync are dropped before any
                                        // QuickBooks write, including the custom-field writes.
                                        if (!syncContact)
                                        {
                                            // continue moves to the next cache slot, not the next
                                            // customer, so other contacts sharing this account
                                            // number are still checked.
                                            continue;
                                        }

                                        // custom fields here
                                        if (chk_CDSCustom.Checked)
                                        {
                                            // Copied so every data-extension request in the block
                                            // targets the matched customer.
                                            string customerListID = QBID;

                                            try
                                            {
                                                // A custom-field session is opened only when at
                                                // least one of the ten configured names is
                                                // non-empty; with all ten empty no request is built.
                                                // Each slot below is gated again by its own name.
                                                if (QBCore.FCustom1 != "" || QBCore.FCustom2 != "" || QBCore.FCustom3 != "" || QBCore.FCustom4 != "" || QBCore.FCustom5 != "" || QBCore.FCustom6 != "" || QBCore.FCustom7 != "" || QBCore.FCustom8 != "" || QBCore.FCustom9 != "" || QBCore.FCustom10 != "")
                                                {
                                                    // A short session of its own, opened for each
                                                    // matched contact while the main session stays open;
                                                    // its requests are sent before this contact's
                                                    // customer modify.
                                                    QBSessionManager sessionManagerCustom = new QBSessionManagerClass();
                                                    sessionManagerCustom.OpenConnection(DecodeResourceString(542), DecodeResourceString(552));
                                                    sessionManagerCustom.BeginSession("", ENOpenMode.omDontCare);

                                                    // All non-empty custom values for this contact are
                                                    // appended to this one set and sent in a single
                                                    // call.
                                                    IMsgSetRequest requestMsgSetCustom = sessionManagerCustom.CreateMsgSetRequest("US", 6, 0);
                                                    requestMsgSetCustom.Attributes.OnError = ENRqOnError.roeContinue;

                                                    // Each of the ten slots has its own try, so an error
                                                    // in one slot keeps the requests already appended
                                                    // and does not stop the later slots.
                                                    try
                                                    {
                                                        // Slot 1 runs only when a data-extension name is
                                                        // configured for it.
                                                        if (QBCore.FCustom1 != "")
                                                        {
                                                            // Starts empty so a failed Act read leaves nothing
                                                            // to send for this slot.
                                                            string customValue = "";
                                                            try
                                                            {
                                                                // Reads the mapped Act field for this contact; a
                                                                // null value or missing mapping throws and is
                                                                // ignored, keeping the empty string.
                                                                customValue = QBCore.MapFD_Custom1.GetValue(QBContact).ToString();
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            try
                                                            {
                                                                // When the mapping's type string equals the decoded
                                                                // date type name, the value is rewritten in the
                                                                // current culture's short date form, which drops any
                                                                // time part.
                                                                if (customValue != "" && QBCore.MapFD_Custom1_Type == DecodeResourceString(15978))
                                                                {
                                                                    // DateTime.Parse uses the current culture; text that
                                                                    // does not parse throws into the empty catch, so the
                                                                    // raw text is sent unchanged.
                                                                    DateTime customDate = DateTime.Parse(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            // Empty values are never written, so clearing a
                                                            // field in Act leaves the QuickBooks custom field as
                                                            // it was.
                                                            if (customValue != "")
                                                            {
                                                                // Appends one data-extension modify: owner ID "0",
                                                                // the configured name, the customer list type, this
                                                                // customer's ListID and the value.
                                                                IDataExtMod dataExtMod = requestMsgSetCustom.AppendDataExtModRq();
                                                                dataExtMod.OwnerID.SetValue("0");
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom1);
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(customerListID);
                                                                // The value is sent as text, whether it came
                                                                // straight from Act or was reformatted as a date
                                                                // above.
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    try
                                                    {
                                                        // Slot 2 repeats the read, date rewrite and append
                                                        // of slot 1, using FCustom2, MapFD_Custom2 and
                                                        // MapFD_Custom2_Type.
                                                        if (QBCore.FCustom2 != "")
                                                        {
                                                            string customValue = "";
                                                            try
                                                            {
                                                                customValue = QBCore.MapFD_Custom2.GetValue(QBContact).ToString();
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            try
                                                            {
                                                                // Slot 2 has its own type string, so one slot can be
                                                                // a date while its neighbours are plain text.
                                                                if (customValue != "" && QBCore.MapFD_Custom2_Type == DecodeResourceString(15978))
                                                                {
                                                                    DateTime customDate = DateTime.Parse(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            if (customValue != "")
                                                            {
                                                                IDataExtMod dataExtMod = requestMsgSetCustom.AppendDataExtModRq();
                                                                dataExtMod.OwnerID.SetValue("0");
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom2);
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(customerListID);
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    try
                                                    {
                                                        // Slot 3, same steps with FCustom3 and its mapping;
                                                        // an exception in slot 2 does not reach this block.
                                                        if (QBCore.FCustom3 != "")
                                                        {
                                                            string customValue = "";
                                                            try
                                                            {
                                                                customValue = QBCore.MapFD_Custom3.GetValue(QBContact).ToString();
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            try
                                                            {
                                                                if (customValue != "" && QBCore.MapFD_Custom3_Type == DecodeResourceString(15978))
                                                                {
                                                                    DateTime customDate = DateTime.Parse(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            if (customValue != "")
                                                            {
                                                                IDataExtMod dataExtMod = requestMsgSetCustom.AppendDataExtModRq();
                                                                dataExtMod.OwnerID.SetValue("0");
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom3);
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(customerListID);
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    try
                                                    {
                                                        // Slot 4, same steps with FCustom4, MapFD_Custom4
                                                        // and its type string.
                                                        if (QBCore.FCustom4 != "")
                                                        {
                                                            string customValue = "";
                                                            try
                                                            {
                                                                customValue = QBCore.MapFD_Custom4.GetValue(QBContact).ToString();
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            try
                                                            {
                                                                if (customValue != "" && QBCore.MapFD_Custom4_Type == DecodeResourceString(15978))
                                                                {
                                                                    DateTime customDate = DateTime.Parse(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            if (customValue != "")
                                                            {
                                                                IDataExtMod dataExtMod = requestMsgSetCustom.AppendDataExtModRq();
                                                                dataExtMod.OwnerID.SetValue("0");
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom4);
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(customerListID);
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    try
                                                    {
                                                        // Slot 5, same steps with FCustom5 and its mapping.
                                                        if (QBCore.FCustom5 != "")
                                                        {
                                                            string customValue = "";
                                                            try
                                                            {
                                                                customValue = QBCore.MapFD_Custom5.GetValue(QBContact).ToString();
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            try
                                                            {
                                                                if (customValue != "" && QBCore.MapFD_Custom5_Type == DecodeResourceString(15978))
                                                                {
                                                                    DateTime customDate = DateTime.Parse(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            if (customValue != "")
                                                            {
                                                                IDataExtMod dataExtMod = requestMsgSetCustom.AppendDataExtModRq();
                                                                dataExtMod.OwnerID.SetValue("0");
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom5);
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(customerListID);
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    try
                                                    {
                                                        // Slot 6, same steps with FCustom6 and its mapping.
                                                        if (QBCore.FCustom6 != "")
                                                        {
                                                            string customValue = "";
                                                            try
                                                            {
                                                                customValue = QBCore.MapFD_Custom6.GetValue(QBContact).ToString();
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            try
                                                            {
                                                                if (customValue != "" && QBCore.MapFD_Custom6_Type == DecodeResourceString(15978))
                                                                {
                                                                    DateTime customDate = DateTime.Parse(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            if (customValue != "")
                                                            {
                                                                IDataExtMod dataExtMod = requestMsgSetCustom.AppendDataExtModRq();
                                                                dataExtMod.OwnerID.SetValue("0");
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom6);
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(customerListID);
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    try
                                                    {
                                                        // Slot 7, same steps with FCustom7 and its mapping.
                                                        if (QBCore.FCustom7 != "")
                                                        {
                                                            string customValue = "";
                                                            try
                                                            {
                                                                customValue = QBCore.MapFD_Custom7.GetValue(QBContact).ToString();
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            try
                                                            {
                                                                if (customValue != "" && QBCore.MapFD_Custom7_Type == DecodeResourceString(15978))
                                                                {
                                                                    DateTime customDate = DateTime.Parse(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            if (customValue != "")
                                                            {
                                                                IDataExtMod dataExtMod = requestMsgSetCustom.AppendDataExtModRq();
                                                                dataExtMod.OwnerID.SetValue("0");
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom7);
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(customerListID);
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    try
                                                    {
                                                        // Slot 8, same steps with FCustom8 and its mapping.
                                                        if (QBCore.FCustom8 != "")
                                                        {
                                                            string customValue = "";
                                                            try
                                                            {
                                                                customValue = QBCore.MapFD_Custom8.GetValue(QBContact).ToString();
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            try
                                                            {
                                                                if (customValue != "" && QBCore.MapFD_Custom8_Type == DecodeResourceString(15978))
                                                                {
                                                                    DateTime customDate = DateTime.Parse(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            if (customValue != "")
                                                            {
                                                                IDataExtMod dataExtMod = requestMsgSetCustom.AppendDataExtModRq();
                                                                dataExtMod.OwnerID.SetValue("0");
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom8);
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(customerListID);
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    try
                                                    {
                                                        // Slot 9, same steps with FCustom9 and its mapping.
                                                        if (QBCore.FCustom9 != "")
                                                        {
                                                            string customValue = "";
                                                            try
                                                            {
                                                                customValue = QBCore.MapFD_Custom9.GetValue(QBContact).ToString();
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            try
                                                            {
                                                                if (customValue != "" && QBCore.MapFD_Custom9_Type == DecodeResourceString(15978))
                                                                {
                                                                    DateTime customDate = DateTime.Parse(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            if (customValue != "")
                                                            {
                                                                IDataExtMod dataExtMod = requestMsgSetCustom.AppendDataExtModRq();
                                                                dataExtMod.OwnerID.SetValue("0");
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom9);
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(customerListID);
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    try
                                                    {
                                                        // Slot 10, the last slot; after it the accumulated
                                                        // requests are sent together.
                                                        if (QBCore.FCustom10 != "")
                                                        {
                                                            string customValue = "";
                                                            try
                                                            {
                                                                customValue = QBCore.MapFD_Custom10.GetValue(QBContact).ToString();
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            try
                                                            {
                                                                if (customValue != "" && QBCore.MapFD_Custom10_Type == DecodeResourceString(15978))
                                                                {
                                                                    DateTime customDate = DateTime.Parse(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }

                                                            if (customValue != "")
                                                            {
                                                                IDataExtMod dataExtMod = requestMsgSetCustom.AppendDataExtModRq();
                                                                dataExtMod.OwnerID.SetValue("0");
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom10);
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(customerListID);
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    // Sends every appended data-extension request in one
                                                    // call; the returned response is not examined in
                                                    // this method.
                                                    sessionManagerCustom.DoRequests(requestMsgSetCustom);
                                                    // The custom session ends right after its single
                                                    // call, before the field comparison for this contact
                                                    // starts.
                                                    sessionManagerCustom.EndSession();
                                                    sessionManagerCustom.CloseConnection();
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        // compare Act fields with the QB customer
                                        try
                                        {
                                            string actCompanyName = QBCore.MapFD_BillA1.GetValue(QBContact).ToString();
                                            if (actCompanyName.ToUpper() != customerRet.CompanyName.GetValue().ToUpper())
                                            {
                                                updateCompanyName = true;
                                                updateCustomer = true;
                                                companyName = actCompanyName;
                                            }
                                        }
                                        catch
                                        {
                                            // Reached when either read throws, including when the
                                            // QB side has no value. The flags are raised first and
                                            // the Act value read again, so if that read also fails
                                            // the update still goes out with an empty company
                                            // name.
                                            try
                                            {
                                                updateCompanyName = true;
                                                updateCustomer = true;
                                                companyName = QBCore.MapFD_BillA1.GetValue(QBContact).ToString();
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        try
                                        {
                                            string actContact = QBCore.MapFD_BillA2.GetValue(QBContact).ToString();
                                            if (actContact.ToUpper() != customerRet.Contact.GetValue().ToUpper())
                                            {
                                                updateContact = true;
                                                updateCustomer = true;
                                                contactName = actContact;
                                            }
                                        }
                                        catch
                                        {
                                            // Same fallback as company name: flags are set before
                                            // the re-read, so a failed re-read sends an empty
                                            // contact.
                                            try
                                            {
                                                updateContact = true;
                                                updateCustomer = true;
                                                contactName = QBCore.MapFD_BillA2.GetValue(QBContact).ToString();
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        try
                                        {
                                            // Alternate contact has its own mapping and follows
                                            // the same compare-and-fallback pattern.
                                            string actAltContact = QBCore.MapFD_AltContact.GetValue(QBContact).ToString();
                                            if (actAltContact.ToUpper() != customerRet.AltContact.GetValue().ToUpper())
                                            {
                                                updateAltContact = true;
                                                updateCustomer = true;
                                                altContact = actAltContact;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                updateAltContact = true;
                                                updateCustomer = true;
                                                altContact = QBCore.MapFD_AltContact.GetValue(QBContact).ToString();
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        // billing address
                                        try
                                        {
                                            // Address 1 reads the same Act field as company name,
                                            // so when that value differs from QuickBooks both
                                            // fields are flagged.
                                            string actAddr1 = QBCore.MapFD_BillA1.GetValue(QBContact).ToString();
                                            if (actAddr1.ToUpper() != customerRet.BillAddress.Addr1.GetValue().ToUpper())
                                            {
                                                updateAddr1 = true;
                                                updateCustomer = true;
                                                addr1 = actAddr1;
                                            }
                                        }
                                        catch
                                        {
                                            // Fallback chain: re-read and flag the Act value; if
                                            // that throws too, flag address 1 with an empty
                                            // string, which later shifts addresses 2 to 5 up.
                                            try
                                            {
                                                string actAddr1 = QBCore.MapFD_BillA1.GetValue(QBContact).ToString();
                                                updateAddr1 = true;
                                                updateCustomer = true;
                                                addr1 = actAddr1;
                                            }
                                            catch
                                            {
                                                updateAddr1 = true;
                                                updateCustomer = true;
                                                addr1 = "";
                                            }
                                        }

                                        try
                                        {
                                            // Unlike address 1, addr2 is assigned before the
                                            // comparison, so it holds the Act value even when
                                            // unchanged; the shift of address lines later moves
                                            // this real Act text up.
                                            string actAddr2 = QBCore.MapFD_BillA2.GetValue(QBContact).ToString();
                                            addr2 = actAddr2;
                                            if (actAddr2.ToUpper() != customerRet.BillAddress.Addr2.GetValue().ToUpper())
                                            {
                                                updateAddr2 = true;
                                                updateCustomer = true;
                                                addr2 = actAddr2;
                                            }
                                        }
                                        catch
                                        {
                                            // Same two-step fallback as address 1, ending in an
                                            // empty, flagged address 2.
                                            try
                                            {
                                                string actAddr2 = QBCore.MapFD_BillA2.GetValue(QBContact).ToString();
                                                updateAddr2 = true;
                                                updateCustomer = true;
                                                addr2 = actAddr2;
                                            }
                                            catch
                                            {
                                                updateAddr2 = true;
                                                updateCustomer = true;
                                                addr2 = "";
                                            }
                                        }

                                        try
                                        {
                                            // Address 3 is pre-assigned like address 2, so a shift
                                            // can carry it into address 2 even when it matched
                                            // QuickBooks.
                                            string actAddr3 = QBCore.MapFD_BillA3.GetValue(QBContact).ToString();
                                            addr3 = actAddr3;
                                            if (actAddr3.ToUpper() != customerRet.BillAddress.Addr3.GetValue().ToUpper())
                                            {
                                                updateAddr3 = true;
                                                updateCustomer = true;
                                                addr3 = actAddr3;
                                            }
                                        }
                                        catch
                                        {
                                            // Same two-step fallback, ending in an empty, flagged
                                            // address 3.
                                            try
                                            {
                                                string actAddr3 = QBCore.MapFD_BillA3.GetValue(QBContact).ToString();
                                                updateAddr3 = true;
                                                updateCustomer = true;
                                                addr3 = actAddr3;
                                            }
                                            catch
                                            {
                                                updateAddr3 = true;
                                                updateCustomer = true;
                                                addr3 = "";
                                            }
                                        }

                                        try
                                        {
                                            // Address 4 is pre-assigned the same way for the
                                            // shift.
                                            string actAddr4 = QBCore.MapFD_BillA4.GetValue(QBContact).ToString();
                                            addr4 = actAddr4;
                                            if (actAddr4.ToUpper() != customerRet.BillAddress.Addr4.GetValue().ToUpper())
                                            {
                                                updateAddr4 = true;
                                                updateCustomer = true;
                                                addr4 = actAddr4;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string actAddr4 = QBCore.MapFD_BillA4.GetValue(QBContact).ToString();
                                                updateAddr4 = true;
                                                updateCustomer = true;
                                                addr4 = actAddr4;
                                            }
                                            catch
                                            {
                                                updateAddr4 = true;
                                                updateCustomer = true;
                                                addr4 = "";
                                            }
                                        }

                                        try
                                        {
                                            // Address 5 is pre-assigned as well; after a shift it
                                            // is replaced by an empty string anyway.
                                            string actAddr5 = QBCore.MapFD_BillA5.GetValue(QBContact).ToString();
                                            addr5 = actAddr5;
                                            if (actAddr5.ToUpper() != customerRet.BillAddress.Addr5.GetValue().ToUpper())
                                            {
                                                updateAddr5 = true;
                                                updateCustomer = true;
                                                addr5 = actAddr5;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string actAddr5 = QBCore.MapFD_BillA5.GetValue(QBContact).ToString();
                                                updateAddr5 = true;
                                                updateCustomer = true;
                                                addr5 = actAddr5;
                                            }
                                            catch
                                            {
                                                updateAddr5 = true;
                                                updateCustomer = true;
                                                addr5 = "";
                                            }
                                        }

                                        try
                                        {
                                            // City is not pre-assigned, so an unchanged city is
                                            // never written to the modify request.
                                            string actCity = QBCore.MapFD_BillCity.GetValue(QBContact).ToString();
                                            if (actCity.ToUpper() != customerRet.BillAddress.City.GetValue().ToUpper())
                                            {
                                                updateCity = true;
                                                updateCustomer = true;
                                                city = actCity;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                // Same two-step fallback as the address lines,
                                                // ending in an empty, flagged city.
                                                string actCity = QBCore.MapFD_BillCity.GetValue(QBContact).ToString();
                                                updateCity = true;
                                                updateCustomer = true;
                                                city = actCity;
                                            }
                                            catch
                                            {
                                                updateCity = true;
                                                updateCustomer = true;
                                                city = "";
                                            }
                                        }

                                        try
                                        {
                                            // State follows the same compare-and-fallback pattern
                                            // as city.
                                            string actState = QBCore.MapFD_BillState.GetValue(QBContact).ToString();
                                            if (actState.ToUpper() != customerRet.BillAddress.State.GetValue().ToUpper())
                                            {
                                                updateState = true;
                                                updateCustomer = true;
                                                state = actState;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string actState = QBCore.MapFD_BillState.GetValue(QBContact).ToString();
                                                updateState = true;
                                                updateCustomer = true;
                                                state = actState;
                                            }
                                            catch
                                            {
                                                updateState = true;
                                                updateCustomer = true;
                                                state = "";
                                            }
                                        }

                                        try
                                        {
                                            // The Act zip is compared with the QuickBooks postal
                                            // code field.
                                            string actZip = QBCore.MapFD_BillZip.GetValue(QBContact).ToString();
                                            if (actZip.ToUpper() != customerRet.BillAddress.PostalCode.GetValue().ToUpper())
                                            {
                                                updateZip = true;
                                                updateCustomer = true;
                                                zip = actZip;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string actZip = QBCore.MapFD_BillZip.GetValue(QBContact).ToString();
                                                updateZip = true;
                                                updateCustomer = true;
                                                zip = actZip;
                                            }
                                            catch
                                            {
                                                updateZip = true;
                                                updateCustomer = true;
                                                zip = "";
                                            }
                                        }

                                        try
                                        {
                                            // Country follows the same pattern and is written to
                                            // the bill address country.
                                            string actCountry = QBCore.MapFD_BillCountry.GetValue(QBContact).ToString();
                                            if (actCountry.ToUpper() != customerRet.BillAddress.Country.GetValue().ToUpper())
                                            {
                                                updateCountry = true;
                                                updateCustomer = true;
                                                country = actCountry;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string actCountry = QBCore.MapFD_BillCountry.GetValue(QBContact).ToString();
                                                updateCountry = true;
                                                updateCustomer = true;
                                                country = actCountry;
                                            }
                                            catch
                                            {
                                                updateCountry = true;
                                                updateCustomer = true;
                                                country = "";
                                            }
                                        }

                                        try
                                        {
                                            // Phone is compared with ToUpper applied only to the
                                            // Act value; for digits and punctuation ToUpper
                                            // changes nothing.
                                            string actPhone = QBCore.MapFD_Phone.GetValue(QBContact).ToString();
                                            if (actPhone.ToUpper() != customerRet.Phone.GetValue())
                                            {
                                                updatePhone = true;
                                                updateCustomer = true;
                                                phone = actPhone;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string actPhone = QBCore.MapFD_Phone.GetValue(QBContact).ToString();
                                                updatePhone = true;
                                                updateCustomer = true;
                                                phone = actPhone;
                                            }
                                            catch
                                            {
                                                updatePhone = true;
                                                updateCustomer = true;
                                                phone = "";
                                            }
                                        }

                                        try
                                        {
                                            // Fax uses the same one-sided upper-casing as phone.
                                            string actFax = QBCore.MapFD_Fax.GetValue(QBContact).ToString();
                                            if (actFax.ToUpper() != customerRet.Fax.GetValue())
                                            {
                                                updateFax = true;
                                                updateCustomer = true;
                                                fax = actFax;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string actFax = QBCore.MapFD_Fax.GetValue(QBContact).ToString();
                                                updateFax = true;
                                                updateCustomer = true;
                                                fax = actFax;
                                            }
                                            catch
                                            {
                                                updateFax = true;
                                                updateCustomer = true;
                                                fax = "";
                                            }
                                        }

                                        try
                                        {
                                            // Alternate phone uses the same comparison as phone.
                                            string actAltPhone = QBCore.MapFD_AltPhone.GetValue(QBContact).ToString();
                                            if (actAltPhone.ToUpper() != customerRet.AltPhone.GetValue())
                                            {
                                                updateAltPhone = true;
                                                updateCustomer = true;
                                                altPhone = actAltPhone;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string actAltPhone = QBCore.MapFD_AltPhone.GetValue(QBContact).ToString();
                                                updateAltPhone = true;
                                                updateCustomer = true;
                                                altPhone = actAltPhone;
                                            }
                                            catch
                                            {
                                                // This last fallback sets only updateAltPhone and
                                                // leaves updateCustomer as it was, so an unreadable
                                                // alternate phone on its own does not cause a modify
                                                // request.
                                                updateAltPhone = true;
                                                altPhone = "";
                                            }
                                        }

                                        try
                                        {
                                            // Email is compared with both sides upper-cased, like
                                            // the name and address fields.
                                            string actEmail = QBCore.MapFD_Email.GetValue(QBContact).ToString();
                                            if (actEmail.ToUpper() != customerRet.Email.GetValue().ToUpper())
                                            {
                                                updateEmail = true;
                                                updateCustomer = true;
                                                email = actEmail;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string actEmail = QBCore.MapFD_Email.GetValue(QBContact).ToString();
                                                updateEmail = true;
                                                updateCustomer = true;
                                                email = actEmail;
                                            }
                                            catch
                                            {
                                                updateEmail = true;
                                                updateCustomer = true;
                                                email = "";
                                            }
                                        }

                                        // A modify is built only when at least one comparison
                                        // raised updateCustomer; otherwise nothing more is sent
                                        // for this contact.
                                        if (updateCustomer)
                                        {
                                            try
                                            {
                                                // read the current edit sequence of the customer
                                                QBSessionManager sessionManagerReadCust = new QBSessionManagerClass();
                                                // The edit sequence is read just before the modify
                                                // because QuickBooks rejects a modify whose
                                                // EditSequence is not current. Reading it per
                                                // contact also picks up the new sequence after an
                                                // earlier contact has updated the same customer.
                                                sessionManagerReadCust.OpenConnection(DecodeResourceString(542), DecodeResourceString(552));
                                                sessionManagerReadCust.BeginSession("", ENOpenMode.omDontCare);

                                                IMsgSetRequest requestMsgSetCust = sessionManagerRead.CreateMsgSetRequest("US", 6, 0);
                                                requestMsgSetCust.Attributes.OnError = ENRqOnError.roeContinue;

                                                ICustomerQuery CustomerQueryRs = requestMsgSetCust.AppendCustomerQueryRq();
                                                // The query is narrowed to this one ListID, so the
                                                // first returned customer is the one being modified.
                                                CustomerQueryRs.ORCustomerListQuery.ListIDList.Add(QBID);
                                                CustomerQueryRs.OwnerIDList.Add("0");

                                                // Runs on the short read session, which is ended and
                                                // closed right after.
                                                IMsgSetResponse responseMsgSetCust = sessionManagerReadCust.DoRequests(requestMsgSetCust);
                                                IResponseList folderResponseListCust = responseMsgSetCust.ResponseList;

                                                sessionManagerReadCust.EndSession();
                                                sessionManagerReadCust.CloseConnection();

                                                // If the first response has no Detail, the cast
                                                // yields null and GetAt throws into the catch below,
                                                // which reports it and skips this contact's modify.
                                                IResponse responseCust = folderResponseListCust.GetAt(0);
                                                ICustomerRetList CustomerListQB = (ICustomerRetList)responseCust.Detail;

                                                // The modify set is built on the main session; only
                                                // fields whose flags are set get a value, and fields
                                                // left unset are not part of the request, so
                                                // QuickBooks keeps them.
                                                IMsgSetRequest requestMsgSetMod = sessionManager.CreateMsgSetRequest("US", 6, 0);
                                                requestMsgSetMod.Attributes.OnError = ENRqOnError.roeContinue;

                                                ICustomerMod CustMod = requestMsgSetMod.AppendCustomerModRq();

                                                // ListID and EditSequence together identify the
                                                // customer and the revision being changed.
                                                CustMod.ListID.SetValue(QBID);
                                                CustMod.EditSequence.SetValue(CustomerListQB.GetAt(0).EditSequence.GetValue());

                                                // Company name, contact with its derived first and
                                                // last names, and email go out only when core sync
                                                // is checked; address, phone, fax and the alternate
                                                // fields go out whenever flagged.
                                                if (updateCompanyName && chk_CoreSync.Checked)
                                                {
                                                    CustMod.CompanyName.SetValue(companyName);
                                                }

                                                if (updateContact && chk_CoreSync.Checked)
                                                {
                                                    CustMod.Contact.SetValue(contactName);

                                                    try
                                                    {
                                                        // When the mapped field's display name equals the
                                                        // decoded name, the contact's own FirstName property
                                                        // is sent; otherwise the name is split from the
                                                        // mapped field's text.
                                                        if (QBCore.MapFD_BillA2.DisplayName == DecodeResourceString(20450))
                                                        {
                                                            CustMod.FirstName.SetValue(QBContact.FirstName);
                                                        }
                                                        else
                                                        {
                                                            // split the name into its parts
                                                            string customerQBFull = QBCore.MapFD_BillA2.GetValue(QBContact).ToString();

                                                            string customerQBFull1 = "";
                                                            string customerQBFull2 = "";

                                                            // For a "Last, First" value, the part after the
                                                            // comma becomes the first name, with the comma and
                                                            // surrounding spaces removed. For "Smith, Ann",
                                                            // FirstName becomes "Ann" once the quotes and
                                                            // backticks are removed.
                                                            int iComma = customerQBFull.IndexOf(',');

                                                            // Needs text before the comma; a comma at index 0 or
                                                            // no comma at all falls to the space split.
                                                            if (iComma > 0)
                                                            {
                                                                customerQBFull2 = customerQBFull.Substring(0, iComma);
                                                                customerQBFull2 = customerQBFull2.Replace("'", "").Replace("`", "");
                                                                customerQBFull1 = customerQBFull.Substring(iComma + 1).Trim();
                                                                customerQBFull1 = customerQBFull1.Replace("'", "").Replace("`", "");

                                                                CustMod.FirstName.SetValue(customerQBFull1);
                                                            }
                                                            else
                                                            {
                                                                string customerQBLast3 = "";
                                                                string customerQBFirst2 = "";

                                                                // Without a usable comma, text before the first
                                                                // space is the first name, so "Ann Smith" gives
                                                                // "Ann"; a value with no space sets no first name.
                                                                int iSpace = customerQBFull.IndexOf(' ');

                                                                if (iSpace > 0)
                                                                {
                                                                    customerQBFirst2 = customerQBFull.Substring(0, iSpace);
                                                                    customerQBLast3 = customerQBFull.Substring(iSpace, customerQBFull.Length - iSpace);

                                                                    CustMod.FirstName.SetValue(customerQBFirst2);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        // Any failure in choosing or splitting the name sets
                                                        // FirstName to an empty string; a failure of that
                                                        // assignment is ignored too.
                                                        try
                                                        {
                                                            CustMod.FirstName.SetValue("");
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }

                                                    try
                                                    {
                                                        // Same choice for LastName: the contact's LastName
                                                        // property or the mapped text.
                                                        if (QBCore.MapFD_BillA2.DisplayName == DecodeResourceString(20450))
                                                        {
                                                            CustMod.LastName.SetValue(QBContact.LastName);
                                                        }
                                                        else
                                                        {
                                                            // split the name into its parts
                                                            string customerQBLast = QBCore.MapFD_BillA2.GetValue(QBContact).ToString();

                                                            string customerQBLast1 = "";
                                                            string customerQBLast2 = "";

                                                            int iComma = customerQBLast.IndexOf(',');

                                                            // For "Smith, Ann" the text before the comma,
                                                            // "Smith", with quotes and backticks removed,
                                                            // becomes the last name.
                                                            if (iComma > 0)
                                                            {
                                                                customerQBLast2 = customerQBLast.Substring(0, iComma);
                                                                customerQBLast2 = customerQBLast2.Replace("'", "").Replace("`", "");
                                                                customerQBLast1 = customerQBLast.Substring(iComma, customerQBLast.Length - iComma);
                                                                customerQBLast1 = customerQBLast1.Replace("'", "").Replace("`", "");

                                                                CustMod.LastName.SetValue(customerQBLast2);
                                                            }
                                                            else
                                                            {
                                                                string customerQBLast5 = "";
                                                                string customerQBFirst = "";

                                                                // For "Ann Smith" the substring starts at the space
                                                                // itself, so the value sent is " Smith" with its
                                                                // leading space.
                                                                int iSpace = customerQBLast.IndexOf(' ');

                                                                if (iSpace > 0)
                                                                {
                                                                    customerQBFirst = customerQBLast.Substring(0, iSpace);
                                                                    customerQBLast5 = customerQBLast.Substring(iSpace, customerQBLast.Length - iSpace);

                                                                    CustMod.LastName.SetValue(customerQBLast5);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        // As for FirstName, a failure leaves LastName set to
                                                        // an empty string.
                                                        try
                                                        {
                                                            CustMod.LastName.SetValue("");
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                }

                                                // move the address lines up when the first line is empty
                                                if (updateAddr1 && addr1 == "")
                                                {
                                                    // With addr1 empty, addr2 "Suite 4" and addr3 "12
                                                    // Main St", the result is addr1 "Suite 4", addr2 "12
                                                    // Main St" and addr5 empty. The shift runs once, so
                                                    // two empty leading lines still leave address 1
                                                    // empty.
                                                    addr1 = addr2;
                                                    addr2 = addr3;
                                                    addr3 = addr4;
                                                    addr4 = addr5;
                                                    addr5 = "";
                                                    // Addresses 2 to 5 are forced on so the shifted
                                                    // values replace every old line in QuickBooks.
                                                    updateAddr2 = updateAddr3 = updateAddr4 = updateAddr5 = true;
                                                }

                                                // Each assignment below depends only on its own
                                                // flag.
                                                if (updateAddr1)
                                                {
                                                    CustMod.BillAddress.Addr1.SetValue(addr1);
                                                }
                                                if (updateAddr2)
                                                {
                                                    CustMod.BillAddress.Addr2.SetValue(addr2);
                                                }
                                                if (updateAddr3)
                                                {
                                                    CustMod.BillAddress.Addr3.SetValue(addr3);
                                                }
                                                if (updateAddr4)
                                                {
                                                    CustMod.BillAddress.Addr4.SetValue(addr4);
                                                }
                                                if (updateAddr5)
                                                {
                                                    CustMod.BillAddress.Addr5.SetValue(addr5);
                                                }
                                                if (updateCity)
                                                {
                                                    CustMod.BillAddress.City.SetValue(city);
                                                }
                                                if (updateState)
                                                {
                                                    CustMod.BillAddress.State.SetValue(state);
                                                }
                                                if (updateZip)
                                                {
                                                    CustMod.BillAddress.PostalCode.SetValue(zip);
                                                }
                                                if (updateCountry)
                                                {
                                                    CustMod.BillAddress.Country.SetValue(country);
                                                }
                                                if (updatePhone)
                                                {
                                                    CustMod.Phone.SetValue(phone);
                                                }
                                                if (updateFax)
                                                {
                                                    CustMod.Fax.SetValue(fax);
                                                }
                                                if (updateAltPhone)
                                                {
                                                    CustMod.AltPhone.SetValue(altPhone);
                                                }
                                                if (updateAltContact)
                                                {
                                                    CustMod.AltContact.SetValue(altContact);
                                                }
                                                // Email alone among these trailing fields also needs
                                                // core sync checked.
                                                if (updateEmail && chk_CoreSync.Checked)
                                                {
                                                    CustMod.Email.SetValue(email);
                                                }

                                                // Sends the modify on the main session; the returned
                                                // response is not examined in this method.
                                                sessionManager.DoRequests(requestMsgSetMod);
                                            }
                                            catch (Exception exc)
                                            {
                                                // Errors while reading the edit sequence or building
                                                // the modify are passed as text to
                                                // QBCore.ActCodeUpdate, and the scan continues with
                                                // the next cache slot.
                                                QBCore.ActCodeUpdate(exc.ToString());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Reached for exceptions not handled at the customer or contact level, such as an
                // invalid cached ID; the remaining customers are not processed.
                QBCore.ActCodeUpdate(exc.ToString());
            }

            // The main session is ended here, after the try block. An exception thrown outside the
            // per-customer handling is logged by the catch above, so this still runs.
            sessionManager.EndSession();
            // Closed after the session ends, in the same order as the other sessions.
            sessionManager.CloseConnection();

            // Final status shown whether all customers were processed or the loop was ended early
            // by an exception.
            lbl_status.Text = DecodeResourceString(91990);
        }
    }
}
