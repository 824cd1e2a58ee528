/*
 * These handlers back a form for creating a transaction and for showing an existing record's
 * values. The combo boxes are filled from ConfigItem lists, and an items DataTable sits behind the
 * grid. Editing Rate or Quantity recomputes that row's Amount and then CalculateTotals, which sums
 * rate times quantity over every row and applies the selected tax code's rate. Saving builds a new
 * Transaction from the editors and rows, sends it through AddGatewayTransaction, reloads it by the
 * returned id, and imports it into a newly created custom entity.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using QBImportTable.Classes;
using DorleTro.Shared.Metadata;
using DorleTro.Shared.Payments;
using DorleTro.Shared.Items;

using System.Data;
using Act.Framework.MutableEntities;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace QBImportTable
{
    /// <summary>
    /// Form to Edit or Create Transaction.
    /// </summary>
    public partial class EditTransactionForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Needs Record and CurrentTransaction set beforehand. Each lookup matches by Name, and
        /// FirstOrDefault leaves the editor empty when no entry matches.
        /// </summary>
        private void LoadFormData()
        {
            // The as-cast gives null when the display value isn't a string, and then no account
            // matches.
            string sAccount = Record.Fields["Account", FieldNameType.Display] as string;

            ClassCombo.EditValue = ConfigItem.Classes.FirstOrDefault(c => c.Name == CurrentTransaction.Class);

            ArAccountCombo.EditValue = ConfigItem.ArAccounts.FirstOrDefault(a => a.Name == sAccount);

            NumberTextEdit.Text = Record.Fields["PO#", FieldNameType.Display] as string;
        }

        private void FillComboBoxes()
        {
            ClassCombo.Properties.Items.AddRange(ConfigItem.Classes);
            // Only accounts of type AccountsReceivable are offered in this combo.
            ArAccountCombo.Properties.Items.AddRange(ConfigItem.ArAccounts.Where(a => a.AccountType == ArAccountType.AccountsReceivable).ToList());
            SalesRepCombo.Properties.Items.AddRange(ConfigItem.SalesRep);
            PaymentComboBox.Properties.Items.AddRange(ConfigItem.Terms);
            ClassComboBox.Properties.Items.AddRange(ConfigItem.CustomerMessages);
            TaxCodeCombo.Properties.Items.AddRange(ConfigItem.TaxCodes);
        }

        /// <summary>
        /// Closes the form without saving anything.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void AddItemRow(object sender, EventArgs e)
        {
            DataRow row = ItemsTable.NewRow();
            // Only Id is filled, so the other cells start as DBNull, which the later as-casts read
            // as 0.
            row["Id"] = Guid.NewGuid();
            ItemsTable.Rows.Add(row);
        }

        private void DeleteSelectedRows(object sender, EventArgs e)
        {
            // Negative handles don't point to a data row, so nothing is removed for them.
            int rowHandle = ItemsGridView.FocusedRowHandle;

            if (rowHandle >= 0)
            {
                // FocusedRowHandle is turned into a data-source index, so the row shown is the
                // one removed even when the grid is sorted.
                ItemsTable.Rows.RemoveAt(ItemsGridView.GetDataSourceRowIndex(rowHandle));
            }
        }

        private void OnItemCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Negative handles have no DataRow behind them, so GetDataRow can't be used.
            if (e.RowHandle < 0)
            {
                return;
            }

            // Only Rate and Quantity feed the amount, so edits to other columns are ignored.
            if (e.Column.FieldName != "Rate" && e.Column.FieldName != "Quantity")
            {
                return;
            }

            DataRow row = ItemsGridView.GetDataRow(e.RowHandle);

            // set the Amount of the row based on quantity and rate
            int quantity = (row["Quantity"] as int?).GetValueOrDefault();
            decimal rate = (row["Rate"] as decimal?).GetValueOrDefault();

            decimal amount = quantity * rate;

            row["Amount"] = amount;

            CalculateTotals();
        }

        private void OnSaveClicked(object sender, EventArgs e)
        {
            try
            {
                // createInvoice is true only when no tax code is chosen, and the save then stops
                // with a warning.
                var createInvoice = TaxCodeCombo.SelectedItem == null;

                if (createInvoice)
                {
                    MessageBox.Show("", ReadSharedSetting(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // In edit mode nothing is saved, even when a tax code is selected.
                if (IsEditMode)
                {
                    return;
                }

                var taxCode = TaxCodeCombo.SelectedItem as TaxCode;

                var arAccount = ArAccountCombo.EditValue as ArAccount;
                var @class = ClassCombo.EditValue as Class;
                var salesRep = SalesRepCombo.EditValue as SalesRep;
                var terms = PaymentComboBox.EditValue as QBTerm;
                var message = ClassComboBox.EditValue as CustomerMessage;

                // Each save replaces CurrentTransaction with a fresh object.
                CurrentTransaction = new Transaction
                {
                    Items = new List<TransactionItem>()
                };

                // Null-conditionals leave a field null when its combo has no selection.
                CurrentTransaction.ArAccount = arAccount?.Name;
                CurrentTransaction.Class = @class?.Name;

                // SelectedItem was checked for null above. An item that isn't a TaxCode makes
                // taxCode null here, and the catch reports the error.
                CurrentTransaction.SalesTaxCode = taxCode.Name;
                CurrentTransaction.SalesRep = salesRep?.Name;
                CurrentTransaction.Term = terms?.Name;
                CurrentTransaction.CustomerMessage = message?.Name;

                CurrentTransaction.Date = InvoiceDateEdit.DateTime;

                CurrentTransaction.DueDate = DueDateEdit.DateTime;

                // Each row becomes one item. The Amount column isn't copied, and the decimal rate
                // becomes a double Price.
                for (int i = 0; i < ItemsTable.Rows.Count; i++)
                {
                    var item = new TransactionItem();
                    var row = ItemsTable.Rows[i];

                    item.FullName = row["Item"]?.ToString();
                    item.Price = (double)(row["Rate"] as decimal?).GetValueOrDefault();
                    item.Quantity = (row["Quantity"] as int?).GetValueOrDefault();
                    item.Description = row["Description"]?.ToString();
                    CurrentTransaction.Items.Add(item);
                }

                // The returned id is cast to string and used to reload the stored transaction,
                // whose RefNumber is shown next.
                string transactionId = (string)AddGatewayTransaction(GetGatewaySession(), CustomerId, CurrentTransaction);

                CurrentTransaction = (Transaction)LoadGatewayRecord(GetGatewaySession(), transactionId);

                MessageBox.Show("Transaction Created: " + CurrentTransaction.RefNumber, ReadSharedSetting(), MessageBoxButtons.OK, MessageBoxIcon.Information);

                // The new entity is linked to the contacts that GetContactAsList returns before
                // the transaction is imported into it.
                Record = QBCore.QSalesDataTable.CreateCustomEntity();
                SetCustomEntityContacts(Record, GetContactAsList(GetContacts(GetActFramework(GetApplication())), GetContact()));

                ImportTransaction(CurrentTransaction, Record, TransactionType.Invoice, false);
            }
            catch (Exception ex)
            {
                // Any step's exception lands here, and steps already done, such as the gateway
                // add, are not undone.
                MessageBox.Show(ex.Message, ReadSharedSetting(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void OnPlaceholderClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// SetSubtotalAmount receives the raw tax rate, not a money amount.
        /// </summary>
        private void OnTaxCodeChanged(object sender, EventArgs e)
        {
            TaxCode selectedTaxCode = TaxCodeCombo.SelectedItem as TaxCode;

            if (selectedTaxCode != null)
            {
                // Same lookup as in CalculateTotals; a tax code with no matching sales tax gives a
                // rate of 0.
                var tax = ConfigItem.ItemSalesTaxes.FirstOrDefault(t => t.ListId == selectedTaxCode.ListId);

                SetSubtotalAmount(tax?.TaxRate ?? 0);
            }

            CalculateTotals();
        }

        public void CalculateTotals()
        {
            // The subtotal is recomputed from Rate and Quantity, not read from the Amount column.
            double totalAmount = 0;

            // Both outputs are reset before each recalculation.
            SetTotalAmount(0);
            SetTaxAmount(0);

            // A null ItemsTable gives a subtotal of 0.
            if (ItemsTable != null)
            {
                foreach (DataRow row in ItemsTable.Rows)
                {
                    decimal? rate = row["Rate"] as decimal?;
                    int? qty = row["Quantity"] as int?;

                    totalAmount += (double)rate.GetValueOrDefault() * qty.GetValueOrDefault();
                }
            }

            TaxCode selectedTaxCode = TaxCodeCombo.SelectedItem as TaxCode;

            if (selectedTaxCode != null)
            {
                var tax = ConfigItem.ItemSalesTaxes.FirstOrDefault(t => t.ListId == selectedTaxCode.ListId);

                // TaxRate is treated as a percentage, so a rate of 8 on a 50 total passes 4 here.
                // FirstOrDefault returns null when no sales tax shares the code's ListId, and the
                // rate is then 0.
                SetTotalAmount(totalAmount * ((tax?.TaxRate ?? 0) / 100));
            }

            // SetTaxAmount receives the subtotal plus the value GetTotalAmount returns. With a 50
            // subtotal and a tax of 4, it receives 54.
            SetTaxAmount(totalAmount + GetTotalAmount());
        }

        /// <summary>
        /// Shared handler so any change to a totals input recalculates.
        /// </summary>
        private void OnTotalsInputChanged(object sender, EventArgs e)
        {
            CalculateTotals();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // components holds the designer-created components and is released only on an
                // explicit dispose.
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
