/*
 * Copies one accounting record, named by its id in QBIDs, onto the matching CRM contacts and their
 * linked companies, then pulls that record's transactions. StartProcess fetches the record as a
 * customer or vendor and finds the contacts tagged with the id, or creates one when CreateFromQb
 * allows it. For each contact it writes every synced field whose stored text differs, and saves
 * the company and the contact through UpdateEntity. The chk_ flags choose which SyncTransactions
 * calls follow, and pref_CompanyLink decides whether companies are written. QBDays is widened for
 * the final totals step and put back at the end, and errors that escape are rethrown or logged
 * according to errorHandling.
 */
#define TRACE
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DorleTro.Shared;
using DorleTro.Shared.Customers;
using DorleTro.Shared.Payments;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Web;

namespace DorleTro.API.Manager
{
    public sealed partial class ActHelper
    {
        /// <summary>
        /// NoInlining stops the JIT from folding StartProcess into its callers, so it always runs
        /// as its own stack frame. cType picks the lookup and which field set is copied. DaysToSync
        /// sets where the transaction window starts. forceRefresh is passed only to the Customer
        /// transaction syncs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartProcess(CustomerType cType, string QBIDs, int DaysToSync, SyncErrorHandling errorHandling, bool forceRefresh = false)
        {
            // QBDays is shared state that the totals step near the end overrides, so the old value
            // is kept here and written back after the try/catch. The early return for a missing
            // contact leaves before that restore. This does not matter, because QBDays is only
            // changed later.
            int prevQbDays = QBDays;

            try
            {
                // Stays empty unless the Customer or Vendor branch reads the record's contact
                // name. That name is then written to each contact's fd_QBContact field.
                string qbContactName = "";

                // The transaction window runs from DaysToSync days before now to five years ahead,
                // so future-dated items are included. Example: DaysToSync = 30 gives a FromDate
                // thirty days before the current time and a ToDate five years after it. DaysToSync
                // = 0 starts the window at the current time. GetCurrentTime is called twice, so
                // the two ends can be apart by the time between the calls.
                DateTime FromDate = GetCurrentTime().AddDays(-DaysToSync);
                DateTime ToDate = GetCurrentTime().AddYears(5);

                // c is used by the creation path, by the Customer field reads and by
                // SyncCustomerContacts at the end. The Vendor branch replaces it with a fresh
                // fetch.
                Customer c = null;
                // Customer ids are looked up as customers and Vendor ids as vendors. Any other type
                // leaves c null.
                if (cType == CustomerType.Customer)
                    c = (Customer)FetchCustomerById(GetApiManagerInstance(), QBIDs);
                else if (cType == CustomerType.Vendor)
                    c = (Customer)FetchVendorById(GetApiManagerInstance(), QBIDs);

                // These are the CRM contacts already tied to this id, and the result decides
                // between updating, creating or giving up. A null list and an empty list are
                // treated alike below.
                ContactList oList = GetContactsByQbId(QBIDs);

                if (oList == null || oList.Count == 0)
                {
                    // Creation runs only when no contact matched and the CreateFromQb setting
                    // allows it. Otherwise the list stays empty and the method returns at the next
                    // check.
                    if (CreateFromQb)
                    {
                        LogMessage(logger, "Contact not found in AccountsLive.  Creating from QuickBooks.");
                        // This path reads the name from c. For a customer type that is neither
                        // Customer nor Vendor, c is null here.
                        Act.Framework.Contacts.Contact contact = (Act.Framework.Contacts.Contact)NewContact(ReadContacts(ActFwk));
                        // The new contact's full name is the record's item name. The same id used
                        // for the lookup above goes into fd_QBInternalID.
                        SetContactFullName(contact, ReadItemName(c));
                        SetDescriptorValue(fd_QBInternalID, contact, QBIDs);
                        // The new contact is saved first. ResolveContactList then turns that
                        // single contact into the list the rest of the method works on, so a
                        // created contact gets the same field copy as a found one.
                        UpdateEntity(contact);

                        oList = (ContactList)ResolveContactList(ReadContacts(ActFwk), contact);
                        LogMessage(logger, "Contact creation successful.");
                    }
                }

                // Checked again after the creation attempt. It covers both the case where creation
                // was not allowed and the case where creation left an empty list. Returning here
                // skips the field copy, the transactions, the totals and the QBDays restore.
                if (oList == null || oList.Count == 0)
                {
                    // The message is logged without an error level and the method returns
                    // normally, so errorHandling has no effect when no contact exists.
                    LogMessage(logger, $"Customer with QBID {QBIDs} was not found in AccountsLive. Use the 'Create from QuickBooks' option to automatically create the contact from QuickBooks if permitted. [#104]");
                    return;
                }
                else
                {
                    LogMessage(logger, $"Total contacts in this process result set: {oList.Count.ToString()}");
                }

                if (oList != null)
                {
                    // Only Customer and Vendor have a branch. For any other type the contacts are
                    // neither updated nor used for transactions, and only the totals step below
                    // can still run.
                    if (cType == CustomerType.Customer)
                    {
                        // The accounting contact name is kept in qbContactName and written to each
                        // CRM contact's QB contact field.
                        qbContactName = (string)ReadCustomerContact(c);
                        // All of these defaults except DefaultShipAddr are overwritten by the
                        // reads below. DefaultShipAddr stays empty if the shipping-address block
                        // throws or if the first address line is empty.
                        string DefaultShipAddr = "";
                        double cBalance = 0;
                        string cRep = "";
                        string cCustomerType = "";
                        double cCreditLimit = 0;
                        string cTerms = "";
                        string cPriceLevel = "";
                        string cQBAccount = "";
                        string cParentQBID = "";
                        string cCustomerName = "";
                        string cTaxCode = "";
                        string cTaxItem = "";
                        string cNotes = "";

                        try
                        {
                            // Any exception while reading the address is swallowed, which leaves
                            // DefaultShipAddr empty and lets the sync go on. ReadShippingAddress
                            // is called afresh for each of the five lines.
                            string shipLine1 = "", shipLine2 = "", shipLine3 = "", shipLine4 = "", shipLine5 = "";

                            shipLine1 = (string)ReadAddressLine1(ReadShippingAddress(c));
                            shipLine2 = (string)ReadAddressLine2(ReadShippingAddress(c));
                            shipLine3 = (string)ReadAddressLine3(ReadShippingAddress(c));
                            shipLine4 = (string)ReadAddressLine4(ReadShippingAddress(c));
                            shipLine5 = (string)ReadAddressLine5(ReadShippingAddress(c));

                            // Lines are joined only as an unbroken run starting from the first
                            // line, and each is followed by Environment.NewLine. A lone first line
                            // gets no trailing newline. Example: the lines "A", "B", "", "D", ""
                            // give "A", NewLine, "B", NewLine. The fourth line is dropped because
                            // the third is empty. A null line counts as non-empty here and renders
                            // as nothing.
                            if (shipLine1 != "" && shipLine2 != "" && shipLine3 != "" && shipLine4 != "" && shipLine5 != "")
                                DefaultShipAddr = $"{shipLine1}{Environment.NewLine}{shipLine2}{Environment.NewLine}{shipLine3}{Environment.NewLine}{shipLine4}{Environment.NewLine}{shipLine5}{Environment.NewLine}";
                            else if (shipLine1 != "" && shipLine2 != "" && shipLine3 != "" && shipLine4 != "")
                                DefaultShipAddr = $"{shipLine1}{Environment.NewLine}{shipLine2}{Environment.NewLine}{shipLine3}{Environment.NewLine}{shipLine4}{Environment.NewLine}";
                            else if (shipLine1 != "" && shipLine2 != "" && shipLine3 != "")
                                DefaultShipAddr = $"{shipLine1}{Environment.NewLine}{shipLine2}{Environment.NewLine}{shipLine3}{Environment.NewLine}";
                            else if (shipLine1 != "" && shipLine2 != "")
                                DefaultShipAddr = $"{shipLine1}{Environment.NewLine}{shipLine2}{Environment.NewLine}";
                            else if (shipLine1 != "")
                                DefaultShipAddr = shipLine1;
                        }
                        catch { }

                        // These reads sit outside any inner try. A failure in one of them abandons
                        // the whole Customer branch before any contact is touched and goes to the
                        // outer catch, where errorHandling decides between rethrowing and logging.
                        cNotes = (string)ReadCustomerNotes(c);
                        cTaxCode = (string)ReadSalesTaxCode(c);
                        cTaxItem = (string)ReadSalesTaxNumber(c);
                        cParentQBID = (string)ReadParentId(c);
                        cCustomerName = (string)ReadItemName(c);
                        cBalance = ReadTotalBalance(c);
                        cRep = (string)ReadSalesRep(c);
                        cCustomerType = (string)ReadCustomerType(c);
                        cCreditLimit = ReadCreditLimit(c);
                        cTerms = (string)ReadTerms(c);
                        cPriceLevel = (string)ReadPriceLevel(c);
                        cQBAccount = (string)ReadAccountNumber(c);

                        string cReferenceNum = "";
                        string cJobStatus = "";
                        string cJobStartDate = "";
                        string cJobProjectedEndDate = "";
                        string cJobEndDate = "";
                        string cJobDesc = "";
                        string cJobType = "";

                        // The resale number is kept as cReferenceNum and written to both the
                        // company's and the contact's resale-number fields.
                        cReferenceNum = (string)ReadResaleNumber(c);
                        cJobStatus = (string)ReadJobStatus(c);
                        // Job status is rewritten before any comparison. "Pending", "Not awarded",
                        // "None" and the empty string all become "None". "Awarded" becomes "In
                        // progress" and "Closed" becomes "Complete". Any other text, and null,
                        // passes through unchanged.
                        if (cJobStatus == "Pending") cJobStatus = "None";
                        if (cJobStatus == "Awarded") cJobStatus = "In progress";
                        if (cJobStatus == "Closed") cJobStatus = "Complete";
                        if (cJobStatus == "Not awarded") cJobStatus = "None";
                        if (cJobStatus == "None") cJobStatus = "None";
                        if (cJobStatus == string.Empty) cJobStatus = "None";

                        // Each date is turned into short-date text in local time and the current
                        // culture. The field blocks later compare that text with the stored
                        // value's ToString. To write, they parse the text back with
                        // DateTime.Parse, so the value written is the date at midnight.
                        cJobStartDate = ReadJobStartDate(c).LocalDateTime.ToShortDateString();
                        cJobProjectedEndDate = ReadJobProjectedEndDate(c).LocalDateTime.ToShortDateString();
                        cJobEndDate = ReadJobEndDate(c).LocalDateTime.ToShortDateString();
                        cJobDesc = (string)ReadJobDescription(c);
                        cJobType = (string)ReadJobType(c);

                        // Each contact is handled inside its own try: first its company fields
                        // when linked, then its own fields, then a save. An exception that escapes
                        // aborts only that contact, and the loop moves on to the next one.
                        for (int i = 0; i < oList.Count; i++)
                        {
                            // Reset for every contact, so a failed lookup cannot reuse the
                            // previous contact's company.
                            Act.Framework.Companies.Company acom = null;
                            try
                            {
                                try
                                {
                                    try
                                    {
                                        // The contact's company id is wrapped in a one-element
                                        // array for the lookup by ids, and the first result is
                                        // taken. Any exception here is swallowed and leaves acom
                                        // null, which skips the company field block for this
                                        // contact.
                                        Guid[] companyIds = new Guid[1];
                                        companyIds[0] = ReadContactCompanyId(oList[i]);
                                        acom = (Act.Framework.Companies.Company)GetCompanyAt(FetchCompaniesById(ReadCompanies(ActFwk), null, companyIds), 0);
                                    }
                                    catch { }

                                    // Company fields are written only when a company was found and
                                    // the pref_CompanyLink setting is on. The first of the two
                                    // extra saves further down still runs without the setting
                                    // whenever a company exists.
                                    if (acom != null && pref_CompanyLink)
                                    {
                                        try
                                        {
                                            // Every contact of the linked company, not only the
                                            // ones matched by id, gets this id in fd_QBInternalID.
                                            // Each is saved whether it changed or not. If the
                                            // write inside the inner catch throws, control leaves
                                            // the loop, and the company's remaining contacts are
                                            // skipped on this run.
                                            ContactList companyContacts = (ContactList)FetchCompanyContacts(acom, null);
                                            for (int j = 0; j < companyContacts.Count; j++)
                                            {
                                                try
                                                {
                                                    object isValue = GetDescriptorValue(fd_QBInternalID, companyContacts[j]);
                                                    // A null stored value becomes a null id, which
                                                    // differs from any non-null QBIDs and so triggers
                                                    // the write.
                                                    string storedId = isValue != null ? isValue.ToString() : null;
                                                    if (storedId != QBIDs)
                                                        SetDescriptorValue(fd_QBInternalID, companyContacts[j], QBIDs);
                                                }
                                                catch
                                                {
                                                    SetDescriptorValue(fd_QBInternalID, companyContacts[j], QBIDs);
                                                }

                                                UpdateEntity(companyContacts[j]);
                                            }
                                        }
                                        catch { }

                                        try
                                        {
                                            // Each company field below follows one pattern. The
                                            // code reads the stored value, compares its ToString
                                            // with the new text and writes only when they differ.
                                            // If the read or the comparison throws, it tries the
                                            // write anyway and ignores a second failure. Because
                                            // of ?., a missing stored value reads as null, so it
                                            // is written unless the new value is null too.
                                            // Example: a stored "X" and a new "X" write nothing,
                                            // while a stored null and a new "X" write "X".
                                            if (GetDescriptorValue(fdC_TaxCode, acom)?.ToString() != cTaxCode)
                                                SetDescriptorValue(fdC_TaxCode, acom, cTaxCode);
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(fdC_TaxCode, acom, cTaxCode); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(fdC_TaxItem, acom)?.ToString() != cTaxItem)
                                                SetDescriptorValue(fdC_TaxItem, acom, cTaxItem);
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(fdC_TaxItem, acom, cTaxItem); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(fdC_ResaleNum, acom)?.ToString() != cReferenceNum)
                                                SetDescriptorValue(fdC_ResaleNum, acom, cReferenceNum);
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(fdC_ResaleNum, acom, cReferenceNum); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(fdC_JobStatus, acom)?.ToString() != cJobStatus)
                                                SetDescriptorValue(fdC_JobStatus, acom, cJobStatus);
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(fdC_JobStatus, acom, cJobStatus); } catch { }
                                        }

                                        try
                                        {
                                            // The comparison is on text, so the write is skipped
                                            // only when the stored date's ToString exactly equals
                                            // the short-date string. If the short-date text cannot
                                            // be parsed, both the write and the retry in the catch
                                            // throw, and the field keeps its old value.
                                            if (GetDescriptorValue(fdC_JobStartDate, acom)?.ToString() != cJobStartDate)
                                                SetDescriptorValue(fdC_JobStartDate, acom, DateTime.Parse(cJobStartDate));
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(fdC_JobStartDate, acom, DateTime.Parse(cJobStartDate)); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(fdC_JobProjectedEndDate, acom)?.ToString() != cJobProjectedEndDate)
                                                SetDescriptorValue(fdC_JobProjectedEndDate, acom, DateTime.Parse(cJobProjectedEndDate));
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(fdC_JobProjectedEndDate, acom, DateTime.Parse(cJobProjectedEndDate)); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(fdC_JobEndDate, acom)?.ToString() != cJobEndDate)
                                                SetDescriptorValue(fdC_JobEndDate, acom, DateTime.Parse(cJobEndDate));
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(fdC_JobEndDate, acom, DateTime.Parse(cJobEndDate)); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(fdC_JobDesc, acom)?.ToString() != cJobDesc)
                                                SetDescriptorValue(fdC_JobDesc, acom, cJobDesc);
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(fdC_JobDesc, acom, cJobDesc); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(fdC_JobType, acom)?.ToString() != cJobType)
                                                SetDescriptorValue(fdC_JobType, acom, cJobType);
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(fdC_JobType, acom, cJobType); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(QBC_CustomerName, acom)?.ToString() != cCustomerName)
                                                SetDescriptorValue(QBC_CustomerName, acom, cCustomerName);
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(QBC_CustomerName, acom, cCustomerName); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(QBC_ParentQBID, acom)?.ToString() != cParentQBID)
                                                SetDescriptorValue(QBC_ParentQBID, acom, cParentQBID);
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(QBC_ParentQBID, acom, cParentQBID); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(fdC_QBAccount, acom)?.ToString() != cQBAccount)
                                                SetDescriptorValue(fdC_QBAccount, acom, cQBAccount);
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(fdC_QBAccount, acom, cQBAccount); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(fdC_PriceLevel, acom)?.ToString() != cPriceLevel)
                                                SetDescriptorValue(fdC_PriceLevel, acom, cPriceLevel);
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(fdC_PriceLevel, acom, cPriceLevel); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(fdC_Rep, acom)?.ToString() != cRep)
                                                SetDescriptorValue(fdC_Rep, acom, cRep);
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(fdC_Rep, acom, cRep); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(QBC_Type, acom)?.ToString() != cCustomerType)
                                                SetDescriptorValue(QBC_Type, acom, cCustomerType);
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(QBC_Type, acom, cCustomerType); } catch { }
                                        }

                                        try
                                        {
                                            // Numeric fields are compared as doubles but written
                                            // as decimals. This company read has no ?., so a
                                            // missing stored value throws here and the catch
                                            // writes the value. Example: a stored "100" with
                                            // cBalance 100.0 writes nothing, while a stored "99.5"
                                            // with cBalance 100.0 writes 100m.
                                            if (Convert.ToDouble(GetDescriptorValue(fdC_TotalBalance, acom).ToString()) != cBalance)
                                                SetDescriptorValue(fdC_TotalBalance, acom, Convert.ToDecimal(cBalance));
                                        }
                                        catch
                                        {
                                            try { SetDescriptorValue(fdC_TotalBalance, acom, Convert.ToDecimal(cBalance)); } catch { }
                                        }

                                        try
                                        {
                                            if (Convert.ToDouble(GetDescriptorValue(fdC_CreditLimit, acom).ToString()) != cCreditLimit)
                                                SetDescriptorValue(fdC_CreditLimit, acom, Convert.ToDecimal(cCreditLimit));
                                        }
                                        catch
                                        {
                                            try { SetDescriptorValue(fdC_CreditLimit, acom, Convert.ToDecimal(cCreditLimit)); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(fdC_Terms, acom)?.ToString() != cTerms)
                                                SetDescriptorValue(fdC_Terms, acom, cTerms);
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(fdC_Terms, acom, cTerms); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(QBc_Notes, acom)?.ToString() != cNotes)
                                                SetDescriptorValue(QBc_Notes, acom, cNotes.Replace("\n", Environment.NewLine));
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(QBc_Notes, acom, cNotes.Replace("\n", Environment.NewLine)); } catch { }
                                        }

                                        try
                                        {
                                            // The ship-to text goes through the same newline
                                            // replacement in both the comparison and the write, so
                                            // both use identical text.
                                            if (GetDescriptorValue(QBc_DefaultShipto, acom)?.ToString() != DefaultShipAddr.Replace("\n", Environment.NewLine))
                                                SetDescriptorValue(QBc_DefaultShipto, acom, DefaultShipAddr.Replace("\n", Environment.NewLine));
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(QBc_DefaultShipto, acom, DefaultShipAddr.Replace("\n", Environment.NewLine)); } catch { }
                                        }

                                        // One save commits all the company field changes made in
                                        // this block. If it throws, the catch around the block
                                        // swallows it, and the contact's own fields are still
                                        // updated below.
                                        UpdateEntity(acom);
                                    }
                                }
                                catch { }

                                // After the field block the company is saved again. It is saved
                                // once whenever it was found, and a second time when
                                // pref_CompanyLink is on. Each save's failure is ignored on its
                                // own.
                                try
                                {
                                    try
                                    {
                                        if (acom != null)
                                            UpdateEntity(acom);
                                    }
                                    catch { }

                                    try
                                    {
                                        if (acom != null && pref_CompanyLink)
                                            UpdateEntity(acom);
                                    }
                                    catch { }
                                }
                                catch { }

                                try
                                {
                                    // From here the contact itself is updated with the same
                                    // compare-then-write pattern used for the company. These
                                    // writes run whether or not a company was found or linked.
                                    // fd_QBContact gets the record's contact name read before the
                                    // loop.
                                    if (GetDescriptorValue(fd_QBContact, oList[i])?.ToString() != qbContactName)
                                        SetDescriptorValue(fd_QBContact, oList[i], qbContactName);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_QBContact, oList[i], qbContactName); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(QB_Notes, oList[i])?.ToString() != cNotes)
                                        SetDescriptorValue(QB_Notes, oList[i], cNotes.Replace("\n", Environment.NewLine));
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(QB_Notes, oList[i], cNotes.Replace("\n", Environment.NewLine)); } catch { }
                                }

                                try
                                {
                                    // The contact's ship-to goes through the same replacement and
                                    // comparison as the company's, so a contact and its linked
                                    // company receive the same address text.
                                    if (GetDescriptorValue(QB_DefaultShipto, oList[i])?.ToString() != DefaultShipAddr.Replace("\n", Environment.NewLine))
                                        SetDescriptorValue(QB_DefaultShipto, oList[i], DefaultShipAddr.Replace("\n", Environment.NewLine));
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(QB_DefaultShipto, oList[i], DefaultShipAddr.Replace("\n", Environment.NewLine)); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(fd_ResaleNum, oList[i])?.ToString() != cReferenceNum)
                                        SetDescriptorValue(fd_ResaleNum, oList[i], cReferenceNum);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_ResaleNum, oList[i], cReferenceNum); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(fd_TaxCode, oList[i])?.ToString() != cTaxCode)
                                        SetDescriptorValue(fd_TaxCode, oList[i], cTaxCode);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_TaxCode, oList[i], cTaxCode); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(fd_TaxItem, oList[i])?.ToString() != cTaxItem)
                                        SetDescriptorValue(fd_TaxItem, oList[i], cTaxItem);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_TaxItem, oList[i], cTaxItem); } catch { }
                                }

                                try
                                {
                                    // The comparison uses the mapped status. Example: a stored "In
                                    // progress" and an accounting status of "Awarded" count as
                                    // equal, so nothing is written.
                                    if (GetDescriptorValue(fd_JobStatus, oList[i])?.ToString() != cJobStatus)
                                        SetDescriptorValue(fd_JobStatus, oList[i], cJobStatus);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_JobStatus, oList[i], cJobStatus); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(fd_JobStartDate, oList[i])?.ToString() != cJobStartDate)
                                        SetDescriptorValue(fd_JobStartDate, oList[i], DateTime.Parse(cJobStartDate));
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_JobStartDate, oList[i], DateTime.Parse(cJobStartDate)); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(fd_JobProjectedEndDate, oList[i])?.ToString() != cJobProjectedEndDate)
                                        SetDescriptorValue(fd_JobProjectedEndDate, oList[i], DateTime.Parse(cJobProjectedEndDate));
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_JobProjectedEndDate, oList[i], DateTime.Parse(cJobProjectedEndDate)); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(fd_JobEndDate, oList[i])?.ToString() != cJobEndDate)
                                        SetDescriptorValue(fd_JobEndDate, oList[i], DateTime.Parse(cJobEndDate));
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_JobEndDate, oList[i], DateTime.Parse(cJobEndDate)); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(fd_JobDesc, oList[i])?.ToString() != cJobDesc)
                                        SetDescriptorValue(fd_JobDesc, oList[i], cJobDesc);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_JobDesc, oList[i], cJobDesc); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(fd_JobType, oList[i])?.ToString() != cJobType)
                                        SetDescriptorValue(fd_JobType, oList[i], cJobType);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_JobType, oList[i], cJobType); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(QB_CustomerName, oList[i])?.ToString() != cCustomerName)
                                        SetDescriptorValue(QB_CustomerName, oList[i], cCustomerName);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(QB_CustomerName, oList[i], cCustomerName); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(QB_ParentQBID, oList[i])?.ToString() != cParentQBID)
                                        SetDescriptorValue(QB_ParentQBID, oList[i], cParentQBID);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(QB_ParentQBID, oList[i], cParentQBID); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(fd_QBAccount, oList[i])?.ToString() != cQBAccount)
                                        SetDescriptorValue(fd_QBAccount, oList[i], cQBAccount);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_QBAccount, oList[i], cQBAccount); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(fd_PriceLevel, oList[i])?.ToString() != cPriceLevel)
                                        SetDescriptorValue(fd_PriceLevel, oList[i], cPriceLevel);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_PriceLevel, oList[i], cPriceLevel); } catch { }
                                }

                                // The contact's rep is written through RepFieldDescriptor, while
                                // the company's rep uses fdC_Rep.
                                try
                                {
                                    if (GetDescriptorValue(RepFieldDescriptor, oList[i])?.ToString() != cRep)
                                        SetDescriptorValue(RepFieldDescriptor, oList[i], cRep);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(RepFieldDescriptor, oList[i], cRep); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(QB_Type, oList[i])?.ToString() != cCustomerType)
                                        SetDescriptorValue(QB_Type, oList[i], cCustomerType);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(QB_Type, oList[i], cCustomerType); } catch { }
                                }

                                try
                                {
                                    if (Convert.ToDouble(GetDescriptorValue(fd_TotalBalance, oList[i])?.ToString()) != cBalance)
                                        SetDescriptorValue(fd_TotalBalance, oList[i], Convert.ToDecimal(cBalance));
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_TotalBalance, oList[i], Convert.ToDecimal(cBalance)); } catch { }
                                }

                                try
                                {
                                    if (Convert.ToDouble(GetDescriptorValue(fd_CreditLimit, oList[i])?.ToString()) != cCreditLimit)
                                        SetDescriptorValue(fd_CreditLimit, oList[i], Convert.ToDecimal(cCreditLimit));
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_CreditLimit, oList[i], Convert.ToDecimal(cCreditLimit)); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(fd_Terms, oList[i])?.ToString() != cTerms)
                                        SetDescriptorValue(fd_Terms, oList[i], cTerms);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_Terms, oList[i], cTerms); } catch { }
                                }

                                // The contact is saved once after all its fields are set. A
                                // failure here is swallowed by the per-contact catch.
                                UpdateEntity(oList[i]);
                            }
                            catch { }
                        }

                        // The window is logged only on the Customer path. The Vendor path uses the
                        // same dates without logging them.
                        LogMessage(logger, $"From Date: {FromDate.ToString()}");
                        LogMessage(logger, $"To Date: {ToDate.ToString()}");

                        // Each enabled chk_ flag adds one SyncTransactions call, in this fixed
                        // order. All calls get the same contacts, window, id and forceRefresh.
                        // Check, bill, credit card charge, vendor credit and purchase order
                        // transactions are also requested here when their flags are on, tagged as
                        // Customer.
                        if (chk_Invoices) SyncTransactions(CustomerType.Customer, oList, FromDate, ToDate, QBIDs, TransactionType.Invoice, forceRefresh);

                        if (chk_CreditMemo) SyncTransactions(CustomerType.Customer, oList, FromDate, ToDate, QBIDs, TransactionType.CreditMemo, forceRefresh);

                        if (chk_Estimate) SyncTransactions(CustomerType.Customer, oList, FromDate, ToDate, QBIDs, TransactionType.Estimate, forceRefresh);

                        if (chk_SalesReceipts) SyncTransactions(CustomerType.Customer, oList, FromDate, ToDate, QBIDs, TransactionType.SalesReceipt, forceRefresh);

                        if (chk_Payments) SyncTransactions(CustomerType.Customer, oList, FromDate, ToDate, QBIDs, TransactionType.Payment, forceRefresh);

                        if (chk_SalesOrders) SyncTransactions(CustomerType.Customer, oList, FromDate, ToDate, QBIDs, TransactionType.SalesOrder, forceRefresh);

                        if (chk_Check) SyncTransactions(CustomerType.Customer, oList, FromDate, ToDate, QBIDs, TransactionType.Check, forceRefresh);

                        if (chk_Bill) SyncTransactions(CustomerType.Customer, oList, FromDate, ToDate, QBIDs, TransactionType.Bill, forceRefresh);

                        if (chk_CreditCardCharge) SyncTransactions(CustomerType.Customer, oList, FromDate, ToDate, QBIDs, TransactionType.CreditCardCharge, forceRefresh);

                        if (chk_Credit) SyncTransactions(CustomerType.Customer, oList, FromDate, ToDate, QBIDs, TransactionType.VendorCredit, forceRefresh);

                        if (chk_PO) SyncTransactions(CustomerType.Customer, oList, FromDate, ToDate, QBIDs, TransactionType.PurchaseOrder, forceRefresh);
                    }
                    else if (cType == CustomerType.Vendor)
                    {
                        c = (Customer)FetchVendorById(GetApiManagerInstance(), QBIDs);

                        // Unlike the Customer branch, a record that cannot be found stops
                        // processing here. The throw goes to the outer catch, which rethrows or
                        // logs according to errorHandling.
                        if (c == null) throw new Exception("Child customer with the supplied ID couldn't be found: " + QBIDs);

                        double cBalance_ = 0;
                        string cRep_ = "";
                        double cCreditLimit_ = 0;
                        string cTerms_ = "";
                        string cPriceLevel_ = "";
                        string cQBAccount_ = "";
                        string cParentQBID_ = "";
                        // The vendor branch syncs fewer fields than Customer: it has no tax, job,
                        // notes or shipping.
                        string cName_ = "";

                        // These reads are outside any inner try, so a failure abandons the Vendor
                        // branch before any contact is touched.
                        qbContactName = (string)ReadCustomerContact(c);
                        cParentQBID_ = (string)ReadParentId(c);
                        cName_ = (string)ReadItemName(c);
                        cBalance_ = ReadTotalBalance(c);
                        cRep_ = (string)ReadSalesRep(c);
                        cCreditLimit_ = ReadCreditLimit(c);
                        cTerms_ = (string)ReadTerms(c);
                        cPriceLevel_ = (string)ReadPriceLevel(c);
                        cQBAccount_ = (string)ReadAccountNumber(c);

                        for (int i = 0; i < oList.Count; i++)
                        {
                            // As in the Customer loop, this is reset for every contact so that a
                            // failed lookup cannot reuse the previous company.
                            Act.Framework.Companies.Company _c = null;
                            try
                            {
                                // The contact is saved before any field is changed and again after
                                // all of them, at the end of this try.
                                UpdateEntity(oList[i]);

                                try
                                {
                                    try
                                    {
                                        // This is the same one-element id lookup as in the
                                        // Customer loop. Any exception leaves _c null and skips
                                        // the company steps.
                                        Guid[] companyIds = new Guid[1];
                                        companyIds[0] = ReadContactCompanyId(oList[i]);
                                        _c = (Act.Framework.Companies.Company)GetCompanyAt(FetchCompaniesById(ReadCompanies(ActFwk), null, companyIds), 0);
                                    }
                                    catch { }

                                    if (_c != null && pref_CompanyLink)
                                    {
                                        try
                                        {
                                            // Each company contact is saved before and after the
                                            // id write. The stored id is read without ?., so a
                                            // missing id throws and the catch writes QBIDs. If
                                            // that write throws, control leaves the loop and the
                                            // remaining contacts are skipped.
                                            ContactList o = (ContactList)FetchCompanyContacts(_c, null);
                                            for (int _x = 0; _x < o.Count; _x++)
                                            {
                                                UpdateEntity(o[_x]);

                                                try
                                                {
                                                    if (GetDescriptorValue(fd_QBInternalID, o[_x]).ToString() != QBIDs)
                                                        SetDescriptorValue(fd_QBInternalID, o[_x], QBIDs);
                                                }
                                                catch
                                                {
                                                    SetDescriptorValue(fd_QBInternalID, o[_x], QBIDs);
                                                }

                                                UpdateEntity(o[_x]);
                                            }
                                        }
                                        catch { }

                                        try
                                        {
                                            // In the Vendor branch a null stored value makes
                                            // ToString throw, so empty fields are always filled by
                                            // the write in the catch.
                                            if (GetDescriptorValue(QBC_CustomerName, _c).ToString() != cName_)
                                                SetDescriptorValue(QBC_CustomerName, _c, cName_);
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(QBC_CustomerName, _c, cName_); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(QBC_ParentQBID, _c).ToString() != cParentQBID_)
                                                SetDescriptorValue(QBC_ParentQBID, _c, cParentQBID_);
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(QBC_ParentQBID, _c, cParentQBID_); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(fdC_QBAccount, _c).ToString() != cQBAccount_)
                                                SetDescriptorValue(fdC_QBAccount, _c, cQBAccount_);
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(fdC_QBAccount, _c, cQBAccount_); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(fdC_PriceLevel, _c).ToString() != cPriceLevel_)
                                                SetDescriptorValue(fdC_PriceLevel, _c, cPriceLevel_);
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(fdC_PriceLevel, _c, cPriceLevel_); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(fdC_Rep, _c).ToString() != cRep_)
                                                SetDescriptorValue(fdC_Rep, _c, cRep_);
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(fdC_Rep, _c, cRep_); } catch { }
                                        }

                                        try
                                        {
                                            // As on the Customer company, a missing stored balance
                                            // throws before the comparison, and the catch writes
                                            // the vendor balance as a decimal.
                                            if (Convert.ToDouble(GetDescriptorValue(fdC_TotalBalance, _c).ToString()) != cBalance_)
                                                SetDescriptorValue(fdC_TotalBalance, _c, Convert.ToDecimal(cBalance_));
                                        }
                                        catch
                                        {
                                            try { SetDescriptorValue(fdC_TotalBalance, _c, Convert.ToDecimal(cBalance_)); } catch { }
                                        }

                                        try
                                        {
                                            if (Convert.ToDouble(GetDescriptorValue(fdC_CreditLimit, _c).ToString()) != cCreditLimit_)
                                                SetDescriptorValue(fdC_CreditLimit, _c, Convert.ToDecimal(cCreditLimit_));
                                        }
                                        catch
                                        {
                                            try { SetDescriptorValue(fdC_CreditLimit, _c, Convert.ToDecimal(cCreditLimit_)); } catch { }
                                        }

                                        try
                                        {
                                            if (GetDescriptorValue(fdC_Terms, _c).ToString() != cTerms_)
                                                SetDescriptorValue(fdC_Terms, _c, cTerms_);
                                        }
                                        catch
                                        {
                                            //neutral on exception
                                            try { SetDescriptorValue(fdC_Terms, _c, cTerms_); } catch { }
                                        }

                                        // Commits the vendor company fields. If it fails, the
                                        // surrounding catch swallows it and the contact is still
                                        // updated.
                                        UpdateEntity(_c);
                                    }
                                }
                                catch { }

                                try
                                {
                                    // The company is saved again whenever one exists, whether or
                                    // not pref_CompanyLink is on.
                                    if (_c != null)
                                        UpdateEntity(_c);
                                }
                                catch { }

                                try
                                {
                                    // fd_QBContact receives the vendor's contact name read before
                                    // the loop, as in the Customer branch.
                                    if (GetDescriptorValue(fd_QBContact, oList[i]).ToString() != qbContactName)
                                        SetDescriptorValue(fd_QBContact, oList[i], qbContactName);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_QBContact, oList[i], qbContactName); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(QB_CustomerName, oList[i]).ToString() != cName_)
                                        SetDescriptorValue(QB_CustomerName, oList[i], cName_);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(QB_CustomerName, oList[i], cName_); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(QB_ParentQBID, oList[i]).ToString() != cParentQBID_)
                                        SetDescriptorValue(QB_ParentQBID, oList[i], cParentQBID_);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(QB_ParentQBID, oList[i], cParentQBID_); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(fd_QBAccount, oList[i]).ToString() != cQBAccount_)
                                        SetDescriptorValue(fd_QBAccount, oList[i], cQBAccount_);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_QBAccount, oList[i], cQBAccount_); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(fd_PriceLevel, oList[i]).ToString() != cPriceLevel_)
                                        SetDescriptorValue(fd_PriceLevel, oList[i], cPriceLevel_);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_PriceLevel, oList[i], cPriceLevel_); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(RepFieldDescriptor, oList[i]).ToString() != cRep_)
                                        SetDescriptorValue(RepFieldDescriptor, oList[i], cRep_);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(RepFieldDescriptor, oList[i], cRep_); } catch { }
                                }

                                try
                                {
                                    if (Convert.ToDouble(GetDescriptorValue(fd_TotalBalance, oList[i]).ToString()) != cBalance_)
                                        SetDescriptorValue(fd_TotalBalance, oList[i], Convert.ToDecimal(cBalance_));
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_TotalBalance, oList[i], Convert.ToDecimal(cBalance_)); } catch { }
                                }

                                try
                                {
                                    if (Convert.ToDouble(GetDescriptorValue(fd_CreditLimit, oList[i]).ToString()) != cCreditLimit_)
                                        SetDescriptorValue(fd_CreditLimit, oList[i], Convert.ToDecimal(cCreditLimit_));
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_CreditLimit, oList[i], Convert.ToDecimal(cCreditLimit_)); } catch { }
                                }

                                try
                                {
                                    if (GetDescriptorValue(fd_Terms, oList[i]).ToString() != cTerms_)
                                        SetDescriptorValue(fd_Terms, oList[i], cTerms_);
                                }
                                catch
                                {
                                    //neutral on exception
                                    try { SetDescriptorValue(fd_Terms, oList[i], cTerms_); } catch { }
                                }

                                // Final save of the contact. An exception is swallowed by the
                                // empty catch, and the loop moves on to the next contact.
                                UpdateEntity(oList[i]);
                            }
                            catch
                            {
                            }
                        }

                        // Vendors sync only payment, check, bill and credit card charge
                        // transactions, and forceRefresh is always false here. The flag only
                        // affects Customer syncs.
                        if (chk_Payments) SyncTransactions(CustomerType.Vendor, oList, FromDate, ToDate, QBIDs, TransactionType.Payment, false);

                        if (chk_Check) SyncTransactions(CustomerType.Vendor, oList, FromDate, ToDate, QBIDs, TransactionType.Check, false);

                        if (chk_Bill) SyncTransactions(CustomerType.Vendor, oList, FromDate, ToDate, QBIDs, TransactionType.Bill, false);

                        if (chk_CreditCardCharge) SyncTransactions(CustomerType.Vendor, oList, FromDate, ToDate, QBIDs, TransactionType.CreditCardCharge, false);
                    }
                }

                // Totals and customer contacts are refreshed only when the list holds data
                // records. This runs for both Customer and Vendor.
                if (oList != null && CountDataRecords(oList) > 0)
                {
                    // For the totals step QBDays is set to five years, 365 × 5 = 1825 days, with
                    // leap days ignored. The value saved at the start is written back after the
                    // try/catch.
                    QBDays = 365 * 5;

                    // TableTotal runs first and SyncCustomerContacts second. Both work on the same
                    // contact list, and both run while QBDays holds 1825.
                    TableTotal(oList);
                    // c is the accounting record fetched above. For the Vendor branch it is the
                    // vendor fetched again there.
                    SyncCustomerContacts(c, oList);
                }
            }
            catch (System.Exception ex)
            {
                // With SyncErrorHandling.Break the exception leaves the method to the caller. Any
                // other setting logs the id and the message from ReadExceptionMessage at ERROR
                // level and returns normally. Only exceptions that escape the inner catches reach
                // here, such as a failed record read or the missing-vendor throw.
                if (errorHandling == SyncErrorHandling.Break) throw ex;
                else
                    LogWithLevel(logger, $"Customer with qbid {QBIDs} returned this error: {ReadExceptionMessage(ex)}", ApiLogLevel.ERROR);
            }

            // Restores QBDays after a normal run or a logged error, so the five-year value set for
            // the totals step does not carry over into later calls.
            QBDays = prevQbDays;
        }
    }
}
