/*
 * Wraps single calls into the Act! framework, the QuickBooks QBFC request and response interfaces,
 * ADO.NET DataTable members and a few conversion helpers behind static methods that take and
 * return plain object values. Each method casts its arguments to the type it needs, makes one call
 * or member access, and returns the result unchanged. A wrong argument type therefore surfaces as
 * an InvalidCastException, and a null target fails at the member access. Several methods form
 * chains: a QBFC message set gets a query or add request appended, the request's filter lists are
 * filled, and the response list is walked by count and index, with each typed field unwrapped by a
 * matching value getter. Every method is marked NoInlining, so each stays its own frame in stack
 * traces, and no state is held between calls.
 */
namespace QBImportTable
{
    using System;
    using Act.Framework;
    using Act.Framework.Companies;
    using Act.Framework.Contacts;
    using Act.Framework.Lookups;
    using Act.Framework.Opportunities;
    using Act.Framework.PickLists;
    using Act.Shared.Collections;
    using Act.UI;
    using PrivaNia;
    using Keystroke.InteropQBFC8;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    /// <summary>
    /// QBImportTable.QBCore
    /// Act! plugin to import data from QB in order to create accounts in Act!
    /// </summary>
    public partial class QBCore : IPlugin
    {
        #region Internal Methods

        /// <summary>
        /// Returns whatever PickListItemCollection.FindByValue yields. The value is passed on
        /// without a cast, so how values match is decided by the collection alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindPickListItemByValue(object items, object value) => ((PickListItemCollection)items).FindByValue(value);

        /// <summary>
        /// Casts the name to string and passes it to FieldFinder.ConFedTab, returning the result
        /// unchanged. A non-string name throws InvalidCastException before the call is made.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindEdsTable(object name)
        {
            return FieldFinder.ConFedTab((string)name);
        }

        /// <summary>
        /// Same shape as FindEdsTable, but forwards the string name to
        /// FieldFinder.FindOpportunityFieldName.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LookupEdsOpportunity(object name)
        {
            return FieldFinder.FindOpportunityFieldName((string)name);
        }

        /// <summary>
        /// Reads ActFramework off the ActApplication and passes that framework, not the application
        /// itself, to AllowLaunchAdminSilent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CanLaunchAdminSilently(object application)
        {
            return DorleTro.API.Manager.SharedFunctions.AllowLaunchAdminSilent(((ActApplication)application).ActFramework);
        }

        /// <summary>
        /// PropertyDescriptor.SetValue writes the value into the named property of the component. A
        /// value whose type does not fit the property fails inside SetValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDescriptorValue(object descriptor, object component, object value) => ((PropertyDescriptor)descriptor).SetValue(component, value);

        /// <summary>
        /// Convert.ToDateTime parses with the current culture. A null string gives
        /// DateTime.MinValue rather than throwing, unlike ParseDate further down. Text that is not
        /// a date throws FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime ParseDateTime(object value)
        {
            return Convert.ToDateTime((string)value);
        }

        /// <summary>
        /// Parses with the current culture: under a culture with a period separator, "12.50" gives
        /// 12.50m. Null gives 0, non-numeric text throws FormatException, and values beyond decimal
        /// range throw OverflowException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ParseDecimal2(object value)
        {
            return Convert.ToDecimal((string)value);
        }

        /// <summary>
        /// Returns null once the reader has no more lines, so a read loop ends on null. A blank
        /// line comes back as an empty string instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadLineFromReader(object reader) => ((TextReader)reader).ReadLine();

        /// <summary>
        /// Convert.ToBoolean accepts only "True" or "False", ignoring case and surrounding
        /// whitespace. Null gives false, and text such as "1" or "yes" throws FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ParseBoolean(object value)
        {
            return Convert.ToBoolean((string)value);
        }

        /// <summary>
        /// Adds a new customer query to the message set and returns it. Nothing is sent until the
        /// set is processed, so filters placed through the list getters below must be filled before
        /// that.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendCustomerQuery(object request) => ((IMsgSetRequest)request).AppendCustomerQueryRq();

        /// <summary>
        /// The OR list query groups filters of which only one may be chosen. Reaching ListIDList
        /// through GetCustomerListIdList picks the filter by list ID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerListQuery(object query) => ((ICustomerQuery)query).ORCustomerListQuery;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerListIdList(object listQuery) => ((IORCustomerListQuery)listQuery).ListIDList;

        /// <summary>
        /// Casts to string before adding, so a non-string item fails with InvalidCastException
        /// instead of being converted. Serves both the customer and the vendor list ID lists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddStringToList(object list, object value) => ((IBSTRList)list).Add((string)value);

        /// <summary>
        /// OwnerIDList sits on the query itself, outside the OR group, so it can be combined with a
        /// list ID filter. It selects which data extensions come back in DataExtRetList, which is
        /// read through GetCustomerDataExtRetList.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerOwnerIdList(object query) => ((ICustomerQuery)query).OwnerIDList;

        /// <summary>
        /// Same as AddStringToList but for a GUID list; the entry is still handed over as a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddGuidToList(object list, object value) => ((IGUIDList)list).Add((string)value);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResponseStatusMessage(object response) => ((IResponse)response).StatusMessage;

        /// <summary>
        /// Type is a wrapper object. GetResponseTypeValue unwraps it to a short code naming the
        /// request kind the response answers, which is how responses in a mixed set are told apart.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResponseType(object response) => ((IResponse)response).Type;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static short GetResponseTypeValue(object responseType) => ((IResponseType)responseType).GetValue();

        /// <summary>
        /// Valid indexes run from 0 to GetCustomerRetCount minus one. An index outside that range
        /// fails inside GetAt.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerRetAt(object list, int index) => ((ICustomerRetList)list).GetAt(index);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerParentRef(object customer) => ((ICustomerRet)customer).ParentRef;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetIdTypeValue(object value) => ((IQBIDType)value).GetValue();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerName(object customer) => ((ICustomerRet)customer).Name;

        /// <summary>
        /// Unwraps any QBFC string field, such as the Name from GetCustomerName or GetVendorName.
        /// Optional fields missing from a response are null, and unwrapping one throws
        /// NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetStringTypeValue(object value) => ((IQBStringType)value).GetValue();

        /// <summary>
        /// Returns a single Guid, while FindCompaniesById needs a Guid array, so the id has to be
        /// wrapped before that call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Guid GetContactCompanyId(object contact) => ((Contact)contact).CompanyID;

        /// <summary>
        /// Returns the CompanyManager that FindCompaniesById expects as its first argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCompanies(object framework) => ((ActFramework)framework).Companies;

        /// <summary>
        /// Both arrays are cast directly, so a List&lt;Guid&gt; or a single Guid throws
        /// InvalidCastException. The CompanyList result is read through GetCompanyAt.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FindCompaniesById(object manager, object sortCriteria, object ids) => ((CompanyManager)manager).GetCompaniesByID((SortCriteria[])sortCriteria, (Guid[])ids);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCompanyAt(object list, int index) => ((CompanyList)list)[index];

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetCustomerRetCount(object list) => ((ICustomerRetList)list).Count;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetResponseCount(object list) => ((IResponseList)list).Count;

        /// <summary>
        /// Vendor counterpart of AppendCustomerQuery. The vendor getters below mirror the customer
        /// ones, with their ID lists filled through AddStringToList and AddGuidToList.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendVendorQuery(object request) => ((IMsgSetRequest)request).AppendVendorQueryRq();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVendorListQuery(object query) => ((IVendorQuery)query).ORVendorListQuery;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVendorListIdList(object listQuery) => ((IORVendorListQuery)listQuery).ListIDList;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVendorOwnerIdList(object query) => ((IVendorQuery)query).OwnerIDList;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVendorRetAt(object list, int index) => ((IVendorRetList)list).GetAt(index);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVendorName(object vendor) => ((IVendorRet)vendor).Name;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetVendorRetCount(object list) => ((IVendorRetList)list).Count;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTableColumns(object table) => ((DataTable)table).Columns;

        /// <summary>
        /// DataColumnCollection.Add with only a name creates a string-typed column. Reusing an
        /// existing name throws DuplicateNameException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddColumnByName(object columns, object name) => ((DataColumnCollection)columns).Add((string)name);

        /// <summary>
        /// Column at a zero-based position, suitable for building the DataColumn array that
        /// SetTablePrimaryKey takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetColumnAt(object columns, int index) => ((DataColumnCollection)columns)[index];

        /// <summary>
        /// Key columns become unique and non-null. If existing rows already repeat a key, the
        /// assignment throws, and a later AddRowValues with a repeated key throws
        /// ConstraintException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTablePrimaryKey(object table, object keyColumns) => ((DataTable)table).PrimaryKey = (DataColumn[])keyColumns;

        /// <summary>
        /// Returns the LookupManager that GetLookupCriteriaColumn and LookupContactsWithReplace
        /// expect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLookups(object framework) => ((ActFramework)framework).Lookups;

        /// <summary>
        /// Turns a contact field descriptor into a criteria column, from which the Criteria array
        /// for LookupContactsWithReplace can be built.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLookupCriteriaColumn(object manager, object field) => ((LookupManager)manager).GetCriteriaColumn((ContactFieldDescriptor)field);

        /// <summary>
        /// Both flags are forwarded unchanged. The resulting ContactLookup is what
        /// GetLookupContacts reads.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object LookupContactsWithReplace(object manager, object criteria, bool includePrivate, bool includeUsers) => ((LookupManager)manager).LookupContactsReplace((Criteria[])criteria, includePrivate, includeUsers);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLookupContacts(object lookup, object sortCriteria) => ((ContactLookup)lookup).GetContacts((SortCriteria[])sortCriteria);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTableRows(object table) => ((DataTable)table).Rows;

        /// <summary>
        /// Values fill columns by position: with three columns, {"A", "B", 5} lands left to right.
        /// More values than columns throws ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AddRowValues(object rows, object values) => ((DataRowCollection)rows).Add((object[])values);

        /// <summary>
        /// DateTime.Parse uses the current culture and, unlike ParseDateTime, throws
        /// ArgumentNullException on a null string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime ParseDate(object value)
        {
            return DateTime.Parse((string)value);
        }

        /// <summary>
        /// Fills placeholders {0} to {2}; a {3} in the format throws FormatException. For example,
        /// "{0}-{1}-{2}" with 1, 2, 3 gives "1-2-3", and a null argument prints as empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FormatText(object format, object arg0, object arg1, object arg2)
        {
            return string.Format((string)format, arg0, arg1, arg2);
        }

        /// <summary>
        /// Application.DoEvents pumps queued window messages on the calling thread, so forms
        /// repaint during a long loop. Event handlers, including clicks that start other work, can
        /// run before it returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ProcessPendingEvents()
        {
            Application.DoEvents();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRowAt(object rows, int index) => ((DataRowCollection)rows)[index];

        /// <summary>
        /// Reads a cell by column position. An empty cell holds DBNull.Value, not null, so casts of
        /// the result must allow for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRowValueAt(object row, int index) => ((DataRow)row)[index];

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerContact(object customer) => ((ICustomerRet)customer).Contact;

        /// <summary>
        /// Returns the shipping address wrapper. Each line getter below yields a string wrapper
        /// that is null when that line is absent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetShipAddressBlock(object customer) => ((ICustomerRet)customer).ShipAddressBlock;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAddressLine1(object block) => ((IAddressBlock)block).Addr1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAddressLine2(object block) => ((IAddressBlock)block).Addr2;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAddressLine3(object block) => ((IAddressBlock)block).Addr3;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAddressLine4(object block) => ((IAddressBlock)block).Addr4;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAddressLine5(object block) => ((IAddressBlock)block).Addr5;

        /// <summary>
        /// Null entries count as empty, so {"12 Main", null, " St"} gives "12 Main St". A null
        /// array throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object values)
        {
            return string.Concat((string[])values);
        }

        /// <summary>
        /// Each argument is cast to string and nulls count as empty, so ("A", null, "B", "C") gives
        /// "ABC".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatFourStrings(object first, object second, object third, object fourth)
        {
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerNotes(object customer) => ((ICustomerRet)customer).Notes;

        /// <summary>
        /// SalesTaxCodeRef and ItemSalesTaxRef are reference wrappers. GetBaseRefFullName reads
        /// their FullName, itself a string wrapper for GetStringTypeValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSalesTaxCodeRef(object customer) => ((ICustomerRet)customer).SalesTaxCodeRef;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetBaseRefFullName(object reference) => ((IQBBaseRef)reference).FullName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetItemSalesTaxRef(object customer) => ((ICustomerRet)customer).ItemSalesTaxRef;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerIsActive(object customer) => ((ICustomerRet)customer).IsActive;

        /// <summary>
        /// Unwraps a QBFC boolean field such as IsActive from GetCustomerIsActive or
        /// GetVendorIsActive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetBoolTypeValue(object value) => ((IQBBoolType)value).GetValue();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerTotalBalance(object customer) => ((ICustomerRet)customer).TotalBalance;

        /// <summary>
        /// Amount fields unwrap to double. ConvertDoubleToDecimal turns that double into a decimal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetAmountTypeValue(object value) => ((IQBAmountType)value).GetValue();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSalesRepRef(object customer) => ((ICustomerRet)customer).SalesRepRef;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerTypeRef(object customer) => ((ICustomerRet)customer).CustomerTypeRef;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerBalance(object customer) => ((ICustomerRet)customer).Balance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerCreditLimit(object customer) => ((ICustomerRet)customer).CreditLimit;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerTermsRef(object customer) => ((ICustomerRet)customer).TermsRef;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPriceLevelRef(object customer) => ((ICustomerRet)customer).PriceLevelRef;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerAccountNumber(object customer) => ((ICustomerRet)customer).AccountNumber;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerDeliveryMethod(object customer) => ((ICustomerRet)customer).DeliveryMethod;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ENDeliveryMethod GetDeliveryMethodValue(object value) => ((IQBENDeliveryMethodType)value).GetValue();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerResaleNumber(object customer) => ((ICustomerRet)customer).ResaleNumber;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerJobStatus(object customer) => ((ICustomerRet)customer).JobStatus;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ENJobStatus GetJobStatusValue(object value) => ((IQBENJobStatusType)value).GetValue();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerJobStartDate(object customer) => ((ICustomerRet)customer).JobStartDate;

        /// <summary>
        /// Unwraps date fields such as the job start, projected end and end dates into a DateTime.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetDateTypeValue(object value) => ((IQBDateType)value).GetValue();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerJobProjectedEndDate(object customer) => ((ICustomerRet)customer).JobProjectedEndDate;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerJobEndDate(object customer) => ((ICustomerRet)customer).JobEndDate;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerJobDesc(object customer) => ((ICustomerRet)customer).JobDesc;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerJobTypeRef(object customer) => ((ICustomerRet)customer).JobTypeRef;

        /// <summary>
        /// Convert.ToDecimal rounds a double to at most 15 significant digits, so 0.1 comes out as
        /// 0.1m rather than its binary fraction. NaN, infinity or out-of-range magnitudes throw
        /// OverflowException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static decimal ConvertDoubleToDecimal(double value)
        {
            return Convert.ToDecimal(value);
        }

        /// <summary>
        /// The extension list is walked with GetDataExtRetCount and GetDataExtRetAt. Its entries
        /// are filtered by the owner IDs given in the query.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCustomerDataExtRetList(object customer) => ((ICustomerRet)customer).DataExtRetList;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataExtRetAt(object list, int index) => ((IDataExtRetList)list).GetAt(index);

        /// <summary>
        /// Name and value of each extension are string wrappers, unwrapped through
        /// GetStringTypeValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataExtName(object dataExt) => ((IDataExtRet)dataExt).DataExtName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDataExtValue(object dataExt) => ((IDataExtRet)dataExt).DataExtValue;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetDataExtRetCount(object list) => ((IDataExtRetList)list).Count;

        /// <summary>
        /// Vendor counterparts of the customer field getters, returning the same kinds of wrappers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVendorContact(object vendor) => ((IVendorRet)vendor).Contact;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVendorIsActive(object vendor) => ((IVendorRet)vendor).IsActive;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVendorBalance(object vendor) => ((IVendorRet)vendor).Balance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVendorTypeRef(object vendor) => ((IVendorRet)vendor).VendorTypeRef;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVendorCreditLimit(object vendor) => ((IVendorRet)vendor).CreditLimit;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVendorTermsRef(object vendor) => ((IVendorRet)vendor).TermsRef;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVendorAccountNumber(object vendor) => ((IVendorRet)vendor).AccountNumber;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetVendorDataExtRetList(object vendor) => ((IVendorRet)vendor).DataExtRetList;

        /// <summary>
        /// InternalDataCollectionBase is the base of both DataRowCollection and
        /// DataColumnCollection. This single method can therefore count the result of either
        /// GetTableRows or GetTableColumns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetInternalCollectionCount(object collection) => ((InternalDataCollectionBase)collection).Count;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeViewRefresh(object view) => ((IView)view).RefreshView();

        /// <summary>
        /// Returns the contacts linked to the opportunity, sorted by the given criteria.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOpportunityContacts(object opportunity, object sortCriteria) => ((Opportunity)opportunity).GetContacts((SortCriteria[])sortCriteria);

        /// <summary>
        /// Appends a transaction display request. Its type is set through SetTxnDisplayModTypeValue
        /// and its TxnID wrapper filled before the set is sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendTxnDisplayMod(object request) => ((IMsgSetRequest)request).AppendTxnDisplayModRq();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTxnDisplayModType(object displayMod) => ((ITxnDisplayMod)displayMod).TxnDisplayModType;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTxnDisplayModTypeValue(object modType, ENTxnDisplayModType value) => ((IQBENTxnDisplayModTypeType)modType).SetValue(value);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTxnId(object displayMod) => ((ITxnDisplayMod)displayMod).TxnID;

        /// <summary>
        /// Appends an invoice add request. CustomerRef and DueDate are wrappers to fill before the
        /// set is processed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendInvoiceAdd(object request) => ((IMsgSetRequest)request).AppendInvoiceAddRq();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetInvoiceCustomerRef(object invoice) => ((IInvoiceAdd)invoice).CustomerRef;

        /// <summary>
        /// Returns a DateTime of the kind SetDateTypeValue accepts for a QBFC date field such as
        /// the invoice DueDate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetOpportunityActualCloseDate(object opportunity) => ((Opportunity)opportunity).ActualCloseDate;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetInvoiceDueDate(object invoice) => ((IInvoiceAdd)invoice).DueDate;

        /// <summary>
        /// Writes the DateTime into a QBFC date wrapper, such as the one returned by
        /// GetInvoiceDueDate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDateTypeValue(object dateValue, DateTime value) => ((IQBDateType)dateValue).SetValue(value);

        #endregion
    }
}
