using System.Collections.Generic;

namespace DorleTro.Shared.Metadata
{
    /// <summary>
    /// Configuration item for metadata.
    /// </summary>
    public partial class MetadataConfigItem
    {
        /// <summary>
        /// Every list but Customers is created in the constructor, so callers can add to those
        /// lists without a null check.
        /// </summary>
        private List<PaymentMethod> paymentMethods;

        // <summary>
        // List of payment methods.
        // </summary>
        public List<PaymentMethod> PaymentMethods
        {
            get => paymentMethods;
            set => paymentMethods = value;
        }

        private List<Class> classes;

        // <summary>
        // List of classes.
        // </summary>
        public List<Class> Classes
        {
            get => classes;
            set => classes = value;
        }

        private List<ArAccount> arAccounts;

        // <summary>
        // List of AR accounts.
        // </summary>
        public List<ArAccount> ArAccounts
        {
            get => arAccounts;
            set => arAccounts = value;
        }

        /// <summary>
        /// Fully qualified because this type lives in another namespace that is not imported here.
        /// </summary>
        private List<DorleTro.Shared.Items.TransactionItem> transactionItems;

        // <summary>
        // List of transaction items.
        // </summary>
        public List<DorleTro.Shared.Items.TransactionItem> TransactionItems
        {
            get => transactionItems;
            set => transactionItems = value;
        }

        private List<ItemSalesTax> itemSalesTaxes;

        // <summary>
        // List of item sales taxes.
        // </summary>
        public List<ItemSalesTax> ItemSalesTaxes
        {
            get => itemSalesTaxes;
            set => itemSalesTaxes = value;
        }

        private List<TaxCode> taxCodes;

        // <summary>
        // List of tax codes.
        // </summary>
        public List<TaxCode> TaxCodes
        {
            get => taxCodes;
            set => taxCodes = value;
        }

        /// <summary>
        /// The property is named SalesRep, singular, though its field is salesReps. Any name-based
        /// serialization uses the property name.
        /// </summary>
        private List<SalesRep> salesReps;

        // <summary>
        // List of sales representatives.
        // </summary>
        public List<SalesRep> SalesRep
        {
            get => salesReps;
            set => salesReps = value;
        }

        private List<QBTerm> terms;

        // <summary>
        // List of terms.
        // </summary>
        public List<QBTerm> Terms
        {
            get => terms;
            set => terms = value;
        }

        private List<CustomerMessage> customerMessages;

        // <summary>
        // List of customer messages.
        // </summary>
        public List<CustomerMessage> CustomerMessages
        {
            get => customerMessages;
            set => customerMessages = value;
        }

        /// <summary>
        /// Customers is the one list the constructor leaves out, so it is null until assigned and
        /// callers must check it before use.
        /// </summary>
        private List<CustomerDto> customers;

        // <summary>
        // List of customer entities.
        // </summary>
        public List<CustomerDto> Customers
        {
            get => customers;
            set => customers = value;
        }

        /// <summary>
        /// Because each list is set through its public setter, a caller or deserializer can later
        /// replace any of them with null.
        /// </summary>
        public MetadataConfigItem()
        {
            PaymentMethods = new List<PaymentMethod>();

            Terms = new List<QBTerm>();

            ArAccounts = new List<ArAccount>();

            CustomerMessages = new List<CustomerMessage>();

            TransactionItems = new List<DorleTro.Shared.Items.TransactionItem>();

            SalesRep = new List<SalesRep>();

            TaxCodes = new List<TaxCode>();

            Classes = new List<Class>();

            ItemSalesTaxes = new List<ItemSalesTax>();
        }
    }
}
