/*
 * Holds one expense line as plain settable properties, with no checks; Billable stays false and
 * Amount 0 until assigned.
 */
namespace DorleTro.Shared.Transactions
{
	public partial class ExpenseLineItem
	{
		public string AccountName { get; set; }

		public string Id { get; set; }

		public double Amount { get; set; }

		public string SalesTaxCodeName { get; set; }

		public string Memo { get; set; }

		public string VendorName { get; set; }

		public string CustomerName { get; set; }

		public bool Billable { get; set; }
	}
}
