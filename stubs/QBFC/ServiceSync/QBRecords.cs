// Stand-in for QuickBooks' QBFC 8 interop (Keystroke.InteropQBFC8): the record types the service
// reads (customers, vendors, items, transactions and their lines), each property reading the child
// element of the same name of the record's qbXML *Ret element. Generated from the callers' use.
using System.Collections.Generic;
using System.Xml.Linq;

namespace Keystroke.InteropQBFC8
{
    public enum ENJobStatus { jsAwarded, jsClosed, jsInProgress, jsNone, jsNotAwarded, jsPending }

    public partial class IBillRet : QBElement
    {
        internal IBillRet(XElement e) : base(e) { }
        public IQBAmountType AmountDue { get { return Amt("AmountDue"); } }
        public IQBDateType DueDate { get { return Date("DueDate"); } }
        public IQBBoolType IsPaid { get { return Bool("IsPaid"); } }
        public IQBStringType Memo { get { return Str("Memo"); } }
        public IQBAmountType OpenAmount { get { return Amt("OpenAmount"); } }
        public IQBStringType RefNumber { get { return Str("RefNumber"); } }
        public IQBDateTimeType TimeModified { get { return DateTime("TimeModified"); } }
        public IQBDateType TxnDate { get { return Date("TxnDate"); } }
        public IQBIdType TxnID { get { return Id("TxnID"); } }
        public IQBStringType Type { get { return Str("Type") ?? new IQBStringType(new XElement("Type", E.Name.LocalName.Substring(0, E.Name.LocalName.Length - 3))); } }
        public IQBBaseRef VendorRef { get { return Ref("VendorRef"); } }
    }

    public partial class ICheckRet : QBElement
    {
        internal ICheckRet(XElement e) : base(e) { }
        public IQBAmountType Amount { get { return Amt("Amount"); } }
        public IQBStringType Memo { get { return Str("Memo"); } }
        public IQBBaseRef PayeeEntityRef { get { return Ref("PayeeEntityRef"); } }
        public IQBStringType RefNumber { get { return Str("RefNumber"); } }
        public IQBDateTimeType TimeModified { get { return DateTime("TimeModified"); } }
        public IQBDateType TxnDate { get { return Date("TxnDate"); } }
        public IQBIdType TxnID { get { return Id("TxnID"); } }
        public IQBStringType Type { get { return Str("Type") ?? new IQBStringType(new XElement("Type", E.Name.LocalName.Substring(0, E.Name.LocalName.Length - 3))); } }
    }

    public partial class ICreditCardChargeRet : QBElement
    {
        internal ICreditCardChargeRet(XElement e) : base(e) { }
        public IQBAmountType Amount { get { return Amt("Amount"); } }
        public IQBStringType Memo { get { return Str("Memo"); } }
        public IQBBaseRef PayeeEntityRef { get { return Ref("PayeeEntityRef"); } }
        public IQBStringType RefNumber { get { return Str("RefNumber"); } }
        public IQBDateTimeType TimeModified { get { return DateTime("TimeModified"); } }
        public IQBDateType TxnDate { get { return Date("TxnDate"); } }
        public IQBIdType TxnID { get { return Id("TxnID"); } }
        public IQBStringType Type { get { return Str("Type") ?? new IQBStringType(new XElement("Type", E.Name.LocalName.Substring(0, E.Name.LocalName.Length - 3))); } }
    }

    public partial class ICreditMemoLineGroupRet : QBElement
    {
        internal ICreditMemoLineGroupRet(XElement e) : base(e) { }
        public ICreditMemoLineRetList CreditMemoLineRetList { get { return Many(l => new ICreditMemoLineRetList(l), c => new ICreditMemoLineRet(c), "CreditMemoLineRet"); } }
    }

    public partial class ICreditMemoLineRet : QBElement
    {
        internal ICreditMemoLineRet(XElement e) : base(e) { }
        public IQBAmountType Amount { get { return Amt("Amount"); } }
        public IQBStringType Desc { get { return Str("Desc"); } }
        public IQBBaseRef ItemRef { get { return Ref("ItemRef"); } }
        public IORRate ORRate { get { return new IORRate(E); } }
        public IQBAmountType Quantity { get { return Amt("Quantity"); } }
        public IQBStringType UnitOfMeasure { get { return Str("UnitOfMeasure"); } }
    }

    public partial class ICreditMemoRet : QBElement
    {
        internal ICreditMemoRet(XElement e) : base(e) { }
        public IORCreditMemoLineRetList ORCreditMemoLineRetList { get { return Many(l => new IORCreditMemoLineRetList(l), c => new IORCreditMemoLineRet(c), "CreditMemoLineRet", "CreditMemoLineGroupRet"); } }
        public IAddress BillAddress { get { return Addr("BillAddress"); } }
        public IQBBaseRef ClassRef { get { return Ref("ClassRef"); } }
        public IQBAmountType CreditRemaining { get { return Amt("CreditRemaining"); } }
        public IQBBaseRef CustomerRef { get { return Ref("CustomerRef"); } }
        public IQBDateType DueDate { get { return Date("DueDate"); } }
        public IQBStringType Memo { get { return Str("Memo"); } }
        public IQBStringType PONumber { get { return Str("PONumber"); } }
        public IQBStringType RefNumber { get { return Str("RefNumber"); } }
        public IQBBaseRef SalesRepRef { get { return Ref("SalesRepRef"); } }
        public IQBAmountType SalesTaxTotal { get { return Amt("SalesTaxTotal"); } }
        public IAddress ShipAddress { get { return Addr("ShipAddress"); } }
        public IQBDateType ShipDate { get { return Date("ShipDate"); } }
        public IQBBaseRef ShipMethodRef { get { return Ref("ShipMethodRef"); } }
        public IQBAmountType Subtotal { get { return Amt("Subtotal"); } }
        public IQBBaseRef TermsRef { get { return Ref("TermsRef"); } }
        public IQBDateTimeType TimeModified { get { return DateTime("TimeModified"); } }
        public IQBDateType TxnDate { get { return Date("TxnDate"); } }
        public IQBIdType TxnID { get { return Id("TxnID"); } }
        public IQBStringType Type { get { return Str("Type") ?? new IQBStringType(new XElement("Type", E.Name.LocalName.Substring(0, E.Name.LocalName.Length - 3))); } }
    }

    public partial class ICustomerRet : QBElement
    {
        internal ICustomerRet(XElement e) : base(e) { }
        public IQBStringType AccountNumber { get { return Str("AccountNumber"); } }
        public IQBStringType AltPhone { get { return Str("AltPhone"); } }
        public IAddress BillAddress { get { return Addr("BillAddress"); } }
        public IQBStringType CompanyName { get { return Str("CompanyName"); } }
        public IQBStringType Contact { get { return Str("Contact"); } }
        public IQBAmountType CreditLimit { get { return Amt("CreditLimit"); } }
        public IQBBaseRef CustomerTypeRef { get { return Ref("CustomerTypeRef"); } }
        public IQBStringType Email { get { return Str("Email"); } }
        public IQBStringType Fax { get { return Str("Fax"); } }
        public IQBStringType FirstName { get { return Str("FirstName"); } }
        public IQBBaseRef ItemSalesTaxRef { get { return Ref("ItemSalesTaxRef"); } }
        public IQBStringType JobDesc { get { return Str("JobDesc"); } }
        public IQBDateType JobEndDate { get { return Date("JobEndDate"); } }
        public IQBDateType JobProjectedEndDate { get { return Date("JobProjectedEndDate"); } }
        public IQBDateType JobStartDate { get { return Date("JobStartDate"); } }
        public IQBEnumType<ENJobStatus> JobStatus { get { return Enum<ENJobStatus>("JobStatus", "js"); } }
        public IQBBaseRef JobTypeRef { get { return Ref("JobTypeRef"); } }
        public IQBStringType LastName { get { return Str("LastName"); } }
        public IQBIdType ListID { get { return Id("ListID"); } }
        public IQBStringType Name { get { return Str("Name"); } }
        public IQBStringType Notes { get { return Str("Notes"); } }
        public IQBBaseRef ParentRef { get { return Ref("ParentRef"); } }
        public IQBStringType Phone { get { return Str("Phone"); } }
        public IQBBaseRef PriceLevelRef { get { return Ref("PriceLevelRef"); } }
        public IQBStringType ResaleNumber { get { return Str("ResaleNumber"); } }
        public IQBBaseRef SalesRepRef { get { return Ref("SalesRepRef"); } }
        public IQBBaseRef SalesTaxCodeRef { get { return Ref("SalesTaxCodeRef"); } }
        public IAddress ShipAddressBlock { get { return Addr("ShipAddressBlock"); } }
        public IQBBaseRef TermsRef { get { return Ref("TermsRef"); } }
        public IQBAmountType TotalBalance { get { return Amt("TotalBalance"); } }
    }

    public partial class IEstimateLineGroupRet : QBElement
    {
        internal IEstimateLineGroupRet(XElement e) : base(e) { }
        public IEstimateLineRetList EstimateLineRetList { get { return Many(l => new IEstimateLineRetList(l), c => new IEstimateLineRet(c), "EstimateLineRet"); } }
    }

    public partial class IEstimateLineRet : QBElement
    {
        internal IEstimateLineRet(XElement e) : base(e) { }
        public IQBAmountType Amount { get { return Amt("Amount"); } }
        public IQBStringType Desc { get { return Str("Desc"); } }
        public IQBBaseRef ItemRef { get { return Ref("ItemRef"); } }
        public IORRate ORRate { get { return new IORRate(E); } }
        public IQBAmountType Quantity { get { return Amt("Quantity"); } }
        public IQBStringType UnitOfMeasure { get { return Str("UnitOfMeasure"); } }
    }

    public partial class IEstimateRet : QBElement
    {
        internal IEstimateRet(XElement e) : base(e) { }
        public IOREstimateLineRetList OREstimateLineRetList { get { return Many(l => new IOREstimateLineRetList(l), c => new IOREstimateLineRet(c), "EstimateLineRet", "EstimateLineGroupRet"); } }
        public IAddress BillAddress { get { return Addr("BillAddress"); } }
        public IQBBaseRef ClassRef { get { return Ref("ClassRef"); } }
        public IQBBaseRef CustomerRef { get { return Ref("CustomerRef"); } }
        public IQBDateType DueDate { get { return Date("DueDate"); } }
        public IQBBoolType IsActive { get { return Bool("IsActive"); } }
        public IQBStringType Memo { get { return Str("Memo"); } }
        public IQBStringType PONumber { get { return Str("PONumber"); } }
        public IQBStringType RefNumber { get { return Str("RefNumber"); } }
        public IQBBaseRef SalesRepRef { get { return Ref("SalesRepRef"); } }
        public IQBAmountType SalesTaxTotal { get { return Amt("SalesTaxTotal"); } }
        public IAddress ShipAddress { get { return Addr("ShipAddress"); } }
        public IQBAmountType Subtotal { get { return Amt("Subtotal"); } }
        public IQBBaseRef TermsRef { get { return Ref("TermsRef"); } }
        public IQBDateTimeType TimeModified { get { return DateTime("TimeModified"); } }
        public IQBDateType TxnDate { get { return Date("TxnDate"); } }
        public IQBIdType TxnID { get { return Id("TxnID"); } }
        public IQBStringType Type { get { return Str("Type") ?? new IQBStringType(new XElement("Type", E.Name.LocalName.Substring(0, E.Name.LocalName.Length - 3))); } }
    }

    public partial class IInvoiceLineGroupRet : QBElement
    {
        internal IInvoiceLineGroupRet(XElement e) : base(e) { }
        public IInvoiceLineRetList InvoiceLineRetList { get { return Many(l => new IInvoiceLineRetList(l), c => new IInvoiceLineRet(c), "InvoiceLineRet"); } }
    }

    public partial class IInvoiceLineRet : QBElement
    {
        internal IInvoiceLineRet(XElement e) : base(e) { }
        public IQBAmountType Amount { get { return Amt("Amount"); } }
        public IQBStringType Desc { get { return Str("Desc"); } }
        public IQBBaseRef ItemRef { get { return Ref("ItemRef"); } }
        public IORRate ORRate { get { return new IORRate(E); } }
        public IQBAmountType Quantity { get { return Amt("Quantity"); } }
        public IQBStringType UnitOfMeasure { get { return Str("UnitOfMeasure"); } }
    }

    public partial class IInvoiceRet : QBElement
    {
        internal IInvoiceRet(XElement e) : base(e) { }
        public IORInvoiceLineRetList ORInvoiceLineRetList { get { return Many(l => new IORInvoiceLineRetList(l), c => new IORInvoiceLineRet(c), "InvoiceLineRet", "InvoiceLineGroupRet"); } }
        public IQBAmountType BalanceRemaining { get { return Amt("BalanceRemaining"); } }
        public IAddress BillAddress { get { return Addr("BillAddress"); } }
        public IQBBaseRef ClassRef { get { return Ref("ClassRef"); } }
        public IQBBaseRef CustomerRef { get { return Ref("CustomerRef"); } }
        public IQBDateType DueDate { get { return Date("DueDate"); } }
        public IQBBoolType IsPending { get { return Bool("IsPending"); } }
        public IQBStringType Memo { get { return Str("Memo"); } }
        public IQBStringType PONumber { get { return Str("PONumber"); } }
        public IQBStringType RefNumber { get { return Str("RefNumber"); } }
        public IQBBaseRef SalesRepRef { get { return Ref("SalesRepRef"); } }
        public IQBAmountType SalesTaxTotal { get { return Amt("SalesTaxTotal"); } }
        public IAddress ShipAddress { get { return Addr("ShipAddress"); } }
        public IQBDateType ShipDate { get { return Date("ShipDate"); } }
        public IQBBaseRef ShipMethodRef { get { return Ref("ShipMethodRef"); } }
        public IQBAmountType Subtotal { get { return Amt("Subtotal"); } }
        public IQBBaseRef TermsRef { get { return Ref("TermsRef"); } }
        public IQBDateTimeType TimeModified { get { return DateTime("TimeModified"); } }
        public IQBDateType TxnDate { get { return Date("TxnDate"); } }
        public IQBIdType TxnID { get { return Id("TxnID"); } }
        public IQBStringType Type { get { return Str("Type") ?? new IQBStringType(new XElement("Type", E.Name.LocalName.Substring(0, E.Name.LocalName.Length - 3))); } }
    }

    public partial class IItemDiscountRet : QBElement
    {
        internal IItemDiscountRet(XElement e) : base(e) { }
        public IQBStringType FullName { get { return Str("FullName"); } }
        public IQBStringType ItemDesc { get { return Str("ItemDesc"); } }
        public IORDiscountRate ORDiscountRate { get { return new IORDiscountRate(E); } }
    }

    public partial class IItemGroupRet : QBElement
    {
        internal IItemGroupRet(XElement e) : base(e) { }
        public IQBStringType ItemDesc { get { return Str("ItemDesc"); } }
        public IQBStringType Name { get { return Str("Name"); } }
    }

    public partial class IItemInventoryAssemblyRet : QBElement
    {
        internal IItemInventoryAssemblyRet(XElement e) : base(e) { }
        public IQBStringType Name { get { return Str("Name"); } }
        public IQBAmountType PurchaseCost { get { return Amt("PurchaseCost"); } }
        public IQBStringType SalesDesc { get { return Str("SalesDesc"); } }
        public IQBAmountType SalesPrice { get { return Amt("SalesPrice"); } }
    }

    public partial class IItemInventoryRet : QBElement
    {
        internal IItemInventoryRet(XElement e) : base(e) { }
        public IQBStringType FullName { get { return Str("FullName"); } }
        public IQBAmountType PurchaseCost { get { return Amt("PurchaseCost"); } }
        public IQBStringType SalesDesc { get { return Str("SalesDesc"); } }
        public IQBAmountType SalesPrice { get { return Amt("SalesPrice"); } }
    }

    public partial class IItemNonInventoryRet : QBElement
    {
        internal IItemNonInventoryRet(XElement e) : base(e) { }
        public IQBStringType FullName { get { return Str("FullName"); } }
        public IORSalesPurchase ORSalesPurchase { get { return new IORSalesPurchase(E); } }
    }

    public partial class IItemOtherChargeRet : QBElement
    {
        internal IItemOtherChargeRet(XElement e) : base(e) { }
        public IQBStringType FullName { get { return Str("FullName"); } }
        public IORSalesPurchase ORSalesPurchase { get { return new IORSalesPurchase(E); } }
    }

    public partial class IItemServiceRet : QBElement
    {
        internal IItemServiceRet(XElement e) : base(e) { }
        public IQBStringType FullName { get { return Str("FullName"); } }
        public IORSalesPurchase ORSalesPurchase { get { return new IORSalesPurchase(E); } }
    }

    public partial class IItemSubtotalRet : QBElement
    {
        internal IItemSubtotalRet(XElement e) : base(e) { }
        public IQBStringType ItemDesc { get { return Str("ItemDesc"); } }
        public IQBStringType Name { get { return Str("Name"); } }
    }

    public partial class IPurchaseOrderLineGroupRet : QBElement
    {
        internal IPurchaseOrderLineGroupRet(XElement e) : base(e) { }
        public IPurchaseOrderLineRetList PurchaseOrderLineRetList { get { return Many(l => new IPurchaseOrderLineRetList(l), c => new IPurchaseOrderLineRet(c), "PurchaseOrderLineRet"); } }
    }

    public partial class IPurchaseOrderLineRet : QBElement
    {
        internal IPurchaseOrderLineRet(XElement e) : base(e) { }
        public IQBAmountType Amount { get { return Amt("Amount"); } }
        public IQBStringType Desc { get { return Str("Desc"); } }
        public IQBBaseRef ItemRef { get { return Ref("ItemRef"); } }
        public IQBAmountType Quantity { get { return Amt("Quantity"); } }
        public IQBAmountType Rate { get { return Amt("Rate"); } }
        public IQBStringType UnitOfMeasure { get { return Str("UnitOfMeasure"); } }
    }

    public partial class IPurchaseOrderRet : QBElement
    {
        internal IPurchaseOrderRet(XElement e) : base(e) { }
        public IORPurchaseOrderLineRetList ORPurchaseOrderLineRetList { get { return Many(l => new IORPurchaseOrderLineRetList(l), c => new IORPurchaseOrderLineRet(c), "PurchaseOrderLineRet", "PurchaseOrderLineGroupRet"); } }
        public IQBBaseRef ClassRef { get { return Ref("ClassRef"); } }
        public IQBDateType DueDate { get { return Date("DueDate"); } }
        public IQBBoolType IsFullyReceived { get { return Bool("IsFullyReceived"); } }
        public IQBStringType Memo { get { return Str("Memo"); } }
        public IQBStringType RefNumber { get { return Str("RefNumber"); } }
        public IAddress ShipAddress { get { return Addr("ShipAddress"); } }
        public IQBBaseRef ShipMethodRef { get { return Ref("ShipMethodRef"); } }
        public IQBBaseRef TermsRef { get { return Ref("TermsRef"); } }
        public IQBDateTimeType TimeModified { get { return DateTime("TimeModified"); } }
        public IQBAmountType TotalAmount { get { return Amt("TotalAmount"); } }
        public IQBDateType TxnDate { get { return Date("TxnDate"); } }
        public IQBIdType TxnID { get { return Id("TxnID"); } }
        public IQBStringType Type { get { return Str("Type") ?? new IQBStringType(new XElement("Type", E.Name.LocalName.Substring(0, E.Name.LocalName.Length - 3))); } }
        public IQBBaseRef VendorRef { get { return Ref("VendorRef"); } }
    }

    public partial class IReceivePaymentRet : QBElement
    {
        internal IReceivePaymentRet(XElement e) : base(e) { }
        public IQBBaseRef CustomerRef { get { return Ref("CustomerRef"); } }
        public IQBStringType Memo { get { return Str("Memo"); } }
        public IQBStringType RefNumber { get { return Str("RefNumber"); } }
        public IQBDateTimeType TimeModified { get { return DateTime("TimeModified"); } }
        public IQBAmountType TotalAmount { get { return Amt("TotalAmount"); } }
        public IQBDateType TxnDate { get { return Date("TxnDate"); } }
        public IQBIdType TxnID { get { return Id("TxnID"); } }
        public IQBStringType Type { get { return Str("Type") ?? new IQBStringType(new XElement("Type", E.Name.LocalName.Substring(0, E.Name.LocalName.Length - 3))); } }
        public IQBAmountType UnusedPayment { get { return Amt("UnusedPayment"); } }
    }

    public partial class ISalesOrderLineGroupRet : QBElement
    {
        internal ISalesOrderLineGroupRet(XElement e) : base(e) { }
        public ISalesOrderLineRetList SalesOrderLineRetList { get { return Many(l => new ISalesOrderLineRetList(l), c => new ISalesOrderLineRet(c), "SalesOrderLineRet"); } }
    }

    public partial class ISalesOrderLineRet : QBElement
    {
        internal ISalesOrderLineRet(XElement e) : base(e) { }
        public IQBAmountType Amount { get { return Amt("Amount"); } }
        public IQBStringType Desc { get { return Str("Desc"); } }
        public IQBBaseRef ItemRef { get { return Ref("ItemRef"); } }
        public IORRate ORRate { get { return new IORRate(E); } }
        public IQBAmountType Quantity { get { return Amt("Quantity"); } }
        public IQBStringType UnitOfMeasure { get { return Str("UnitOfMeasure"); } }
    }

    public partial class ISalesOrderRet : QBElement
    {
        internal ISalesOrderRet(XElement e) : base(e) { }
        public IORSalesOrderLineRetList ORSalesOrderLineRetList { get { return Many(l => new IORSalesOrderLineRetList(l), c => new IORSalesOrderLineRet(c), "SalesOrderLineRet", "SalesOrderLineGroupRet"); } }
        public IAddress BillAddress { get { return Addr("BillAddress"); } }
        public IQBBaseRef ClassRef { get { return Ref("ClassRef"); } }
        public IQBBaseRef CustomerRef { get { return Ref("CustomerRef"); } }
        public IQBDateType DueDate { get { return Date("DueDate"); } }
        public IQBBoolType IsFullyInvoiced { get { return Bool("IsFullyInvoiced"); } }
        public IQBStringType Memo { get { return Str("Memo"); } }
        public IQBStringType PONumber { get { return Str("PONumber"); } }
        public IQBStringType RefNumber { get { return Str("RefNumber"); } }
        public IQBBaseRef SalesRepRef { get { return Ref("SalesRepRef"); } }
        public IQBAmountType SalesTaxTotal { get { return Amt("SalesTaxTotal"); } }
        public IAddress ShipAddress { get { return Addr("ShipAddress"); } }
        public IQBDateType ShipDate { get { return Date("ShipDate"); } }
        public IQBBaseRef ShipMethodRef { get { return Ref("ShipMethodRef"); } }
        public IQBAmountType Subtotal { get { return Amt("Subtotal"); } }
        public IQBBaseRef TermsRef { get { return Ref("TermsRef"); } }
        public IQBDateTimeType TimeModified { get { return DateTime("TimeModified"); } }
        public IQBDateType TxnDate { get { return Date("TxnDate"); } }
        public IQBIdType TxnID { get { return Id("TxnID"); } }
        public IQBStringType Type { get { return Str("Type") ?? new IQBStringType(new XElement("Type", E.Name.LocalName.Substring(0, E.Name.LocalName.Length - 3))); } }
    }

    public partial class ISalesReceiptLineGroupRet : QBElement
    {
        internal ISalesReceiptLineGroupRet(XElement e) : base(e) { }
        public ISalesReceiptLineRetList SalesReceiptLineRetList { get { return Many(l => new ISalesReceiptLineRetList(l), c => new ISalesReceiptLineRet(c), "SalesReceiptLineRet"); } }
    }

    public partial class ISalesReceiptLineRet : QBElement
    {
        internal ISalesReceiptLineRet(XElement e) : base(e) { }
        public IQBAmountType Amount { get { return Amt("Amount"); } }
        public IQBBaseRef ClassRef { get { return Ref("ClassRef"); } }
        public IQBStringType Desc { get { return Str("Desc"); } }
        public IQBBaseRef ItemRef { get { return Ref("ItemRef"); } }
        public IORRate ORRate { get { return new IORRate(E); } }
        public IQBAmountType Quantity { get { return Amt("Quantity"); } }
        public IQBStringType UnitOfMeasure { get { return Str("UnitOfMeasure"); } }
    }

    public partial class ISalesReceiptRet : QBElement
    {
        internal ISalesReceiptRet(XElement e) : base(e) { }
        public IORSalesReceiptLineRetList ORSalesReceiptLineRetList { get { return Many(l => new IORSalesReceiptLineRetList(l), c => new IORSalesReceiptLineRet(c), "SalesReceiptLineRet", "SalesReceiptLineGroupRet"); } }
        public IQBBaseRef ClassRef { get { return Ref("ClassRef"); } }
        public IQBBaseRef CustomerRef { get { return Ref("CustomerRef"); } }
        public IQBDateType DueDate { get { return Date("DueDate"); } }
        public IQBStringType Memo { get { return Str("Memo"); } }
        public IQBStringType RefNumber { get { return Str("RefNumber"); } }
        public IQBBaseRef SalesRepRef { get { return Ref("SalesRepRef"); } }
        public IQBAmountType SalesTaxTotal { get { return Amt("SalesTaxTotal"); } }
        public IQBDateType ShipDate { get { return Date("ShipDate"); } }
        public IQBAmountType Subtotal { get { return Amt("Subtotal"); } }
        public IQBDateTimeType TimeModified { get { return DateTime("TimeModified"); } }
        public IQBDateType TxnDate { get { return Date("TxnDate"); } }
        public IQBIdType TxnID { get { return Id("TxnID"); } }
        public IQBStringType Type { get { return Str("Type") ?? new IQBStringType(new XElement("Type", E.Name.LocalName.Substring(0, E.Name.LocalName.Length - 3))); } }
    }

    public partial class IVendorCreditRet : QBElement
    {
        internal IVendorCreditRet(XElement e) : base(e) { }
        public IQBAmountType CreditAmount { get { return Amt("CreditAmount"); } }
        public IQBStringType Memo { get { return Str("Memo"); } }
        public IQBStringType RefNumber { get { return Str("RefNumber"); } }
        public IQBDateTimeType TimeModified { get { return DateTime("TimeModified"); } }
        public IQBDateType TxnDate { get { return Date("TxnDate"); } }
        public IQBIdType TxnID { get { return Id("TxnID"); } }
        public IQBStringType Type { get { return Str("Type") ?? new IQBStringType(new XElement("Type", E.Name.LocalName.Substring(0, E.Name.LocalName.Length - 3))); } }
        public IQBBaseRef VendorRef { get { return Ref("VendorRef"); } }
    }

    public partial class IVendorRet : QBElement
    {
        internal IVendorRet(XElement e) : base(e) { }
        public IQBStringType AccountNumber { get { return Str("AccountNumber"); } }
        public IQBAmountType Balance { get { return Amt("Balance"); } }
        public IQBAmountType CreditLimit { get { return Amt("CreditLimit"); } }
        public IQBBoolType IsActive { get { return Bool("IsActive"); } }
        public IQBIdType ListID { get { return Id("ListID"); } }
        public IQBStringType Name { get { return Str("Name"); } }
        public IQBBaseRef TermsRef { get { return Ref("TermsRef"); } }
        public IQBBaseRef VendorTypeRef { get { return Ref("VendorTypeRef"); } }
    }

    public partial class IBillRetList : QBList<IBillRet>
    {
        internal IBillRetList(List<IBillRet> items) : base(items) { }
    }

    public partial class ICheckRetList : QBList<ICheckRet>
    {
        internal ICheckRetList(List<ICheckRet> items) : base(items) { }
    }

    public partial class ICreditCardChargeRetList : QBList<ICreditCardChargeRet>
    {
        internal ICreditCardChargeRetList(List<ICreditCardChargeRet> items) : base(items) { }
    }

    public partial class ICreditMemoLineRetList : QBList<ICreditMemoLineRet>
    {
        internal ICreditMemoLineRetList(List<ICreditMemoLineRet> items) : base(items) { }
    }

    public partial class ICreditMemoRetList : QBList<ICreditMemoRet>
    {
        internal ICreditMemoRetList(List<ICreditMemoRet> items) : base(items) { }
    }

    public partial class ICustomerRetList : QBList<ICustomerRet>
    {
        internal ICustomerRetList(List<ICustomerRet> items) : base(items) { }
    }

    public partial class IEstimateLineRetList : QBList<IEstimateLineRet>
    {
        internal IEstimateLineRetList(List<IEstimateLineRet> items) : base(items) { }
    }

    public partial class IEstimateRetList : QBList<IEstimateRet>
    {
        internal IEstimateRetList(List<IEstimateRet> items) : base(items) { }
    }

    public partial class IInvoiceLineRetList : QBList<IInvoiceLineRet>
    {
        internal IInvoiceLineRetList(List<IInvoiceLineRet> items) : base(items) { }
    }

    public partial class IInvoiceRetList : QBList<IInvoiceRet>
    {
        internal IInvoiceRetList(List<IInvoiceRet> items) : base(items) { }
    }

    public partial class IORCreditMemoLineRetList : QBList<IORCreditMemoLineRet>
    {
        internal IORCreditMemoLineRetList(List<IORCreditMemoLineRet> items) : base(items) { }
    }

    public partial class IOREstimateLineRetList : QBList<IOREstimateLineRet>
    {
        internal IOREstimateLineRetList(List<IOREstimateLineRet> items) : base(items) { }
    }

    public partial class IORInvoiceLineRetList : QBList<IORInvoiceLineRet>
    {
        internal IORInvoiceLineRetList(List<IORInvoiceLineRet> items) : base(items) { }
    }

    public partial class IORItemRetList : QBList<IORItemRet>
    {
        internal IORItemRetList(List<IORItemRet> items) : base(items) { }
    }

    public partial class IORPurchaseOrderLineRetList : QBList<IORPurchaseOrderLineRet>
    {
        internal IORPurchaseOrderLineRetList(List<IORPurchaseOrderLineRet> items) : base(items) { }
    }

    public partial class IORSalesOrderLineRetList : QBList<IORSalesOrderLineRet>
    {
        internal IORSalesOrderLineRetList(List<IORSalesOrderLineRet> items) : base(items) { }
    }

    public partial class IORSalesReceiptLineRetList : QBList<IORSalesReceiptLineRet>
    {
        internal IORSalesReceiptLineRetList(List<IORSalesReceiptLineRet> items) : base(items) { }
    }

    public partial class IPurchaseOrderLineRetList : QBList<IPurchaseOrderLineRet>
    {
        internal IPurchaseOrderLineRetList(List<IPurchaseOrderLineRet> items) : base(items) { }
    }

    public partial class IPurchaseOrderRetList : QBList<IPurchaseOrderRet>
    {
        internal IPurchaseOrderRetList(List<IPurchaseOrderRet> items) : base(items) { }
    }

    public partial class IReceivePaymentRetList : QBList<IReceivePaymentRet>
    {
        internal IReceivePaymentRetList(List<IReceivePaymentRet> items) : base(items) { }
    }

    public partial class ISalesOrderLineRetList : QBList<ISalesOrderLineRet>
    {
        internal ISalesOrderLineRetList(List<ISalesOrderLineRet> items) : base(items) { }
    }

    public partial class ISalesOrderRetList : QBList<ISalesOrderRet>
    {
        internal ISalesOrderRetList(List<ISalesOrderRet> items) : base(items) { }
    }

    public partial class ISalesReceiptLineRetList : QBList<ISalesReceiptLineRet>
    {
        internal ISalesReceiptLineRetList(List<ISalesReceiptLineRet> items) : base(items) { }
    }

    public partial class ISalesReceiptRetList : QBList<ISalesReceiptRet>
    {
        internal ISalesReceiptRetList(List<ISalesReceiptRet> items) : base(items) { }
    }

    public partial class IVendorCreditRetList : QBList<IVendorCreditRet>
    {
        internal IVendorCreditRetList(List<IVendorCreditRet> items) : base(items) { }
    }

    public partial class IVendorRetList : QBList<IVendorRet>
    {
        internal IVendorRetList(List<IVendorRet> items) : base(items) { }
    }

    /// <summary>One line of a transaction: a plain line or a group of lines.</summary>
    public partial class IORInvoiceLineRet : QBElement
    {
        internal IORInvoiceLineRet(XElement e) : base(e) { }
        public IInvoiceLineRet InvoiceLineRet { get { return E.Name.LocalName == "InvoiceLineRet" ? new IInvoiceLineRet(E) : null; } }
        public IInvoiceLineGroupRet InvoiceLineGroupRet { get { return E.Name.LocalName == "InvoiceLineGroupRet" ? new IInvoiceLineGroupRet(E) : null; } }
    }

    /// <summary>One line of a transaction: a plain line or a group of lines.</summary>
    public partial class IORCreditMemoLineRet : QBElement
    {
        internal IORCreditMemoLineRet(XElement e) : base(e) { }
        public ICreditMemoLineRet CreditMemoLineRet { get { return E.Name.LocalName == "CreditMemoLineRet" ? new ICreditMemoLineRet(E) : null; } }
        public ICreditMemoLineGroupRet CreditMemoLineGroupRet { get { return E.Name.LocalName == "CreditMemoLineGroupRet" ? new ICreditMemoLineGroupRet(E) : null; } }
    }

    /// <summary>One line of a transaction: a plain line or a group of lines.</summary>
    public partial class IOREstimateLineRet : QBElement
    {
        internal IOREstimateLineRet(XElement e) : base(e) { }
        public IEstimateLineRet EstimateLineRet { get { return E.Name.LocalName == "EstimateLineRet" ? new IEstimateLineRet(E) : null; } }
        public IEstimateLineGroupRet EstimateLineGroupRet { get { return E.Name.LocalName == "EstimateLineGroupRet" ? new IEstimateLineGroupRet(E) : null; } }
    }

    /// <summary>One line of a transaction: a plain line or a group of lines.</summary>
    public partial class IORSalesOrderLineRet : QBElement
    {
        internal IORSalesOrderLineRet(XElement e) : base(e) { }
        public ISalesOrderLineRet SalesOrderLineRet { get { return E.Name.LocalName == "SalesOrderLineRet" ? new ISalesOrderLineRet(E) : null; } }
        public ISalesOrderLineGroupRet SalesOrderLineGroupRet { get { return E.Name.LocalName == "SalesOrderLineGroupRet" ? new ISalesOrderLineGroupRet(E) : null; } }
    }

    /// <summary>One line of a transaction: a plain line or a group of lines.</summary>
    public partial class IORSalesReceiptLineRet : QBElement
    {
        internal IORSalesReceiptLineRet(XElement e) : base(e) { }
        public ISalesReceiptLineRet SalesReceiptLineRet { get { return E.Name.LocalName == "SalesReceiptLineRet" ? new ISalesReceiptLineRet(E) : null; } }
        public ISalesReceiptLineGroupRet SalesReceiptLineGroupRet { get { return E.Name.LocalName == "SalesReceiptLineGroupRet" ? new ISalesReceiptLineGroupRet(E) : null; } }
    }

    /// <summary>One line of a transaction: a plain line or a group of lines.</summary>
    public partial class IORPurchaseOrderLineRet : QBElement
    {
        internal IORPurchaseOrderLineRet(XElement e) : base(e) { }
        public IPurchaseOrderLineRet PurchaseOrderLineRet { get { return E.Name.LocalName == "PurchaseOrderLineRet" ? new IPurchaseOrderLineRet(E) : null; } }
        public IPurchaseOrderLineGroupRet PurchaseOrderLineGroupRet { get { return E.Name.LocalName == "PurchaseOrderLineGroupRet" ? new IPurchaseOrderLineGroupRet(E) : null; } }
    }

    public enum ENORItemRetType { ItemService, ItemInventory, ItemNonInventory, ItemOtherCharge, ItemInventoryAssembly, ItemGroup, ItemDiscount, ItemSubtotal, ItemPayment, ItemSalesTax, ItemSalesTaxGroup, ItemFixedAsset }
    public enum ENORItemRet { IIT_Service, IIT_Inventory, IIT_NonInventory, IIT_OtherCharge, IIT_InventoryAssembly, IIT_Group, IIT_Discount, IIT_Subtotal,
        // The plug-in's (003) kinds and names (orirItemXxxRet and ortItemXxxRet, read as text).
        IIT_Payment, IIT_SalesTax, IIT_SalesTaxGroup,
        orirItemServiceRet, orirItemInventoryRet, orirItemNonInventoryRet, orirItemOtherChargeRet, orirItemInventoryAssemblyRet, orirItemGroupRet, orirItemDiscountRet, orirItemSubtotalRet, orirItemPaymentRet, orirItemSalesTaxRet, orirItemSalesTaxGroupRet,
        ortItemServiceRet, ortItemInventoryRet, ortItemNonInventoryRet, ortItemOtherChargeRet, ortItemInventoryAssemblyRet, ortItemGroupRet, ortItemDiscountRet, ortItemSubtotalRet, ortItemPaymentRet, ortItemSalesTaxRet, ortItemSalesTaxGroupRet }

    /// <summary>One item of any kind; ortType names the kind, the matching property holds it.</summary>
    public partial class IORItemRet : QBElement
    {
        internal IORItemRet(XElement e) : base(e) { }
        /// <summary>
        /// This stub derives ortType from the element name as an IIT_ value: ItemServiceRet gives
        /// "Service", so IIT_Service. QBFC's ortType for an item is instead an orir value such as
        /// orirItemServiceRet. An ItemFixedAssetRet has no IIT_ member here, so Enum.Parse throws.
        /// </summary>
        public ENORItemRet ortType { get { return (ENORItemRet)System.Enum.Parse(typeof(ENORItemRet), "IIT_" + E.Name.LocalName.Substring(4, E.Name.LocalName.Length - 7)); } }
        public IItemServiceRet ItemServiceRet { get { return E.Name.LocalName == "ItemServiceRet" ? new IItemServiceRet(E) : null; } }
        public IItemInventoryRet ItemInventoryRet { get { return E.Name.LocalName == "ItemInventoryRet" ? new IItemInventoryRet(E) : null; } }
        public IItemNonInventoryRet ItemNonInventoryRet { get { return E.Name.LocalName == "ItemNonInventoryRet" ? new IItemNonInventoryRet(E) : null; } }
        public IItemOtherChargeRet ItemOtherChargeRet { get { return E.Name.LocalName == "ItemOtherChargeRet" ? new IItemOtherChargeRet(E) : null; } }
        public IItemInventoryAssemblyRet ItemInventoryAssemblyRet { get { return E.Name.LocalName == "ItemInventoryAssemblyRet" ? new IItemInventoryAssemblyRet(E) : null; } }
        public IItemGroupRet ItemGroupRet { get { return E.Name.LocalName == "ItemGroupRet" ? new IItemGroupRet(E) : null; } }
        public IItemDiscountRet ItemDiscountRet { get { return E.Name.LocalName == "ItemDiscountRet" ? new IItemDiscountRet(E) : null; } }
        public IItemSubtotalRet ItemSubtotalRet { get { return E.Name.LocalName == "ItemSubtotalRet" ? new IItemSubtotalRet(E) : null; } }
        public ENORItemRetType ORItemRetType { get { return (ENORItemRetType)System.Enum.Parse(typeof(ENORItemRetType), E.Name.LocalName.Substring(0, E.Name.LocalName.Length - 3)); } }
    }
}
