/*
 * Fills and recalculates the bill editing form's grids from a stored record and from items picked
 * in the line grid. LoadRecord copies the record's header fields into the editors and shows its
 * amount. It then fetches the record's transaction details and sends each one either to the
 * expense table (type "ACCOUNT") or to the bill lines table. Picking an item in the line grid's
 * lookup editor copies that item's data into the focused row, then runs the cell-changed handler
 * and the total calculation. CalculateSubtotals gives each subtotal row the sum of every ordinary
 * line above it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DorleTro.Shared.Items;
using QBImportTable.Classes;
using DorleTro.Shared.Metadata;
using DorleTro.API.Manager;


namespace QBImportTable
{
    public partial class EditBillForm : XtraForm
    {
		/// <summary>
		/// Reads the row chosen in the lookup editor that raised the event and finds the matching
		/// item in metadataLists by list ID. If no item matches, the row is left unchanged, but the
		/// cell-changed handler and totals still run.
		/// </summary>
		void gridViewBillAddItem_ShownEditor(object sender, EventArgs e)
        {
            TransactionGridItem selected = null;

            int rowHandle = billLinesView.FocusedRowHandle;
            // A negative focused handle means there is no data row to fill, so nothing is done.
            if (rowHandle < 0)
                return;

            // The sender must be a LookUpEdit, or this cast throws InvalidCastException.
            var view = (LookUpEdit)sender;
            object orec;
            orec = view.GetSelectedDataRow();
            selected = orec as TransactionGridItem;

            if (selected == null)
                return;

            var currItem = metadataLists.TransactionItems.FirstOrDefault(x => x.ListId == selected.ItemListID);
            if (currItem != null)
            {
                // The row handle is resolved through the view, so the row shown is the one filled
                // even when the view is sorted or filtered.
                DataRow row = billLinesView.GetDataRow(rowHandle);
                row["Item"] = currItem;
                row["Description"] = currItem.Description;
                row["Quantity"] = 1;
                row["ItemType"] = currItem.Type.ToString();
                row["Amount"] = currItem.Amount;

                // Matches the tax code whose list ID is the item's tax code; an item without one
                // gets no rate.
                var value = metadataLists.TaxCodes.FirstOrDefault(x => x.ListId == currItem.TaxCode);
                row["TaxProfessional"] = value?.SalesTaxRate;

                // The RH_SalesTax1Percent value wins and is shown negated, so 5 gives "-5%".
                // Otherwise SalesTax1Percent 8 gives "8%". With neither, the item's Amount is
                // stored as the rate.
                if (currItem.RH_SalesTax1Percent > 0)
                    row["Rate"] = "-" + currItem.RH_SalesTax1Percent.ToString() + "%";
                else if (currItem.SalesTax1Percent > 0)
                    row["Rate"] = currItem.SalesTax1Percent.ToString() + "%";
                else
                    row["Rate"] = currItem.Amount;
            }

            // Raises the cell-changed handler for column index 1 of this row with a null value, so
            // its per-line recalculation runs as if that cell had been edited.
            gridViewBillAddItem_CellValueChanged(billLinesView, new CellValueChangedEventArgs(rowHandle, billLinesView.Columns[1], null));
            CalculateTotals();
        }

        /// <summary>
        /// Subtotals are cumulative because the running sum is never reset. With amounts 10, 20,
        /// subtotal, 5, subtotal, the first subtotal gets 30 and the second gets 35. Each subtotal
        /// row's Rate is cleared.
        /// </summary>
        private void CalculateSubtotals()
        {
            decimal val = 0;
            if (billLinesTable == null)
                return;

            for (int i = 0; i < billLinesTable.Rows.Count; i++)
            {
                string itemType = null;
                // An empty cell holds DBNull, whose text is empty, so that row counts as an
                // ordinary line.
                if (billLinesTable.Rows[i]["ItemType"] != null)
                    itemType = (billLinesTable.Rows[i]["ItemType"]).ToString();
                if (itemType != null && itemType == ItemType.Subtotal.ToString())
                {
                    billLinesTable.Rows[i]["Amount"] = val;
                    billLinesTable.Rows[i]["Rate"] = null;
                }
                else
                {
                    // A row without an Amount (DBNull) adds nothing to the running sum.
                    val += (billLinesTable.Rows[i]["Amount"] as decimal?).GetValueOrDefault();
                }
            }
        }

        /// <summary>
        /// Each lookup editor is resolved by matching the stored list ID against metadataLists. A
        /// missing or unmatched ID leaves that editor's value null.
        /// </summary>
        private void LoadRecord()
        {
            mailToEdit.Enabled = false;
            savedStateLabel.Visible = true;

            serverRecordId = Record.Fields["ServerRID", FieldNameType.Database] as String;

            classEdit.EditValue = metadataLists.Classes.FirstOrDefault(x => x.ListId == Record.Fields["ClassReferenceListId", FieldNameType.Database] as string);
            termsEdit.EditValue = metadataLists.Terms.FirstOrDefault(x => x.ListId == Record.Fields["TermsRefListId", FieldNameType.Database] as string);
            customerMessageEdit.EditValue = metadataLists.CustomerMessages.FirstOrDefault(x => x.ListId == Record.Fields["CustomerMessageRefListId", FieldNameType.Database] as string);
            dueDateEdit.EditValue = Record.Fields["ShipDate", FieldNameType.Database] as DateTime?;
            billDateEdit.EditValue = Record.Fields["TransactionDate", FieldNameType.Database] as DateTime?;
            referenceNumberEdit.Text = Record.Fields["PONumber", FieldNameType.Database] as string;
            mailToEdit.Text = Record.Fields["MailTo", FieldNameType.Database] as String;

            decimal? amount = Record.Fields["Amount", FieldNameType.Database] as decimal?;
            // A record without an Amount shows 0.
            SetAmount((double)amount.GetValueOrDefault());

            var custManager = new ActHelper();
            var dtls = custManager.GetTransactionItems(Record.ID);

            // A null detail list leaves both line tables as they were.
            if (dtls == null)
                return;

            foreach (var detail in dtls)
            {
                var type = detail.Fields["ItemType", FieldNameType.Database];
                string temp = null;
                if (type != null)
                {
                    temp = type.ToString();
                }

                DataRow newROw = null;
                TransactionGridItem newItem = null;

                // The type check ignores case. Account lines go only to expenseLinesTable and skip
                // the bill-line handling below.
                if (temp?.ToUpper() == "ACCOUNT")
                {
                    newROw = expenseLinesTable.NewRow();
                    newROw["TaxAccountRef"] = QSyncHelper.GetTaxAccountRef();
                    newROw["Order"] = detail.Fields["OrderNumber", FieldNameType.Database];
                    newROw["Memo"] = detail.Fields["Description", FieldNameType.Database];
                    newROw["Amount"] = detail.Fields["Amount", FieldNameType.Database] ?? DBNull.Value;
                    newROw["TaxCodeCode"] = detail.Fields["TaxCodeCode", FieldNameType.Database];
                    newROw["IsTaxable"] = detail.Fields["IsTaxable", FieldNameType.Database];
                    newROw["SalesTax1Percent"] = detail.Fields["SalesTax1Percent", FieldNameType.Database];
                    newROw["SalesTaxCodeCode"] = detail.Fields["SalesTaxCodeCode", FieldNameType.Database];
                    expenseLinesTable.Rows.Add(newROw);
                    continue;
                }

                newROw = billLinesTable.NewRow();

                string itemName = detail.Fields["ItemFullName", FieldNameType.Database]?.ToString();
                if (!string.IsNullOrEmpty(itemName))
                {
                    // The stored full name is matched against offeredItems by ItemRef. If nothing
                    // matches, the raw name string goes into the Item cell and ItemType stays
                    // null.
                    newItem = offeredItems.FirstOrDefault(x => x.ItemRef == itemName);
                    if (newItem != null)
                        newROw["Item"] = newItem;
                    else
                        newROw["Item"] = itemName;
                }

                newROw["TaxAccountRef"] = QSyncHelper.GetTaxAccountRef();
                newROw["Order"] = detail.Fields["OrderNumber", FieldNameType.Database];
                newROw["Description"] = detail.Fields["Description", FieldNameType.Database];
                newROw["Quantity"] = detail.Fields["Quantity", FieldNameType.Database];
                newROw["Amount"] = detail.Fields["Amount", FieldNameType.Database] ?? DBNull.Value;
                // On load this column gets the tax code text, while picking an item fills it with
                // the tax code's sales tax rate.
                newROw["TaxProfessional"] = detail.Fields["TaxCodeCode", FieldNameType.Database];
                newROw["SalesTax1Percent"] = detail.Fields["SalesTax1Percent", FieldNameType.Database];
                newROw["SalesTaxCodeCode"] = detail.Fields["SalesTaxCodeCode", FieldNameType.Database];

                var rate = detail.Fields["Rate", FieldNameType.Database];
                string rateText = null;
                if (rate != null)
                {
                    rateText = rate.ToString();
                }

                // A detail without a Rate value leaves the row's rate empty; a rate without "%"
                // must parse as a decimal or Parse throws.
                if (rateText?.Contains("%") == true)
                    newROw["Rate"] = rateText;
                else if (rateText != null)
                    newROw["Rate"] = decimal.Parse(rateText.Replace("%", ""));

                newROw["ItemType"] = newItem != null ? newItem.ItemType.ToString() : null;

                // When tax_tax is set, a line named "SUBTOTAL" in any case is marked as a subtotal
                // even if it matched no offered item. CalculateSubtotals can then recompute its
                // Amount.
                if (userConfig.tax_tax == true)
                {
                    if (itemName?.ToUpper() == "SUBTOTAL")
                        newROw["ItemType"] = ItemType.Subtotal.ToString();
                }

                billLinesTable.Rows.Add(newROw);
            }
        }

        /// <summary>
        /// Each call appends the class and terms lists to the combo items, so calling it twice
        /// lists every entry twice.
        /// </summary>
        void FillComboboxClassAndTerm()
        {
            classEdit.Properties.Items.AddRange(metadataLists.Classes);
            termsEdit.Properties.Items.AddRange(metadataLists.Terms);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

    }
}
