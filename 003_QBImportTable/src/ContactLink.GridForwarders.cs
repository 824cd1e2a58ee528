/*
 * Static helpers that take their arguments as object, cast each one to a concrete ADO.NET,
 * WinForms, DevExpress, Act framework or QBFC type, and forward a single member access or call.
 * Callers can pass values through as object and get the result back the same way. An argument of
 * the wrong runtime type throws InvalidCastException at the cast. A null argument passes the cast
 * but fails on the member access. AddGridRow is the only instance member, and no helper keeps
 * state, so any order of calls comes only from the wrapped APIs, such as creating a row before
 * adding it or converting a point before hit-testing it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework;
using Act.Framework.Lookups;
using Act.Shared.Collections;
using Act.Shared.Diagnostics;
using Keystroke.InteropQBFC8;
using Act.UI;
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using DevExpress.Utils;
using PrivaNia;
using Act.Framework.MutableEntities;

namespace QBImportTable
{
	public partial class ContactLink : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Returns the live row collection, not a copy; GetDataRowAt and AddDataRow cast it back to
		/// DataRowCollection.
		/// </summary>
		internal static object GetDataTableRows(object table) => ((DataTable)table).Rows;

		/// <summary>
		/// An index outside 0 to Count minus 1 throws; GetDataCollectionCount gives the bound.
		/// </summary>
		internal static object GetDataRowAt(object rows, int index) => ((DataRowCollection)rows)[index];

		/// <summary>
		/// Writes by column ordinal, so the value must suit that column's DataType or the DataRow
		/// setter throws.
		/// </summary>
		internal static void SetDataRowValue(object row, int index, object value) => ((DataRow)row)[index] = value;

		/// <summary>
		/// Returns -1 when the character is absent, which SubstringOf rejects as a start or length,
		/// so check the result first.
		/// </summary>
		internal static int FindCharIndex(object text, char value) => ((string)text).IndexOf(value);

		/// <summary>
		/// For example, "Smith, John" gives 5 from FindCharIndex with ','; SubstringOf(text, 0, 5)
		/// then yields "Smith". If start plus length runs past the end, it throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		internal static object SubstringOf(object text, int start, int length) => ((string)text).Substring(start, length);

		internal static int GetStringLength(object text) => ((string)text).Length;

		/// <summary>
		/// string.Concat treats a null part as empty, so ("A", null, "B") gives "AB" rather than
		/// throwing.
		/// </summary>
		internal static object ConcatThreeStrings(object first, object second, object third)
		{
			return string.Concat((string)first, (string)second, (string)third);
		}

		internal static int GetAccountCacheCount(object list) => ((List<QBAccountCache>)list).Count;

		/// <summary>
		/// Passes the text to FieldFinder.CompFed unchanged and returns its result as object.
		/// </summary>
		internal static object FindCompanyFieldByName(object text)
		{
			return FieldFinder.CompFed((string)text);
		}

		internal static object GetFrameworkCompanies(object framework) => ((ActFramework)framework).Companies;

		/// <summary>
		/// The sort array is passed straight to CompanyManager.GetCompanies, which uses it to order
		/// the returned CompanyList.
		/// </summary>
		internal static object GetCompaniesSorted(object manager, object sort) => ((CompanyManager)manager).GetCompanies((SortCriteria[])sort);

		internal static object GetCompanyAt(object list, int index) => ((CompanyList)list)[index];

		internal static object GetActCompanyName(object company) => ((Act.Framework.Companies.Company)company).Name;

		/// <summary>
		/// ToUpper uses the current culture, so results can differ between machine locales.
		/// </summary>
		internal static object ToUpperText(object text) => ((string)text).ToUpper();

		internal static object GetGridRowAt(object rows, int index) => ((DataGridViewRowCollection)rows)[index];

		internal static object GetGridRowCells(object row) => ((DataGridViewRow)row).Cells;

		internal static object GetGridCellAt(object cells, int index) => ((DataGridViewCellCollection)cells)[index];

		internal static void SetGridCellValue(object cell, object value) => ((DataGridViewCell)cell).Value = value;

		/// <summary>
		/// Looks the cell up by column name; a name with no matching column throws.
		/// </summary>
		internal static object GetGridCellByName(object cells, object name) => ((DataGridViewCellCollection)cells)[(string)name];

		/// <summary>
		/// Unlike every other helper here, this one is an instance member. It returns the index of
		/// the new row, and the values fill the cells in column order.
		/// </summary>
		internal int AddGridRow(object rows, object values) => ((DataGridViewRowCollection)rows).Add((object[])values);

		internal static object GetTableColumns(object table) => ((DataTable)table).Columns;

		/// <summary>
		/// Adding by name alone gives a column of DataType string, and the new DataColumn is
		/// returned.
		/// </summary>
		internal static object AddTableColumn(object columns, object name) => ((DataColumnCollection)columns).Add((string)name);

		/// <summary>
		/// The new row has the table's schema but is detached until AddDataRow adds it to the same
		/// table's Rows.
		/// </summary>
		internal static object CreateTableRow(object table) => ((DataTable)table).NewRow();

		internal static void AddDataRow(object rows, object row) => ((DataRowCollection)rows).Add((DataRow)row);

		internal static object GetRowItemAt(object row, int index) => ((DataRow)row)[index];

		internal static object GetContactsById(object manager, object sort, object ids) => ((ContactManager)manager).GetContactsByID((SortCriteria[])sort, (Guid[])ids);

		/// <summary>
		/// Call this after changing fields, for example through SetPropertyDescriptorValue, so the
		/// edits are applied to the entity.
		/// </summary>
		internal static void UpdateMutableEntity(object entity) => ((MutableEntity)entity).Update();

		internal static void SetPropertyDescriptorValue(object descriptor, object component, object value) => ((PropertyDescriptor)descriptor).SetValue(component, value);

		internal static object GetGridCellValue(object cell) => ((DataGridViewCell)cell).Value;

		internal static object GetCompaniesById(object manager, object sort, object ids) => ((CompanyManager)manager).GetCompaniesByID((SortCriteria[])sort, (Guid[])ids);

		internal static object GetCompanyContacts(object company, object sort) => ((Act.Framework.Companies.Company)company).GetContacts((SortCriteria[])sort);

		/// <summary>
		/// RowIndex is -1 when the event comes from the column header row, so check it before using
		/// it as an index.
		/// </summary>
		internal static int GetCellEventRowIndex(object args) => ((DataGridViewCellEventArgs)args).RowIndex;

		internal static void SetFormStartPosition(object form, FormStartPosition position) => ((Form)form).StartPosition = position;

		/// <summary>
		/// Blocks until the form closes. A form shown modally is not disposed on close, so
		/// DisposeComponent should follow.
		/// </summary>
		internal static DialogResult ShowFormDialog(object form) => ((Form)form).ShowDialog();

		internal static void DisposeComponent(object component) => ((Component)component).Dispose();

		/// <summary>
		/// InternalDataCollectionBase is the common base of DataRowCollection and
		/// DataColumnCollection, so this one count serves both.
		/// </summary>
		internal static int GetDataCollectionCount(object collection) => ((InternalDataCollectionBase)collection).Count;

		internal static object GetSelectedGridRows(object grid) => ((DataGridView)grid).SelectedRows;

		internal static object GetSelectedRowAt(object rows, int index) => ((DataGridViewSelectedRowCollection)rows)[index];

		/// <summary>
		/// Must be balanced by ResumeControlLayout on the same control, or pending layout is held
		/// back.
		/// </summary>
		internal static void SuspendControlLayout(object control) => ((Control)control).SuspendLayout();

		/// <summary>
		/// Reading Handle creates the window handle if the control does not have one yet.
		/// </summary>
		internal static IntPtr GetControlHandle(object control) => ((Control)control).Handle;

		internal static object GetGridColumns(object grid) => ((DataGridView)grid).Columns;

		internal static object GetGridColumnAt(object columns, int index) => ((DataGridViewColumnCollection)columns)[index];

		/// <summary>
		/// Sorts rows by that column's values in the given direction; GetGridColumnAt supplies the
		/// column.
		/// </summary>
		internal static void SortGridByColumn(object grid, object column, ListSortDirection direction) => ((DataGridView)grid).Sort((DataGridViewColumn)column, direction);

		internal static void RefreshControl(object control) => ((Control)control).Refresh();

		internal static void ResumeControlLayout(object control) => ((Control)control).ResumeLayout();

		internal static int GetGridRowCount(object rows) => ((DataGridViewRowCollection)rows).Count;

		internal static void CloseForm(object form) => ((Form)form).Close();

		internal static object GetCustomerBillAddress(object customer) => ((ICustomerRet)customer).BillAddress;

		internal static object GetAddressLine1(object address) => ((IAddress)address).Addr1;

		internal static object GetAddressCity(object address) => ((IAddress)address).City;

		internal static object GetAddressState(object address) => ((IAddress)address).State;

		internal static object GetContactFieldDescriptors(object manager) => ((ContactManager)manager).GetContactFieldDescriptors();

		internal static object GetDescriptorDisplayName(object descriptor) => ((MemberDescriptor)descriptor).DisplayName;

		internal static object GetComboBoxProperties(object comboBox) => ((DevExpress.XtraEditors.ComboBoxEdit)comboBox).Properties;

		internal static object GetComboBoxItems(object properties) => ((RepositoryItemComboBox)properties).Items;

		internal static void AddComboBoxItems(object items, object values) => ((DevExpress.XtraEditors.Controls.ComboBoxItemCollection)items).AddRange((object[])values);

		internal static void SetComboBoxSorted(object properties, bool sorted) => ((RepositoryItemComboBox)properties).Sorted = sorted;

		internal static object GetCompanyFieldDescriptors(object manager) => ((CompanyManager)manager).GetCompanyFieldDescriptors();

		/// <summary>
		/// Same effect as DisposeComponent; both call Component.Dispose.
		/// </summary>
		internal static void ReleaseComponent(object component) => ((Component)component).Dispose();

		internal static object ConcatFourStrings(object first, object second, object third, object fourth)
		{
			return string.Concat((string)first, (string)second, (string)third, (string)fourth);
		}

		internal static object GetCustomerListMaxReturned(object filter) => ((ICustomerListFilter)filter).MaxReturned;

		internal static void SetIntTypeValue(object intType, int value) => ((IQBIntType)intType).SetValue(value);

		internal static object GetCustomerTypeRef(object customer) => ((ICustomerRet)customer).CustomerTypeRef;

		internal static object GetBaseRefFullName(object baseRef) => ((IQBBaseRef)baseRef).FullName;

		/// <summary>
		/// The match is ordinal and case-sensitive, so pass both strings through ToUpperText for a
		/// case-insensitive test. A null value throws ArgumentNullException.
		/// </summary>
		internal static bool StringContains(object text, object value) => ((string)text).Contains((string)value);

		internal static object GetCustomerFirstName(object customer) => ((ICustomerRet)customer).FirstName;

		internal static object GetCustomerLastName(object customer) => ((ICustomerRet)customer).LastName;

		internal static object CreateContactRecord(object manager) => ((ContactManager)manager).CreateContact();

		internal static void SetContactFullName(object contact, object name) => ((Contact)contact).FullName = (string)name;

		internal static void SetContactCompany(object contact, object company) => ((Contact)contact).Company = (string)company;

		internal static object GetAddressLine2(object address) => ((IAddress)address).Addr2;

		internal static object GetShipAddressBlock(object customer) => ((ICustomerRet)customer).ShipAddressBlock;

		internal static object GetAddressBlockLine1(object block) => ((IAddressBlock)block).Addr1;

		/// <summary>
		/// On Windows this is "\r\n", used to join address lines into one multi-line string.
		/// </summary>
		internal static object GetNewLineText()
		{
			return Environment.NewLine;
		}

		internal static object GetAddressBlockLine2(object block) => ((IAddressBlock)block).Addr2;

		internal static object GetAddressBlockLine3(object block) => ((IAddressBlock)block).Addr3;

		internal static object GetAddressBlockLine4(object block) => ((IAddressBlock)block).Addr4;

		internal static object GetAddressBlockLine5(object block) => ((IAddressBlock)block).Addr5;

		/// <summary>
		/// Null elements count as empty strings, but a null array throws.
		/// </summary>
		internal static object ConcatStringArray(object values)
		{
			return string.Concat((string[])values);
		}

		internal static object GetAddressLine3(object address) => ((IAddress)address).Addr3;

		internal static object GetAddressLine4(object address) => ((IAddress)address).Addr4;

		internal static object GetAddressLine5(object address) => ((IAddress)address).Addr5;

		internal static object GetAddressPostalCode(object address) => ((IAddress)address).PostalCode;

		internal static object GetAddressCountry(object address) => ((IAddress)address).Country;

		internal static object GetCustomerAltPhone(object customer) => ((ICustomerRet)customer).AltPhone;

		internal static object GetCustomerFax(object customer) => ((ICustomerRet)customer).Fax;

		internal static object GetCustomerTermsRef(object customer) => ((ICustomerRet)customer).TermsRef;

		internal static object GetCustomerSalesRepRef(object customer) => ((ICustomerRet)customer).SalesRepRef;

		internal static object GetFrameworkLookups(object framework) => ((ActFramework)framework).Lookups;

		/// <summary>
		/// The first step of a contact lookup. A field descriptor becomes a criteria column, the
		/// built Criteria array goes to LookupContactsReplace, and GetLookupContacts reads the
		/// contacts from the resulting lookup.
		/// </summary>
		internal static object GetCriteriaColumn(object manager, object descriptor) => ((LookupManager)manager).GetCriteriaColumn((ContactFieldDescriptor)descriptor);

		/// <summary>
		/// Both flags are passed through unchanged to LookupManager.LookupContactsReplace.
		/// </summary>
		internal static object LookupContactsReplace(object manager, object criteria, bool first, bool second) => ((LookupManager)manager).LookupContactsReplace((Criteria[])criteria, first, second);

		internal static object GetLookupContacts(object lookup, object sort) => ((ContactLookup)lookup).GetContacts((SortCriteria[])sort);

		internal static object GetNameFilterValue(object filter) => ((IORNameFilter)filter).NameFilter;

		internal static object GetNameFilterName(object filter) => ((INameFilter)filter).Name;

		internal static object GetNameMatchCriterion(object filter) => ((INameFilter)filter).MatchCriterion;

		internal static void SetMatchCriterionValue(object criterionType, ENMatchCriterion value) => ((IQBENMatchCriterionType)criterionType).SetValue(value);

		internal static object GetResponseStatusMessage(object response) => ((IResponse)response).StatusMessage;

		/// <summary>
		/// Control.MousePosition is in screen coordinates, so pass it through ToClientPoint on the
		/// grid control before CalcGridHitInfo.
		/// </summary>
		internal static Point GetMousePosition()
		{
			return Control.MousePosition;
		}

		internal static Point ToClientPoint(object control, Point point) => ((Control)control).PointToClient(point);

		/// <summary>
		/// CalcHitInfo expects a point relative to the grid control. A screen point gives the wrong
		/// row or none.
		/// </summary>
		internal static object CalcGridHitInfo(object view, Point point) => ((GridView)view).CalcHitInfo(point);

		internal static bool IsHitInRow(object hitInfo) => ((DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo)hitInfo).InRow;

		internal static bool IsHitInRowCell(object hitInfo) => ((DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo)hitInfo).InRowCell;

		internal static object GetHitInfoColumn(object hitInfo) => ((DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo)hitInfo).Column;

		/// <summary>
		/// Use the handle only after IsHitInRow is true; outside a row it does not refer to a data
		/// row.
		/// </summary>
		internal static int GetHitInfoRowHandle(object hitInfo) => ((DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo)hitInfo).RowHandle;

		internal static void DisposeResource(object resource) => ((IDisposable)resource).Dispose();

		/// <summary>
		/// Dispose(bool) is usually protected. This static helper is declared inside ContactLink,
		/// so it can reach that member on any ContactLink instance.
		/// </summary>
		internal static void DisposeForm(object form, bool disposing) => ((ContactLink)form).Dispose(disposing);

		/// <summary>
		/// Under the ISupportInitialize contract, each BeginInit needs a matching EndInit before
		/// the component applies its settings.
		/// </summary>
		internal static void BeginInitComponent(object component) => ((ISupportInitialize)component).BeginInit();

		internal static object GetCheckEditProperties(object checkEdit) => ((DevExpress.XtraEditors.CheckEdit)checkEdit).Properties;

		internal static object GetTextEditProperties(object textEdit) => ((DevExpress.XtraEditors.TextEdit)textEdit).Properties;

		/// <summary>
		/// Same effect as SuspendControlLayout, but the argument must be an XtraForm.
		/// </summary>
		internal static void SuspendFormLayout(object form) => ((DevExpress.XtraEditors.XtraForm)form).SuspendLayout();

		internal static void SetControlAnchor(object control, AnchorStyles anchor) => ((Control)control).Anchor = anchor;

		internal static void SetControlLocation(object control, Point location) => ((Control)control).Location = location;

		internal static void SetControlName(object control, object name) => ((Control)control).Name = (string)name;

		/// <summary>
		/// The page should belong to this tab control's pages for the selection to apply.
		/// </summary>
		internal static void SetSelectedTabPage(object tabControl, object page) => ((DevExpress.XtraTab.XtraTabControl)tabControl).SelectedTabPage = (DevExpress.XtraTab.XtraTabPage)page;
	}
}
