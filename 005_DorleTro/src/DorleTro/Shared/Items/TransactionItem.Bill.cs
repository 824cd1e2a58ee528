namespace DorleTro.Shared.Items
{
    /// <summary>
    /// The item-line members the plug-in's bill screen fills from its grid.
    /// </summary>
    public partial class TransactionItem
    {
        public bool AllowRemove { get; set; }
        public string ClassificationQbClassName { get; set; }
    }
}
