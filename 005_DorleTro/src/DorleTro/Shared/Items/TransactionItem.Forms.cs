namespace DorleTro.Shared.Items
{
    // Sales-tax percentages of an item line, as the plug-in's bill editor (003 EditBillForm) shows
    // them in a line's rate.
    public partial class TransactionItem
    {
        public double RH_SalesTax1Percent { get; set; }
        public double SalesTax1Percent { get; set; }
    }
}
