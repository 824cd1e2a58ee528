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
        PurchaseOrder,
        // Kinds the API manager also names: no document of its own in the sync API.
        None,
        PaymentMade,
        Journal,
        BankDeposite,
        Standard
    }
}
