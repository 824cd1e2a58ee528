/*
 * Looks up one ListID through a QBFC session, first as a customer and then, only if that query
 * reports a non-zero status, as a vendor. It copies the record type, name and parent ListID it
 * finds into three fields on each contact of CL_Temp. Each pass opens its own connection and
 * session, sends one query, closes the session, and then walks the returned responses. For every
 * contact the method also finds the Act company it belongs to. When pref_CompanyLink is set, it
 * stamps QBIDv into fd_QBInternalID on all of that company's contacts and writes the same three
 * values into the company's QBC_ fields. Nearly every read and write sits in its own try with an
 * empty catch, so one failed field or entity does not stop the rest.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DevExpress.Data;
using Keystroke.InteropQBFC8;
using Act.UI;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Shared;
using Act.Shared.Collections;
using Act.Framework;


namespace QBImportTable
{
    public partial class QBCore : IPlugin
    {
        /// <summary>
        /// QBIDv is the ListID searched for in both passes, and CL_Temp holds the contacts that
        /// receive the result. Nothing is returned: results exist only as field values written
        /// through SetDescriptorValue and UpdateEntity. If GetDataListCount reports zero for
        /// CL_Temp, the queries still run but nothing is written.
        /// </summary>
        public void UpdateQBIDType( string QBIDv, ContactList CL_Temp )
        {
            QBSessionManager mySessionManager = null;
            IMsgSetRequest requestMsgSet;

            //GETTING CUSTOMERS
            ICustomerQuery CustomerQueryRq;
            IMsgSetResponse responseMsgSet;
            IResponseList responseList;
            // Starts false. The customer loop sets it just before breaking out, and the test after
            // that loop reads it.
            bool checkVendors = false;
            IResponse response;
            ICustomerRetList CustomerRetList;
            int customerIndex;
            ICustomerRet CustomerRet;
            string recordType = "", customerName = "", parentQBID = "";
            //<<-- GETTING QBID VENDORS -->>
            IVendorQuery VendorQueryRq;
            int vendorResponseIndex;
            IResponse Response;
            IVendorRetList VendorRetList;
            int vendorIndex;
            IVendorRet VendorRet;
            string vendorRecordType = "", vendorName = "", vendorParentQBID = "";

            // Opening the connection, beginning the session and sending the request are outside
            // any try. An exception from them leaves the method before any contact is touched.
            mySessionManager = new QBSessionManagerClass();
            mySessionManager.OpenConnection( "", "QSales 2013" );
            mySessionManager.BeginSession( "", ENOpenMode.omDontCare );
            requestMsgSet = (IMsgSetRequest)CreateMsgSetRequest( mySessionManager, 6 );
            // With OnError set to continue, the request set keeps going past a failed request.
            // Failures then show up only as StatusCode values in the response list, which the loop
            // below checks.
            requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
            CustomerQueryRq = (ICustomerQuery)requestMsgSet.AppendCustomerQueryRq();
            // The query is narrowed by ListID to QBIDv. The loops below still handle any number of
            // returned records.
            CustomerQueryRq.ORCustomerListQuery.ListIDList.Add( QBIDv );
            CustomerQueryRq.OwnerIDList.Add( "OWNER_ID" );
            responseMsgSet = mySessionManager.DoRequests( requestMsgSet );
            responseList = responseMsgSet.ResponseList;
            // The session is ended and the connection closed before the responses are read. The
            // loop below uses only the responseList already returned by DoRequests.
            mySessionManager.EndSession();
            mySessionManager.CloseConnection();
            // Visits each response in order. With a Count of 0 the body never runs, checkVendors
            // stays false, and the method returns without querying vendors.
            for( int responseIndex = 0; responseIndex <= responseList.Count - 1; responseIndex++ )
            {
                response = (IResponse)responseList.GetAt( responseIndex );
                // Any response with a non-zero status (no customer with this ListID) ends the
                // customer pass at once and switches to the vendor query. No customer fields are
                // written from that response or from any response after it.
                if( response.StatusCode != 0 )
                {
                    checkVendors = true;
                    break;
                }
                // A response with no detail, or of another type, is skipped without changing
                // checkVendors.
                if( response.Detail == null ) { continue; }
                if( response.Type.GetValue() != ENResponseType.rtCustomerQueryRs ) { continue; }
                //<<-- CUSTOMERS -->>
                CustomerRetList = (ICustomerRetList)response.Detail;
                // Each returned customer is applied to every contact in CL_Temp, so contacts end
                // with the values of the last one. For example, with two records the second one's
                // name overwrites the first one's.
                for( customerIndex = 0; customerIndex <= CustomerRetList.Count - 1; customerIndex++ )
                {
                    CustomerRet = (ICustomerRet)CustomerRetList.GetAt( customerIndex );
                    // The three values are reset for every customer record, so a value from one
                    // record never carries over to the next when a read fails.
                    recordType = "";
                    parentQBID = "";
                    customerName = "";
                    // The empty catch leaves parentQBID as "" when the parent reference cannot be
                    // read. That makes the record type fall to "Customer".
                    try { parentQBID = (string)CustomerRet.ParentRef.ListID.GetValue(); } catch { }
                    try
                    {
                        // The rule is: a non-empty parent ListID gives "Job", and an empty one
                        // gives "Customer". Top-level customers without a parent therefore get
                        // "Customer".
                        if( AreStringsNotEqual( parentQBID, "" ) ) { recordType = (string)"Job"; }
                        else { recordType = (string)"Customer"; }
                    }
                    catch { }
                    // The customer name comes from FullName, while the vendor pass uses Name. A
                    // failed read leaves "", and that empty name is then written to the fields.
                    try { customerName = (string)CustomerRet.FullName.GetValue(); } catch { }
                    try
                    {
                        // GetDataListCount is evaluated again on each pass. Each contact is
                        // handled in its own try, so a failure on one contact skips only that
                        // contact's remaining steps.
                        for( int dp = 0; dp < GetDataListCount( CL_Temp ); dp++ )
                        {
                            // Reset for each contact so that a company found for an earlier
                            // contact is not reused when this contact's lookup fails.
                            Company CompanyLink = null;
                            try
                            {
                                // The contact goes through UpdateEntity before any field is read
                                // or set, and again after its three fields are written. An
                                // exception here jumps past all of this contact's writes.
                                UpdateEntity( CL_Temp[dp] );
                                try
                                {
                                    //################### UPDATE COMPANYLINK RECORDS ################
                                    try
                                    {
                                        // The contact's company ID is wrapped in a one-element
                                        // Guid array for FindCompaniesById, and the first company
                                        // of the result is taken. If any call in this lookup
                                        // throws, CompanyLink stays null and the company block
                                        // below is skipped.
                                        System.Guid[] params_Construct_C = new System.Guid[1];
                                        params_Construct_C[0] = GetContactCompanyId( CL_Temp[dp] );
                                        CompanyLink = (Company)GetCompanyAt( FindCompaniesById( GetCompanies( GetActFramework( _act ) ), null, params_Construct_C ), 0 );
                                    }
                                    catch { }
                                    // Both conditions must hold. With pref_CompanyLink off, the
                                    // company and its contacts are left alone even when a company
                                    // is found, but the current contact is still updated below.
                                    if( ( pref_CompanyLink == true ) && ( CompanyLink != null ) )
                                    {
                                        try
                                        {
                                            // Every contact of the linked company gets
                                            // fd_QBInternalID set to QBIDv, whether or not that
                                            // contact is in CL_Temp.
                                            ContactList CL_TEMPC = (ContactList)GetCompanyContacts( CompanyLink, null );
                                            for( int companyContactIndex = 0; companyContactIndex < GetDataListCount( CL_TEMPC ); companyContactIndex++ )
                                            {
                                                UpdateEntity( CL_TEMPC[companyContactIndex] );
                                                try
                                                {
                                                    // The field is written only when its text differs
                                                    // from QBIDv. If the read or ToString throws, for
                                                    // instance on a null stored value, the catch writes
                                                    // QBIDv with no guard. If that write throws too, the
                                                    // loop ends for the remaining company contacts.
                                                    if( AreStringsNotEqual( GetPropertyDescriptorValue( fd_QBInternalID, CL_TEMPC[companyContactIndex] ).ToString(), QBIDv ) )
                                                    {
                                                        SetDescriptorValue( fd_QBInternalID, CL_TEMPC[companyContactIndex], QBIDv ); //ALREADY LINKED ON CONTACT
                                                    }
                                                }
                                                catch { SetDescriptorValue( fd_QBInternalID, CL_TEMPC[companyContactIndex], QBIDv ); } //NEW TABLE RECORD
                                                UpdateEntity( CL_TEMPC[companyContactIndex] );
                                            }
                                        }
                                        catch { }
                                        // The company goes through UpdateEntity before and after
                                        // its three QBC_ fields are compared and set, the same
                                        // bracketing used for the contacts.
                                        UpdateEntity( CompanyLink );
                                        try
                                        {
                                            // Compare-then-set: a value equal to the current text
                                            // is not written again, and a failed read falls back
                                            // to writing it. A failing write inside the catch is
                                            // swallowed too, so the next field is still tried.
                                            if( AreStringsNotEqual( GetPropertyDescriptorValue( QBC_RecordType, CompanyLink ).ToString(), recordType ) )
                                            {
                                                SetDescriptorValue( QBC_RecordType, CompanyLink, recordType );
                                            }
                                        }
                                        catch { try { SetDescriptorValue( QBC_RecordType, CompanyLink, recordType ); } catch { } }
                                        try
                                        {
                                            if( AreStringsNotEqual( GetPropertyDescriptorValue( QBC_CustomerName, CompanyLink ).ToString(), customerName ) )
                                            {
                                                SetDescriptorValue( QBC_CustomerName, CompanyLink, customerName );
                                            }
                                        }
                                        catch { try { SetDescriptorValue( QBC_CustomerName, CompanyLink, customerName ); } catch { } }
                                        try
                                        {
                                            if( AreStringsNotEqual( GetPropertyDescriptorValue( QBC_ParentQBID, CompanyLink ).ToString(), parentQBID ) )
                                            {
                                                SetDescriptorValue( QBC_ParentQBID, CompanyLink, parentQBID );
                                            }
                                        }
                                        catch { try { SetDescriptorValue( QBC_ParentQBID, CompanyLink, parentQBID ); } catch { } }
                                        UpdateEntity( CompanyLink );
                                    }
                                }
                                catch { }
                                try
                                {
                                    // These two steps run whether or not the company fields were
                                    // written. A found company goes through UpdateEntity once
                                    // here, and a second time when pref_CompanyLink is set.
                                    try
                                    {
                                        if( CompanyLink != null ) { UpdateEntity( CompanyLink ); }
                                    }
                                    catch { }
                                    try
                                    {
                                        if( ( CompanyLink != null ) && pref_CompanyLink ) { UpdateEntity( CompanyLink ); }
                                    }
                                    catch { }
                                }
                                catch { }
                                //#################### UPDATE CONTACT RECORDS #################
                                try
                                {
                                    // The contact's QB_ fields receive the same recordType,
                                    // customerName and parentQBID as the company's QBC_ fields.
                                    // They use the same compare-then-set pattern, with a swallowed
                                    // fallback write.
                                    if( AreStringsNotEqual( GetPropertyDescriptorValue( QB_RecordType, CL_Temp[dp] ).ToString(), recordType ) )
                                    {
                                        SetDescriptorValue( QB_RecordType, CL_Temp[dp], recordType );
                                    }
                                }
                                catch { try { SetDescriptorValue( QB_RecordType, CL_Temp[dp], recordType ); } catch { } }
                                try
                                {
                                    if( AreStringsNotEqual( GetPropertyDescriptorValue( QB_CustomerName, CL_Temp[dp] ).ToString(), customerName ) )
                                    {
                                        SetDescriptorValue( QB_CustomerName, CL_Temp[dp], customerName );
                                    }
                                }
                                catch { try { SetDescriptorValue( QB_CustomerName, CL_Temp[dp], customerName ); } catch { } }
                                try
                                {
                                    if( AreStringsNotEqual( GetPropertyDescriptorValue( QB_ParentQBID, CL_Temp[dp] ).ToString(), parentQBID ) )
                                    {
                                        SetDescriptorValue( QB_ParentQBID, CL_Temp[dp], parentQBID );
                                    }
                                }
                                catch { try { SetDescriptorValue( QB_ParentQBID, CL_Temp[dp], parentQBID ); } catch { } }
                                // This call is skipped if the contact's first UpdateEntity call
                                // threw, because both are inside the same try.
                                UpdateEntity( CL_Temp[dp] );
                            }
                            catch { }
                        }
                    }
                    catch { }
                }
            }
            // The vendor query runs only when the customer pass met a non-zero status above. In
            // every other case the method ends here, after the customer pass.
            if( !checkVendors ) { return; }

            //<<-- GETTING VENDORS -->>
            mySessionManager = new QBSessionManagerClass();
            // The vendor query gets its own connection and session. As in the customer pass, it is
            // opened here and closed before any response is read.
            mySessionManager.OpenConnection( "", "QSales 2013" );
            mySessionManager.BeginSession( "", ENOpenMode.omDontCare );
            requestMsgSet = (IMsgSetRequest)CreateMsgSetRequest( mySessionManager, 6 );
            requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
            VendorQueryRq = (IVendorQuery)requestMsgSet.AppendVendorQueryRq();
            // The same ListID, QBIDv, is now looked up in the vendor list instead of the customer
            // list.
            VendorQueryRq.ORVendorListQuery.ListIDList.Add( QBIDv );
            VendorQueryRq.OwnerIDList.Add( "OWNER_ID" );
            responseMsgSet = mySessionManager.DoRequests( requestMsgSet );
            responseList = responseMsgSet.ResponseList;
            mySessionManager.EndSession();
            mySessionManager.CloseConnection();
            // A Count of 0 ends the method with nothing written for vendors. Customer-pass writes
            // made before the non-zero status remain.
            for( vendorResponseIndex = 0; vendorResponseIndex <= responseList.Count - 1; vendorResponseIndex++ )
            {
                Response = (IResponse)responseList.GetAt( vendorResponseIndex );
                // In the vendor pass a non-zero status ends the whole method. Nothing is
                // written from that response or from any response after it.
                if( Response.StatusCode != 0 ) { return; }
                if( Response.Detail == null ) { continue; }
                if( Response.Type.GetValue() != ENResponseType.rtVendorQueryRs ) { continue; }
                VendorRetList = (IVendorRetList)Response.Detail;
                // As with customers, every returned vendor is applied to all of CL_Temp, so the
                // last vendor's values are the ones that remain.
                for( vendorIndex = 0; vendorIndex <= VendorRetList.Count - 1; vendorIndex++ )
                {
                    VendorRet = (IVendorRet)VendorRetList.GetAt( vendorIndex );
                    vendorRecordType = "";
                    // vendorParentQBID is never assigned after this reset. The vendor pass
                    // therefore writes "" into the ParentQBID fields of the contacts and of a
                    // linked company.
                    vendorParentQBID = "";
                    vendorName = "";
                    // The record type is the constant "Vendor" for every vendor record. A
                    // non-empty value that differs from the stored one replaces it.
                    try { vendorRecordType = (string)"Vendor"; } catch { }
                    // Vendors use Name where customers use FullName. A failed read leaves "", and
                    // that empty name is written.
                    try { vendorName = (string)VendorRet.Name.GetValue(); } catch { }
                    try
                    {
                        for( int dp = 0; dp < GetDataListCount( CL_Temp ); dp++ )
                        {
                            // Reset per contact, as in the customer pass, so an earlier contact's
                            // company is not reused when this lookup fails.
                            Company CompanyLink = null;
                            try
                            {
                                UpdateEntity( CL_Temp[dp] );
                                try
                                {
                                    //################### UPDATE COMPANY LINKED ITEM ################
                                    try
                                    {
                                        System.Guid[] params_Construct_F = new System.Guid[1];
                                        params_Construct_F[0] = GetContactCompanyId( CL_Temp[dp] );
                                        CompanyLink = (Company)GetCompanyAt( FindCompaniesById( GetCompanies( GetActFramework( _act ) ), null, params_Construct_F ), 0 );
                                    }
                                    catch { }
                                    // This is the same gate as in the customer pass, split into
                                    // two ifs: a company must be found and pref_CompanyLink must
                                    // be set.
                                    if( (object)CompanyLink != null )
                                    {
                                        if( pref_CompanyLink )
                                        {
                                            try
                                            {
                                                ContactList CL_TEMPC = (ContactList)GetCompanyContacts( CompanyLink, null );
                                                for( int companyContactIndex = 0; companyContactIndex < GetDataListCount( CL_TEMPC ); companyContactIndex++ )
                                                {
                                                    UpdateEntity( CL_TEMPC[companyContactIndex] );
                                                    try
                                                    {
                                                        // Written only when the stored text differs from
                                                        // QBIDv. A failing read makes the catch write QBIDv
                                                        // with no guard, and a throw there ends the loop
                                                        // over the company's contacts.
                                                        if( AreStringsNotEqual( GetPropertyDescriptorValue( fd_QBInternalID, CL_TEMPC[companyContactIndex] ).ToString(), QBIDv ) )
                                                        {
                                                            SetDescriptorValue( fd_QBInternalID, CL_TEMPC[companyContactIndex], QBIDv ); //ALREADY LINKED
                                                        }
                                                    }
                                                    catch { SetDescriptorValue( fd_QBInternalID, CL_TEMPC[companyContactIndex], QBIDv ); } //NEW ENTRY
                                                    UpdateEntity( CL_TEMPC[companyContactIndex] );
                                                }
                                            }
                                            catch { }
                                            UpdateEntity( CompanyLink );
                                            try
                                            {
                                                // Same compare-then-set pattern as the customer
                                                // pass, applied with "Vendor", the vendor name and
                                                // "".
                                                if( AreStringsNotEqual( GetPropertyDescriptorValue( QBC_RecordType, CompanyLink ).ToString(), vendorRecordType ) )
                                                {
                                                    SetDescriptorValue( QBC_RecordType, CompanyLink, vendorRecordType );
                                                }
                                            }
                                            catch { try { SetDescriptorValue( QBC_RecordType, CompanyLink, vendorRecordType ); } catch { } }
                                            try
                                            {
                                                if( AreStringsNotEqual( GetPropertyDescriptorValue( QBC_CustomerName, CompanyLink ).ToString(), vendorName ) )
                                                {
                                                    SetDescriptorValue( QBC_CustomerName, CompanyLink, vendorName );
                                                }
                                            }
                                            catch { try { SetDescriptorValue( QBC_CustomerName, CompanyLink, vendorName ); } catch { } }
                                            try
                                            {
                                                if( AreStringsNotEqual( GetPropertyDescriptorValue( QBC_ParentQBID, CompanyLink ).ToString(), vendorParentQBID ) )
                                                {
                                                    SetDescriptorValue( QBC_ParentQBID, CompanyLink, vendorParentQBID );
                                                }
                                            }
                                            catch { try { SetDescriptorValue( QBC_ParentQBID, CompanyLink, vendorParentQBID ); } catch { } }
                                            UpdateEntity( CompanyLink );
                                        }
                                    }
                                }
                                catch { }
                                try
                                {
                                    try
                                    {
                                        // As in the customer pass, a found company goes through
                                        // UpdateEntity again here, and once more when
                                        // pref_CompanyLink is set.
                                        if( CompanyLink != null ) { UpdateEntity( CompanyLink ); }
                                    }
                                    catch { }
                                    try
                                    {
                                        if( ( CompanyLink != null ) && pref_CompanyLink ) { UpdateEntity( CompanyLink ); }
                                    }
                                    catch { }
                                }
                                catch { }
                                //#################### UPDATE CONTACT RECORDS #################
                                try
                                {
                                    // The contact receives "Vendor", the vendor's Name and "" as
                                    // its record type, name and parent ID. Each is written only
                                    // when it differs or the read fails.
                                    if( AreStringsNotEqual( GetPropertyDescriptorValue( QB_RecordType, CL_Temp[dp] ).ToString(), vendorRecordType ) )
                                    {
                                        SetDescriptorValue( QB_RecordType, CL_Temp[dp], vendorRecordType );
                                    }
                                }
                                catch { try { SetDescriptorValue( QB_RecordType, CL_Temp[dp], vendorRecordType ); } catch { } }
                                try
                                {
                                    if( AreStringsNotEqual( GetPropertyDescriptorValue( QB_CustomerName, CL_Temp[dp] ).ToString(), vendorName ) )
                                    {
                                        SetDescriptorValue( QB_CustomerName, CL_Temp[dp], vendorName );
                                    }
                                }
                                catch { try { SetDescriptorValue( QB_CustomerName, CL_Temp[dp], vendorName ); } catch { } }
                                try
                                {
                                    if( AreStringsNotEqual( GetPropertyDescriptorValue( QB_ParentQBID, CL_Temp[dp] ).ToString(), vendorParentQBID ) )
                                    {
                                        SetDescriptorValue( QB_ParentQBID, CL_Temp[dp], vendorParentQBID );
                                    }
                                }
                                catch { try { SetDescriptorValue( QB_ParentQBID, CL_Temp[dp], vendorParentQBID ); } catch { } }
                                // This final save is skipped if the contact's first UpdateEntity
                                // call threw, since both sit in the same try.
                                UpdateEntity( CL_Temp[dp] );
                            }
                            catch { }
                        }
                    }
                    catch { }
                }
            }
        }

    }
}
