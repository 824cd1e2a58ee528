/*
 * Creates one QuickBooks estimate for each customer in the list from the products of a single Act
 * opportunity, using the QBFC session and request API. It first refreshes a shared cache of
 * QuickBooks items and reads a QuickBooks list ID from each customer through a contact field
 * descriptor, skipping customers whose value is empty. For each remaining customer it opens a
 * session, walks the opportunity's products in sorted order, and matches each product's item
 * number against the cached item names, cut to 64 characters. It then appends group, subtotal,
 * other-charge, discount or plain lines according to the item type. One request is sent per
 * customer, and the first thrown error or unaccepted response ends the whole run with a message.
 */
using System;
using System.Windows.Forms;
using Keystroke.InteropQBFC8;
using Act.Shared.Collections;
using DevExpress.XtraEditors;

namespace QBImportTable
{
    public partial class OppPicker : Form
    {
        /// <summary>
        /// Keeps the JIT from inlining this method, so it always runs as its own stack frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void ImportEstimates(Act.Framework.Contacts.ContactList customers, string oppId)
        {
            IORItemRetList itemList = null;
            Act.Framework.Contacts.ContactFieldDescriptor fd = null;
            // A failure to refresh the cache is ignored, and the next line reads whatever
            // QBCore.QBItemCache currently holds. That line is outside the try below, so an
            // exception there reaches the caller.
            try { LoadItemCache(); } catch { }
            // The "as" cast yields null when the cached detail is not an item list. The item scan
            // then throws inside the per-customer try, which reports the error and ends the run.
            itemList = ((IResponse)QBCore.QBItemCache).Detail as IORItemRetList;
            // The descriptor is resolved once and reused for every customer. This line is also
            // outside the try below, so a failed cast here reaches the caller.
            fd = (Act.Framework.Contacts.ContactFieldDescriptor)ConvertStringValue(LookupString(9726));
            try
            {
                for (int i = 0; i < customers.Count; i++)
                {
                    // Shows the 1-based position in the list, so the third customer shows
                    // "Customer: 3".
                    statusLabel.Text = "Customer: " + (i + 1).ToString();
                    // Lets the form repaint the label before the blocking QuickBooks calls that
                    // follow.
                    System.Windows.Forms.Application.DoEvents();
                    QBSessionManager sessionManager = null;
                    try
                    {
                        string pb = "";
                        // Any failure while reading the field leaves pb empty, so the customer is
                        // skipped instead of stopping the run. Update is called both before and
                        // after the read.
                        try { customers[i].Update(); pb = fd.GetValue(customers[i]).ToString(); customers[i].Update(); } catch { }
                        // Customers without a value never open a QuickBooks session.
                        if (pb == "")
                            continue;
                        // Each customer gets a fresh connection and session. Both are closed on
                        // the success and failure paths below, and by the catch below if an
                        // exception occurs between opening and closing.
                        sessionManager = new QBSessionManagerClass();
                        sessionManager.OpenConnection("", "Act Sales for Quickbooks");
                        sessionManager.BeginSession("", ENOpenMode.omDontCare);
                        // The message set is built by CreateMsgSetRequest3 for the session that
                        // was just opened. Only one request is added to it, which is why its
                        // status is later read at index 0.
                        IMsgSetRequest myInvoice = CreateMsgSetRequest3(sessionManager, 6);
                        // With roeContinue, QuickBooks goes on with later requests in the set
                        // after an error. The outcome is judged below by the first response's
                        // status message.
                        myInvoice.Attributes.OnError = ENRqOnError.roeContinue;
                        IEstimateAdd myAdd = (IEstimateAdd)myInvoice.AppendEstimateAddRq();
                        // The customer is referenced by the list ID read from the contact field,
                        // not by name.
                        myAdd.CustomerRef.ListID.SetValue(pb);
                        // The due date and the transaction date both take the same date picker
                        // value.
                        myAdd.DueDate.SetValue(DatePicker.DateTime);
                        myAdd.TxnDate.SetValue(DatePicker.DateTime);
                        // The opportunity is fetched again for every customer. If no opportunity
                        // matches, indexing [0] throws, and the catch below ends the run.
                        Act.Framework.Opportunities.OpportunityList oppList = (Act.Framework.Opportunities.OpportunityList)QBCore._act.ActFramework.Opportunities.GetOpportunitiesByID(null, new System.Guid[] { new System.Guid(oppId) });
                        // Products are sorted ascending on a field found through
                        // FindFieldDescriptor, so the estimate lines follow that order.
                        Act.Shared.Collections.SortCriteria[] scRegexFolderName = new Act.Shared.Collections.SortCriteria[] { new Act.Shared.Collections.SortCriteria((System.ComponentModel.PropertyDescriptor)FindFieldDescriptor((string)LookupString(16866), QBCore._act.ActFramework),
                            System.ComponentModel.ListSortDirection.Ascending) };
                        Act.Framework.CustomEntities.CustomEntityList<Act.Framework.Opportunities.OpportunityProduct> prodRet = oppList[0].GetProducts(scRegexFolderName);
                        // The opportunity's exchange rate field is written as text into the
                        // estimate's Other field. A missing field or a failed conversion leaves
                        // Other unset.
                        try { myAdd.Other.SetValue(oppList[0].Fields[FindMutableFieldName("Currency Exchange Rate"), true].ToString()); } catch { }
                        for (int j = 0; j < prodRet.Count; j++)
                        {
                            // These flags record which kind of cached item matched. Group,
                            // subtotal and other-charge lines are appended during the search, so
                            // their flags make the code after the search skip the generic line.
                            // The discount flag changes how the generic line is priced.
                            bool discountFlag = false;
                            bool marginFlag = false;
                            bool groupFlag = false;
                            bool subTotalFlag = false;
                            string oppItemCode = "";
                            // If ItemNumber cannot be read, the code to match stays empty.
                            try { oppItemCode = prodRet[j].ItemNumber.ToString(); } catch { }
                            string itemCode = "";
                            string itemListId = "";
                            double lstid = 0;
                            double Prc = 0;
                            // Quantity keeps its fractional part, such as 2.5. If the conversion
                            // fails, the quantity stays 0.
                            try { lstid = Convert.ToDouble(prodRet[j].Quantity); } catch { }
                            // A linear scan over every cached item runs for each product. The
                            // first item of a handled type whose name matches ends the scan
                            // through break.
                            for (int x = 0; x <= itemList.Count - 1; x++)
                            {
                                IORItemRet ownerRet = (IORItemRet)itemList.GetAt(x);
                                // The element type is compared by the name of its enum value.
                                if ((ownerRet.ORListElementType.ToString() == "ltItemGroupRet"))
                                {
                                    IItemGroupRet ggj = (IItemGroupRet)ownerRet.ItemGroupRet;
                                    string idH = ggj.Name.GetValue().ToString();
                                    // Names longer than 64 characters are cut to their first 64
                                    // before the comparison. A 70-character item name therefore
                                    // matches an Act item number equal to its first 64 characters.
                                    if (idH.Length > 64)
                                        itemCode = idH.Substring(0, 64);
                                    else
                                        itemCode = idH.ToString();
                                    if (itemCode == oppItemCode)
                                    {
                                        itemListId = ggj.ListID.GetValue().ToString();
                                        groupFlag = true;
                                        // A matched group is appended at once with only the
                                        // group's list ID. No price, quantity or description is
                                        // set, and no price is read for groups.
                                        IEstimateLineGroupAdd oiLineGroup = (IEstimateLineGroupAdd)myAdd.OREstimateLineAddList.Append().EstimateLineGroupAdd;
                                        oiLineGroup.ItemGroupRef.ListID.SetValue(ggj.ListID.GetValue().ToString());
                                        break;
                                    }
                                }
                                else if ((ownerRet.ORListElementType.ToString() == "ltItemInventoryAssemblyRet"))
                                {
                                    // For assemblies, the product price is read only after the
                                    // name matches. The generic line below then uses that price
                                    // and the product quantity.
                                    IItemInventoryAssemblyRet prdRet = (IItemInventoryAssemblyRet)ownerRet.ItemInventoryAssemblyRet;
                                    string idH = prdRet.Name.GetValue().ToString();
                                    if (idH.Length > 64)
                                        itemCode = idH.Substring(0, 64);
                                    else
                                        itemCode = idH.ToString();
                                    if (itemCode == oppItemCode)
                                    {
                                        itemListId = prdRet.ListID.GetValue().ToString();
                                        try
                                        {
                                            decimal dlmRet = prodRet[j].Price;
                                            Prc = Convert.ToDouble(dlmRet.ToString());
                                        }
                                        catch { }
                                        break;
                                    }
                                }
                                else if ((ownerRet.ORListElementType.ToString() == "ltItemServiceRet"))
                                {
                                    IItemServiceRet prdRet = (IItemServiceRet)ownerRet.ItemServiceRet;
                                    // Service items compare FullName, as do non-inventory,
                                    // other-charge, discount and inventory items. Groups,
                                    // assemblies, payments, sales tax, subtotals and sales tax
                                    // groups compare Name.
                                    string idH = prdRet.FullName.GetValue().ToString();
                                    if (idH.Length > 64)
                                        itemCode = idH.Substring(0, 64);
                                    else
                                        itemCode = idH.ToString();
                                    if (itemCode == oppItemCode)
                                    {
                                        itemListId = prdRet.ListID.GetValue().ToString();
                                        try
                                        {
                                            decimal dlmRet = prodRet[j].Price;
                                            Prc = Convert.ToDouble(dlmRet.ToString());
                                        }
                                        catch { }
                                        break;
                                    }
                                }
                                else if ((ownerRet.ORListElementType.ToString() == "ltItemNonInventoryRet"))
                                {
                                    IItemNonInventoryRet prdRet = (IItemNonInventoryRet)ownerRet.ItemNonInventoryRet;
                                    string idH = prdRet.FullName.GetValue().ToString();
                                    if (idH.Length > 64)
                                        itemCode = idH.Substring(0, 64);
                                    else
                                        itemCode = idH.ToString();
                                    if (itemCode == oppItemCode)
                                    {
                                        itemListId = prdRet.ListID.GetValue().ToString();
                                        try
                                        {
                                            decimal dlmRet = prodRet[j].Price;
                                            Prc = Convert.ToDouble(dlmRet.ToString());
                                        }
                                        catch { }
                                        break;
                                    }
                                }
                                else if ((ownerRet.ORListElementType.ToString() == "ltItemPaymentRet"))
                                {
                                    // A payment match sets only the list ID. The generic line then
                                    // gets rate 0 together with the product's name and quantity.
                                    IItemPaymentRet ppRet = (IItemPaymentRet)ownerRet.ItemPaymentRet;
                                    string idH = ppRet.Name.GetValue().ToString();
                                    if (idH.Length > 64)
                                        itemCode = idH.Substring(0, 64);
                                    else
                                        itemCode = idH.ToString();
                                    if (itemCode == oppItemCode)
                                    {
                                        itemListId = ppRet.ListID.GetValue().ToString();
                                        break;
                                    }
                                }
                                else if ((ownerRet.ORListElementType.ToString() == "ltItemSalesTaxRet"))
                                {
                                    // A sales tax match, like a payment match, reads no price, so
                                    // the generic line has rate 0.
                                    IItemSalesTaxRet stRet = (IItemSalesTaxRet)ownerRet.ItemSalesTaxRet;
                                    string idH = stRet.Name.GetValue().ToString();
                                    if (idH.Length > 64)
                                        itemCode = idH.Substring(0, 64);
                                    else
                                        itemCode = idH.ToString();
                                    if (itemCode == oppItemCode)
                                    {
                                        itemListId = stRet.ListID.GetValue().ToString();
                                        break;
                                    }
                                }
                                else if ((ownerRet.ORListElementType.ToString() == "ltItemOtherChargeRet"))
                                {
                                    IItemOtherChargeRet ocRet = (IItemOtherChargeRet)ownerRet.ItemOtherChargeRet;
                                    string idH = ocRet.FullName.GetValue().ToString();
                                    if (idH.Length > 64)
                                        itemCode = idH.Substring(0, 64);
                                    else
                                        itemCode = idH.ToString();
                                    // The price is read before the name check. It is the current
                                    // product's price whether or not this item matches.
                                    try
                                    {
                                        decimal dlmRet = prodRet[j].Price;
                                        Prc = Convert.ToDouble(dlmRet.ToString());
                                    }
                                    catch { }
                                    if (itemCode == oppItemCode)
                                    {
                                        marginFlag = true;
                                        itemListId = ocRet.ListID.GetValue().ToString();
                                        IEstimateLineAdd marLine = (IEstimateLineAdd)myAdd.OREstimateLineAddList.Append().EstimateLineAdd;
                                        marLine.ItemRef.ListID.SetValue(itemListId);
                                        // Products whose name contains "CG/DISC" use the price as
                                        // a percentage, so a price of 5 gives 5 percent; other
                                        // products get a fixed rate of 5. This line sets no
                                        // quantity or description.
                                        if (prodRet[j].Name.ToString().Contains("CG/DISC"))
                                            marLine.ORRate.RatePercent.SetValue(Prc);
                                        else
                                            marLine.ORRate.Rate.SetValue(Prc);
                                        break;
                                    }
                                }
                                else if (((ownerRet.ORListElementType.ToString() == "ltItemDiscountRet")))
                                {
                                    // The whole discount branch is wrapped, so any failure while
                                    // reading this item skips it and the scan moves on.
                                    try
                                    {
                                        IItemDiscountRet idRet = (IItemDiscountRet)ownerRet.ItemDiscountRet;
                                        string idH = idRet.FullName.GetValue().ToString();
                                        if (idH.Length > 64)
                                            itemCode = idH.Substring(0, 64);
                                        else
                                            itemCode = idH.ToString();
                                        try
                                        {
                                            decimal dlmRet = prodRet[j].Price;
                                            Prc = Convert.ToDouble(dlmRet.ToString());
                                        }
                                        catch { }
                                        // A matched discount appends nothing here. The generic
                                        // line after the search prices it through discountFlag.
                                        if (itemCode == oppItemCode)
                                        {
                                            discountFlag = true;
                                            itemListId = idRet.ListID.GetValue().ToString();
                                            break;
                                        }
                                    }
                                    catch { }
                                }
                                else if ((ownerRet.ORListElementType.ToString() == "ltItemSubtotalRet"))
                                {
                                    IItemSubtotalRet oiRet = (IItemSubtotalRet)ownerRet.ItemSubtotalRet;
                                    string idH = oiRet.Name.GetValue().ToString();
                                    if (idH.Length > 64)
                                        itemCode = idH.Substring(0, 64);
                                    else
                                        itemCode = idH.ToString();
                                    if (itemCode == oppItemCode)
                                    {
                                        subTotalFlag = true;
                                        itemListId = oiRet.ListID.GetValue().ToString();
                                        // The subtotal line carries only the item reference, with
                                        // no description, rate or quantity.
                                        IEstimateLineAdd myLine = (IEstimateLineAdd)myAdd.OREstimateLineAddList.Append().EstimateLineAdd;
                                        myLine.ItemRef.ListID.SetValue(itemListId);
                                        break;
                                    }
                                }
                                else if ((ownerRet.ORListElementType.ToString() == "ltItemInventoryRet"))
                                {
                                    // Inventory items read the price only on a match, the same as
                                    // assemblies and services.
                                    IItemInventoryRet stRet = (IItemInventoryRet)ownerRet.ItemInventoryRet;
                                    string idH = stRet.FullName.GetValue().ToString();
                                    if (idH.Length > 64)
                                        itemCode = idH.Substring(0, 64);
                                    else
                                        itemCode = idH.ToString();
                                    if (itemCode == oppItemCode)
                                    {
                                        itemListId = stRet.ListID.GetValue().ToString();
                                        try
                                        {
                                            decimal dlmRet = prodRet[j].Price;
                                            Prc = Convert.ToDouble(dlmRet.ToString());
                                        }
                                        catch { }
                                        break;
                                    }
                                }
                                else if ((ownerRet.ORListElementType.ToString() == "ltItemSalesTaxGroupRet"))
                                {
                                    // A sales tax group match reads no price, so the generic line
                                    // has rate 0.
                                    IItemSalesTaxGroupRet stgRet = (IItemSalesTaxGroupRet)ownerRet.ItemSalesTaxGroupRet;
                                    string idH = stgRet.Name.GetValue().ToString();
                                    if (idH.Length > 64)
                                        itemCode = idH.Substring(0, 64);
                                    else
                                        itemCode = idH.ToString();
                                    if (itemCode == oppItemCode)
                                    {
                                        itemListId = stgRet.ListID.GetValue().ToString();
                                        break;
                                    }
                                }
                            }
                            // A product with no matching cached item is reported and left out. The
                            // estimate is still sent with the remaining lines.
                            if ((itemListId == ""))
                            {
                                ShowMessage(string.Concat(new string[] { "Product ", prodRet[j].Name.ToString(), ": ", prodRet[j].ItemNumber.ToString(), " is not available in QuickBooks." }));
                                continue;
                            }
                            else if ((subTotalFlag == true))
                            {
                                subTotalFlag = false;
                                continue;
                            }
                            else if ((marginFlag == true))
                            {
                                marginFlag = false;
                                continue;
                            }
                            else if ((groupFlag == true))
                            {
                                groupFlag = false;
                                continue;
                            }
                            // The generic line serves assembly, service, non-inventory, payment,
                            // sales tax, inventory, sales tax group and discount matches.
                            IEstimateLineAdd oInvoiceLineAdd = (IEstimateLineAdd)myAdd.OREstimateLineAddList.Append().EstimateLineAdd;
                            oInvoiceLineAdd.ItemRef.ListID.SetValue(itemListId);
                            // For non-discount items, a price of 12.50 and a quantity of 2.5 give
                            // Rate 12.5 and Quantity 2.5, and the product name becomes the
                            // description.
                            if (discountFlag == false)
                            {
                                oInvoiceLineAdd.Desc.SetValue(prodRet[j].Name.ToString());
                                oInvoiceLineAdd.ORRate.Rate.SetValue(Prc);
                                oInvoiceLineAdd.Quantity.SetValue(Convert.ToDouble(lstid));
                            }
                            else
                            {
                                // Discount lines set no description or quantity. A fixed discount
                                // is negated, so a price of 20 becomes Rate -20, while a "CG/DISC"
                                // product gets RatePercent 20 unchanged.
                                discountFlag = false;
                                if (prodRet[j].Name.ToString().Contains("CG/DISC"))
                                    oInvoiceLineAdd.ORRate.RatePercent.SetValue(Prc);
                                else
                                    oInvoiceLineAdd.ORRate.Rate.SetValue(-Prc);
                            }
                        }
                        // When SecondOption is checked, the estimate is marked to be emailed.
                        if (SecondOption.Checked == true)
                        {
                            myAdd.IsToBeEmailed.SetValue(true);
                        }
                        // The whole message set, holding this customer's single estimate, is sent
                        // in one call.
                        IMsgSetResponse invRet = (IMsgSetResponse)sessionManager.DoRequests(myInvoice);
                        // Success means the first response's status message, in upper case,
                        // contains the string returned by LookupString(42062). Only the message
                        // side is upper-cased before the comparison.
                        if (!invRet.ResponseList.GetAt(0).StatusMessage.ToString().ToUpper().Contains((string)LookupString(42062)))
                        {
                            // Both messages are shown, and the session is closed before returning.
                            // The return ends the whole method, so later customers are not
                            // processed and the completion text is not shown.
                            ShowMessage("AddInvoiceError");
                            ShowMessage(invRet.ResponseList.GetAt(0).StatusMessage.ToString());
                            sessionManager.EndSession();
                            sessionManager.CloseConnection();
                            return;
                        }
                        string txnId = "";
                        // The new transaction's ID is read from the response detail. A failure
                        // here leaves txnId empty and does not stop the run.
                        try
                        {
                            IResponse response = (IResponse)invRet.ResponseList.GetAt(0);
                            IEstimateRet estimateRet = (IEstimateRet)(response.Detail);
                            txnId = estimateRet.TxnID.GetValue().ToString();
                        }
                        catch { }
                        sessionManager.EndSession();
                        sessionManager.CloseConnection();
                    }
                    catch (Exception ex)
                    {
                        // sessionManager is null only when the failure came before the manager was
                        // created, and then there is nothing to close.
                        if (sessionManager != null)
                        {
                            // Each close call is wrapped separately, so a failed EndSession still
                            // lets CloseConnection run.
                            try { sessionManager.EndSession(); } catch { }
                            try { sessionManager.CloseConnection(); } catch { }
                        }
                        // After the message, the return stops the remaining customers.
                        ShowMessage(ex.Message);
                        return;
                    }
                }
                // This is shown even when customers were skipped or lines failed. An error for a
                // customer, or a failed response, returns early and never reaches it.
                statusLabel.Text = "Completed: 100%";
            }
            catch { }
        }
    }
}
