/*
 * Gives the rest of the quoting form a layer of static forwarding helpers, each taking its
 * arguments as object, casting them to one concrete type and making a single call into .NET,
 * WinForms, DevExpress, ADO.NET or the Act framework. Results come back boxed as object, so
 * callers hold files, grid columns, data rows, entities and settings only as object and pass them
 * back into later helpers. Some helpers only make sense in sequence: a data row is created with
 * NewDataRow, filled with SetDataRowValue and then added with AddDataRow, and an enumerator is
 * stepped with MoveNextEnumerator before GetEnumeratorCurrent is read. A wrong runtime type throws
 * InvalidCastException at the cast, while a null reference target fails only when its member is
 * used.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Act.Framework.Database;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Shared.Collections;
using Act.UI;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using CYLERIA.Utils.Quoting;

namespace CYLERIA.UI.Forms.Quoting
{
    public partial class FormQuoting : XtraForm
    {
        /// <summary>
        /// Returns the running Act application as object; callers reach the framework from it
        /// through GetActFramework.
        /// </summary>
        internal static object GetActApplicationInstance()
        {
            return ActApplication.Instance;
        }

        /// <summary>
        /// The temp path returned by Path.GetTempPath ends with a directory separator, so it can be
        /// joined directly.
        /// </summary>
        internal static object GetTempFolderPath()
        {
            return Path.GetTempPath();
        }

        /// <summary>
        /// Path.Combine inserts a separator when needed, so "C:\Temp" and "x" give "C:\Temp\x"; if
        /// the second part is rooted, it is returned unchanged and the first part is dropped.
        /// </summary>
        internal static object CombinePath(object first, object second)
        {
            return Path.Combine((string)first, (string)second);
        }

        internal static bool DirectoryExists(object path)
        {
            return Directory.Exists((string)path);
        }

        /// <summary>
        /// With recursive false, Directory.Delete throws IOException when the folder still holds
        /// files or subfolders; with true, it removes them first.
        /// </summary>
        internal static void DeleteDirectory(object path, bool recursive)
        {
            Directory.Delete((string)path, recursive);
        }

        /// <summary>
        /// Directory.CreateDirectory returns the DirectoryInfo and does nothing if the folder
        /// already exists, so it can be called without first checking DirectoryExists.
        /// </summary>
        internal static object CreateDirectory(object path)
        {
            return Directory.CreateDirectory((string)path);
        }

        /// <summary>
        /// string.Concat treats a null part as empty, so a null prefix or suffix adds nothing
        /// instead of throwing.
        /// </summary>
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// Blocks until the user closes the box and returns the button pressed, which callers
        /// compare against DialogResult values.
        /// </summary>
        internal static DialogResult ShowMessageBox(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show((string)text, (string)caption, buttons, icon);
        }

        internal static object GetLogger()
        {
            return Act4Quote.Logger.Instance;
        }

        internal static void WriteLog(object logger, object message, Act4Quote.LogLevel level)
        {
            ((Act4Quote.Logger)logger).Log((string)message, level);
        }

        internal static void CloseForm(object form)
        {
            ((Form)form).Close();
        }

        /// <summary>
        /// Returns the loaded settings as object; the settings getters below cast the same object
        /// back to QuotingSettingsObject.
        /// </summary>
        internal static object LoadQuotingConfig(object configManager)
        {
            return ((QuotingConfigManager)configManager).LoadConfig();
        }

        internal static void SetGridDataSource(object grid, object dataSource)
        {
            ((GridControl)grid).DataSource = dataSource;
        }

        internal static object GetGridColumns(object view)
        {
            return ((ColumnView)view).Columns;
        }

        internal static void SetColumnCaption(object column, object caption)
        {
            ((GridColumn)column).Caption = (string)caption;
        }

        internal static void SetColumnFieldName(object column, object fieldName)
        {
            ((GridColumn)column).FieldName = (string)fieldName;
        }

        internal static void SetColumnVisible(object column, bool visible)
        {
            ((GridColumn)column).Visible = visible;
        }

        /// <summary>
        /// Returns the position at which the column was placed in the collection.
        /// </summary>
        internal static int AddGridColumn(object columns, object column)
        {
            return ((GridColumnCollection)columns).Add((GridColumn)column);
        }

        internal static object GetGridColumnAt(object columns, int index)
        {
            return ((GridColumnCollection)columns)[index];
        }

        internal static object GetColumnOptions(object column)
        {
            return ((GridColumn)column).OptionsColumn;
        }

        internal static void SetColumnReadOnly(object options, bool readOnly)
        {
            ((OptionsColumn)options).ReadOnly = readOnly;
        }

        /// <summary>
        /// Returns the column's live FormatInfo, so SetFormatType and SetFormatString applied to it
        /// change how that column shows its values.
        /// </summary>
        internal static object GetColumnDisplayFormat(object column)
        {
            return ((GridColumn)column).DisplayFormat;
        }

        internal static void SetFormatType(object formatInfo, FormatType formatType)
        {
            ((FormatInfo)formatInfo).FormatType = formatType;
        }

        internal static void SetFormatString(object formatInfo, object formatString)
        {
            ((FormatInfo)formatInfo).FormatString = (string)formatString;
        }

        /// <summary>
        /// Reads the property through its descriptor, so the component must be of the type the
        /// descriptor was obtained for.
        /// </summary>
        internal static object GetPropertyValue(object descriptor, object component)
        {
            return ((PropertyDescriptor)descriptor).GetValue(component);
        }

        internal static void SetSpinEditValue(object spinEdit, decimal value)
        {
            ((SpinEdit)spinEdit).Value = value;
        }

        internal static void SetDateEditValue(object dateEdit, DateTime value)
        {
            ((DateEdit)dateEdit).DateTime = value;
        }

        /// <summary>
        /// Returns the opportunity's estimated close date as a DateTime.
        /// </summary>
        internal static DateTime GetEstimatedCloseDate(object opportunity)
        {
            return ((Opportunity)opportunity).EstimatedCloseDate;
        }

        /// <summary>
        /// DateTime equality compares Ticks only and ignores Kind; a different time of day on the
        /// same calendar day gives false.
        /// </summary>
        internal static bool AreDatesEqual(DateTime first, DateTime second)
        {
            return first == second;
        }

        /// <summary>
        /// DateTime.Now is local time and includes the time of day, not only the date.
        /// </summary>
        internal static DateTime GetCurrentDateTime()
        {
            return DateTime.Now;
        }

        internal static void SetControlText(object control, object text)
        {
            ((Control)control).Text = (string)text;
        }

        /// <summary>
        /// A null reference casts to string without error and counts as empty; any non-string
        /// object throws InvalidCastException.
        /// </summary>
        internal static bool IsNullOrEmptyString(object value)
        {
            return string.IsNullOrEmpty((string)value);
        }

        /// <summary>
        /// Returns the bool result of SaveConfig.
        /// </summary>
        internal static bool SaveQuotingConfig(object configManager, object settings)
        {
            return ((QuotingConfigManager)configManager).SaveConfig((QuotingSettingsObject)settings);
        }

        internal static object GetSettingsPrefix(object settings)
        {
            return ((QuotingSettingsObject)settings).Prefix;
        }

        internal static object GetSettingsSuffix(object settings)
        {
            return ((QuotingSettingsObject)settings).Suffix;
        }

        internal static object GetQuoteNumber(object settings)
        {
            return ((QuotingSettingsObject)settings).QuoteNumber;
        }

        internal static void SetQuoteNumber(object settings, object quoteNumber)
        {
            ((QuotingSettingsObject)settings).QuoteNumber = (string)quoteNumber;
        }

        /// <summary>
        /// int.Parse uses the current culture, so "0042" gives 42, but null throws
        /// ArgumentNullException, letters or spaces inside give FormatException and values beyond
        /// Int32 give OverflowException.
        /// </summary>
        internal static int ParseInt(object value)
        {
            return int.Parse((string)value);
        }

        /// <summary>
        /// Returns the settings' MinDigits as an int.
        /// </summary>
        internal static int GetMinDigits(object settings)
        {
            return ((QuotingSettingsObject)settings).MinDigits;
        }

        /// <summary>
        /// Joins the three parts in order; with "Q-", "0042" and "-A" the result is "Q-0042-A".
        /// </summary>
        internal static object ConcatThreeStrings(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }

        /// <summary>
        /// The single argument fills placeholder {0}; for example "{0:D5}" with a boxed int 42
        /// yields "00042", and a format referring to {1} throws FormatException.
        /// </summary>
        internal static object FormatString(object format, object argument)
        {
            return string.Format((string)format, argument);
        }

        internal static DateTime GetActualCloseDate(object opportunity)
        {
            return ((Opportunity)opportunity).ActualCloseDate;
        }

        internal static object GetCurrencies(object settings)
        {
            return ((QuotingSettingsObject)settings).Currencies;
        }

        /// <summary>
        /// Environment.NewLine is "\r\n" on Windows, which is the separator a multi-line text
        /// setting would be split on.
        /// </summary>
        internal static object GetNewLine()
        {
            return Environment.NewLine;
        }

        /// <summary>
        /// The separators must be a string array; with "USD\r\n\r\nEUR", the newline separator and
        /// RemoveEmptyEntries, the result is {"USD", "EUR"}, while None would keep an empty middle
        /// entry.
        /// </summary>
        internal static object SplitString(object value, object separators, StringSplitOptions options)
        {
            return ((string)value).Split((string[])separators, options);
        }

        internal static object GetComboBoxProperties(object comboBox)
        {
            return ((ComboBoxEdit)comboBox).Properties;
        }

        internal static object GetComboBoxItems(object repositoryItem)
        {
            return ((RepositoryItemComboBox)repositoryItem).Items;
        }

        internal static void ClearCollection(object collection)
        {
            ((CollectionBase)collection).Clear();
        }

        /// <summary>
        /// Array covariance lets a string array pass the object[] cast, so split results can be
        /// added directly.
        /// </summary>
        internal static void AddComboBoxItems(object items, object values)
        {
            ((ComboBoxItemCollection)items).AddRange((object[])values);
        }

        internal static void SetComboBoxSelectedIndex(object comboBox, int index)
        {
            ((ComboBoxEdit)comboBox).SelectedIndex = index;
        }

        internal static object GetOpportunityContacts(object opportunity, object sortCriteria)
        {
            return ((Opportunity)opportunity).GetContacts((SortCriteria[])sortCriteria);
        }

        /// <summary>
        /// Generic types are invariant, so the list must be a DataList&lt;IData&gt; itself or a
        /// subclass of it; a DataList of another element type fails the cast.
        /// </summary>
        internal static int GetDataListCount(object dataList)
        {
            return ((DataList<IData>)dataList).Count;
        }

        internal static object GetActFramework(object application)
        {
            return ((ActApplication)application).ActFramework;
        }

        internal static object GetFrameworkFields(object framework)
        {
            return ((Act.Framework.ActFramework)framework).Fields;
        }

        internal static object GetFieldsByRecordType(object fieldManager, Act.Framework.RecordType recordType)
        {
            return ((FieldDescriptorManager)fieldManager).GetFields(recordType);
        }

        /// <summary>
        /// Together with MoveNextEnumerator and GetEnumeratorCurrent, this lets a caller walk the
        /// collection step by step: MoveNext must return true before Current is read.
        /// </summary>
        internal static object GetReadOnlyEnumerator(object collection)
        {
            return ((ReadOnlyCollectionBase)collection).GetEnumerator();
        }

        internal static object GetEnumeratorCurrent(object enumerator)
        {
            return ((IEnumerator)enumerator).Current;
        }

        internal static object GetDescriptorName(object descriptor)
        {
            return ((DescriptorBase)descriptor).Name;
        }

        internal static object LowercaseText(object value)
        {
            return ((string)value).ToLower();
        }

        /// <summary>
        /// Identical to LowercaseText; both lower with the current culture.
        /// </summary>
        internal static object LowercaseValue(object value)
        {
            return ((string)value).ToLower();
        }

        /// <summary>
        /// Compares ordinally and case-sensitively, so names are lowered first for a
        /// case-insensitive match, for example "Quote Number" and "quote number"; two nulls compare
        /// equal.
        /// </summary>
        internal static bool AreStringsEqual(object first, object second)
        {
            return (string)first == (string)second;
        }

        internal static bool MoveNextEnumerator(object enumerator)
        {
            return ((IEnumerator)enumerator).MoveNext();
        }

        /// <summary>
        /// The object must implement IDisposable, or the cast throws InvalidCastException.
        /// </summary>
        internal static void DisposeObject(object disposable)
        {
            ((IDisposable)disposable).Dispose();
        }

        internal static object GetFieldAlias(object fieldDescriptor)
        {
            return ((FieldDescriptor)fieldDescriptor).Alias;
        }

        internal static object GetOpportunities(object framework)
        {
            return ((Act.Framework.ActFramework)framework).Opportunities;
        }

        internal static object GetMutableFieldDescriptors(object entityManager)
        {
            return ((MutableEntityManager)entityManager).GetMutableEntityFieldDescriptors();
        }

        /// <summary>
        /// Generic invariance again: only a DataList&lt;OpportunityProduct&gt; or a subclass passes
        /// the cast.
        /// </summary>
        internal static int GetProductListCount(object products)
        {
            return ((DataList<OpportunityProduct>)products).Count;
        }

        internal static object GetProducts(object framework)
        {
            return ((Act.Framework.ActFramework)framework).Products;
        }

        internal static object GetProductFieldDescriptors(object productManager)
        {
            return ((ProductManager)productManager).GetFieldDescriptors();
        }

        internal static object GetTableColumns(object table)
        {
            return ((DataTable)table).Columns;
        }

        internal static void SetDataColumnCaption(object column, object caption)
        {
            ((DataColumn)column).Caption = (string)caption;
        }

        internal static void SetDataColumnName(object column, object columnName)
        {
            ((DataColumn)column).ColumnName = (string)columnName;
        }

        /// <summary>
        /// The column name must be unique within the table; adding a duplicate name throws
        /// DuplicateNameException.
        /// </summary>
        internal static void AddDataColumn(object columns, object column)
        {
            ((DataColumnCollection)columns).Add((DataColumn)column);
        }

        /// <summary>
        /// This is the call a typeof expression turns into, so a caller passes a type handle and
        /// gets back the Type to give SetDataColumnType.
        /// </summary>
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        /// <summary>
        /// ADO.NET refuses to change DataType once the table holds rows with data, so the type is
        /// set before rows are added.
        /// </summary>
        internal static void SetDataColumnType(object column, Type dataType)
        {
            ((DataColumn)column).DataType = dataType;
        }

        internal static object GetEntityFields(object entity)
        {
            return ((MutableEntity)entity).Fields;
        }

        /// <summary>
        /// The FieldNameType tells the field collection which kind of name the string is matched
        /// against.
        /// </summary>
        internal static object GetFieldByName(object fields, object name, FieldNameType nameType)
        {
            return ((MutableEntity.FieldCollection)fields)[(string)name, nameType];
        }

        /// <summary>
        /// Writes through the same name-and-kind indexer as GetFieldByName.
        /// </summary>
        internal static void SetFieldByName(object fields, object name, FieldNameType nameType, object value)
        {
            ((MutableEntity.FieldCollection)fields)[(string)name, nameType] = value;
        }

        /// <summary>
        /// Calls Update on the entity, after field values have been set through SetFieldByName.
        /// </summary>
        internal static void UpdateEntity(object entity)
        {
            ((MutableEntity)entity).Update();
        }

        /// <summary>
        /// NewRow gives a row with the table's columns but not yet in Rows; it appears in the table
        /// only after AddDataRow.
        /// </summary>
        internal static object NewDataRow(object table)
        {
            return ((DataTable)table).NewRow();
        }

        internal static Guid GetEntityId(object entity)
        {
            return ((Act.Framework.Entities.Entity)entity).ID;
        }

        /// <summary>
        /// The column name must exist in the row's table, and the value must be convertible to that
        /// column's DataType.
        /// </summary>
        internal static void SetDataRowValue(object row, object columnName, object value)
        {
            ((DataRow)row)[(string)columnName] = value;
        }

        internal static decimal GetOpportunityProductQuantity(object product)
        {
            return ((OpportunityProduct)product).Quantity;
        }

        internal static object GetOpportunityProductName(object product)
        {
            return ((OpportunityProduct)product).Name;
        }

        internal static decimal GetOpportunityProductCost(object product)
        {
            return ((OpportunityProduct)product).Cost;
        }

        internal static decimal GetOpportunityProductPrice(object product)
        {
            return ((OpportunityProduct)product).Price;
        }

        internal static decimal GetOpportunityProductDiscount(object product)
        {
            return ((OpportunityProduct)product).Discount;
        }

        /// <summary>
        /// Decimal arithmetic is exact in base ten: a quantity of 3 times a price of 12.50 gives
        /// 37.50, and a result beyond decimal's range throws OverflowException.
        /// </summary>
        internal static decimal MultiplyDecimals(decimal first, decimal second)
        {
            return first * second;
        }

        internal static object GetDataTableRows(object table)
        {
            return ((DataTable)table).Rows;
        }

        internal static void AddDataRow(object rows, object row)
        {
            ((DataRowCollection)rows).Add((DataRow)row);
        }

        /// <summary>
        /// Setting DataSource rebinds every control attached to this binding source.
        /// </summary>
        internal static void SetBindingSourceData(object bindingSource, object dataSource)
        {
            ((BindingSource)bindingSource).DataSource = dataSource;
        }

        internal static object GetDataCollectionEnumerator(object collection)
        {
            return ((InternalDataCollectionBase)collection).GetEnumerator();
        }

        /// <summary>
        /// Returns the stored cell object; an unset cell holds DBNull.Value, which ParseDecimal
        /// cannot cast to string.
        /// </summary>
        internal static object GetDataRowValue(object row, object columnName)
        {
            return ((DataRow)row)[(string)columnName];
        }

        /// <summary>
        /// decimal.Parse uses the current culture, so "1,5" is one and a half under a comma-decimal
        /// culture but fails or reads differently elsewhere.
        /// </summary>
        internal static decimal ParseDecimal(object value)
        {
            return decimal.Parse((string)value);
        }

        /// <summary>
        /// Adds two decimals, such as a running total plus a row's value, throwing
        /// OverflowException past decimal's range.
        /// </summary>
        internal static decimal AddDecimals(decimal first, decimal second)
        {
            return first + second;
        }

        internal static object GetGridColumnByName(object columns, object name)
        {
            return ((GridColumnCollection)columns)[(string)name];
        }

        internal static object GetGridOptionsView(object view)
        {
            return ((GridView)view).OptionsView;
        }

        /// <summary>
        /// Turns on the grid footer row, where a summary item configured with SetSummaryFieldName
        /// and SetSummaryType is displayed.
        /// </summary>
        internal static void SetShowFooter(object optionsView, bool showFooter)
        {
            ((GridOptionsView)optionsView).ShowFooter = showFooter;
        }

        internal static object GetColumnSummaryItem(object column)
        {
            return ((GridColumn)column).SummaryItem;
        }

        internal static void SetSummaryFieldName(object summaryItem, object fieldName)
        {
            ((GridSummaryItem)summaryItem).FieldName = (string)fieldName;
        }

        internal static void SetSummaryType(object summaryItem, DevExpress.Data.SummaryItemType summaryType)
        {
            ((GridSummaryItem)summaryItem).SummaryType = summaryType;
        }

        /// <summary>
        /// Returns a char array of the characters that file names may not contain.
        /// </summary>
        internal static object GetInvalidFileNameChars()
        {
            return Path.GetInvalidFileNameChars();
        }

        /// <summary>
        /// Escaping makes characters such as "\", "|" or "*" literal, so invalid file name
        /// characters can safely become part of a ReplaceRegex pattern.
        /// </summary>
        internal static object EscapeRegex(object value)
        {
            return Regex.Escape((string)value);
        }

        /// <summary>
        /// Replaces every match of the pattern; with a pattern matching "/" and replacement "_",
        /// "a/b" becomes "a_b".
        /// </summary>
        internal static object ReplaceRegex(object input, object pattern, object replacement)
        {
            return Regex.Replace((string)input, (string)pattern, (string)replacement);
        }

        /// <summary>
        /// Forwards the string to the class's FixBase64ForImage and returns its result.
        /// </summary>
        internal static object FixBase64Image(object value)
        {
            return FixBase64ForImage((string)value);
        }

        /// <summary>
        /// Convert.FromBase64String throws FormatException when the length or characters are not
        /// valid Base64.
        /// </summary>
        internal static object DecodeBase64(object value)
        {
            return Convert.FromBase64String((string)value);
        }

        /// <summary>
        /// Image.FromStream needs the stream to stay open for as long as the image is used, since
        /// the image reads from it lazily.
        /// </summary>
        internal static object LoadImageFromStream(object stream)
        {
            return Image.FromStream((Stream)stream);
        }
    }
}
