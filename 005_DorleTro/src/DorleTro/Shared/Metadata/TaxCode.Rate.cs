namespace DorleTro.Shared.Metadata
{
	public partial class TaxCode
	{
		/// <summary>
		/// The code's sales tax rate in percent (8.25 for 8.25%), as the plug-in's tax totals read it.
		/// </summary>
		public double SalesTaxRate { get; set; }
	}
}
