/*
 * Static helpers for the QBItemTab control that each take their receiver and arguments as object,
 * cast them to a concrete type from Act, Windows Forms, System.Data, DevExpress, the registry or
 * System.IO, and perform exactly one member access, call, event subscription or assignment. Most
 * results come back as object, so a caller casts again before using them or passes them straight
 * into the next helper, which builds chains such as framework, then pick list manager, then pick
 * list, then items, then description. The helpers keep no fields and share no state, so they can
 * be called in any order. An argument of the wrong runtime type throws InvalidCastException at the
 * cast, and a null receiver throws NullReferenceException when its member is used.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using System.Windows.Forms;
using System.Data;
using Act.Framework.CustomEntities;
using Keystroke.InteropQBFC8;
using Act.Shared.Collections;
using System.Diagnostics;
using Microsoft.Win32;
using System.IO;
using Act.Framework.PickLists;
using System.ComponentModel;
using Act.UI;
using Act.Shared.Diagnostics;
using Act.Shared;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace QBImportTable
{
    public sealed partial class QBItemTab : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The application argument must be an Act.UI.ActApplication; the framework comes back as
        /// object and is meant to feed GetContacts, GetCustomEntities, GetPickLists or
        /// IsActLoggedOn.
        /// </summary>
        internal static object GetActFramework(object application) => ((Act.UI.ActApplication)application).ActFramework;

        internal static object GetContacts(object framework) => ((Act.Framework.ActFramework)framework).Contacts;

        internal static object GetContactFieldDescriptors9(object contactManager) => ((Act.Framework.Contacts.ContactManager)contactManager).GetContactFieldDescriptors();

        internal static object GetMemberDisplayName(object descriptor) => ((System.ComponentModel.MemberDescriptor)descriptor).DisplayName;

        /// <summary>
        /// Both sides are cast to string first, so the == operator compares text by ordinal value
        /// rather than by reference; two nulls give true, and a non-string argument throws before
        /// any comparison.
        /// </summary>
        internal static bool StringEquals(object left, object right)
        {
            return (string)left == (string)right;
        }

        internal static object GetCustomEntities(object framework) => ((Act.Framework.ActFramework)framework).CustomEntities;

        /// <summary>
        /// Only a manager typed as CustomSubEntityManager&lt;Policy&gt; passes this cast; a manager
        /// for any other entity type throws InvalidCastException.
        /// </summary>
        internal static object GetCustomEntityFieldDescriptors8(object manager) => ((Act.Framework.CustomEntities.CustomSubEntityManager<Policy>)manager).GetCustomEntityFieldDescriptors();

        internal static object GetMemberName(object descriptor) => ((System.ComponentModel.MemberDescriptor)descriptor).Name;

        /// <summary>
        /// The handler must already be an EventHandler delegate; RemoveCurrentContactChangedHandler
        /// detaches it only when given a delegate with the same method and target.
        /// </summary>
        internal static void AddCurrentContactChangedHandler(object application, object handler) => ((Act.UI.ActApplication)application).CurrentContactChanged += (EventHandler)handler;

        internal static void AddVisibleChangedHandler(object control, object handler) => ((System.Windows.Forms.Control)control).VisibleChanged += (EventHandler)handler;

        internal static void AddBeforeLogoffHandler(object application, object handler) => ((Act.UI.ActApplication)application).BeforeLogoff += (EventHandler)handler;

        internal static object GetMenuItems(object menu) => ((System.Windows.Forms.Menu)menu).MenuItems;

        /// <summary>
        /// The new menu item created by Add is returned as object, and the handler runs when that
        /// item is clicked.
        /// </summary>
        internal static object AddMenuItem(object menuItems, object caption, object handler) => ((System.Windows.Forms.Menu.MenuItemCollection)menuItems).Add((string)caption, (EventHandler)handler);

        /// <summary>
        /// recordType is passed through typed, unlike the other arguments, so no cast can fail on
        /// it.
        /// </summary>
        internal static object GetCustomSubEntities5(object manager, Act.Framework.RecordType recordType) => ((Act.Framework.CustomEntities.CustomEntityManager)manager).GetCustomSubEntities(recordType);

        internal static object GetCustomEntityDisplayName(object descriptor) => ((Act.Framework.CustomEntities.CustomEntityDescriptor)descriptor).DisplayName;

        internal static object GetPickLists(object framework) => ((Act.Framework.ActFramework)framework).PickLists;

        internal static object GetPickList6(object pickListManager, object name) => ((Act.Framework.PickLists.PickListManager)pickListManager).GetPickList((string)name);

        internal static object GetPickListItems(object pickList) => ((Act.Framework.PickLists.PickList)pickList).Items;

        /// <summary>
        /// The value is handed to FindByValue unchanged, so its runtime type must match what the
        /// pick list items hold for a match to occur.
        /// </summary>
        internal static object FindPickListItemByValue(object items, object value) => ((Act.Framework.PickLists.PickListItemCollection)items).FindByValue(value);

        internal static object GetPickListItemDescription(object item) => ((Act.Framework.PickLists.PickListItem)item).Description;

        /// <summary>
        /// Same string cast and ordinal comparison as StringEquals, negated: two nulls give false,
        /// and null against any non-null string gives true.
        /// </summary>
        internal static bool StringNotEquals(object left, object right)
        {
            return (string)left != (string)right;
        }

        internal static object GetGridColumns(object view) => ((DevExpress.XtraGrid.Views.Base.ColumnView)view).Columns;

        internal static object GetGridColumnByName(object columns, object fieldName) => ((DevExpress.XtraGrid.Columns.GridColumnCollection)columns)[(string)fieldName];

        internal static void SetGridColumnCaption(object column, object caption) => ((DevExpress.XtraGrid.Columns.GridColumn)column).Caption = (string)caption;

        internal static void SetGridColumnVisible(object column, bool visible) => ((DevExpress.XtraGrid.Columns.GridColumn)column).Visible = visible;

        internal static object GetFieldAlias(object descriptor) => ((Act.Framework.MutableEntities.MutableEntityFieldDescriptor)descriptor).Alias;

        /// <summary>
        /// Paired with AddCurrentContactChangedHandler; removing a delegate that was never added
        /// leaves the event's list unchanged.
        /// </summary>
        internal static void RemoveCurrentContactChangedHandler(object application, object handler) => ((Act.UI.ActApplication)application).CurrentContactChanged -= (EventHandler)handler;

        internal static void RemoveBeforeLogoffHandler(object application, object handler) => ((Act.UI.ActApplication)application).BeforeLogoff -= (EventHandler)handler;

        internal static void RemoveVisibleChangedHandler(object control, object handler) => ((System.Windows.Forms.Control)control).VisibleChanged -= (EventHandler)handler;

        /// <summary>
        /// Returns a plain bool rather than object, so callers can test it directly.
        /// </summary>
        internal static bool IsControlVisible(object control) => ((System.Windows.Forms.Control)control).Visible;

        internal static bool IsActLoggedOn(object framework) => ((Act.Framework.ActFramework)framework).IsLoggedOn;

        internal static object GetApplicationState(object application) => ((Act.UI.ActApplication)application).ApplicationState;

        internal static object GetCurrentContact(object state) => ((Act.UI.ActApplicationState)state).CurrentContact;

        /// <summary>
        /// Starts the chain GetDataSetTables, GetDataTableAt, GetDataTableRows, ClearDataRows,
        /// which empties every row of one table while keeping its columns.
        /// </summary>
        internal static object GetDataSetTables(object dataSet) => ((System.Data.DataSet)dataSet).Tables;

        internal static object GetDataTableAt(object tables, int index) => ((System.Data.DataTableCollection)tables)[index];

        internal static object GetDataTableRows(object table) => ((System.Data.DataTable)table).Rows;

        internal static void ClearDataRows(object rows) => ((System.Data.DataRowCollection)rows).Clear();

        internal static object GetCustomEntityFields(object entity) => ((Act.Framework.CustomEntities.CustomEntity)entity).CustomEntityFields;

        /// <summary>
        /// Uses the collection's two-argument indexer with a string name and a bool; the bool is
        /// passed through unchanged.
        /// </summary>
        internal static object GetFieldByNameAndFlag(object fields, object name, bool flag) => ((Act.Framework.MutableEntities.EntityFieldCollection)fields)[(string)name, flag];

        /// <summary>
        /// The string indexer throws IndexOutOfRangeException when index is negative or not less
        /// than GetStringLength of the same text.
        /// </summary>
        internal static char GetCharAt(object text, int index) => ((string)text)[index];

        internal static int GetStringLength(object text) => ((string)text).Length;

        /// <summary>
        /// Environment.NewLine is "\r\n" on Windows, so text split or rebuilt with it uses two
        /// characters per break.
        /// </summary>
        internal static object GetNewLine()
        {
            return Environment.NewLine;
        }

        /// <summary>
        /// Replace throws ArgumentNullException for a null oldValue and ArgumentException for an
        /// empty one; a null newValue removes every occurrence.
        /// </summary>
        internal static object ReplaceString(object text, object oldValue, object newValue) => ((string)text).Replace((string)oldValue, (string)newValue);

        /// <summary>
        /// Returns -1 when value is absent and 0 when value is empty; for example
        /// IndexOfString("a,b", ",") gives 1, and SubstringOf("a,b", 0, 1) then yields "a".
        /// </summary>
        internal static int IndexOfString(object text, object value) => ((string)text).IndexOf((string)value);

        /// <summary>
        /// Throws ArgumentOutOfRangeException when startIndex plus length exceeds the text's
        /// length, so callers must check IndexOfString did not return -1.
        /// </summary>
        internal static object SubstringOf(object text, int startIndex, int length) => ((string)text).Substring(startIndex, length);

        /// <summary>
        /// values must be an object[] whose entries match the table's columns by position; the
        /// added DataRow is returned as object.
        /// </summary>
        internal static object AddDataRow(object rows, object values) => ((System.Data.DataRowCollection)rows).Add((object[])values);

        internal static int GetListCount(object list) => ((Act.Shared.Collections.DataList<Policy>)list).Count;

        /// <summary>
        /// The Type produced here is the kind of value SetDataColumnType expects.
        /// </summary>
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        internal static object GetControlText(object control) => ((System.Windows.Forms.Control)control).Text;

        internal static object GetCheckedComboProperties(object edit) => ((DevExpress.XtraEditors.CheckedComboBoxEdit)edit).Properties;

        internal static object GetRepositoryComboItems(object properties) => ((DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit)properties).Items;

        internal static object GetCheckedListItemAt(object items, int index) => ((DevExpress.XtraEditors.Controls.CheckedListBoxItemCollection)items)[index];

        internal static object GetCheckedListItemDescription(object item) => ((DevExpress.XtraEditors.Controls.CheckedListBoxItem)item).Description;

        /// <summary>
        /// Returns the CheckState enum, so Indeterminate is distinct from Unchecked.
        /// </summary>
        internal static System.Windows.Forms.CheckState GetCheckedListItemState(object item) => ((DevExpress.XtraEditors.Controls.CheckedListBoxItem)item).CheckState;

        /// <summary>
        /// Convert.ToBoolean returns false for null, parses "true" or "false" in any letter case,
        /// and throws FormatException for other strings.
        /// </summary>
        internal static bool ToBool(object value)
        {
            return Convert.ToBoolean(value);
        }

        internal static int GetListBoxItemCount(object items) => ((DevExpress.XtraEditors.Controls.ListBoxItemCollection)items).Count;

        /// <summary>
        /// The handle of the row just created can be passed to SetRowCellValue2 together with a
        /// column from GetGridColumnAt to fill that row's cells.
        /// </summary>
        internal static int GetNewRowHandle(object args) => ((DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs)args).RowHandle;

        internal static object GetGridColumnAt(object columns, int index) => ((DevExpress.XtraGrid.Columns.GridColumnCollection)columns)[index];

        internal static void SetRowCellValue2(object view, int rowHandle, object column, object value) => ((DevExpress.XtraGrid.Views.Base.ColumnView)view).SetRowCellValue(rowHandle, (DevExpress.XtraGrid.Columns.GridColumn)column, value);

        /// <summary>
        /// ShowDialog is modal: it blocks until the form closes and then returns how it was closed.
        /// </summary>
        internal static System.Windows.Forms.DialogResult ShowFormDialog(object form) => ((System.Windows.Forms.Form)form).ShowDialog();

        /// <summary>
        /// OpenSubKey opens read-only and returns null when the subkey does not exist, so the
        /// result must be checked before GetRegistryValue.
        /// </summary>
        internal static object OpenRegistrySubKey(object key, object name) => ((Microsoft.Win32.RegistryKey)key).OpenSubKey((string)name);

        /// <summary>
        /// GetValue returns null when the named value is absent.
        /// </summary>
        internal static object GetRegistryValue(object key, object name) => ((Microsoft.Win32.RegistryKey)key).GetValue((string)name);

        /// <summary>
        /// InternalDataCollectionBase is the base of DataTableCollection, DataColumnCollection and
        /// DataRowCollection, so this counts tables, columns or rows alike.
        /// </summary>
        internal static int GetInternalCollectionCount(object collection) => ((System.Data.InternalDataCollectionBase)collection).Count;

        /// <summary>
        /// string.Concat treats a null argument as empty, so ConcatStrings(null, "x") yields "x".
        /// </summary>
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// Together with WriteLine5 and CloseWriter this supports writing text row by row, for
        /// instance column captions, a line break, then each row's values.
        /// </summary>
        internal static void WriteText(object writer, object text) => ((System.IO.TextWriter)writer).Write((string)text);

        internal static object GetDataTableColumns(object table) => ((System.Data.DataTable)table).Columns;

        internal static object GetDataColumnAt(object columns, int index) => ((System.Data.DataColumnCollection)columns)[index];

        internal static object GetDataColumnCaption(object column) => ((System.Data.DataColumn)column).Caption;

        internal static void WriteLine5(object writer) => ((System.IO.TextWriter)writer).WriteLine();

        internal static object GetDataRowAt(object rows, int index) => ((System.Data.DataRowCollection)rows)[index];

        internal static object GetDataColumnName(object column) => ((System.Data.DataColumn)column).ColumnName;

        internal static object GetDataRowValue(object row, object columnName) => ((System.Data.DataRow)row)[(string)columnName];

        /// <summary>
        /// The value is cast to string before parsing, so a boxed DateTime throws
        /// InvalidCastException; a null string gives DateTime.MinValue and unparsable text throws
        /// FormatException.
        /// </summary>
        internal static DateTime ToDateTime(object value)
        {
            return Convert.ToDateTime((string)value);
        }

        /// <summary>
        /// Close flushes buffered text and releases the writer; later writes through it throw
        /// ObjectDisposedException.
        /// </summary>
        internal static void CloseWriter(object writer) => ((System.IO.TextWriter)writer).Close();

        /// <summary>
        /// Process.Start may return null when no new process is started, for example when an
        /// existing one handles the file.
        /// </summary>
        internal static object StartProcess(object fileName)
        {
            return Process.Start((string)fileName);
        }

        internal static void DisposeObject(object disposable) => ((IDisposable)disposable).Dispose();

        /// <summary>
        /// Calls the control's own Dispose(bool); true also releases managed resources.
        /// </summary>
        internal static void DisposeContainer(object container, bool disposing) => ((QBItemTab)container).Dispose(disposing);

        /// <summary>
        /// SuspendLayout calls nest, and layout stays suspended until a matching ResumeLayout for
        /// each call.
        /// </summary>
        internal static void PauseControlLayout(object control) => ((System.Windows.Forms.Control)control).SuspendLayout();

        /// <summary>
        /// Property changes made after BeginInit are deferred until the component's matching
        /// EndInit.
        /// </summary>
        internal static void BeginInit5(object component) => ((System.ComponentModel.ISupportInitialize)component).BeginInit();

        internal static object GetComboBoxProperties(object edit) => ((DevExpress.XtraEditors.ComboBoxEdit)edit).Properties;

        internal static void PauseLayoutUpdate(object control) => ((System.Windows.Forms.Control)control).SuspendLayout();

        /// <summary>
        /// ApplyResources sets the target's properties from resource entries whose keys start with
        /// name.
        /// </summary>
        internal static void ApplyResourcesTo(object resources, object target, object name) => ((System.ComponentModel.ComponentResourceManager)resources).ApplyResources(target, (string)name);

        internal static void SetControlName2(object control, object name) => ((System.Windows.Forms.Control)control).Name = (string)name;

        internal static void SetToolStripItemName(object item, object name) => ((System.Windows.Forms.ToolStripItem)item).Name = (string)name;

        internal static object GetChildControls(object control) => ((System.Windows.Forms.Control)control).Controls;

        internal static void AddChildControl(object controls, object control) => ((System.Windows.Forms.Control.ControlCollection)controls).Add((System.Windows.Forms.Control)control);

        internal static void AddClickHandler(object control, object handler) => ((System.Windows.Forms.Control)control).Click += (EventHandler)handler;

        internal static object GetButtons(object properties) => ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)properties).Buttons;

        internal static object GetResourceObject(object resources, object name) => ((System.Resources.ResourceManager)resources).GetObject((string)name);

        /// <summary>
        /// The range must be an EditorButton[] at runtime; an object[] holding buttons fails the
        /// cast even if every element is a button.
        /// </summary>
        internal static void AddEditorButtons(object buttons, object range) => ((DevExpress.XtraEditors.Controls.EditorButtonCollection)buttons).AddRange((DevExpress.XtraEditors.Controls.EditorButton[])range);

        internal static object GetResourceString(object resources, object name) => ((System.Resources.ResourceManager)resources).GetString((string)name);

        internal static void AddCheckedListItems(object items, object range) => ((DevExpress.XtraEditors.Controls.CheckedListBoxItemCollection)items).AddRange((DevExpress.XtraEditors.Controls.CheckedListBoxItem[])range);

        /// <summary>
        /// Closed uses DevExpress's ClosedEventHandler, so an EventHandler delegate here throws
        /// InvalidCastException.
        /// </summary>
        internal static void AddPopupClosedHandler(object properties, object handler) => ((DevExpress.XtraEditors.Repository.RepositoryItemPopupBase)properties).Closed += (DevExpress.XtraEditors.Controls.ClosedEventHandler)handler;

        internal static object GetComboItems(object properties) => ((DevExpress.XtraEditors.Repository.RepositoryItemComboBox)properties).Items;

        internal static void AddComboItems(object items, object range) => ((DevExpress.XtraEditors.Controls.ComboBoxItemCollection)items).AddRange((object[])range);

        internal static void AddTextChangedHandler(object control, object handler) => ((System.Windows.Forms.Control)control).TextChanged += (EventHandler)handler;

        internal static void SetGridDataSource(object grid, object dataSource) => ((DevExpress.XtraGrid.GridControl)grid).DataSource = dataSource;

        /// <summary>
        /// The view assigned as MainView is normally also registered through GetViewCollection and
        /// AddViews.
        /// </summary>
        internal static void SetGridMainView(object grid, object view) => ((DevExpress.XtraGrid.GridControl)grid).MainView = (DevExpress.XtraGrid.Views.Base.BaseView)view;

        internal static object GetViewCollection(object grid) => ((DevExpress.XtraGrid.GridControl)grid).ViewCollection;

        internal static void AddViews(object views, object range) => ((DevExpress.XtraGrid.Repository.ViewRepositoryCollection)views).AddRange((DevExpress.XtraGrid.Views.Base.BaseView[])range);

        internal static void SetDataSetName(object dataSet, object name) => ((System.Data.DataSet)dataSet).DataSetName = (string)name;

        internal static void AddDataTables(object tables, object range) => ((System.Data.DataTableCollection)tables).AddRange((System.Data.DataTable[])range);

        /// <summary>
        /// Adding a column whose name already exists in the table throws DuplicateNameException.
        /// </summary>
        internal static void AddDataColumns(object columns, object range) => ((System.Data.DataColumnCollection)columns).AddRange((System.Data.DataColumn[])range);

        internal static void SetDataTableName(object table, object name) => ((System.Data.DataTable)table).TableName = (string)name;

        internal static void SetDataColumnCaption(object column, object caption) => ((System.Data.DataColumn)column).Caption = (string)caption;

        internal static void SetDataColumnName(object column, object name) => ((System.Data.DataColumn)column).ColumnName = (string)name;

        /// <summary>
        /// DataType cannot be changed once the table holds rows; the setter then throws
        /// ArgumentException.
        /// </summary>
        internal static void SetDataColumnType(object column, Type dataType) => ((System.Data.DataColumn)column).DataType = dataType;

        internal static object GetGridViewAppearance(object view) => ((DevExpress.XtraGrid.Views.Grid.GridView)view).Appearance;

        internal static object GetColumnFilterButton(object appearances) => ((DevExpress.XtraGrid.Views.Grid.GridViewAppearances)appearances).ColumnFilterButton;
    }
}
