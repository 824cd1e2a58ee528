namespace DorleTro.Shared.Transactions
{
    /// <summary>
    /// Represents a vendor line item.
    /// </summary>
    public class VendorLineItem
    {
        /// <summary>
        /// Every field starts at its type default: strings null, doubles 0, Billable false. No
        /// value is checked or derived here, so Amount is not kept equal to Quantity times Cost.
        /// </summary>
        private string itemName;

        // <summary>
        // Name of the item.
        // </summary>
        public string ItemName
        {
            get => itemName;
            set => itemName = value;
        }

        // <summary>
        // Description of the item.
        // </summary>
        private string description;

        public string Description
        {
            get => description;
            set => description = value;
        }

        // <summary>
        // Number of items being ordered.
        // </summary>
        private double quantity;

        /// <summary>
        /// Quantity is a double, so fractional quantities are allowed and nothing here rejects zero
        /// or negative values.
        /// </summary>
        public double Quantity
        {
            get => quantity;
            set => quantity = value;
        }

        // <summary>
        // Cost of one of the items.
        // </summary>
        private double cost;

        public double Cost
        {
            get => cost;
            set => cost = value;
        }

        // <summary>
        // Tax code for the item.
        // </summary>
        private string taxCode;

        public string TaxCode
        {
            get => taxCode;
            set => taxCode = value;
        }

        // <summary>
        // Amount charged for this line item.
        // </summary>
        private double amount;

        public double Amount
        {
            get => amount;
            set => amount = value;
        }

        // <summary>
        // Customer the expense is for.
        // </summary>
        private string customerName;

        public string CustomerName
        {
            get => customerName;
            set => customerName = value;
        }

        // <summary>
        // Is this item billable to a customer?
        // </summary>
        private bool billable;

        /// <summary>
        /// Billable is a plain flag and is not tied to CustomerName; either can be set without the
        /// other.
        /// </summary>
        public bool Billable
        {
            get => billable;
            set => billable = value;
        }

        public VendorLineItem()
        {
        }
    }
}
