/*
 * Holds two helpers over QBCore's shared item cache and forwarders that cast untyped arguments to
 * QuickBooks interfaces to read a member, set a value or append an entry. A sales receipt is built
 * by chaining them: AppendSalesReceiptAddRequest adds the request to a message set.
 * GetSalesReceiptLineAddList then gives its line list, and AppendSalesReceiptLine adds a line
 * union. GetSalesReceiptLineAdd or GetSalesReceiptLineGroupAdd picks the plain or group branch. A
 * mismatched argument type throws InvalidCastException.
 */
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
    // One-line forwarders OppPicker calls, in the shape of the same-named ones elsewhere.
    public partial class OppPicker
    {
        // The QuickBooks item list the lines are matched against, read once (QBCore's cache).
        private static void LoadItemCache() => QBCore.CacheQBItems();

        // Reads the item list again from QuickBooks.
        private static void RefreshItemCache()
        {
            // The shared cache is cleared first, so CacheQBItems starts from an empty cache
            // instead of the list already held.
            QBCore.QBItemCache = null;
            QBCore.CacheQBItems();
        }

        /// <summary>
        /// Null elements count as empty, so {"A", null, "1"} gives "A1"; a null array throws
        /// ArgumentNullException.
        /// </summary>
        internal static object JoinStringParts(string[] parts) => string.Concat(parts);

        /// <summary>
        /// The implicit widening is exact for every int value, so 7 becomes 7.0.
        /// </summary>
        internal static double ConvertIntToDouble(int value) => value;

        /// <summary>
        /// Writes through to the QuickBooks quantity object passed in; no copy is made here.
        /// </summary>
        internal static void SetQuanTypeValue(object quantity, double value) => ((IQBQuanType)quantity).SetValue(value);

        internal static void SetQBBoolValue(object value, bool flag) => ((IQBBoolType)value).SetValue(flag);

        /// <summary>
        /// The number of entries in the item union list, which a caller can use as the bound when
        /// indexing it.
        /// </summary>
        internal static int GetOrItemRetCount(object list) => ((IORItemRetList)list).Count;

        /// <summary>
        /// The discount, subtotal and sales-tax-group getters each return one branch of the same
        /// item union.
        /// </summary>
        internal static object GetOrItemDiscountRet(object item) => ((IORItemRet)item).ItemDiscountRet;

        internal static object GetOrItemSubtotalRet(object item) => ((IORItemRet)item).ItemSubtotalRet;

        internal static object GetOrItemSalesTaxGroupRet(object item) => ((IORItemRet)item).ItemSalesTaxGroupRet;

        internal static object GetItemDiscountListId(object e) => ((IItemDiscountRet)e).ListID;

        internal static object GetItemSubtotalListId(object e) => ((IItemSubtotalRet)e).ListID;

        internal static object GetItemInventoryFullName(object e) => ((IItemInventoryRet)e).FullName;

        internal static object GetItemInventoryListId(object e) => ((IItemInventoryRet)e).ListID;

        internal static object GetItemSalesTaxGroupName(object e) => ((IItemSalesTaxGroupRet)e).Name;

        internal static object GetItemSalesTaxGroupListId(object e) => ((IItemSalesTaxGroupRet)e).ListID;

        internal static object GetInvoiceLineDesc(object e) => ((IInvoiceLineAdd)e).Desc;

        internal static object GetInvoiceLineQuantity(object e) => ((IInvoiceLineAdd)e).Quantity;

        internal static object GetInvoiceIsToBeEmailed(object e) => ((IInvoiceAdd)e).IsToBeEmailed;

        internal static object GetInvoiceIsToBePrinted(object e) => ((IInvoiceAdd)e).IsToBePrinted;

        /// <summary>
        /// Adds a new sales receipt add request to the message set and returns it as the
        /// ISalesReceiptAdd the getters below expect.
        /// </summary>
        internal static object AppendSalesReceiptAddRequest(object request) => ((IMsgSetRequest)request).AppendSalesReceiptAddRq();

        internal static object GetSalesReceiptCustomerRef(object e) => ((ISalesReceiptAdd)e).CustomerRef;

        internal static object GetSalesReceiptDueDate(object e) => ((ISalesReceiptAdd)e).DueDate;

        internal static object GetSalesReceiptTxnDate(object e) => ((ISalesReceiptAdd)e).TxnDate;

        internal static object GetSalesReceiptOther(object e) => ((ISalesReceiptAdd)e).Other;

        internal static object GetSalesReceiptIsToBeEmailed(object e) => ((ISalesReceiptAdd)e).IsToBeEmailed;

        internal static object GetSalesReceiptIsToBePrinted(object e) => ((ISalesReceiptAdd)e).IsToBePrinted;

        internal static object GetSalesReceiptLineAddList(object e) => ((ISalesReceiptAdd)e).ORSalesReceiptLineAddList;

        /// <summary>
        /// Appends a new line union to the receipt's list and returns it, so the line must be
        /// filled through the returned object.
        /// </summary>
        internal static object AppendSalesReceiptLine(object e) => ((IORSalesReceiptLineAddList)e).Append();

        /// <summary>
        /// A line is either a group line (this branch) or a plain line (the next), taken from the
        /// same union.
        /// </summary>
        internal static object GetSalesReceiptLineGroupAdd(object e) => ((IORSalesReceiptLineAdd)e).SalesReceiptLineGroupAdd;

        internal static object GetSalesReceiptLineAdd(object e) => ((IORSalesReceiptLineAdd)e).SalesReceiptLineAdd;

        internal static object GetSalesReceiptLineGroupItemRef(object e) => ((ISalesReceiptLineGroupAdd)e).ItemGroupRef;

        internal static object GetSalesReceiptLineItemRef(object e) => ((ISalesReceiptLineAdd)e).ItemRef;

        /// <summary>
        /// Returns the rate/price-level union of the line, not a number.
        /// </summary>
        internal static object GetSalesReceiptLineRatePriceLevel(object e) => ((ISalesReceiptLineAdd)e).ORRatePriceLevel;

        internal static object GetSalesReceiptLineDesc(object e) => ((ISalesReceiptLineAdd)e).Desc;

        internal static object GetSalesReceiptLineQuantity(object e) => ((ISalesReceiptLineAdd)e).Quantity;
    }
}
