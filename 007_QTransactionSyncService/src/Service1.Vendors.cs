/*
 * Copies QuickBooks vendor records onto matching Act contacts and their companies, in two phases
 * that must run in this order. First it reads an Act pick list that pairs up to ten QuickBooks
 * data-extension names with Act field names. The field descriptors and their Act field types go
 * into the class fields MapFD_CustomN, MapCFD_CustomN and MapFD_CustomN_Type, which are kept from
 * one call to the next. The names go into locals that are rebuilt on every call. Then it sends a
 * vendor query as raw qbXML, follows the QuickBooks iterator until no records remain, and writes
 * each vendor's values and matching data extensions onto every contact whose unique-id field
 * equals the vendor's ListID. Company fields are written only while isQBConnected is true, and the
 * first response's status is appended to statusLog.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Timers;
using Keystroke.InteropQBFC8;
using Act.Framework.CustomEntities;
using Act.Framework.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Lookups;
using Act.Shared.Collections;
using System.ComponentModel;
using Act.Framework;
using System.Security.Cryptography;
using System.Resources;
using System.Windows.Forms;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        #region QuickBooks_Vendor_Header
        /// <summary>
        /// Reads vendors from QuickBooks through sessionManager and copies their values onto the Act
        /// contacts whose unique-id field holds the vendor's ListID, and onto those contacts'
        /// companies. fromModifiedFilter and toModifiedFilter are placed verbatim between the qbXML header and footer. Only vendor
        /// query responses are processed. Vendors without a matching contact are logged and
        /// skipped, never created. All failures are swallowed at the narrowest enclosing try, so
        /// one bad field, contact or vendor never stops the rest of the run.
        /// </summary>
        private void SyncQuickBooksVendors(CustomSubEntityManager<CustomSubEntity> entityManager, string fromModifiedFilter, string toModifiedFilter, QBSessionManager sessionManager)
        {
            // Outermost guard: an exception that escapes every inner handler ends the whole run
            // here without logging. Because inner handlers catch at field, contact and vendor
            // level, only failures in the field lookups or the picklist setup normally reach it.
            try
            {
                // Marks the start of a vendor run in the log, before any Act or QuickBooks call is
                // made, so a run that dies early still leaves this entry.
                logger.Log(Resources.Vendor_Enter);

                // Contact-side descriptors for the fixed vendor fields, looked up by the resource
                // field names. They are resolved once per call and reused for every contact. Each
                // one receives a specific vendor value in the contact write block near the end.
                // The pairing is by position in that block, not by what the field name suggests.
                Act.Framework.Contacts.ContactFieldDescriptor fd_QuickBooks_BillingAddress = FindContactField(Resources.Field_QuickBooks_BillingAddress);
                Act.Framework.Contacts.ContactFieldDescriptor fd_QuickBooks_CollectionsContact = FindContactField(Resources.Field_QuickBooks_CollectionsContact);
                Act.Framework.Contacts.ContactFieldDescriptor fd_QuickBooks_OpenInvoices = FindContactField(Resources.Field_QuickBooks_OpenInvoices);
                Act.Framework.Contacts.ContactFieldDescriptor fd_QuickBooks_InvoiceContact = FindContactField(Resources.Field_QuickBooks_InvoiceContact);
                Act.Framework.Contacts.ContactFieldDescriptor fd_QuickBooks_ShippingAddress = FindContactField(Resources.Field_QuickBooks_ShippingAddress);
                Act.Framework.Contacts.ContactFieldDescriptor fd_QuickBooks_LastSyncedtimestamp = FindContactField(Resources.Field_QuickBooks_LastSyncedtimestamp);
                Act.Framework.Contacts.ContactFieldDescriptor fd_QuickBooks_Notes = FindContactField(Resources.Field_QuickBooks_Notes);

                // Company-side descriptors found under the same resource names as the contact
                // ones. They are written only when a contact's company could be loaded and
                // isQBConnected is true. A lookup that throws here abandons the whole run through
                // the outermost catch.
                Act.Framework.Companies.CompanyFieldDescriptor fd_QB_QuickBooks_BillingAddress = FindCompanyField(Resources.Field_QuickBooks_BillingAddress);
                Act.Framework.Companies.CompanyFieldDescriptor fd_QB_QuickBooks_CollectionsContact = FindCompanyField(Resources.Field_QuickBooks_CollectionsContact);
                Act.Framework.Companies.CompanyFieldDescriptor fd_QB_QuickBooks_OpenInvoices = FindCompanyField(Resources.Field_QuickBooks_OpenInvoices);
                Act.Framework.Companies.CompanyFieldDescriptor fd_QB_QuickBooks_InvoiceContact = FindCompanyField(Resources.Field_QuickBooks_InvoiceContact);
                Act.Framework.Companies.CompanyFieldDescriptor fd_QB_QuickBooks_ShippingAddress = FindCompanyField(Resources.Field_QuickBooks_ShippingAddress);
                Act.Framework.Companies.CompanyFieldDescriptor fd_QB_QuickBooks_LastSyncedtimestamp = FindCompanyField(Resources.Field_QuickBooks_LastSyncedtimestamp);
                Act.Framework.Companies.CompanyFieldDescriptor fd_QB_QuickBooks_Notes = FindCompanyField(Resources.Field_QuickBooks_Notes);

                // QuickBooks data-extension names for the ten custom slots, reset to empty on
                // every call. They are filled only from the pick list below. Later each
                // DataExtName of a vendor is compared against all ten, so a slot whose name stays
                // empty matches only a data extension whose name is also empty.
                var custom1Name = "";
                var custom2Name = "";
                var custom3Name = "";
                var custom4Name = "";
                var custom5Name = "";
                var custom6Name = "";
                var custom7Name = "";
                var custom8Name = "";
                var custom9Name = "";
                var custom10Name = "";

                // Reads the mapping pick list. If it cannot be read at all, every custom name
                // stays empty for this call. The MapFD/MapCFD class fields then keep whatever an
                // earlier call stored in them.
                try
                {
                    // The pick list is found by the resource name Field_Vendorfilter. Each item's
                    // Value carries a slot token plus a QuickBooks data-extension name, and its
                    // Description carries the Act field to write.
                    Act.Framework.PickLists.PickList pickList = actFramework.PickLists.GetPickList(Resources.Field_Vendorfilter);

                    // Each item is examined against all ten slot tokens independently, with no
                    // else between the checks. A single item whose value contains several tokens
                    // fills several slots. A later item with the same token overwrites an earlier
                    // one for that slot.
                    for (int i = 0; i < pickList.Items.Count; i++)
                    {
                        try
                        {
                            // Both parts default to empty, so an item whose Value or Description
                            // cannot be read is still checked against the tokens. The failure is
                            // not fatal to the item.
                            string defVal = "";
                            string fieldType = "";

                            try
                            {
                                // The item's Value is turned into a string. The slot checks below
                                // then run Contains on that string.
                                defVal = pickList.Items[i].Value.ToString();
                            }
                            catch { }

                            try
                            {
                                // The Description is used as the Act field name handed to
                                // FindContactField and FindCompanyField. It is not a field type,
                                // whatever the variable name says.
                                fieldType = pickList.Items[i].Description;
                            }                                                      
                            catch { }

                            try
                            {
                                // Slot 1. For example, if an item's Value is the CFCustom1_ token
                                // followed by Region, custom1Name becomes Region after the token
                                // is removed. The contact and company fields named by the item's
                                // Description become the targets for any vendor data extension
                                // named Region.
                                if (defVal.Contains(Resources.CFCustom1_))
                                {
                                    // The contact field is looked up before the name is stored. If
                                    // FindContactField throws, custom1Name stays empty and the
                                    // company field is not looked up for this item, while
                                    // MapFD_Custom1 keeps its previous value.
                                    MapFD_Custom1 = FindContactField(fieldType);
                                    // Replace removes every occurrence of the token, not only a
                                    // leading one, so the remaining text is whatever surrounds the
                                    // token in the Value.
                                    custom1Name = defVal.Replace(Resources.CFCustom1_, "");
                                    try
                                    {
                                        // The company lookup has its own handler, so a field that
                                        // exists only on contacts still maps the contact side.
                                        // MapCFD_Custom1 then keeps whatever it held before.
                                        MapCFD_Custom1 = FindCompanyField(fieldType);
                                    }
                                    catch { }
                                }
                            }
                            catch { }

                            try
                            {
                                // Slot 2 follows the same rule as slot 1: contact field first,
                                // then the name with the CFCustom2_ token stripped, then an
                                // optional company field.
                                if (defVal.Contains(Resources.CFCustom2_))
                                {
                                    MapFD_Custom2 = FindContactField(fieldType);
                                    custom2Name = defVal.Replace(Resources.CFCustom2_, "");
                                    try
                                    {
                                        MapCFD_Custom2 = FindCompanyField(fieldType);
                                    }
                                    catch { }
                                }
                            }
                            catch { }
                            try
                            {
                                // Slot 3 is filled from an item containing the CFCustom3_ token. A
                                // failure inside this block leaves the other slots for the same
                                // item untouched, because each slot has its own handler.
                                if (defVal.Contains(Resources.CFCustom3_))
                                {
                                    MapFD_Custom3 = FindContactField(fieldType);
                                    custom3Name = defVal.Replace(Resources.CFCustom3_, "");
                                    try
                                    {
                                        MapCFD_Custom3 = FindCompanyField(fieldType);
                                    }
                                    catch { }
                                }
                            }
                            catch { }
                            try
                            {
                                // Slot 4. As with the other slots, MapFD_Custom4 and
                                // MapCFD_Custom4 are class fields, so they survive into later
                                // calls even when the pick list no longer names this slot.
                                if (defVal.Contains(Resources.CFCustom4_))
                                {
                                    MapFD_Custom4 = FindContactField(fieldType);
                                    custom4Name = defVal.Replace(Resources.CFCustom4_, "");
                                    try
                                    {
                                        MapCFD_Custom4 = FindCompanyField(fieldType);
                                    }
                                    catch { }
                                }
                            }
                            catch { }
                            try
                            {
                                // Slot 5. Its name goes into custom5Name only after
                                // FindContactField has returned, so the name is never set without
                                // the contact descriptor being assigned as well.
                                if (defVal.Contains(Resources.CFCustom5_))
                                {
                                    MapFD_Custom5 = FindContactField(fieldType);
                                    custom5Name = defVal.Replace(Resources.CFCustom5_, "");
                                    try
                                    {
                                        MapCFD_Custom5 = FindCompanyField(fieldType);
                                    }
                                    catch { }
                                }
                            }
                            catch { }
                            try
                            {
                                // Slot 6 uses the CFCustom6_ token. The Description supplies the
                                // Act field name for both the contact and the company lookup.
                                if (defVal.Contains(Resources.CFCustom6_))
                                {
                                    MapFD_Custom6 = FindContactField(fieldType);
                                    custom6Name = defVal.Replace(Resources.CFCustom6_, "");
                                    try
                                    {
                                        MapCFD_Custom6 = FindCompanyField(fieldType);
                                    }
                                    catch { }
                                }
                            }
                            catch { }
                            try
                            {
                                // Slot 7: same pattern. The stripped name in custom7Name is what
                                // later DataExtName values must equal exactly, and string equality
                                // is case-sensitive.
                                if (defVal.Contains(Resources.CFCustom7_))
                                {
                                    MapFD_Custom7 = FindContactField(fieldType);
                                    custom7Name = defVal.Replace(Resources.CFCustom7_, "");
                                    try
                                    {
                                        MapCFD_Custom7 = FindCompanyField(fieldType);
                                    }
                                    catch { }
                                }
                            }
                            catch { }
                            try
                            {
                                // Slot 8: a missing company field is tolerated. A missing contact
                                // field leaves custom8Name empty for this call.
                                if (defVal.Contains(Resources.CFCustom8_))
                                {
                                    MapFD_Custom8 = FindContactField(fieldType);
                                    custom8Name = defVal.Replace(Resources.CFCustom8_, "");
                                    try
                                    {
                                        MapCFD_Custom8 = FindCompanyField(fieldType);
                                    }
                                    catch { }
                                }
                            }
                            catch { }
                            try
                            {
                                // Slot 9: the text left after removing the CFCustom9_ token
                                // becomes the data-extension name to match.
                                if (defVal.Contains(Resources.CFCustom9_))
                                {
                                    MapFD_Custom9 = FindContactField(fieldType);
                                    custom9Name = defVal.Replace(Resources.CFCustom9_, "");
                                    try
                                    {
                                        MapCFD_Custom9 = FindCompanyField(fieldType);
                                    }
                                    catch { }
                                }
                            }
                            catch { }
                            try
                            {
                                // Slot 10. Its handler is separate from slot 1's, so matching here
                                // depends only on Contains with the CFCustom10_ token.
                                if (defVal.Contains(Resources.CFCustom10_))
                                {
                                    MapFD_Custom10 = FindContactField(fieldType);
                                    custom10Name = defVal.Replace(Resources.CFCustom10_, "");
                                    try
                                    {
                                        MapCFD_Custom10 = FindCompanyField(fieldType);
                                    }
                                    catch { }
                                }
                            }
                            catch { }
                        }
                        catch { }
                    }
                }
                catch { }

                // Each Act field type is cached in a class field the first time it can be read,
                // and only while the cached value is empty. After one successful read the type is
                // kept for later calls, even if the pick list later maps the slot to a different
                // field.
                if (MapFD_Custom1_Type == "")
                {
                    try
                    {                        
                        // If MapFD_Custom1 is still null, reading ACTFieldType throws and is
                        // swallowed. The type stays empty, and the read is retried on the next
                        // call.
                        MapFD_Custom1_Type = MapFD_Custom1.ACTFieldType.ToString();
                    }
                    catch { }
                }
                // Slot 2's type is cached in the same way. This string is what SetContactField and
                // SetCompanyField receive as the type argument for slot 2.
                if (MapFD_Custom2_Type == "")
                {
                    try
                    {                        
                        MapFD_Custom2_Type = MapFD_Custom2.ACTFieldType.ToString();
                    }
                    catch { }
                }
                // Slot 3's type comes from the contact descriptor. The company write for slot 3
                // reuses this contact-side type rather than one read from MapCFD_Custom3.
                if (MapFD_Custom3_Type == "")
                {
                    try
                    {                        
                        MapFD_Custom3_Type = MapFD_Custom3.ACTFieldType.ToString();
                    }
                    catch { }
                }
                // Slot 4's type is taken from ACTFieldType.ToString(), so it holds the enum
                // member's name as text.
                if (MapFD_Custom4_Type == "")
                {
                    try
                    {                        
                        MapFD_Custom4_Type = MapFD_Custom4.ACTFieldType.ToString();
                    }
                    catch { }
                }
                // Slot 5: the cache is filled only when empty. A stale value from an earlier
                // mapping is kept until the field is set back to empty elsewhere.
                if (MapFD_Custom5_Type == "")
                {
                    try
                    {                        
                        MapFD_Custom5_Type = MapFD_Custom5.ACTFieldType.ToString();
                    }
                    catch { }
                }
                // Slot 6's type is cached once per service lifetime unless another part of the
                // class resets it.
                if (MapFD_Custom6_Type == "")
                {
                    try
                    {                        
                        MapFD_Custom6_Type = MapFD_Custom6.ACTFieldType.ToString();
                    }
                    catch { }
                }
                // Slot 7: a null descriptor leaves the type empty without stopping the remaining
                // slots.
                if (MapFD_Custom7_Type == "")
                {
                    try
                    {                        
                        MapFD_Custom7_Type = MapFD_Custom7.ACTFieldType.ToString();
                    }
                    catch { }
                }
                // Slot 8's cached type is passed to both the contact and the company setter for
                // this slot.
                if (MapFD_Custom8_Type == "")
                {
                    try
                    {                        
                        MapFD_Custom8_Type = MapFD_Custom8.ACTFieldType.ToString();
                    }
                    catch { }
                }
                // Slot 9: the same one-time caching from the contact descriptor.
                if (MapFD_Custom9_Type == "")
                {
                    try
                    {                        
                        MapFD_Custom9_Type = MapFD_Custom9.ACTFieldType.ToString();
                    }
                    catch { }
                }
                // Slot 10 is the last type read. After this point the mapping is complete for the
                // call, and the QuickBooks query starts.
                if (MapFD_Custom10_Type == "")
                {
                    try
                    {                        
                        MapFD_Custom10_Type = MapFD_Custom10.ACTFieldType.ToString();
                    }
                    catch { }
                }


                // Everything that talks to QuickBooks is inside this handler. A failed request or
                // bad response ends the vendor phase but does not reach the outermost catch.
                try
                {                    
                    IMsgSetRequest requestMsgSet = NewQBMsgSetRequest(sessionManager, 6);
                    requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                    IMsgSetResponse responseMsgSet;

                    // The header is built from the QBXML_Header resource formatted with
                    // QBXMLVersion. The continuation requests below use a different header
                    // resource that also takes the iterator id.
                    string sQBFC_Version = string.Format(Resources.QBXML_Header, QBXMLVersion);
                    string sQBFC_Footer = Resources.QBXML_Footer;
                    // The request text is header, then the from filter, then the to filter, then
                    // the footer. The two filters must already be valid qbXML fragments, because
                    // they are concatenated as-is with no escaping.
                    string sqbXMLStr = sQBFC_Version + fromModifiedFilter + toModifiedFilter + sQBFC_Footer;

                    // The request is sent as raw qbXML through the session manager. The response's
                    // ResponseList is then walked in the order QuickBooks returns it.
                    responseMsgSet = sessionManager.DoRequestsFromXMLString(sqbXMLStr);

                    IResponseList responseList = responseMsgSet.ResponseList;

                    // fFirstIteration is shared by every pass of the response loop below. It lets
                    // the first pass through the while loop use the response already in hand, and
                    // every later pass fetch the next page.
                    bool fFirstIteration = true;
                    int iterations = 1;
                    int cnt = 0;

                    //Is there errors?
                    try
                    {
                        // Only the first response is checked for a status message. If the list is
                        // empty, GetAt throws, this check is skipped, and nothing is logged for
                        // it.
                        IResponse respFirst = responseList.GetAt(0);

                        // The status text is appended to statusLog through the Status resource
                        // format on every call, whether or not the query succeeded.
                        statusLog += String.Format(Resources.Status, respFirst.StatusMessage);
                        // The query counts as successful when the status message contains the
                        // QBStatusMessage_s text. Any other message is logged after the
                        // Vendor_Error text.
                        if (respFirst.StatusMessage.Contains(Resources.QBStatusMessage_s)) logger.Log(Resources.Successful);
                        else logger.Log(Resources.Vendor_Error + respFirst.StatusMessage);
                    }
                    catch { }

                    try
                    {
                        // Walks the responses. Inside the loop responseList can be replaced by a
                        // continuation response, and the loop bound reads Count from whichever
                        // list is current.
                        for (int jj = 0; jj <= responseList.Count - 1; jj++)
                        {
                            try
                            {
                                // The iterator id is taken from this response before any
                                // continuation request is sent. Every later page of this loop is
                                // requested with that same id.
                                IResponse response = responseList.GetAt(jj);
                                string iteratorID = response.iteratorID;

                                // The loop body runs once for the first page and then repeats
                                // while QuickBooks reports records remaining. For example, with
                                // 250 matching vendors returned 100 at a time, the counts would be
                                // 150, 50 and then 0, giving three pages processed in total.
                                while (fFirstIteration || response.iteratorRemainingCount > 0)
                                {
                                    // Every page after the first is fetched by rebuilding the
                                    // request with the iterator header and the same filters. The
                                    // new response replaces the current one.
                                    if (!fFirstIteration)
                                    {
                                        iterations++;
                                        // QBXML_Header_iterations is formatted with both the qbXML
                                        // version and the iterator id, so QuickBooks continues the
                                        // same iterator rather than starting a new query.
                                        sQBFC_Version = string.Format(Resources.QBXML_Header_iterations, QBXMLVersion, iteratorID);
                                        sQBFC_Footer = Resources.QBXML_Footer;
                                        sqbXMLStr = sQBFC_Version + fromModifiedFilter + toModifiedFilter + sQBFC_Footer;

                                        responseMsgSet = sessionManager.DoRequestsFromXMLString(sqbXMLStr);
                                        // responseList now refers to the continuation response,
                                        // and only its first entry is used as the current page.
                                        responseList = responseMsgSet.ResponseList;
                                        response = responseList.GetAt(0);
                                    }
                                    if (fFirstIteration)
                                        fFirstIteration = false;

                                    // Logs the remaining count for each page, including the last
                                    // page, where it is 0.
                                    logger.Log(Resources.RemainingRecordCount + response.iteratorRemainingCount.ToString());

                                    // A response without Detail has no records to process. The
                                    // while condition is still checked afterwards, so paging
                                    // continues if records remain.
                                    if ((response.Detail != null))
                                    {
                                        ENResponseType responseType = response.Type.GetValue();

                                        // Only vendor query responses are read. Any other response
                                        // type is passed over without error.
                                        if ((responseType == ENResponseType.rtVendorQueryRs))
                                        {
                                            // Detail is cast to the vendor list type. The cast is
                                            // valid only because the response type was checked
                                            // just above.
                                            IVendorRetList iVendorRetList = (IVendorRetList)response.Detail;

                                            // Each vendor on the page is handled inside its own
                                            // handler, so a failure on one vendor moves straight
                                            // to the next.
                                            for (int i = 0; i <= iVendorRetList.Count - 1; i++)
                                            {
                                                try
                                                {
                                                    // The vendor record at position i on the current
                                                    // page.
                                                    IVendorRet iVendorRet = iVendorRetList.GetAt(i);

                                                    string _vendorActive = "";
                                                    string _vendorName = "";
                                                    try
                                                    {
                                                        // The vendor name is used only in the log message
                                                        // when no contact matches. The value written to Act
                                                        // comes from the second read into _vendorName4DB.
                                                        _vendorName = iVendorRet.Name.GetValue();
                                                    }
                                                    catch { }
                                                    try
                                                    {
                                                        if (iVendorRet.IsActive.GetValue()) _vendorActive = "Yes";
                                                        else _vendorActive = "No";
                                                    }
                                                    catch { }

                                                    bool API = true;
                                                    // These locals hold the vendor values before any Act
                                                    // write. If a QuickBooks field is absent and its
                                                    // read throws, the default stays: 0.0 for the
                                                    // numbers, empty text otherwise. That default is
                                                    // then written to Act like a real value.
                                                    double quickbooksBalance = 0.0;
                                                    string quickbooksVendorType = "";
                                                    string quickbooksVendorTypeName = "";
                                                    double onAccount = 0.0;
                                                    double creditLimit = 0.0;
                                                    string quickbooksTerms = "";
                                                    string quickbooksVendorActiveStatus = "";
                                                    string _quickBooksAccountNumber = "";
                                                    string _vendorTimeCreated = "";
                                                    string _vendorTimeModified = "";
                                                    string _vendorName4DB = "";
                                                    try
                                                    {
                                                        _vendorTimeCreated = Resources.CompleteDatetimeFormat;
                                                    }
                                                    catch { }
                                                    try
                                                    {
                                                        _vendorName4DB = iVendorRet.Name.GetValue();
                                                    }
                                                    catch { }
                                                    try
                                                    {
                                                        // The balance is later written to both the company
                                                        // and the contact as a decimal, through the
                                                        // ShippingAddress descriptors.
                                                        quickbooksBalance = iVendorRet.Balance.GetValue();
                                                    }
                                                    catch { }
                                                    try
                                                    {

                                                        quickbooksVendorType = "";
                                                    }
                                                    catch { }
                                                    try
                                                    {
                                                        // The vendor type's full name is read through
                                                        // VendorTypeRef. If the vendor has no type
                                                        // reference, the chained call throws and the name
                                                        // stays empty.
                                                        quickbooksVendorTypeName = iVendorRet.VendorTypeRef.FullName.GetValue();
                                                    }
                                                    catch { }
                                                    try
                                                    {
                                                        onAccount = iVendorRet.Balance.GetValue();
                                                    }
                                                    catch { }
                                                    try
                                                    {
                                                        // The credit limit becomes 0.0 when the read fails.
                                                        // A zero limit is then written over whatever Act
                                                        // holds, unless Act already holds 0.
                                                        creditLimit = iVendorRet.CreditLimit.GetValue();
                                                    }
                                                    catch { }
                                                    try
                                                    {
                                                        // The terms name is read through TermsRef. It is
                                                        // written to the fields found under the Notes
                                                        // resource name on the company and the contact.
                                                        quickbooksTerms = iVendorRet.TermsRef.FullName.GetValue();
                                                    }
                                                    catch { }
                                                    try
                                                    {
                                                        quickbooksVendorActiveStatus = "";
                                                    }
                                                    catch { }
                                                    try
                                                    {
                                                        // The account number goes to the fields found under
                                                        // the CollectionsContact resource name.
                                                        _quickBooksAccountNumber = iVendorRet.AccountNumber.GetValue();
                                                    }
                                                    catch { }

                                                    Boolean _NewVendor = false;

                                                    // The unique-id field is looked up again for every
                                                    // vendor to build the lookup column. A failure here
                                                    // skips only this vendor.
                                                    CriteriaColumn uniqueIdColumn = actFramework.Lookups.GetCriteriaColumn(FindContactField(Resources.Field_UniqueId));
                                                    ContactList cList;
                                                    ContactLookup cLookup;
                                                    // The vendor's ListID is the match key. It is read
                                                    // outside any field-level handler, so a vendor
                                                    // without a readable ListID is skipped entirely.
                                                    string fieldValue = iVendorRet.ListID.GetValue();
                                                    // A single criterion: the contact's unique-id field
                                                    // must equal the ListID exactly.
                                                    Criteria[] criteria = {
                                                        new Criteria( LogicalOperator.And, 0, 0, uniqueIdColumn, OperatorEnum.EqualTo, fieldValue)
                                                    };

                                                    // Runs the contact lookup that replaces any current
                                                    // lookup. The boolean arguments are passed through
                                                    // to the Act lookup unchanged.
                                                    cLookup = actFramework.Lookups.LookupContactsReplace(criteria, true, true);
                                                    cList = cLookup.GetContacts(null);

                                                    // With no matching contact, the vendor is logged by
                                                    // name and skipped. No contact or company is created
                                                    // for it.
                                                    if (cList.Count == 0)
                                                    {
                                                        logger.Log(String.Format(Resources._Vendor_, _vendorName));
                                                        // Moves to the next vendor on the page, past all the
                                                        // writes below.
                                                        continue;
                                                    }

                                                    // Descriptor used to stamp the vendor's ListID onto
                                                    // every contact of a matched company.
                                                    ContactFieldDescriptor fdUnqieId = FindContactField(Resources.Field_UniqueId);
                                                    try
                                                    {
                                                        // Every matching contact is updated, so two contacts
                                                        // sharing one ListID both receive the vendor's
                                                        // values. Each one's company is updated once per
                                                        // contact.
                                                        for (int jk = 0; jk < cList.Count; jk++)
                                                        {
                                                            // cmp is reset for each contact, so a company loaded
                                                            // for one contact is never written through another
                                                            // contact's pass.
                                                            Company cmp = null;
                                                            try
                                                            {
                                                                // Update is called on the contact before any of its
                                                                // fields are written.
                                                                cList[jk].Update();
                                                                cnt++;

                                                                try
                                                                {
                                                                    Guid[] guidArray;
                                                                    try
                                                                    {
                                                                        // The contact's company is fetched by its CompanyID.
                                                                        // If this throws, for example because the contact
                                                                        // has no company, cmp stays null and all company
                                                                        // writes and company custom-field writes are skipped
                                                                        // for this contact.
                                                                        guidArray = new Guid[1];
                                                                        guidArray[0] = cList[jk].CompanyID;
                                                                        cmp = actFramework.Companies.GetCompaniesByID(null, guidArray)[0];
                                                                    }
                                                                    catch { }

                                                                    // _NewVendor is initialized to false and not
                                                                    // reassigned, so in practice only the presence of
                                                                    // the company decides whether this block runs.
                                                                    if (!_NewVendor && cmp != null)
                                                                    {
                                                                        // Company fields, and the stamping of the company's
                                                                        // other contacts, happen only while isQBConnected is
                                                                        // true.
                                                                        if (isQBConnected)
                                                                        {
                                                                            try
                                                                            {
                                                                                // Every contact belonging to the company gets the
                                                                                // vendor's ListID in its unique-id field, not only
                                                                                // the contact that matched. Those contacts will then
                                                                                // also match this vendor on the next run.
                                                                                ContactList cl = cmp.GetContacts(null);
                                                                                for (int j = 0; j < cl.Count; j++)
                                                                                {
                                                                                    cl[j].Update();
                                                                                    try
                                                                                    {
                                                                                        // The id is written only when it differs. An empty
                                                                                        // field makes ToString throw on the null value,
                                                                                        // which leads to the unconditional write in the
                                                                                        // catch.
                                                                                        if (fdUnqieId.GetValue(cl[j]).ToString() != fieldValue)
                                                                                        {
                                                                                            fdUnqieId.SetValue(cl[j], fieldValue);
                                                                                        }
                                                                                    }
                                                                                    catch
                                                                                    {
                                                                                        // Fallback write when the current value could not be
                                                                                        // read or compared. If this write throws, the
                                                                                        // handler around the company's contacts stops the
                                                                                        // rest of them.
                                                                                        fdUnqieId.SetValue(cl[j], fieldValue);
                                                                                    }
                                                                                    cl[j].Update();
                                                                                }
                                                                            }
                                                                            catch
                                                                            {

                                                                            }

                                                                            // Update is called on the company before its fields
                                                                            // are set. It is called again after all the company
                                                                            // field writes.
                                                                            cmp.Update();

                                                                            {
                                                                                // Each company field uses the same pattern. Read the
                                                                                // current value and write only when the text
                                                                                // differs. If the read or ToString throws, for
                                                                                // example on an empty field, write without
                                                                                // comparing. A failed fallback write is ignored.
                                                                                CompanyFieldDescriptor _fd = CompanyIdField;
                                                                                try
                                                                                {
                                                                                    if (_fd.GetValue(cmp).ToString() != _vendorTimeCreated)
                                                                                    {
                                                                                        _fd.SetValue(cmp, _vendorTimeCreated);
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        _fd.SetValue(cmp, _vendorTimeCreated);
                                                                                    }
                                                                                    catch { }
                                                                                }
                                                                            }
                                                                            {
                                                                                // The company name field receives the vendor name
                                                                                // read from QuickBooks.
                                                                                CompanyFieldDescriptor _fd = CompanyNameField;
                                                                                try
                                                                                {
                                                                                    if (_fd.GetValue(cmp).ToString() != _vendorName4DB)
                                                                                    {
                                                                                        _fd.SetValue(cmp, _vendorName4DB);
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        _fd.SetValue(cmp, _vendorName4DB);
                                                                                    }
                                                                                    catch { }
                                                                                }
                                                                            }
                                                                            {
                                                                                // Company link field: same compare-then-write
                                                                                // pattern, with the value held in
                                                                                // _vendorTimeModified.
                                                                                CompanyFieldDescriptor _fd = CompanyLinkField;
                                                                                try
                                                                                {
                                                                                    if (_fd.GetValue(cmp).ToString() != _vendorTimeModified)
                                                                                    {
                                                                                        _fd.SetValue(cmp, _vendorTimeModified);
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        _fd.SetValue(cmp, _vendorTimeModified);
                                                                                    }
                                                                                    catch { }
                                                                                }
                                                                            }
                                                                            {
                                                                                // The company field found under the
                                                                                // CollectionsContact resource name receives the
                                                                                // vendor's account number. Mapping is by which
                                                                                // descriptor is used here, not by the field's name.
                                                                                CompanyFieldDescriptor _fd = fd_QB_QuickBooks_CollectionsContact;
                                                                                try
                                                                                {
                                                                                    if (_fd.GetValue(cmp).ToString() != _quickBooksAccountNumber)
                                                                                    {
                                                                                        _fd.SetValue(cmp, _quickBooksAccountNumber);
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        _fd.SetValue(cmp, _quickBooksAccountNumber);
                                                                                    }
                                                                                    catch { }
                                                                                }
                                                                            }
                                                                            {
                                                                                CompanyFieldDescriptor _fd = fd_QB_QuickBooks_BillingAddress;
                                                                                try
                                                                                {
                                                                                    if (_fd.GetValue(cmp).ToString() != quickbooksVendorActiveStatus)
                                                                                    {
                                                                                        _fd.SetValue(cmp, quickbooksVendorActiveStatus);
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        _fd.SetValue(cmp, quickbooksVendorActiveStatus);
                                                                                    }
                                                                                    catch { }
                                                                                }
                                                                            }
                                                                            {
                                                                                CompanyFieldDescriptor _fd = fd_QB_QuickBooks_OpenInvoices;
                                                                                try
                                                                                {
                                                                                    if (_fd.GetValue(cmp).ToString() != quickbooksVendorType)
                                                                                    {
                                                                                        _fd.SetValue(cmp, quickbooksVendorType);
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        _fd.SetValue(cmp, quickbooksVendorType);
                                                                                    }
                                                                                    catch { }
                                                                                }
                                                                            }
                                                                            {
                                                                                // The company field found under the InvoiceContact
                                                                                // resource name receives the vendor type's full
                                                                                // name, compared as text.
                                                                                CompanyFieldDescriptor _fd = fd_QB_QuickBooks_InvoiceContact;
                                                                                try
                                                                                {
                                                                                    if (_fd.GetValue(cmp).ToString() != quickbooksVendorTypeName)
                                                                                        _fd.SetValue(cmp, quickbooksVendorTypeName);
                                                                                }
                                                                                catch
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        _fd.SetValue(cmp, quickbooksVendorTypeName);
                                                                                    }
                                                                                    catch { }
                                                                                }
                                                                            }
                                                                            {
                                                                                CompanyFieldDescriptor _fd = fd_QB_QuickBooks_ShippingAddress;
                                                                                try
                                                                                {
                                                                                    if (Convert.ToDouble(_fd.GetValue(cmp).ToString()) != quickbooksBalance)
                                                                                    {
                                                                                        // The balance is stored as a decimal, converted from
                                                                                        // the double read from QuickBooks.
                                                                                        _fd.SetValue(cmp, Convert.ToDecimal(quickbooksBalance));
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        _fd.SetValue(cmp, Convert.ToDecimal(quickbooksBalance));
                                                                                    }
                                                                                    catch { }
                                                                                }
                                                                            }
                                                                            {
                                                                                // The field found under LastSyncedtimestamp receives
                                                                                // the credit limit, with the same numeric compare
                                                                                // and decimal write as the balance.
                                                                                CompanyFieldDescriptor _fd = fd_QB_QuickBooks_LastSyncedtimestamp;
                                                                                try
                                                                                {
                                                                                    if (Convert.ToDouble(_fd.GetValue(cmp).ToString()) != creditLimit)
                                                                                    {
                                                                                        _fd.SetValue(cmp, Convert.ToDecimal(creditLimit));
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        _fd.SetValue(cmp, Convert.ToDecimal(creditLimit));
                                                                                    }
                                                                                    catch { }
                                                                                }
                                                                            }
                                                                            {
                                                                                // The field found under Notes receives the terms
                                                                                // name as text.
                                                                                CompanyFieldDescriptor _fd = fd_QB_QuickBooks_Notes;
                                                                                try
                                                                                {
                                                                                    if (_fd.GetValue(cmp).ToString() != quickbooksTerms)
                                                                                    {
                                                                                        _fd.SetValue(cmp, quickbooksTerms);
                                                                                    }
                                                                                }
                                                                                catch
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        _fd.SetValue(cmp, quickbooksTerms);
                                                                                    }
                                                                                    catch { }
                                                                                }
                                                                            }
                                                                            // Update is called on the company once all its fixed
                                                                            // fields have been written.
                                                                            cmp.Update();
                                                                        }
                                                                    }

                                                                    // Outside the block that depends on _NewVendor,
                                                                    // Update is called on the company again whenever it
                                                                    // was loaded and isQBConnected is true.
                                                                    try
                                                                    {
                                                                        if (isQBConnected)
                                                                        {
                                                                            if (cmp != null)
                                                                                cmp.Update();
                                                                        }
                                                                    }
                                                                    catch { }

                                                                    {
                                                                        // From here the contact that matched the ListID is
                                                                        // written, whatever its company state. Each write is
                                                                        // compare-then-set with an unconditional fallback.
                                                                        ContactFieldDescriptor _fd = ContactIdField;
                                                                        try
                                                                        {
                                                                            if (_fd.GetValue(cList[jk]).ToString() != _vendorTimeCreated)
                                                                            {
                                                                                _fd.SetValue(cList[jk], _vendorTimeCreated);
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            try
                                                                            {
                                                                                _fd.SetValue(cList[jk], _vendorTimeCreated);
                                                                            }
                                                                            catch { }
                                                                        }
                                                                    }
                                                                    {
                                                                        // The contact name field receives the vendor name,
                                                                        // written only when it differs from the current
                                                                        // text.
                                                                        ContactFieldDescriptor _fd = ContactNameField;
                                                                        try
                                                                        {
                                                                            if (_fd.GetValue(cList[jk]).ToString() != _vendorName4DB)
                                                                            {
                                                                                _fd.SetValue(cList[jk], _vendorName4DB);
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            try
                                                                            {
                                                                                _fd.SetValue(cList[jk], _vendorName4DB);
                                                                            }
                                                                            catch { }
                                                                        }
                                                                    }
                                                                    {
                                                                        ContactFieldDescriptor _fd = CompanyField;
                                                                        try
                                                                        {
                                                                            if (_fd.GetValue(cList[jk]).ToString() != _vendorTimeModified)
                                                                            {
                                                                                _fd.SetValue(cList[jk], _vendorTimeModified);
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                            try
                                                                            {
                                                                                _fd.SetValue(cList[jk], _vendorTimeModified);
                                                                            }
                                                                            catch { }
                                                                        }
                                                                    }

                                                                    // Each data extension on the vendor is checked
                                                                    // against all ten slot names. If reading
                                                                    // DataExtRetList throws, the custom writes and the
                                                                    // final company update are skipped. Control then
                                                                    // goes to the contact field writes below.
                                                                    for (int tt = 0; tt < iVendorRet.DataExtRetList.Count; tt++)
                                                                    {
                                                                        try
                                                                        {                                                                                                                                       
                                                                            {
                                                                                try
                                                                                {
                                                                                    // Slot 1 matches only on exact equality between the
                                                                                    // data-extension name and custom1Name.
                                                                                    if (iVendorRet.DataExtRetList.GetAt(tt).DataExtName.GetValue() == custom1Name)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            // The contact's current value is compared as text
                                                                                            // with the data-extension value. A null current
                                                                                            // value or a null MapFD_Custom1 throws, which leads
                                                                                            // to the catch branch that writes unconditionally.
                                                                                            if (MapFD_Custom1.GetValue(cList[jk]).ToString() != iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue())
                                                                                            {
                                                                                                // SetContactField receives the cached Act field type
                                                                                                // so it can convert the QuickBooks text for the
                                                                                                // target field.
                                                                                                SetContactField(MapFD_Custom1, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom1_Type);

                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {
                                                                                                        // The company copy is written only in this
                                                                                                        // differing-value branch or the fallback. When the
                                                                                                        // contact already equals the data-extension value,
                                                                                                        // the company field is left as it is, even if it
                                                                                                        // differs.
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom1, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom1_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                        }
                                                                                        catch
                                                                                        {
                                                                                            // Fallback when the comparison threw: write the
                                                                                            // contact, then the company, each guarded
                                                                                            // separately.
                                                                                            try
                                                                                            {
                                                                                                SetContactField(MapFD_Custom1, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom1_Type);

                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {                                                                                                                                                                    
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom1, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom1_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                            catch { }
                                                                                        }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                                try
                                                                                {
                                                                                    // Slot 2: the same comparison and writes, using
                                                                                    // MapFD_Custom2, MapCFD_Custom2 and the slot 2
                                                                                    // cached type.
                                                                                    if (iVendorRet.DataExtRetList.GetAt(tt).DataExtName.GetValue() == custom2Name)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            if (MapFD_Custom2.GetValue(cList[jk]).ToString() != iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue())
                                                                                            {
                                                                                                SetContactField(MapFD_Custom2, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom2_Type);

                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {                                                                                                                                                                    
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom2, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom2_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                        }
                                                                                        catch
                                                                                        {
                                                                                            try
                                                                                            {
                                                                                                SetContactField(MapFD_Custom2, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom2_Type);

                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {                                                                                                                                                                    
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom2, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom2_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                            catch { }
                                                                                        }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                                try
                                                                                {
                                                                                    // Slot 3: a data extension whose name equals
                                                                                    // custom3Name updates the contact, and the company
                                                                                    // when connected.
                                                                                    if (iVendorRet.DataExtRetList.GetAt(tt).DataExtName.GetValue() == custom3Name)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            if (MapFD_Custom3.GetValue(cList[jk]).ToString() != iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue())
                                                                                            {
                                                                                                SetContactField(MapFD_Custom3, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom3_Type);                                                                                             

                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {                                                                                                    
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom3, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom3_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                        }
                                                                                        catch
                                                                                        {
                                                                                            try
                                                                                            {
                                                                                                SetContactField(MapFD_Custom3, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom3_Type);

                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {                                                                                                    
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom3, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom3_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                            catch { }
                                                                                        }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                                try
                                                                                {
                                                                                    // Slot 4: the contact comparison decides whether the
                                                                                    // company is touched at all.
                                                                                    if (iVendorRet.DataExtRetList.GetAt(tt).DataExtName.GetValue() == custom4Name)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            if (MapFD_Custom4.GetValue(cList[jk]).ToString() != iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue())
                                                                                            {
                                                                                                SetContactField(MapFD_Custom4, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom4_Type);
                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {                                                                                                    
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom4, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom4_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                        }
                                                                                        catch
                                                                                        {
                                                                                            try
                                                                                            {
                                                                                                SetContactField(MapFD_Custom4, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom4_Type);
                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {                                                                                                    
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom4, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom4_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                            catch { }
                                                                                        }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                                try
                                                                                {
                                                                                    // Slot 5: data-extension values are written as text
                                                                                    // through the setters together with the cached type.
                                                                                    if (iVendorRet.DataExtRetList.GetAt(tt).DataExtName.GetValue() == custom5Name)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            if (MapFD_Custom5.GetValue(cList[jk]).ToString() != iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue())
                                                                                            {
                                                                                                SetContactField(MapFD_Custom5, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom5_Type);                                                                                             
                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {                                                                                                    
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom5, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom5_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                        }
                                                                                        catch
                                                                                        {
                                                                                            try
                                                                                            {
                                                                                                SetContactField(MapFD_Custom5, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom5_Type);

                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {                                                                                                    
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom5, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom5_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                            catch { }
                                                                                        }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                                try
                                                                                {
                                                                                    // Slot 6: if several data extensions carry the same
                                                                                    // name, each one is applied in turn, so the last one
                                                                                    // in the list decides the final value.
                                                                                    if (iVendorRet.DataExtRetList.GetAt(tt).DataExtName.GetValue() == custom6Name)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            if (MapFD_Custom6.GetValue(cList[jk]).ToString() != iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue())
                                                                                            {
                                                                                                SetContactField(MapFD_Custom6, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom6_Type);
                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {                                                                                                    
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom6, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom6_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                        }
                                                                                        catch
                                                                                        {
                                                                                            try
                                                                                            {
                                                                                                SetContactField(MapFD_Custom6, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom6_Type);
                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {                                                                                                    
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom6, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom6_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                            catch { }
                                                                                        }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                                try
                                                                                {
                                                                                    // Slot 7: the same pattern. A failure in this slot
                                                                                    // does not stop the slots after it.
                                                                                    if (iVendorRet.DataExtRetList.GetAt(tt).DataExtName.GetValue() == custom7Name)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            if (MapFD_Custom7.GetValue(cList[jk]).ToString() != iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue())
                                                                                            {
                                                                                                SetContactField(MapFD_Custom7, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom7_Type);
                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {                                                                                                    
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom7, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom7_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                        }
                                                                                        catch
                                                                                        {
                                                                                            try
                                                                                            {
                                                                                                SetContactField(MapFD_Custom7, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom7_Type);
                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {                                                                                                    
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom7, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom7_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                            catch { }
                                                                                        }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                                try
                                                                                {
                                                                                    // Slot 8: the company write is gated again on
                                                                                    // isQBConnected and a non-null company inside each
                                                                                    // branch.
                                                                                    if (iVendorRet.DataExtRetList.GetAt(tt).DataExtName.GetValue() == custom8Name)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            if (MapFD_Custom8.GetValue(cList[jk]).ToString() != iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue())
                                                                                            {
                                                                                                SetContactField(MapFD_Custom8, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom8_Type);
                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {                                                                                                    
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom8, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom8_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                        }
                                                                                        catch
                                                                                        {
                                                                                            try
                                                                                            {
                                                                                                SetContactField(MapFD_Custom8, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom8_Type);
                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {                                                                                                    
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom8, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom8_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                            catch { }
                                                                                        }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                                try
                                                                                {
                                                                                    // Slot 9: matched by exact name against custom9Name.
                                                                                    if (iVendorRet.DataExtRetList.GetAt(tt).DataExtName.GetValue() == custom9Name)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            if (MapFD_Custom9.GetValue(cList[jk]).ToString() != iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue())
                                                                                            {
                                                                                                SetContactField(MapFD_Custom9, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom9_Type);
                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {                                                                                                    
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom9, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom9_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                        }
                                                                                        catch
                                                                                        {
                                                                                            try
                                                                                            {
                                                                                                SetContactField(MapFD_Custom9, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom9_Type);
                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {                                                                                                    
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom9, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom9_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                            catch { }
                                                                                        }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                                try
                                                                                {
                                                                                    // Slot 10: the last slot checked for each data
                                                                                    // extension before moving to the next one.
                                                                                    if (iVendorRet.DataExtRetList.GetAt(tt).DataExtName.GetValue() == custom10Name)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            if (MapFD_Custom10.GetValue(cList[jk]).ToString() != iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue())
                                                                                            {
                                                                                                SetContactField(MapFD_Custom10, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom10_Type);
                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {                                                                                                    
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom10, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom10_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                        }
                                                                                        catch
                                                                                        {
                                                                                            try
                                                                                            {
                                                                                                SetContactField(MapFD_Custom10, cList[jk], iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom10_Type);

                                                                                                try
                                                                                                {
                                                                                                    if (isQBConnected)
                                                                                                    {                                                                                                    
                                                                                                        if (cmp != null) SetCompanyField(MapCFD_Custom10, cmp, iVendorRet.DataExtRetList.GetAt(tt).DataExtValue.GetValue(), MapFD_Custom10_Type);
                                                                                                    }
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                            catch { }
                                                                                        }
                                                                                    }
                                                                                }
                                                                                catch { }
                                                                            }
                                                                        }
                                                                        catch { }
                                                                    }

                                                                    // Update is called on the company once more after
                                                                    // its custom fields were set. This happens only if
                                                                    // no exception escaped the custom-field loop.
                                                                    try
                                                                    {
                                                                        if (isQBConnected)
                                                                        {
                                                                            if (cmp != null)
                                                                                cmp.Update();
                                                                        }
                                                                    }
                                                                    catch { }
                                                                }
                                                                catch { }

                                                                {
                                                                    // These contact writes sit outside the handler
                                                                    // around the company and custom fields. They still
                                                                    // run when the company lookup or custom-field writes
                                                                    // failed. The contact field under CollectionsContact
                                                                    // receives the account number.
                                                                    ContactFieldDescriptor _fd = fd_QuickBooks_CollectionsContact;
                                                                    try
                                                                    {
                                                                        if (_fd.GetValue(cList[jk]).ToString() != _quickBooksAccountNumber)
                                                                        {
                                                                            _fd.SetValue(cList[jk], _quickBooksAccountNumber);
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        try
                                                                        {
                                                                            _fd.SetValue(cList[jk], _quickBooksAccountNumber);
                                                                        }
                                                                        catch { }
                                                                    }
                                                                }
                                                                {
                                                                    ContactFieldDescriptor _fd = fd_QuickBooks_BillingAddress;
                                                                    try
                                                                    {
                                                                        if (_fd.GetValue(cList[jk]).ToString() != quickbooksVendorActiveStatus)
                                                                        {
                                                                            _fd.SetValue(cList[jk], quickbooksVendorActiveStatus);
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        try
                                                                        {
                                                                            _fd.SetValue(cList[jk], quickbooksVendorActiveStatus);
                                                                        }
                                                                        catch { }
                                                                    }
                                                                }
                                                                {
                                                                    ContactFieldDescriptor _fd = fd_QuickBooks_OpenInvoices;
                                                                    try
                                                                    {
                                                                        if (_fd.GetValue(cList[jk]).ToString() != quickbooksVendorType)
                                                                        {
                                                                            _fd.SetValue(cList[jk], quickbooksVendorType);
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        try
                                                                        {
                                                                            _fd.SetValue(cList[jk], quickbooksVendorType);
                                                                        }
                                                                        catch { }
                                                                    }
                                                                }
                                                                {
                                                                    // The contact field found under InvoiceContact
                                                                    // receives the vendor type's full name.
                                                                    ContactFieldDescriptor _fd = fd_QuickBooks_InvoiceContact;
                                                                    try
                                                                    {
                                                                        if (_fd.GetValue(cList[jk]).ToString() != quickbooksVendorTypeName)
                                                                            _fd.SetValue(cList[jk], quickbooksVendorTypeName);
                                                                    }
                                                                    catch
                                                                    {
                                                                        try
                                                                        {
                                                                            _fd.SetValue(cList[jk], quickbooksVendorTypeName);
                                                                        }
                                                                        catch { }
                                                                    }
                                                                }
                                                                {
                                                                    ContactFieldDescriptor _fd = fd_QuickBooks_ShippingAddress;
                                                                    try
                                                                    {
                                                                        if (Convert.ToDouble(_fd.GetValue(cList[jk]).ToString()) != quickbooksBalance)
                                                                        {
                                                                            _fd.SetValue(cList[jk], Convert.ToDecimal(quickbooksBalance));
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        try
                                                                        {
                                                                            _fd.SetValue(cList[jk], Convert.ToDecimal(quickbooksBalance));
                                                                        }
                                                                        catch { }
                                                                    }
                                                                }
                                                                {
                                                                    // The contact field found under LastSyncedtimestamp
                                                                    // receives the credit limit, compared numerically
                                                                    // and written as a decimal.
                                                                    ContactFieldDescriptor _fd = fd_QuickBooks_LastSyncedtimestamp;
                                                                    try
                                                                    {
                                                                        if (Convert.ToDouble(_fd.GetValue(cList[jk]).ToString()) != creditLimit)
                                                                        {
                                                                            _fd.SetValue(cList[jk], Convert.ToDecimal(creditLimit));
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        try
                                                                        {
                                                                            _fd.SetValue(cList[jk], Convert.ToDecimal(creditLimit));
                                                                        }
                                                                        catch { }
                                                                    }
                                                                }
                                                                {
                                                                    // The contact field found under Notes receives the
                                                                    // terms name.
                                                                    ContactFieldDescriptor _fd = fd_QuickBooks_Notes;
                                                                    try
                                                                    {
                                                                        if (_fd.GetValue(cList[jk]).ToString() != quickbooksTerms)
                                                                        {
                                                                            _fd.SetValue(cList[jk], quickbooksTerms);
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        try
                                                                        {
                                                                            _fd.SetValue(cList[jk], quickbooksTerms);
                                                                        }
                                                                        catch { }
                                                                    }
                                                                }
                                                                // Update is called on the contact after all its
                                                                // fields are set. If it throws, the handler moves on
                                                                // to the next matching contact.
                                                                cList[jk].Update();
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                    catch { }
                                                }
                                                catch { }
                                            }
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                    catch { }
                }
                catch { }
            }
            catch { }
        }
        #endregion
    }
}
