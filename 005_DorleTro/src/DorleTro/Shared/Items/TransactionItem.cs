using System;

namespace DorleTro.Shared.Items
{
    /// <summary>
    /// Represents an item/product in source system: LEDGER/POS Txn_Item - product, service, or discount information
    /// </summary>
    public partial class TransactionItem:QbItemBase
    {
        /// <summary>
        /// Whole units only, so a fractional quantity cannot be held here.
        /// </summary>
        public int Quantity { get; set; }
        public double Price { get; set; }
        public string FullName { get; set; }
        public string ParentId { get; set; }
        public ItemType Type { get; set; }
        public string TaxCode { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Both a rate and a percent are kept; nothing in this class ties one to the other.
        /// </summary>
        public double DiscountRate { get; set; }
        public double DiscountPercent { get; set; }
    }
}
