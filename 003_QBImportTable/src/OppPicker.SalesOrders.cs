/*
 * Creates one QuickBooks sales order per contact in an Act contact list, each built from the
 * products of a single Act opportunity. It refreshes the shared item cache and reads each
 * contact's QuickBooks customer ID from the QBID_P field. For each contact it then opens a
 * QuickBooks session, fills a SalesOrderAdd request dated from DatePicker, and scans the cached
 * items for each opportunity product to decide which order lines to append. Finally it sends the
 * request and checks the first response's status message. Progress goes to statusLabel and
 * problems go to frmProductError. RefreshItemCache runs before QBCore.QBItemCache.Detail is read,
 * so the scan uses the refreshed list.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.Framework.Opportunities;
using Act.Shared.Collections;
using Act.Shared.Diagnostics;

using QBImportTable;

namespace QBImportTable
{
    public partial class OppPicker : Form
    {
        /// <summary>
        /// Every contact in pContactList gets its own session and order, and all of them use the
        /// same opportunity, sOppGuid. A contact whose QBID_P value is empty or unreadable is
        /// skipped. If sOppGuid does not parse as a Guid, the Guid constructor throws inside each
        /// contact's try block, so the error is reported once per contact rather than stopping the
        /// method.
        /// </summary>
        private void CreateQuickBooksOrders(Act.Framework.Contacts.ContactList pContactList, string sOppGuid)
        {
            // This starts as null and gets the cached item list below. The product scan reads it
            // for every product of every contact.
            Keystroke.InteropQBFC8.IORItemRetList ORItemRetList = default(Keystroke.InteropQBFC8.IORItemRetList);
            // A failed refresh is ignored, and the method goes on with whatever the cache held
            // before.
            try
            {
                RefreshItemCache();
            }
            catch (Exception ex)
            {
            }
            // The "as" cast yields null if Detail holds another type. In that case the Count
            // access in the item scan throws inside the per-contact try, and the failure is
            // reported for each contact that has a customer ID.
            ORItemRetList = QBCore.QBItemCache.Detail as Keystroke.InteropQBFC8.IORItemRetList;

            Act.Framework.Contacts.ContactFieldDescriptor descContactQBIDP = default(Act.Framework.Contacts.ContactFieldDescriptor);
            // The descriptor is resolved once for the whole list. This cast sits outside every try
            // block, so if the value is not a ContactFieldDescriptor the exception reaches the
            // caller before any contact is processed.
            descContactQBIDP = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertStringValue("QBID_P");

            try
            {
                // An empty list skips the loop entirely and leads straight to "Done".
                for (int t = 0; t <= pContactList.Count - 1; t++)
                {
                    // The label shows a 1-based count, so the first contact is shown as
                    // "Processing 1". DoEvents lets the form repaint while the loop holds the UI
                    // thread.
                    statusLabel.Text = "Processing " + (t + 1).ToString();
                    Application.DoEvents();
                    // The manager is reset to null on every pass. The finally block below
                    // therefore ends a session only for a contact that actually created one.
                    Keystroke.InteropQBFC8.QBSessionManager oQBSessManager = null;
                    try
                    {
                        string strSMQBID = "";
                        try
                        {
                            // The contact is updated around the field read. Any failure in this
                            // block, including a null value whose ToString throws, leaves
                            // strSMQBID empty, and the contact is then skipped.
                            pContactList[t].Update();
                            strSMQBID = descContactQBIDP.GetValue(pContactList[t]).ToString();
                            pContactList[t].Update();
                        }
                        catch (Exception ex)
                        {
                        }

                        // The continue runs inside the try, so the finally block still runs, but
                        // it does nothing because no session manager was created yet.
                        if ((strSMQBID == "")) continue;

                        // Build the Sales Order
                        oQBSessManager = new Keystroke.InteropQBFC8.QBSessionManagerClass();
                        // A connection and session are opened for each contact and closed once
                        // that contact's order has been handled.
                        oQBSessManager.OpenConnection("", "QSales");
                        // The session is opened with omDontCare, so the order goes to whichever
                        // company file QuickBooks opens for this connection.
                        oQBSessManager.BeginSession("", Keystroke.InteropQBFC8.ENOpenMode.omDontCare);

                        Keystroke.InteropQBFC8.IMsgSetRequest oMsgSetRequest;
                        // The request set comes from CreateMsgSetRequest3 for this session.
                        // roeContinue asks QuickBooks to keep processing after an error, although
                        // this set carries only the one SalesOrderAdd request.
                        oMsgSetRequest = CreateMsgSetRequest3(oQBSessManager, 6);
                        oMsgSetRequest.Attributes.OnError = Keystroke.InteropQBFC8.ENRqOnError.roeContinue;


                        // Add the request to the message set request object
                        Keystroke.InteropQBFC8.ISalesOrderAdd oSalesOrder = (Keystroke.InteropQBFC8.ISalesOrderAdd) oMsgSetRequest.AppendSalesOrderAddRq();

                        // The contact's QBID_P value is used directly as the customer ListID. A
                        // value QuickBooks does not know shows up as an error status in the
                        // response, not as an exception here.
                        oSalesOrder.CustomerRef.ListID.SetValue(strSMQBID);

                        // The due date and the transaction date both take the same picker value.
                        oSalesOrder.DueDate.SetValue(DatePicker.DateTime);
                        oSalesOrder.TxnDate.SetValue(DatePicker.DateTime);

                        System.Guid[] arrOppGuid = new System.Guid[1];
                        arrOppGuid[0] = new System.Guid(sOppGuid);

                        // The opportunity is looked up by its single ID. list3[0] is indexed
                        // without a count check, so if nothing is found it throws and the error is
                        // reported for this contact.
                        Act.Framework.Opportunities.OpportunityList list3 = (Act.Framework.Opportunities.OpportunityList) QBCore._act.ActFramework.Opportunities.GetOpportunitiesByID(null, arrOppGuid);

                        Act.Shared.Collections.SortCriteria[] criterias2;
                        // The products are sorted ascending by the HandlingAmount field
                        // descriptor. That order becomes the order of lines in the sales order.
                        criterias2 = new Act.Shared.Collections.SortCriteria[1] {new Act.Shared.Collections.SortCriteria((System.ComponentModel.PropertyDescriptor) FindFieldDescriptor("HandlingAmount", QBCore._act.ActFramework), System.ComponentModel.ListSortDirection.Ascending)
                    };

                        Act.Framework.CustomEntities.CustomEntityList<Act.Framework.Opportunities.OpportunityProduct> list2 = list3[0].GetProducts(criterias2);

                        try
                        {
                            // The Other field is filled from the opportunity field resolved by
                            // FindMutableFieldName("CF_Opp_QBPO_O"). Any failure is ignored and
                            // Other stays unset.
                            oSalesOrder.Other.SetValue(list3[0].Fields[FindMutableFieldName("CF_Opp_QBPO_O"), true].ToString());
                        }
                        catch (Exception ex)
                        {
                        }

                        // Process the results for each item in the estimate
                        Keystroke.InteropQBFC8.IMsgSetResponse msgSetResponse;
                        // This variable holds the name, at most 64 characters long, of the cached
                        // item currently being compared. Every branch in the scan overwrites it.
                        string strSMQBRefNumber;
                        // Each product either adds one line, is reported as missing, or adds
                        // nothing. Which one happens depends on the flags and strListID left by
                        // the scan.
                        for (int i = 0; (i <= list2.Count - 1); i++)
                        {
                            // The flags are redeclared for every product. A branch that matches
                            // sets one of them, and the step after the scan reads them to decide
                            // how a line is added.
                            bool blnIsCreditRecord = false;
                            bool blnIsDiscountRecord = false;
                            bool blnIsSubtotalRecord = false;
                            bool blnIsGroupRecord = false;

                            // If reading ItemNumber fails, strProduct stays empty. It can then
                            // only match a cached item whose name is empty.
                            string strProduct = "";
                            try
                            {
                                strProduct = list2[i].ItemNumber.ToString();
                            }
                            catch { }

                            string strListID = "";
                            // This holds the product quantity. It stays 0 when the conversion
                            // fails.
                            double intOLID = 0;
                            // This holds the product price once a branch copies it. In branches
                            // that never copy it, such as payment or sales tax, it stays 0, and
                            // the post-scan line gets a rate of 0.
                            double dblReimbAmt = 0;

                            try
                            {
                                // The quantity is converted to a double. If the conversion
                                // fails, the quantity stays 0.
                                intOLID = Convert.ToDouble(list2[i].Quantity);
                            }
                            catch { }

                            // The scan is linear and stops at the first match. If two cached items
                            // share the same truncated name, the earlier one in the cache wins.
                            for (int x = 0; x <= ORItemRetList.Count - 1; x++)
                            {
                                Keystroke.InteropQBFC8.IORItemRet ORItemRet = (Keystroke.InteropQBFC8.IORItemRet) ORItemRetList.GetAt(x);

                                // GroupRet
                                if (ORItemRet.ortype.ToString() == "En")
                                {
                                    Keystroke.InteropQBFC8.IItemGroupRet ItemGroups = (Keystroke.InteropQBFC8.IItemGroupRet) ORItemRet.ItemGroupRet;
                                    string strItemGroupName = ItemGroups.Name.GetValue().ToString();

                                    // Names are cut to their first 64 characters before comparing.
                                    // For example, a 70-character group name matches only a
                                    // product number equal to its first 64 characters.
                                    if (strItemGroupName.Length > 64)
                                        strSMQBRefNumber = strItemGroupName.Substring(0, 64);
                                    else
                                        strSMQBRefNumber = strItemGroupName.ToString();

                                    // String == is an exact, case-sensitive ordinal match, so
                                    // "abc" does not match "ABC".
                                    if (strSMQBRefNumber == strProduct)
                                    {
                                        strListID = ItemGroups.ListID.GetValue().ToString();
                                        blnIsGroupRecord = true;

                                        // A group adds its own line here, carrying only the
                                        // group's ItemGroupRef, with no description, rate or
                                        // quantity. blnIsGroupRecord then stops the post-scan step
                                        // from adding a second line.
                                        Keystroke.InteropQBFC8.ISalesOrderLineGroupAdd grpLine = (Keystroke.InteropQBFC8.ISalesOrderLineGroupAdd) oSalesOrder.ORSalesOrderLineAddList.Append().SalesOrderLineGroupAdd;
                                        grpLine.ItemGroupRef.ListID.SetValue(ItemGroups.ListID.GetValue().ToString());
                                        break;
                                    }
                                }

                                // Inventory Assemblies
                                else if (ORItemRet.ortype.ToString() == "En")
                                {
                                    Keystroke.InteropQBFC8.IItemInventoryAssemblyRet ItemInventoryAssemblies = (Keystroke.InteropQBFC8.IItemInventoryAssemblyRet) ORItemRet.ItemInventoryAssemblyRet;
                                    string strSMQBRefNumber2 = ItemInventoryAssemblies.Name.GetValue().ToString();
                                    if (strSMQBRefNumber2.Length > 64)
                                        strSMQBRefNumber = strSMQBRefNumber2.Substring(0, 64);
                                    else
                                        strSMQBRefNumber = strSMQBRefNumber2.ToString();

                                    // For assemblies, the ListID is taken and the price is copied.
                                    // The line itself is added after the scan.
                                    if (strSMQBRefNumber == strProduct)
                                    {
                                        strListID = ItemInventoryAssemblies.ListID.GetValue().ToString();
                                        try
                                        {
                                            decimal decAssemblyCOG = list2[i].Price;
                                            // The decimal is turned into a string and back into a
                                            // double. Both steps use the current culture, so 12.50
                                            // becomes 12.5. A failure leaves dblReimbAmt
                                            // unchanged.
                                            dblReimbAmt = Convert.ToDouble(decAssemblyCOG.ToString());
                                        }
                                        catch { }

                                        break;
                                    }
                                }

                                // Service
                                else if (ORItemRet.ortype.ToString() == "En")
                                {
                                    Keystroke.InteropQBFC8.IItemServiceRet ItemServices = (Keystroke.InteropQBFC8.IItemServiceRet) ORItemRet.ItemServiceRet;
                                    string strSMQBRefNumber1 = ItemServices.FullName.GetValue().ToString();
                                    if (strSMQBRefNumber1.Length > 64)
                                        strSMQBRefNumber = strSMQBRefNumber1.Substring(0, 64);
                                    else
                                        strSMQBRefNumber = strSMQBRefNumber1.ToString();

                                    if (strSMQBRefNumber == strProduct)
                                    {
                                        strListID = ItemServices.ListID.GetValue().ToString();
                                        try
                                        {
                                            decimal decAssemblyCOG = list2[i].Price;
                                            dblReimbAmt = Convert.ToDouble(decAssemblyCOG.ToString());
                                        }
                                        catch { }

                                        break;
                                    }
                                }

                                // Non-Inventory
                                else if (ORItemRet.ortype.ToString() == "En")
                                {
                                    Keystroke.InteropQBFC8.IItemNonInventoryRet ItemNonInventories = (Keystroke.InteropQBFC8.IItemNonInventoryRet) ORItemRet.ItemNonInventoryRet;
                                    string strSMQBRefNumber1 = ItemNonInventories.FullName.GetValue().ToString();
                                    if (strSMQBRefNumber1.Length > 64)
                                        strSMQBRefNumber = strSMQBRefNumber1.Substring(0, 64);
                                    else
                                        strSMQBRefNumber = strSMQBRefNumber1.ToString();

                                    if (strSMQBRefNumber == strProduct)
                                    {
                                        strListID = ItemNonInventories.ListID.GetValue().ToString();
                                        try
                                        {
                                            decimal decAssemblyCOG = list2[i].Price;
                                            dblReimbAmt = Convert.ToDouble(decAssemblyCOG.ToString());
                                        }
                                        catch { }

                                        break;
                                    }
                                }

                                // Payment
                                else if (ORItemRet.ortype.ToString() == "En")
                                {
                                    Keystroke.InteropQBFC8.IItemPaymentRet ItemPayments = (Keystroke.InteropQBFC8.IItemPaymentRet) ORItemRet.ItemPaymentRet;
                                    string strSMQBRefNumber1 = ItemPayments.Name.GetValue().ToString();
                                    if (strSMQBRefNumber1.Length > 64)
                                        strSMQBRefNumber = strSMQBRefNumber1.Substring(0, 64);
                                    else
                                        strSMQBRefNumber = strSMQBRefNumber1.ToString();

                                    // A payment match copies no price. Its post-scan line
                                    // therefore gets the name and quantity but whatever rate
                                    // dblReimbAmt already holds.
                                    if (strSMQBRefNumber == strProduct)
                                    {
                                        strListID = ItemPayments.ListID.GetValue().ToString();
                                        break;
                                    }
                                }

                                // Sales Tax 
                                else if (ORItemRet.ortype.ToString() == "En")
                                {
                                    Keystroke.InteropQBFC8.IItemSalesTaxRet ItemSalesTaxes = (Keystroke.InteropQBFC8.IItemSalesTaxRet) ORItemRet.ItemSalesTaxRet;
                                    string strSMQBRefNumber1 = ItemSalesTaxes.Name.GetValue().ToString();
                                    if (strSMQBRefNumber1.Length > 64)
                                        strSMQBRefNumber = strSMQBRefNumber1.Substring(0, 64);
                                    else
                                        strSMQBRefNumber = strSMQBRefNumber1.ToString();

                                    if (strSMQBRefNumber == strProduct)
                                    {
                                        strListID = ItemSalesTaxes.ListID.GetValue().ToString();
                                        break;
                                    }
                                }

                                // Other Charges (service)
                                else if (ORItemRet.ortype.ToString() == "En")
                                {
                                    Keystroke.InteropQBFC8.IItemOtherChargeRet ItemOtherCharges = (Keystroke.InteropQBFC8.IItemOtherChargeRet) ORItemRet.ItemOtherChargeRet;
                                    string strSMQBRefNumber1 = ItemOtherCharges.FullName.GetValue().ToString();
                                    if (strSMQBRefNumber1.Length > 64)
                                        strSMQBRefNumber = strSMQBRefNumber1.Substring(0, 64);
                                    else
                                        strSMQBRefNumber = strSMQBRefNumber1.ToString();

                                    // Unlike the inventory branches, this one copies the price
                                    // before checking the name, so it runs for every item that
                                    // reaches this branch.
                                    try
                                    {
                                        decimal decOtherChargeCOG = list2[i].Price;
                                        dblReimbAmt = Convert.ToDouble(decOtherChargeCOG.ToString());
                                    }
                                    catch { }

                                    if (strSMQBRefNumber == strProduct)
                                    {
                                        // blnIsCreditRecord marks that the line was already added
                                        // here, so the post-scan step adds nothing more for this
                                        // product.
                                        blnIsCreditRecord = true;
                                        strListID = ItemOtherCharges.ListID.GetValue().ToString();

                                        // create a line and set the linkage to the resulting line
                                        Keystroke.InteropQBFC8.ISalesOrderLineAdd ISalesOrderLineAdd = (Keystroke.InteropQBFC8.ISalesOrderLineAdd) oSalesOrder.ORSalesOrderLineAddList.Append().SalesOrderLineAdd;
                                        ISalesOrderLineAdd.ItemRef.ListID.SetValue(strListID);

                                        // A name containing "Reimbursements" sets the price as a
                                        // percentage rate: a price of 10 becomes RatePercent 10.
                                        // Any other name sets Rate 10. Neither description nor
                                        // quantity is set for this line.
                                        if (list2[i].Name.ToString().Contains("Reimbursements"))
                                            ISalesOrderLineAdd.ORRatePriceLevel.RatePercent.SetValue(dblReimbAmt);
                                        else
                                            ISalesOrderLineAdd.ORRatePriceLevel.Rate.SetValue(dblReimbAmt);

                                        break;
                                    }
                                }

                                // Discount
                                else if (ORItemRet.ortype.ToString() == "En")
                                {
                                    // The flag is set only when an item of this type matches. Any
                                    // exception in this branch is swallowed and the scan goes on.
                                    try
                                    {
                                        // The price is again copied before the name check. A later
                                        // item of another type can therefore find dblReimbAmt
                                        // already set from here.
                                        Keystroke.InteropQBFC8.IItemDiscountRet ItemDiscounts = (Keystroke.InteropQBFC8.IItemDiscountRet) ORItemRet.ItemDiscountRet;
                                        string strSMQBRefNumber1 = ItemDiscounts.FullName.GetValue().ToString();
                                        if (strSMQBRefNumber1.Length > 64)
                                            strSMQBRefNumber = strSMQBRefNumber1.Substring(0, 64);
                                        else
                                            strSMQBRefNumber = strSMQBRefNumber1.ToString();

                                        try
                                        {
                                            decimal decDiscountCOG = list2[i].Price;
                                            dblReimbAmt = Convert.ToDouble(decDiscountCOG.ToString());
                                        }
                                        catch { }

                                        if (strSMQBRefNumber == strProduct)
                                        {
                                            // The discount line is added after the scan with a
                                            // negated rate. For example, a price of 15 gives Rate
                                            // -15, unless the product name contains
                                            // "Reimbursements", which gives RatePercent 15.
                                            blnIsDiscountRecord = true;
                                            strListID = ItemDiscounts.ListID.GetValue().ToString();
                                            break;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }

                                // Subtotal
                                else if (ORItemRet.ortype.ToString() == "En")
                                {
                                    Keystroke.InteropQBFC8.IItemSubtotalRet ItemSubtotals = (Keystroke.InteropQBFC8.IItemSubtotalRet) ORItemRet.ItemSubtotalRet;
                                    string strSMQBRefNumber1 = ItemSubtotals.Name.GetValue().ToString();
                                    if (strSMQBRefNumber1.Length > 64)
                                        strSMQBRefNumber = strSMQBRefNumber1.Substring(0, 64);
                                    else
                                        strSMQBRefNumber = strSMQBRefNumber1.ToString();

                                    if (strSMQBRefNumber == strProduct)
                                    {
                                        // A subtotal adds its line here with only the item
                                        // reference. The flag then keeps the post-scan step from
                                        // adding another.
                                        blnIsSubtotalRecord = true;
                                        strListID = ItemSubtotals.ListID.GetValue().ToString();

                                        // create a line and set the linkage to the resulting line
                                        Keystroke.InteropQBFC8.ISalesOrderLineAdd ISalesOrderLineAdd = (Keystroke.InteropQBFC8.ISalesOrderLineAdd) oSalesOrder.ORSalesOrderLineAddList.Append().SalesOrderLineAdd;
                                        ISalesOrderLineAdd.ItemRef.ListID.SetValue(strListID);
                                        break;
                                    }
                                }

                                // Inventory
                                else if (ORItemRet.ortype.ToString() == "En")
                                {
                                    // For plain inventory items, the ListID is taken and the price
                                    // is copied. The line is added after the scan with
                                    // description, rate and quantity.
                                    Keystroke.InteropQBFC8.IItemInventoryRet ItemInventorys = (Keystroke.InteropQBFC8.IItemInventoryRet) ORItemRet.ItemInventoryRet;
                                    string strSMQBRefNumber1 = ItemInventorys.FullName.GetValue().ToString();
                                    if (strSMQBRefNumber1.Length > 64)
                                        strSMQBRefNumber = strSMQBRefNumber1.Substring(0, 64);
                                    else
                                        strSMQBRefNumber = strSMQBRefNumber1.ToString();

                                    if (strSMQBRefNumber == strProduct)
                                    {
                                        strListID = ItemInventorys.ListID.GetValue().ToString();
                                        try
                                        {
                                            decimal decItemCOG = list2[i].Price;
                                            dblReimbAmt = Convert.ToDouble(decItemCOG.ToString());
                                        }
                                        catch { }

                                        break;
                                    }
                                }

                                // Sales Tax Group
                                else if (ORItemRet.ortype.ToString() == "En")
                                {
                                    Keystroke.InteropQBFC8.IItemSalesTaxGroupRet ItemSalesTaxGroups = (Keystroke.InteropQBFC8.IItemSalesTaxGroupRet) ORItemRet.ItemSalesTaxGroupRet;
                                    string strSMQBRefNumber1 = ItemSalesTaxGroups.Name.GetValue().ToString();
                                    if (strSMQBRefNumber1.Length > 64)
                                        strSMQBRefNumber = strSMQBRefNumber1.Substring(0, 64);
                                    else
                                        strSMQBRefNumber = strSMQBRefNumber1.ToString();

                                    // A sales tax group match supplies only the ListID. Its
                                    // post-scan line gets the name, the current dblReimbAmt and
                                    // the quantity.
                                    if (strSMQBRefNumber == strProduct)
                                    {
                                        strListID = ItemSalesTaxGroups.ListID.GetValue().ToString();
                                        break;
                                    }
                                }
                            }

                            // A product with no match is logged in frmProductError and skipped.
                            // The rest of the order is still built and sent without it.
                            if (strListID == "")
                            {
                                frmProductError.AddToError(string.Concat(new string[] { "ItemID: ", list2[i].Name.ToString(), " - ", list2[i].ItemNumber.ToString(), "cannot be found in QuickBooks.  Please correct the QuickBooks item or remove it from the estimate." }));
                                continue;
                            }

                            // Other charges, subtotals and groups added their lines during the
                            // scan. Only the remaining types add a line in this step.
                            if (blnIsCreditRecord == false)
                            {
                                if (blnIsSubtotalRecord == false)
                                {
                                    if(blnIsGroupRecord == false)
                                    {
                                        // create a line and set the linkage to the resulting line
                                        Keystroke.InteropQBFC8.ISalesOrderLineAdd ISalesOrderLineAdd = (Keystroke.InteropQBFC8.ISalesOrderLineAdd) oSalesOrder.ORSalesOrderLineAddList.Append().SalesOrderLineAdd;
                                        // Discount lines and ordinary lines both start here with
                                        // the matched item reference. The discount flag then
                                        // decides which fields follow.
                                        ISalesOrderLineAdd.ItemRef.ListID.SetValue(strListID);

                                        if (blnIsDiscountRecord == false)
                                        {
                                            // Ordinary lines carry the product name as the
                                            // description, the copied price as the rate, and the
                                            // quantity.
                                            ISalesOrderLineAdd.Desc.SetValue(list2[i].Name.ToString());
                                            ISalesOrderLineAdd.ORRatePriceLevel.Rate.SetValue(dblReimbAmt);
                                            ISalesOrderLineAdd.Quantity.SetValue(Convert.ToDouble(intOLID));
                                        }
                                        else
                                        {
                                            // The discount line gets no description or quantity,
                                            // only the signed rate or the percentage.
                                            blnIsDiscountRecord = false;
                                            if (list2[i].Name.ToString().Contains("Reimbursements"))
                                                ISalesOrderLineAdd.ORRatePriceLevel.RatePercent.SetValue(dblReimbAmt);
                                            else
                                                ISalesOrderLineAdd.ORRatePriceLevel.Rate.SetValue(-dblReimbAmt);
                                        }
                                    }
                                    else
                                    {
                                        blnIsGroupRecord = false;
                                    }
                                }
                                else
                                {
                                    blnIsSubtotalRecord = false;
                                }
                            }
                            else
                            {
                                blnIsCreditRecord = false;
                            }
                        }

                        // Set the attribute
                        if (SecondOption.Checked == true)
                        {
                            // Exactly one delivery flag is set. If SecondOption is checked the
                            // order is marked to be emailed; otherwise it is marked to be printed.
                            oSalesOrder.IsToBeEmailed.SetValue(true);
                        }
                        else
                        {
                            oSalesOrder.IsToBePrinted.SetValue(true);
                        }

                        // The whole set, holding this contact's one SalesOrderAdd with all its
                        // lines, is sent in a single call.
                        msgSetResponse = oQBSessManager.DoRequests(oMsgSetRequest);

                        // Success is judged only by whether the upper-cased status message of the
                        // first response contains "INFO". Any other status is logged and returns
                        // from the whole method. The finally block still closes the session, but
                        // later contacts are not processed and the label never shows "Done".
                        if (!msgSetResponse.ResponseList.GetAt(0).StatusMessage.ToString().ToUpper().Contains("INFO"))
                        {
                            frmProductError.AddToError("Error with Sales Order:");
                            frmProductError.AddToError(msgSetResponse.ResponseList.GetAt(0).StatusMessage.ToString());
                            return;
                        }
                        else
                        {
                            // The new order's TxnID is read into a local variable. A failed read
                            // is ignored and the variable stays empty.
                            string strSOListId = "";
                            try
                            {
                                Keystroke.InteropQBFC8.IResponse pResponse = (Keystroke.InteropQBFC8.IResponse) msgSetResponse.ResponseList.GetAt(0);
                                Keystroke.InteropQBFC8.ISalesOrderRet oSalesOrders = (Keystroke.InteropQBFC8.ISalesOrderRet) pResponse.Detail;
                                strSOListId = oSalesOrders.TxnID.GetValue().ToString();
                            }
                            catch (Exception ex)
                            {
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // An exception for one contact is logged with its message, and the loop
                        // moves on to the next contact.
                        frmProductError.AddToError("Error with Sales Order:");
                        frmProductError.AddToError(ex.Message);
                    }
                    finally
                    {
                        // EndSession runs before CloseConnection. Each call has its own try, so a
                        // failure in one does not stop the other.
                        if (oQBSessManager != null)
                        {
                            try { oQBSessManager.EndSession(); } catch { }
                            try { oQBSessManager.CloseConnection(); } catch { }
                        }
                    }
                }
                // This is shown after the loop ends. The loop itself reports any exception for a
                // single contact and moves on to the next.
                statusLabel.Text = "Done";
            }
            catch (Exception ex)
            {
            }
        }
    }
}
