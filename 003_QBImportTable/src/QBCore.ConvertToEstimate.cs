/*
 * Exports one Act opportunity to QuickBooks as a single estimate through the QBFC SDK and returns
 * a status code: 1 on success, -4 for one blocked sales rep value, -6 when an earlier export
 * marker is found in an interactive run, -5 when any step of the build throws, and -1 when
 * QuickBooks returns a non-OK status or the inner handler itself fails. It first refreshes the
 * cached item and class lists, then resolves the customer ListID from an opportunity field,
 * falling back to a contact and writing that value back. It then builds one EstimateAdd request
 * holding the dates, the class and a line for each product matched by name against the cached
 * items. After sending, it stores the new TxnID and the marker "Not Editing Yet" on the
 * opportunity. A later run reads that marker to detect the earlier export and to choose which
 * transaction type to display. Up to three separate sessions may be opened in turn: one to display
 * a prior transaction, one for the export and one to display the new estimate.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Keystroke.InteropQBFC8;
using System.Data;
using Act.UI;
using Act.Shared.Collections;
using Act.Framework;
using System.ComponentModel;
using Act.Framework.CustomEntities;
using Act.Framework.Opportunities;
using Act.Framework.Contacts;
using System.Text.RegularExpressions;

namespace QBImportTable
{
    public partial class QBCore : IPlugin
    {
        /// <summary>
        /// Silent suppresses the prompts guarded by it. The product-not-found message and the two
        /// QuickBooks status messages are shown either way.
        /// </summary>
        private int CreateQuickBooksEstimate(Opportunity _opp, bool Silent)
        {
            // A failure to refresh either cache is ignored, and the lookups below still read
            // QBItemCache and QBClassCache.
            try { CacheQBItems(); } catch { }
            try { CacheClass(); } catch { }
            // The as cast yields null when the cached detail is not an item list. If there is at
            // least one product, the item scan then throws at QBItemList.Count and the export ends
            // on the -5 path.
            IORItemRetList QBItemList = GetResponseDetail(QBItemCache) as IORItemRetList;
            try
            {
                // Declared outside the inner try so the final catch can still end this session
                // when a later step fails. It is still null if the failure comes before the
                // session is created.
                QBSessionManager QBSession = null;
                try
                {
                    // The value resolved here becomes the estimate's CustomerRef ListID further
                    // down, so it is used as an ID rather than as a display name.
                    String SalesRep = "";
                    try
                    {
                        SalesRep = GetMutableFieldByName(GetEntityFields(_opp), OppFed("HasSalesRep"), true).ToString();
                    }
                    catch
                    {
                        // If the field read throws, the first contact whose QuickBooks internal ID
                        // can be read supplies the value. That value is written back to the
                        // opportunity so later exports skip this lookup.
                        ContactList contacts = (ContactList)GetOpportunityContacts(_opp, null);
                        // Stays empty when there are no contacts or every read throws. The empty
                        // value is then still written to the opportunity and used as the customer
                        // reference.
                        String SalesRepName = "";
                        for (int i = 0; i < contacts.Count; i++)
                        {
                            try
                            {
                                SalesRepName = GetPropertyDescriptorValue(ConnectToEds(fd_QB_Listid), contacts[i]).ToString();
                                // Stops at the first contact whose value could be read, so later
                                // contacts are never consulted.
                                break;
                            }
                            catch { }
                        }

                        SetEntityField(GetEntityFields(_opp), OppFed("HasSalesRep"), true, SalesRepName);
                        // Saves the written-back field before the export continues.
                        _opp.Update();
                        SalesRep = SalesRepName;
                    }
                    // An opportunity with this one hard-coded value is refused with -4 before any
                    // QuickBooks session opens. The comparison is exact and case-sensitive, so any
                    // other spelling continues to the export.
                    if (SalesRep.Equals("Doe, Jordan"))
                    {
                        if (!Silent) MessageBox.Show("Please use the Online Orders Import Button for Jordan Opportunities.");
                        return -4;
                    }

                    // A non-empty QBSeqNo marks an earlier export. Its text also selects which
                    // transaction type is displayed on reopen.
                    string QBEditSeqNo = "";
                    try
                    {
                        QBEditSeqNo = GetMutableFieldByName(GetEntityFields(_opp), OppFed("QBSeqNo"), true).ToString();
                        // An empty marker lets the export go on. So does any failure while reading
                        // it, which the empty catch below swallows.
                        if (QBEditSeqNo != "")
                        {
                            // In silent mode this block is skipped even when the marker is set, so
                            // a silent run exports the opportunity again as a new estimate.
                            if (!Silent)
                            {
                                DialogResult result = MessageBox.Show("This Opportunity was already exported to QuickBooks before.\nDo you want to open the existing Estimate in QuickBooks?", "QuickBooks", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (result == DialogResult.Yes)
                                {
                                    try
                                    {
                                        // The stored TxnID identifies the transaction to show. A
                                        // failure anywhere in this display attempt is swallowed
                                        // and -6 is still returned.
                                        String QBTxnID = GetMutableFieldByName(GetEntityFields(_opp), OppFed("QBTxnID"), true).ToString();
                                        // A separate session from the export session, opened and
                                        // closed entirely within this branch.
                                        QBSessionManager QBSession2 = new QBSessionManagerClass();
                                        QBSession2.OpenConnection("", "QBImportTable");
                                        QBSession2.BeginSession("", ENOpenMode.omDontCare);
                                        // Uses the same country code and SDK version 6.0 as the
                                        // export request.
                                        IMsgSetRequest QBSelect = (IMsgSetRequest)QBSession2.CreateMsgSetRequest("US", 6, 0);
                                        // With roeContinue, QuickBooks keeps processing later
                                        // requests in the set after one fails.
                                        QBSelect.Attributes.OnError = ENRqOnError.roeContinue;
                                        ITxnDisplayMod DisMode = (ITxnDisplayMod)QBSelect.AppendTxnDisplayModRq();

                                        // Each of the four stored markers selects one display
                                        // type. "Not Editing Yet", the value this method writes
                                        // after an export, selects the estimate type. Any other
                                        // marker leaves the type unset before the request is sent.
                                        if (QBEditSeqNo == "DisplayInTime") { SetTxnDisplayModTypeValue(GetTxnDisplayModType(DisMode), ENTxnDisplayModType.tdmtInvoice); }
                                        else if (QBEditSeqNo == "Not Editing Yet") { SetTxnDisplayModTypeValue(GetTxnDisplayModType(DisMode), ENTxnDisplayModType.tdmtEstimate); }
                                        else if (QBEditSeqNo == "DisplayInitialOnly") { SetTxnDisplayModTypeValue(GetTxnDisplayModType(DisMode), ENTxnDisplayModType.tdmtSalesOrder); }
                                        else if (QBEditSeqNo == "UseConsoleInTime") { SetTxnDisplayModTypeValue(GetTxnDisplayModType(DisMode), ENTxnDisplayModType.tdmtSalesReceipt); }

                                        DisMode.TxnID.SetValue(QBTxnID);
                                        // The response is not inspected, so a display that fails
                                        // gives the user no feedback.
                                        QBSession2.DoRequests(QBSelect);
                                        QBSession2.EndSession();
                                        QBSession2.CloseConnection();
                                    }
                                    catch { }
                                }
                                // Returned whether the user chose Yes or No, so an interactive run
                                // never re-exports an opportunity that already carries a marker.
                                return -6;
                            }
                        }
                    }
                    catch { }
                    // Starting point for creating a empty Session set
                    QBSession = new QBSessionManagerClass();  // Creates a QB object
                    // An empty application ID and the name "QBImportTable" are used, and the same
                    // pair opens all three sessions in this method.
                    QBSession.OpenConnection("", "QBImportTable");
                    // An empty file name with omDontCare uses the company file already open in
                    // QuickBooks, in whatever mode it is open.
                    QBSession.BeginSession("", ENOpenMode.omDontCare);   // Open session
                    IMsgSetRequest QBRequest = (IMsgSetRequest)QBSession.CreateMsgSetRequest("US", 6, 0); // Version 6.0 of the API is specified
                    QBRequest.Attributes.OnError = ENRqOnError.roeContinue;
                    // Every line added below is appended to this one EstimateAdd, so all products
                    // go into a single estimate sent in a single DoRequests call.
                    IEstimateAdd QBAdd = (IEstimateAdd)QBRequest.AppendEstimateAddRq();

                    // The customer is referenced by the ListID resolved above, not by name.
                    QBAdd.CustomerRef.ListID.SetValue(SalesRep);
                    DateTime estimateDate = DateTime.Now;
                    // If the cast of ActualCloseDate throws, the current time is used instead.
                    try
                    {
                        estimateDate = (DateTime)_opp.ActualCloseDate;
                    }
                    catch
                    {
                        estimateDate = DateTime.Now;
                    }
                    // A close date in year 9999 is treated as no date. For example, 31 Dec 9999
                    // becomes the current date and time.
                    if (estimateDate.Year == 9999)
                        estimateDate = DateTime.Now;
                    // The due date and the transaction date always get the same value.
                    QBAdd.DueDate.SetValue(estimateDate);
                    QBAdd.TxnDate.SetValue(estimateDate);
                    String OppName = "";
                    try
                    {
                        // The QBJobRef text is compared with class full names below. If the read
                        // fails, OppName stays empty.
                        OppName = GetMutableFieldByName(GetEntityFields(_opp), OppFed("QBJobRef"), true).ToString();
                    }
                    catch { }

                    string EstimateClass = "";
                    try
                    {
                        IClassRetList classret = GetResponseDetail(QBClassCache) as IClassRetList;
                        // A linear search for an exact, case-sensitive FullName match, where the
                        // first match supplies the class ListID. A null class list throws into the
                        // empty catch and leaves no class.
                        for (int i = 0; i < classret.Count; i++)
                        {
                            if (OppName == (string)classret.GetAt(i).FullName.GetValue())
                            {
                                EstimateClass = (string)classret.GetAt(i).ListID.GetValue();
                                break;
                            }
                        }
                    }
                    catch
                    {

                    }
                    // When no class matched, ClassRef is left unset rather than set to an empty
                    // ID.
                    if (EstimateClass != "") QBAdd.ClassRef.ListID.SetValue((string)EstimateClass);

                    // Retrieving line items from proposal
                    CustomEntityList<OpportunityProduct> productlist = _opp.GetProducts(new Act.Shared.Collections.SortCriteria[] { new Act.Shared.Collections.SortCriteria((PropertyDescriptor)ProdServFed("ActTotal", _act.ActFramework), ListSortDirection.Ascending) });
                    // For each product, the cached item list is scanned for a name equal to the
                    // product's ItemNumber. The kind of item matched decides whether its line is
                    // appended during the scan or once the scan ends.
                    for (int i = 0; i < productlist.Count; i++)
                    {
                        // These flags are declared inside the loop, so each product starts with
                        // all of them false. ItemGroupFound, FoundGroupSummary and FoundSub mean a
                        // line was already appended during the scan. FoundDiscount and
                        // FoundGroupItem change how the line built after the scan is priced.
                        bool ItemGroupFound = false;
                        bool FoundGroupSummary = false;
                        bool FoundDiscount = false;
                        bool FoundSub = false;
                        bool FoundGroupItem = false;

                        String ProductTypeName = "";
                        try
                        {
                            // ItemNumber is the matching key. If it cannot be read as a string,
                            // the key stays empty.
                            ProductTypeName = (String)productlist[i].ItemNumber;

                        }
                        catch
                        {

                        }

                        String ActProduct = "";
                        String ActSKU = "";
                        // dblPrice is not reset inside the item scan. Other-charge and discount
                        // items set it before their name check, so a product matched as a payment
                        // or sales-tax item gets 0 only if no such item came earlier in the list.
                        double dblQuantity = 0;
                        double dblCost = 0;
                        double dblPrice = 0;
                        // True only for a matched service item whose purchase cost could be read.
                        // It causes the later line to get a zero markup.
                        bool ForcedCost = false;
                        try
                        {
                            dblQuantity = (double)productlist[i].Quantity;
                        }
                        catch
                        {

                        }

                        // Stops at the first item whose possibly truncated name equals the key.
                        // ActProduct is overwritten for every item visited, but ActSKU is set only
                        // on a match, so an empty ActSKU after the loop means nothing matched.
                        for (int j = 0; j <= QBItemList.Count - 1; j++)
                        {

                            IORItemRet Item = (IORItemRet)QBItemList.GetAt(j);
                            // The item kind is compared as the text of the returned enum value. A
                            // kind not listed in this chain is skipped.
                            if (GetItemRetType(Item).ToString().Equals("orirItemGroupRet"))
                            {
                                IItemGroupRet AssemblyItemGroupRet = Item.ItemGroupRet;

                                String AssemblyName = (String)AssemblyItemGroupRet.Name.GetValue();
                                // Names longer than 64 characters are cut to their first 64 before
                                // comparing. So a 70-character QuickBooks name matches an
                                // ItemNumber that holds only its first 64 characters. Group,
                                // assembly, payment, sales-tax and subtotal items compare Name,
                                // while the others compare FullName.
                                if (AssemblyName.Length > 64) ActProduct = AssemblyName.Substring(0, 64); else ActProduct = AssemblyName;

                                if (ActProduct.Equals(ProductTypeName))
                                {
                                    ActSKU = (String)AssemblyItemGroupRet.ListID.GetValue();

                                    ItemGroupFound = true;

                                    // A group is added right away as a group line carrying only
                                    // its item group reference. No quantity or price is taken from
                                    // the product.
                                    IEstimateLineGroupAdd QBGRPLINEADD = QBAdd.OREstimateLineAddList.Append().EstimateLineGroupAdd;
                                    QBGRPLINEADD.ItemGroupRef.ListID.SetValue((String)AssemblyItemGroupRet.ListID.GetValue());

                                    break;
                                }
                            }
                            else if (GetItemRetType(Item).ToString().Equals("orirItemServiceRet"))
                            {
                                IItemServiceRet ItemService = Item.ItemServiceRet;
                                string TempName = (String)ItemService.FullName.GetValue();
                                if (TempName.Length > 64) ActProduct = TempName.Substring(0, 64); else ActProduct = TempName;
                                if (ActProduct.Equals(ProductTypeName))
                                {
                                    ActSKU = (String)ItemService.ListID.GetValue();

                                    // If the cost chain throws, ForcedCost stays false and the
                                    // catch still takes the price.
                                    try
                                    {
                                        dblCost = GetPriceValue(GetSalesAndPurchaseCost(GetSalesPurchase(GetItemServiceSalesPurchase(ItemService))));
                                        // DiscountPrice is rounded to two decimals, so 19.999
                                        // becomes 20.
                                        dblPrice = (double)Math.Round(productlist[i].DiscountPrice, 2);
                                        ForcedCost = true;
                                    }
                                    catch
                                    {
                                        dblPrice = (double)Math.Round(productlist[i].DiscountPrice, 2);
                                    }
                                    break;

                                }
                            }
                            else if (GetItemRetType(Item).ToString().Equals("orirItemNonInventoryRet"))
                            {
                                IItemNonInventoryRet ItemNonInventoryRet = Item.ItemNonInventoryRet;
                                String TempName = (String)ItemNonInventoryRet.FullName.GetValue();
                                if (TempName.Length > 64) ActProduct = TempName.Substring(0, 64); else ActProduct = TempName;
                                if (ActProduct.Equals(ProductTypeName))
                                {
                                    ActSKU = (String)ItemNonInventoryRet.ListID.GetValue();
                                    try
                                    {
                                        // Non-inventory, inventory assembly and inventory matches
                                        // set FoundGroupItem, which later zeroes the line's
                                        // markup.
                                        FoundGroupItem = true;
                                        dblPrice = (double)Math.Round(productlist[i].DiscountPrice, 2);
                                    }
                                    catch
                                    {
                                    }

                                    break;

                                }

                            }
                            else if (GetItemRetType(Item).ToString().Equals("orirItemInventoryAssemblyRet"))
                            {
                                IItemInventoryAssemblyRet ItemInventoryAssemblyRet = Item.ItemInventoryAssemblyRet;
                                String TempName = (String)ItemInventoryAssemblyRet.Name.GetValue();
                                if (TempName.Length > 64) ActProduct = TempName.Substring(0, 64); else ActProduct = TempName;

                                if (ActProduct.Equals(ProductTypeName))
                                {
                                    ActSKU = (String)ItemInventoryAssemblyRet.ListID.GetValue();
                                    try
                                    {
                                        FoundGroupItem = true;
                                        dblPrice = (double)Math.Round(productlist[i].DiscountPrice, 2);
                                    }
                                    catch
                                    {


                                    }

                                    break;

                                }
                            }
                            else if (GetItemRetType(Item).ToString().Equals("orirItemPaymentRet"))
                            {
                                IItemPaymentRet ItemPaymentRet = Item.ItemPaymentRet;
                                String TempName = (String)ItemPaymentRet.Name.GetValue();
                                if (TempName.Length > 64) ActProduct = TempName.Substring(0, 64); else ActProduct = TempName;
                                if (ActProduct.Equals(ProductTypeName))
                                {
                                    // Payment, sales-tax and sales-tax-group matches record only
                                    // the ListID, and the line is built after the scan.
                                    ActSKU = (String)ItemPaymentRet.ListID.GetValue();

                                    break;

                                }
                            }
                            else if (GetItemRetType(Item).ToString().Equals("orirItemSalesTaxRet"))
                            {
                                IItemSalesTaxRet ItemSalesTaxRet = Item.ItemSalesTaxRet;
                                String TempName = (String)ItemSalesTaxRet.Name.GetValue();
                                if (TempName.Length > 64) ActProduct = TempName.Substring(0, 64); else ActProduct = TempName;
                                if (ActProduct.Equals(ProductTypeName))
                                {
                                    ActSKU = (String)ItemSalesTaxRet.ListID.GetValue();

                                    break;

                                }
                            }
                            else if (GetItemRetType(Item).ToString().Equals("orirItemOtherChargeRet"))
                            {

                                IItemOtherChargeRet ItemOtherChargeRet = Item.ItemOtherChargeRet;
                                String TempName = (String)ItemOtherChargeRet.FullName.GetValue();
                                if (TempName.Length > 64) ActProduct = TempName.Substring(0, 64); else ActProduct = TempName;

                                try
                                {
                                    // Read before the name check, so every other-charge item
                                    // visited sets dblPrice, even one that does not match.
                                    dblPrice = (double)Math.Round(productlist[i].DiscountPrice, 2);
                                }
                                catch
                                {

                                }

                                if (ActProduct.Equals(ProductTypeName))
                                {
                                    FoundGroupSummary = true;
                                    ActSKU = (String)ItemOtherChargeRet.ListID.GetValue();


                                    // A matched other-charge item gets its line here, and
                                    // FoundGroupSummary keeps a second line from being added after
                                    // the scan. No description or quantity is set on it.
                                    IEstimateLineAdd SYSLINEADD = QBAdd.OREstimateLineAddList.Append().EstimateLineAdd;
                                    SYSLINEADD.ItemRef.ListID.SetValue(ActSKU);

                                    // The product name decides the rate form. A name containing
                                    // QBSYSPRICE sends the value as a rate percent, so 12.5
                                    // becomes 12.5 percent. Any other name sends it as an amount.
                                    if (((String)productlist[i].Name).Contains("QBSYSPRICE"))
                                    {
                                        SetPercentValue(GetRateRatePercent(GetEstimateLineRate(SYSLINEADD)), dblPrice);
                                    }
                                    else
                                    {
                                        SetPriceValue(GetRateValue(GetEstimateLineRate(SYSLINEADD)), dblPrice);
                                    }


                                    break;


                                }

                            }
                            else if (GetItemRetType(Item).ToString().Equals("orirItemDiscountRet"))
                            {
                                // Any failure inside a discount item, including reading its name,
                                // is swallowed and the scan moves on to the next item.
                                try
                                {
                                    IItemDiscountRet ItemDiscountRet = Item.ItemDiscountRet;
                                    String TempName = (String)ItemDiscountRet.FullName.GetValue();
                                    if (TempName.Length > 64) ActProduct = TempName.Substring(0, 64); else ActProduct = TempName;
                                    try
                                    {
                                        dblPrice = (double)Math.Round(productlist[i].DiscountPrice, 2);
                                    }
                                    catch
                                    {

                                    }
                                    if (ActProduct.Equals(ProductTypeName))
                                    {
                                        // A discount match appends no line yet. Its line is built
                                        // after the scan with the sign handling below.
                                        FoundDiscount = true;
                                        ActSKU = (String)ItemDiscountRet.ListID.GetValue();
                                        break;
                                    }
                                }
                                catch
                                {

                                }
                            }
                            else if (GetItemRetType(Item).ToString().Equals("orirItemSubtotalRet"))
                            {
                                IItemSubtotalRet ItemSubtotalRet = Item.ItemSubtotalRet;
                                String TempName = (String)ItemSubtotalRet.Name.GetValue();
                                if (TempName.Length > 64) ActProduct = TempName.Substring(0, 64); else ActProduct = TempName;
                                if (ActProduct.Equals(ProductTypeName))
                                {
                                    FoundSub = true;
                                    ActSKU = (String)ItemSubtotalRet.ListID.GetValue();

                                    // A subtotal line carries only its item reference.
                                    IEstimateLineAdd LINEADD = QBAdd.OREstimateLineAddList.Append().EstimateLineAdd;
                                    LINEADD.ItemRef.ListID.SetValue(ActSKU);

                                    break;

                                }

                            }
                            else if (GetItemRetType(Item).ToString().Equals("orirItemInventoryRet")) // Item is inventory part
                            {
                                IItemInventoryRet ItemInventoryRet = Item.ItemInventoryRet;
                                String TempName = (String)ItemInventoryRet.FullName.GetValue();
                                if (TempName.Length > 64) ActProduct = TempName.Substring(0, 64); else ActProduct = TempName;
                                if (ActProduct.Equals(ProductTypeName))
                                {
                                    ActSKU = (String)ItemInventoryRet.ListID.GetValue();
                                    try
                                    {
                                        FoundGroupItem = true;
                                        dblPrice = (double)Math.Round(productlist[i].DiscountPrice, 2);
                                    }
                                    catch
                                    {


                                    }

                                    break;

                                }
                            }
                            else if (GetItemRetType(Item).ToString().Equals("orirItemSalesTaxGroupRet"))
                            {
                                IItemSalesTaxGroupRet ItemSalesTaxGroupRet = Item.ItemSalesTaxGroupRet;
                                String TempName = (String)ItemSalesTaxGroupRet.Name.GetValue();
                                if (TempName.Length > 64) ActProduct = TempName.Substring(0, 64); else ActProduct = TempName;
                                if (ActProduct.Equals(ProductTypeName))
                                {
                                    ActSKU = (String)ItemSalesTaxGroupRet.ListID.GetValue();

                                    break;

                                }

                            }


                        }
                        // Label response if product not found
                        if (ActSKU.Equals(""))
                        {

                            // Shown even in silent mode. The product gets no line and the loop
                            // continues, so the estimate can be sent without it.
                            MessageBox.Show("Error: Product \"" + productlist[i].Name + "\" not found. Please create in CRM as - Product:\n" + productlist[i].ItemNumber + "\nPrice Option: SYSCOST");
                        }
                        else if (FoundSub != true) // Continue to add estimate lines if Sub total group not found
                        {
                            if (FoundGroupSummary != true) // continue to add line items
                            {
                                if (!ItemGroupFound) // Continue to add estimate lines if Group total not found
                                {
                                    // The line built after the scan, for service, inventory-like,
                                    // payment, sales-tax and discount matches.
                                    IEstimateLineAdd ORLINEADD = QBAdd.OREstimateLineAddList.Append().EstimateLineAdd;
                                    ORLINEADD.ItemRef.ListID.SetValue(ActSKU);
                                    if (!FoundDiscount)
                                    {
                                        // A non-discount line carries the product name as its
                                        // description, dblPrice as its rate and the product
                                        // quantity.
                                        ORLINEADD.Desc.SetValue((String)productlist[i].Name);
                                        if (FoundGroupItem == true)
                                        {
                                            try
                                            {
                                                // A failure to reach the markup field is ignored,
                                                // and the rate below is still set.
                                                SetPercentValue(GetMarkupRatePercent(GetEstimateLineMarkupRatePriceLevel(ORLINEADD)), 0d);
                                            }
                                            catch
                                            {

                                            }
                                        }
                                        if (ForcedCost == true)
                                        {
                                            try
                                            {
                                                SetPercentValue(GetMarkupRatePercent(GetEstimateLineMarkupRatePriceLevel(ORLINEADD)), 0d);
                                            }
                                            catch
                                            {

                                            }
                                        }
                                        // The rate is set after any markup. A quantity of 0 is
                                        // sent when the product quantity could not be read.
                                        SetPriceValue(GetRateValue(GetEstimateLineRate(ORLINEADD)), dblPrice);
                                        ORLINEADD.Quantity.SetValue(dblQuantity);
                                    }
                                    else
                                    {
                                        // A discount line gets no description or quantity.
                                        FoundDiscount = false;
                                        // With QBSYSPRICE in the product name, the value is sent
                                        // unchanged as a rate percent. Otherwise it is negated as
                                        // an amount, so a discount price of 15 becomes a rate of
                                        // -15.
                                        if (((String)productlist[i].Name).Contains("QBSYSPRICE"))
                                        {
                                            SetPercentValue(GetRateRatePercent(GetEstimateLineRate(ORLINEADD)), dblPrice);
                                        }
                                        else
                                        {
                                            SetPriceValue(GetRateValue(GetEstimateLineRate(ORLINEADD)), -dblPrice);
                                        }
                                    }
                                }
                                else
                                {
                                    ItemGroupFound = false;
                                }

                            }
                            else
                            {
                                FoundGroupSummary = false;
                            }

                        }
                        else
                        {
                            FoundSub = false;
                        }

                    }
                    // Submit the request to QuickBooks.
                    IMsgSetResponse QBResponse = (IMsgSetResponse)QBSession.DoRequests(QBRequest);

                    // Only the first response's status text is checked. Any message without
                    // "STATUS OK" returns -1 after the session is closed.
                    if (!QBResponse.ResponseList.GetAt(0).StatusMessage.ToUpper().Contains("STATUS OK"))
                    {
                        // Shown even in silent mode for any non-OK status. The session is closed
                        // before -1 is returned, and nothing is written to the opportunity.
                        MessageBox.Show("Error: Aborted service: Could not connect to QuickBooks");
                        MessageBox.Show(QBResponse.ResponseList.GetAt(0).StatusMessage);
                        QBSession.EndSession();
                        QBSession.CloseConnection();
                        return -1;
                    }

                    string OppFileName = "";
                    try
                    {
                        // The new estimate's TxnID is read from the first response. If the detail
                        // is not an estimate, the cast throws and OppFileName stays empty.
                        IResponse EstimateResponse = QBResponse.ResponseList.GetAt(0);
                        IEstimateRet EstimateRet = (IEstimateRet)EstimateResponse.Detail;
                        OppFileName = (String)EstimateRet.TxnID.GetValue();
                    }
                    catch { }
                    // Clean up
                    QBSession.EndSession();   // End the session
                    QBSession.CloseConnection(); // Close connection with QuickBooks
                    // The TxnID and marker are stored only when a TxnID was read. Otherwise the
                    // opportunity keeps no marker, and a later run exports it again.
                    if (OppFileName != "")
                    {
                        // Update is called both before and after the fields are set, and the
                        // second call saves the new values.
                        _opp.Update();
                        SetEntityField(GetEntityFields(_opp), OppFed("QBTxnID"), true, OppFileName);
                        // The already-exported check reads this marker on later runs, where it
                        // also selects the estimate display type.
                        SetEntityField(GetEntityFields(_opp), OppFed("QBSeqNo"), true, "Not Editing Yet");
                        _opp.Update();
                    }

                    if (!Silent)
                    {
                        // On Yes, the new estimate is shown in QuickBooks through a third session
                        // keyed on the TxnID just read. Any failure there is ignored.
                        DialogResult result = MessageBox.Show("Would you like to open the Export folder?", "QuickBooks", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            try
                            {
                                QBSessionManager QBSession3 = new QBSessionManagerClass();
                                QBSession3.OpenConnection("", "QBImportTable");
                                QBSession3.BeginSession("", ENOpenMode.omDontCare);
                                IMsgSetRequest QBDisplay = (IMsgSetRequest)QBSession3.CreateMsgSetRequest("US", 6, 0);
                                QBDisplay.Attributes.OnError = ENRqOnError.roeContinue;
                                ITxnDisplayMod EstimateDisplay = (ITxnDisplayMod)QBDisplay.AppendTxnDisplayModRq();
                                SetTxnDisplayModTypeValue(GetTxnDisplayModType(EstimateDisplay), ENTxnDisplayModType.tdmtEstimate);
                                EstimateDisplay.TxnID.SetValue(OppFileName);
                                QBSession3.DoRequests(QBDisplay);
                                QBSession3.EndSession();
                                QBSession3.CloseConnection();
                            }
                            catch { }
                        }
                    }

                    // Success is returned even when no TxnID was read and nothing was stored.
                    return 1;
                }
                catch
                {
                    // Any exception in the body lands here. The export session, if one was
                    // created, is ended before -5 is returned.
                    EndQBSessionQuietly(QBSession);

                    if (!Silent) MessageBox.Show("This exported but the product lines codes was not found.\nPlease contact support.");
                    return -5;
                }
            }
            catch
            {
                // Reached only if the inner handler itself throws, since the inner catch takes
                // every exception from the body.
                if (!Silent) MessageBox.Show("Error: Could not establish connection to QuickBooks");
                return -1;
            }
        }
    }
}
