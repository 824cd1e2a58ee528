/*
 * Tax code record that adds a taxable flag, a description and a related item list id.
 */
namespace DorleTro.Shared.Metadata
{
	public partial class TaxCode : QbItemBase
	{
		public bool Taxable { get; set; }
		public string Description { get; set; }
		public string ItemListId { get; set; }

		public TaxCode ()
		{

		}
	}
}
