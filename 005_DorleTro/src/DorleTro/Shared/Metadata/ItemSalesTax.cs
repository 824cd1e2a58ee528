/*
 * Sales tax item record that adds a description and a numeric tax rate.
 */
namespace DorleTro.Shared.Metadata
{
	public class ItemSalesTax: QbItemBase
	{
		public string Description { get; set; }
		public double TaxRate { get; set; }

		public ItemSalesTax()
		{

		}
	}
}
