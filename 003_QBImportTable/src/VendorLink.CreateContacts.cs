/*
 * Finds QuickBooks vendors that have no matching Act contact yet, lists them in a grid, and
 * creates Act contacts for the rows still marked with the selection value. BuildCacheQBData
 * queries vendors modified within a date window and keeps the raw responses in BuildresponseList.
 * It then fills QBCache and adds a grid row for each vendor whose ListID is absent from CCache.
 * simpleButton3_Click reads that grid and walks BuildresponseList again to find each chosen vendor
 * by ListID, so it depends on BuildCacheQBData having run first. lbl_CreateStatus is updated at
 * each stage, and simpleButton2_Click closes the form.
 */
namespace QBImportTable
{
    using Act.Framework.Contacts;
    using Keystroke.InteropQBFC8;
    using System;
    using System.Windows.Forms;
    public partial class VendorLink : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Queries vendors through QBFC in one session, then builds QBCache from the replies and
        /// shows the unlinked vendors in grid_QBBuild. Each row has four cells: ListID, vendor
        /// name, contact name and the lookup 764 value that simpleButton3_Click checks before
        /// creating a contact.
        /// </summary>
        public void BuildCacheQBData()
        {
            SetControlText(lbl_CreateStatus, GetLookupValue(21340));
            // Pumps pending UI events so the new status text is painted before the blocking
            // QuickBooks calls start.
            ProcessPendingEvents();

            QBSessionManager manager = new QBSessionManagerClass();
            // The steps run in a fixed order: open the connection, begin the session, run the
            // requests, end the session, then close the connection. The response list stays usable
            // after the close because it is held in BuildresponseList.
            OpenSessionConnection(manager, GetLookupValue(542), GetLookupValue(552));
            BeginQBSession(manager, "", ENOpenMode.omDontCare);
            IMsgSetRequest iMsgSetRequest = (IMsgSetRequest)CreateMsgSetRequest(manager, 6);
            // roeContinue makes QuickBooks keep processing the rest of the message set after a
            // failed request, so errors surface per response instead of stopping the set.
            SetRequestOnError(GetRequestAttributes(iMsgSetRequest), ENRqOnError.roeContinue);
            IVendorQuery QBVendorEndpoint = (IVendorQuery)AppendVendorQuery(iMsgSetRequest);
            // The filter limits vendors to those modified from the date parsed from lookup 20630
            // up to the current time. A vendor not changed in that window never reaches QBCache or
            // the grid.
            SetDateTimeValue(GetFromModifiedDate(GetVendorListFilter(GetVendorListQuery(QBVendorEndpoint))), ParseDateTime(GetLookupValue(20630)), true);
            SetDateTimeValue(GetToModifiedDate(GetVendorListFilter(GetVendorListQuery(QBVendorEndpoint))), GetCurrentDateTime(), false);
            // BuildresponseList is a field that simpleButton3_Click reads again for full vendor
            // details, so this method must run before that handler.
            responses2 = (IMsgSetResponse)DoSessionRequests(manager, iMsgSetRequest);
            BuildresponseList = (IResponseList)GetResponseList(responses2);
            EndQBSession(manager);
            CloseSessionConnection(manager);

            SetControlText(lbl_CreateStatus, GetLookupValue(21414));
            ProcessPendingEvents();

            // This first pass only counts vendor records so QBCache can be sized exactly. Both
            // passes skip responses with no detail or with a type other than
            // VendorQueryResponseType, which keeps the count and the fill in step. Example: two
            // vendor responses holding 3 and 2 vendors give vendorCount 5.
            int vendorCount = 0;
            for (int i = 0; i <= GetResponseCount(BuildresponseList) - 1; i++)
            {
                IResponse iResponse = (IResponse)GetResponseAt(BuildresponseList, i);
                if (GetResponseDetail(iResponse) == null || GetResponseTypeCode(GetResponseType(iResponse)) != VendorQueryResponseType)
                {
                    continue;
                }

                IVendorRetList vendorRetList = (IVendorRetList)GetResponseDetail(iResponse);
                for (int j = 0; j <= GetVendorRetCount(vendorRetList) - 1; j++)
                {
                    vendorCount++;
                }
            }

            // Slots are written directly by index. Because the second pass applies the same
            // filters as the first, cacheIndex runs exactly from 0 to vendorCount-1.
            QBCache = new QBAccountCache[vendorCount];
            int cacheIndex = 0;
            for (int i = 0; i <= GetResponseCount(BuildresponseList) - 1; i++)
            {
                IResponse iResponse = (IResponse)GetResponseAt(BuildresponseList, i);
                if (GetResponseDetail(iResponse) == null || GetResponseTypeCode(GetResponseType(iResponse)) != VendorQueryResponseType)
                {
                    continue;
                }

                IVendorRetList vendorRetList = (IVendorRetList)GetResponseDetail(iResponse);
                for (int j = 0; j <= GetVendorRetCount(vendorRetList) - 1; j++)
                {
                    IVendorRet vendRet = (IVendorRet)GetVendorRetAt(vendorRetList, j);
                    // SkipMe is set false for every entry built here, so the SkipMe check in the
                    // matching pass never skips any of them.
                    QBCache[cacheIndex].SkipMe = false;
                    // Each field read has its own guard. A vendor missing a name, contact or
                    // ListID gets an empty string for that field instead of aborting the loop.
                    try
                    {
                        QBCache[cacheIndex].Company = (string)GetStringValue(GetVendorName(vendRet));
                    }
                    catch
                    {
                        QBCache[cacheIndex].Company = "";
                    }

                    try
                    {
                        QBCache[cacheIndex].Fullname = (string)GetStringValue(GetVendorContact(vendRet));
                    }
                    catch
                    {
                        QBCache[cacheIndex].Fullname = "";
                    }

                    try
                    {
                        // QBAccountNumber holds the vendor ListID. It is the key used both to
                        // match against CCache and to find the vendor again when creating
                        // contacts.
                        QBCache[cacheIndex].QBAccountNumber = (string)GetIdValue(GetVendorListId(vendRet));
                    }
                    catch
                    {
                        QBCache[cacheIndex].QBAccountNumber = "";
                    }

                    cacheIndex++;
                }
            }

            // This third pass adds a grid row only for a vendor that passes every filter below: it
            // is not linked to a cached contact, its names are not both blank, and its names are
            // not both equal to the lookup 1034 value.
            for (int i = 0; i < QBCache.Length; i++)
            {
                bool notLinked = true;
                if (QBCache[i].SkipMe)
                {
                    continue;
                }

                // A linear search over CCache; the vendor counts as linked when any cached contact
                // has the same account number. An exception from one comparison is ignored and the
                // search moves on to the next contact. With an empty CCache, every vendor counts
                // as unlinked.
                for (int c = 0; c < CCache.Length; c++)
                {
                    string accountNumber = QBCache[i].QBAccountNumber;
                    try
                    {
                        if (AreStringsEqual(accountNumber, CCache[c].QBAccountNumber))
                        {
                            notLinked = false;
                            break;
                        }
                    }
                    catch
                    {
                    }
                }

                if (!notLinked)
                {
                    continue;
                }

                // Vendors whose name and contact are both empty are left out of the grid. This
                // includes vendors whose reads failed above and fell back to empty strings.
                if (AreStringsEqual(QBCache[i].Company, "") && AreStringsEqual(QBCache[i].Fullname, ""))
                {
                    continue;
                }

                // A row is dropped only when both fields equal the lookup 1034 value; if just one
                // of them matches, the row is kept.
                if (AreStringsEqual(QBCache[i].Company, GetLookupValue(1034)) && AreStringsEqual(QBCache[i].Fullname, GetLookupValue(1034)))
                {
                    continue;
                }

                string[] rowData = new string[4];
                rowData[0] = QBCache[i].QBAccountNumber;
                rowData[1] = QBCache[i].Company;
                rowData[2] = QBCache[i].Fullname;
                // The fourth cell carries the marker value that simpleButton3_Click requires
                // before it will create a contact from the row.
                rowData[3] = (string)GetLookupValue(764);
                AddGridRow(GetGridRows(grid_QBBuild), rowData);
            }

            // The final status is set after all grid rows have been added.
            SetControlText(lbl_CreateStatus, GetLookupValue(22592));
        }

        /// <summary>
        /// Walks the grid rows and, for each marked row, scans the whole BuildresponseList for
        /// vendors with that row's ListID. Each match becomes a new Act contact. The contact is
        /// filled from the vendor's name, contact, address, phones, email, terms and account
        /// number, and the ListID is stored in the link field.
        /// </summary>
        public void simpleButton3_Click(object sender, EventArgs e)
        {
            // The link field descriptor is resolved once, by the name from lookup 9726. It is then
            // reused to write the ListID into every contact created below.
            ContactFieldDescriptor linkField = (ContactFieldDescriptor)FindContactFieldByName(GetLookupValue(9726));
            for (int rowIndex = 0; rowIndex < GetGridRowCount(GetGridRows(grid_QBBuild)); rowIndex++)
            {
                // The status text shows the current row index, counting from zero.
                SetControlText(lbl_CreateStatus, ConcatStrings(GetLookupValue(21752), rowIndex.ToString()));
                ProcessPendingEvents();
                // Any exception for a row ends work on that row only, and the loop continues with
                // the next row. This includes a row that has no fourth cell.
                try
                {
                    // A row whose fourth cell differs from the lookup 764 marker is skipped, so no
                    // contact is created for it.
                    if (!AreStringsEqual(GetCellValue(GetCellAt(GetRowCells(GetGridRowAt(GetGridRows(grid_QBBuild), rowIndex)), 3)).ToString(), GetLookupValue(764)))
                    {
                        continue;
                    }

                    string accountNumber = GetCellValue(GetCellAt(GetRowCells(GetGridRowAt(GetGridRows(grid_QBBuild), rowIndex)), 0)).ToString();
                    // Every vendor whose ListID matches the row's creates its own contact. A row
                    // matching no vendor in the stored responses creates nothing.
                    for (int responseIndex = 0; responseIndex <= GetResponseCount(BuildresponseList) - 1; responseIndex++)
                    {
                        IResponse iResponse = (IResponse)GetResponseAt(BuildresponseList, responseIndex);
                        if (GetResponseDetail(iResponse) == null)
                        {
                            continue;
                        }

                        int typeCode = GetResponseTypeCode(GetResponseType(iResponse));
                        if (typeCode != VendorQueryResponseType)
                        {
                            continue;
                        }

                        IVendorRetList vendorRetList = (IVendorRetList)GetResponseDetail(iResponse);
                        for (int vendorIndex = 0; vendorIndex <= GetVendorRetCount(vendorRetList) - 1; vendorIndex++)
                        {
                            IVendorRet vendRet = (IVendorRet)GetVendorRetAt(vendorRetList, vendorIndex);
                            try
                            {
                                string listId = (string)GetIdValue(GetVendorListId(vendRet));
                                if (!AreStringsEqual(listId, accountNumber))
                                {
                                    continue;
                                }

                                // The new contact comes from the contacts manager of the Act
                                // framework held in QBCore._act.
                                Contact component = (Contact)CreateNewContact(GetContactsManager(GetActFramework(QBCore._act)));
                                try
                                {
                                    SetContactFullName(component, GetStringValue(GetVendorContact(vendRet)));
                                }
                                catch
                                {
                                }

                                // The contact is saved here, right after the full name is set, and
                                // saved again at the end. If this first save throws, the catch
                                // around this vendor skips every later field and the second save.
                                UpdateMutableEntity(component);

                                try
                                {
                                    SetContactCompany(component, GetStringValue(GetVendorName(vendRet)));
                                }
                                catch
                                {
                                }

                                try
                                {
                                    // Stores the grid row's ListID in the link field, tying the
                                    // new contact to its vendor.
                                    SetDescriptorValue(linkField, component, accountNumber);
                                }
                                catch
                                {
                                }

                                // bill stays 0 if the block below throws before any branch assigns
                                // it. That value selects the same address lines as the both-names
                                // case.
                                int bill = 0;
                                try
                                {
                                    // Names and address lines are compared in uppercase, so
                                    // spotting an address line that repeats the vendor, contact or
                                    // company name ignores case. Any value that cannot be read
                                    // stays empty.
                                    string vendorName = "";
                                    string contactName = "";
                                    string companyName = "";
                                    string addrLine1 = "";
                                    string addrLine2 = "";
                                    string addrLine3 = "";
                                    string addrLine4 = "";
                                    string addrLine5 = "";
                                    try
                                    {
                                        vendorName = (string)ToUpperText(GetStringValue(GetVendorName(vendRet)));
                                    }
                                    catch
                                    {
                                    }

                                    try
                                    {
                                        contactName = (string)ToUpperText(GetStringValue(GetVendorContact(vendRet)));
                                    }
                                    catch
                                    {
                                    }

                                    try
                                    {
                                        companyName = (string)ToUpperText(GetStringValue(GetVendorCompanyName(vendRet)));
                                    }
                                    catch
                                    {
                                    }

                                    try
                                    {
                                        addrLine1 = (string)ToUpperText(GetStringValue(GetAddressLine1(GetVendorAddress(vendRet))));
                                    }
                                    catch
                                    {
                                    }

                                    try
                                    {
                                        addrLine2 = (string)ToUpperText(GetStringValue(GetAddressLine2(GetVendorAddress(vendRet))));
                                    }
                                    catch
                                    {
                                    }

                                    try
                                    {
                                        addrLine3 = (string)ToUpperText(GetStringValue(GetAddressLine3(GetVendorAddress(vendRet))));
                                    }
                                    catch
                                    {
                                    }

                                    try
                                    {
                                        addrLine4 = (string)ToUpperText(GetStringValue(GetAddressLine4(GetVendorAddress(vendRet))));
                                    }
                                    catch
                                    {
                                    }

                                    try
                                    {
                                        addrLine5 = (string)ToUpperText(GetStringValue(GetAddressLine5(GetVendorAddress(vendRet))));
                                    }
                                    catch
                                    {
                                    }

                                    // billA1 and billA2 start as the same lookup value, and each
                                    // is cleared when its address line repeats a name. An unread
                                    // address line stays empty and equals any name that is also
                                    // empty, so it counts as a name line. Example: line1 "Acme Co"
                                    // with vendor name "ACME CO" and line2 "12 Main St" matching
                                    // no name gives billA1 cleared, billA2 kept, and bill 1.
                                    string billA1 = (string)GetLookupValue(22764);
                                    string billA2 = (string)GetLookupValue(22764);
                                    if (AreStringsEqual(addrLine1, companyName) || AreStringsEqual(addrLine1, vendorName) || AreStringsEqual(addrLine1, contactName))
                                    {
                                        billA1 = "";
                                    }

                                    if (AreStringsEqual(addrLine2, companyName) || AreStringsEqual(addrLine2, vendorName) || AreStringsEqual(addrLine2, contactName))
                                    {
                                        billA2 = "";
                                    }

                                    // With line1 a name and line2 not (bill 1), lines 2 and 3 are
                                    // used. With line1 not a name (bill 2), lines 1 and 2 are used.
                                    // With both names (bill 0), lines 3 and 4 are used.
                                    if (AreStringsEqual(billA1, "") && AreStringsEqual(billA2, ""))
                                    {
                                        bill = 0;
                                    }
                                    else if (AreStringsEqual(billA1, "") && AreStringsDifferent(billA2, ""))
                                    {
                                        bill = 1;
                                    }
                                    else if (AreStringsDifferent(billA1, ""))
                                    {
                                        // When line1 is not a name, bill 2 is chosen whatever
                                        // line2 holds.
                                        bill = 2;
                                    }
                                }
                                catch
                                {
                                }

                                // These writes read the original-case address lines from vendRet,
                                // not the uppercased copies that were used for the comparison.
                                if (bill == 0)
                                {
                                    try
                                    {
                                        SetDescriptorValue(QBCore.MapFD_BillA3, component, GetStringValue(GetAddressLine3(GetVendorAddress(vendRet))));
                                    }
                                    catch
                                    {
                                    }

                                    try
                                    {
                                        SetDescriptorValue(QBCore.MapFD_BillA4, component, GetStringValue(GetAddressLine4(GetVendorAddress(vendRet))));
                                    }
                                    catch
                                    {
                                    }
                                }
                                else if (bill == 1)
                                {
                                    try
                                    {
                                        SetDescriptorValue(QBCore.MapFD_BillA3, component, GetStringValue(GetAddressLine2(GetVendorAddress(vendRet))));
                                    }
                                    catch
                                    {
                                    }

                                    try
                                    {
                                        SetDescriptorValue(QBCore.MapFD_BillA4, component, GetStringValue(GetAddressLine3(GetVendorAddress(vendRet))));
                                    }
                                    catch
                                    {
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        SetDescriptorValue(QBCore.MapFD_BillA3, component, GetStringValue(GetAddressLine1(GetVendorAddress(vendRet))));
                                    }
                                    catch
                                    {
                                    }

                                    try
                                    {
                                        SetDescriptorValue(QBCore.MapFD_BillA4, component, GetStringValue(GetAddressLine2(GetVendorAddress(vendRet))));
                                    }
                                    catch
                                    {
                                    }
                                }

                                try
                                {
                                    // City, state, postal code and country are written the same
                                    // way whichever bill value was chosen.
                                    SetDescriptorValue(QBCore.MapFD_BillCity, component, GetStringValue(GetAddressCity(GetVendorAddress(vendRet))));
                                }
                                catch
                                {
                                }

                                try
                                {
                                    SetDescriptorValue(QBCore.MapFD_BillState, component, GetStringValue(GetAddressState(GetVendorAddress(vendRet))));
                                }
                                catch
                                {
                                }

                                try
                                {
                                    SetDescriptorValue(QBCore.MapFD_BillZip, component, GetStringValue(GetAddressPostalCode(GetVendorAddress(vendRet))));
                                }
                                catch
                                {
                                }

                                try
                                {
                                    SetDescriptorValue(QBCore.MapFD_BillCountry, component, GetStringValue(GetAddressCountry(GetVendorAddress(vendRet))));
                                }
                                catch
                                {
                                }

                                try
                                {
                                    SetDescriptorValue(QBCore.MapFD_Phone, component, GetStringValue(GetVendorPhone(vendRet)));
                                }
                                catch
                                {
                                }

                                try
                                {
                                    SetDescriptorValue(QBCore.MapFD_AltPhone, component, GetStringValue(GetVendorAltPhone(vendRet)));
                                }
                                catch
                                {
                                }

                                try
                                {
                                    SetDescriptorValue(QBCore.MapFD_Fax, component, GetStringValue(GetVendorFax(vendRet)));
                                }
                                catch
                                {
                                }

                                try
                                {
                                    SetDescriptorValue(QBCore.MapFD_Email, component, GetStringValue(GetVendorEmail(vendRet)));
                                }
                                catch
                                {
                                }

                                try
                                {
                                    // Terms are taken from the full name of the vendor's terms
                                    // reference.
                                    SetDescriptorValue(QBCore.MapFD_Terms, component, GetStringValue(GetRefFullName(GetVendorTermsRef(vendRet))));
                                }
                                catch
                                {
                                }

                                try
                                {
                                    // MapFD_AccountNumber receives the vendor's own account number
                                    // field, which is separate from the ListID stored in the link
                                    // field.
                                    SetDescriptorValue(QBCore.MapFD_AccountNumber, component, GetStringValue(GetVendorAccountNumber(vendRet)));
                                }
                                catch
                                {
                                }

                                // This second save commits every field set after the first save.
                                // Failures of individual field writes were ignored, so the contact
                                // is saved with whatever fields succeeded.
                                UpdateMutableEntity(component);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch
                {
                }
            }

            // The completion status is shown once, after every grid row has been processed.
            SetControlText(lbl_CreateStatus, GetLookupValue(22820));
            ProcessPendingEvents();
        }

        /// <summary>
        /// Closes the form without saving or clearing any state.
        /// </summary>
        public void simpleButton2_Click(object sender, EventArgs e)
        {
            CloseForm(this);
        }
    }
}
