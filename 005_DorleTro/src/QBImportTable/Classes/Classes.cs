/*
 * Defines two plain settings holders with no behavior of their own: a permission entry whose
 * constructor starts it with an empty list and read-only on, and a set of sync switches whose
 * constructor leaves every member at its default.
 */
using System.Collections.Generic;

namespace QBImportTable.Classes
{
	public class PermissionItem
	{
		public List<int> Permissions { get; set; }

		public bool ReadOnly { get; set; }

		public bool AllPermissions { get; set; }

		public PermissionItem()
		{
			// Created here so callers can add to Permissions on a new item without a null check.
			Permissions = new List<int>();
			// A new item starts read-only; AllPermissions is not set, so it stays false.
			ReadOnly = true;
		}
	}

	public class SyncSettings
	{
		public int QBDays { get; set; }

		public bool SyncInvoices { get; set; }

		public bool SyncAllnvoices { get; set; }

		public bool SyncOnlyClosedInvoices { get; set; }

		public bool SyncCreditMemos { get; set; }

		public bool SyncSalesReceipts { get; set; }

		public bool SyncSalesOrders { get; set; }

		public bool SyncBills { get; set; }

		public bool SyncChecks { get; set; }

		public bool SyncCredits { get; set; }

		public bool SyncCreditCardCharges { get; set; }

		public bool SyncEstimates { get; set; }

		public bool SyncPurchaseOrders { get; set; }

		public bool SyncPayments { get; set; }

		public bool Link2Companies { get; set; }

		public bool IncludeSalesTaxInTotals { get; set; }

		public bool AutoLinkCompanies { get; set; }

		public bool AutoLinkJobs { get; set; }

		public bool MultiLevelJobs { get; set; }

		public bool ContactNameNormal { get; set; }

		public bool ContactNameReverse { get; set; }

		public bool IncludePendingInvoices { get; set; }

		public bool IncludeItemNamesInDesc { get; set; }

		public bool IncludeContactEmails { get; set; }

		public bool IncludeCustomFields { get; set; }

		/// <summary>
		/// Sets nothing, so QBDays starts at 0 and every sync flag starts false until assigned.
		/// </summary>
		public SyncSettings()
		{
		}
	}
}
