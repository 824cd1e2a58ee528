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
        // The numbers are those the service (007) compares the response types with.
        rtBillQueryRs = 1004,
        rtCheckQueryRs = 1025,
        rtCreditCardChargeQueryRs = 1031,
        rtCreditMemoQueryRs = 1037,
        rtCustomerQueryRs = 1015,
        rtEstimateQueryRs = 1046,
        rtInvoiceQueryRs = 1069,
        rtItemQueryRs = 1064,
        rtPurchaseOrderQueryRs = 1041,
        rtReceivePaymentQueryRs = 1093, // the number the plug-in (003, Import.Payments) compares with
        rtSalesOrderQueryRs = 1154, // the number the plug-in (003, QBCore.SoloSalesOrder) compares with
        rtSalesReceiptQueryRs = 1095,
        rtVendorCreditQueryRs = 1114,
        rtVendorQueryRs = 1110,
        rtUnknown = 0,
        // The plug-in's (003) requests.
        rtDataExtDefQueryRs = 1127,
        rtClassQueryRs = 1013,
        rtCustomerMsgQueryRs = 1019,
        rtHostQueryRs = 1059,
        rtItemSalesTaxQueryRs = 1078,
        rtSalesRepQueryRs = 1098,
        rtTermsQueryRs = 1107,
        rtCustomerAddRs = 1014,
        rtCustomerModRs = 1016,
        rtVendorAddRs = 1109,
        rtInvoiceAddRs = 1068,
        rtSalesOrderAddRs = 1091,
        rtSalesReceiptAddRs = 1094,
        rtEstimateAddRs = 1045,
        rtCreditMemoAddRs = 1036,
        rtPurchaseOrderAddRs = 1040,
        rtDataExtModRs = 1124,
        rtTxnDisplayAddRs = 1105,
        rtTxnDisplayModRs = 1106,
        rtListDisplayModRs = 1084,
    }

    public enum ENTxnDisplayModType
    {
        tdmtBill,
        tdmtCheck,
        tdmtCreditCardCharge,
        tdmtCreditCardCredit,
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
