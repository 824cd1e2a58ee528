/*
 * Holds static one-step forwarders on the OppPicker form. Each one casts its loosely typed object
 * arguments to a Windows Forms, DevExpress, Act framework or QBFC interop type, then does a single
 * read, assignment or call. Callers chain the object results, for example application to
 * ActFramework to Opportunities to a sorted or ID-filtered list to each opportunity's stage,
 * process and name. None of them keeps state, and an argument of the wrong type throws
 * InvalidCastException at the cast. On the QB side, a connection must be opened and a session
 * begun before requests run, and the session ended before the connection closes.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Shared.Collections;
using Act.UI;
using DevExpress.XtraEditors;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
    public partial class OppPicker : Form
    {
		/// <summary>
		/// Uses the string equality operator, which compares ordinally and is case-sensitive. "Won"
		/// and "won" differ, two nulls are equal, and null against any string is unequal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AreStringsEqual(object left, object right)
		{
			return (string)left == (string)right;
		}

		/// <summary>
		/// Reads Checked directly. Pairs with SetRadioChecked to read and change the same button.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsRadioChecked(object radio)
		{
			return ((RadioButton)radio).Checked;
		}

		/// <summary>
		/// Assigning Checked raises CheckedChanged when the value actually changes, so handlers
		/// attached to the button may run here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRadioChecked(object radio, bool value)
		{
			((RadioButton)radio).Checked = value;
		}

		/// <summary>
		/// Setting Enabled to false on a container also blocks input to every control inside it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlEnabled(object control, bool value)
		{
			((Control)control).Enabled = value;
		}

		/// <summary>
		/// Returns local wall-clock time, not UTC, so the value follows the machine's time zone and
		/// daylight-saving rules.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DateTime GetCurrentTime()
		{
			return DateTime.Now;
		}

		/// <summary>
		/// Writes the DevExpress editor's DateTime, which GetDateEditValue later reads back when
		/// invoice dates are filled.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDateEditValue(object dateEdit, DateTime value)
		{
			((DateEdit)dateEdit).DateTime = value;
		}

		/// <summary>
		/// First step of the Act chain. The returned application state feeds GetCurrentContactList.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetApplicationState(object application)
		{
			return ((ActApplication)application).ApplicationState;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrentContactList(object state)
		{
			return ((ActApplicationState)state).CurrentContactList;
		}

		/// <summary>
		/// Expects the list as DataList&lt;IData&gt;, so a list of another generic type fails the
		/// cast rather than returning a count.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetDataListCount(object list)
		{
			return ((DataList<IData>)list).Count;
		}

		/// <summary>
		/// Null arguments concatenate as empty strings: ("a", null, "c") gives "ac".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatThreeStrings(object first, object second, object third)
		{
			return (string)first + (string)second+ (string)third;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlText(object control, object text)
		{
			((Control)control).Text = (string)text;
		}

		/// <summary>
		/// The returned framework is the root passed to GetOpportunityCollection, GetProducts2 and
		/// GetContacts.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetActFramework(object application)
		{
			return ((ActApplication)application).ActFramework;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetOpportunityCollection(object framework)
		{
			return ((ActFramework)framework).Opportunities;
		}

		/// <summary>
		/// Passes the SortCriteria array unchanged to GetOpportunities. GetOpportunityAt then
		/// indexes the resulting OpportunityList.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchSortedOpportunities(object manager, object sortCriteria)
		{
			return ((OpportunityManager)manager).GetOpportunities((SortCriteria[])sortCriteria);
		}

		/// <summary>
		/// Zero-based index. An index at or past the list's count does not return an item.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetOpportunityAt(object list, int index)
		{
			return ((OpportunityList)list)[index];
		}

		/// <summary>
		/// Start of the chain opportunity, then Stage, then Process (next method), then Name
		/// (GetProcessName).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetOpportunityStage(object opportunity)
		{
			return ((Opportunity)opportunity).Stage;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetStageProcess(object stage)
		{
			return ((Stage)stage).Process;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetProcessName(object process)
		{
			return ((Act.Framework.Opportunities.Process)process).Name;
		}

		/// <summary>
		/// The Guid read here is the kind of value FetchOpportunitiesById expects in its Guid
		/// array.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Guid GetEntityId(object entity)
		{
			return ((Entity)entity).ID;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetOpportunityName(object opportunity)
		{
			return ((Opportunity)opportunity).Name;
		}

		/// <summary>
		/// Tag holds any object reference, and GetListViewItemTag hands back that same reference,
		/// so a row can carry data such as an entity ID.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetListViewItemTag(object item, object tag)
		{
			((ListViewItem)item).Tag = tag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetListViewItems(object listView)
		{
			return ((ListView)listView).Items;
		}

		/// <summary>
		/// Returns the ListViewItem that was added, the same instance passed in.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object AddListViewItem(object items, object item)
		{
			return ((ListView.ListViewItemCollection)items).Add((ListViewItem)item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetProducts2(object framework)
		{
			return ((ActFramework)framework).Products;
		}

		/// <summary>
		/// Descriptors returned here and by the two other descriptor forwarders are read with
		/// GetMemberDisplayName, GetMemberName and GetPropertyValue.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEntityFieldDescriptors(object manager)
		{
			return ((EntityManager)manager).GetFieldDescriptors();
		}

		/// <summary>
		/// DisplayName is the label form of the member; GetMemberName returns the programmatic Name
		/// instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMemberDisplayName(object descriptor)
		{
			return ((System.ComponentModel.MemberDescriptor)descriptor).DisplayName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMutableFieldDescriptors(object manager)
		{
			return ((MutableEntityManager)manager).GetMutableEntityFieldDescriptors();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMemberName(object descriptor)
		{
			return ((System.ComponentModel.MemberDescriptor)descriptor).Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSelectedListViewItems(object listView)
		{
			return ((ListView)listView).SelectedItems;
		}

		/// <summary>
		/// A count of zero means nothing is selected. GetSelectedItemAt is only valid for indexes 0
		/// through Count minus one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetSelectedItemCount(object items)
		{
			return ((ListView.SelectedListViewItemCollection)items).Count;
		}

		/// <summary>
		/// Modal: blocks until the box is closed. With only text it shows just an OK button, so the
		/// result is DialogResult.OK.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DialogResult ShowMessage(object text)
		{
			return MessageBox.Show((string)text);
		}

		/// <summary>
		/// The result tells which of the given buttons was clicked, for example Yes or No when
		/// buttons is YesNo.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DialogResult ShowMessageWithOptions(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show((string)text, (string)caption, buttons, icon);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSelectedItemAt(object items, int index)
		{
			return ((ListView.SelectedListViewItemCollection)items)[index];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetListViewItemTag(object item)
		{
			return ((ListViewItem)item).Tag;
		}

		/// <summary>
		/// Country code and major/minor message version pass through unchanged. The returned set
		/// collects the requests appended before ExecuteRequests.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateMsgSetRequest2(object sessionManager, object country, short majorVersion, short minorVersion)
		{
			return ((IQBSessionManager)sessionManager).CreateMsgSetRequest((string)country, majorVersion, minorVersion);
		}

		/// <summary>
		/// Must precede BeginQbSession, since a session is begun on an open connection.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void OpenSessionConnection(object sessionManager, object appId, object appName)
		{
			((IQBSessionManager)sessionManager).OpenConnection((string)appId, (string)appName);
		}

		/// <summary>
		/// The file name and open mode go straight to BeginSession.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void BeginQbSession(object sessionManager, object fileName, ENOpenMode mode)
		{
			((IQBSessionManager)sessionManager).BeginSession((string)fileName, mode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRequestAttributes(object request)
		{
			return ((IMsgSetRequest)request).Attributes;
		}

		/// <summary>
		/// The ENRqOnError value governs how the request set proceeds when one of its requests
		/// fails.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAttributesOnError(object attributes, ENRqOnError value)
		{
			((IAttributesRqSet)attributes).OnError = value;
		}

		/// <summary>
		/// Appends an item query and returns its builder. Nothing is sent until ExecuteRequests.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object AppendItemQueryRequest(object request)
		{
			return ((IMsgSetRequest)request).AppendItemQueryRq();
		}

		/// <summary>
		/// DoRequests sends every appended request in one call and returns the response set. It
		/// needs an open connection and a begun session.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ExecuteRequests(object sessionManager, object request)
		{
			return ((IQBSessionManager)sessionManager).DoRequests((IMsgSetRequest)request);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetResponseList(object response)
		{
			return ((IMsgSetResponse)response).ResponseList;
		}

		/// <summary>
		/// Responses are indexed from zero, in the order their requests were appended.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetResponseAt(object list, int index)
		{
			return ((IResponseList)list).GetAt(index);
		}

		/// <summary>
		/// Ends the session; this must happen before CloseQbConnection.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void EndQbSession(object sessionManager)
		{
			((IQBSessionManager)sessionManager).EndSession();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CloseQbConnection(object sessionManager)
		{
			((IQBSessionManager)sessionManager).CloseConnection();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetContacts(object framework)
		{
			return ((ActFramework)framework).Contacts;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetContactFieldDescriptors4(object manager)
		{
			return ((ContactManager)manager).GetContactFieldDescriptors();
		}

		/// <summary>
		/// Detail carries the typed payload. For an item query it is the item return list that
		/// GetItemRetAt indexes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetResponseDetail(object response)
		{
			return ((IResponse)response).Detail;
		}

		/// <summary>
		/// Does no conversion: passes the name, cast to string, to FindContactField and returns
		/// that result as is.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConvertStringValue(object fieldName)
		{
			return OppPicker.FindContactField((string)fieldName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatTwoStrings(object first, object second)
		{
			return (string)first + (string)second;
		}

		/// <summary>
		/// DoEvents processes queued window messages so the form repaints during a long loop.
		/// Handlers for clicks already queued can run before it returns.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ProcessPendingEvents()
		{
			Application.DoEvents();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetContactAt(object list, int index)
		{
			return ((ContactList)list)[index];
		}

		/// <summary>
		/// Update writes the entity's pending field changes, so field edits are only kept after
		/// this call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void UpdateMutableEntity(object entity)
		{
			((MutableEntity)entity).Update();
		}

		/// <summary>
		/// Reads the described property from component, e.g. a contact field value via a descriptor
		/// from GetContactFieldDescriptors4.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPropertyValue(object descriptor, object component)
		{
			return ((System.ComponentModel.PropertyDescriptor)descriptor).GetValue(component);
		}

		/// <summary>
		/// Appends an invoice add and returns its builder. Customer, dates, Other and lines are set
		/// through the forwarders below before ExecuteRequests runs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object AppendInvoiceAddRequest(object request)
		{
			return ((IMsgSetRequest)request).AppendInvoiceAddRq();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetInvoiceCustomerRef(object invoice)
		{
			return ((IInvoiceAdd)invoice).CustomerRef;
		}

		/// <summary>
		/// CustomerRef.ListID is the ID object that SetIdValue fills with the customer's list ID
		/// string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBaseRefListId(object baseRef)
		{
			return ((IQBBaseRef)baseRef).ListID;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetIdValue(object id, object value)
		{
			((IQBIDType)id).SetValue((string)value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetInvoiceDueDate(object invoice)
		{
			return ((IInvoiceAdd)invoice).DueDate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DateTime GetDateEditValue(object dateEdit)
		{
			return ((DateEdit)dateEdit).DateTime;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDateValue(object date, DateTime value)
		{
			((IQBDateType)date).SetValue(value);
		}

		/// <summary>
		/// TxnDate is the transaction date, separate from the due date above. Both take a DateTime
		/// through SetDateValue.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetInvoiceTxnDate(object invoice)
		{
			return ((IInvoiceAdd)invoice).TxnDate;
		}

		/// <summary>
		/// Returns only opportunities whose IDs appear in the Guid array, ordered by the sort
		/// criteria.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object FetchOpportunitiesById(object manager, object sortCriteria, object ids)
		{
			return ((OpportunityManager)manager).GetOpportunitiesByID((SortCriteria[])sortCriteria, (Guid[])ids);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetInvoiceOther(object invoice)
		{
			return ((IInvoiceAdd)invoice).Other;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEntityFields(object entity)
		{
			return ((MutableEntity)entity).Fields;
		}

		/// <summary>
		/// The name and the flag go to the field collection's two-argument indexer unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEntityFieldByName(object fields, object name, bool isRealName)
		{
			return ((EntityFieldCollection)fields)[(string)name, isRealName];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetStringValue(object target, object value)
		{
			((IQBStringType)target).SetValue((string)value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetProductItemNumber(object product)
		{
			return ((OpportunityProduct)product).ItemNumber;
		}

		/// <summary>
		/// Quantity is a decimal; ConvertDecimalToInt below turns it into an int.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal GetProductQuantity(object product)
		{
			return ((OpportunityProduct)product).Quantity;
		}

		/// <summary>
		/// Convert.ToInt32 rounds half to even: 2.5 gives 2, 3.5 gives 4, 2.6 gives 3. A value
		/// outside the Int32 range throws OverflowException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ConvertDecimalToInt(decimal value)
		{
			return Convert.ToInt32(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetItemRetAt(object list, int index)
		{
			return ((IORItemRetList)list).GetAt(index);
		}

		/// <summary>
		/// ortype says which item-kind accessor below holds this entry, so it is read before
		/// choosing one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ENORItemRet GetItemRetType(object itemRet)
		{
			return ((IORItemRet)itemRet).ortype;
		}

		/// <summary>
		/// Group, inventory assembly, payment and sales tax items expose Name. Service,
		/// non-inventory and other-charge items are read through FullName.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetItemGroupRet(object itemRet)
		{
			return ((IORItemRet)itemRet).ItemGroupRet;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetItemGroupName(object item)
		{
			return ((IItemGroupRet)item).Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetStringValue(object target)
		{
			return ((IQBStringType)target).GetValue();
		}

		/// <summary>
		/// A null string throws here instead of returning zero.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetStringLength(object text)
		{
			return ((string)text).Length;
		}

		/// <summary>
		/// ("ABCDEF", 2, 3) gives "CDE". If start plus length exceeds the length, it throws
		/// ArgumentOutOfRangeException, so callers check with GetStringLength first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSubstring(object text, int startIndex, int length)
		{
			return ((string)text).Substring(startIndex, length);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetItemGroupListId(object item)
		{
			return ((IItemGroupRet)item).ListID;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetIdValue(object id)
		{
			return ((IQBIDType)id).GetValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetInvoiceLineAddList(object invoice)
		{
			return ((IInvoiceAdd)invoice).ORInvoiceLineAddList;
		}

		/// <summary>
		/// Append adds a new line to the invoice and returns it. The line is then filled either as
		/// a group line through GetInvoiceLineGroupAdd or as an item line through
		/// GetInvoiceLineAdd.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object AppendInvoiceLineAdd(object list)
		{
			return ((IORInvoiceLineAddList)list).Append();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetInvoiceLineGroupAdd(object line)
		{
			return ((IORInvoiceLineAdd)line).InvoiceLineGroupAdd;
		}

		/// <summary>
		/// ItemGroupRef on a group line takes the group's list ID, the same way ItemRef does on an
		/// item line.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLineGroupItemRef(object groupLine)
		{
			return ((IInvoiceLineGroupAdd)groupLine).ItemGroupRef;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetItemInventoryAssemblyRet(object itemRet)
		{
			return ((IORItemRet)itemRet).ItemInventoryAssemblyRet;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetInventoryAssemblyName(object item)
		{
			return ((IItemInventoryAssemblyRet)item).Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetInventoryAssemblyListId(object item)
		{
			return ((IItemInventoryAssemblyRet)item).ListID;
		}

		/// <summary>
		/// Price is a decimal, while SetPriceValue takes a double, so the caller converts between
		/// them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal GetProductPrice(object product)
		{
			return ((OpportunityProduct)product).Price;
		}

		/// <summary>
		/// Parses with the current culture: "1,5" is 1.5 where a comma is the decimal mark and 15
		/// under en-US. Null gives 0, and unparsable text throws FormatException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double ConvertStringToDouble(object text)
		{
			return Convert.ToDouble((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetItemServiceRet(object itemRet)
		{
			return ((IORItemRet)itemRet).ItemServiceRet;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetServiceFullName(object item)
		{
			return ((IItemServiceRet)item).FullName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetServiceListId(object item)
		{
			return ((IItemServiceRet)item).ListID;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetItemNonInventoryRet(object itemRet)
		{
			return ((IORItemRet)itemRet).ItemNonInventoryRet;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNonInventoryFullName(object item)
		{
			return ((IItemNonInventoryRet)item).FullName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNonInventoryListId(object item)
		{
			return ((IItemNonInventoryRet)item).ListID;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetItemPaymentRet(object itemRet)
		{
			return ((IORItemRet)itemRet).ItemPaymentRet;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPaymentName(object item)
		{
			return ((IItemPaymentRet)item).Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPaymentListId(object item)
		{
			return ((IItemPaymentRet)item).ListID;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetItemSalesTaxRet(object itemRet)
		{
			return ((IORItemRet)itemRet).ItemSalesTaxRet;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSalesTaxName(object item)
		{
			return ((IItemSalesTaxRet)item).Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSalesTaxListId(object item)
		{
			return ((IItemSalesTaxRet)item).ListID;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetItemOtherChargeRet(object itemRet)
		{
			return ((IORItemRet)itemRet).ItemOtherChargeRet;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetOtherChargeFullName(object item)
		{
			return ((IItemOtherChargeRet)item).FullName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetOtherChargeListId(object item)
		{
			return ((IItemOtherChargeRet)item).ListID;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetInvoiceLineAdd(object line)
		{
			return ((IORInvoiceLineAdd)line).InvoiceLineAdd;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetInvoiceLineItemRef(object line)
		{
			return ((IInvoiceLineAdd)line).ItemRef;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetOpportunityProductName(object product)
		{
			return ((OpportunityProduct)product).Name;
		}

        /// <summary>
        /// Ordinal and case-sensitive. An empty value always matches, and a null value throws
        /// ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ContainsText(object text, object value)
        {
            return ((string)text).Contains((string)value);
        }

        /// <summary>
        /// ORRatePriceLevel prices an item line either as a fixed Rate or as a RatePercent. The
        /// forwarders below reach each form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRatePriceLevel(object line)
        {
            return ((IInvoiceLineAdd)line).ORRatePriceLevel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRatePercent(object ratePriceLevel)
        {
            return ((IORRatePriceLevel)ratePriceLevel).RatePercent;
        }

        /// <summary>
        /// Sets the percentage form of the line's price.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPercentValue(object percent, double value)
        {
            ((IQBPercentType)percent).SetValue(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetRate(object ratePriceLevel)
        {
            return ((IORRatePriceLevel)ratePriceLevel).Rate;
        }

        /// <summary>
        /// Sets the fixed-rate form, taking the price as a double.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetPriceValue(object price, double value)
        {
            ((IQBPriceType)price).SetValue(value);
        }
    }
}
