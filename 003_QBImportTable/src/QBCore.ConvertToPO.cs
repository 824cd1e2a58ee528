/*
 * Builds a purchase order from one opportunity and sends it through a QBFC session. It first
 * refreshes the item and class caches and finds a vendor ID, either from the opportunity or from
 * its first contact that has a company value. Two marker checks can stop it early. It then matches
 * each product's item number against the cached item names, adds one order line per match and
 * sends the whole request in one call. Afterwards it writes the TxnIDForCM field, marks the
 * opportunity won and offers to display the transaction. Integer return codes tell the caller
 * which path ran, and Suppress hides most dialogs.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Opportunities;
using Act.Shared.Collections;
using Act.UI;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
    // Ignore Spelling: Keystroke
    public partial class QBCore : IPlugin
    {
        
        /// <summary>
        /// Returns 1 once the request is sent and the status checks pass. Returns -4 when the
        /// stored TxnID is "250", and -6 when a credit memo value exists and dialogs are allowed.
        /// Returns -1 on a failed status check or when the outer handler runs, and -5 when anything
        /// in the main body throws. Suppress hides most prompts, but the missing-item dialog, the
        /// status dialogs and the exception text still appear.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int SendOpportunityToQuickBooks(Opportunity o, bool Suppress)
        {
            try
            {
                // Refreshing both caches is best effort: any failure is swallowed, and the lookups
                // below then work with whatever QBItemCache and QBClassCache hold at that point.
                CacheQBItems();
            }
            catch
            {
            }
            try
            {
                CacheClass();
            }
            catch
            {
            }
            // If the cached item detail isn't an IORItemRetList, ItemList is null. The product
            // scan then throws at the first product, and the handler below turns that into -5
            // after the main session has opened.
            IORItemRetList ItemList = GetResponseDetail(QBItemCache) as IORItemRetList;
            try
            {
                // Declared outside the inner try so that the handler can end whatever session was
                // opened before a failure.
                QBSessionManager sessionManager = null;
                try
                {
                    // The value read here ends up as the purchase order's VendorRef ListID.
                    string TxnID = "";
                    try
                    {
                        // Only an exception here starts the fallback; a readable but empty value
                        // is kept as it is.
                        TxnID = o.Fields[OppFed("TxnID"), true].ToString();
                    }
                    catch
                    {
                        // The fallback takes the company value of the first contact whose lookup
                        // doesn't throw, stores it in the TxnID field and saves the opportunity,
                        // so later runs read it directly. With no contacts, or none that resolve,
                        // an empty string is stored.
                        ContactList cs = o.GetContacts(null);
                        string ContName = "";
                        for (int i = 0; i < cs.Count; i++)
                        {
                            try
                            {
                                ContName = GetPropertyDescriptorValue(ConnectToEds("Company"), cs[i]).ToString();
                                break;
                            }
                            catch
                            {
                            }
                        }
                        o.Fields[OppFed("TxnID"), true] = ContName;
                        o.Update();
                        TxnID = ContName;
                    }
                    // This check runs before any session is opened, so returning -4 sends nothing
                    // to QBFC.
                    if (TxnID == "250")
                    {
                        if (!Suppress) MessageBox.Show("Order has already been exported!");
                        return -4;
                    }
                    try
                    {
                        string CMTxnID = "";
                        // If this read throws, the catch below skips the whole check and the
                        // export goes on. With Suppress set, a non-empty value doesn't stop the
                        // export either, because the early return sits inside the dialog branch.
                        CMTxnID = o.Fields[OppFed("TxnIDForCM"), true].ToString();
                        if (CMTxnID != "")
                        {
                            if (!Suppress)
                            {
                                var result = MessageBox.Show("A credit memo has already been created for this opportunity. Do you want to create another credit memo?", "Already Created", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (result == DialogResult.Yes)
                                {
                                    try
                                    {
                                        string ResponseString2 = "";
                                        ResponseString2 = o.Fields[OppFed("TxnIDForCM"), true].ToString();
                                        // A separate short session asks QBFC to display the stored
                                        // transaction as a purchase order, then shows the raw
                                        // response list. Failures in this step are ignored.
                                        QBSessionManager sessionManager2 = new QBSessionManagerClass();
                                        sessionManager2.OpenConnection("", "Answers Plugins");
                                        sessionManager2.BeginSession("", ENOpenMode.omDontCare);
                                        IMsgSetRequest requestMsgSet2 = (IMsgSetRequest)CreateMsgSetRequest(sessionManager2, 6);
                                        requestMsgSet2.Attributes.OnError = ENRqOnError.roeContinue;
                                        ITxnDisplayMod requestTxnDisplayMod = requestMsgSet2.AppendTxnDisplayModRq();
                                        requestTxnDisplayMod.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtPurchaseOrder);
                                        requestTxnDisplayMod.TxnID.SetValue(ResponseString2);
                                        IMsgSetResponse responseMsgSet2 = sessionManager2.DoRequests(requestMsgSet2);
                                        MessageBox.Show(responseMsgSet2.ResponseList.ToString());
                                        sessionManager2.EndSession();
                                        sessionManager2.CloseConnection();
                                    }
                                    catch
                                    {
                                    }
                                }
                                // Reached whether the user answers Yes or No, so no new order is
                                // built in either case.
                                return -6;
                            }
                        }
                    }
                    catch 
                    {
                    }
                    // The main session opens only after the early-return checks, so those paths
                    // never hold it.
                    sessionManager = new QBSessionManagerClass();
                    // An empty file name in BeginSession uses the company file that is currently
                    // open, and omDontCare accepts any open mode.
                    sessionManager.OpenConnection("", "Answers Plugins");
                    sessionManager.BeginSession("", ENOpenMode.omDontCare);
                    // From here on, the session stays open until the status checks below. If
                    // anything throws first, the handler ends the session before returning.
                    IMsgSetRequest requestMsgSet = (IMsgSetRequest)CreateMsgSetRequest(sessionManager, 6);
                    // With roeContinue, QBFC keeps processing the remaining requests in the set
                    // after one of them fails.
                    requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                    // Every product line is added to this single add request, which is sent once
                    // after the product loop.
                    IPurchaseOrderAdd PurchOrderAdd = requestMsgSet.AppendPurchaseOrderAddRq();
                    PurchOrderAdd.VendorRef.ListID.SetValue(TxnID);
                    // The date falls back to now when reading ActualCloseDate throws or gives a
                    // year-9999 value such as DateTime.MaxValue. The same date goes to both the
                    // due date and the transaction date.
                    DateTime dt = DateTime.Now;
                    try
                    {
                        dt = o.ActualCloseDate;
                    }
                    catch
                    {
                        dt = DateTime.Now;
                    }
                    if (dt.Year == 9999) dt = DateTime.Now;
                    PurchOrderAdd.DueDate.SetValue(dt);
                    PurchOrderAdd.TxnDate.SetValue(dt);
                    string pattern = "";
                    try
                    {
                        // A missing or unreadable SearchPattern leaves pattern empty.
                        pattern = o.Fields[OppFed("SearchPattern"), true].ToString();
                    }
                    catch
                    {
                    }
                    string Term = "";
                     try
                    {
                        // If the class cache is missing or isn't an IClassRetList, cList is null
                        // and the loop throws. The catch then leaves Term empty, so no ClassRef is
                        // set.
                        IClassRetList cList = GetResponseDetail(QBClassCache) as IClassRetList;
                        for (int i = 0; i < cList.Count; i++)
                        {
                            bool CheckIt = false;
                            // The comparison is exact, including case, and the first class whose
                            // full name matches supplies the ClassRef.
                            CheckIt = pattern == cList.GetAt(i).FullName.GetValue();
                            if (CheckIt)
                            {
                                Term = cList.GetAt(i).ListID.GetValue();
                                break;
                            }
                        }
                    }
                    catch
                    {
                    }
                     if (Term != "") PurchOrderAdd.ClassRef.ListID.SetValue(Term);
                    SortCriteria[] so = new SortCriteria[1];
                    // Sorting by the Product field sets the order in which lines are added, so the
                    // order's lines follow that field in ascending order.
                    so[0] = new SortCriteria((PropertyDescriptor)ProdServFed("Product", _act.ActFramework), System.ComponentModel.ListSortDirection.Ascending);
                    CustomEntityList<OpportunityProduct> p = o.GetProducts(so);
                    // Each product is matched on its own. The flags record which item branch has
                    // already added a line, so the step after the scan doesn't add a second one.
                    for (int i = 0; i < p.Count; i++)
                    {
                        bool FoundItem = false;
                        bool FoundIt = false;
                        bool FoundIt2 = false;
                        bool FoundIt3 = false;
                        string Prod = "";
                        try
                        {
                            // ItemNumber is the key matched against the cached item names; if it
                            // can't be read, it stays empty.
                            Prod = p[i].ItemNumber;
                        }
                        catch 
                        {
                        }
                        string ItemID = "";
                        double Quantity = 0;
                        double Price = 0;
                        try
                        {
                            // Quantity stays 0 if the read or cast fails. Only the ordinary line
                            // path after the scan sends it.
                            Quantity = (double)p[i].Quantity;
                        }
                        catch 
                        { 
                        }
                        // A linear scan of every cached item: the first entry whose name, cut to
                        // 64 characters, equals Prod wins. For example, a 70-character name
                        // matches only a Prod equal to its first 64 characters, while a name of 64
                        // characters or fewer must match exactly.
                        for (int h = 0; h <= ItemList.Count - 1; h++)
                        {
                            IORItemRet ItemListItem = (IORItemRet)ItemList.GetAt(h);
                            // Group, assembly, payment, sales-tax, subtotal and sales-tax-group
                            // entries compare their Name. Service, non-inventory, other-charge,
                            // discount and inventory entries compare their FullName.
                            if (ItemListItem.ortype.ToString() == ENORItemRet.orirItemGroupRet.ToString())
                            {
                                IItemGroupRet ItemGroup = (IItemGroupRet)ItemListItem.ItemGroupRet;
                                string Name = ((string)ItemGroup.Name.GetValue()).ToString();
                                string Name2 = "";
                                if (Name.Length > 64)
                                    Name2 = Name.Substring(0, 64);
                                else
                                    Name2 = Name;
                                // A group match adds its own group line at once, with only the
                                // group reference, and sets FoundItem so no ordinary line is added
                                // after the scan. The quantity and price read above aren't sent
                                // for it.
                                if (Name2 == Prod)
                                {
                                    ItemID = ItemGroup.ListID.GetValue();
                                    FoundItem = true;
                                    IPurchaseOrderLineGroupAdd groupLineAdd = PurchOrderAdd.ORPurchaseOrderLineAddList.Append().PurchaseOrderLineGroupAdd;
                                    groupLineAdd.ItemGroupRef.ListID.SetValue(ItemGroup.ListID.GetValue());
                                    break;
                                }
                            }
                            else if (ItemListItem.ortype.ToString() == ENORItemRet.orirItemInventoryAssemblyRet.ToString())
                            {
                                IItemInventoryAssemblyRet ItemIA = (IItemInventoryAssemblyRet)ItemListItem.ItemInventoryAssemblyRet;
                                string Name = ((string)ItemIA.Name.GetValue()).ToString();
                                string Name2 = "";
                                if (Name.Length > 64)
                                    Name2 = Name.Substring(0, 64);
                                else
                                    Name2 = Name;
                                if (Name2 == Prod)
                                {
                                    // Assembly, service, non-inventory and inventory matches only
                                    // record the ID and the rounded price here. Their line, with
                                    // description, rate and quantity, is built after the scan.
                                    // Rounding to two places turns 12.3456 into 12.35.
                                    ItemID = ItemIA.ListID.GetValue();
                                    try
                                    {
                                        Price = (double)Math.Round(p[i].DiscountPrice, 2);
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                }
                            }
                            else if (ItemListItem.ortype.ToString() == ENORItemRet.orirItemServiceRet.ToString())
                            {
                                IItemServiceRet ItemSR = (IItemServiceRet)ItemListItem.ItemServiceRet;
                                string Name = ((string)ItemSR.FullName.GetValue()).ToString();
                                string Name2 = "";
                                if (Name.Length > 64)
                                    Name2 = Name.Substring(0, 64);
                                else
                                    Name2 = Name;
                                if (Name2 == Prod)
                                {
                                    ItemID = ItemSR.ListID.GetValue();
                                    try
                                    {
                                        Price = (double)Math.Round(p[i].DiscountPrice, 2);
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                }
                            }
                            else if (ItemListItem.ortype.ToString() == ENORItemRet.orirItemNonInventoryRet.ToString())
                            {
                                IItemNonInventoryRet ItemNInv = (IItemNonInventoryRet)ItemListItem.ItemNonInventoryRet;
                                string Name = ((string)ItemNInv.FullName.GetValue()).ToString();
                                string Name2 = "";
                                if (Name.Length > 64)
                                    Name2 = Name.Substring(0, 64);
                                else
                                    Name2 = Name;
                                if (Name2 == Prod)
                                {
                                    ItemID = ItemNInv.ListID.GetValue();
                                    try
                                    {
                                        Price = (double)Math.Round(p[i].DiscountPrice, 2);
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                }
                            }
                            else if (ItemListItem.ortype.ToString() == ENORItemRet.orirItemPaymentRet.ToString())
                            {
                                IItemPaymentRet ItemPayRet = (IItemPaymentRet)ItemListItem.ItemPaymentRet;
                                string Name = ((string)ItemPayRet.Name.GetValue()).ToString();
                                string Name2 = "";
                                if (Name.Length > 64)
                                    Name2 = Name.Substring(0, 64);
                                else
                                    Name2 = Name;
                                if (Name2 == Prod)
                                {
                                    // Payment, sales-tax and sales-tax-group matches set no price
                                    // of their own. Their line's rate is therefore 0, unless an
                                    // earlier other-charge or discount entry in the scan already
                                    // set Price from this product.
                                    ItemID = ItemPayRet.ListID.GetValue();
                                    break;
                                }
                            }
                            else if (ItemListItem.ortype.ToString() == ENORItemRet.orirItemSalesTaxRet.ToString())
                            {
                                IItemSalesTaxRet ItemPayRet = (IItemSalesTaxRet)ItemListItem.ItemSalesTaxRet;
                                string Name = ((string)ItemPayRet.Name.GetValue()).ToString();
                                string Name2 = "";
                                if (Name.Length > 64)
                                    Name2 = Name.Substring(0, 64);
                                else
                                    Name2 = Name;
                                if (Name2 == Prod)
                                {
                                    ItemID = ItemPayRet.ListID.GetValue();
                                    break;
                                }
                            }
                            else if (ItemListItem.ortype.ToString() == ENORItemRet.orirItemOtherChargeRet.ToString())
                            {
                                IItemOtherChargeRet ItemPayRet = (IItemOtherChargeRet)ItemListItem.ItemOtherChargeRet;
                                string Name = ((string)ItemPayRet.FullName.GetValue()).ToString();
                                string Name2 = "";
                                if (Name.Length > 64)
                                    Name2 = Name.Substring(0, 64);
                                else
                                    Name2 = Name;
                                // Price is set from this product for every other-charge entry
                                // scanned, before the name test, so it stays set even when the
                                // eventual match is a different kind of item.
                                try
                                {
                                    Price = (double)Math.Round(p[i].DiscountPrice, 2);
                                }
                                catch 
                                { 
                                }
                                if (Name2 == Prod)
                                {
                                    // An other-charge match adds a line with the item and rate
                                    // only, with no quantity or description. It also sets FoundIt
                                    // so nothing more is added for this product.
                                    FoundIt = true;
                                    ItemID = (string)ItemPayRet.ListID.GetValue();
                                    IPurchaseOrderLineAdd purchaseOrderLineAdd = PurchOrderAdd.ORPurchaseOrderLineAddList.Append().PurchaseOrderLineAdd;
                                    purchaseOrderLineAdd.ItemRef.ListID.SetValue(ItemID);
                                    if (p[i].Name.Contains("OtherCharge"))
                                    {
                                        purchaseOrderLineAdd.Rate.SetValue(Price);
                                    }
                                    else
                                    {
                                        purchaseOrderLineAdd.Rate.SetValue(Price);
                                    }
                                    break;
                                }
                            }
                            else if (ItemListItem.ortype.ToString() == ENORItemRet.orirItemDiscountRet.ToString())
                            {
                                // FoundIt2 is set as soon as any discount entry is scanned,
                                // whether or not its name matches. If a later entry of another
                                // kind matches, the line built after the scan takes the discount
                                // path.
                                FoundIt2 = true;
                                try
                                {
                                    IItemDiscountRet ItemPayRet = (IItemDiscountRet)ItemListItem.ItemDiscountRet;
                                    string Name = ((string)ItemPayRet.FullName.GetValue()).ToString();
                                    string Name2 = "";
                                    if (Name.Length > 64)
                                        Name2 = Name.Substring(0, 64);
                                    else
                                        Name2 = Name;
                                    try
                                    {
                                        Price = (double)Math.Round(p[i].DiscountPrice, 2);
                                    }
                                    catch
                                    {
                                    }
                                    if (Name2 == Prod)
                                    {
                                        ItemID = (string)ItemPayRet.ListID.GetValue();
                                        break;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else if (ItemListItem.ortype.ToString() == ENORItemRet.orirItemSubtotalRet.ToString())
                            {
                                IItemSubtotalRet ItemPayRet = (IItemSubtotalRet)ItemListItem.ItemSubtotalRet;
                                string Name = ((string)ItemPayRet.Name.GetValue()).ToString();
                                string Name2 = "";
                                if (Name.Length > 64)
                                    Name2 = Name.Substring(0, 64);
                                else
                                    Name2 = Name;
                                if (Name2 == Prod)
                                {
                                    // A subtotal match adds a line carrying only the item
                                    // reference, and FoundIt3 keeps the step after the scan from
                                    // adding another.
                                    FoundIt3 = true;
                                    ItemID = (string)ItemPayRet.ListID.GetValue();
                                    IPurchaseOrderLineAdd purchaseOrderLineAdd = PurchOrderAdd.ORPurchaseOrderLineAddList.Append().PurchaseOrderLineAdd;
                                    purchaseOrderLineAdd.ItemRef.ListID.SetValue(ItemID);
                                    break;
                                }
                            }
                            else if (ItemListItem.ortype.ToString() == ENORItemRet.orirItemInventoryRet.ToString())
                            {
                                IItemInventoryRet ItemInv = (IItemInventoryRet)ItemListItem.ItemInventoryRet;
                                string Name = ((string)ItemInv.FullName.GetValue()).ToString();
                                string Name2 = "";
                                if (Name.Length > 64)
                                    Name2 = Name.Substring(0, 64);
                                else
                                    Name2 = Name;
                                if (Name2 == Prod)
                                {
                                    ItemID = ItemInv.ListID.GetValue();
                                    try
                                    {
                                        Price = (double)Math.Round(p[i].DiscountPrice, 2);
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                }
                            }
                            else if (ItemListItem.ortype.ToString() == ENORItemRet.orirItemSalesTaxGroupRet.ToString())
                            {
                                IItemSalesTaxGroupRet ItemStxGrp = (IItemSalesTaxGroupRet)ItemListItem.ItemSalesTaxGroupRet;
                                string Name = ((string)ItemStxGrp.Name.GetValue()).ToString();
                                string Name2 = "";
                                if (Name.Length > 64)
                                    Name2 = Name.Substring(0, 64);
                                else
                                    Name2 = Name;
                                if (Name2 == Prod)
                                {
                                    ItemID = ItemStxGrp.ListID.GetValue();
                                    break;
                                }
                            }
                        }
                        // With no match, a dialog shows even when Suppress is set and the product
                        // is skipped. The remaining products still go into the same order.
                        if (ItemID == "")
                        {
                            MessageBox.Show(string.Concat(new string[] { "Error - Missing Value.", p[i].Name, " - ", p[i].ItemNumber, "'s Item Name needs to be within 64 characters to physically match.  Order can't be exported until this is done." }));
                        }
                        else if (!FoundIt3)
                        {
                            // Lines were already added for other-charge, group and subtotal
                            // matches, so only the remaining kinds get a line here.
                            if (!FoundIt)
                            {
                                if (!FoundItem)
                                {
                                    IPurchaseOrderLineAdd purchaseOrderLineAdd = PurchOrderAdd.ORPurchaseOrderLineAddList.Append().PurchaseOrderLineAdd;
                                    purchaseOrderLineAdd.ItemRef.ListID.SetValue(ItemID);
                                    // Ordinary matches send description, rate and quantity. After
                                    // a discount entry was scanned, the line carries only a rate,
                                    // negated unless the product name contains "OtherCharge": a
                                    // price of 15.00 goes out as -15.00.
                                    if (FoundIt2 == false)
                                    {
                                        purchaseOrderLineAdd.Desc.SetValue(p[i].Name);
                                        purchaseOrderLineAdd.Rate.SetValue(Price);
                                        purchaseOrderLineAdd.Quantity.SetValue(Quantity);
                                    }
                                    else
                                    {
                                        FoundIt2 = false;
                                        if (p[i].Name.Contains("OtherCharge"))
                                        {
                                            purchaseOrderLineAdd.Rate.SetValue(Price);
                                        }
                                        else
                                        {
                                            purchaseOrderLineAdd.Rate.SetValue(-Price);
                                        }
                                    }
                                }
                                else
                                {
                                    FoundItem = false;
                                }
                            }
                            else
                            {
                                FoundIt = false;
                            }
                        }
                        else
                        {
                            FoundIt3 = false;
                        }
                    }
                    // All lines go to QBFC in this one call, and only the first response is
                    // inspected afterwards.
                    IMsgSetResponse responseMsgSet = sessionManager.DoRequests(requestMsgSet);
                    // When the uppercased status message contains no '0' character, both dialogs
                    // show regardless of Suppress, the session is closed and -1 is returned.
                    if (!responseMsgSet.ResponseList.GetAt(0).StatusMessage.ToUpper().Contains("0")) 
                    {
                        MessageBox.Show("Status Code:");
                        MessageBox.Show(responseMsgSet.ResponseList.GetAt(0).StatusMessage);
                        sessionManager.EndSession();
                        sessionManager.CloseConnection();
                        return -1;
                    }
                    if (responseMsgSet.ResponseList.GetAt(0).StatusMessage.ToUpper().Contains("Info"))
                    {
                        MessageBox.Show("Status Severity:");
                        MessageBox.Show(responseMsgSet.ResponseList.GetAt(0).StatusMessage);
                        sessionManager.EndSession();
                        sessionManager.CloseConnection();
                        return -1;
                    }
                    string ResponseString = "";
                    try
                    {
                        // The first response's detail is read as a credit-memo return. If that
                        // cast or read throws, ResponseString stays empty and the opportunity is
                        // left untouched, though 1 is still returned.
                        IResponse response = responseMsgSet.ResponseList.GetAt(0);
                        ICreditMemoRet CreditMemoRet = (ICreditMemoRet)response.Detail;
                        ResponseString = CreditMemoRet.TxnID.GetValue();
                    }
                    catch
                    {
                    }
                    // The main session ends here, before the opportunity is saved and before the
                    // optional display session below opens a new one.
                    sessionManager.EndSession();
                    sessionManager.CloseConnection();
                    if (ResponseString != "")
                    {
                        // The second assignment replaces the first, so the field ends up holding
                        // the fixed text. That non-empty value is what makes the earlier credit
                        // memo check prompt on a later run. The final Update saves the Won status
                        // together with the field.
                        o.Update();
                        o.Fields[OppFed("TxnIDForCM"), true] = ResponseString;
                        o.Fields[OppFed("TxnIDForCM"), true] = "Responded by Credit Memo";
                        o.Status = OpportunityStatus.Won;
                        o.Update();
                    }
                    if (!Suppress)
                    {
                        // Both answers lead to a return of 1. Yes opens a short separate session
                        // that asks QBFC to display the transaction with ResponseString as a
                        // purchase order, and any failure there is ignored.
                        var result = MessageBox.Show("Do you want to open the original sales order?", "Already Created", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            try
                            {
                                QBSessionManager sessionManagerX = new QBSessionManagerClass();
                                sessionManagerX.OpenConnection("", "Answers Plugins");
                                sessionManagerX.BeginSession("", ENOpenMode.omDontCare);
                                IMsgSetRequest requestMsgSetX = (IMsgSetRequest)CreateMsgSetRequest(sessionManagerX, 6);
                                requestMsgSetX.Attributes.OnError = ENRqOnError.roeContinue;
                                ITxnDisplayMod requestTxnDisplayModX = requestMsgSetX.AppendTxnDisplayModRq();
                                requestTxnDisplayModX.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtPurchaseOrder);
                                requestTxnDisplayModX.TxnID.SetValue(ResponseString);
                                sessionManagerX.DoRequests(requestMsgSetX);
                                sessionManagerX.EndSession();
                                sessionManagerX.CloseConnection();
                            }
                            catch
                            {
                            }
                        }
                    }
                    return 1;
                }
                catch (Exception ex)
                {
                    // sessionManager is still null when the failure came before the session was
                    // created; otherwise the open session is ended here. The exception text is
                    // shown even with Suppress set.
                    EndQBSessionQuietly(sessionManager);
                    MessageBox.Show(ex.ToString());
                    if (!Suppress) MessageBox.Show("Something failed.");
                    return -5;
                }
            }
            catch
            {
                // Reached only when the inner handler itself throws, for example while ending the
                // session or showing its dialogs.
                if (!Suppress) MessageBox.Show("Establish a new connection first before trying to Create a Credit Memo/Sales Order.");
                return -1;
            }
        }
    }
}
