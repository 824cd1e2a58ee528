/*
 * Builds one invoice-add request from the form's address labels, combo boxes and grid rows, sends
 * it through a QBFC session, and closes the form if the reply is not an error. The save handler
 * opens a connection, begins a session, fills the request, runs it, then ends the session and
 * closes the connection before it reads the reply. It reads the form fields QBAccount, taxid and
 * tax, and the sales-rep and sales-tax lists cached in QBCore. A second handler recomputes the due
 * date whenever the terms text changes.
 */
using DevExpress.XtraEditors;
using Keystroke.InteropQBFC8;
using System;
using System.Data;
using System.Windows.Forms;

namespace QBImportTable
{
    public partial class CreateInvoice : XtraForm
    {
        public void btn_SaveAndClose_Click(object sender, EventArgs e)
        {
            try
            {
                var sessionManager = new QBSessionManagerClass();
                sessionManager.OpenConnection("", "Quick Sales Connector App");
                sessionManager.BeginSession("", ENOpenMode.omDontCare);

                IMsgSetRequest requestMsgSet = sessionManager.CreateMsgSetRequest(6);
                // With roeContinue, QBFC keeps processing later requests in the set after one
                // fails; this set holds a single invoice add.
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

                IInvoiceAdd invoiceAdd = requestMsgSet.AppendInvoiceAddRq();
                // QBAccount is sent as the customer's ListID, not as a name.
                invoiceAdd.CustomerRef.ListID.SetValue(QBAccount);

                invoiceAdd.DueDate.SetValue(dtm_DueDate.DateTime.Date);
                invoiceAdd.TxnDate.SetValue(dtm_InvoiceDate.DateTime.Date);
                // Each address element is set only when its label is non-empty, so blank labels
                // leave that element out of the request.
                if (lbl_ShipCompany.Text != "") invoiceAdd.ShipAddress.Addr1.SetValue(lbl_ShipCompany.Text);
                if (lbl_ShipContact.Text != "") invoiceAdd.ShipAddress.Addr2.SetValue(lbl_ShipContact.Text);
                if (lbl_ShipA1.Text != "") invoiceAdd.ShipAddress.Addr3.SetValue(lbl_ShipA1.Text);
                if (lbl_ShipA2.Text != "") invoiceAdd.ShipAddress.Addr4.SetValue(lbl_ShipA2.Text);
                if (lbl_ShipCity.Text != "") invoiceAdd.ShipAddress.City.SetValue(lbl_ShipCity.Text);
                if (lbl_ShipState.Text != "") invoiceAdd.ShipAddress.State.SetValue(lbl_ShipState.Text);
                if (lbl_ShipZip.Text != "") invoiceAdd.ShipAddress.PostalCode.SetValue(lbl_ShipZip.Text);

                if (lbl_BillCompany.Text != "") invoiceAdd.BillAddress.Addr1.SetValue(lbl_BillCompany.Text);
                if (lbl_BillContact.Text != "") invoiceAdd.BillAddress.Addr2.SetValue(lbl_BillContact.Text);
                if (lbl_BillA1.Text != "") invoiceAdd.BillAddress.Addr3.SetValue(lbl_BillA1.Text);
                if (lbl_BillA2.Text != "") invoiceAdd.BillAddress.Addr4.SetValue(lbl_BillA2.Text);
                if (lbl_BillCity.Text != "") invoiceAdd.BillAddress.City.SetValue(lbl_BillCity.Text);
                if (lbl_BillState.Text != "") invoiceAdd.BillAddress.State.SetValue(lbl_BillState.Text);
                if (lbl_BillZip.Text != "") invoiceAdd.BillAddress.PostalCode.SetValue(lbl_BillZip.Text);

                if (txt_PONumber.Text != "") invoiceAdd.PONumber.SetValue(txt_PONumber.Text);

                try
                {
                    // The rep is found by scanning the cached rep list and comparing the combo
                    // text with each rep's entity full name; the first match sets SalesRepRef and
                    // ends the scan. If nothing matches, or the cache is not a rep list (the
                    // as-cast gives null and Count throws), the rep is left unset.
                    if (cmb_Rep.Text != "")
                    {
                        ISalesRepRetList rep = QBCore.QBRepCache.Detail as ISalesRepRetList;
                        if (rep.Count != 0)
                        {
                            for (int i = 0; i <= rep.Count - 1; i++)
                            {
                                try
                                {
                                    ISalesRepRet salesrep = (ISalesRepRet)rep.GetAt(i);
                                    if (cmb_Rep.Text == salesrep.SalesRepEntityRef.FullName.GetValue())
                                    {
                                        invoiceAdd.SalesRepRef.ListID.SetValue(salesrep.ListID.GetValue());
                                        break;
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                }
                catch { }


                try
                {
                    // Any taxid other than -1 is used as an index into the cached sales-tax list.
                    // An out-of-range index throws, the exception is swallowed, and the invoice
                    // gets no tax item.
                    if (taxid != -1)
                    {
                        IItemSalesTaxRetList taxList = QBCore.QBTaxCache.Detail as IItemSalesTaxRetList;
                        IItemSalesTaxRet salestax = (IItemSalesTaxRet)taxList.GetAt(taxid);
                        invoiceAdd.ItemSalesTaxRef.ListID.SetValue(salestax.ListID.GetValue());
                    }
                }
                catch { }

                // Terms and customer message are referenced by FullName, so the combo text must
                // match the list entry's full name.
                if (cmb_Terms.Text != "") invoiceAdd.TermsRef.FullName.SetValue(cmb_Terms.Text);
                if (cmb_CustomerMessage.Text != "") invoiceAdd.CustomerMsgRef.FullName.SetValue(cmb_CustomerMessage.Text);

                // The loop stops before RowCount - 1, so the last grid row is never sent; for
                // example, with 4 rows, only rows 0 to 2 become invoice lines.
                for (int i = 0; i < grid_InvoiceList.RowCount - 1; i++)
                {
                    // The line is appended before any cell is read, so a row whose cells all fail
                    // still adds an empty line.
                    var lineAdd = (IInvoiceLineAdd)invoiceAdd.ORInvoiceLineAddList.Append().InvoiceLineAdd;
                    try
                    {
                        // A null cell value makes ToString throw, and the catch leaves ItemRef
                        // unset. The sku cell is sent as an item ListID.
                        if (grid_InvoiceList.Rows[i].Cells["sku"].Value.ToString() != "")
                        {
                            lineAdd.ItemRef.ListID.SetValue(grid_InvoiceList.Rows[i].Cells["sku"].Value.ToString());
                        }
                    }
                    catch { }

                    try
                    {
                        if (grid_InvoiceList.Rows[i].Cells["description"].Value.ToString() != "")
                        {
                            lineAdd.Desc.SetValue(grid_InvoiceList.Rows[i].Cells["description"].Value.ToString());
                        }
                    }
                    catch
                    {
                        // Of all the cells, only the description sets a fallback value when it
                        // fails.
                        lineAdd.Desc.SetValue("");
                    }


                    try
                    {
                        if (grid_InvoiceList.Rows[i].Cells["quantity"].Value.ToString() != "")
                        {
                            lineAdd.Quantity.SetValue(Convert.ToDouble(grid_InvoiceList.Rows[i].Cells["quantity"].Value.ToString()));
                        }
                    }
                    catch { }
                    try
                    {
                        if (grid_InvoiceList.Rows[i].Cells["price"].Value.ToString() != "")
                        {
                            lineAdd.ORRatePriceLevel.Rate.SetValue(Convert.ToDouble(grid_InvoiceList.Rows[i].Cells["price"].Value.ToString()));
                        }
                    }
                    catch { }

                    try
                    {
                        if (grid_InvoiceList.Rows[i].Cells["subtotal"].Value.ToString() != "")
                        {
                            lineAdd.Amount.SetValue(Convert.ToDouble(grid_InvoiceList.Rows[i].Cells["subtotal"].Value.ToString()));
                        }
                    }
                    catch { }

                    try
                    {
                        // A line is taxed only when this cell holds exactly "ItemSalesTaxRef". The
                        // tax amount is subtotal * (tax / 100); for example, a subtotal of 200
                        // with a tax of 8.25 gives 16.5. TaxAmount is set before the tax-list
                        // lookup, so if that lookup throws, the amount stays but SalesTaxCodeRef
                        // is not set.
                        if (grid_InvoiceList.Rows[i].Cells["ItemSalesTaxRef"].Value.ToString() == "ItemSalesTaxRef")
                        {
                            if (grid_InvoiceList.Rows[i].Cells["subtotal"].Value.ToString() != "")
                            {
                                lineAdd.TaxAmount.SetValue(Convert.ToDouble(grid_InvoiceList.Rows[i].Cells["subtotal"].Value.ToString()) * (tax / 100));
                                IItemSalesTaxRetList taxList = QBCore.QBTaxCache.Detail as IItemSalesTaxRetList;
                                IItemSalesTaxRet salestax = (IItemSalesTaxRet)taxList.GetAt(taxid);
                                lineAdd.SalesTaxCodeRef.ListID.SetValue(salestax.ListID.GetValue());
                            }
                        }
                    }
                    catch { }
                }
                // The whole request set goes out in this one call. The session is closed right
                // after, because the response object is read locally.
                IMsgSetResponse response = sessionManager.DoRequests(requestMsgSet);

                sessionManager.EndSession();
                sessionManager.CloseConnection();

                // Only the first response is checked, and it belongs to the single invoice add.
                // Only the severity "Error" stops the close; any other severity closes the form.
                IResponse invoiceResponse = response.ResponseList.GetAt(0);
                if (invoiceResponse.StatusSeverity == "Error")
                {
                    XtraMessageBox.Show(invoiceResponse.StatusMessage);
                    // The form stays open, so the user can correct the fields and save again.
                    return;
                }

                this.Close();
            }
            catch (Exception ex)
            {
                // Exceptions from connecting, from the session or from DoRequests are shown here,
                // and the form stays open.
                XtraMessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The due date is the invoice date plus the days for the terms, matched without regard to
        /// case or outer spaces; for example, "net 30" with an invoice date of the 1st gives the
        /// 31st. Terms that are not recognised, including an empty string, set the due date equal
        /// to the invoice date.
        /// </summary>
        public void cmb_Terms_TextChanged(object sender, EventArgs e)
        {
            var terms = (string)cmb_Terms.Text;
            DateTime duedatechange = new DateTime();
            DateTime invoicedate = new DateTime();
            invoicedate = dtm_InvoiceDate.DateTime;
            duedatechange = dtm_InvoiceDate.DateTime;

            switch (terms.ToUpper().Trim())
            {
                case "DUE ON RECEIPT":
                    duedatechange = invoicedate.AddDays(0);
                    break;
                case "NET 15":
                    duedatechange = invoicedate.AddDays(15);
                    break;
                case "NET 30":
                    duedatechange = invoicedate.AddDays(30);
                    break;
                case "NET 60":
                    duedatechange = invoicedate.AddDays(60);
                    break;
            }
            // The result is written as short-date text in the current culture; the save handler
            // later reads it back and uses only the date part.
            dtm_DueDate.Text = duedatechange.ToShortDateString();
        }
    }
}
