namespace DorleTro.Shared.Payments
{
    /// <summary>
    /// Implicit values start at 0 in declared order; add new kinds at the end to keep numbers.
    /// </summary>
    public enum TransactionType
    {
        Invoice,
        Estimate,
        SalesOrder,
        SalesReceipt,
        CreditMemo,
        Payment,
        Check,
        Bill,
        CreditCardCharge,
        VendorCredit,
        PurchaseOrder
    }
}
