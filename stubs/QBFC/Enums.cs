// Stand-in for QBFC 8 (Keystroke.InteropQBFC8): the enumerations the product's code uses, with
// QBFC's spellings. Enums cannot be split across files, so they are gathered here.
namespace Keystroke.InteropQBFC8
{
    public enum ENRqOnError
    {
        roeStop = 0,
        roeRollback = 1,
        roeContinue = 2,
    }

    public enum ENActiveStatus
    {
        asActiveOnly = 0,
        asInactiveOnly = 1,
        asAll = 2,
    }

    public enum ENResponseType
    {
        rtBillQueryRs,
        rtCheckQueryRs,
        rtCreditCardChargeQueryRs,
        rtCreditMemoQueryRs,
        rtCustomerQueryRs,
        rtEstimateQueryRs,
        rtInvoiceQueryRs,
        rtItemQueryRs,
        rtPurchaseOrderQueryRs,
        rtReceivePaymentQueryRs,
        rtSalesOrderQueryRs,
        rtSalesReceiptQueryRs,
        rtVendorCreditQueryRs,
        rtVendorQueryRs,
    }

    public enum ENTxnDisplayModType
    {
        tdmtBill,
        tdmtCheck,
        tdmtCreditCardCharge,
        tdmtCreditMemo,
        tdmtEstimate,
        tdmtInvoice,
        tdmtPurchaseOrder,
        tdmtReceivePayment,
        tdmtSalesOrder,
        tdmtSalesReceipt,
        tdmtVendorCredit,
    }

    public enum ENTxnDisplayAddType
    {
        tdatCreditMemo,
        tdatEstimate,
        tdatInvoice,
        tdatPurchaseOrder,
        tdatReceivePayment,
        tdatSalesOrder,
        tdatSalesReceipt,
    }

    public enum ENListDataExtType
    {
        ldetCustomer,
    }

    public enum ENMatchCriterion
    {
        mcStartsWith,
        mcContains,
        mcEndsWith,
    }
}
