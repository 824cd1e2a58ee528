/*
 * Static forwarders that take their operands as object, cast them to the concrete WinForms, text
 * I/O, Act or QuickBooks SDK type, and make one call or property access on it. A wrong runtime
 * type throws InvalidCastException at the cast, before the target member runs. The QuickBooks
 * wrappers follow the SDK's session order: OpenSessionConnection, BeginQBSession,
 * CreateMsgSetRequest, request setup, DoSessionRequests, then EndQBSession before
 * CloseSessionConnection. Reading a response goes GetResponseList, GetResponseAt,
 * GetResponseDetail, then per-vendor getters unwrapped by GetIdValue or GetStringValue. The Act
 * wrappers read and write entity fields through PropertyDescriptor objects, and
 * UpdateMutableEntity persists the changes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using Act.UI;
using Keystroke.InteropQBFC8;

using PrivaNia;

namespace QBImportTable
{
	public partial class VendorLink : XtraForm
	{
		internal static object GetFolderPath(Environment.SpecialFolder folder)
		{
			return Environment.GetFolderPath(folder);
		}

		/// <summary>
		/// Path.Combine joins with a separator, so "C:\a" and "b.txt" give "C:\a\b.txt"; if second
		/// is rooted, first is dropped and second is returned.
		/// </summary>
		internal static object CombinePaths(object first, object second)
		{
			return Path.Combine((string)first, (string)second);
		}

		internal static bool IsRadioChecked(object radio)
		{
			return ((RadioButton)radio).Checked;
		}

		internal static void WriteTextLine(object writer, object line)
		{
			((TextWriter)writer).WriteLine((string)line);
		}

		internal static object GetControlText(object control)
		{
			return ((Control)control).Text;
		}

		internal static void CloseWriter(object writer)
		{
			((TextWriter)writer).Close();
		}

		internal static object ReadTextLine(object reader)
		{
			// Returns null once the reader is at end of input, so callers looping on this must
			// test for null.
			return ((TextReader)reader).ReadLine();
		}

		internal static object ReplaceText(object text, object oldValue, object newValue)
		{
			// An empty oldValue throws ArgumentException and a null one throws
			// ArgumentNullException; a null text throws NullReferenceException.
			return ((string)text).Replace((string)oldValue, (string)newValue);
		}

		internal static bool AreStringsEqual(object first, object second)
		{
			// String equality compares by value and ordinally; two nulls compare equal, and a null
			// against "" does not.
			return (string)first == (string)second;
		}

		internal static void SetRadioChecked(object radio, bool value)
		{
			((RadioButton)radio).Checked = value;
		}

		internal static void SetControlText(object control, object text)
		{
			((Control)control).Text = (string)text;
		}

		internal static void CloseReader(object reader)
		{
			((TextReader)reader).Close();
		}

		internal static object GetGridRows(object grid)
		{
			return ((DataGridView)grid).Rows;
		}

		internal static void ClearGridRows(object rows)
		{
			((DataGridViewRowCollection)rows).Clear();
		}

		/// <summary>
		/// Pair with ResumeControlLayout on the same control, otherwise layout stays suspended and
		/// child positions are not recalculated.
		/// </summary>
		internal static void SuspendControlLayout(object control)
		{
			((Control)control).SuspendLayout();
		}

		internal static IntPtr GetControlHandle(object control)
		{
			// Reading Handle creates the native window if it does not exist yet.
			return ((Control)control).Handle;
		}

		internal static object GetGridColumns(object grid)
		{
			return ((DataGridView)grid).Columns;
		}

		internal static object GetGridColumnAt(object columns, int index)
		{
			return ((DataGridViewColumnCollection)columns)[index];
		}

		internal static void SortGridByColumn(object grid, object column, ListSortDirection direction)
		{
			((DataGridView)grid).Sort((DataGridViewColumn)column, direction);
		}

		internal static void ResumeControlLayout(object control)
		{
			((Control)control).ResumeLayout();
		}

		internal static void RedrawControl(object control)
		{
			((Control)control).Refresh();
		}

		internal static void ProcessPendingEvents()
		{
			// Pumps queued window messages, so UI event handlers can run reentrantly in the middle
			// of the caller's work.
			Application.DoEvents();
		}

		internal static object FindContactFieldByName(object fieldName)
		{
			// Forwards the name to FieldFinder.FindContactField; the company counterpart below
			// uses FieldFinder.CompFed instead.
			return FieldFinder.FindContactField((string)fieldName);
		}

		internal static object GetActFramework(object application)
		{
			return ((ActApplication)application).ActFramework;
		}

		internal static object GetContactsManager(object framework)
		{
			return ((ActFramework)framework).Contacts;
		}

		internal static object FetchSortedContacts(object manager, object sortCriteria)
		{
			return ((ContactManager)manager).GetContacts((SortCriteria[])sortCriteria);
		}

		internal static object GetApplicationState(object application)
		{
			return ((ActApplication)application).ApplicationState;
		}

		internal static object GetCurrentContactList(object state)
		{
			return ((ActApplicationState)state).CurrentContactList;
		}

		/// <summary>
		/// The list must really be a DataList&lt;IData&gt;, or the cast throws.
		/// </summary>
		internal static int GetDataCount(object list)
		{
			return ((DataList<IData>)list).Count;
		}

		internal static object ConcatStrings(object first, object second)
		{
			return string.Concat((string)first, (string)second);
		}

		internal static object FormatText(object format, object arg0, object arg1)
		{
			// The format uses placeholders {0} and {1}; "{0} - {1}" with "A" and "B" gives "A -
			// B".
			return string.Format((string)format, arg0, arg1);
		}

		internal static object GetContactAt(object list, int index)
		{
			return ((ContactList)list)[index];
		}

		internal static object GetDescriptorValue(object descriptor, object component)
		{
			// Reads the field that the descriptor names from the given Act entity;
			// SetDescriptorValue writes it back the same way.
			return ((PropertyDescriptor)descriptor).GetValue(component);
		}

		internal static bool AreStringsDifferent(object first, object second)
		{
			return (string)first != (string)second;
		}

		internal static object GetContactCompany(object contact)
		{
			return ((Contact)contact).Company;
		}

		internal static object GetContactFullName(object contact)
		{
			return ((Contact)contact).FullName;
		}

		/// <summary>
		/// The Guid read here is the kind of value FetchContactsById and FetchCompaniesById take in
		/// their id arrays.
		/// </summary>
		internal static Guid GetEntityId(object entity)
		{
			return ((Entity)entity).ID;
		}

		internal static void OpenSessionConnection(object sessionManager, object appId, object appName)
		{
			((IQBSessionManager)sessionManager).OpenConnection((string)appId, (string)appName);
		}

		internal static void BeginQBSession(object sessionManager, object fileName, ENOpenMode openMode)
		{
			((IQBSessionManager)sessionManager).BeginSession((string)fileName, openMode);
		}

		internal static object CreateMsgSetRequest(object sessionManager, short Version)
		{
			// The cast is to the concrete QBSessionManager class, not the interface used by the
			// other session wrappers; Version is passed through unchanged.
			return QBCore.NewQBMsgSetRequest((QBSessionManager)sessionManager, Version);
		}

		internal static object GetRequestAttributes(object request)
		{
			return ((IMsgSetRequest)request).Attributes;
		}

		/// <summary>
		/// The ENRqOnError value decides whether the remaining requests in the message set still
		/// run after one of them fails.
		/// </summary>
		internal static void SetRequestOnError(object attributes, ENRqOnError onError)
		{
			((IAttributesRqSet)attributes).OnError = onError;
		}

		internal static object AppendVendorQuery(object request)
		{
			return ((IMsgSetRequest)request).AppendVendorQueryRq();
		}

		internal static object GetVendorListQuery(object query)
		{
			return ((IVendorQuery)query).ORVendorListQuery;
		}

		internal static object GetVendorListFilter(object listQuery)
		{
			return ((IORVendorListQuery)listQuery).VendorListFilter;
		}

		/// <summary>
		/// Returns the filter's date object, which SetDateTimeValue then fills; the to-date works
		/// the same way.
		/// </summary>
		internal static object GetFromModifiedDate(object filter)
		{
			return ((IVendorListFilter)filter).FromModifiedDate;
		}

		internal static DateTime ParseDateTime(object text)
		{
			// Parsing follows the current culture and throws FormatException on text it cannot
			// read.
			return DateTime.Parse((string)text);
		}

		/// <summary>
		/// asDateOnly is handed to the SDK's SetValue unchanged, alongside the DateTime.
		/// </summary>
		internal static void SetDateTimeValue(object dateTime, DateTime value, bool asDateOnly)
		{
			((IQBDateTimeType)dateTime).SetValue(value, asDateOnly);
		}

		internal static object GetToModifiedDate(object filter)
		{
			return ((IVendorListFilter)filter).ToModifiedDate;
		}

		internal static DateTime GetCurrentDateTime()
		{
			return DateTime.Now;
		}

		internal static object DoSessionRequests(object sessionManager, object request)
		{
			// Sends the whole message set over the open session and blocks until QuickBooks
			// returns the response set.
			return ((IQBSessionManager)sessionManager).DoRequests((IMsgSetRequest)request);
		}

		internal static object GetResponseList(object response)
		{
			return ((IMsgSetResponse)response).ResponseList;
		}

		/// <summary>
		/// Must run before CloseSessionConnection, since the session lives inside the open
		/// connection.
		/// </summary>
		internal static void EndQBSession(object sessionManager)
		{
			((IQBSessionManager)sessionManager).EndSession();
		}

		internal static void CloseSessionConnection(object sessionManager)
		{
			((IQBSessionManager)sessionManager).CloseConnection();
		}

		internal static object GetResponseAt(object responseList, int index)
		{
			return ((IResponseList)responseList).GetAt(index);
		}

		internal static object GetResponseDetail(object response)
		{
			// Detail is untyped; for a vendor query it is what GetVendorRetCount and
			// GetVendorRetAt cast to IVendorRetList.
			return ((IResponse)response).Detail;
		}

		internal static object GetResponseType(object response)
		{
			return ((IResponse)response).Type;
		}

		internal static short GetResponseTypeCode(object responseType)
		{
			// The short code tells which response type came back before Detail is cast to a
			// specific list type.
			return ((IResponseType)responseType).GetValue();
		}

		internal static int GetVendorRetCount(object vendorList)
		{
			return ((IVendorRetList)vendorList).Count;
		}

		internal static int GetResponseCount(object responseList)
		{
			return ((IResponseList)responseList).Count;
		}

		internal static object GetVendorRetAt(object vendorList, int index)
		{
			return ((IVendorRetList)vendorList).GetAt(index);
		}

		internal static object GetVendorListId(object vendor)
		{
			return ((IVendorRet)vendor).ListID;
		}

		internal static object GetIdValue(object id)
		{
			return ((IQBIDType)id).GetValue();
		}

		internal static object GetVendorName(object vendor)
		{
			return ((IVendorRet)vendor).Name;
		}

		/// <summary>
		/// Optional elements absent from a QuickBooks response come back null, so the element
		/// should be null-checked before it is unwrapped here.
		/// </summary>
		internal static object GetStringValue(object value)
		{
			return ((IQBStringType)value).GetValue();
		}

		internal static object GetVendorContact(object vendor)
		{
			return ((IVendorRet)vendor).Contact;
		}

		internal static object GetVendorCompanyName(object vendor)
		{
			return ((IVendorRet)vendor).CompanyName;
		}

		internal static object GetVendorAccountNumber(object vendor)
		{
			return ((IVendorRet)vendor).AccountNumber;
		}

		internal static object GetVendorPhone(object vendor)
		{
			return ((IVendorRet)vendor).Phone;
		}

		internal static object GetVendorEmail(object vendor)
		{
			return ((IVendorRet)vendor).Email;
		}

		internal static object ToUpperText(object text)
		{
			// Upper-casing uses the current culture's rules.
			return ((string)text).ToUpper();
		}

		internal static object GetGridRowAt(object rows, int index)
		{
			return ((DataGridViewRowCollection)rows)[index];
		}

		internal static object GetRowCells(object row)
		{
			return ((DataGridViewRow)row).Cells;
		}

		internal static object GetCellAt(object cells, int index)
		{
			return ((DataGridViewCellCollection)cells)[index];
		}

		internal static void SetCellValue(object cell, object value)
		{
			((DataGridViewCell)cell).Value = value;
		}

		internal static object FindCompanyFieldByName(object fieldName)
		{
			return FieldFinder.CompFed((string)fieldName);
		}

		internal static object GetCompaniesManager(object framework)
		{
			return ((ActFramework)framework).Companies;
		}

		internal static object FetchSortedCompanies(object manager, object sortCriteria)
		{
			return ((CompanyManager)manager).GetCompanies((SortCriteria[])sortCriteria);
		}

		internal static object GetCompanyAt(object list, int index)
		{
			return ((CompanyList)list)[index];
		}

		internal static object GetCompanyName(object company)
		{
			return ((Act.Framework.Companies.Company)company).Name;
		}

		internal static object GetCellByName(object cells, object columnName)
		{
			// Looks the cell up by column name and throws ArgumentException if the grid has no
			// column with that name.
			return ((DataGridViewCellCollection)cells)[(string)columnName];
		}

		internal static int AddGridRow(object rows, object values)
		{
			// Adds one row from the value array, in column order, and returns the new row's index.
			return ((DataGridViewRowCollection)rows).Add((object[])values);
		}

		internal static object GetCellValue(object cell)
		{
			return ((DataGridViewCell)cell).Value;
		}

		internal static object FetchContactsById(object manager, object sortCriteria, object ids)
		{
			return ((ContactManager)manager).GetContactsByID((SortCriteria[])sortCriteria, (Guid[])ids);
		}

		/// <summary>
		/// Saves the entity's pending field changes to the Act database.
		/// </summary>
		internal static void UpdateMutableEntity(object entity)
		{
			((MutableEntity)entity).Update();
		}

		internal static void SetDescriptorValue(object descriptor, object component, object value)
		{
			((PropertyDescriptor)descriptor).SetValue(component, value);
		}

		internal static object FetchCompaniesById(object manager, object sortCriteria, object ids)
		{
			return ((CompanyManager)manager).GetCompaniesByID((SortCriteria[])sortCriteria, (Guid[])ids);
		}

		internal static object FetchCompanyContacts(object company, object sortCriteria)
		{
			return ((Act.Framework.Companies.Company)company).GetContacts((SortCriteria[])sortCriteria);
		}

		internal static int GetEventRowIndex(object args)
		{
			// RowIndex is -1 when the event comes from the column header row.
			return ((DataGridViewCellEventArgs)args).RowIndex;
		}

		internal static object GetVendorAddress(object vendor)
		{
			return ((IVendorRet)vendor).VendorAddress;
		}

		internal static object GetAddressLine1(object address)
		{
			return ((IAddress)address).Addr1;
		}

		internal static object GetAddressCity(object address)
		{
			return ((IAddress)address).City;
		}

		internal static object GetAddressState(object address)
		{
			return ((IAddress)address).State;
		}

		internal static void SetControlVisible(object control, bool visible)
		{
			((Control)control).Visible = visible;
		}

		internal static int GetGridRowCount(object rows)
		{
			return ((DataGridViewRowCollection)rows).Count;
		}

		internal static object GetSelectedRows(object grid)
		{
			return ((DataGridView)grid).SelectedRows;
		}

		internal static object GetSelectedRowAt(object selectedRows, int index)
		{
			return ((DataGridViewSelectedRowCollection)selectedRows)[index];
		}

		internal static void CloseForm(object form)
		{
			((Form)form).Close();
		}

		internal static object GetContactFieldList(object manager)
		{
			return ((ContactManager)manager).GetContactFieldDescriptors();
		}

		/// <summary>
		/// The display name can label a field for the user while the descriptor itself is kept for
		/// reading and writing values.
		/// </summary>
		internal static object GetDescriptorDisplayName(object descriptor)
		{
			return ((MemberDescriptor)descriptor).DisplayName;
		}

		internal static object GetComboBoxProperties(object comboBox)
		{
			return ((ComboBoxEdit)comboBox).Properties;
		}

		internal static object GetComboBoxItems(object properties)
		{
			return ((RepositoryItemComboBox)properties).Items;
		}

		/// <summary>
		/// Adds every element of the array as one combo-box item.
		/// </summary>
		internal static void AddComboBoxItems(object items, object values)
		{
			((ComboBoxItemCollection)items).AddRange((object[])values);
		}

		internal static void SetComboBoxSorted(object properties, bool sorted)
		{
			((RepositoryItemComboBox)properties).Sorted = sorted;
		}

		internal static object GetCompanyFieldList(object manager)
		{
			return ((CompanyManager)manager).GetCompanyFieldDescriptors();
		}

		internal static DialogResult ShowMessage(object text)
		{
			// Shows a modal box with only an OK button, so the result is OK once the user closes
			// it.
			return MessageBox.Show((string)text);
		}

		internal static object CreateNewContact(object manager)
		{
			// Returns a new contact from the manager; its fields can then be set and saved through
			// UpdateMutableEntity.
			return ((ContactManager)manager).CreateContact();
		}

		internal static void SetContactFullName(object contact, object fullName)
		{
			((Contact)contact).FullName = (string)fullName;
		}

		internal static void SetContactCompany(object contact, object company)
		{
			((Contact)contact).Company = (string)company;
		}

		internal static object GetAddressLine2(object address)
		{
			return ((IAddress)address).Addr2;
		}
	}
}
