/*
 * Static forwarders that take untyped object arguments, cast them to Act.Framework or QBFC interop
 * types and make one member call each, so the service can work with contacts, companies, custom
 * entities, pick lists and QuickBooks customer and vendor queries through plain object values. On
 * the QBFC side, a query is appended to a message set request, filtered through its list-ID or
 * owner-ID lists and sent with ExecuteRequests. The response list is then walked with the count
 * and item accessors. Every forwarder throws InvalidCastException when handed the wrong type.
 */
using System;
using System.ComponentModel;
using System.ServiceProcess;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Framework.PickLists;
using Act.Shared.Collections;
using Keystroke.InteropQBFC8;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        /// <summary>
        /// Thin wrappers that cast their object arguments and forward to the Act! or QuickBooks call,
        /// in the shape of the same-named ones of the plug-in (003); a wrong type throws
        /// InvalidCastException.
        /// </summary>
        internal static void LogOnToAct(object framework, object databaseFile, object user, object password) => ((ActFramework)framework).LogOn((string)databaseFile, (string)user, (string)password);
        internal static void LogOffAct(object framework) => ((ActFramework)framework).LogOff();

        /// <summary>
        /// String != compares by value and case-sensitively, so two nulls count as equal, while
        /// null and "" count as different.
        /// </summary>
        internal static bool AreStringsDifferent(object first, object second) { return (string)first != (string)second; }
        /// <summary>
        /// Throws NullReferenceException when target is null. String.Contains is ordinal and
        /// case-sensitive, so "Acme Ltd" does not contain "acme".
        /// </summary>
        internal static bool TextContains(object target, object arg1) { return ((string)target).Contains((string)arg1); }
        /// <summary>
        /// Convert.ToInt32 returns 0 for null, throws FormatException for text such as "12a" and
        /// OverflowException beyond the Int32 range. For example, "42" gives 42.
        /// </summary>
        internal static int ParseInt(object value) { return Convert.ToInt32((string)value); }
        /// <summary>
        /// Convert.ToBoolean accepts only "True" or "False" in any case, with surrounding white
        /// space allowed. Null gives false, and "1" or "yes" throw FormatException.
        /// </summary>
        internal static bool ParseBool(object value) { return Convert.ToBoolean((string)value); }

        /// <summary>
        /// The getters below return framework managers as object. Later forwarders cast them back
        /// to the matching manager type.
        /// </summary>
        internal static object GetActContacts(object framework) => ((ActFramework)framework).Contacts;
        internal static object GetCompanies(object framework) => ((ActFramework)framework).Companies;
        internal static object GetLookups(object framework) => ((ActFramework)framework).Lookups;
        internal static object GetPickLists(object framework) => ((ActFramework)framework).PickLists;
        internal static object GetCustomEntities(object framework) => ((ActFramework)framework).CustomEntities;

        internal static object GetContactFieldDescriptors2(object manager) => ((ContactManager)manager).GetContactFieldDescriptors();
        internal static object GetCompanyFieldDescriptors2(object manager) => ((CompanyManager)manager).GetCompanyFieldDescriptors();
        /// <summary>
        /// The record type stays strongly typed; only the manager is passed as object.
        /// </summary>
        internal static object GetCustomSubEntitiesByType(object manager, RecordType recordType) => ((CustomEntityManager)manager).GetCustomSubEntities(recordType);
        internal static object GetCustomEntityDisplayName(object descriptor) => ((CustomEntityDescriptor)descriptor).DisplayName;
        /// <summary>
        /// Generic classes are invariant, so a manager built for a type derived from
        /// CustomSubEntity fails this cast.
        /// </summary>
        internal static object GetCustomSubEntityFieldDescriptors(object manager) => ((CustomSubEntityManager<CustomSubEntity>)manager).GetCustomEntityFieldDescriptors();
        /// <summary>
        /// DisplayName is the label shown to users, whereas GetMemberName returns the descriptor's
        /// internal Name.
        /// </summary>
        internal static object GetMemberDisplayName(object descriptor) => ((MemberDescriptor)descriptor).DisplayName;
        internal static object GetMemberName(object descriptor) => ((MemberDescriptor)descriptor).Name;
        internal static object GetDescriptorValue(object descriptor, object component) => ((PropertyDescriptor)descriptor).GetValue(component);
        /// <summary>
        /// The value is set through the PropertyDescriptor. UpdateEntity calls Update on the entity
        /// afterwards.
        /// </summary>
        internal static void SetDescriptorValue(object descriptor, object component, object value) => ((PropertyDescriptor)descriptor).SetValue(component, value);
        internal static void UpdateEntity(object entity) { ((MutableEntity)entity).Update(); }

        internal static object GetPickListByName(object manager, object name) => ((PickListManager)manager).GetPickList((string)name);
        internal static object GetPickListItems(object pickList) => ((PickList)pickList).Items;
        internal static object GetPickListItemAt(object items, int index) => ((PickListItemCollection)items)[index];
        /// <summary>
        /// The value is passed on without a cast, so its type must match what FindByValue compares
        /// against.
        /// </summary>
        internal static object FindPickListItemByValue(object items, object value) => ((PickListItemCollection)items).FindByValue(value);
        internal static object GetPickListItemValue(object item) => ((PickListItem)item).Value;
        internal static object GetPickListItemDescription(object item) => ((PickListItem)item).Description;
        /// <summary>
        /// Despite its general name, this forwarder accepts only a PickListItemCollection.
        /// </summary>
        internal static int GetCollectionCount(object collection) { return ((PickListItemCollection)collection).Count; }

        /// <summary>
        /// The field must be a ContactFieldDescriptor, not just any MemberDescriptor.
        /// </summary>
        internal static object GetLookupCriteriaColumn(object manager, object field) => ((LookupManager)manager).GetCriteriaColumn((ContactFieldDescriptor)field);
        /// <summary>
        /// The criteria must be a Criteria[] array; a List&lt;Criteria&gt; or an object[] throws
        /// InvalidCastException.
        /// </summary>
        internal static object ReplaceContactLookups(object manager, object criteria, bool includeUsers, bool includePrivate) => ((LookupManager)manager).LookupContactsReplace((Criteria[])criteria, includeUsers, includePrivate);
        internal static object GetLookupContacts(object lookup, object sort) => ((ContactLookup)lookup).GetContacts((SortCriteria[])sort);
        /// <summary>
        /// Like GetCollectionCount, this forwarder counts only one list type, here ContactList.
        /// </summary>
        internal static int GetDataListCount(object list) { return ((ContactList)list).Count; }
        internal static object GetContactAt(object contacts, int index) { return ((ContactList)contacts)[index]; }
        /// <summary>
        /// The Guid is returned as a value type rather than boxed.
        /// </summary>
        internal static Guid GetContactCompanyId(object contact) => ((Contact)contact).CompanyID;
        /// <summary>
        /// Both arguments must be real arrays, SortCriteria[] and Guid[], for example built from
        /// GetContactCompanyId results.
        /// </summary>
        internal static object GetCompaniesById(object manager, object sort, object ids) => ((CompanyManager)manager).GetCompaniesByID((SortCriteria[])sort, (Guid[])ids);
        internal static object GetCompanyAt(object list, int index) => ((CompanyList)list)[index];
        internal static object GetCompanyContacts(object company, object sort) => ((Company)company).GetContacts((SortCriteria[])sort);

        /// <summary>
        /// Adds a customer query to the request message set and returns it. Filters must be set on
        /// it before ExecuteRequests sends the set.
        /// </summary>
        internal static object AppendCustomerQuery(object request) => ((IMsgSetRequest)request).AppendCustomerQueryRq();
        internal static object AppendVendorQuery(object request) => ((IMsgSetRequest)request).AppendVendorQueryRq();
        internal static object GetCustomerListQuery(object query) => ((ICustomerQuery)query).ORCustomerListQuery;
        internal static object GetVendorListQuery(object query) => ((IVendorQuery)query).ORVendorListQuery;
        /// <summary>
        /// Has the same body as GetVendorListIds; both read ListIDList from the IORListQuery.
        /// </summary>
        internal static object GetListIdList(object listQuery) => ((IORListQuery)listQuery).ListIDList;
        internal static object GetVendorListIds(object listQuery) => ((IORListQuery)listQuery).ListIDList;
        internal static object GetOwnerIdList(object query) => ((ICustomerQuery)query).OwnerIDList;
        internal static object GetVendorOwnerIds(object query) => ((IVendorQuery)query).OwnerIDList;
        /// <summary>
        /// Both list adders cast the value to string. A Guid passed to AddToGuidList therefore
        /// throws unless it is converted with ToString first.
        /// </summary>
        internal static void AddToStringList(object list, object value) => ((IBSTRList)list).Add((string)value);
        internal static void AddToGuidList(object list, object value) => ((IBSTRList)list).Add((string)value);
        /// <summary>
        /// Sends every request appended to the message set in one call and returns the
        /// IMsgSetResponse.
        /// </summary>
        internal static object ExecuteRequests(object sessionManager, object request) => ((IQBSessionManager)sessionManager).DoRequests((IMsgSetRequest)request);
        internal static object GetResponseList(object response) => ((IMsgSetResponse)response).ResponseList;
        internal static int GetResponseCount(object list) => ((IResponseList)list).Count;
        /// <summary>
        /// QBFC lists are zero-based, so valid indices run from 0 to GetResponseCount minus one.
        /// </summary>
        internal static object GetResponseAt(object responseList, int index) => ((IResponseList)responseList).GetAt(index);
        /// <summary>
        /// Detail is returned as object, and the caller casts it to a return list such as
        /// ICustomerRetList.
        /// </summary>
        internal static object GetResponseDetail(object response) => ((IResponse)response).Detail;
        internal static object GetResponseType(object response) => ((IResponse)response).Type;
        /// <summary>
        /// Returns the raw short code of the response type. The caller compares it to tell customer
        /// results from vendor results.
        /// </summary>
        internal static short GetResponseTypeValue(object responseType) => ((IQBENResponseTypeType)responseType).GetValue();
        internal static object GetStatusMessage(object response) => ((IResponse)response).StatusMessage;
        internal static int GetCustomerRetCount(object list) => ((ICustomerRetList)list).Count;
        internal static object GetCustomerRetAt(object list, int index) => ((ICustomerRetList)list).GetAt(index);
        internal static object GetCustomerListId(object customer) => ((ICustomerRet)customer).ListID;
        internal static object GetCustomerName(object customer) => ((ICustomerRet)customer).Name;
        /// <summary>
        /// When ParentRef is null, passing it to GetBaseRefListId throws NullReferenceException.
        /// </summary>
        internal static object GetParentRef(object customer) => ((ICustomerRet)customer).ParentRef;
        internal static object GetBaseRefListId(object reference) => ((IQBBaseRef)reference).ListID;
        internal static int GetVendorCount(object list) => ((IVendorRetList)list).Count;
        internal static object GetVendorAt(object list, int index) => ((IVendorRetList)list).GetAt(index);
        internal static object GetVendorName(object vendor) => ((IVendorRet)vendor).Name;
        /// <summary>
        /// ListID and Name values are QBFC wrapper objects; these two getters unwrap them with
        /// GetValue.
        /// </summary>
        internal static object GetIdTypeValue(object value) => ((IQBIdType)value).GetValue();
        internal static object GetStringTypeValue(object value) => ((IQBStringType)value).GetValue();
    }
}
