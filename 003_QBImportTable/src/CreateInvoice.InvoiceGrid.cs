/*
 * Keeps the invoice grid in step with edits. Typing an item name in the first column fills that
 * row's description, rate, list ID and tax marker from the cached item list. Editing column 1 or 5
 * recomputes every row's line total and the two summary labels. Both paths read the shared
 * QBCore.QBItemCache and the form's tax field, and they write grid cells by column name. The
 * reload button only drops the cached list reference. Failures on every path end in empty catch
 * blocks, so the grid just keeps its earlier values.
 */
using System;
using System.Windows.Forms;

namespace QBImportTable
{
    public partial class CreateInvoice : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Column index picks one of two jobs: columns 1 and 5 recompute all rows, column 0 looks
        /// up an item for the edited row only, and edits in any other column do nothing. Any
        /// exception that reaches the outer try ends the handler silently.
        /// </summary>
        public void grid_InvoiceList_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

            try
            {

                // The check uses column position, but cells are read by name, so reordering the
                // grid's columns changes which edits trigger a recalculation.
                if (e.ColumnIndex == 1 || e.ColumnIndex == 5)
                {
                    try
                    {
                        // subtotal collects each line total plus its tax, while taxTotal collects
                        // only the tax part.
                        double subtotal = 0;
                        double taxTotal = 0;
                        try
                        {
                            // Stops one short of Rows.Count so the grid's trailing new-row
                            // placeholder is never read. Any row whose rate or quantity is empty
                            // or unparsable throws inside the per-row try and is simply left out
                            // of both totals, so its old totalprice text stays on screen. An empty
                            // Tax cell counts as untaxed.
                            for (int i = 0; i < grid_InvoiceList.Rows.Count - 1; i++)
                            {
                                try
                                {
                                    // Parsing follows the current culture's decimal separator. For
                                    // example, rate 12.5 and quantity 2 give Sum 25, which is
                                    // written back as the text "25".
                                    var rate = double.Parse(this.grid_InvoiceList.Rows[i].Cells["rate"].Value.ToString());
                                    double quantity = double.Parse(this.grid_InvoiceList.Rows[i].Cells["quantity"].Value.ToString());
                                    // quantity is parsed as a double, so a fractional quantity such
                                    // as 1.5 is accepted.
                                    double Sum = quantity * rate;
                                    // Setting a cell value from inside this handler changes the
                                    // grid, so the cell-changed event can fire again for the
                                    // totalprice cell.
                                    this.grid_InvoiceList.Rows[i].Cells["totalprice"].Value = Sum.ToString();

                                    // Only the exact string "Tax", as written by the column-0
                                    // lookup, marks a row taxable; other text such as "tax" counts
                                    // as untaxed.
                                    if (Convert.ToString(this.grid_InvoiceList.Rows[i].Cells["Tax"].Value) != "Tax")
                                    {
                                        subtotal += Convert.ToDouble(this.grid_InvoiceList.Rows[i].Cells["totalprice"].Value.ToString());
                                    }
                                    else
                                    {
                                        // tax is read as a percentage. If tax / 100 comes to 0.08,
                                        // a line total of 25 adds 27 to subtotal and 2 to
                                        // taxTotal. The total is parsed back from the text just
                                        // written rather than taken from Sum.
                                        subtotal += Convert.ToDouble(this.grid_InvoiceList.Rows[i].Cells["totalprice"].Value.ToString()) + (Convert.ToDouble(this.grid_InvoiceList.Rows[i].Cells["totalprice"].Value.ToString()) * (tax / 100));
                                        taxTotal += (Convert.ToDouble(this.grid_InvoiceList.Rows[i].Cells["totalprice"].Value.ToString()) * (tax / 100));
                                    }
                                }
                                catch
                                {
                                }
                            }


                            // lbl_Total gets the tax-inclusive sum and lbl_SubTotal gets the tax
                            // alone. Both use default double formatting, with no rounding to two
                            // decimals.
                            lbl_Total.Text = string.Format("{0}", subtotal);
                            lbl_SubTotal.Text = string.Format("{0}", taxTotal);

                        }
                        catch
                        {
                        }
                    }
                    catch
                    {
                    }
                }
                else if (e.ColumnIndex == 0)
                {
                    // A null first cell, such as when the item name is cleared, throws here, and
                    // the outer catch ends the handler with the row unchanged.
                    string strLine = this.grid_InvoiceList.Rows[e.RowIndex].Cells[0].Value.ToString();

                    // The cast uses as, so a Detail of any other type gives null, and the Count
                    // check then throws; the outer catch swallows that too.
                    Keystroke.InteropQBFC8.IORItemRetList ItemQueryList = QBCore.QBItemCache.Detail as Keystroke.InteropQBFC8.IORItemRetList;

                    if (ItemQueryList.Count != 0)
                    {
                        // The whole list is scanned with no break after a match, so if two entries
                        // share a name, the later entry's values overwrite the earlier ones.
                        for (int i = 0; i <= ItemQueryList.Count - 1; i++)
                        {
                            // A throw while reading one entry abandons only that entry. Cells it
                            // already set stay set, and the scan moves on to the next entry.
                            try
                            {
                                Keystroke.InteropQBFC8.IORItemRet ItemRet = ItemQueryList.GetAt(i);

                                // The branch is chosen by the type's name as a string, and each
                                // branch uses its own interface because entry kinds keep the name
                                // under FullName or Name and the price in different places.
                                if (ItemRet.ORItemRetType.ToString() == "ItemServiceRet")
                                {
                                    Keystroke.InteropQBFC8.IItemServiceRet ItemServiceRet = ItemRet.ItemServiceRet;
                                    // Names are compared with ==, an exact, case-sensitive match
                                    // against the typed text.
                                    if (ItemServiceRet.FullName.GetValue() == strLine)
                                    {
                                        this.grid_InvoiceList.Rows[e.RowIndex].Cells["type"].Value = ItemServiceRet.ORSalesPurchase.SalesOrPurchase.Desc.GetValue();
                                        double SalesPrice = ItemServiceRet.ORSalesPurchase.SalesOrPurchase.ORPrice.Price.GetValue();
                                        // The price is stored as its ToString text, which the
                                        // totals loop later parses back with double.Parse.
                                        this.grid_InvoiceList.Rows[e.RowIndex].Cells["rate"].Value = SalesPrice.ToString();
                                        this.grid_InvoiceList.Rows[e.RowIndex].Cells["item_type"].Value = ItemServiceRet.ListID.GetValue();

                                        // The tax lookup has its own try, so a failure here keeps
                                        // the description, rate and ListID already written, and
                                        // the Tax cell keeps whatever it held before.
                                        try
                                        {
                                            // A row is marked taxable whenever any sales tax code
                                            // ListID is set on the item. The code's own value is
                                            // never read; the rate applied later is the form's tax
                                            // field.
                                            bool IsTax = ItemServiceRet.SalesTaxCodeRef.ListID.IsSet();
                                            if (IsTax == true)
                                            {
                                                this.grid_InvoiceList.Rows[e.RowIndex].Cells["Tax"].Value = "Tax";
                                            }
                                            else
                                            {
                                                this.grid_InvoiceList.Rows[e.RowIndex].Cells["Tax"].Value = "";
                                            }
                                        }
                                        catch
                                        {
                                        }

                                    }
                                }
                                else if (ItemRet.ORItemRetType.ToString() == "ItemNonInventoryRet")
                                {
                                    Keystroke.InteropQBFC8.IItemNonInventoryRet ItemNonInventoryRet = ItemRet.ItemNonInventoryRet;
                                    // Every non-service entry scanned adds its name to Item's
                                    // list, match or not, and this happens on each column-0 edit.
                                    // Service entries are not added here.
                                    this.Item.Items.Add(ItemNonInventoryRet.FullName.GetValue().ToString());
                                    if (ItemNonInventoryRet.FullName.GetValue() == strLine)
                                    {
                                        this.grid_InvoiceList.Rows[e.RowIndex].Cells["type"].Value = ItemNonInventoryRet.ORSalesPurchase.SalesOrPurchase.Desc.GetValue();
                                        double SalesPrice = ItemNonInventoryRet.ORSalesPurchase.SalesOrPurchase.ORPrice.Price.GetValue();
                                        this.grid_InvoiceList.Rows[e.RowIndex].Cells["rate"].Value = SalesPrice.ToString();
                                        this.grid_InvoiceList.Rows[e.RowIndex].Cells["item_type"].Value = ItemNonInventoryRet.ListID.GetValue();
                                        try
                                        {
                                            bool IsTax = ItemNonInventoryRet.SalesTaxCodeRef.ListID.IsSet();
                                            if (IsTax == true)
                                            {
                                                this.grid_InvoiceList.Rows[e.RowIndex].Cells["Tax"].Value = "Tax";
                                            }
                                            else
                                            {
                                                this.grid_InvoiceList.Rows[e.RowIndex].Cells["Tax"].Value = "";
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                else if (ItemRet.ORItemRetType.ToString() == "ItemPaymentRet")
                                {
                                    Keystroke.InteropQBFC8.IItemPaymentRet ItemPaymentRet = ItemRet.ItemPaymentRet;
                                    this.Item.Items.Add(ItemPaymentRet.Name.GetValue());
                                    // Payment, sales tax and tax group entries set only item_type,
                                    // so type, rate and Tax keep their previous values.
                                    if (ItemPaymentRet.Name.GetValue() == strLine)
                                    {
                                        this.grid_InvoiceList.Rows[e.RowIndex].Cells["item_type"].Value = ItemPaymentRet.ListID.GetValue();

                                    }
                                }
                                else if (ItemRet.ORItemRetType.ToString() == "ItemSalesTaxRet")
                                {
                                    Keystroke.InteropQBFC8.IItemSalesTaxRet ItemSalesTaxRet = ItemRet.ItemSalesTaxRet;
                                    this.Item.Items.Add(ItemSalesTaxRet.Name.GetValue());
                                    if (ItemSalesTaxRet.Name.GetValue() == strLine)
                                    {
                                        this.grid_InvoiceList.Rows[e.RowIndex].Cells["item_type"].Value = ItemSalesTaxRet.ListID.GetValue();
                                    }
                                }
                                else if (ItemRet.ORItemRetType.ToString() == "ItemOtherChargeRet")
                                {
                                    Keystroke.InteropQBFC8.IItemOtherChargeRet ItemOtherChargeRet = ItemRet.ItemOtherChargeRet;
                                    this.Item.Items.Add(ItemOtherChargeRet.FullName.GetValue());
                                    // Other charges fill item_type, type and rate but never touch
                                    // Tax, so the row keeps any earlier tax marker.
                                    if (ItemOtherChargeRet.FullName.GetValue() == strLine)
                                    {
                                        this.grid_InvoiceList.Rows[e.RowIndex].Cells["item_type"].Value = ItemOtherChargeRet.ListID.GetValue();
                                        this.grid_InvoiceList.Rows[e.RowIndex].Cells["type"].Value = ItemOtherChargeRet.ORSalesPurchase.SalesOrPurchase.Desc.GetValue();
                                        double SalesPrice = ItemOtherChargeRet.ORSalesPurchase.SalesOrPurchase.ORPrice.Price.GetValue();
                                        this.grid_InvoiceList.Rows[e.RowIndex].Cells["rate"].Value = SalesPrice.ToString();

                                    }
                                }
                                else if (ItemRet.ORItemRetType.ToString() == "ItemDiscountRet")
                                {
                                    Keystroke.InteropQBFC8.IItemDiscountRet ItemDiscountRet = ItemRet.ItemDiscountRet;
                                    this.Item.Items.Add(ItemDiscountRet.FullName.GetValue());
                                    // Discount and subtotal entries set item_type and take type
                                    // from ItemDesc, but leave rate unchanged.
                                    if (ItemDiscountRet.FullName.GetValue() == strLine)
                                    {
                                        this.grid_InvoiceList.Rows[e.RowIndex].Cells["item_type"].Value = ItemDiscountRet.ListID.GetValue();
                                        this.grid_InvoiceList.Rows[e.RowIndex].Cells["type"].Value = ItemDiscountRet.ItemDesc.GetValue();
                                    }
                                }
                                else if (ItemRet.ORItemRetType.ToString() == "ItemSubtotalRet")
                                {
                                    Keystroke.InteropQBFC8.IItemSubtotalRet ItemSubtotalRet = ItemRet.ItemSubtotalRet;
                                    this.Item.Items.Add(ItemSubtotalRet.Name.GetValue());
                                    if (ItemSubtotalRet.Name.GetValue() == strLine)
                                    {
                                        this.grid_InvoiceList.Rows[e.RowIndex].Cells["item_type"].Value = ItemSubtotalRet.ListID.GetValue();
                                        this.grid_InvoiceList.Rows[e.RowIndex].Cells["type"].Value = ItemSubtotalRet.ItemDesc.GetValue();
                                    }
                                }
                                else if (ItemRet.ORItemRetType.ToString() == "ItemInventoryRet")
                                {
                                    Keystroke.InteropQBFC8.IItemInventoryRet ItemInventoryRet = ItemRet.ItemInventoryRet;
                                    this.Item.Items.Add(ItemInventoryRet.FullName.GetValue());
                                    if (ItemInventoryRet.FullName.GetValue() == strLine)
                                    {
                                        // Inventory items take description and price straight from
                                        // SalesDesc and SalesPrice, not from the sales-or-purchase
                                        // block that service, non-inventory and other-charge
                                        // entries use.
                                        this.grid_InvoiceList.Rows[e.RowIndex].Cells["type"].Value = ItemInventoryRet.SalesDesc.GetValue();
                                        double SalesPrice = ItemInventoryRet.SalesPrice.GetValue();
                                        this.grid_InvoiceList.Rows[e.RowIndex].Cells["rate"].Value = SalesPrice.ToString();
                                        this.grid_InvoiceList.Rows[e.RowIndex].Cells["item_type"].Value = ItemInventoryRet.ListID.GetValue();
                                        try
                                        {
                                            bool IsTax = ItemInventoryRet.SalesTaxCodeRef.ListID.IsSet();
                                            if (IsTax == true)
                                            {
                                                this.grid_InvoiceList.Rows[e.RowIndex].Cells["Tax"].Value = "Tax";
                                            }
                                            else
                                            {
                                                this.grid_InvoiceList.Rows[e.RowIndex].Cells["Tax"].Value = "";
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                else if (ItemRet.ORItemRetType.ToString() == "ItemSalesTaxGroupRet")
                                {
                                    Keystroke.InteropQBFC8.IItemSalesTaxGroupRet ItemSalesTaxGroupRet = ItemRet.ItemSalesTaxGroupRet;
                                    this.Item.Items.Add(ItemSalesTaxGroupRet.Name.GetValue());
                                    if (ItemSalesTaxGroupRet.Name.GetValue() == strLine)
                                    {

                                        this.grid_InvoiceList.Rows[e.RowIndex].Cells["item_type"].Value = ItemSalesTaxGroupRet.ListID.GetValue();
                                    }
                                }
                                else
                                {
                                    // Each entry of a kind not listed above pops a message naming
                                    // its type, once per such entry on every column-0 edit, and
                                    // then the scan continues.
                                    MessageBox.Show(String.Concat("ItemRetType  :  ", ItemRet.ORItemRetType.ToString()));
                                }
                            }
                            catch
                            {
                            }
                        }
                    }

                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Drops the shared item list by setting it to null, so the next column-0 lookup reads
        /// QBCore.QBItemCache again. The confirmation appears even if the assignment throws,
        /// because the catch is empty.
        /// </summary>
        public void btn_Reload_Click(object sender, EventArgs e)
        {
            try
            {
                QBCore.QBItemCache = null;

            }
            catch
            {

            }

            MessageBox.Show("Items reloaded.");


        }
    }
}
