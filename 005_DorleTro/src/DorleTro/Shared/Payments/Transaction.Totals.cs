using DorleTro.Shared.Transactions;
using System;
using System.Collections.Generic;

namespace DorleTro.Shared.Payments
{
    /// <summary>
    /// The totals, state and renewal terms of a sales document that the API manager stores in
    /// Act!; ExpenseItems holds the expense lines of bills, checks and card charges.
    /// </summary>
    public partial class Transaction
    {
        public string CustomerId { get; set; }
        public double Amount { get; set; }
        public double Subtotal { get; set; }
        public double SalesTax { get; set; }
        public double BalanceRemaining { get; set; }
        public string PaymentMethod { get; set; }
        public bool IsPending { get; set; }
        public bool IsPaid { get; set; }
        public string Status { get; set; }
        public DateTimeOffset TimeModified { get; set; }
        public bool IsAutoRenewalEnabled { get; set; }
        public RenewalInterval RenewalInterval { get; set; }
        public int? AdvanceDays { get; set; }
        public List<ExpenseLineItem> ExpenseItems { get; set; }
    }
}
