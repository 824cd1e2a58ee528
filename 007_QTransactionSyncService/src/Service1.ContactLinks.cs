/*
 * Looks up one QuickBooks record by list id and copies its record type, name and parent list id
 * onto every contact in the given list and onto each contact's company. The customer query runs
 * first. For each returned customer, every contact is processed, its company is looked up through
 * actFramework, and, when isQBConnected is set, the company's own contacts also get the list id.
 * If a customer response's status message contains the LookupString(668) text, the same steps run
 * for a vendor query instead. Nearly every read and write is wrapped in an empty catch, so one
 * failed field or contact does not stop the rest.
 */
using System;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Keystroke.InteropQBFC8;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// Takes an open QBFC session manager, the list id to look up, and the contacts to update.
        /// The customer and vendor passes repeat the same per-contact update; only the source of
        /// recordType, name and parentListId differs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SyncQuickBooksContacts(
            string listId,
            ContactList contacts,
            QBSessionManager sessionManager
        )
        {
            // The request set is marked to continue on error, so a failed query comes back as a
            // status on its response, which the loop below checks, rather than stopping the set.
            IMsgSetRequest requestMsgSet = (IMsgSetRequest)CreateMsgSetRequest2(sessionManager, 6);
            SetOnError(GetRequestAttributes(requestMsgSet), ENRqOnError.roeContinue);
            ICustomerQuery customerQuery = (ICustomerQuery)AppendCustomerQuery(requestMsgSet);
            // The query is restricted to the single listId passed in, so at most the records with
            // that id come back.
            AddToStringList(GetListIdList(GetCustomerListQuery(customerQuery)), listId);
            // In QBFC an owner id on a query asks for the custom data extensions owned by that id
            // to be returned with each record.
            AddToGuidList(GetOwnerIdList(customerQuery), LookupString(662));
            IMsgSetResponse responseMsgSet = (IMsgSetResponse)ExecuteRequests(sessionManager, requestMsgSet);
            IResponseList responseList = (IResponseList)GetResponseList(responseMsgSet);

            // Set only when a response's status message contains the LookupString(668) text; it
            // alone decides whether the vendor pass after this loop runs.
            bool customerNotFound = false;
            // The bound "count - 1" with "<=" visits indexes 0 to count - 1; an empty list gives a
            // bound of -1 and no iterations.
            for (int index = 0; index <= GetResponseCount(responseList) - 1; index++)
            {
                IResponse response = (IResponse)GetResponseAt(responseList, index);
                // The check comes before the detail check, so a matching status is seen even when
                // the response has no detail. The break also skips any later responses in the
                // list.
                if (TextContains(GetStatusMessage(response), LookupString(668)))
                {
                    customerNotFound = true;
                    break;
                }
                // A response with no detail, such as a query that matched nothing, has no records
                // to apply and is skipped.
                if (GetResponseDetail(response) == null)
                {
                    continue;
                }
                // Only responses of the customer query type reach the cast to ICustomerRetList
                // below; any other type is passed over.
                if (GetResponseTypeValue(GetResponseType(response)) != CustomerQueryResponseType)
                {
                    continue;
                }

                ICustomerRetList customerRetList = (ICustomerRetList)GetResponseDetail(response);
                for (int customerIndex = 0; customerIndex <= GetCustomerRetCount(customerRetList) - 1; customerIndex++)
                {
                    ICustomerRet customerRet = (ICustomerRet)GetCustomerRetAt(customerRetList, customerIndex);
                    // Each customer starts from empty strings, so a value whose getter throws
                    // below is written out as "" rather than kept from the previous customer.
                    string recordType = "";
                    string parentListId = "";
                    string name = "";
                    try
                    {
                        // If any step of the parent-ref chain throws, parentListId keeps "", which
                        // then selects the second record-type string.
                        parentListId = (string)GetIdTypeValue(GetBaseRefListId(GetParentRef(customerRet)));
                    }
                    catch
                    {
                    }
                    try
                    {
                        // For example, a customer with a parent ref gets LookupString(2522) as
                        // recordType. A top-level customer, whose parentListId is "", gets
                        // LookupString(2532).
                        if (AreStringsDifferent(parentListId, ""))
                        {
                            recordType = (string)LookupString(2522);
                        }
                        else
                        {
                            recordType = (string)LookupString(2532);
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        name = (string)GetStringTypeValue(GetCustomerName(customerRet));
                    }
                    catch
                    {
                    }
                    // Descriptor for the contact field named by LookupString(6722). Below, listId
                    // is written into it on every contact of a matched company.
                    ContactFieldDescriptor listIdField = FindContactField((string)LookupString(6722));

                    try
                    {
                        // The count is re-read on each pass. The outer try ends this loop if
                        // anything escapes the per-contact catch.
                        for (int contactIndex = 0; contactIndex < GetDataListCount(contacts); contactIndex++)
                        {
                            // Reset per contact so a company found for an earlier contact is never
                            // reused. It stays null when the lookup below fails, which skips every
                            // company step but still lets the contact's own fields be written.
                            Company company = null;
                            try
                            {
                                // UpdateEntity is called on the contact before anything is read
                                // from it, and again after all its fields are written.
                                UpdateEntity(GetContactAt(contacts, contactIndex));
                                try
                                {
                                    try
                                    {
                                        // The company lookup takes an id array, so the contact's
                                        // one company id is wrapped in a one-element array and the
                                        // first result is taken.
                                        Guid[] companyIds = new Guid[1];
                                        companyIds[0] = GetContactCompanyId(GetContactAt(contacts, contactIndex));
                                        company = (Company)GetCompanyAt(GetCompaniesById(GetCompanies(actFramework), null, companyIds), 0);
                                    }
                                    catch
                                    {
                                    }
                                    // The company and its contacts are changed only while
                                    // isQBConnected is set. The contact's own fields below are
                                    // written either way.
                                    if (company != null && isQBConnected)
                                    {
                                        try
                                        {
                                            ContactList companyContacts = (ContactList)GetCompanyContacts(company, null);
                                            for (int companyContactIndex = 0; companyContactIndex < GetDataListCount(companyContacts); companyContactIndex++)
                                            {
                                                UpdateEntity(GetContactAt(companyContacts, companyContactIndex));
                                                try
                                                {
                                                    // The value is written only when it differs from
                                                    // listId. If reading or converting it throws, for
                                                    // example ToString on a null value, the catch writes
                                                    // listId anyway.
                                                    if (AreStringsDifferent(GetDescriptorValue(listIdField, GetContactAt(companyContacts, companyContactIndex)).ToString(), listId))
                                                    {
                                                        SetDescriptorValue(listIdField, GetContactAt(companyContacts, companyContactIndex), listId);
                                                    }
                                                }
                                                catch
                                                {
                                                    // This fallback write is not guarded. If it throws,
                                                    // the exception reaches the catch around the loop,
                                                    // and the remaining company contacts are left as
                                                    // they are.
                                                    SetDescriptorValue(listIdField, GetContactAt(companyContacts, companyContactIndex), listId);
                                                }
                                                UpdateEntity(GetContactAt(companyContacts, companyContactIndex));
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        // Each of the three company fields uses the same pattern:
                                        // compare the stored value, write on a difference, and on
                                        // any exception try a blind write whose own failure is
                                        // ignored. UpdateEntity runs on the company before and
                                        // after the three writes.
                                        UpdateEntity(company);
                                        try
                                        {
                                            // The company's id field receives recordType, the
                                            // looked-up type string chosen above, not a QuickBooks
                                            // id.
                                            if (AreStringsDifferent(GetDescriptorValue(CompanyIdField, company).ToString(), recordType))
                                            {
                                                SetDescriptorValue(CompanyIdField, company, recordType);
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                SetDescriptorValue(CompanyIdField, company, recordType);
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        try
                                        {
                                            if (AreStringsDifferent(GetDescriptorValue(CompanyNameField, company).ToString(), name))
                                            {
                                                SetDescriptorValue(CompanyNameField, company, name);
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                SetDescriptorValue(CompanyNameField, company, name);
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        try
                                        {
                                            // The company's parent field receives parentListId,
                                            // which is "" for a customer with no parent ref.
                                            if (AreStringsDifferent(GetDescriptorValue(CompanyParentField, company).ToString(), parentListId))
                                            {
                                                SetDescriptorValue(CompanyParentField, company, parentListId);
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                SetDescriptorValue(CompanyParentField, company, parentListId);
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        UpdateEntity(company);
                                    }
                                }
                                catch
                                {
                                }
                                // After the company block, UpdateEntity runs on the company once
                                // more when one was found, and a further time when isQBConnected
                                // is also set. Each call has its own guard, so one failing does
                                // not skip the other.
                                try
                                {
                                    try
                                    {
                                        if (company != null)
                                        {
                                            UpdateEntity(company);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    try
                                    {
                                        if (company != null && isQBConnected)
                                        {
                                            UpdateEntity(company);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                catch
                                {
                                }
                                // The contact's own three fields follow the same compare, write
                                // and fallback pattern: the id field gets recordType, the name
                                // field gets name, and CompanyField gets parentListId.
                                try
                                {
                                    if (AreStringsDifferent(GetDescriptorValue(ContactIdField, GetContactAt(contacts, contactIndex)).ToString(), recordType))
                                    {
                                        SetDescriptorValue(ContactIdField, GetContactAt(contacts, contactIndex), recordType);
                                    }
                                }
                                catch
                                {
                                    try
                                    {
                                        SetDescriptorValue(ContactIdField, GetContactAt(contacts, contactIndex), recordType);
                                    }
                                    catch
                                    {
                                    }
                                }
                                try
                                {
                                    if (AreStringsDifferent(GetDescriptorValue(ContactNameField, GetContactAt(contacts, contactIndex)).ToString(), name))
                                    {
                                        SetDescriptorValue(ContactNameField, GetContactAt(contacts, contactIndex), name);
                                    }
                                }
                                catch
                                {
                                    try
                                    {
                                        SetDescriptorValue(ContactNameField, GetContactAt(contacts, contactIndex), name);
                                    }
                                    catch
                                    {
                                    }
                                }
                                try
                                {
                                    // CompanyField is set from the parent list id, not from the
                                    // company record found above.
                                    if (AreStringsDifferent(GetDescriptorValue(CompanyField, GetContactAt(contacts, contactIndex)).ToString(), parentListId))
                                    {
                                        SetDescriptorValue(CompanyField, GetContactAt(contacts, contactIndex), parentListId);
                                    }
                                }
                                catch
                                {
                                    try
                                    {
                                        SetDescriptorValue(CompanyField, GetContactAt(contacts, contactIndex), parentListId);
                                    }
                                    catch
                                    {
                                    }
                                }
                                // The contact is finished with UpdateEntity. An exception anywhere
                                // unguarded in this contact's block lands in the catch below, and
                                // the loop moves on to the next contact.
                                UpdateEntity(GetContactAt(contacts, contactIndex));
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

            // The vendor query runs only when a customer response carried the LookupString(668)
            // status text. Otherwise the customer pass is the whole result.
            if (!customerNotFound)
            {
                return;
            }

            // This is a fresh request set on the same session, with the same continue-on-error
            // setting, so the earlier customer query is not sent again.
            requestMsgSet = (IMsgSetRequest)CreateMsgSetRequest2(sessionManager, 6);
            SetOnError(GetRequestAttributes(requestMsgSet), ENRqOnError.roeContinue);
            IVendorQuery vendorQuery = (IVendorQuery)AppendVendorQuery(requestMsgSet);
            // The vendor query uses the same listId and the same owner id as the customer query.
            AddToStringList(GetVendorListIds(GetVendorListQuery(vendorQuery)), listId);
            AddToGuidList(GetVendorOwnerIds(vendorQuery), LookupString(662));
            responseMsgSet = (IMsgSetResponse)ExecuteRequests(sessionManager, requestMsgSet);
            responseList = (IResponseList)GetResponseList(responseMsgSet);

            for (int index = 0; index <= GetResponseCount(responseList) - 1; index++)
            {
                IResponse response = (IResponse)GetResponseAt(responseList, index);
                // Unlike the customer pass, a matching status here ends the method at once, with
                // no further fallback.
                if (TextContains(GetStatusMessage(response), LookupString(668)))
                {
                    return;
                }
                if (GetResponseDetail(response) == null)
                {
                    continue;
                }
                // Only responses of type 1110 reach the cast to IVendorRetList below.
                if (GetResponseTypeValue(GetResponseType(response)) != 1110)
                {
                    continue;
                }

                IVendorRetList vendorRetList = (IVendorRetList)GetResponseDetail(response);
                for (int vendorIndex = 0; vendorIndex <= GetVendorCount(vendorRetList) - 1; vendorIndex++)
                {
                    IVendorRet vendorRet = (IVendorRet)GetVendorAt(vendorRetList, vendorIndex);
                    // parentListId is never assigned in the vendor pass, so CompanyParentField and
                    // CompanyField receive "" whenever their stored value differs from "".
                    string recordType = "";
                    string parentListId = "";
                    string name = "";
                    try
                    {
                        // Every vendor gets the same fixed recordType, LookupString(18166),
                        // instead of choosing between two strings based on a parent ref.
                        recordType = (string)LookupString(18166);
                    }
                    catch
                    {
                    }
                    try
                    {
                        name = (string)GetStringTypeValue(GetVendorName(vendorRet));
                    }
                    catch
                    {
                    }
                    // This is the same list-id field as in the customer pass, looked up again for
                    // each vendor.
                    ContactFieldDescriptor listIdField = FindContactField((string)LookupString(6722));

                    try
                    {
                        // From here on, the per-contact steps match the customer pass, applied
                        // with the vendor's name and fixed recordType.
                        for (int contactIndex = 0; contactIndex < GetDataListCount(contacts); contactIndex++)
                        {
                            Company company = null;
                            try
                            {
                                UpdateEntity(GetContactAt(contacts, contactIndex));
                                try
                                {
                                    try
                                    {
                                        Guid[] companyIds = new Guid[1];
                                        companyIds[0] = GetContactCompanyId(GetContactAt(contacts, contactIndex));
                                        company = (Company)GetCompanyAt(GetCompaniesById(GetCompanies(actFramework), null, companyIds), 0);
                                    }
                                    catch
                                    {
                                    }
                                    // As in the customer pass, the company and its contacts are
                                    // changed only when a company was found and isQBConnected is
                                    // set.
                                    if (company != null && isQBConnected)
                                    {
                                        try
                                        {
                                            ContactList companyContacts = (ContactList)GetCompanyContacts(company, null);
                                            for (int companyContactIndex = 0; companyContactIndex < GetDataListCount(companyContacts); companyContactIndex++)
                                            {
                                                UpdateEntity(GetContactAt(companyContacts, companyContactIndex));
                                                try
                                                {
                                                    if (AreStringsDifferent(GetDescriptorValue(listIdField, GetContactAt(companyContacts, companyContactIndex)).ToString(), listId))
                                                    {
                                                        SetDescriptorValue(listIdField, GetContactAt(companyContacts, companyContactIndex), listId);
                                                    }
                                                }
                                                catch
                                                {
                                                    // This fallback write is not guarded, so an
                                                    // exception here ends the loop over the company's
                                                    // contacts.
                                                    SetDescriptorValue(listIdField, GetContactAt(companyContacts, companyContactIndex), listId);
                                                }
                                                UpdateEntity(GetContactAt(companyContacts, companyContactIndex));
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        // The company's three fields are compared and written
                                        // between two UpdateEntity calls, with a guarded fallback
                                        // write for each.
                                        UpdateEntity(company);
                                        try
                                        {
                                            if (AreStringsDifferent(GetDescriptorValue(CompanyIdField, company).ToString(), recordType))
                                            {
                                                SetDescriptorValue(CompanyIdField, company, recordType);
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                SetDescriptorValue(CompanyIdField, company, recordType);
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        try
                                        {
                                            if (AreStringsDifferent(GetDescriptorValue(CompanyNameField, company).ToString(), name))
                                            {
                                                SetDescriptorValue(CompanyNameField, company, name);
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                SetDescriptorValue(CompanyNameField, company, name);
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        try
                                        {
                                            if (AreStringsDifferent(GetDescriptorValue(CompanyParentField, company).ToString(), parentListId))
                                            {
                                                SetDescriptorValue(CompanyParentField, company, parentListId);
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                SetDescriptorValue(CompanyParentField, company, parentListId);
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        UpdateEntity(company);
                                    }
                                }
                                catch
                                {
                                }
                                // UpdateEntity runs on the company again: once when one was found,
                                // and once more when isQBConnected is also set.
                                try
                                {
                                    try
                                    {
                                        if (company != null)
                                        {
                                            UpdateEntity(company);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    try
                                    {
                                        if (company != null && isQBConnected)
                                        {
                                            UpdateEntity(company);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                catch
                                {
                                }
                                // The vendor's recordType, name and "" parent id are written to
                                // the contact's id, name and company fields.
                                try
                                {
                                    if (AreStringsDifferent(GetDescriptorValue(ContactIdField, GetContactAt(contacts, contactIndex)).ToString(), recordType))
                                    {
                                        SetDescriptorValue(ContactIdField, GetContactAt(contacts, contactIndex), recordType);
                                    }
                                }
                                catch
                                {
                                    try
                                    {
                                        SetDescriptorValue(ContactIdField, GetContactAt(contacts, contactIndex), recordType);
                                    }
                                    catch
                                    {
                                    }
                                }
                                try
                                {
                                    if (AreStringsDifferent(GetDescriptorValue(ContactNameField, GetContactAt(contacts, contactIndex)).ToString(), name))
                                    {
                                        SetDescriptorValue(ContactNameField, GetContactAt(contacts, contactIndex), name);
                                    }
                                }
                                catch
                                {
                                    try
                                    {
                                        SetDescriptorValue(ContactNameField, GetContactAt(contacts, contactIndex), name);
                                    }
                                    catch
                                    {
                                    }
                                }
                                try
                                {
                                    if (AreStringsDifferent(GetDescriptorValue(CompanyField, GetContactAt(contacts, contactIndex)).ToString(), parentListId))
                                    {
                                        SetDescriptorValue(CompanyField, GetContactAt(contacts, contactIndex), parentListId);
                                    }
                                }
                                catch
                                {
                                    try
                                    {
                                        SetDescriptorValue(CompanyField, GetContactAt(contacts, contactIndex), parentListId);
                                    }
                                    catch
                                    {
                                    }
                                }
                                // The contact is finished with UpdateEntity. A failure before this
                                // point skips to the next contact.
                                UpdateEntity(GetContactAt(contacts, contactIndex));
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
