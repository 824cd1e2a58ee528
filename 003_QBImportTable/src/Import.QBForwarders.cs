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
    /// Every helper here takes and returns object and casts inside, so a wrong argument type fails
    /// at run time with InvalidCastException rather than at compile time. NoInlining keeps each
    /// helper as its own stack frame.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerListIdList(object e)
    {
      // This returns the ListID list of the query itself, not a copy. Items added to it go into
      // the pending request.
      var responseId = ((IORCustomerListQuery)e).ListIDList;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void AddBstrItem(object e, object g)
    {
      // Casting null to string succeeds, so a null ID reaches Add unchanged.
      var customerId = (string)g;
      ((IBSTRList)e).Add(customerId);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerOwnerIdList(object e)
    {
      var responseId = ((ICustomerQuery)e).OwnerIDList;
      return responseId;
    }
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void AddGuidItem(object e, object g)
    {
      // The GUID arrives as text. Its format is checked only by the QBFC list, not here.
      var customerId = (string)g;
      ((IGUIDList)e).Add(customerId);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object SendRequests(object e, object g)
    {
      // This sends every request appended to the message set in one round trip. It blocks until
      // the accounting side answers and needs an open session on the manager.
      var responseId = ((IQBSessionManager)e).DoRequests((IMsgSetRequest)g);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetResponseList(object e)
    {
      var responseId = ((IMsgSetResponse)e).ResponseList;
      return responseId;
    }

    /// <summary>
    /// The session must end before the connection closes. Calling them in the other order leaves
    /// the session open against a closed connection.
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
      // GetAt is zero-based. Valid indexes run from 0 to Count - 1, with the count taken from
      // GetResponseCount.
      var responseId = ((IResponseList)e).GetAt(g);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetResponseStatusMessage(object e)
    {
      var responseId = ((IResponse)e).StatusMessage;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static bool StringContains(object e, object g)
    {
      // A null search string throws ArgumentNullException. An empty search string always returns
      // true.
      var responseId = ((string)e).Contains((string)g);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetResponseDetail(object e)
    {
      // Detail is null when the request returned nothing, for example on an error status. Callers
      // should check the status before casting it.
      var responseId = ((IResponse)e).Detail;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetResponseType(object e)
    {
      var responseId = ((IResponse)e).Type;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static short GetResponseTypeValue(object e)
    {
      // The short is the numeric code of the response type. Callers compare it with QBFC enum
      // codes to pick the right Ret list cast.
      var responseId = ((IResponseType)e).GetValue();
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerRetAt(object e, int g)
    {
      // This is zero-based like GetResponseAt. Use GetCustomerRetCount for the upper bound.
      var responseId = ((ICustomerRetList)e).GetAt(g);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerParentRef(object e)
    {
      // ParentRef is null for top-level customers, so callers must test it before reading ListID
      // from it.
      var responseId = ((ICustomerRet)e).ParentRef;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetBaseRefListId(object e)
    {
      var responseId = ((IQBBaseRef)e).ListID;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetIdTypeValue(object e)
    {
      // This reads the ID text off a QBFC ID field. It throws if the field object itself is null.
      var responseId = ((IQBIDType)e).GetValue();
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static bool IsDifferentString(object e, object g)
    {
      // This is ordinal value equality on strings. Two nulls count as equal, and a null compared
      // with an empty string counts as different.
      var responseId = (string)e != (string)g;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerName(object e)
    {
      var responseId = ((ICustomerRet)e).Name;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetStringValue(object e)
    {
      var responseId = ((IQBStringType)e).GetValue();
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetContactAt(object e, int g)
    {
      // The indexer throws ArgumentOutOfRangeException outside 0 to Count - 1.
      var responseId = ((ContactList)e)[g];
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void UpdateEntity(object e)
    {
      ((MutableEntity)e).Update();
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static Guid GetContactCompanyId(object e)
    {
      // Guid is a value type, so a contact with no company yields a Guid value rather than null.
      // Callers tell the cases apart by comparing against Guid.Empty.
      var responseId = ((Contact)e).CompanyID;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetActFramework(object e)
    {
      var responseId = ((ActApplication)e).ActFramework;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCompanyManager(object e)
    {
      var responseId = ((ActFramework)e).Companies;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object LoadCompaniesById(object e, object g, object o)
    {
      // This loads only the companies whose IDs are in the array. The second argument sets the
      // sort order of the result.
      var responseId = ((CompanyManager)e).GetCompaniesByID((SortCriteria[])g, (Guid[])o);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCompanyAt(object e, int g)
    {
      var responseId = ((CompanyList)e)[g];
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCompanyContacts(object e, object g)
    {
      var responseId = ((Company)e).GetContacts((SortCriteria[])g);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetDescriptorValue(object e, object g)
    {
      // The value is read through the descriptor, so it works for custom fields as well. The
      // second argument must be the entity the descriptor belongs to.
      var responseId = ((PropertyDescriptor)e).GetValue(g);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static int GetDataListCount(object e)
    {
      // The cast needs the list to be exactly DataList<IData>. A list with another type argument
      // throws InvalidCastException.
      var responseId = ((DataList<IData>)e).Count;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static int GetCustomerRetCount(object e)
    {
      var responseId = ((ICustomerRetList)e).Count;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static int GetResponseCount(object e)
    {
      var responseId = ((IResponseList)e).Count;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object AppendVendorQuery(object e)
    {
      // Each call appends one more vendor query to the same message set. It is sent later by
      // SendRequests.
      var responseId = ((IMsgSetRequest)e).AppendVendorQueryRq();
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetVendorListQuery(object e)
    {
      var responseId = ((IVendorQuery)e).ORVendorListQuery;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetVendorListIdList(object e)
    {
      var responseId = ((IORVendorListQuery)e).ListIDList;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetVendorOwnerIdList(object e)
    {
      var responseId = ((IVendorQuery)e).OwnerIDList;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetVendorRetAt(object e, int g)
    {
      var responseId = ((IVendorRetList)e).GetAt(g);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetVendorName(object e)
    {
      var responseId = ((IVendorRet)e).Name;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static int GetVendorRetCount(object e)
    {
      var responseId = ((IVendorRetList)e).Count;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object ConcatTwoStrings(object e, object g)
    {
      // A null operand counts as empty. For example, null + "A" gives "A".
      var responseId = (string)e + (string)g;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static DateTime ParseDateText(object e)
    {
      // This parses with the current culture's date format. Text in another format, such as day
      // and month swapped, may parse wrongly or throw FormatException. Null throws
      // ArgumentNullException.
      var responseId = DateTime.Parse((string)e);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object ConcatStringArray(object e)
    {
      // Null elements count as empty. A null array throws ArgumentNullException.
      var responseId = string.Concat((string[])e);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void PumpMessages()
    {
      // This processes pending window messages so the form repaints during long loops. Event
      // handlers can run again during this call, including a second click on the same button.
      System.Windows.Forms.Application.DoEvents();
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerListFilter(object e)
    {
      var responseId = ((IORCustomerListQuery)e).CustomerListFilter;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetActiveStatus(object e)
    {
      var responseId = ((ICustomerListFilter)e).ActiveStatus;
      return responseId;
    }

    /// <summary>
    /// Setting the active status restricts the customer query. Whether inactive customers come back
    /// depends on the value passed.
    /// </summary>
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void SetActiveStatusValue(object e, ENActiveStatus g)
    {
      ((IQBENActiveStatusType)e).SetValue(g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetTableColumns(object e)
    {
      var responseId = ((DataTable)e).Columns;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object AddColumnByName(object e, object g)
    {
      // Adding a column whose name already exists in the table throws DuplicateNameException.
      var responseId = ((DataColumnCollection)e).Add((string)g);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetColumnAt(object e, int g)
    {
      var responseId = ((DataColumnCollection)e)[g];
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void SetTablePrimaryKey(object e, object g)
    {
      ((DataTable)e).PrimaryKey = (DataColumn[])g;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetTableRows(object e)
    {
      var responseId = ((DataTable)e).Rows;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void ClearRows(object e)
    {
      ((DataRowCollection)e).Clear();
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetLookups(object e)
    {
      var responseId = ((ActFramework)e).Lookups;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCriteriaColumn(object e, object g)
    {
      var responseId = ((LookupManager)e).GetCriteriaColumn((ContactFieldDescriptor)g);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object LookupContactsWithReplace(object e, object g, bool o, bool s)
    {
      // This replaces the current lookup result instead of adding to it. The two flags pass
      // straight through to LookupContactsReplace.
      var responseId = ((LookupManager)e).LookupContactsReplace((Criteria[])g, o, s);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetLookupContacts(object e, object g)
    {
      var responseId = ((ContactLookup)e).GetContacts((SortCriteria[])g);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object AddRowValues(object e, object g)
    {
      // The values fill the columns in order. More values than columns throws ArgumentException,
      // and fewer leave the remaining columns at their defaults.
      var responseId = ((DataRowCollection)e).Add((object[])g);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static int GetDataCollectionCount(object e)
    {
      // The count is read through the base type, so this works for both row and column
      // collections.
      var responseId = ((InternalDataCollectionBase)e).Count;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object ConcatFourStrings(object e, object g, object o, object s)
    {
      var responseId = (string)e + (string)g + (string)o + (string)s;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetRowAt(object e, int g)
    {
      var responseId = ((DataRowCollection)e)[g];
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetRowValueAt(object e, int g)
    {
      var responseId = ((DataRow)e)[g];
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetFrameworkContacts(object e)
    {
      var responseId = ((ActFramework)e).Contacts;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object LoadContacts(object e, object g)
    {
      var responseId = ((ContactManager)e).GetContacts((SortCriteria[])g);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetApplicationState(object e)
    {
      var responseId = ((ActApplication)e).ApplicationState;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCurrentContactList(object e)
    {
      var responseId = ((ActApplicationState)e).CurrentContactList;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object FindContactFieldByName(object e)
    {
      // FieldFinder maps a field name to its descriptor. What it returns for an unknown name
      // depends on FieldFinder.
      var responseId = FieldFinder.FindContactField((string)e);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object FormatText(object e, object g, object o)
    {
      // The format string takes placeholders {0} and {1}. Any higher placeholder throws
      // FormatException.
      var responseId = string.Format((string)e, g, o);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static Guid GetEntityId(object e)
    {
      var responseId = ((Entity)e).ID;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object LoadCompanies(object e, object g)
    {
      var responseId = ((CompanyManager)e).GetCompanies((SortCriteria[])g);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object FindCompanyFieldByName(object e)
    {
      var responseId = FieldFinder.CompFed((string)e);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetFromModifiedDate(object e)
    {
      var responseId = ((ICustomerListFilter)e).FromModifiedDate;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void SetDateTimeValue(object e, DateTime g, bool o)
    {
      ((IQBDateTimeType)e).SetValue(g, o);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetToModifiedDate(object e)
    {
      var responseId = ((ICustomerListFilter)e).ToModifiedDate;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerRetListId(object e)
    {
      var responseId = ((ICustomerRet)e).ListID;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object LoadContactsById(object e, object g, object o)
    {
      // This is the contact counterpart of LoadCompaniesById.
      var responseId = ((ContactManager)e).GetContactsByID((SortCriteria[])g, (Guid[])o);
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object AppendDataExtMod(object e)
    {
      // A DataExt mod writes one custom field value on one list object. OwnerID, DataExtName, the
      // list type with the object ListID, and DataExtValue all have to be set before sending.
      var responseId = ((IMsgSetRequest)e).AppendDataExtModRq();
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetDataExtOwnerId(object e)
    {
      var responseId = ((IDataExtMod)e).OwnerID;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void SetGuidValue(object e, object g)
    {
      ((IQBGUIDType)e).SetValue((string)g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetDataExtName(object e)
    {
      var responseId = ((IDataExtMod)e).DataExtName;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void SetStringValue(object e, object g)
    {
      ((IQBStringType)e).SetValue((string)g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetDataExtListTxn(object e)
    {
      var responseId = ((IDataExtMod)e).ORListTxn;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetListDataExt(object e)
    {
      var responseId = ((IORListTxn)e).ListDataExt;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetListDataExtType(object e)
    {
      var responseId = ((IListDataExt)e).ListDataExtType;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void SetListDataExtType(object e, ENListDataExtType g)
    {
      ((IQBENListDataExtTypeType)e).SetValue(g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetListObjRef(object e)
    {
      var responseId = ((IListDataExt)e).ListObjRef;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static void SetIdValue(object e, object g)
    {
      ((IQBIDType)e).SetValue((string)g);
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetDataExtValue(object e)
    {
      var responseId = ((IDataExtMod)e).DataExtValue;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object ToUpperText(object e)
    {
      // This upper-cases using the current culture, so results can differ between machines with
      // different culture settings.
      var responseId = ((string)e).ToUpper();
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerCompanyName(object e)
    {
      var responseId = ((ICustomerRet)e).CompanyName;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerContact(object e)
    {
      var responseId = ((ICustomerRet)e).Contact;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerAltContact(object e)
    {
      var responseId = ((ICustomerRet)e).AltContact;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerBillAddress(object e)
    {
      var responseId = ((ICustomerRet)e).BillAddress;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetAddressLine1(object e)
    {
      var responseId = ((IAddress)e).Addr1;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetAddressLine2(object e)
    {
      var responseId = ((IAddress)e).Addr2;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetAddressLine3(object e)
    {
      var responseId = ((IAddress)e).Addr3;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetAddressLine4(object e)
    {
      var responseId = ((IAddress)e).Addr4;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetAddressLine5(object e)
    {
      var responseId = ((IAddress)e).Addr5;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetAddressCity(object e)
    {
      var responseId = ((IAddress)e).City;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetAddressState(object e)
    {
      var responseId = ((IAddress)e).State;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetAddressPostalCode(object e)
    {
      var responseId = ((IAddress)e).PostalCode;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetAddressCountry(object e)
    {
      var responseId = ((IAddress)e).Country;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerPhone(object e)
    {
      var responseId = ((ICustomerRet)e).Phone;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerFax(object e)
    {
      var responseId = ((ICustomerRet)e).Fax;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerAltPhone(object e)
    {
      var responseId = ((ICustomerRet)e).AltPhone;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerEmail(object e)
    {
      var responseId = ((ICustomerRet)e).Email;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object AppendCustomerMod(object e)
    {
      var responseId = ((IMsgSetRequest)e).AppendCustomerModRq();
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerModListId(object e)
    {
      var responseId = ((ICustomerMod)e).ListID;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerModEditSequence(object e)
    {
      var responseId = ((ICustomerMod)e).EditSequence;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerRetEditSequence(object e)
    {
      // A customer mod needs the EditSequence from the latest Ret. If the record changed since it
      // was read, QuickBooks rejects the mod.
      var responseId = ((ICustomerRet)e).EditSequence;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerModCompanyName(object e)
    {
      var responseId = ((ICustomerMod)e).CompanyName;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetCustomerModContact(object e)
    {
      var responseId = ((ICustomerMod)e).Contact;
      return responseId;
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    internal static object GetMemberDisplayName(object e)
    {
      // DisplayName is the label shown to users, which can differ from the field's internal name.
      var responseId = ((MemberDescriptor)e).DisplayName;
      return responseId;
    }
  }
}
