/*
 * Collects the bill form's header fields and its two grids (item lines and expense lines) into one
 * Transaction, then either creates a new record or updates the stored one. A stored-state flag,
 * isSavedBill, chooses the path: the first save builds a custom entity and metadata memo and then
 * reloads the form through AfterFirstDownload, while later saves reuse the stored transaction's
 * identifiers to save over it and re-read it. Cell edits in the item grid recompute each line's
 * Amount before totals are refreshed. Each handler reports its own errors in a message box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Act.Framework.CustomEntities;
using DevExpress.XtraEditors;
using QBImportTable.Classes;
using DorleTro.API.Manager;
using DorleTro.Shared.Items;
using DorleTro.Shared.Metadata;
using DorleTro.Shared.Payments;
using DorleTro.Shared.Transactions;

namespace QBImportTable
{
    public partial class EditBillForm : XtraForm
    {
        #region "[ Event Controls ] "
        /// <summary>
        /// Each new line gets remove set to false, because Save casts that column straight to bool.
        /// </summary>
        private void btnAddItem_Click(object sender, EventArgs e)
        {
            DataRow dtRow;

            dtRow = billLinesTable.NewRow();
            dtRow["Delete"] = "";
            dtRow["remove"] = false;
            billLinesTable.Rows.Add(dtRow);
        }

        private void btnAddExpense_Click(object sender, EventArgs e)
        {
            DataRow dtRow;

            dtRow = expenseLinesTable.NewRow();
            dtRow["Delete"] = "";
            dtRow["remove"] = false;
            expenseLinesTable.Rows.Add(dtRow);
        }

        private void btnRemoveExpense_Click(object sender, EventArgs e)
        {
            // A negative index means no data row is focused, so nothing is removed.
            int i = expenseLinesView.GetFocusedDataSourceRowIndex();
            if (i >= 0)
            {
                expenseLinesTable.Rows.RemoveAt(i);
            }
        }

        private void gridViewItem_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            DataRow row;
            decimal amt;
            string rate;
            decimal percent;
            double qty;
            string _qty;

            // Only edits to price or quantity on real data rows (non-negative handles) recompute
            // Amount, but the grid refresh and totals below run after any cell change.
            if (e.RowHandle >= 0 && (e.Column.FieldName == "AmtUnitCost" || e.Column.FieldName == "Qty"))
            {
                row = billLinesView.GetDataRow(e.RowHandle);
                amt = 0;
                rate = row["AmtUnitCost"]?.ToString();
                // A price such as "10%" marks a percentage line: its quantity is cleared and its
                // Amount is that share of the line above.
                if (rate.Contains("%"))
                {
                    row["Qty"] = DBNull.Value;
                    percent = rate.Replace("%", "").ToDecimal() / 100;
                    // The first row has no line above, so a percentage there always yields 0; for
                    // example, "10%" under a row whose Amount is 250 gives 0.10 × 250 = 25.
                    if (e.RowHandle > 0)
                    {
                        // Reads the previous row as shown in the grid view; a null or DBNull
                        // Amount counts as 0.
                        object prev = billLinesView.GetDataRow(e.RowHandle - 1)?["Amount"];
                        amt = (prev == null || prev == DBNull.Value ? 0 : Convert.ToDecimal(prev)) * percent;
                        row["Amount"] = amt;
                    }
                    else
                    {
                        row["Amount"] = 0;
                    }
                }
                else
                {
                    // An empty quantity counts as 0, so the line's Amount becomes 0 until a
                    // quantity is entered.
                    qty = 0.0;
                    _qty = row["Qty"]?.ToString();
                    if (!string.IsNullOrEmpty(_qty))
                    {
                        qty = _qty.ToDouble();
                    }
                    // For example, Qty "3" and price "12.50" give Amount 37.50.
                    amt = (decimal)qty * rate.ToDecimal();
                    row["Amount"] = amt;
                }
            }

            RefreshDetailGrid();
            CalculateTotals();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Save(false);
        }

        private void Save(bool saveExit = false)
        {
            try
            {
                Transaction frm = new Transaction()
                {
                    Items = new List<TransactionItem>(),
                    ExpenseItems = new List<ExpenseLineItem>()
                };
                frm.Payee = classEdit.SelectedItem?.ToString();
                QBTerm term = termsEdit.SelectedItem as QBTerm;
                frm.Term = term?.Name;
                frm.PoNumber = customerMessageEdit.Text;
                frm.DueDate = dueDateEdit.EditValue.AsDate();
                frm.Date = billDateEdit.EditValue.AsDate();
                frm.Memo = mailToEdit.Text;
                frm.RefNumber = referenceNumberEdit.Text;
                frm.IsTaxInclusive = IsTaxInclusive();
                // Assigned before the lines are added, so the first-save branch below works on
                // this same object with all of its lines.
                editedTransaction = frm;

                if (expenseLinesTable != null)
                {
                    foreach (DataRow row2 in expenseLinesTable.Rows)
                    {
                        var drex = row2;

                        DorleTro.Shared.Transactions.ExpenseLineItem expBill
                            = new DorleTro.Shared.Transactions.ExpenseLineItem
                            {
                                AccountName = drex["Account"]?.ToString(),
                                AllowRemove = (bool)drex["remove"],
                                CustomerName = drex["CR"]?.ToString(),
                                Class = drex["Class"]?.ToString(),
                                Memo = drex["Memo"]?.ToString(),
                                Amount = drex["Amt"] == DBNull.Value ? 0 : Convert.ToDouble(drex["Amt"] ?? 0)
                            };

                        frm.ExpenseItems.Add(expBill);
                    }
                }

                if (billLinesTable != null)
                {
                    foreach (DataRow row1 in billLinesTable.Rows)
                    {
                        var dr = row1;

                        DorleTro.Shared.Items.TransactionItem item =
                            new TransactionItem
                            {
                                Name = dr["Item"]?.ToString(),
                                Description = dr["Descr"]?.ToString(),
                                AllowRemove = (bool)dr["remove"],
                                Quantity = (int)(dr["Qty"] as double?).GetValueOrDefault(),
                                Price = (dr["AmtUnitCost"]?.ToString() ?? "0.0").ToDouble(),
                                TaxCode = dr["TaxCode"]?.ToString(),
                                ClassificationQbClassName = dr["Class"]?.ToString(),
                                Amount = (double)(dr["Amount"] as decimal?).GetValueOrDefault()
                            };
                        frm.Items.Add(item);
                    }
                }

                // On the first save the transaction is round-tripped through JsonEx with the model
                // id, then turned into a new custom entity and a metadata memo.
                if (!isSavedBill)
                {
                    string key = JsonEx.Serialize(QBCore._act, billModelId, editedTransaction);
                    editedTransaction = JsonEx.Deserialize<Transaction>(QBCore._act, key);
                    Record = ((CustomSubEntityManager<CustomSubEntity>)ActHelper.Instance.QSalesDataTable).CreateCustomEntity();
                    Record.FillDefaults(QBCore._act, editedTransaction, Contact);
                    QBCore._act.CreateMetadataMemo(editedTransaction, Record, TransactionType.Bill, false);
                    // Save-and-exit closes the dialog with OK; a plain save marks the bill as
                    // saved and re-runs the form set-up, which then takes its saved-bill path.
                    if (saveExit)
                    {
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        isSavedBill = true;
                        AfterFirstDownload();
                    }
                }
                else
                {
                    // The stored transaction is read from serverRecordId so that its TransactionId
                    // and ExpansionId carry over and the save lands on the same transaction.
                    Transaction b4EditTT = JsonEx.Deserialize<Transaction>(QBCore._act, serverRecordId);
                    string newTransactionId = b4EditTT.TransactionId;
                    string expansionId = b4EditTT.ExpansionId;
                    frm.TransactionId = newTransactionId;
                    frm.ExpansionId = expansionId;
                    frm.ModelId = billModelId;
                    // Creation stamps are cleared on the outgoing copy before it is saved.
                    frm.CreatedAt = null;
                    frm.CreatedByUserId = null;

                    QBCore._act.SaveTransactionAsync(newTransactionId, frm, TransactionType.Bill);
                    // The transaction is read back after saving, and that result feeds the memo
                    // update and the message below.
                    editedTransaction = QBCore._act.GetTransactionAsync(b4EditTT.TransactionId, TransactionType.Bill);

                    QBCore._act.CreateMetadataMemo(editedTransaction, Record, TransactionType.Bill, true);
                }

                string b = "";
                // Both save paths end here and report the resulting TransactionTypeValue, or that
                // it is blank.
                if (string.IsNullOrEmpty(editedTransaction.TransactionTypeValue))
                {
                    b = "actBill Id is Blank";
                }
                else
                {
                    b = "actBill Id is :" + editedTransaction.TransactionTypeValue;
                }

                MessageBox.Show(b, LtInfo.Instance.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                if (saveExit)
                {
                    DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                // A save rejected for an unknown item code gets a fixed message; any other failure
                // shows the exception text, and the form stays open.
                if (ex.Message.Contains("Item Code does not exist."))
                {
                    MessageBox.Show("Invalid item for Estimate. Please check item list.", LtInfo.Instance.MessageBoxCaption,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(ex.Message, LtInfo.Instance.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void lkpDepartment_EditValueChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region "[ Private Methods ] "
        private void AfterFirstDownload()
        {
            try
            {
                // The suffix is appended on every call, so the title marks a bill that has been
                // saved.
                Text = Text + " [CL]";

                // A missing metadata or user configuration is replaced by an empty default object,
                // so later set-up never sees null here.
                metadataLists = new DorleTro.API.Manager.MetaDataConfigManager(ActHelper.Instance.ActFwk).GetConfigItem() ?? new MetadataConfigItem();
                ConfigManager cm = new ConfigManager(ActHelper.Instance.ActFwk);
                userConfig = cm.GetConfigItem() ?? new ConfigItem();

                // Defaults and field values are set before the grids load, and the events are
                // attached only after the data is in place.
                InitDefaults();
                SetValues();

                // A bill not yet saved loads its expense and item grids and combo events
                // separately; a saved bill is loaded as a whole.
                if (!isSavedBill)
                {
                    LoadExpenseData();
                    LoadDetailData();
                    SetComboEvents();
                }
                else
                {
                    LoadSavedBill();
                }

                AttachEvents();
                CalculateTotals();
            }
            catch (Exception ex)
            {
                // Any set-up failure shows the full exception and sets DialogResult to Cancel,
                // which closes the form when it is shown modally.
                MessageBox.Show(ex.ToString(), LtInfo.Instance.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.Cancel;
            }
        }
        #endregion
    }
}
