/*
 * Gives the Import form a set of static helpers, each of which casts its loosely typed object
 * arguments to a concrete QBFC, Act framework, ADO.NET or string type and then makes exactly one
 * call or member access on the result. The helpers chain through return values. For QBFC, a
 * message set gets a query appended, the query's ID list or filter is reached and filled, the set
 * is sent, and the response list is walked by Count and GetAt. Typed wrappers are then unwrapped
 * with GetValue. None of the helpers keeps fields of its own. A wrong runtime type fails at the
 * cast with InvalidCastException, while a null reference passes the cast and usually fails at the
 * member access that follows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Entities;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using Act.UI;
using PrivaNia;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
  public partial class Import : Form
  {
    /// <summary>
    /// NoInlining keeps this helper and each one below as a separate call frame, so the JIT does
    /// not fold a forwarded call into its caller and the helper shows up on its own in stack
    /// traces.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerListIdList(object e)
    {
      // The ListIDList reached here is filled with AddBstrItem to ask for specific customers by
      // ListID.
      return ((IORCustomerListQuery)e).ListIDList;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void AddBstrItem(object e, object g)
    {
      // Any string is accepted and forwarded without any checks. A null g casts to a null string
      // and is passed to Add as is.
      var customerId = (string)g;
      ((IBSTRList)e).Add(customerId);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerOwnerIdList(object e)
    {
      // OwnerIDList takes GUID entries, so it is filled with AddGuidItem, whose cast targets
      // IGUIDList, and not with AddBstrItem.
      return ((ICustomerQuery)e).OwnerIDList;
    }
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void AddGuidItem(object e, object g)
    {
      // The text is handed over as the GUID list's entry without any parsing in this method.
      var customerId = (string)g;
      ((IGUIDList)e).Add(customerId);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object SendRequests(object e, object g)
    {
      // Sends every request appended to the message set g in one call and returns the
      // IMsgSetResponse that GetResponseList opens. The manager must already have an open
      // connection and a begun session.
      return ((IQBSessionManager)e).DoRequests((IMsgSetRequest)g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetResponseList(object e)
    {
      // The list holds one response per request in the sent message set, read with
      // GetResponseCount and GetResponseAt.
      return ((IMsgSetResponse)e).ResponseList;
    }

    /// <summary>
    /// This ends only the session; the connection stays open until CloseQBConnection is called on
    /// the same manager, so end first and close afterwards.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void EndQBSession(object e)
    {
      ((IQBSessionManager)e).EndSession();
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void CloseQBConnection(object e)
    {
      ((IQBSessionManager)e).CloseConnection();
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetResponseAt(object e, int g)
    {
      // GetAt is zero-based: a list with 3 responses is read with g = 0, 1 and 2, and the upper
      // bound comes from GetResponseCount.
      return ((IResponseList)e).GetAt(g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetResponseStatusMessage(object e)
    {
      // Returns the status message as plain text, which StringContains can then search.
      return ((IResponse)e).StatusMessage;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static bool StringContains(object e, object g)
    {
      // The match is ordinal and case-sensitive, so searching "Error" in "error found" gives
      // false. A null e throws NullReferenceException, and a null g throws ArgumentNullException
      // from string.Contains.
      return ((string)e).Contains((string)g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetResponseDetail(object e)
    {
      // Detail is typed only as object. Its concrete list type depends on the request, for example
      // ICustomerRetList after a customer query, and it is null when no records came back, so
      // check it before casting.
      return ((IResponse)e).Detail;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetResponseType(object e)
    {
      return ((IResponse)e).Type;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static short GetResponseTypeValue(object e)
    {
      // Gives the raw short code of the response kind, to be compared with ENResponseType values
      // before choosing a cast for the detail.
      return ((IResponseType)e).GetValue();
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerRetAt(object e, int g)
    {
      // This is zero-based like GetResponseAt, with the upper bound from GetCustomerRetCount.
      return ((ICustomerRetList)e).GetAt(g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerParentRef(object e)
    {
      // ParentRef is null for a customer without a parent. Passing that null on to
      // GetBaseRefListId gets through the cast and then throws on ListID.
      return ((ICustomerRet)e).ParentRef;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetBaseRefListId(object e)
    {
      return ((IQBBaseRef)e).ListID;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetIdTypeValue(object e)
    {
      // Unwraps an IQBIDType, such as the ones from GetBaseRefListId or GetCustomerRetListId, to
      // its string.
      return ((IQBIDType)e).GetValue();
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static bool IsDifferentString(object e, object g)
    {
      // The string != operator compares by ordinal content and accepts nulls: two nulls give
      // false, and null against "" gives true.
      return (string)e != (string)g;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerName(object e)
    {
      return ((ICustomerRet)e).Name;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetStringValue(object e)
    {
      // Unwraps any IQBStringType, such as a name, address part, phone or edit sequence from the
      // getters here. The wrapper is null when the field is absent, and that null fails here.
      return ((IQBStringType)e).GetValue();
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetContactAt(object e, int g)
    {
      // An out-of-range g fails in the ContactList indexer.
      return ((ContactList)e)[g];
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void UpdateEntity(object e)
    {
      ((MutableEntity)e).Update();
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static Guid GetContactCompanyId(object e)
    {
      // The Guid returned here can be placed in the Guid array that LoadCompaniesById takes.
      return ((Contact)e).CompanyID;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetActFramework(object e)
    {
      // Starts the Act chain: the framework returned here is the input for GetCompanyManager,
      // GetLookups and GetFrameworkContacts.
      return ((ActApplication)e).ActFramework;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCompanyManager(object e)
    {
      return ((ActFramework)e).Companies;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object LoadCompaniesById(object e, object g, object o)
    {
      // Loads only the companies whose IDs are in o, ordered by the criteria in g, as a
      // CompanyList that GetCompanyAt indexes.
      return ((CompanyManager)e).GetCompaniesByID((SortCriteria[])g, (Guid[])o);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCompanyAt(object e, int g)
    {
      return ((CompanyList)e)[g];
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCompanyContacts(object e, object g)
    {
      // Returns the contacts linked to this one company, ordered by g.
      return ((Company)e).GetContacts((SortCriteria[])g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetDescriptorValue(object e, object g)
    {
      // Reads the described property of component g and returns it boxed, so one helper serves any
      // PropertyDescriptor and any object it describes.
      return ((PropertyDescriptor)e).GetValue(g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static int GetDataListCount(object e)
    {
      // The cast needs an object assignable to DataList<IData> exactly as written.
      return ((DataList<IData>)e).Count;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static int GetCustomerRetCount(object e)
    {
      // Indexes for GetCustomerRetAt run from 0 to this count minus one.
      return ((ICustomerRetList)e).Count;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static int GetResponseCount(object e)
    {
      return ((IResponseList)e).Count;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object AppendVendorQuery(object e)
    {
      // Appends a vendor query to the message set and returns it. Nothing is sent until the whole
      // set goes through SendRequests.
      return ((IMsgSetRequest)e).AppendVendorQueryRq();
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetVendorListQuery(object e)
    {
      // This mirrors the customer path: reach ListIDList through this element and fill it with
      // AddBstrItem.
      return ((IVendorQuery)e).ORVendorListQuery;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetVendorListIdList(object e)
    {
      return ((IORVendorListQuery)e).ListIDList;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetVendorOwnerIdList(object e)
    {
      // Filled with AddGuidItem, like the customer OwnerIDList.
      return ((IVendorQuery)e).OwnerIDList;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetVendorRetAt(object e, int g)
    {
      // This is zero-based, with the upper bound from GetVendorRetCount.
      return ((IVendorRetList)e).GetAt(g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetVendorName(object e)
    {
      return ((IVendorRet)e).Name;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static int GetVendorRetCount(object e)
    {
      return ((IVendorRetList)e).Count;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object ConcatTwoStrings(object e, object g)
    {
      // C# concatenation treats a null operand as empty, so null and "x" give "x" instead of
      // throwing.
      return (string)e + (string)g;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static DateTime ParseDateText(object e)
    {
      // Parsing follows the current culture, so the same day-and-month text can be read
      // differently on another machine. Unparseable text throws FormatException, and null throws
      // ArgumentNullException.
      return DateTime.Parse((string)e);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object ConcatStringArray(object e)
    {
      // A null array throws ArgumentNullException, while null elements count as empty: {"a", null,
      // "b"} gives "ab".
      return string.Concat((string[])e);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void PumpMessages()
    {
      // Processes the queued window messages on the calling thread so the form can repaint during
      // a long loop. Event handlers can run inside this call, so state may change across it.
      System.Windows.Forms.Application.DoEvents();
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerListFilter(object e)
    {
      // Returns the customer query's filter; GetActiveStatus, GetFromModifiedDate and
      // GetToModifiedDate take it as their input.
      return ((IORCustomerListQuery)e).CustomerListFilter;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetActiveStatus(object e)
    {
      return ((ICustomerListFilter)e).ActiveStatus;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void SetActiveStatusValue(object e, ENActiveStatus g)
    {
      ((IQBENActiveStatusType)e).SetValue(g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetTableColumns(object e)
    {
      return ((DataTable)e).Columns;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object AddColumnByName(object e, object g)
    {
      // Adds a string-typed column named g and returns it. A name already in the table throws
      // DuplicateNameException, and a null or empty name gets a default name such as "Column1".
      return ((DataColumnCollection)e).Add((string)g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetColumnAt(object e, int g)
    {
      // An out-of-range g throws IndexOutOfRangeException.
      return ((DataColumnCollection)e)[g];
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void SetTablePrimaryKey(object e, object g)
    {
      ((DataTable)e).PrimaryKey = (DataColumn[])g;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetTableRows(object e)
    {
      return ((DataTable)e).Rows;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void ClearRows(object e)
    {
      ((DataRowCollection)e).Clear();
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetLookups(object e)
    {
      return ((ActFramework)e).Lookups;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCriteriaColumn(object e, object g)
    {
      // The descriptor must be a ContactFieldDescriptor, or the cast throws.
      return ((LookupManager)e).GetCriteriaColumn((ContactFieldDescriptor)g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object LookupContactsWithReplace(object e, object g, bool o, bool s)
    {
      // Runs a contact lookup over the criteria in g, forwarding both flags unchanged. It returns
      // a ContactLookup whose contacts GetLookupContacts loads.
      return ((LookupManager)e).LookupContactsReplace((Criteria[])g, o, s);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetLookupContacts(object e, object g)
    {
      return ((ContactLookup)e).GetContacts((SortCriteria[])g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object AddRowValues(object e, object g)
    {
      // Values map to columns by position. More values than columns throw ArgumentException, fewer
      // values leave the rest at their defaults, and a duplicate primary key throws
      // ConstraintException.
      return ((DataRowCollection)e).Add((object[])g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static int GetDataCollectionCount(object e)
    {
      // DataColumnCollection and DataRowCollection both derive from InternalDataCollectionBase, so
      // this one helper counts either columns or rows.
      return ((InternalDataCollectionBase)e).Count;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object ConcatFourStrings(object e, object g, object o, object s)
    {
      // Nulls count as empty, so "a", null, "b", "c" gives "abc".
      return (string)e + (string)g + (string)o + (string)s;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetRowAt(object e, int g)
    {
      return ((DataRowCollection)e)[g];
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetRowValueAt(object e, int g)
    {
      // An empty cell returns DBNull.Value rather than null, so test for DBNull before casting.
      return ((DataRow)e)[g];
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetFrameworkContacts(object e)
    {
      return ((ActFramework)e).Contacts;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object LoadContacts(object e, object g)
    {
      return ((ContactManager)e).GetContacts((SortCriteria[])g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetApplicationState(object e)
    {
      return ((ActApplication)e).ApplicationState;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCurrentContactList(object e)
    {
      return ((ActApplicationState)e).CurrentContactList;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object FindContactFieldByName(object e)
    {
      // Returns what FieldFinder finds for the given name, typed as object.
      return FieldFinder.FindContactField((string)e);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object FormatText(object e, object g, object o)
    {
      // Only {0} and {1} may appear in the format: {2} throws FormatException, and a null format
      // throws ArgumentNullException. For example, "{0}-{1}" with "A" and 7 gives "A-7".
      return string.Format((string)e, g, o);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static Guid GetEntityId(object e)
    {
      // Works for any Entity, returning its Guid ID.
      return ((Entity)e).ID;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object LoadCompanies(object e, object g)
    {
      return ((CompanyManager)e).GetCompanies((SortCriteria[])g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object FindCompanyFieldByName(object e)
    {
      // Same shape as FindContactFieldByName, but goes through FieldFinder.CompFed.
      return FieldFinder.CompFed((string)e);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetFromModifiedDate(object e)
    {
      // The From and To modified-date wrappers bound the filter, and each is filled with
      // SetDateTimeValue.
      return ((ICustomerListFilter)e).FromModifiedDate;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void SetDateTimeValue(object e, DateTime g, bool o)
    {
      ((IQBDateTimeType)e).SetValue(g, o);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetToModifiedDate(object e)
    {
      return ((ICustomerListFilter)e).ToModifiedDate;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerRetListId(object e)
    {
      // GetIdTypeValue turns this wrapper into the string used by ListIDList queries or customer
      // updates.
      return ((ICustomerRet)e).ListID;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object LoadContactsById(object e, object g, object o)
    {
      // Loads only the contacts whose IDs appear in o, ordered by g.
      return ((ContactManager)e).GetContactsByID((SortCriteria[])g, (Guid[])o);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object AppendDataExtMod(object e)
    {
      // Appends a custom-field update to the message set. It is filled through GetDataExtOwnerId,
      // GetDataExtName, the GetDataExtListTxn chain and GetDataExtValue before SendRequests.
      return ((IMsgSetRequest)e).AppendDataExtModRq();
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetDataExtOwnerId(object e)
    {
      return ((IDataExtMod)e).OwnerID;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void SetGuidValue(object e, object g)
    {
      ((IQBGUIDType)e).SetValue((string)g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetDataExtName(object e)
    {
      return ((IDataExtMod)e).DataExtName;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void SetStringValue(object e, object g)
    {
      ((IQBStringType)e).SetValue((string)g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetDataExtListTxn(object e)
    {
      // The chain runs from ORListTxn to ListDataExt to the type wrapper, which SetListDataExtType
      // sets, and on to ListObjRef.
      return ((IDataExtMod)e).ORListTxn;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetListDataExt(object e)
    {
      return ((IORListTxn)e).ListDataExt;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetListDataExtType(object e)
    {
      return ((IListDataExt)e).ListDataExtType;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void SetListDataExtType(object e, ENListDataExtType g)
    {
      ((IQBENListDataExtTypeType)e).SetValue(g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetListObjRef(object e)
    {
      // The reference to the record that owns the field; its ListID wrapper from GetBaseRefListId
      // is set with SetIdValue.
      return ((IListDataExt)e).ListObjRef;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void SetIdValue(object e, object g)
    {
      ((IQBIDType)e).SetValue((string)g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetDataExtValue(object e)
    {
      return ((IDataExtMod)e).DataExtValue;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object ToUpperText(object e)
    {
      // Upper-cases with the current culture's rules, so letters such as 'i' can map differently
      // from culture to culture.
      return ((string)e).ToUpper();
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerCompanyName(object e)
    {
      return ((ICustomerRet)e).CompanyName;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerContact(object e)
    {
      return ((ICustomerRet)e).Contact;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerAltContact(object e)
    {
      return ((ICustomerRet)e).AltContact;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerBillAddress(object e)
    {
      // Returns null when the customer has no billing address; otherwise each part below is read
      // from this wrapper and unwrapped with GetStringValue.
      return ((ICustomerRet)e).BillAddress;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetAddressLine1(object e)
    {
      // Addr1 through Addr5 are the numbered address lines, and each one is null when that line is
      // absent.
      return ((IAddress)e).Addr1;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetAddressLine2(object e)
    {
      return ((IAddress)e).Addr2;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetAddressLine3(object e)
    {
      return ((IAddress)e).Addr3;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetAddressLine4(object e)
    {
      return ((IAddress)e).Addr4;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetAddressLine5(object e)
    {
      return ((IAddress)e).Addr5;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetAddressCity(object e)
    {
      return ((IAddress)e).City;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetAddressState(object e)
    {
      return ((IAddress)e).State;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetAddressPostalCode(object e)
    {
      return ((IAddress)e).PostalCode;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetAddressCountry(object e)
    {
      return ((IAddress)e).Country;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerPhone(object e)
    {
      // Phone, Fax, AltPhone and Email each return a string wrapper that is null when the field is
      // absent.
      return ((ICustomerRet)e).Phone;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerFax(object e)
    {
      return ((ICustomerRet)e).Fax;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerAltPhone(object e)
    {
      return ((ICustomerRet)e).AltPhone;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerEmail(object e)
    {
      return ((ICustomerRet)e).Email;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object AppendCustomerMod(object e)
    {
      // Appends a customer update, which needs the customer's ListID and current EditSequence, set
      // through the two getters below.
      return ((IMsgSetRequest)e).AppendCustomerModRq();
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerModListId(object e)
    {
      return ((ICustomerMod)e).ListID;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerModEditSequence(object e)
    {
      // Fill this with the value from GetCustomerRetEditSequence of a freshly read customer,
      // because an outdated sequence makes the update fail in the response status.
      return ((ICustomerMod)e).EditSequence;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerRetEditSequence(object e)
    {
      return ((ICustomerRet)e).EditSequence;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerModCompanyName(object e)
    {
      // CompanyName and Contact on the update are filled with SetStringValue.
      return ((ICustomerMod)e).CompanyName;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerModContact(object e)
    {
      return ((ICustomerMod)e).Contact;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetMemberDisplayName(object e)
    {
      // PropertyDescriptor derives from MemberDescriptor, so this reads the display name of any
      // descriptor used with GetDescriptorValue.
      return ((MemberDescriptor)e).DisplayName;
    }
  }
}
