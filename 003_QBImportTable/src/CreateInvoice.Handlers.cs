/*
 * Event handlers for the CreateInvoice form fill in the bill-to and ship-to address labels from a
 * contact picked in a SelectContact dialog, and keep the invoice totals current. Both contact
 * handlers look up the chosen contact by the Guid string in QBCore.ContactLinkBack and then clear
 * it. They re-resolve the shared descriptor fields (cityField, postalCodeField and others) on each
 * pick. The tax-rate handler parses the rate, finds the matching entry in QBCore.QBTaxCache, and
 * recomputes row amounts and totals. The rows-removed handler repeats that total calculation using
 * whatever rate is held in this.tax.
 */
using System;
using System.Windows.Forms;
using Act.Framework.Contacts;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{

    public partial class CreateInvoice : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Runs only after the dialog returns OK. The contact id comes from QBCore.ContactLinkBack.
        /// If that string is not a valid Guid, the constructor throws and the outer catch swallows
        /// it, so no label changes and DisposeComponent is skipped.
        /// </summary>
        public void btn_SetBillTo_Click(object sender, EventArgs e)
        {
            try
            {
                SelectContact selectContact = new SelectContact();
                if (selectContact.ShowDialog() == DialogResult.OK)
                {
                    Contact contact = (Contact)GetContactAt(GetContactsById(GetContacts(GetActFramework(QBCore._act)), null, new Guid[]
					{
						new Guid(QBCore.ContactLinkBack)
					}), 0);
                    // Cleared right after the lookup, so the next pick must supply its own id
                    // rather than reuse this one.
                    QBCore.ContactLinkBack = "";
                    UpdateEntity(contact);
                    // Each field has its own try, so a field that fails to resolve or read leaves
                    // only its own label unchanged and the others still fill in.
                    try
                    {
                        SetControlText(this.lbl_BillCompany, GetContactCompany(contact));
                    }
                    catch
                    {
                    }
                    try
                    {
                        SetControlText(this.lbl_BillContact, GetContactFullName(contact));
                    }
                    catch
                    {
                    }
                    try
                    {
                        // BillAddress1Descriptor is read as it currently stands and is not
                        // re-resolved here, unlike the descriptors below.
                        SetControlText(this.lbl_BillA1, GetPropertyValue(this.BillAddress1Descriptor, contact).ToString());
                    }
                    catch
                    {
                    }
                    try
                    {
                        // The descriptor is resolved again on every pick and stored on the
                        // instance field that simpleButton2_Click also overwrites.
                        this.BillAddress2Descriptor = (ContactFieldDescriptor)ResolveEdsConnection(GetValueByIndex(53088));
                        SetControlText(this.lbl_BillA2, GetPropertyValue(this.BillAddress2Descriptor, contact).ToString());
                    }
                    catch
                    {
                    }
                    try
                    {
                        this.cityField = (ContactFieldDescriptor)ResolveEdsConnection(GetValueByIndex(5464));
                        SetControlText(this.lbl_BillCity, GetPropertyValue(this.cityField, contact).ToString());
                    }
                    catch
                    {
                    }
                    try
                    {
                        this.BillStateDescriptor = (ContactFieldDescriptor)ResolveEdsConnection(GetValueByIndex(23576));
                        SetControlText(this.lbl_BillState, GetPropertyValue(this.BillStateDescriptor, contact).ToString());
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Three descriptor keys are tried in order, and the first one that
                        // resolves and reads sets the zip label. If all three fail, the outer
                        // catch leaves lbl_BillZip as it was.
                        try
                        {
                            this.postalCodeField = (ContactFieldDescriptor)ResolveEdsConnection(GetValueByIndex(53514));
                            SetControlText(this.lbl_BillZip, GetPropertyValue(this.postalCodeField, contact).ToString());
                        }
                        catch
                        {
                            try
                            {
                                this.postalCodeField = (ContactFieldDescriptor)ResolveEdsConnection(GetValueByIndex(53534));
                                SetControlText(this.lbl_BillZip, GetPropertyValue(this.postalCodeField, contact).ToString());
                            }
                            catch
                            {
                                this.postalCodeField = (ContactFieldDescriptor)ResolveEdsConnection(GetValueByIndex(52968));
                                SetControlText(this.lbl_BillZip, GetPropertyValue(this.postalCodeField, contact).ToString());
                            }
                        }
                    }
                    catch
                    {
                    }
                    UpdateEntity(contact);
                }
                // Runs even when the dialog is cancelled, so it rebuilds the line from whatever
                // the labels already hold. For example, "Alpha", "BC" and "12345" give "Alpha, BC
                // 12345".
                try
                {
                    SetControlText(this.lbl_BillHybrid, ConcatenateStrings(new string[]
					{
						this.lbl_BillCity.Text,
						", ",
						this.lbl_BillState.Text,
						" ",
						this.lbl_BillZip.Text
					}));
                }
                catch
                {
                }
                DisposeComponent(selectContact);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Same flow as btn_SetBillTo_Click but it writes the lbl_Ship* labels. It also reads
        /// BillAddress1Descriptor for the first address line and reassigns the same shared
        /// descriptor fields.
        /// </summary>
        public void simpleButton2_Click(object sender, EventArgs e)
        {
            try
            {
                SelectContact selectContact = new SelectContact();
                if (selectContact.ShowDialog() == DialogResult.OK)
                {
                    Contact contact = (Contact)GetContactAt(GetContactsById(GetContacts(GetActFramework(QBCore._act)), null, new Guid[]
					{
						new Guid(QBCore.ContactLinkBack)
					}), 0);
                    // Cleared after the lookup, the same as in the bill-to handler.
                    QBCore.ContactLinkBack = "";
                    UpdateEntity(contact);
                    try
                    {
                        SetControlText(this.lbl_ShipCompany, GetContactCompany(contact));
                    }
                    catch
                    {
                    }
                    try
                    {
                        SetControlText(this.lbl_ShipContact, GetContactFullName(contact));
                    }
                    catch
                    {
                    }
                    try
                    {
                        SetControlText(this.lbl_ShipA1, GetPropertyValue(this.BillAddress1Descriptor, contact).ToString());
                    }
                    catch
                    {
                    }
                    try
                    {
                        this.BillAddress2Descriptor = (ContactFieldDescriptor)ResolveEdsConnection(GetValueByIndex(53088));
                        SetControlText(this.lbl_ShipA2, GetPropertyValue(this.BillAddress2Descriptor, contact).ToString());
                    }
                    catch
                    {
                    }
                    try
                    {
                        this.cityField = (ContactFieldDescriptor)ResolveEdsConnection(GetValueByIndex(5464));
                        SetControlText(this.lbl_ShipCity, GetPropertyValue(this.cityField, contact).ToString());
                    }
                    catch
                    {
                    }
                    try
                    {
                        this.BillStateDescriptor = (ContactFieldDescriptor)ResolveEdsConnection(GetValueByIndex(23576));
                        SetControlText(this.lbl_ShipState, GetPropertyValue(this.BillStateDescriptor, contact).ToString());
                    }
                    catch
                    {
                    }
                    // Same three-key fallback as the bill-to zip, writing to lbl_ShipZip.
                    try
                    {
                        try
                        {
                            this.postalCodeField = (ContactFieldDescriptor)ResolveEdsConnection(GetValueByIndex(53514));
                            SetControlText(this.lbl_ShipZip, GetPropertyValue(this.postalCodeField, contact).ToString());
                        }
                        catch
                        {
                            try
                            {
                                this.postalCodeField = (ContactFieldDescriptor)ResolveEdsConnection(GetValueByIndex(53534));
                                SetControlText(this.lbl_ShipZip, GetPropertyValue(this.postalCodeField, contact).ToString());
                            }
                            catch
                            {
                                this.postalCodeField = (ContactFieldDescriptor)ResolveEdsConnection(GetValueByIndex(52968));
                                SetControlText(this.lbl_ShipZip, GetPropertyValue(this.postalCodeField, contact).ToString());
                            }
                        }
                    }
                    catch
                    {
                    }
                    UpdateEntity(contact);
                }
                // Built from the current label text whether or not a contact was picked.
                try
                {
                    SetControlText(this.lbl_ShipHybrid, ConcatenateStrings(new string[]
					{
						this.lbl_ShipCity.Text,
						", ",
						this.lbl_ShipState.Text,
						" ",
						this.lbl_ShipZip.Text
					}));
                }
                catch
                {
                }
                DisposeComponent(selectContact);
            }
            catch
            {
            }
        }
        public void groupBox6_Enter(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Runs in three independent stages: parse the rate into this.tax, set this.taxid, then
        /// recompute the grid totals. A failure in one stage does not stop the later ones.
        /// </summary>
        public void cmb_TaxRates_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The rate text is taken from just after "(" and ends two characters before ")".
                // For "Tax(12.50)", "(" is at 3 and ")" at 9, so num5 is 7 and the length is 4,
                // giving "12.5".
                int num = IndexOfText(GetControlText(this.cmb_TaxRates), "(");
                int num5 = IndexOfText(GetControlText(this.cmb_TaxRates), ")") - 2;
                this.tax = ParseDouble(SubstringText(GetControlText(this.cmb_TaxRates), num + 1, num5 - num));
                SetControlText(this.lbl_Tax, FormatText("Tax: ", SubstringText(GetControlText(this.cmb_TaxRates), num + 1, num5 - num)));
            }
            catch
            {
            }
            try
            {
                // Each cached sales-tax item is rebuilt as name + "(" + rate + ")" and compared
                // with the combo text.
                IItemSalesTaxRetList itemSalesTaxRetList = GetResponseDetail(QBCore.QBTaxCache) as IItemSalesTaxRetList;
                if (GetItemSalesTaxCount(itemSalesTaxRetList) != 0)
                {
                    // The loop does not break, so if several entries match, taxid ends at the last
                    // one. If none match, taxid keeps its previous value.
                    for (int num2 = 0; num2 <= GetItemSalesTaxCount(itemSalesTaxRetList) - 1; num2++)
                    {
                        IItemSalesTaxRet itemSalesTaxRet = (IItemSalesTaxRet)GetItemSalesTaxAt(itemSalesTaxRetList, num2);
                        string y = (string)ConcatenateFourStrings(GetStringValue(GetItemSalesTaxName(itemSalesTaxRet)), "(", GetPercentValue(GetItemSalesTaxRate(itemSalesTaxRet)).ToString(), ")");
                        if (AreStringsEqual(y, GetControlText(this.cmb_TaxRates)))
                        {
                            this.taxid = num2;
                        }
                    }
                }
            }
            catch
            {
            }
            try
            {
                try
                {
                    // num3 is the running total including tax on taxed rows, and num7 collects the
                    // tax alone.
                    double num3 = 0.0;
                    double num7 = 0.0;
                    // The loop stops before the last grid row. Any row with an empty or unparsable
                    // cell throws here, which ends the whole loop, and the two total labels are
                    // then not updated.
                    for (int num4 = 0; num4 < this.grid_InvoiceList.Rows.Count - 1; num4++)
                    {
                        double num6 = ParseDouble(this.grid_InvoiceList.Rows[num4].Cells[(string)GetValueByIndex(1976)].Value.ToString());
                        // Quantity is parsed as an integer, so a fractional quantity fails to
                        // parse and abandons the loop.
                        int quantity = ParseInt(this.grid_InvoiceList.Rows[num4].Cells[(string)GetValueByIndex(1880)].Value.ToString());
                        // The line amount is written back into the grid as a string and read again
                        // below. For example, a quantity of 4 at 2.5 stores "10".
                        this.grid_InvoiceList.Rows[num4].Cells[(string)GetValueByIndex(2018)].Value = (quantity * num6).ToString();
                        // A row whose cell in this column differs from the column's own key adds
                        // its amount untaxed. A row whose cell equals that key is taxed.
                        if (AreStringsDifferent(this.grid_InvoiceList.Rows[num4].Cells[(string)GetValueByIndex(13956)].Value.ToString(), GetValueByIndex(13956)))
                        {
                            num3 += ToDoubleValue(this.grid_InvoiceList.Rows[num4].Cells[(string)GetValueByIndex(2018)].Value);
                        }
                        else
                        {
                            // With an amount of 100 and a tax of 8, num3 grows by 108 and num7 by
                            // 8.
                            num3 += ToDoubleValue(this.grid_InvoiceList.Rows[num4].Cells[(string)GetValueByIndex(2018)].Value) + ToDoubleValue(this.grid_InvoiceList.Rows[num4].Cells[(string)GetValueByIndex(2018)].Value) * (this.tax / 100.0);
                            num7 += ToDoubleValue(this.grid_InvoiceList.Rows[num4].Cells[(string)GetValueByIndex(2018)].Value) * (this.tax / 100.0);
                        }
                    }
                    // lbl_Total receives the tax-inclusive sum and lbl_SubTotal receives the tax
                    // portion.
                    SetControlText(this.lbl_Total, FormatText("Sub-Total: ", num3));
                    SetControlText(this.lbl_SubTotal, FormatText("Sub-Total: ", num7));
                }
                catch
                {
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Recomputes the same totals as the tax-rate handler after rows are deleted. It uses the
        /// this.tax already held and does not re-parse the combo or change taxid.
        /// </summary>
        public void grid_InvoiceList_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            try
            {
                try
                {
                    double num = 0.0;
                    double num2 = 0.0;
                    int num3 = 0;
                    // Like the tax-rate handler, it stops before the last grid row.
                    while (num3 < this.grid_InvoiceList.Rows.Count - 1)
                    {
                        // Unlike the tax-rate handler, each row has its own try, so a row with a
                        // bad cell is skipped and the remaining rows still count toward the
                        // totals.
                        try
                        {
                            double num4 = ParseDouble(this.grid_InvoiceList.Rows[num3].Cells[(string)GetValueByIndex(1976)].Value.ToString());
                            int quantity = ParseInt(this.grid_InvoiceList.Rows[num3].Cells[(string)GetValueByIndex(1880)].Value.ToString());
                            this.grid_InvoiceList.Rows[num3].Cells[(string)GetValueByIndex(2018)].Value = (quantity * num4).ToString();
                            // flag is true for untaxed rows, using the same comparison as the
                            // tax-rate handler.
                            bool flag = AreStringsDifferent(this.grid_InvoiceList.Rows[num3].Cells[(string)GetValueByIndex(13956)].Value.ToString(), GetValueByIndex(13956));
                            if (flag)
                            {
                                num += ToDoubleValue(this.grid_InvoiceList.Rows[num3].Cells[(string)GetValueByIndex(2018)].Value);
                            }
                            else
                            {
                                num += ToDoubleValue(this.grid_InvoiceList.Rows[num3].Cells[(string)GetValueByIndex(2018)].Value) + ToDoubleValue(this.grid_InvoiceList.Rows[num3].Cells[(string)GetValueByIndex(2018)].Value) * (this.tax / 100.0);
                                num2 += ToDoubleValue(this.grid_InvoiceList.Rows[num3].Cells[(string)GetValueByIndex(2018)].Value) * (this.tax / 100.0);
                            }
                        }
                        catch
                        {
                        }
                        // The increment sits outside the per-row try, so a failing row cannot
                        // stall the loop.
                        num3++;
                    }
                    // The labels are written even when every row failed, in which case both show
                    // zero.
                    SetControlText(this.lbl_Total, FormatText("Sub-Total: ", num));
                    SetControlText(this.lbl_SubTotal, FormatText("Sub-Total: ", num2));
                }
                catch
                {
                }
            }
            catch
            {
            }
        }
    }
}
