using System;

namespace DorleTro.Shared.Payments
{
    /// <summary>
    /// The bill members the plug-in's bill screen writes and reads back from the stored copy.
    /// </summary>
    public partial class Transaction
    {
        public string Payee { get; set; }
        public string Memo { get; set; }
        public bool IsTaxInclusive { get; set; }
        public string TransactionId { get; set; }
        public string ExpansionId { get; set; }
        public string ModelId { get; set; }
        public DateTimeOffset? CreatedAt { get; set; }
        public string CreatedByUserId { get; set; }
        public string TransactionTypeValue { get; set; }
    }
}
