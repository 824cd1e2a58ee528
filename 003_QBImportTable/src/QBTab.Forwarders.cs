/*
 * Wraps framework, grid, string, file and dialog calls as static methods that take and return
 * values typed object, and each casts its inputs to the concrete type where it uses them. A wrong
 * runtime type therefore surfaces as an InvalidCastException inside the forwarder rather than at
 * the caller. A null passed where a string is expected survives the cast, so the outcome depends
 * on what the wrapped call does with null. The grid helpers chain: GetGridRows or GetGridColumns
 * yields a collection, the At helpers index into it, and GetGridRowCells then GetGridCellValue
 * reach a single cell's value.
 */
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.PickLists;
using Act.Framework.Roles;
using Act.Framework.Users;
using Act.Framework;
using Act.Shared.Collections;
using Act.Shared.Diagnostics;
using Act.Shared;
using Act.UI.Core;
using Act.UI;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraRichEdit.Model;
using DevExpress.XtraTab;
using DorleTro.Shared.Customers;
using DorleTro.Shared;
using Import2;
using Infragistics.Win.UltraWinExplorerBar;
using Keystroke.InteropQBFC8;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using PrivaNia;
using QBImportTable.Classes;
using QBImportTable;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Text;
using System.Windows.Forms.Layout;
using System.Windows.Forms;
using System;

namespace QBImportTable
{
    // One-line forwarders the class calls, in the shape of the same-named ones in the other classes.
    partial class QBTab
    {
        /// <summary>
        /// Returns the zero-based index the new column takes in the collection, so adding to a grid
        /// that already has three columns gives 3.
        /// </summary>
        internal static int AddGridColumn(object columns, object columnName, object headerText)
        {
            return ((DataGridViewColumnCollection)columns).Add((string)columnName, (string)headerText);
        }

        /// <summary>
        /// The values array fills the new row's cells in column order, and the result is the new
        /// row's index.
        /// </summary>
        internal static int AddGridRow(object rows, object values) => ((DataGridViewRowCollection)rows).Add((object[])values);

        internal static void CloseReader(object e) { ((TextReader)e).Close(); }

        internal static void CloseWriter(object e) { ((TextWriter)e).Close(); }

        /// <summary>
        /// Path.Combine drops the first part when the second is rooted, so combining a folder with
        /// an absolute path yields the absolute path alone.
        /// </summary>
        internal static object CombinePath(object e, object g) { return Path.Combine((string)e, (string)g); }

        /// <summary>
        /// string.Concat treats a null part as empty, so a null first part followed by "x" gives
        /// "x".
        /// </summary>
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// The match is ordinal and case-sensitive; a null text throws NullReferenceException and a
        /// null value throws ArgumentNullException.
        /// </summary>
        internal static bool ContainsText(object text, object value) => ((string)text).Contains((string)value);

        /// <summary>
        /// Parses with the current culture; a null string gives DateTime.MinValue rather than an
        /// exception, while unparseable text throws FormatException.
        /// </summary>
        internal static System.DateTime ConvertToDateTime(object e) => System.Convert.ToDateTime((string)e);

        /// <summary>
        /// As with the date, a null string gives 0, and "12.50" gives 12.50 under a culture that
        /// uses '.' as the decimal mark.
        /// </summary>
        internal static decimal ConvertToDecimal(object e) => System.Convert.ToDecimal((string)e);

        internal static object FindPickListItemByValue(object items, object value) => ((PickListItemCollection)items).FindByValue(value);

        /// <summary>
        /// Takes only one argument, so a format that holds {1} throws FormatException;
        /// FormatTwoArgs handles two.
        /// </summary>
        internal static object FormatString(object format, object arg)
        {
            return string.Format((string)format, arg);
        }

        internal static ActApplication GetActApplicationInstance()
        {
            return ActApplication.Instance;
        }

        internal static object GetActFramework(object e)
        {
          var responseId = ((ActApplication)e).ActFramework;
          return responseId;
        }

        internal static object GetApplicationState(object e)
        {
          var responseId = ((ActApplication)e).ApplicationState;
          return responseId;
        }

        /// <summary>
        /// The index must lie in 0..Length-1, or an IndexOutOfRangeException is thrown.
        /// </summary>
        internal static char GetCharAt(object text, int index) => ((string)text)[index];

        internal static object GetCurrentContact(object applicationState) => ((ActApplicationState)applicationState).CurrentContact;

        internal static object GetCustomEntityFields(object target)
        {
            return ((CustomEntity)target).CustomEntityFields;
        }

        /// <summary>
        /// The string is the field name, and the flag is passed unchanged to the collection's
        /// two-argument indexer.
        /// </summary>
        internal static object GetFieldByName(object target, object arg1, bool arg2)
        {
            return ((EntityFieldCollection)target)[((string)arg1), arg2];
        }

        internal static object GetFolderPath(System.Environment.SpecialFolder e) { return Environment.GetFolderPath(e); }

        internal static object GetGridCellAt(object cells, int index) => ((DataGridViewCellCollection)cells)[index];

        internal static object GetGridCellValue(object cell) => ((DataGridViewCell)cell).Value;

        internal static object GetGridColumnAt(object columns, int index) => ((DataGridViewColumnCollection)columns)[index];

        internal static object GetGridColumnByName(object columns, object fieldName) => ((DataGridViewColumnCollection)columns)[(string)fieldName];

        internal static object GetGridColumns(object grid) => ((DataGridView)grid).Columns;

        internal static object GetGridRowAt(object rows, int index) => ((DataGridViewRowCollection)rows)[index];

        internal static object GetGridRowCells(object row) => ((DataGridViewRow)row).Cells;

        internal static int GetGridRowCount(object rows) => ((DataGridViewRowCollection)rows).Count;

        internal static object GetGridRows(object e) { return ((DataGridView)e).Rows; }

        internal static object GetLoggerInstance()
                     => Logger.GetInstance;

        internal static object GetPickListItemDescription(object item) => ((Act.Framework.PickLists.PickListItem)item).Description;

        internal static object GetPickListItems(object pickList) => ((Act.Framework.PickLists.PickList)pickList).Items;

        internal static object GetPickLists(object framework) => ((Act.Framework.ActFramework)framework).PickLists;

        internal static object GetPropertyValue(object e, object g) { return ((PropertyDescriptor)e).GetValue(g); }

        internal static int GetStringLength(object text) => ((string)text).Length;

        /// <summary>
        /// The second number is a length, not an end index: ("QuickBooks", 5, 5) gives "Books". A
        /// range past the end throws ArgumentOutOfRangeException.
        /// </summary>
        internal static object GetSubstring(object e, int g, int o) => ((string)e).Substring((int)g, (int)o);

        internal static bool HasAllPermissions(object permissions)
        {
            return ((PermissionItem)permissions).AllPermissions;
        }

        internal static void LogMessage(object e, object g) { ((QBImportTable.Classes.Logger)e).Log((string)g); }

        internal static object ReplaceText(object e, object g, object o) { return ((string)e).Replace((string)g, (string)o); }

        /// <summary>
        /// The box has only an OK button, so the result is DialogResult.OK once it is dismissed.
        /// </summary>
        internal static DialogResult ShowMessage(object text)
        {
            return System.Windows.Forms.MessageBox.Show((string)text);
        }

        /// <summary>
        /// Process.Start with a document name opens it in its associated program, and it can return
        /// null when no new process is started.
        /// </summary>
        internal static object StartProcess(object fileName)
        {
            return System.Diagnostics.Process.Start((string)fileName);
        }

        /// <summary>
        /// String equality compares contents ordinally; two nulls are equal, but null and "" are
        /// not.
        /// </summary>
        internal static bool StringEquals(object e, object g) { return (string)e == (string)g; }

    }
}
