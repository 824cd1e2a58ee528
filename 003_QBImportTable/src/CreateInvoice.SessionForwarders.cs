/*
 * Thin static forwarders for the CreateInvoice form: each takes its arguments as object, casts
 * them to the concrete Act, DevExpress, WinForms or QuickBooks SDK type, and makes a single
 * property read, property write or call. Together they cover the invoice workflow. A QuickBooks
 * connection and session are opened and a message set request is built. Queries for sales taxes,
 * sales reps, terms, items and customer messages are appended, run through ExecuteRequests, and
 * each response list is walked by index to fill combo boxes and grid columns. An InvoiceAdd
 * request is then filled from the form's controls. No method keeps state, because the caller
 * passes in the session manager, request and response objects each time.
 */
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using Act.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Keystroke.InteropQBFC8;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace QBImportTable
{
    public partial class CreateInvoice : XtraForm
    {
        /// <summary>
        /// Returns local time (DateTimeKind.Local); separate calls can differ, so read once if one
        /// instant must be shared.
        /// </summary>
        internal static DateTime GetCurrentTime()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Writes through DevExpress DateEdit.DateTime; the cast throws InvalidCastException if any
        /// other editor type is passed.
        /// </summary>
        internal static void SetDateEditValue(object dateEdit, DateTime value) => ((DateEdit)dateEdit).DateTime = value;

        internal static object GetApplicationState(object application) => ((ActApplication)application).ApplicationState;

        internal static object GetCurrentContact(object applicationState) => ((ActApplicationState)applicationState).CurrentContact;

        /// <summary>
        /// Calls Update on the Act entity, so the caller's field writes must come before this call
        /// to be included.
        /// </summary>
        internal static void UpdateEntity(object entity) => ((MutableEntity)entity).Update();

        /// <summary>
        /// A null control throws at the property set; a non-string text throws
        /// InvalidCastException, while a null text sets Text to null, which WinForms controls treat
        /// as empty.
        /// </summary>
        internal static void SetControlText(object control, object text) => ((Control)control).Text = (string)text;

        internal static object GetPropertyValue(object descriptor, object component) => ((PropertyDescriptor)descriptor).GetValue(component);

        /// <summary>
        /// Value comparison through the string == operator, ordinal and case-sensitive: both null
        /// gives true, null against "" gives false, and "Net 30" against "net 30" gives false.
        /// </summary>
        internal static bool AreStringsEqual(object first, object second)
        {
            return (string)first == (string)second;
        }

        /// <summary>
        /// Shows a modal box with the default OK button and blocks the calling UI thread until it
        /// is closed.
        /// </summary>
        internal static DialogResult ShowMessage(object text)
        {
            return MessageBox.Show((string)text);
        }

        internal static void CloseForm(object form) => ((Form)form).Close();

        internal static object GetContactCompany(object contact) => ((Contact)contact).Company;

        internal static object GetContactFullName(object contact) => ((Contact)contact).FullName;

        internal static object ResolveEdsConnection(object fieldName)
        {
            // Contact fields are resolved by name through the PrivaNia field finder.
            return PrivaNia.FieldFinder.FindContactField((string)fieldName);
        }

        internal static object GetControlText(object control) => ((Control)control).Text;

        /// <summary>
        /// string.Concat treats null elements as empty, so {"a", null, "b"} gives "ab"; a null
        /// array throws ArgumentNullException.
        /// </summary>
        internal static object ConcatenateStrings(object parts)
        {
            return string.Concat((string[])parts);
        }

        /// <summary>
        /// Pumps the Windows message queue so the form can repaint during long QuickBooks calls;
        /// event handlers, including repeated button clicks, can run re-entrantly inside this call.
        /// </summary>
        internal static void ProcessPendingEvents()
        {
            Application.DoEvents();
        }

        /// <summary>
        /// First step of the QuickBooks sequence: OpenConnection must precede BeginSession, and
        /// teardown runs in reverse through EndQbSession and then CloseQbConnection.
        /// </summary>
        internal static void OpenQbConnection(object sessionManager, object appId, object appName) => ((IQBSessionManager)sessionManager).OpenConnection((string)appId, (string)appName);

        /// <summary>
        /// The company file string and ENOpenMode go straight to BeginSession; the session stays
        /// open until EndQbSession, so failure paths need to end it too.
        /// </summary>
        internal static void BeginQbSession(object sessionManager, object companyFile, ENOpenMode openMode) => ((IQBSessionManager)sessionManager).BeginSession((string)companyFile, openMode);

        /// <summary>
        /// Unlike the other session helpers, this casts to the concrete QBSessionManager class
        /// rather than IQBSessionManager, so an object that only implements the interface fails
        /// here.
        /// </summary>
        internal static object CreateMsgSetRequest(object sessionManager, short version)
        {
            return QBCore.NewQBMsgSetRequest((QBSessionManager)sessionManager, version);
        }

        internal static object GetMsgSetAttributes(object request) => ((IMsgSetRequest)request).Attributes;

        /// <summary>
        /// ENRqOnError decides whether QuickBooks keeps processing later requests in the set after
        /// one fails; it has to be set before ExecuteRequests.
        /// </summary>
        internal static void SetRequestOnError(object attributes, ENRqOnError onError) => ((IAttributesRqSet)attributes).OnError = onError;

        internal static object AppendItemSalesTaxQuery(object request) => ((IMsgSetRequest)request).AppendItemSalesTaxQueryRq();

        /// <summary>
        /// Sends every request appended to the set in one round trip; the returned response's
        /// ResponseList holds one response per appended request, in append order.
        /// </summary>
        internal static object ExecuteRequests(object sessionManager, object request) => ((IQBSessionManager)sessionManager).DoRequests((IMsgSetRequest)request);

        internal static object GetResponseList(object response) => ((IMsgSetResponse)response).ResponseList;

        /// <summary>
        /// Index is zero-based; the result goes to GetResponseDetail, and a null Detail makes the
        /// Count helpers below throw NullReferenceException.
        /// </summary>
        internal static object GetResponseAt(object responseList, int index) => ((IResponseList)responseList).GetAt(index);

        internal static object GetResponseDetail(object response) => ((IResponse)response).Detail;

        internal static int GetItemSalesTaxCount(object list) => ((IItemSalesTaxRetList)list).Count;

        internal static object GetItemSalesTaxAt(object list, int index) => ((IItemSalesTaxRetList)list).GetAt(index);

        internal static object GetComboBoxProperties(object comboBox) => ((ComboBoxEdit)comboBox).Properties;

        internal static object GetComboBoxItems(object properties) => ((RepositoryItemComboBox)properties).Items;

        internal static object GetItemSalesTaxName(object salesTax) => ((IItemSalesTaxRet)salesTax).Name;

        internal static object GetStringValue(object value) => ((IQBStringType)value).GetValue();

        internal static object GetItemSalesTaxRate(object salesTax) => ((IItemSalesTaxRet)salesTax).TaxRate;

        /// <summary>
        /// Returns the percent as a double; with GetItemSalesTaxName and ConcatenateFourStrings it
        /// can build a label, for example "Tax", " (", "7.5", "%)" giving "Tax (7.5%)".
        /// </summary>
        internal static double GetPercentValue(object value) => ((IQBPercentType)value).GetValue();

        internal static object ConcatenateFourStrings(object first, object second, object third, object fourth)
        {
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }

        /// <summary>
        /// Returns the new item's index in the DevExpress collection; this forwarder does no
        /// duplicate check.
        /// </summary>
        internal static int AddComboBoxItem(object items, object item) => ((ComboBoxItemCollection)items).Add(item);

        internal static void EndQbSession(object sessionManager) => ((IQBSessionManager)sessionManager).EndSession();

        internal static void CloseQbConnection(object sessionManager) => ((IQBSessionManager)sessionManager).CloseConnection();

        internal static object AppendSalesRepQuery(object request) => ((IMsgSetRequest)request).AppendSalesRepQueryRq();

        internal static int GetSalesRepCount(object list) => ((ISalesRepRetList)list).Count;

        internal static object GetSalesRepAt(object list, int index) => ((ISalesRepRetList)list).GetAt(index);

        internal static object GetSalesRepEntityRef(object salesRep) => ((ISalesRepRet)salesRep).SalesRepEntityRef;

        internal static object GetBaseRefFullName(object reference) => ((IQBBaseRef)reference).FullName;

        internal static object AppendTermsQuery(object request) => ((IMsgSetRequest)request).AppendTermsQueryRq();

        internal static int GetTermsCount(object list) => ((IORTermsRetList)list).Count;

        internal static object GetTermsAt(object list, int index) => ((IORTermsRetList)list).GetAt(index);

        /// <summary>
        /// A QBFC OR object carries one alternative and ortype names which one, so read
        /// GetDateDrivenTerms or GetStandardTerms according to it.
        /// </summary>
        internal static ENORTermsRet GetTermsRetType(object terms) => ((IORTermsRet)terms).ortype;

        internal static object GetDateDrivenTerms(object terms) => ((IORTermsRet)terms).DateDrivenTermsRet;

        internal static object GetDateDrivenTermsName(object terms) => ((IDateDrivenTermsRet)terms).Name;

        internal static object GetStandardTerms(object terms) => ((IORTermsRet)terms).StandardTermsRet;

        internal static object GetStandardTermsName(object terms) => ((IStandardTermsRet)terms).Name;

        internal static object AppendItemQuery(object request) => ((IMsgSetRequest)request).AppendItemQueryRq();

        internal static int GetItemRetCount(object list) => ((IORItemRetList)list).Count;

        internal static object GetItemRetAt(object list, int index) => ((IORItemRetList)list).GetAt(index);

        /// <summary>
        /// Same pattern for items: ortype selects which of the typed accessors below (service,
        /// non-inventory, payment, sales tax, other charge, discount, subtotal, inventory, sales
        /// tax group) holds the data.
        /// </summary>
        internal static ENORItemRet GetItemRetType(object item) => ((IORItemRet)item).ortype;

        internal static object GetItemServiceRet(object item) => ((IORItemRet)item).ItemServiceRet;

        /// <summary>
        /// Reaches a WinForms DataGridViewComboBoxColumn rather than a DevExpress control, so its
        /// items are added through AddGridCellItem, not AddComboBoxItem.
        /// </summary>
        internal static object GetGridColumnItems(object column) => ((DataGridViewComboBoxColumn)column).Items;

        /// <summary>
        /// Service and non-inventory items are read by FullName, which includes the parent path,
        /// while the other item kinds below are read by Name.
        /// </summary>
        internal static object GetItemServiceFullName(object item) => ((IItemServiceRet)item).FullName;

        internal static int AddGridCellItem(object items, object item) => ((DataGridViewComboBoxCell.ObjectCollection)items).Add(item);

        internal static object GetItemNonInventoryRet(object item) => ((IORItemRet)item).ItemNonInventoryRet;

        internal static object GetNonInventoryFullName(object item) => ((IItemNonInventoryRet)item).FullName;

        internal static object GetItemPaymentRet(object item) => ((IORItemRet)item).ItemPaymentRet;

        internal static object GetItemPaymentName(object item) => ((IItemPaymentRet)item).Name;

        internal static object GetItemSalesTaxLine(object item) => ((IORItemRet)item).ItemSalesTaxRet;

        internal static object GetItemOtherChargeRet(object item) => ((IORItemRet)item).ItemOtherChargeRet;

        internal static object GetOtherChargeName(object item) => ((IItemOtherChargeRet)item).Name;

        internal static object GetItemDiscountRet(object item) => ((IORItemRet)item).ItemDiscountRet;

        internal static object GetDiscountName(object item) => ((IItemDiscountRet)item).Name;

        internal static object GetItemSubtotalRet(object item) => ((IORItemRet)item).ItemSubtotalRet;

        internal static object GetSubtotalName(object item) => ((IItemSubtotalRet)item).Name;

        internal static object GetItemInventoryRet(object item) => ((IORItemRet)item).ItemInventoryRet;

        internal static object GetInventoryName(object item) => ((IItemInventoryRet)item).Name;

        internal static object GetItemSalesTaxGroupRet(object item) => ((IORItemRet)item).ItemSalesTaxGroupRet;

        internal static object GetSalesTaxGroupName(object item) => ((IItemSalesTaxGroupRet)item).Name;

        internal static object ConcatenateTwoStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        internal static object AppendCustomerMsgQuery(object request) => ((IMsgSetRequest)request).AppendCustomerMsgQueryRq();

        internal static int GetCustomerMsgCount(object list) => ((ICustomerMsgRetList)list).Count;

        internal static object GetCustomerMsgAt(object list, int index) => ((ICustomerMsgRetList)list).GetAt(index);

        internal static object GetCustomerMsgName(object message) => ((ICustomerMsgRet)message).Name;

        /// <summary>
        /// Appends an InvoiceAdd to the same request set; the returned object is filled through the
        /// reference, date and address helpers below before ExecuteRequests sends it.
        /// </summary>
        internal static object AppendInvoiceAdd(object request) => ((IMsgSetRequest)request).AppendInvoiceAddRq();

        internal static object GetInvoiceCustomerRef(object invoice) => ((IInvoiceAdd)invoice).CustomerRef;

        /// <summary>
        /// Chained as GetInvoiceCustomerRef, then GetBaseRefListId, then SetIdValue to point a
        /// reference at a QuickBooks ListID string.
        /// </summary>
        internal static object GetBaseRefListId(object reference) => ((IQBBaseRef)reference).ListID;

        internal static void SetIdValue(object id, object value) => ((IQBIDType)id).SetValue((string)value);

        internal static object GetInvoiceDueDate(object invoice) => ((IInvoiceAdd)invoice).DueDate;

        internal static DateTime GetDateEditValue(object dateEdit) => ((DateEdit)dateEdit).DateTime;

        /// <summary>
        /// Takes the value read by GetDateEditValue, for example for the DueDate and TxnDate
        /// objects from GetInvoiceDueDate and GetInvoiceTxnDate.
        /// </summary>
        internal static void SetDateValue(object date, DateTime value) => ((IQBDateType)date).SetValue(value);

        internal static object GetInvoiceTxnDate(object invoice) => ((IInvoiceAdd)invoice).TxnDate;

        /// <summary>
        /// Mirror of AreStringsEqual with the same null rules: null against "" counts as different.
        /// </summary>
        internal static bool AreStringsDifferent(object first, object second)
        {
            return (string)first != (string)second;
        }

        internal static object GetInvoiceShipAddress(object invoice) => ((IInvoiceAdd)invoice).ShipAddress;

        internal static object GetAddressLine1(object address) => ((IAddress)address).Addr1;

        /// <summary>
        /// Address lines follow one chain: GetInvoiceShipAddress or GetInvoiceBillAddress, then a
        /// line getter, then SetStringValue with the control's text.
        /// </summary>
        internal static void SetStringValue(object text, object value) => ((IQBStringType)text).SetValue((string)value);

        internal static object GetAddressLine2(object address) => ((IAddress)address).Addr2;

        internal static object GetAddressLine3(object address) => ((IAddress)address).Addr3;

        internal static object GetAddressLine4(object address) => ((IAddress)address).Addr4;

        internal static object GetAddressCity(object address) => ((IAddress)address).City;

        internal static object GetAddressState(object address) => ((IAddress)address).State;

        internal static object GetAddressPostalCode(object address) => ((IAddress)address).PostalCode;

        internal static object GetInvoiceBillAddress(object invoice) => ((IInvoiceAdd)invoice).BillAddress;

        internal static object GetInvoicePoNumber(object invoice) => ((IInvoiceAdd)invoice).PONumber;

        internal static object GetInvoiceSalesRepRef(object invoice) => ((IInvoiceAdd)invoice).SalesRepRef;

        /// <summary>
        /// The ListID read here through GetIdValue can be copied into the ListID of
        /// GetInvoiceSalesRepRef with SetIdValue; GetItemSalesTaxListId plays the same role for
        /// ItemSalesTaxRef.
        /// </summary>
        internal static object GetSalesRepListId(object salesRep) => ((ISalesRepRet)salesRep).ListID;

        internal static object GetIdValue(object id) => ((IQBIDType)id).GetValue();

        internal static object GetInvoiceItemSalesTaxRef(object invoice) => ((IInvoiceAdd)invoice).ItemSalesTaxRef;

        internal static object GetItemSalesTaxListId(object salesTax) => ((IItemSalesTaxRet)salesTax).ListID;

        internal static object GetInvoiceTermsRef(object invoice) => ((IInvoiceAdd)invoice).TermsRef;

        internal static object GetInvoiceCustomerMsgRef(object invoice) => ((IInvoiceAdd)invoice).CustomerMsgRef;

        /// <summary>
        /// Invoice lines are appended to this returned list rather than assigned as a property.
        /// </summary>
        internal static object GetInvoiceLineAddList(object invoice) => ((IInvoiceAdd)invoice).ORInvoiceLineAddList;
    }
}
