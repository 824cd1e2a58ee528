/*
 * Sales rep record that adds an initial string to the inherited base fields.
 */
namespace DorleTro.Shared.Metadata
{
	public class SalesRep : QbItemBase
	{
		public string Initial { get; set; }

		public SalesRep()
		{

		}
	}
}
