/*
 * Gives the opportunity export typed access to the QBFC objects it builds and reads: item and
 * class lists, sales order and credit memo add requests and their lines, rate and markup fields,
 * and response TxnIDs. It also covers decimal/double conversions and an Act! opportunity's product
 * price, item number and status. The getters fit the order a document is built in: the add request
 * is appended to a message set, its header refs are reached, each line is appended with its group
 * or single part filled, and the TxnID is read from the Ret object.
 */
using System;
using Act.Framework.Opportunities;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
    // One-line forwarders of the opportunity export (QBCore.ConvertTo*.cs), in the shape of the others.
    public partial class QBCore
    {
        /// <summary>
        /// An explicit cast that keeps about 15 to 17 significant digits, so 19.99m becomes the
        /// nearest double, the type QBFC's SetValue takes.
        /// </summary>
        internal static double ConvertDecimalToDouble(decimal value) => (double)value;

        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        internal static double ConvertDoubleToDouble(double value) => value;

        /// <summary>
        /// Math.Round on a decimal rounds halves to the even digit: to 2 places, 2.345m gives 2.34
        /// and 2.355m gives 2.36. A decimals value outside 0 to 28 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static decimal RoundDecimal(decimal value, int decimals) => Math.Round(value, decimals);

        internal static decimal GetOpportunityProductDiscountPrice(object product) => ((OpportunityProduct)product).DiscountPrice;

        internal static object GetOpportunityProductItemNumber(object product) => ((OpportunityProduct)product).ItemNumber;

        internal static OpportunityStatus GetOpportunityStatus(object opportunity) => ((Opportunity)opportunity).Status;

        /// <summary>
        /// Changes only the in-memory Opportunity; nothing here saves it.
        /// </summary>
        internal static void SetOpportunityStatus(object opportunity, OpportunityStatus status) => ((Opportunity)opportunity).Status = status;

        internal static double GetPriceValue(object price) => ((IQBPriceType)price).GetValue();

        /// <summary>
        /// Takes the sales-and-purchase branch of the OR object from GetItemServiceSalesPurchase.
        /// GetSalesAndPurchaseCost then reads its PurchaseCost, and GetPriceValue turns that into a
        /// double.
        /// </summary>
        internal static object GetSalesPurchase(object e) => ((IORSalesPurchase)e).SalesAndPurchase;

        internal static object GetSalesAndPurchaseCost(object e) => ((ISalesAndPurchase)e).PurchaseCost;

        /// <summary>
        /// Rate and RatePercent are alternatives within one OR field, so a line carries a fixed
        /// rate or a percentage, not both.
        /// </summary>
        internal static object GetRatePriceLevelRate(object e) => ((IORRatePriceLevel)e).Rate;

        internal static object GetRatePriceLevelPercent(object e) => ((IORRatePriceLevel)e).RatePercent;

        internal static object GetRateValue(object e) => ((IORRateAdd)e).Rate;

        internal static object GetRateRatePercent(object e) => ((IORRateAdd)e).RatePercent;

        internal static object GetMarkupRatePercent(object e) => ((IORMarkupRate)e).MarkupRatePercent;

        /// <summary>
        /// An estimate line keeps its rate choice (ORRate) and its markup choice (ORMarkupRate) as
        /// separate OR fields.
        /// </summary>
        internal static object GetEstimateLineRate(object e) => ((IEstimateLineAdd)e).ORRate;

        internal static object GetEstimateLineMarkupRatePriceLevel(object e) => ((IEstimateLineAdd)e).ORMarkupRate;

        /// <summary>
        /// As with items, GetAt takes indexes 0 to Count - 1.
        /// </summary>
        internal static int GetClassRetCount(object list) => ((IClassRetList)list).Count;

        internal static object GetClassRetAt(object list, int index) => ((IClassRetList)list).GetAt(index);

        internal static object GetClassRetFullName(object e) => ((IClassRet)e).FullName;

        internal static object GetClassRetListId(object e) => ((IClassRet)e).ListID;

        /// <summary>
        /// Each GetItemRet* getter returns one branch of an IORItemRet. Callers read the branch
        /// that GetItemRetType's ortype names, then its Name or FullName and ListID.
        /// </summary>
        internal static object GetItemRetItemGroup(object item) => ((IORItemRet)item).ItemGroupRet;

        internal static object GetItemGroupRetName(object e) => ((IItemGroupRet)e).Name;

        internal static object GetItemGroupRetListId(object e) => ((IItemGroupRet)e).ListID;

        internal static object GetItemRetService(object item) => ((IORItemRet)item).ItemServiceRet;

        internal static object GetItemRetNonInventory(object item) => ((IORItemRet)item).ItemNonInventoryRet;

        internal static object GetItemRetInventoryAssembly(object item) => ((IORItemRet)item).ItemInventoryAssemblyRet;

        internal static object GetItemRetPayment(object item) => ((IORItemRet)item).ItemPaymentRet;

        internal static object GetItemRetSalesTax(object item) => ((IORItemRet)item).ItemSalesTaxRet;

        internal static object GetItemRetOtherCharge(object item) => ((IORItemRet)item).ItemOtherChargeRet;

        internal static object GetItemRetDiscount(object item) => ((IORItemRet)item).ItemDiscountRet;

        internal static object GetItemRetSubtotal(object item) => ((IORItemRet)item).ItemSubtotalRet;

        internal static object GetItemRetInventory(object item) => ((IORItemRet)item).ItemInventoryRet;

        internal static object GetItemRetSalesTaxGroup(object item) => ((IORItemRet)item).ItemSalesTaxGroupRet;

        internal static object GetDiscountFullName(object e) => ((IItemDiscountRet)e).FullName;

        internal static object GetInvoiceClassRef(object invoice) => ((IInvoiceAdd)invoice).ClassRef;

        /// <summary>
        /// A group line points at an item group, not a single item, through ItemGroupRef.
        /// </summary>
        internal static object GetInvoiceLineGroupItemRef(object e) => ((IInvoiceLineGroupAdd)e).ItemGroupRef;

        internal static object GetInvoiceLineQuantity(object e) => ((IInvoiceLineAdd)e).Quantity;

        internal static object GetInvoiceLineRatePriceLevel(object e) => ((IInvoiceLineAdd)e).ORRatePriceLevel;

        internal static object GetInvoiceLineDesc(object e) => ((IInvoiceLineAdd)e).Desc;

        /// <summary>
        /// TxnID is read from a Ret object, the response side, after QuickBooks has run the add
        /// request.
        /// </summary>
        internal static object GetInvoiceTxnId(object e) => ((IInvoiceRet)e).TxnID;

        /// <summary>
        /// Adds a sales order add request to the message set and returns it; the getters below
        /// reach its customer, dates, class and line list.
        /// </summary>
        internal static object AppendSalesOrderAddRequest(object request) => ((IMsgSetRequest)request).AppendSalesOrderAddRq();

        internal static object GetSalesOrderCustomerRef(object e) => ((ISalesOrderAdd)e).CustomerRef;

        internal static object GetSalesOrderDueDate(object e) => ((ISalesOrderAdd)e).DueDate;

        internal static object GetSalesOrderTxnDate(object e) => ((ISalesOrderAdd)e).TxnDate;

        internal static object GetSalesOrderClassRef(object e) => ((ISalesOrderAdd)e).ClassRef;

        internal static object GetSalesOrderLineAddList(object e) => ((ISalesOrderAdd)e).ORSalesOrderLineAddList;

        /// <summary>
        /// Append adds a new sales order line whose group part or single-line part is then filled,
        /// as with invoice lines.
        /// </summary>
        internal static object AppendSalesOrderLine(object e) => ((IORSalesOrderLineAddList)e).Append();

        internal static object GetSalesOrderLineGroupAdd(object e) => ((IORSalesOrderLineAdd)e).SalesOrderLineGroupAdd;

        internal static object GetSalesOrderLineAdd(object e) => ((IORSalesOrderLineAdd)e).SalesOrderLineAdd;

        internal static object GetSalesOrderLineGroupItemGroupRef(object e) => ((ISalesOrderLineGroupAdd)e).ItemGroupRef;

        internal static object GetSalesOrderLineItemRef(object e) => ((ISalesOrderLineAdd)e).ItemRef;

        internal static object GetSalesOrderLineRatePriceLevel(object e) => ((ISalesOrderLineAdd)e).ORRatePriceLevel;

        internal static object GetSalesOrderLineDesc(object e) => ((ISalesOrderLineAdd)e).Desc;

        internal static object GetSalesOrderLineQuantity(object e) => ((ISalesOrderLineAdd)e).Quantity;

        internal static object GetSalesOrderTxnId(object e) => ((ISalesOrderRet)e).TxnID;

        /// <summary>
        /// Credit memos take the same steps as sales orders, ending with the TxnID read from the
        /// ICreditMemoRet.
        /// </summary>
        internal static object AppendCreditMemoAddRequest(object request) => ((IMsgSetRequest)request).AppendCreditMemoAddRq();

        internal static object GetCreditMemoAddCustomerRef(object e) => ((ICreditMemoAdd)e).CustomerRef;

        internal static object GetCreditMemoAddDueDate(object e) => ((ICreditMemoAdd)e).DueDate;

        internal static object GetCreditMemoAddTxnDate(object e) => ((ICreditMemoAdd)e).TxnDate;

        internal static object GetCreditMemoAddClassRef(object e) => ((ICreditMemoAdd)e).ClassRef;

        internal static object GetCreditMemoAddLineAddList(object e) => ((ICreditMemoAdd)e).ORCreditMemoLineAddList;

        internal static object AppendCreditMemoLineAdd(object e) => ((IORCreditMemoLineAddList)e).Append();

        internal static object GetCreditMemoLineAddGroupAdd(object e) => ((IORCreditMemoLineAdd)e).CreditMemoLineGroupAdd;

        internal static object GetCreditMemoLineAddLine(object e) => ((IORCreditMemoLineAdd)e).CreditMemoLineAdd;

        internal static object GetCreditMemoLineGroupItemGroupRef(object e) => ((ICreditMemoLineGroupAdd)e).ItemGroupRef;

        internal static object GetCreditMemoLineAddItemRef(object e) => ((ICreditMemoLineAdd)e).ItemRef;

        /// <summary>
        /// Returns the line's ORRatePriceLevel choice, read further with GetRatePriceLevelRate or
        /// GetRatePriceLevelPercent.
        /// </summary>
        internal static object GetCreditMemoLineAddPriceLevelRef(object e) => ((ICreditMemoLineAdd)e).ORRatePriceLevel;

        internal static object GetCreditMemoLineAddDesc(object e) => ((ICreditMemoLineAdd)e).Desc;

        internal static object GetCreditMemoLineAddQuantity(object e) => ((ICreditMemoLineAdd)e).Quantity;

        internal static object GetCreditMemoRetTxnId(object e) => ((ICreditMemoRet)e).TxnID;
    }
}
