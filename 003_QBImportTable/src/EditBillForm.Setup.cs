/*
 * Builds the column layout of this form's bill grid and line-item grid, and the DataTable schemas
 * behind them. DefinitionColumns sets up the bill grid with lookups drawn from the shared Metadata
 * collections, rebuilds the bill table, then calls Init. Init does the same for the item grid: an
 * item-number lookup editor, a tax-code drop-down, numeric display formats and the item table's
 * columns. Both grids and tables are cleared first, so running the setup again does not duplicate
 * columns, but it does discard existing rows. Changing a tax code in the item grid triggers
 * CalculateTotals.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using QBImportTable.Classes;
using DorleTro.Shared.Metadata;

namespace QBImportTable
{
    public partial class EditBillForm : XtraForm
    {
        private void DefinitionColumns()
        {
            // Định nghĩa columns cho GridView
            gvBill.Columns.Clear();
            // Each lookup column gets its list from a Metadata collection, turned into a DataTable
            // by ToDataTable.
            AddLookupColumn(gvBill, "ARAccount", "AccountName", "ARAccount", ToDataTable<ArAccount>(Metadata.ArAccounts), -1);
            AddLookupColumn(gvBill, "TaxCode", "Name", "TaxCode", ToDataTable<TaxCode>(Metadata.TaxCodes), -1);
            AddColumn(gvBill, "AmountTotal", "AmountTotal", -1);
            AddColumn(gvBill, "MsgInvoice", "MsgInvoice", -1);
            AddLookupColumn(gvBill, "CustomerName", "Name", "CustomerName", ToDataTable<CustomerDto>(Metadata.Customers), -1);
            AddColumn(gvBill, "NonTaxable", "NonTaxable", -1);
            // Best-fit runs only after every column exists, so all of them are sized to their
            // content.
            gvBill.BestFitColumns();

            // Định nghĩa columns cho DataTable
            dtBill.Columns.Clear();
            // Rows are dropped along with the columns, so the table starts empty with only the
            // schema below.
            dtBill.Rows.Clear();
            // InvoiceID and InvoiceNumber have no column in gvBill, so they travel with each row
            // without being shown.
            dtBill.Columns.Add("InvoiceID", typeof(Guid));
            dtBill.Columns.Add("InvoiceNumber", typeof(string));
            dtBill.Columns.Add("ARAccount", typeof(string));
            dtBill.Columns.Add("TaxCode", typeof(string));
            dtBill.Columns.Add("AmountTotal", typeof(double));
            dtBill.Columns.Add("CustomerName", typeof(string));
            dtBill.Columns.Add("NonTaxable", typeof(bool));
            dtBill.Columns.Add("MsgInvoice", typeof(string));

            // The item grid is only built from here, after the bill grid and table are ready.
            Init();
        }

        private void Init()
        {
            _transactionGridItems = new List<TransactionGridItem>();
            RepositoryItemLookUpEdit repoLookupItem = new RepositoryItemLookUpEdit();
            // The null-conditional call means a null TransactionItems leaves the lookup list empty
            // instead of throwing.
            Metadata.TransactionItems?.ForEach(AddItemLookup);
            // Only ItemNumber is shown in the popup list.
            _ = repoLookupItem.Columns.Add(
                new LookUpColumnInfo("ItemNumber", "ItemNumber"));
            repoLookupItem.DataSource = _transactionGridItems;
            repoLookupItem.PopupFormMinSize = new Size(300, 0);
            repoLookupItem.TextEditStyle = TextEditStyles.Standard;
            // Together with the empty NullText, this lets the user clear an item and see a blank
            // cell.
            repoLookupItem.AllowNullInput = DefaultBoolean.True;
            repoLookupItem.NullText = "";
            // The popup keeps only entries whose text begins with what was typed, so typing "AB"
            // keeps "AB-100" but not "XAB".
            repoLookupItem.PopupFilterMode = PopupFilterMode.StartsWith;
            repoLookupItem.EditValueChanged += ItemLookup_EditValueChanged;

            RepositoryItemComboBox repoComboTaxCode = new RepositoryItemComboBox();
            _transactionGridItems = new List<TransactionGridItem>();
            Metadata.TransactionItems?.ForEach(AddTransactionGridItem);
            // The blank first entry lets a line have no tax code.
            repoComboTaxCode.Items.Add("");
            // Null or empty names are skipped, so the only blank choice is the one added above.
            repoComboTaxCode.Items.AddRange(Metadata.TaxCodes
                .Where(x => !string.IsNullOrEmpty(x.Name))
                .Select(x => x.Name)
                .ToList());
            // The text box is hidden, so a tax code can only be picked from the list, not typed
            // in.
            repoComboTaxCode.TextEditStyle = TextEditStyles.HideTextEditor;
            repoComboTaxCode.EditValueChanged += TaxCodeComboBox_EditValueChanged;

            // Định nghĩa columns cho GridView
            gvItems.Columns.Clear();
            int index;
            _ = gvItems.Columns.Add(new GridColumn
            {
                Name = "colItemNumber",
                Caption = "ItemNumber",
                FieldName = "ItemNumber",
                Visible = true,
                ColumnEdit = repoLookupItem,
                Width = 15
            });
            _ = gvItems.Columns.Add(new GridColumn
            {
                Name = "colQuantity",
                Caption = "Quantity",
                FieldName = "Quantity",
                Visible = true,
                Width = 1,
                ColumnEdit = new RepositoryItemSpinEdit
                {
                    EditValueChangedFiringMode = EditValueChangedFiringMode.Buffered
                }
            });
            _ = gvItems.Columns.Add(new GridColumn
            {
                Name = "colDescription",
                Caption = "Description",
                FieldName = "Description",
                Visible = true,
                ColumnEdit = new RepositoryItemMemoEdit { WordWrap = true }
            });
            // The index returned by Add is kept so the column just added can be given its display
            // format.
            index = gvItems.Columns.Add(new GridColumn
            {
                Name = "colUnitPrice",
                Caption = "UnitPrice",
                FieldName = "UnitPrice",
                Visible = true,
                Width = 3
            });
            gvItems.Columns[index].DisplayFormat.FormatType = FormatType.Numeric;
            // F2 shows two decimal places, so 12.5 appears as 12.50.
            gvItems.Columns[index].DisplayFormat.FormatString = "F2";
            index = gvItems.Columns.Add(new GridColumn
            {
                Name = "colAmountTotal",
                Caption = "AmountTotal",
                FieldName = "AmountTotal",
                Visible = true,
                Width = 3
            });
            gvItems.Columns[index].DisplayFormat.FormatType = FormatType.Numeric;
            gvItems.Columns[index].DisplayFormat.FormatString = "F2";
            _ = gvItems.Columns.Add(new GridColumn
            {
                Name = "colTaxCode",
                Caption = "Tax Code",
                FieldName = "TaxCode",
                Visible = true,
                ColumnEdit = repoComboTaxCode,
                Width = 5
            });
            AddLookupColumn(gvItems, "CustomerName", "Name", "CustomerName", ToDataTable<CustomerDto>(Metadata.Customers), -1);
            AddColumn(gvItems, "NonTaxable", "NonTaxable", -1);

            // Định nghĩa columns cho DataTable
            dtItems.Columns.Clear();
            dtItems.Rows.Clear();
            // GL_Account has no column in gvItems, so its value is kept in the table but not
            // shown.
            dtItems.Columns.Add("InvoiceID", typeof(Guid));
            dtItems.Columns.Add("InvoiceNumber", typeof(string));
            dtItems.Columns.Add("ItemNumber", typeof(string));
            dtItems.Columns.Add("Quantity", typeof(double));
            dtItems.Columns.Add("Description", typeof(string));
            dtItems.Columns.Add("UnitPrice", typeof(string));
            dtItems.Columns.Add("AmountTotal", typeof(decimal));
            dtItems.Columns.Add("TaxCode", typeof(string));
            dtItems.Columns.Add("GL_Account", typeof(string));
            dtItems.Columns.Add("CustomerName", typeof(string));
            dtItems.Columns.Add("NonTaxable", typeof(bool));
        }

        private void TaxCodeComboBox_EditValueChanged(object sender, EventArgs e)
        {
            // Any tax-code change on a line refreshes the totals at once.
            CalculateTotals();
        }
    }
}
