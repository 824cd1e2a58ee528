namespace DorleTro.Shared.Transactions
{
	/// <summary>
	/// The expense-line members the plug-in's bill screen fills from its grid.
	/// </summary>
	public partial class ExpenseLineItem
	{
		public bool AllowRemove { get; set; }
		public string Class { get; set; }
	}
}
