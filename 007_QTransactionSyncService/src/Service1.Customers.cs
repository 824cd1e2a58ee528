/*
 * Pulls customer records from QuickBooks through a qbXML customer query and copies their values
 * into Act! contacts and their companies. It first resolves the Act! field descriptors it writes
 * to. It then reads a pick list that maps up to ten QuickBooks data-extension names onto custom
 * fields. Next it sends the query and follows the QuickBooks iterator page by page. For each
 * customer it finds the contacts whose stored ListID matches, refreshes the linked company when
 * isQBConnected is set, and then refreshes each contact. It relies on class members such as
 * actFramework, logger, statusLog, isQBConnected and the MapFD_/MapCFD_/fdC_/fd_ descriptors.
 * Nearly every step is wrapped in an empty catch, so one failing field or customer is skipped and
 * the run continues.
 */
using System;
using QBImportTable.Classes;
using QSales.Lic;
using Act.Shared.Collections;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.PickLists;
using Act.Framework.Companies;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Framework.ComponentModel;
using Act.Framework.CustomEntities;
using Keystroke.InteropQBFC8;
using System.Data;
using System.Net.Configuration;
using System.ServiceProcess;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.ComponentModel;
namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// Returns nothing; its results are writes to Act! contacts and companies, lines in logger
        /// and text appended to statusLog. fromModifiedFilter and toModifiedFilter are pasted into
        /// every request sent through sessionManager, including each continuation request.
        /// </summary>
        void SyncCustomersFromQuickBooks(CustomSubEntityManager<CustomSubEntity> entityManager, string fromModifiedFilter, string toModifiedFilter, QBSessionManager sessionManager)
        {
            // These five descriptors are declared outside the main try, and each is looked up in
            // its own try. If a lookup fails the descriptor stays null. Every later write through
            // it then throws inside its own try/catch, so only that one field is skipped for every
            // customer.
            ContactFieldDescriptor FD_Notes = null;
            CompanyFieldDescriptor MapCFD_Notes = null;
            ContactFieldDescriptor FD_Contact = null;
            ContactFieldDescriptor FD_ShipAddress = null;
            CompanyFieldDescriptor MapCFD_ShipAddress = null;
            // The contact and company variants use the same resource text, so a contact field and
            // its company field share one display name.
            try { FD_Contact = FindContactField(LocalizedStrings.StringResourceLookup.GetString(18476)); } catch { }
            try { FD_Notes = FindContactField(LocalizedStrings.StringResourceLookup.GetString(18500)); } catch { }
            try { MapCFD_Notes = FindCompanyField(LocalizedStrings.StringResourceLookup.GetString(18500)); } catch { }
            try { FD_ShipAddress = FindContactField(LocalizedStrings.StringResourceLookup.GetString(18520)); } catch { }
            try { MapCFD_ShipAddress = FindCompanyField(LocalizedStrings.StringResourceLookup.GetString(18520)); } catch { }
            try
            {
                // Marks the start of the customer pass in the log before any field lookup or
                // QuickBooks call that could end the run early.
                logger.Log(LocalizedStrings.StringResourceLookup.GetString(18556));

                // Unlike the five lookups above, these seven are not guarded one by one. If any of
                // them throws, control jumps to the outermost catch and the whole customer sync
                // ends silently with nothing written.
                ContactFieldDescriptor FD_PriceLevel = FindContactField(LocalizedStrings.StringResourceLookup.GetString(16764));
                ContactFieldDescriptor FD_AccountNumber = FindContactField(LocalizedStrings.StringResourceLookup.GetString(16796));
                ContactFieldDescriptor FD_SalesRep = FindContactField(LocalizedStrings.StringResourceLookup.GetString(16834));
                ContactFieldDescriptor FD_Type = FindContactField(LocalizedStrings.StringResourceLookup.GetString(16850));
                ContactFieldDescriptor FD_Balance = FindContactField(LocalizedStrings.StringResourceLookup.GetString(16868));
                ContactFieldDescriptor FD_CreditLimit = FindContactField(LocalizedStrings.StringResourceLookup.GetString(16904));
                ContactFieldDescriptor FD_Terms = FindContactField(LocalizedStrings.StringResourceLookup.GetString(16938));

                // These company descriptors pair one to one with the contact descriptors above and
                // use the same resource texts. They are only used inside the company branch that
                // runs when isQBConnected is set and a company was found.
                CompanyFieldDescriptor MapCFD_PriceLevel = FindCompanyField(LocalizedStrings.StringResourceLookup.GetString(16764));
                CompanyFieldDescriptor MapCFD_AccountNumber = FindCompanyField(LocalizedStrings.StringResourceLookup.GetString(16796));
                CompanyFieldDescriptor MapCFD_SalesRep = FindCompanyField(LocalizedStrings.StringResourceLookup.GetString(16834));
                CompanyFieldDescriptor MapCFD_Type = FindCompanyField(LocalizedStrings.StringResourceLookup.GetString(16850));
                CompanyFieldDescriptor MapCFD_Balance = FindCompanyField(LocalizedStrings.StringResourceLookup.GetString(16868));
                CompanyFieldDescriptor MapCFD_CreditLimit = FindCompanyField(LocalizedStrings.StringResourceLookup.GetString(16904));
                CompanyFieldDescriptor MapCFD_Terms = FindCompanyField(LocalizedStrings.StringResourceLookup.GetString(16938));

                // Each slot holds the QuickBooks data-extension name for one custom field. A slot
                // that no pick list item configures stays "", so it can only match a data
                // extension whose name is empty.
                string Map_Custom1 = "", Map_Custom2 = "", Map_Custom3 = "", Map_Custom4 = "", Map_Custom5 = "", Map_Custom6 = "", Map_Custom7 = "", Map_Custom8 = "", Map_Custom9 = "", Map_Custom10 = "";
                try
                {
                    // If the pick list cannot be read, the whole mapping step is skipped. The
                    // slots stay "", and MapFD_CustomN / MapCFD_CustomN keep whatever descriptors
                    // an earlier call gave them, because they are class members, not locals.
                    Act.Framework.PickLists.PickList PickListItem = actFramework.PickLists.GetPickList(LocalizedStrings.StringResourceLookup.GetString(16958));
                    for (int pp = 0; pp < PickListItem.Items.Count; pp++)
                    {
                        // For each pick list item, Value is tested against ten marker texts, one
                        // per slot. When Value contains slot N's marker, the contact field named
                        // by Description becomes MapFD_CustomN. Value with every occurrence of
                        // that marker removed becomes Map_CustomN, the data-extension name matched
                        // later. The company field of the same name becomes MapCFD_CustomN. An
                        // item whose Value contains several markers fills several slots, and a
                        // later item with the same marker overwrites an earlier one.
                        try { var Value = ""; var Description = ""; try { Value = (PickListItem.Items[pp].Value + ""); } catch { } try { Description = PickListItem.Items[pp].Description; } catch { } try { if (Value.Contains(LocalizedStrings.StringResourceLookup.GetString(16984))) { MapFD_Custom1 = FindContactField(Description); Map_Custom1 = Value.Replace(LocalizedStrings.StringResourceLookup.GetString(16984), ""); try { MapCFD_Custom1 = FindCompanyField(Description); } catch { } } } catch { } try { if (Value.Contains(LocalizedStrings.StringResourceLookup.GetString(16994))) { MapFD_Custom2 = FindContactField(Description); Map_Custom2 = Value.Replace(LocalizedStrings.StringResourceLookup.GetString(16994), ""); try { MapCFD_Custom2 = FindCompanyField(Description); } catch { } } } catch { } try { if (Value.Contains(LocalizedStrings.StringResourceLookup.GetString(17004))) { MapFD_Custom3 = FindContactField(Description); Map_Custom3 = Value.Replace(LocalizedStrings.StringResourceLookup.GetString(17004), ""); try { MapCFD_Custom3 = FindCompanyField(Description); } catch { } } } catch { } try { if (Value.Contains(LocalizedStrings.StringResourceLookup.GetString(17014))) { MapFD_Custom4 = FindContactField(Description); Map_Custom4 = Value.Replace(LocalizedStrings.StringResourceLookup.GetString(17014), ""); try { MapCFD_Custom4 = FindCompanyField(Description); } catch { } } } catch { } try { if (Value.Contains(LocalizedStrings.StringResourceLookup.GetString(17024))) { MapFD_Custom5 = FindContactField(Description); Map_Custom5 = Value.Replace(LocalizedStrings.StringResourceLookup.GetString(17024), ""); try { MapCFD_Custom5 = FindCompanyField(Description); } catch { } } } catch { } try { if (Value.Contains(LocalizedStrings.StringResourceLookup.GetString(17034))) { MapFD_Custom6 = FindContactField(Description); Map_Custom6 = Value.Replace(LocalizedStrings.StringResourceLookup.GetString(17034), ""); try { MapCFD_Custom6 = FindCompanyField(Description); } catch { } } } catch { } try { if (Value.Contains(LocalizedStrings.StringResourceLookup.GetString(17044))) { MapFD_Custom7 = FindContactField(Description); Map_Custom7 = Value.Replace(LocalizedStrings.StringResourceLookup.GetString(17044), ""); try { MapCFD_Custom7 = FindCompanyField(Description); } catch { } } } catch { } try { if (Value.Contains(LocalizedStrings.StringResourceLookup.GetString(17054))) { MapFD_Custom8 = FindContactField(Description); Map_Custom8 = Value.Replace(LocalizedStrings.StringResourceLookup.GetString(17054), ""); try { MapCFD_Custom8 = FindCompanyField(Description); } catch { } } } catch { } try { if (Value.Contains(LocalizedStrings.StringResourceLookup.GetString(17064))) { MapFD_Custom9 = FindContactField(Description); Map_Custom9 = Value.Replace(LocalizedStrings.StringResourceLookup.GetString(17064), ""); try { MapCFD_Custom9 = FindCompanyField(Description); } catch { } } } catch { } try { if (Value.Contains(LocalizedStrings.StringResourceLookup.GetString(17074))) { MapFD_Custom10 = FindContactField(Description); Map_Custom10 = Value.Replace(LocalizedStrings.StringResourceLookup.GetString(17074), ""); try { MapCFD_Custom10 = FindCompanyField(Description); } catch { } } } catch { }
                        }
                        catch { }
                    }
                }
                catch { }

                // The field-type strings are class members and are filled only while still "". The
                // first type resolved therefore persists across later calls even if the mapping
                // changes. If MapFD_CustomN is null, the access throws, the catch swallows it and
                // the type stays "" until a later call.
                if (MapFD_Custom1_Type == "") { try { MapFD_Custom1_Type = MapFD_Custom1.ACTFieldType.ToString(); } catch { } }
                if (MapFD_Custom2_Type == "") { try { MapFD_Custom2_Type = MapFD_Custom2.ACTFieldType.ToString(); } catch { } }
                if (MapFD_Custom3_Type == "") { try { MapFD_Custom3_Type = MapFD_Custom3.ACTFieldType.ToString(); } catch { } }
                if (MapFD_Custom4_Type == "") { try { MapFD_Custom4_Type = MapFD_Custom4.ACTFieldType.ToString(); } catch { } }
                if (MapFD_Custom5_Type == "") { try { MapFD_Custom5_Type = MapFD_Custom5.ACTFieldType.ToString(); } catch { } }
                if (MapFD_Custom6_Type == "") { try { MapFD_Custom6_Type = MapFD_Custom6.ACTFieldType.ToString(); } catch { } }
                if (MapFD_Custom7_Type == "") { try { MapFD_Custom7_Type = MapFD_Custom7.ACTFieldType.ToString(); } catch { } }
                if (MapFD_Custom8_Type == "") { try { MapFD_Custom8_Type = MapFD_Custom8.ACTFieldType.ToString(); } catch { } }
                if (MapFD_Custom9_Type == "") { try { MapFD_Custom9_Type = MapFD_Custom9.ACTFieldType.ToString(); } catch { } }
                if (MapFD_Custom10_Type == "") { try { MapFD_Custom10_Type = MapFD_Custom10.ACTFieldType.ToString(); } catch { } }

                try
                {
                    // The request object is created with error mode roeContinue, which asks
                    // QuickBooks to keep processing the remaining requests in a set after one of
                    // them fails.
                    IMsgSetRequest msgSetRequest = NewQBMsgSetRequest(sessionManager, 6);
                    msgSetRequest.Attributes.OnError = ENRqOnError.roeContinue;

                    IMsgSetResponse responseMessageSet;
                    // The header is a resource format string filled with QBXMLVersion; the closing
                    // text below is a fixed resource string.
                    var mesageSetSB = string.Format(LocalizedStrings.StringResourceLookup.GetString(18610), QBXMLVersion);
                    var closeMessageSetSB = LocalizedStrings.StringResourceLookup.GetString(18960);
                    // The request is the formatted header, then fromModifiedFilter, then
                    // toModifiedFilter, then the closing text. fromModifiedFilter and toModifiedFilter go in unchanged, so they
                    // must already be valid qbXML pieces.
                    var requestMessageSetString = mesageSetSB + fromModifiedFilter + toModifiedFilter + closeMessageSetSB;

                    // The whole query is sent as raw qbXML text, and the answers come back as the
                    // SDK's typed response objects.
                    responseMessageSet = sessionManager.DoRequestsFromXMLString(requestMessageSetString);

                    IResponseList Oresponses = responseMessageSet.ResponseList;

                    // firstN_Results lets the first pass of the while loop run without checking
                    // iteratorRemainingCount and without sending a continuation request. That
                    // first pass processes the response just received.
                    var firstN_Results = true;
                    try
                    {
                        // Only the first response's status is logged here. An empty list makes
                        // GetAt(0) throw, which is swallowed, so the loops below then find nothing
                        // to do.
                        IResponse oresponse = Oresponses.GetAt(0);
                        statusLog += string.Format(LocalizedStrings.StringResourceLookup.GetString(19084), oresponse.StatusMessage);
                        // One of two messages is logged, depending on whether the status text
                        // contains a given resource string. The raw status is always appended to
                        // statusLog first.
                        if (oresponse.StatusMessage.Contains(LocalizedStrings.StringResourceLookup.GetString(4094))) { logger.Log(LocalizedStrings.StringResourceLookup.GetString(19120)); } else { logger.Log(LocalizedStrings.StringResourceLookup.GetString(19236) + oresponse.StatusMessage); };
                    }
                    catch { }

                    try
                    {
                        // The bound is re-read on every pass. Because Oresponses is replaced
                        // inside the while loop by each continuation's list, this for loop then
                        // counts and indexes the latest continuation list instead of the first
                        // one.
                        for (int r = 0; r <= Oresponses.Count - 1; r++)
                        {
                            try
                            {
                                IResponse oresponse = Oresponses.GetAt(r);
                                // The iterator ID is captured once per outer index and reused for
                                // every continuation request. It is never read again from later
                                // responses.
                                var qb_list_cstmr_itrtr_id = oresponse.iteratorID;

                                // Trace: the first answer reports iteratorRemainingCount 2, so
                                // pass one processes it. Pass two sends a continuation, receives a
                                // page reporting 0, and processes it, and then the loop stops. For
                                // an index r above 0, firstN_Results is already false, so its
                                // response is processed only while its remaining count is above 0.
                                while (firstN_Results || oresponse.iteratorRemainingCount > 0)
                                {
                                    // Every pass after the first fetches the next page before
                                    // processing. The response being processed is always element 0
                                    // of the newest list.
                                    if (!firstN_Results)
                                    {
                                        // The continuation header takes both the version and the
                                        // iterator ID. fromModifiedFilter and toModifiedFilter are appended
                                        // unchanged, just as in the first request.
                                        mesageSetSB = string.Format(LocalizedStrings.StringResourceLookup.GetString(19262), QBXMLVersion, qb_list_cstmr_itrtr_id);
                                        // The closing text is reassigned to the same resource
                                        // string as the first request, so every continuation is
                                        // closed the same way.
                                        closeMessageSetSB = LocalizedStrings.StringResourceLookup.GetString(18960);

                                        requestMessageSetString = mesageSetSB + fromModifiedFilter + toModifiedFilter + closeMessageSetSB;
                                        responseMessageSet = sessionManager.DoRequestsFromXMLString(requestMessageSetString);
                                        Oresponses = responseMessageSet.ResponseList;
                                        oresponse = Oresponses.GetAt(0);
                                    }
                                    // firstN_Results is cleared after the first pass, so from then
                                    // on the loop condition depends only on the remaining count of
                                    // the page just fetched.
                                    if (firstN_Results) { firstN_Results = false; }
                                    // Logs the count still held by QuickBooks after this page.
                                    logger.Log(LocalizedStrings.StringResourceLookup.GetString(19652) + oresponse.iteratorRemainingCount);
                                    // A page without a Detail, for example one that carries only
                                    // an error status, is logged but not processed.
                                    if (oresponse.Detail != null)
                                    {
                                        var responseType = oresponse.Type.GetValue();
                                        // Only customer query responses are processed; any other
                                        // response type in the set is ignored.
                                        if (responseType == CustomerQueryResponseType)
                                        {
                                            var customerList = (ICustomerRetList)oresponse.Detail;
                                            // Each customer runs in its own try, so a failure on
                                            // one customer moves on to the next in the page.
                                            for (int c = 0; c <= customerList.Count - 1; c++)
                                            {
                                                try
                                                {
                                                    var customer = customerList.GetAt(c);

                                                    var cstmrname = "";
                                                    // cstmrname is used only in the warning logged when
                                                    // no contact matches this customer.
                                                    try { cstmrname = customer.Name.GetValue(); } catch { }

                                                    //Balance
                                                    double Balance = 0;
                                                    string SalesRepRef = "";
                                                    string CustomerType = "";
                                                    double CreditLimit = 0;
                                                    string Terms = "";
                                                    string AcctPriceLevel = "";
                                                    string fdAccountNumber = "";
                                                    // Each value is read in its own try. If a value is
                                                    // absent and the access throws, the default of 0 or
                                                    // "" stays, and that default is written to Act!
                                                    // below. A missing balance or credit limit therefore
                                                    // becomes 0.
                                                    try { Balance = customer.TotalBalance.GetValue(); } catch { }
                                                    try { SalesRepRef = customer.SalesRepRef.FullName.GetValue(); } catch { }
                                                    try { CustomerType = customer.CustomerTypeRef.FullName.GetValue(); } catch { }
                                                    try { CreditLimit = customer.CreditLimit.GetValue(); } catch { }
                                                    try { Terms = customer.TermsRef.FullName.GetValue(); } catch { }
                                                    try { AcctPriceLevel = customer.PriceLevelRef.FullName.GetValue(); } catch { }
                                                    try { fdAccountNumber = customer.AccountNumber.GetValue(); } catch { }

                                                    //TAX
                                                    bool improveTax = false;
                                                    string SalesTaxCode = "";
                                                    string SalesItemOption = "";
                                                    // The tax code and the item sales tax are taken by
                                                    // FullName, so Act! receives display names rather
                                                    // than ListIDs.
                                                    try { SalesTaxCode = customer.SalesTaxCodeRef.FullName.GetValue(); } catch { }
                                                    try { SalesItemOption = customer.ItemSalesTaxRef.FullName.GetValue(); } catch { }
                                                    //TAX END

                                                    //JOB INFO
                                                    var ResaleNumber = "";
                                                    var JobStatus = "";
                                                    var JobStartDate = "";
                                                    var JobEndDate = "";
                                                    var JobProjectedEndDate = "";
                                                    var JobDescription = "";
                                                    var JobType = "";
                                                    // The resale number is copied as text to both the
                                                    // company and the contact.
                                                    try { ResaleNumber = customer.ResaleNumber.GetValue(); } catch { }
                                                    try
                                                    {
                                                        // The enum value is turned into text by appending
                                                        // "", and then mapped through six resource-string
                                                        // pairs. The checks run in order, so a replacement
                                                        // that equals a later key would be mapped again. A
                                                        // status matching no key keeps its enum name.
                                                        JobStatus = customer.JobStatus.GetValue() + "";
                                                        if (JobStatus == LocalizedStrings.StringResourceLookup.GetString(19698)) { JobStatus = LocalizedStrings.StringResourceLookup.GetString(19720); }
                                                        if (JobStatus == LocalizedStrings.StringResourceLookup.GetString(19738)) { JobStatus = LocalizedStrings.StringResourceLookup.GetString(19754); }
                                                        if (JobStatus == LocalizedStrings.StringResourceLookup.GetString(19766)) { JobStatus = LocalizedStrings.StringResourceLookup.GetString(5232); }
                                                        if (JobStatus == LocalizedStrings.StringResourceLookup.GetString(19788)) { JobStatus = LocalizedStrings.StringResourceLookup.GetString(19816); }
                                                        if (JobStatus == LocalizedStrings.StringResourceLookup.GetString(19842)) { JobStatus = LocalizedStrings.StringResourceLookup.GetString(5250); }
                                                        if (JobStatus == LocalizedStrings.StringResourceLookup.GetString(19862)) { JobStatus = LocalizedStrings.StringResourceLookup.GetString(19890); }
                                                    }
                                                    catch { }
                                                    // Dates become short-date strings in the current
                                                    // culture. They are parsed back with
                                                    // Convert.ToDateTime in that same culture before
                                                    // being written, and an absent date leaves "".
                                                    try { JobStartDate = customer.JobStartDate.GetValue().ToShortDateString(); } catch { }
                                                    try { JobProjectedEndDate = customer.JobProjectedEndDate.GetValue().ToShortDateString(); } catch { }
                                                    try { JobEndDate = customer.JobEndDate.GetValue().ToShortDateString(); } catch { }
                                                    try { JobDescription = customer.JobDesc.GetValue(); } catch { }
                                                    try { JobType = customer.JobTypeRef.FullName.GetValue(); } catch { }
                                                    //JOB INFO END

                                                    var contact = "";
                                                    // contact is only written to the contact record
                                                    // through FD_Contact, never to the company.
                                                    try { contact = customer.Contact.GetValue(); } catch { }
                                                    //Notes
                                                    var notes = "";
                                                    // Notes are kept raw here; the
                                                    // resource-text-to-newline replacement happens only
                                                    // when they are written.
                                                    try { notes = customer.Notes.GetValue(); } catch { }
                                                    //Ship-to
                                                    var shipAddress = "";
                                                    // The five ship-to lines are read one by one, so a
                                                    // missing line becomes "" without stopping the
                                                    // others.
                                                    try
                                                    {
                                                        var shipAddress1 = "";
                                                        var shipAddress2 = "";
                                                        var shipAddress3 = "";
                                                        var shipAddress4 = "";
                                                        var shipAddress5 = "";
                                                        try { shipAddress1 = customer.ShipAddressBlock.Addr1.GetValue(); } catch { }
                                                        try { shipAddress2 = customer.ShipAddressBlock.Addr2.GetValue(); } catch { }
                                                        try { shipAddress3 = customer.ShipAddressBlock.Addr3.GetValue(); } catch { }
                                                        try { shipAddress4 = customer.ShipAddressBlock.Addr4.GetValue(); } catch { }
                                                        try { shipAddress5 = customer.ShipAddressBlock.Addr5.GetValue(); } catch { }
                                                        // Lines are joined only while they are non-empty in
                                                        // a row from Addr1. For example, Addr1 "A", Addr2
                                                        // "B" and Addr3 "" give "A" + NewLine + "B" +
                                                        // NewLine. Addr1 "A" with Addr2 "" gives "A" with no
                                                        // line break, and any later lines are dropped. An
                                                        // empty Addr1 gives "".
                                                        if ((shipAddress1 != "") && (shipAddress2 != "") && (shipAddress3 != "") && (shipAddress4 != "") && (shipAddress5 != ""))
                                                        {
                                                            shipAddress = shipAddress1 + Environment.NewLine + shipAddress2 + Environment.NewLine + shipAddress3 + Environment.NewLine + shipAddress4 + Environment.NewLine + shipAddress5 + Environment.NewLine;
                                                        }
                                                        else if ((shipAddress1 != "") && (shipAddress2 != "") && (shipAddress3 != "") && (shipAddress4 != ""))
                                                        {
                                                            shipAddress = shipAddress1 + Environment.NewLine + shipAddress2 + Environment.NewLine + shipAddress3 + Environment.NewLine + shipAddress4 + Environment.NewLine;
                                                        }
                                                        else if ((shipAddress1 != "") && (shipAddress2 != "") && (shipAddress3 != ""))
                                                        {
                                                            shipAddress = shipAddress1 + Environment.NewLine + shipAddress2 + Environment.NewLine + shipAddress3 + Environment.NewLine;
                                                        }
                                                        else if ((shipAddress1 != "") && (shipAddress2 != ""))
                                                        {
                                                            shipAddress = shipAddress1 + Environment.NewLine + shipAddress2 + Environment.NewLine;
                                                        }
                                                        else if ((shipAddress1 != ""))
                                                        {
                                                            shipAddress = shipAddress1;
                                                        }
                                                    }
                                                    catch { }

                                                    //TYPE = SubEntity
                                                    string type = "";
                                                    string subEntityType = "";
                                                    string sParent = "";
                                                    // subEntityType holds the parent customer's ListID.
                                                    // It is "" for a top-level customer, and it is
                                                    // written as the parent ID on both the company and
                                                    // the contact.
                                                    try { subEntityType = customer.ParentRef.ListID.GetValue(); } catch { }
                                                    // The type text depends only on whether a parent
                                                    // ListID exists: one resource string for customers
                                                    // with a parent, another for customers without.
                                                    try { if (subEntityType != "") { type = LocalizedStrings.StringResourceLookup.GetString(2522); } else { type = LocalizedStrings.StringResourceLookup.GetString(2532); } } catch { }
                                                    // sParent is the customer's own Name, not the
                                                    // parent's name, and it is written to the name
                                                    // fields below.
                                                    try { sParent = customer.Name.GetValue(); } catch { }

                                                    // The match is made on the contact field that stores
                                                    // a QuickBooks ListID, looked up by the same
                                                    // resource text as customerList_fd below.
                                                    var fco = actFramework.Lookups.GetCriteriaColumn(FindContactField(LocalizedStrings.StringResourceLookup.GetString(6722)));
                                                    var customerListID = customer.ListID.GetValue();
                                                    // A single criterion: the contact's ListID field
                                                    // must equal this customer's ListID.
                                                    Act.Framework.Lookups.Criteria[] lkc = new Act.Framework.Lookups.Criteria[]
                                                    {
                                                        new Act.Framework.Lookups.Criteria(LogicalOperator.And, 0, 0,fco, Act.Framework.Lookups.OperatorEnum.EqualTo, customerListID)
                                                    };
                                                    // The lookup replaces the current contact lookup,
                                                    // and its contacts are taken from the result. More
                                                    // than one contact can match the same ListID, and
                                                    // each is updated.
                                                    var lld = actFramework.Lookups.LookupContactsReplace(lkc, true, true);
                                                    var items = lld.GetContacts(null);
                                                    // A customer with no matching contact gets two
                                                    // warnings, with its name and its ListID. continue
                                                    // then moves to the next customer in the page; no
                                                    // contact or company is created.
                                                    if (items.Count == 0)
                                                    {
                                                        logger.Log(string.Format(LocalizedStrings.StringResourceLookup.GetString(19916), cstmrname), LogLevel.WARNING);
                                                        logger.Log(LocalizedStrings.StringResourceLookup.GetString(19990) + customerListID, LogLevel.WARNING);
                                                        continue;
                                                    }
                                                    // The same descriptor used for the match. The
                                                    // company pass uses it to stamp the ListID onto
                                                    // every contact of the company.
                                                    ContactFieldDescriptor customerList_fd = FindContactField(LocalizedStrings.StringResourceLookup.GetString(6722));

                                                    try
                                                    {

                                                        // Each matched contact is handled in its own try,
                                                        // and the company pass is repeated per contact. Two
                                                        // matches in one company therefore update that
                                                        // company twice.
                                                        for (int i = 0; i < items.Count; i++)
                                                        {
                                                            // Ac is reset for each contact, so a company found
                                                            // for an earlier contact is never reused.
                                                            Company Ac = null;
                                                            try
                                                            {
                                                                // Update is called on the contact before any field
                                                                // is set, and again after all writes at the end of
                                                                // the pass.
                                                                items[i].Update();
                                                                try
                                                                {
                                                                    {
                                                                        try
                                                                        {
                                                                            // The company is fetched by the contact's CompanyID.
                                                                            // If the contact has none, or indexing [0] fails,
                                                                            // the exception is swallowed and Ac stays null,
                                                                            // which skips every company write below.
                                                                            Ac = actFramework.Companies.GetCompaniesByID(null, new Guid[] { items[i].CompanyID })[0];
                                                                        }
                                                                        catch
                                                                        { }
                                                                        if ((!improveTax) && (Ac != null))
                                                                        {
                                                                            // Company-level writes, including the ListID
                                                                            // stamping on sibling contacts, happen only while
                                                                            // isQBConnected is set. Contact-level writes below
                                                                            // happen either way.
                                                                            if (isQBConnected)
                                                                            {
                                                                                try
                                                                                {
                                                                                    // Every contact of the company gets this customer's
                                                                                    // ListID, so contacts added to the company by hand
                                                                                    // become matchable by later runs.
                                                                                    var contacts = Ac.GetContacts(null);
                                                                                    for (int c1 = 0; c1 < contacts.Count; c1++)
                                                                                    {
                                                                                        contacts[c1].Update();
                                                                                        try
                                                                                        {
                                                                                            // The write is made only when the stored value
                                                                                            // differs. If reading or ToString throws, for
                                                                                            // example on a null value, the catch writes it
                                                                                            // anyway.
                                                                                            if (customerList_fd.GetValue(contacts[c1]).ToString() != customerListID)
                                                                                            {
                                                                                                customerList_fd.SetValue(contacts[c1], customerListID);
                                                                                            }
                                                                                        }
                                                                                        catch
                                                                                        {
                                                                                            customerList_fd.SetValue(contacts[c1], customerListID);
                                                                                        }
                                                                                        // Each sibling contact is updated before and after
                                                                                        // its ListID is set, matching the pattern used for
                                                                                        // the matched contact and the company.
                                                                                        contacts[c1].Update();
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {

                                                                                }
                                                                                // Update is called on the company before its fields
                                                                                // are set and again at the end of the block.
                                                                                Ac.Update();
                                                                                // Each company field follows the same pattern:
                                                                                // compare the stored text with the new value and
                                                                                // write only when they differ. If the compare
                                                                                // throws, write in the catch, and if that write also
                                                                                // throws, skip the field. For notes and the ship
                                                                                // address, the compare uses the raw text while the
                                                                                // written value has the resource text replaced by
                                                                                // line breaks.
                                                                                try { if (MapCFD_Notes.GetValue(Ac).ToString() != notes) { MapCFD_Notes.SetValue(Ac, notes.Replace(LocalizedStrings.StringResourceLookup.GetString(20008), Environment.NewLine)); } } catch { try { MapCFD_Notes.SetValue(Ac, notes.Replace(LocalizedStrings.StringResourceLookup.GetString(20008), Environment.NewLine)); } catch { } }
                                                                                try { if (MapCFD_ShipAddress.GetValue(Ac).ToString() != shipAddress) { MapCFD_ShipAddress.SetValue(Ac, shipAddress.Replace(LocalizedStrings.StringResourceLookup.GetString(20008), Environment.NewLine)); } } catch { try { MapCFD_ShipAddress.SetValue(Ac, shipAddress.Replace(LocalizedStrings.StringResourceLookup.GetString(20008), Environment.NewLine)); } catch { } }
                                                                                // The fdC_ company descriptors are class members
                                                                                // resolved elsewhere. A null one throws on both
                                                                                // attempts, and that field is skipped.
                                                                                try { if (fdC_TaxCode.GetValue(Ac).ToString() != SalesTaxCode) { fdC_TaxCode.SetValue(Ac, SalesTaxCode); } } catch { try { fdC_TaxCode.SetValue(Ac, SalesTaxCode); } catch { } }
                                                                                try { if (fdC_TaxItem.GetValue(Ac).ToString() != SalesItemOption) { fdC_TaxItem.SetValue(Ac, SalesItemOption); } } catch { try { fdC_TaxItem.SetValue(Ac, SalesItemOption); } catch { } }
                                                                                try { if (fdC_ResaleNum.GetValue(Ac).ToString() != ResaleNumber) { fdC_ResaleNum.SetValue(Ac, ResaleNumber); } } catch { try { fdC_ResaleNum.SetValue(Ac, ResaleNumber); } catch { } }
                                                                                try { if (fdC_JobStatus.GetValue(Ac).ToString() != JobStatus) { fdC_JobStatus.SetValue(Ac, JobStatus); } } catch { try { fdC_JobStatus.SetValue(Ac, JobStatus); } catch { } }
                                                                                // The stored value's text is compared with the
                                                                                // short-date string, and the value is written as a
                                                                                // DateTime. An empty date string makes
                                                                                // Convert.ToDateTime throw FormatException in both
                                                                                // attempts, so an absent QuickBooks date leaves the
                                                                                // Act! field unchanged.
                                                                                try { if (fdC_JobStartDate.GetValue(Ac).ToString() != JobStartDate) { fdC_JobStartDate.SetValue(Ac, Convert.ToDateTime(JobStartDate)); } } catch { try { fdC_JobStartDate.SetValue(Ac, Convert.ToDateTime(JobStartDate)); } catch { } }
                                                                                try { if (fdC_JobProjectedEndDate.GetValue(Ac).ToString() != JobProjectedEndDate) { fdC_JobProjectedEndDate.SetValue(Ac, Convert.ToDateTime(JobProjectedEndDate)); } } catch { try { fdC_JobProjectedEndDate.SetValue(Ac, Convert.ToDateTime(JobProjectedEndDate)); } catch { } }
                                                                                try { if (fdC_JobEndDate.GetValue(Ac).ToString() != JobEndDate) { fdC_JobEndDate.SetValue(Ac, Convert.ToDateTime(JobEndDate)); } } catch { try { fdC_JobEndDate.SetValue(Ac, Convert.ToDateTime(JobEndDate)); } catch { } }
                                                                                try { if (fdC_JobDesc.GetValue(Ac).ToString() != JobDescription) { fdC_JobDesc.SetValue(Ac, JobDescription); } } catch { try { fdC_JobDesc.SetValue(Ac, JobDescription); } catch { } }
                                                                                try { if (fdC_JobType.GetValue(Ac).ToString() != JobType) { fdC_JobType.SetValue(Ac, JobType); } } catch { try { fdC_JobType.SetValue(Ac, JobType); } catch { } }
                                                                                // CompanyTypeField gets the parent/no-parent type
                                                                                // text, and CompanyNameField gets the customer's own
                                                                                // Name.
                                                                                try { if (CompanyTypeField.GetValue(Ac).ToString() != type) { CompanyTypeField.SetValue(Ac, type); } } catch { try { CompanyTypeField.SetValue(Ac, type); } catch { } }
                                                                                try { if (CompanyNameField.GetValue(Ac).ToString() != sParent) { CompanyNameField.SetValue(Ac, sParent); } } catch { try { CompanyNameField.SetValue(Ac, sParent); } catch { } }
                                                                                // CompanyParentIdField gets the parent ListID, or ""
                                                                                // for a top-level customer, so clearing the parent
                                                                                // in QuickBooks also clears it here.
                                                                                try { if (CompanyParentIdField.GetValue(Ac).ToString() != subEntityType) { CompanyParentIdField.SetValue(Ac, subEntityType); } } catch { try { CompanyParentIdField.SetValue(Ac, subEntityType); } catch { } }
                                                                                try { if (MapCFD_AccountNumber.GetValue(Ac).ToString() != fdAccountNumber) { MapCFD_AccountNumber.SetValue(Ac, fdAccountNumber); } } catch { try { MapCFD_AccountNumber.SetValue(Ac, fdAccountNumber); } catch { } }
                                                                                try { if (MapCFD_PriceLevel.GetValue(Ac).ToString() != AcctPriceLevel) { MapCFD_PriceLevel.SetValue(Ac, AcctPriceLevel); } } catch { try { MapCFD_PriceLevel.SetValue(Ac, AcctPriceLevel); } catch { } }
                                                                                try { if (MapCFD_SalesRep.GetValue(Ac).ToString() != SalesRepRef) { MapCFD_SalesRep.SetValue(Ac, SalesRepRef); } } catch { try { MapCFD_SalesRep.SetValue(Ac, SalesRepRef); } catch { } }
                                                                                try { if (MapCFD_Type.GetValue(Ac).ToString() != CustomerType) MapCFD_Type.SetValue(Ac, CustomerType); } catch { try { MapCFD_Type.SetValue(Ac, CustomerType); } catch { } }
                                                                                try { if (Convert.ToDouble(MapCFD_Balance.GetValue(Ac).ToString()) != Balance) { MapCFD_Balance.SetValue(Ac, Convert.ToDecimal(Balance)); } } catch { try { MapCFD_Balance.SetValue(Ac, Convert.ToDecimal(Balance)); } catch { } }
                                                                                try { if (Convert.ToDouble(MapCFD_CreditLimit.GetValue(Ac).ToString()) != CreditLimit) { MapCFD_CreditLimit.SetValue(Ac, Convert.ToDecimal(CreditLimit)); } } catch { try { MapCFD_CreditLimit.SetValue(Ac, Convert.ToDecimal(CreditLimit)); } catch { } }
                                                                                try { if (MapCFD_Terms.GetValue(Ac).ToString() != Terms) { MapCFD_Terms.SetValue(Ac, Terms); } } catch { try { MapCFD_Terms.SetValue(Ac, Terms); } catch { } }
                                                                                // The closing Update after all company fields are
                                                                                // set.
                                                                                Ac.Update();
                                                                            }
                                                                        }

                                                                        try
                                                                        {
                                                                            if (isQBConnected)
                                                                            {
                                                                                // Another Update on the company under the same
                                                                                // isQBConnected gate, between the fixed fields and
                                                                                // the custom data-extension fields.
                                                                                if (Ac != null) { Ac.Update(); }
                                                                            }
                                                                        }
                                                                        catch { }

                                                                        // Each QuickBooks data extension on the customer is
                                                                        // compared with all ten slot names. A name that
                                                                        // matches no slot is ignored, and one that matches
                                                                        // several slots is written to each of them.
                                                                        for (int q = 0; q < customer.DataExtRetList.Count; q++)
                                                                        {
                                                                            try
                                                                            {
                                                                                try
                                                                                {
                                                                                    // The names must match exactly and case-sensitively,
                                                                                    // after the marker text was removed from the pick
                                                                                    // list Value.
                                                                                    if (customer.DataExtRetList.GetAt(q).DataExtName.GetValue() == Map_Custom1)
                                                                                    {
                                                                                        // The contact field is written through
                                                                                        // SetContactField with the cached field type only
                                                                                        // when its text differs or the compare throws. The
                                                                                        // company field is written only in that same case,
                                                                                        // and only when connected and a company exists. So a
                                                                                        // company value is never refreshed while the contact
                                                                                        // already matches.
                                                                                        try { if (MapFD_Custom1.GetValue(items[i]).ToString() != customer.DataExtRetList.GetAt(q).DataExtValue.GetValue()) { SetContactField(MapFD_Custom1, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom1_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom1, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom1_Type); } } catch { } } }
                                                                                        catch { try { SetContactField(MapFD_Custom1, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom1_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom1, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom1_Type); } } catch { } } catch { } }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                                try
                                                                                {
                                                                                    // Slot 2 repeats the slot 1 pattern with
                                                                                    // Map_Custom2, MapFD_Custom2, MapCFD_Custom2 and
                                                                                    // MapFD_Custom2_Type.
                                                                                    if (customer.DataExtRetList.GetAt(q).DataExtName.GetValue() == Map_Custom2)
                                                                                    {
                                                                                        try { if (MapFD_Custom2.GetValue(items[i]).ToString() != customer.DataExtRetList.GetAt(q).DataExtValue.GetValue()) { SetContactField(MapFD_Custom2, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom2_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom2, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom2_Type); } } catch { } } }
                                                                                        catch { try { SetContactField(MapFD_Custom2, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom2_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom2, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom2_Type); } } catch { } } catch { } }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                                try
                                                                                {
                                                                                    // Slot 3 uses its own descriptors and type, and the
                                                                                    // same compare-then-write rules as slot 1.
                                                                                    if (customer.DataExtRetList.GetAt(q).DataExtName.GetValue() == Map_Custom3)
                                                                                    {
                                                                                        try { if (MapFD_Custom3.GetValue(items[i]).ToString() != customer.DataExtRetList.GetAt(q).DataExtValue.GetValue()) { SetContactField(MapFD_Custom3, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom3_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom3, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom3_Type); } } catch { } } }
                                                                                        catch { try { SetContactField(MapFD_Custom3, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom3_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom3, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom3_Type); } } catch { } } catch { } }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                                try
                                                                                {
                                                                                    // Slot 4; each slot is inside its own try, so a
                                                                                    // failing slot does not stop the slots after it for
                                                                                    // the same data extension.
                                                                                    if (customer.DataExtRetList.GetAt(q).DataExtName.GetValue() == Map_Custom4)
                                                                                    {
                                                                                        try { if (MapFD_Custom4.GetValue(items[i]).ToString() != customer.DataExtRetList.GetAt(q).DataExtValue.GetValue()) { SetContactField(MapFD_Custom4, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom4_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom4, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom4_Type); } } catch { } } }
                                                                                        catch { try { SetContactField(MapFD_Custom4, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom4_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom4, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom4_Type); } } catch { } } catch { } }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                                try
                                                                                {
                                                                                    // Slot 5; the type string passed on is the one
                                                                                    // cached on the first call that resolved it.
                                                                                    if (customer.DataExtRetList.GetAt(q).DataExtName.GetValue() == Map_Custom5)
                                                                                    {
                                                                                        try { if (MapFD_Custom5.GetValue(items[i]).ToString() != customer.DataExtRetList.GetAt(q).DataExtValue.GetValue()) { SetContactField(MapFD_Custom5, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom5_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom5, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom5_Type); } } catch { } } }
                                                                                        catch { try { SetContactField(MapFD_Custom5, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom5_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom5, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom5_Type); } } catch { } } catch { } }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                                try
                                                                                {
                                                                                    // Slot 6; if MapFD_Custom6 is null, both attempts
                                                                                    // throw and the company write inside them is skipped
                                                                                    // too.
                                                                                    if (customer.DataExtRetList.GetAt(q).DataExtName.GetValue() == Map_Custom6)
                                                                                    {
                                                                                        try { if (MapFD_Custom6.GetValue(items[i]).ToString() != customer.DataExtRetList.GetAt(q).DataExtValue.GetValue()) { SetContactField(MapFD_Custom6, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom6_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom6, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom6_Type); } } catch { } } }
                                                                                        catch { try { SetContactField(MapFD_Custom6, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom6_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom6, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom6_Type); } } catch { } } catch { } }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                                try
                                                                                {
                                                                                    // Slot 7, same pattern as slot 1.
                                                                                    if (customer.DataExtRetList.GetAt(q).DataExtName.GetValue() == Map_Custom7)
                                                                                    {
                                                                                        try { if (MapFD_Custom7.GetValue(items[i]).ToString() != customer.DataExtRetList.GetAt(q).DataExtValue.GetValue()) { SetContactField(MapFD_Custom7, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom7_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom7, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom7_Type); } } catch { } } }
                                                                                        catch { try { SetContactField(MapFD_Custom7, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom7_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom7, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom7_Type); } } catch { } } catch { } }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                                try
                                                                                {
                                                                                    // Slot 8, same pattern as slot 1.
                                                                                    if (customer.DataExtRetList.GetAt(q).DataExtName.GetValue() == Map_Custom8)
                                                                                    {
                                                                                        try { if (MapFD_Custom8.GetValue(items[i]).ToString() != customer.DataExtRetList.GetAt(q).DataExtValue.GetValue()) { SetContactField(MapFD_Custom8, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom8_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom8, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom8_Type); } } catch { } } }
                                                                                        catch { try { SetContactField(MapFD_Custom8, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom8_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom8, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom8_Type); } } catch { } } catch { } }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                                try
                                                                                {
                                                                                    // Slot 9, same pattern as slot 1.
                                                                                    if (customer.DataExtRetList.GetAt(q).DataExtName.GetValue() == Map_Custom9)
                                                                                    {
                                                                                        try { if (MapFD_Custom9.GetValue(items[i]).ToString() != customer.DataExtRetList.GetAt(q).DataExtValue.GetValue()) { SetContactField(MapFD_Custom9, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom9_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom9, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom9_Type); } } catch { } } }
                                                                                        catch { try { SetContactField(MapFD_Custom9, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom9_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom9, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom9_Type); } } catch { } } catch { } }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                                try
                                                                                {
                                                                                    // Slot 10, the last slot the pick list mapping can
                                                                                    // fill.
                                                                                    if (customer.DataExtRetList.GetAt(q).DataExtName.GetValue() == Map_Custom10)
                                                                                    {
                                                                                        try { if (MapFD_Custom10.GetValue(items[i]).ToString() != customer.DataExtRetList.GetAt(q).DataExtValue.GetValue()) { SetContactField(MapFD_Custom10, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom10_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom10, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom10_Type); } } catch { } } }
                                                                                        catch { try { SetContactField(MapFD_Custom10, items[i], customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom10_Type); try { if (isQBConnected) { if (Ac != null) SetCompanyField(MapCFD_Custom10, Ac, customer.DataExtRetList.GetAt(q).DataExtValue.GetValue(), MapFD_Custom10_Type); } } catch { } } catch { } }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                            }
                                                                            catch { }
                                                                        }
                                                                        try
                                                                        {
                                                                            if (isQBConnected)
                                                                            {
                                                                                // A final company Update under the connected gate,
                                                                                // after any custom company fields were set.
                                                                                if (Ac != null) { Ac.Update(); }
                                                                            }
                                                                        }
                                                                        catch { }
                                                                    }
                                                                }
                                                                catch { }
                                                                // The contact writes run after the company block
                                                                // whether or not it succeeded or ran at all. They
                                                                // follow the same compare, write-in-catch,
                                                                // skip-on-second-failure pattern as the company
                                                                // fields.
                                                                try { if (FD_Contact.GetValue(items[i]).ToString() != contact) { FD_Contact.SetValue(items[i], contact); } } catch { try { FD_Contact.SetValue(items[i], contact); } catch { } }
                                                                // As on the company, the raw notes and ship address
                                                                // are compared, while the written text has the
                                                                // resource text replaced by line breaks.
                                                                try { if (FD_Notes.GetValue(items[i]).ToString() != notes) { FD_Notes.SetValue(items[i], notes.Replace(LocalizedStrings.StringResourceLookup.GetString(20008), Environment.NewLine)); } } catch { try { FD_Notes.SetValue(items[i], notes.Replace(LocalizedStrings.StringResourceLookup.GetString(20008), Environment.NewLine)); } catch { } }
                                                                try { if (FD_ShipAddress.GetValue(items[i]).ToString() != shipAddress) { FD_ShipAddress.SetValue(items[i], shipAddress.Replace(LocalizedStrings.StringResourceLookup.GetString(20008), Environment.NewLine)); } } catch { try { FD_ShipAddress.SetValue(items[i], shipAddress.Replace(LocalizedStrings.StringResourceLookup.GetString(20008), Environment.NewLine)); } catch { } }
                                                                // The fd_ contact descriptors are class members
                                                                // distinct from the fdC_ company ones, and they
                                                                // carry the same resale, tax and job values.
                                                                try { if (fd_ResaleNum.GetValue(items[i]).ToString() != ResaleNumber) { fd_ResaleNum.SetValue(items[i], ResaleNumber); } } catch { try { fd_ResaleNum.SetValue(items[i], ResaleNumber); } catch { } }
                                                                try { if (fd_TaxCode.GetValue(items[i]).ToString() != SalesTaxCode) { fd_TaxCode.SetValue(items[i], SalesTaxCode); } } catch { try { fd_TaxCode.SetValue(items[i], SalesTaxCode); } catch { } }
                                                                try { if (fd_TaxItem.GetValue(items[i]).ToString() != SalesItemOption) { fd_TaxItem.SetValue(items[i], SalesItemOption); } } catch { try { fd_TaxItem.SetValue(items[i], SalesItemOption); } catch { } }
                                                                try { if (fd_JobStatus.GetValue(items[i]).ToString() != JobStatus) { fd_JobStatus.SetValue(items[i], JobStatus); } } catch { try { fd_JobStatus.SetValue(items[i], JobStatus); } catch { } }
                                                                // Same date handling as for the company: the value
                                                                // is written as a parsed DateTime, and an empty date
                                                                // leaves the field unchanged.
                                                                try { if (fd_JobStartDate.GetValue(items[i]).ToString() != JobStartDate) { fd_JobStartDate.SetValue(items[i], Convert.ToDateTime(JobStartDate)); } } catch { try { fd_JobStartDate.SetValue(items[i], Convert.ToDateTime(JobStartDate)); } catch { } }
                                                                try { if (fd_JobProjectedEndDate.GetValue(items[i]).ToString() != JobProjectedEndDate) { fd_JobProjectedEndDate.SetValue(items[i], Convert.ToDateTime(JobProjectedEndDate)); } } catch { try { fd_JobProjectedEndDate.SetValue(items[i], Convert.ToDateTime(JobProjectedEndDate)); } catch { } }
                                                                try { if (fd_JobEndDate.GetValue(items[i]).ToString() != JobEndDate) { fd_JobEndDate.SetValue(items[i], Convert.ToDateTime(JobEndDate)); } } catch { try { fd_JobEndDate.SetValue(items[i], Convert.ToDateTime(JobEndDate)); } catch { } }
                                                                try { if (fd_JobDesc.GetValue(items[i]).ToString() != JobDescription) { fd_JobDesc.SetValue(items[i], JobDescription); } } catch { try { fd_JobDesc.SetValue(items[i], JobDescription); } catch { } }
                                                                try { if (fd_JobType.GetValue(items[i]).ToString() != JobType) { fd_JobType.SetValue(items[i], JobType); } } catch { try { fd_JobType.SetValue(items[i], JobType); } catch { } }
                                                                // ContactIdField gets the parent/no-parent type text
                                                                // and ContactNameField the customer's Name,
                                                                // mirroring CompanyTypeField and CompanyNameField.
                                                                try { if (ContactIdField.GetValue(items[i]).ToString() != type) { ContactIdField.SetValue(items[i], type); } } catch { try { ContactIdField.SetValue(items[i], type); } catch { } }
                                                                try { if (ContactNameField.GetValue(items[i]).ToString() != sParent) { ContactNameField.SetValue(items[i], sParent); } } catch { try { ContactNameField.SetValue(items[i], sParent); } catch { } }
                                                                // CompanyField gets the parent ListID, the same
                                                                // value written to CompanyParentIdField on the
                                                                // company.
                                                                try { if (CompanyField.GetValue(items[i]).ToString() != subEntityType) { CompanyField.SetValue(items[i], subEntityType); } } catch { try { CompanyField.SetValue(items[i], subEntityType); } catch { } }
                                                                try { if (FD_AccountNumber.GetValue(items[i]).ToString() != fdAccountNumber) { FD_AccountNumber.SetValue(items[i], fdAccountNumber); } } catch { try { FD_AccountNumber.SetValue(items[i], fdAccountNumber); } catch { } }
                                                                try { if (FD_PriceLevel.GetValue(items[i]).ToString() != AcctPriceLevel) { FD_PriceLevel.SetValue(items[i], AcctPriceLevel); } } catch { try { FD_PriceLevel.SetValue(items[i], AcctPriceLevel); } catch { } }
                                                                try { if (FD_SalesRep.GetValue(items[i]).ToString() != SalesRepRef) { FD_SalesRep.SetValue(items[i], SalesRepRef); } } catch { try { FD_SalesRep.SetValue(items[i], SalesRepRef); } catch { } }
                                                                try { if (FD_Type.GetValue(items[i]).ToString() != CustomerType) FD_Type.SetValue(items[i], CustomerType); } catch { try { FD_Type.SetValue(items[i], CustomerType); } catch { } }
                                                                // Balance and credit limit use the double compare
                                                                // and decimal write shown for the company.
                                                                try { if (Convert.ToDouble(FD_Balance.GetValue(items[i]).ToString()) != Balance) { FD_Balance.SetValue(items[i], Convert.ToDecimal(Balance)); } } catch { try { FD_Balance.SetValue(items[i], Convert.ToDecimal(Balance)); } catch { } }
                                                                try { if (Convert.ToDouble(FD_CreditLimit.GetValue(items[i]).ToString()) != CreditLimit) { FD_CreditLimit.SetValue(items[i], Convert.ToDecimal(CreditLimit)); } } catch { try { FD_CreditLimit.SetValue(items[i], Convert.ToDecimal(CreditLimit)); } catch { } }
                                                                try { if (FD_Terms.GetValue(items[i]).ToString() != Terms) { FD_Terms.SetValue(items[i], Terms); } } catch { try { FD_Terms.SetValue(items[i], Terms); } catch { } }
                                                                // The closing Update for this contact. If it throws,
                                                                // the catch below skips to the next matched contact.
                                                                items[i].Update();

                                                            }
                                                            catch
                                                            { }
                                                        }
                                                    }
                                                    catch
                                                    { }
                                                }
                                                catch
                                                { }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            { }
                        }
                    }
                    catch { }
                }
                catch { }
            }
            catch { }
        }
    }
}
