/*
 * Builds and fills the bill editor and supplies the helpers it saves through. On Load,
 * SetUpControls sets the fonts and then runs AfterFirstDownload. InitDefaults adds any missing
 * columns to the bill and expense line tables and binds them to their grids. SetValues fills the
 * class, terms and message lists and sets both dates, and LoadSavedBill copies a saved row's
 * fields into the header editors. These steps share metadataLists, userConfig and the two line
 * tables, so those must be set before the steps run. Saving writes the bill into its Act! row
 * through ActHelper and posts it to the sync gateway under "bills".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.UI;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DorleTro.API.Manager;
using DorleTro.Shared.Customers;
using DorleTro.Shared.Items;
using DorleTro.Shared.Metadata;
using DorleTro.Shared.Payments;
using Newtonsoft.Json;
using QBImportTable.Classes;

namespace QBImportTable
{
    // The bill editor's own members its other parts call (set-up, lists, totals, save helpers).
    public partial class EditBillForm
    {
        /// <summary>Column names of the bill lines table.</summary>
        private static class Fld
        {
            internal const string IT_NAME = "Item";
            /// <summary>
            /// TOTAL_TAX names the Amount column, which InitDefaults types as decimal in the bill
            /// table and as double in the expense table.
            /// </summary>
            internal const string TOTAL_TAX = "Amount";
            internal const string IT_TAX_CODE = "SalesTaxCodeCode";
            /// <summary>
            /// TAX_CODE matches the expense table's tax column and IT_TAX_CODE the bill table's, as
            /// InitDefaults creates them.
            /// </summary>
            internal const string TAX_CODE = "TaxCodeCode";
            internal const string TAX_AMOUNT = "TaxAmount";
            internal const string SUBTOTAL_ITEM = "SUBTOTAL";
        }

        // The totals CalculateTotals works out.
        private double TaxTotal;
        private double Total;
        private double SubTotal;

        /// <summary>The Act! window the form works in.</summary>
        private object UIApplication
        {
            // Hands out QBCore._act typed as object, so callers must cast it before use.
            get { return QBCore._act; }
        }

        /// <summary>The form's set-up on Load: fonts, then the metadata, lists and grids.</summary>
        private void SetUpControls()
        {
            SetFonts();
            AfterFirstDownload();
        }

        /// <summary>A list as a table, one column per public property.</summary>
        private static DataTable ToDataTable<T>(IEnumerable<T> items)
        {
            DataTable table = new DataTable(typeof(T).Name);
            // Indexers are skipped because GetValue with no index arguments cannot read them;
            // every column is typed object, so any property type fits.
            var properties = typeof(T).GetProperties().Where(p => p.GetIndexParameters().Length == 0).ToArray();
            foreach (var property in properties)
                table.Columns.Add(property.Name, typeof(object));
            // A null list gives a table with columns and no rows; a null property value is stored
            // as DBNull, so an item whose Name is null yields a row whose Name cell is DBNull.
            foreach (T item in items ?? Enumerable.Empty<T>())
                table.Rows.Add(properties.Select(p => p.GetValue(item, null) ?? DBNull.Value).ToArray());
            return table;
        }

        /// <summary>A column picking its value from a list (look-up column).</summary>
        private void AddLookupColumn(GridView view, string columnName, string displayMember, string caption, DataTable source, int width)
        {
            RepositoryItemLookUpEdit lookup = new RepositoryItemLookUpEdit();
            lookup.DataSource = source;
            lookup.DisplayMember = displayMember;
            // Value and display members are the same field, so the cell stores the shown text,
            // such as an item name, not a separate key.
            lookup.ValueMember = displayMember;
            GridColumn column = new GridColumn { Name = columnName, Caption = caption, FieldName = columnName, Visible = true, ColumnEdit = lookup };
            view.Columns.Add(column);
            // A width of -1 or less leaves the column at the grid's default width.
            if (width > -1)
                column.Width = width;
        }

        private void AddItemLookup(TransactionItem item)
        {
            // Each entry gets a fresh Guid, so adding the same item twice gives two entries with
            // the same ListId; Name, Number and ItemRef all take item.Name.
            _transactionGridItems.Add(new TransactionGridItem { ID = Guid.NewGuid(), Name = TypeOf(item), Price = PriceOf(item), Number = item.Name, ListId = item.ListId, ItemListID = item.ListId, ItemRef = item.Name, ItemType = item.Type.ToString() });
        }

        private void AddTransactionGridItem(TransactionItem item)
        {
            FillItem(item);
        }

        private static string TypeOf(TransactionItem item)
        {
            return item.Name;
        }

        private static double PriceOf(TransactionItem item)
        {
            return item.Price;
        }

        /// <summary>An item picked in a line fills the line (as a changed item cell does).</summary>
        private void ItemLookup_EditValueChanged(object sender, EventArgs e)
        {
            // Posting commits the look-up's value to the cell, which raises CellValueChanged and
            // so runs the same line filling as a typed-in item.
            billLinesView.PostEditor();
        }

        private void gridViewBillAddItem_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            gridViewItem_CellValueChanged(sender, e);
        }

        private void SetAmount(double amount)
        {
            // Stores into _subTotal, a different field from SubTotal.
            _subTotal = amount;
        }

        private void RefreshDetailGrid()
        {
            billLinesView.RefreshData();
        }

        private bool IsTaxInclusive()
        {
            // True only when both the lists and the settings are loaded and the settings' tax_tax
            // flag is set; if either is missing, the bill counts as tax exclusive.
            return metadataLists != null && userConfig != null && userConfig.tax_tax;
        }

        /// <summary>The lists the editors offer and the tables behind the grids.</summary>
        private void InitDefaults()
        {
            Metadata = metadataLists;
            offeredItems = new List<TransactionGridItem>();
            // Tables that already exist are kept, so a second call does not drop their rows.
            dtBill = dtBill ?? new DataTable();
            dtItems = dtItems ?? new DataTable();
            billLinesTable = _dataTable;
            expenseLinesTable = _dataTableTransLines;
            // Columns already present keep their type and data; only missing ones are added, with
            // Amount as decimal and every other column as string.
            foreach (string column in new[] { "Item", "ItemType", "Description", "Qty", "AmtUnitCost", "Amount", "SalesTaxCodeCode", "TaxAccountRef" })
            {
                if (!billLinesTable.Columns.Contains(column))
                    billLinesTable.Columns.Add(column, column == "Amount" ? typeof(decimal) : typeof(string));
            }
            // Here Amount is double, unlike the bill table's decimal, so code that moves amounts
            // between the two tables has to convert them.
            foreach (string column in new[] { "Item", "Description", "Amount", "TaxCodeCode", "Memo" })
            {
                if (!expenseLinesTable.Columns.Contains(column))
                    expenseLinesTable.Columns.Add(column, column == "Amount" ? typeof(double) : typeof(string));
            }
            gridBill.DataSource = billLinesTable;
            gridTransLines.DataSource = expenseLinesTable;
        }

        /// <summary>The header editors' lists from the metadata.</summary>
        private void SetValues()
        {
            // Each list is cleared before it is refilled, so repeated calls add no duplicates;
            // metadataLists must be set before this runs.
            classEdit.Properties.Items.Clear();
            classEdit.Properties.Items.AddRange(metadataLists.Classes);
            termsEdit.Properties.Items.Clear();
            termsEdit.Properties.Items.AddRange(metadataLists.Terms);
            customerMessageEdit.Properties.Items.Clear();
            customerMessageEdit.Properties.Items.AddRange(metadataLists.CustomerMessages);
            // Both dates start at today, so the due date equals the bill date until it is changed.
            billDateEdit.EditValue = DateTime.Today;
            dueDateEdit.EditValue = DateTime.Today;
        }

        private void LoadExpenseData()
        {
            gridTransLines.DataSource = expenseLinesTable;
        }

        private void LoadDetailData()
        {
            gridBill.DataSource = billLinesTable;
            // Totals are recomputed after rebinding, so the shown totals match the bound rows.
            CalculateTotals();
        }

        private void SetComboEvents()
        {
            // Each call adds one more handler, so calling it twice recomputes the totals twice for
            // every terms change.
            termsEdit.EditValueChanged += (s, e) => CalculateTotals();
        }

        /// <summary>The saved bill of the row the form was opened on.</summary>
        private void LoadSavedBill()
        {
            // A form opened without a saved row keeps its defaults.
            if (Record == null)
                return;
            // The "as string" cast gives null for a field that holds no text, which clears the
            // editor instead of failing.
            referenceNumberEdit.Text = Record.Fields["PONumber", Act.Framework.MutableEntities.FieldNameType.Database] as string;
            mailToEdit.Text = Record.Fields["MailTo", Act.Framework.MutableEntities.FieldNameType.Database] as string;
            serverRecordId = Record.Fields["ServerRID", Act.Framework.MutableEntities.FieldNameType.Database] as string;
        }

        private void AttachEvents()
        {
            // The designer already subscribes this handler on the same view, so after this call
            // each cell change runs it twice.
            billLinesView.CellValueChanged += gridViewItem_CellValueChanged;
        }
    }

    // Serialized copies of the bill as the editor keeps them.
    internal static class JsonEx
    {
        public static string Serialize(object application, string modelId, object value)
        {
            // Only value is serialized; the result is plain JSON text.
            return JsonConvert.SerializeObject(value);
        }

        public static T Deserialize<T>(object application, string key)
        {
            // Null or empty text gives default(T), which is null for reference types, instead of a
            // parser error.
            return string.IsNullOrEmpty(key) ? default(T) : JsonConvert.DeserializeObject<T>(key);
        }
    }

    // The caption of the editor's message boxes.
    internal sealed class LtInfo
    {
        /// <summary>
        /// A single shared instance; its caption is a constant.
        /// </summary>
        public static readonly LtInfo Instance = new LtInfo();

        public string MessageBoxCaption
        {
            get { return "QSales for Act!"; }
        }
    }

    // The tax account the bill's tax lines post to (the plug-in's sales tax item).
    internal static class QSyncHelper
    {
        public static string GetTaxAccountRef()
        {
            return "Sales Tax Payable";
        }
    }

    // The bill editor's font.
    internal static class FontHelper
    {
        public static System.Drawing.Font DefaultFont()
        {
            return Control.DefaultFont;
        }
    }

    // Kinds of metadata the editor looks records up in.
    internal static class ConfigHelper
    {
        public const string SearchByCustomer = "Customer";
    }

    // The sync gateway and the Act! side the bill editor saves through.
    internal static class QSyncAPI
    {
        public static ActHelper ActHelper
        {
            // The same ActHelper instance that CreateMetadataMemo writes through.
            get { return ActHelper.Instance; }
        }
    }

    // Detail windows of a saved bill: the bill's row shown in Act!.
    internal static class HQManager
    {
        public static void ShowTransactionDetail(CustomSubEntity record, Act.Framework.ActFramework framework, Guid contactId)
        {
            ShowItemDetail(record, framework);
        }

        public static void ShowItemDetail(CustomSubEntity record, Act.Framework.ActFramework framework)
        {
            // A null row shows nothing.
            if (record == null)
                return;
            // Shows the text of the fields collection in a message box with the editor's caption.
            MessageBox.Show(string.Join(Environment.NewLine, record.Fields.ToString()), LtInfo.Instance.MessageBoxCaption);
        }
    }

    internal static class EditBillExtensions
    {
        public static decimal ToDecimal(this string text)
        {
            decimal value;
            // Null or unparseable text gives 0 rather than throwing; NumberStyles.Any with the
            // current culture accepts, for example, "$1,234.50" as 1234.50 under an en-US culture.
            return decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out value) ? value : 0m;
        }

        public static double ToDouble(this string text)
        {
            double value;
            // Follows the same rule as ToDecimal, so text such as "abc" gives 0.
            return double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out value) ? value : 0d;
        }

        public static DateTimeOffset AsDate(this object value)
        {
            // A DateTime converts according to its Kind: a local or unspecified value takes the
            // local offset, and a UTC value takes offset zero.
            if (value is DateTime)
                return new DateTimeOffset((DateTime)value);
            DateTime parsed;
            // Null or unparseable input gives the current time, so a blank date cell becomes now.
            return value != null && DateTime.TryParse(value.ToString(), out parsed) ? new DateTimeOffset(parsed) : DateTimeOffset.Now;
        }

        /// <summary>The metadata record of that kind with that list id.</summary>
        public static object GetConfigEntityById(this MetadataConfigItem metadata, string kind, string id)
        {
            // Only the Customer kind is searched; any other kind, a missing customer list or an id
            // with no match gives null, and when ids repeat the first match wins.
            if (kind == ConfigHelper.SearchByCustomer && metadata.Customers != null)
                return metadata.Customers.FirstOrDefault(c => c.ListId == id);
            return null;
        }

        /// <summary>Links a new bill row to its contact.</summary>
        public static void FillDefaults(this CustomSubEntity record, object application, Transaction transaction, Contact contact)
        {
            // application must be an ActApplication or the cast throws; a null contact leaves the
            // row unlinked.
            if (contact != null)
                record.SetContacts(((ActApplication)application).ActFramework.Contacts.GetContactsByID(null, new[] { contact.ID }));
        }

        /// <summary>Writes the bill into its Act! row (as the sync writes transactions).</summary>
        public static void CreateMetadataMemo(this ActApplication application, Transaction transaction, CustomSubEntity record, TransactionType type, bool isEditing)
        {
            ActHelper.Instance.Transaction2Act(transaction, record, type, isEditing);
        }

        /// <summary>Sends the bill to the sync gateway.</summary>
        public static void SaveTransactionAsync(this ActApplication application, string transactionId, Transaction transaction, TransactionType type)
        {
            // Posts under "bills" and returns only after the call completes, despite the method's
            // name.
            Import2.SyncApiClient.Instance().CreateTransaction("bills", transaction);
        }

        /// <summary>The gateway's copy of the bill.</summary>
        public static Transaction GetTransactionAsync(this ActApplication application, string transactionId, TransactionType type)
        {
            // Looks the bill up by its id through the same gateway client the save uses.
            return Import2.SyncApiClient.Instance().GetTransaction(transactionId);
        }
    }
}
