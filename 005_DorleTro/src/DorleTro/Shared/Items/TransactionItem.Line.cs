namespace DorleTro.Shared.Items
{
    /// <summary>
    /// The line's own amount, its place in the document, the QuickBooks line id and the customer
    /// it is billed to.
    /// </summary>
    public partial class TransactionItem
    {
        public string RowId { get; set; }
        public int Index { get; set; }
        public double Amount { get; set; }
        public bool IsBillable { get; set; }
        public string CustomerName { get; set; }
    }
}
