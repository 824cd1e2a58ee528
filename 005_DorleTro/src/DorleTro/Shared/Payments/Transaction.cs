/*
 * Models a transaction as a base record plus a number, a currency, billing and shipping address
 * blocks, PO and reference numbers, related metadata held as strings, a date, a due date and a
 * list of line items.
 */
using DorleTro.Shared.Items;
using System;
using System.Collections.Generic;

namespace DorleTro.Shared.Payments
{
    public partial class Transaction : QbItemBase
    {
        public int TxnNumber { get; set; }
        public string CurrencyId { get; set; }
        
        public string BillingAddressBlock { get; set; }
        public string ShippingAddressBlock { get; set; }

        public string PoNumber { get; set; }
        public string RefNumber { get; set; }

        /// <summary>
        /// These hold plain strings, not instances of the Metadata classes with the same names.
        /// </summary>
        public string ArAccount { get; set; }
        public string Class { get; set; }
        public string SalesTaxCode { get; set; }
        public string SalesRep { get; set; }
        public string Term { get; set; }
        public DateTimeOffset Date { get; set; }
        public DateTimeOffset DueDate { get; set; }
        public List<TransactionItem> Items { get; set; }
        
        public string CustomerMessage { get; set; }
    }
}
