// Stand-in for QuickBooks' QBFC 8 interop (Keystroke.InteropQBFC8): the requests the Act! plug-in
// (003) builds with IMsgSetRequest.Append*Rq: transaction adds (invoice, sales order, sales
// receipt, estimate, credit memo, purchase order) with their line lists, customer/vendor add and
// mod, custom-field (DataExt) mod, the display requests that open QuickBooks' own windows, and the
// list queries of terms, sales reps, classes, customer messages, sales-tax items and the host.
// Like the service's queries (ServiceSync/QBRequests.cs) each request is the qbXML element it stands
// for; a field's element is made when the field is first reached, and the fields left empty are
// dropped when the request is sent (QBQueryEngine.PlugIn).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Keystroke.InteropQBFC8
{
    public partial class IMsgSetRequest
    {
        public ICustomerAdd AppendCustomerAddRq() { return new ICustomerAdd(Append("CustomerAddRq"), "CustomerAdd"); }
        public ICustomerMod AppendCustomerModRq() { return new ICustomerMod(Append("CustomerModRq"), "CustomerMod"); }
        public IVendorAdd AppendVendorAddRq() { return new IVendorAdd(Append("VendorAddRq"), "VendorAdd"); }
        public IInvoiceAdd AppendInvoiceAddRq() { return new IInvoiceAdd(Append("InvoiceAddRq"), "InvoiceAdd"); }
        public ISalesOrderAdd AppendSalesOrderAddRq() { return new ISalesOrderAdd(Append("SalesOrderAddRq"), "SalesOrderAdd"); }
        public ISalesReceiptAdd AppendSalesReceiptAddRq() { return new ISalesReceiptAdd(Append("SalesReceiptAddRq"), "SalesReceiptAdd"); }
        public IEstimateAdd AppendEstimateAddRq() { return new IEstimateAdd(Append("EstimateAddRq"), "EstimateAdd"); }
        public ICreditMemoAdd AppendCreditMemoAddRq() { return new ICreditMemoAdd(Append("CreditMemoAddRq"), "CreditMemoAdd"); }
        public IPurchaseOrderAdd AppendPurchaseOrderAddRq() { return new IPurchaseOrderAdd(Append("PurchaseOrderAddRq"), "PurchaseOrderAdd"); }
        public IDataExtMod AppendDataExtModRq() { return new IDataExtMod(Append("DataExtModRq"), "DataExtMod"); }
        public ITxnDisplayAdd AppendTxnDisplayAddRq() { return new ITxnDisplayAdd(Append("TxnDisplayAddRq")); }
        public ITxnDisplayMod AppendTxnDisplayModRq() { return new ITxnDisplayMod(Append("TxnDisplayModRq")); }
        public IListDisplayMod AppendListDisplayModRq() { return new IListDisplayMod(Append("ListDisplayModRq")); }
        public ITermsQuery AppendTermsQueryRq() { return new ITermsQuery(Append("TermsQueryRq")); }
        public ISalesRepQuery AppendSalesRepQueryRq() { return new ISalesRepQuery(Append("SalesRepQueryRq")); }
        public IClassQuery AppendClassQueryRq() { return new IClassQuery(Append("ClassQueryRq")); }
        public ICustomerMsgQuery AppendCustomerMsgQueryRq() { return new ICustomerMsgQuery(Append("CustomerMsgQueryRq")); }
        public IItemSalesTaxQuery AppendItemSalesTaxQueryRq() { return new IItemSalesTaxQuery(Append("ItemSalesTaxQueryRq")); }
        public IHostQuery AppendHostQueryRq() { return new IHostQuery(Append("HostQueryRq")); }
    }

    /// <summary>A part of a request held as a qbXML element; each field is the child element of its
    /// name, made on first use.</summary>
    public partial class QBRequestPart
    {
        internal readonly XElement E;

        internal QBRequestPart(XElement e)
        {
            E = e;
        }

        /// <summary>The request's body element: &lt;XxxAdd&gt; inside &lt;XxxAddRq&gt;.</summary>
        internal static XElement Body(XElement rq, string name)
        {
            XElement body = rq.Element(name);
            if (body == null)
            {
                body = new XElement(name);
                rq.Add(body);
            }
            return body;
        }

        protected XElement Field(string name) { return Body(E, name); }
        protected IQBStringType Str(string n) { return new IQBStringType(Field(n)); }
        protected IQBIdType Id(string n) { return new IQBIdType(Field(n)); }
        protected IQBAmountType Amt(string n) { return new IQBAmountType(Field(n)); }
        protected IQBIntType Int(string n) { return new IQBIntType(Field(n)); }
        protected IQBBoolType Bool(string n) { return new IQBBoolType(Field(n)); }
        protected IQBDateType Date(string n) { return new IQBDateType(Field(n)); }
        protected IQBDateTimeType DateTime(string n) { return new IQBDateTimeType(Field(n)); }
        protected IQBEnumType<T> Enum<T>(string n) where T : struct { return new IQBEnumType<T>(Field(n), ""); }

        /// <summary>A reference (CustomerRef, ItemRef, ...) whose ListID and FullName can be set.</summary>
        protected IQBBaseRef Ref(string n)
        {
            XElement r = Field(n);
            Body(r, "ListID");
            Body(r, "FullName");
            return new IQBBaseRef(r);
        }

        /// <summary>An address block whose lines can be set.</summary>
        protected IAddress Addr(string n)
        {
            XElement a = Field(n);
            foreach (string line in new[] { "Addr1", "Addr2", "Addr3", "Addr4", "Addr5", "City", "State", "PostalCode", "Country", "Note" })
                Body(a, line);
            return new IAddress(a);
        }
    }

    /// <summary>The rate or price-level part of a sales line (Rate, RatePercent).</summary>
    public partial class IORRatePriceLevel : QBRequestPart
    {
        internal IORRatePriceLevel(XElement e) : base(e) { }
        public IQBPriceType Rate { get { return Amt("Rate"); } }
        public IQBPercentType RatePercent { get { return Amt("RatePercent"); } }
        public IQBBaseRef PriceLevelRef { get { return Ref("PriceLevelRef"); } }
    }

    /// <summary>The rate part of an estimate line.</summary>
    public partial class IORRateAdd : QBRequestPart
    {
        internal IORRateAdd(XElement e) : base(e) { }
        public IQBPriceType Rate { get { return Amt("Rate"); } }
        public IQBPercentType RatePercent { get { return Amt("RatePercent"); } }
    }

    /// <summary>The markup part of an estimate line.</summary>
    public partial class IORMarkupRate : QBRequestPart
    {
        internal IORMarkupRate(XElement e) : base(e) { }
        public IQBPriceType MarkupRate { get { return Amt("MarkupRate"); } }
        public IQBPercentType MarkupRatePercent { get { return Amt("MarkupRatePercent"); } }
    }

    /// <summary>A line of an add request (item, description, quantity, rate, amount, tax).</summary>
    public partial class QBLineAdd : QBRequestPart
    {
        internal QBLineAdd(XElement e) : base(e) { }
        public IQBBaseRef ItemRef { get { return Ref("ItemRef"); } }
        public IQBStringType Desc { get { return Str("Desc"); } }
        public IQBQuanType Quantity { get { return Amt("Quantity"); } }
        public IQBStringType UnitOfMeasure { get { return Str("UnitOfMeasure"); } }
        public IORRatePriceLevel ORRatePriceLevel { get { return new IORRatePriceLevel(E); } }
        public IQBAmountType Amount { get { return Amt("Amount"); } }
        public IQBAmountType TaxAmount { get { return Amt("TaxAmount"); } }
        public IQBBaseRef ClassRef { get { return Ref("ClassRef"); } }
        public IQBBaseRef SalesTaxCodeRef { get { return Ref("SalesTaxCodeRef"); } }
        public IQBStringType Other1 { get { return Str("Other1"); } }
        public IQBStringType Other2 { get { return Str("Other2"); } }
    }

    /// <summary>A group line of an add request (an item group and its quantity).</summary>
    public partial class QBLineGroupAdd : QBRequestPart
    {
        internal QBLineGroupAdd(XElement e) : base(e) { }
        public IQBBaseRef ItemGroupRef { get { return Ref("ItemGroupRef"); } }
        public IQBQuanType Quantity { get { return Amt("Quantity"); } }
        public IQBStringType UnitOfMeasure { get { return Str("UnitOfMeasure"); } }
    }

    public partial class IInvoiceLineAdd : QBLineAdd { internal IInvoiceLineAdd(XElement e) : base(e) { } }
    public partial class ISalesOrderLineAdd : QBLineAdd { internal ISalesOrderLineAdd(XElement e) : base(e) { } }
    public partial class ISalesReceiptLineAdd : QBLineAdd { internal ISalesReceiptLineAdd(XElement e) : base(e) { } }
    public partial class ICreditMemoLineAdd : QBLineAdd { internal ICreditMemoLineAdd(XElement e) : base(e) { } }
    public partial class IPurchaseOrderLineAdd : QBLineAdd
    {
        internal IPurchaseOrderLineAdd(XElement e) : base(e) { }
        public IQBPriceType Rate { get { return Amt("Rate"); } }
    }
    public partial class IEstimateLineAdd : QBLineAdd
    {
        internal IEstimateLineAdd(XElement e) : base(e) { }
        public IORRateAdd ORRate { get { return new IORRateAdd(E); } }
        public IORMarkupRate ORMarkupRate { get { return new IORMarkupRate(E); } }
    }

    public partial class IInvoiceLineGroupAdd : QBLineGroupAdd { internal IInvoiceLineGroupAdd(XElement e) : base(e) { } }
    public partial class ISalesOrderLineGroupAdd : QBLineGroupAdd { internal ISalesOrderLineGroupAdd(XElement e) : base(e) { } }
    public partial class ISalesReceiptLineGroupAdd : QBLineGroupAdd { internal ISalesReceiptLineGroupAdd(XElement e) : base(e) { } }
    public partial class IEstimateLineGroupAdd : QBLineGroupAdd { internal IEstimateLineGroupAdd(XElement e) : base(e) { } }
    public partial class ICreditMemoLineGroupAdd : QBLineGroupAdd { internal ICreditMemoLineGroupAdd(XElement e) : base(e) { } }
    public partial class IPurchaseOrderLineGroupAdd : QBLineGroupAdd { internal IPurchaseOrderLineGroupAdd(XElement e) : base(e) { } }

    /// <summary>One appended line of an add request: reaching the line or the group line makes it.</summary>
    public partial class QBORLineAdd
    {
        private readonly XElement owner;
        private XElement line;

        internal QBORLineAdd(XElement owner)
        {
            this.owner = owner;
        }

        internal T Line<T>(string name, Func<XElement, T> make)
        {
            if (line == null)
            {
                line = new XElement(name);
                owner.Add(line);
            }
            return make(line);
        }
    }

    public partial class IORInvoiceLineAdd : QBORLineAdd
    {
        internal IORInvoiceLineAdd(XElement owner) : base(owner) { }
        public IInvoiceLineAdd InvoiceLineAdd { get { return Line("InvoiceLineAdd", e => new IInvoiceLineAdd(e)); } }
        public IInvoiceLineGroupAdd InvoiceLineGroupAdd { get { return Line("InvoiceLineGroupAdd", e => new IInvoiceLineGroupAdd(e)); } }
    }

    public partial class IORSalesOrderLineAdd : QBORLineAdd
    {
        internal IORSalesOrderLineAdd(XElement owner) : base(owner) { }
        public ISalesOrderLineAdd SalesOrderLineAdd { get { return Line("SalesOrderLineAdd", e => new ISalesOrderLineAdd(e)); } }
        public ISalesOrderLineGroupAdd SalesOrderLineGroupAdd { get { return Line("SalesOrderLineGroupAdd", e => new ISalesOrderLineGroupAdd(e)); } }
    }

    public partial class IORSalesReceiptLineAdd : QBORLineAdd
    {
        internal IORSalesReceiptLineAdd(XElement owner) : base(owner) { }
        public ISalesReceiptLineAdd SalesReceiptLineAdd { get { return Line("SalesReceiptLineAdd", e => new ISalesReceiptLineAdd(e)); } }
        public ISalesReceiptLineGroupAdd SalesReceiptLineGroupAdd { get { return Line("SalesReceiptLineGroupAdd", e => new ISalesReceiptLineGroupAdd(e)); } }
    }

    public partial class IOREstimateLineAdd : QBORLineAdd
    {
        internal IOREstimateLineAdd(XElement owner) : base(owner) { }
        public IEstimateLineAdd EstimateLineAdd { get { return Line("EstimateLineAdd", e => new IEstimateLineAdd(e)); } }
        public IEstimateLineGroupAdd EstimateLineGroupAdd { get { return Line("EstimateLineGroupAdd", e => new IEstimateLineGroupAdd(e)); } }
    }

    public partial class IORCreditMemoLineAdd : QBORLineAdd
    {
        internal IORCreditMemoLineAdd(XElement owner) : base(owner) { }
        public ICreditMemoLineAdd CreditMemoLineAdd { get { return Line("CreditMemoLineAdd", e => new ICreditMemoLineAdd(e)); } }
        public ICreditMemoLineGroupAdd CreditMemoLineGroupAdd { get { return Line("CreditMemoLineGroupAdd", e => new ICreditMemoLineGroupAdd(e)); } }
    }

    public partial class IORPurchaseOrderLineAdd : QBORLineAdd
    {
        internal IORPurchaseOrderLineAdd(XElement owner) : base(owner) { }
        public IPurchaseOrderLineAdd PurchaseOrderLineAdd { get { return Line("PurchaseOrderLineAdd", e => new IPurchaseOrderLineAdd(e)); } }
        public IPurchaseOrderLineGroupAdd PurchaseOrderLineGroupAdd { get { return Line("PurchaseOrderLineGroupAdd", e => new IPurchaseOrderLineGroupAdd(e)); } }
    }

    /// <summary>The line list of an add request: Append adds one line.</summary>
    public partial class QBLineAddList<T>
    {
        private readonly XElement owner;
        private readonly Func<XElement, T> make;
        private readonly List<T> lines = new List<T>();

        internal QBLineAddList(XElement owner, Func<XElement, T> make)
        {
            this.owner = owner;
            this.make = make;
        }

        public T Append()
        {
            T line = make(owner);
            lines.Add(line);
            return line;
        }

        /// <summary>
        /// Counts the request body's child elements whose name contains "Line", so an appended
        /// entry is counted only once its line or group line has been reached and the element
        /// exists; QBFC's list Count gives the number of entries appended.
        /// </summary>
        public int Count { get { return owner.Elements().Count(e => e.Name.LocalName.Contains("Line")); } }
    }

    public partial class IORInvoiceLineAddList : QBLineAddList<IORInvoiceLineAdd> { internal IORInvoiceLineAddList(XElement e) : base(e, o => new IORInvoiceLineAdd(o)) { } }
    public partial class IORSalesOrderLineAddList : QBLineAddList<IORSalesOrderLineAdd> { internal IORSalesOrderLineAddList(XElement e) : base(e, o => new IORSalesOrderLineAdd(o)) { } }
    public partial class IORSalesReceiptLineAddList : QBLineAddList<IORSalesReceiptLineAdd> { internal IORSalesReceiptLineAddList(XElement e) : base(e, o => new IORSalesReceiptLineAdd(o)) { } }
    public partial class IOREstimateLineAddList : QBLineAddList<IOREstimateLineAdd> { internal IOREstimateLineAddList(XElement e) : base(e, o => new IOREstimateLineAdd(o)) { } }
    public partial class IORCreditMemoLineAddList : QBLineAddList<IORCreditMemoLineAdd> { internal IORCreditMemoLineAddList(XElement e) : base(e, o => new IORCreditMemoLineAdd(o)) { } }
    public partial class IORPurchaseOrderLineAddList : QBLineAddList<IORPurchaseOrderLineAdd> { internal IORPurchaseOrderLineAddList(XElement e) : base(e, o => new IORPurchaseOrderLineAdd(o)) { } }

    /// <summary>The header of a sales transaction add request.</summary>
    public partial class QBSalesTxnAdd : QBRequestPart
    {
        internal QBSalesTxnAdd(XElement rq, string body) : base(Body(rq, body)) { }
        public IQBBaseRef CustomerRef { get { return Ref("CustomerRef"); } }
        public IQBBaseRef ClassRef { get { return Ref("ClassRef"); } }
        public IQBBaseRef TemplateRef { get { return Ref("TemplateRef"); } }
        public IQBDateType TxnDate { get { return Date("TxnDate"); } }
        public IQBStringType RefNumber { get { return Str("RefNumber"); } }
        public IAddress BillAddress { get { return Addr("BillAddress"); } }
        public IAddress ShipAddress { get { return Addr("ShipAddress"); } }
        public IQBStringType PONumber { get { return Str("PONumber"); } }
        public IQBBaseRef TermsRef { get { return Ref("TermsRef"); } }
        public IQBDateType DueDate { get { return Date("DueDate"); } }
        public IQBBaseRef SalesRepRef { get { return Ref("SalesRepRef"); } }
        public IQBStringType FOB { get { return Str("FOB"); } }
        public IQBDateType ShipDate { get { return Date("ShipDate"); } }
        public IQBBaseRef ShipMethodRef { get { return Ref("ShipMethodRef"); } }
        public IQBBaseRef ItemSalesTaxRef { get { return Ref("ItemSalesTaxRef"); } }
        public IQBStringType Memo { get { return Str("Memo"); } }
        public IQBBaseRef CustomerMsgRef { get { return Ref("CustomerMsgRef"); } }
        public IQBBoolType IsToBePrinted { get { return Bool("IsToBePrinted"); } }
        public IQBBoolType IsToBeEmailed { get { return Bool("IsToBeEmailed"); } }
        public IQBBaseRef CustomerSalesTaxCodeRef { get { return Ref("CustomerSalesTaxCodeRef"); } }
        public IQBStringType Other { get { return Str("Other"); } }
    }

    public partial class IInvoiceAdd : QBSalesTxnAdd
    {
        internal IInvoiceAdd(XElement rq, string body) : base(rq, body) { }
        public IQBBoolType IsPending { get { return Bool("IsPending"); } }
        public IORInvoiceLineAddList ORInvoiceLineAddList { get { return new IORInvoiceLineAddList(E); } }
    }

    public partial class ISalesOrderAdd : QBSalesTxnAdd
    {
        internal ISalesOrderAdd(XElement rq, string body) : base(rq, body) { }
        public IORSalesOrderLineAddList ORSalesOrderLineAddList { get { return new IORSalesOrderLineAddList(E); } }
    }

    public partial class ISalesReceiptAdd : QBSalesTxnAdd
    {
        internal ISalesReceiptAdd(XElement rq, string body) : base(rq, body) { }
        public IQBBoolType IsPending { get { return Bool("IsPending"); } }
        public IORSalesReceiptLineAddList ORSalesReceiptLineAddList { get { return new IORSalesReceiptLineAddList(E); } }
    }

    public partial class IEstimateAdd : QBSalesTxnAdd
    {
        internal IEstimateAdd(XElement rq, string body) : base(rq, body) { }
        public IQBBoolType IsActive { get { return Bool("IsActive"); } }
        public IOREstimateLineAddList OREstimateLineAddList { get { return new IOREstimateLineAddList(E); } }
    }

    public partial class ICreditMemoAdd : QBSalesTxnAdd
    {
        internal ICreditMemoAdd(XElement rq, string body) : base(rq, body) { }
        public IQBBoolType IsPending { get { return Bool("IsPending"); } }
        public IORCreditMemoLineAddList ORCreditMemoLineAddList { get { return new IORCreditMemoLineAddList(E); } }
    }

    public partial class IPurchaseOrderAdd : QBRequestPart
    {
        internal IPurchaseOrderAdd(XElement rq, string body) : base(Body(rq, body)) { }
        public IQBBaseRef VendorRef { get { return Ref("VendorRef"); } }
        public IQBBaseRef ClassRef { get { return Ref("ClassRef"); } }
        public IQBBaseRef ShipToEntityRef { get { return Ref("ShipToEntityRef"); } }
        public IQBDateType TxnDate { get { return Date("TxnDate"); } }
        public IQBStringType RefNumber { get { return Str("RefNumber"); } }
        public IAddress VendorAddress { get { return Addr("VendorAddress"); } }
        public IAddress ShipAddress { get { return Addr("ShipAddress"); } }
        public IQBBaseRef TermsRef { get { return Ref("TermsRef"); } }
        public IQBDateType DueDate { get { return Date("DueDate"); } }
        public IQBDateType ExpectedDate { get { return Date("ExpectedDate"); } }
        public IQBStringType Memo { get { return Str("Memo"); } }
        public IQBStringType Other1 { get { return Str("Other1"); } }
        public IORPurchaseOrderLineAddList ORPurchaseOrderLineAddList { get { return new IORPurchaseOrderLineAddList(E); } }
    }

    /// <summary>The fields of a customer or vendor add/mod request.</summary>
    public partial class QBEntityRequest : QBRequestPart
    {
        internal QBEntityRequest(XElement rq, string body) : base(Body(rq, body)) { }
        public IQBStringType Name { get { return Str("Name"); } }
        public IQBBoolType IsActive { get { return Bool("IsActive"); } }
        public IQBStringType CompanyName { get { return Str("CompanyName"); } }
        public IQBStringType Salutation { get { return Str("Salutation"); } }
        public IQBStringType FirstName { get { return Str("FirstName"); } }
        public IQBStringType MiddleName { get { return Str("MiddleName"); } }
        public IQBStringType LastName { get { return Str("LastName"); } }
        public IQBStringType Phone { get { return Str("Phone"); } }
        public IQBStringType AltPhone { get { return Str("AltPhone"); } }
        public IQBStringType Fax { get { return Str("Fax"); } }
        public IQBStringType Email { get { return Str("Email"); } }
        public IQBStringType Contact { get { return Str("Contact"); } }
        public IQBStringType AltContact { get { return Str("AltContact"); } }
        public IQBBaseRef TermsRef { get { return Ref("TermsRef"); } }
        public IQBStringType AccountNumber { get { return Str("AccountNumber"); } }
        public IQBAmountType CreditLimit { get { return Amt("CreditLimit"); } }
        public IQBStringType Notes { get { return Str("Notes"); } }
    }

    public partial class ICustomerAdd : QBEntityRequest
    {
        internal ICustomerAdd(XElement rq, string body) : base(rq, body) { }
        public IQBBaseRef ParentRef { get { return Ref("ParentRef"); } }
        public IAddress BillAddress { get { return Addr("BillAddress"); } }
        public IAddress ShipAddress { get { return Addr("ShipAddress"); } }
        public IQBBaseRef CustomerTypeRef { get { return Ref("CustomerTypeRef"); } }
        public IQBBaseRef SalesRepRef { get { return Ref("SalesRepRef"); } }
        public IQBAmountType OpenBalance { get { return Amt("OpenBalance"); } }
        public IQBDateType OpenBalanceDate { get { return Date("OpenBalanceDate"); } }
        public IQBStringType JobDesc { get { return Str("JobDesc"); } }
        public IQBBaseRef JobTypeRef { get { return Ref("JobTypeRef"); } }
        public IQBEnumType<ENJobStatus> JobStatus { get { return Enum<ENJobStatus>("JobStatus"); } }
        public IQBDateType JobStartDate { get { return Date("JobStartDate"); } }
        public IQBDateType JobProjectedEndDate { get { return Date("JobProjectedEndDate"); } }
    }

    public partial class ICustomerMod : ICustomerAdd
    {
        internal ICustomerMod(XElement rq, string body) : base(rq, body) { }
        public IQBIdType ListID { get { return Id("ListID"); } }
        public IQBStringType EditSequence { get { return Str("EditSequence"); } }
    }

    public partial class IVendorAdd : QBEntityRequest
    {
        internal IVendorAdd(XElement rq, string body) : base(rq, body) { }
        public IAddress VendorAddress { get { return Addr("VendorAddress"); } }
        public IQBBaseRef VendorTypeRef { get { return Ref("VendorTypeRef"); } }
        public IQBStringType NameOnCheck { get { return Str("NameOnCheck"); } }
    }

    /// <summary>A custom field (DataExt) value to set on a list entry or a transaction.</summary>
    public partial class IDataExtMod : QBRequestPart
    {
        internal IDataExtMod(XElement rq, string body) : base(Body(rq, body)) { }
        public IQBGUIDType OwnerID { get { return Str("OwnerID"); } }
        public IQBStringType DataExtName { get { return Str("DataExtName"); } }
        public IORListTxn ORListTxn { get { return new IORListTxn(E); } }
        public IQBStringType DataExtValue { get { return Str("DataExtValue"); } }
    }

    public partial class IORListTxn : QBRequestPart
    {
        internal IORListTxn(XElement e) : base(e) { }
        public IListDataExt ListDataExt { get { return new IListDataExt(E); } }
        public ITxnDataExt TxnDataExt { get { return new ITxnDataExt(E); } }
    }

    public partial class IListDataExt : QBRequestPart
    {
        internal IListDataExt(XElement e) : base(e) { }
        public IQBENListDataExtTypeType ListDataExtType { get { return Enum<ENListDataExtType>("ListDataExtType"); } }
        public IQBBaseRef ListObjRef { get { return Ref("ListObjRef"); } }
    }

    public partial class ITxnDataExt : QBRequestPart
    {
        internal ITxnDataExt(XElement e) : base(e) { }
        public IQBIdType TxnID { get { return Id("TxnID"); } }
    }

    /// <summary>Opens QuickBooks' window for a new transaction (acknowledged, changes nothing).</summary>
    public partial class ITxnDisplayAdd : QBRequestPart
    {
        internal ITxnDisplayAdd(XElement rq) : base(rq) { }
        public IQBENTxnDisplayAddTypeType TxnDisplayAddType { get { return Enum<ENTxnDisplayAddType>("TxnDisplayAddType"); } }
        public IQBBaseRef EntityRef { get { return Ref("EntityRef"); } }
    }

    /// <summary>Opens QuickBooks' window on a transaction (acknowledged, changes nothing).</summary>
    public partial class ITxnDisplayMod : QBRequestPart
    {
        internal ITxnDisplayMod(XElement rq) : base(rq) { }
        public IQBENTxnDisplayModTypeType TxnDisplayModType { get { return Enum<ENTxnDisplayModType>("TxnDisplayModType"); } }
        public IQBIdType TxnID { get { return Id("TxnID"); } }
    }

    /// <summary>Opens QuickBooks' window on a list entry (acknowledged, changes nothing).</summary>
    public partial class IListDisplayMod : QBRequestPart
    {
        internal IListDisplayMod(XElement rq) : base(rq) { }
        public IQBENListDisplayModTypeType ListDisplayModType { get { return Enum<ENListDisplayModType>("ListDisplayModType"); } }
        public IQBIdType ListID { get { return Id("ListID"); } }
    }

    /// <summary>A list query of the plug-in: by ListID or FullName, or a filter.</summary>
    public partial class QBPlugInListQuery : QBListQuery
    {
        internal QBPlugInListQuery(XElement rq) : base(rq) { }
        public IORListQuery ORListQuery { get { return new IORListQuery(Rq); } }
    }

    public partial class ITermsQuery : QBPlugInListQuery { internal ITermsQuery(XElement rq) : base(rq) { } }
    public partial class ISalesRepQuery : QBPlugInListQuery { internal ISalesRepQuery(XElement rq) : base(rq) { } }
    public partial class IClassQuery : QBPlugInListQuery { internal IClassQuery(XElement rq) : base(rq) { } }
    public partial class ICustomerMsgQuery : QBPlugInListQuery { internal ICustomerMsgQuery(XElement rq) : base(rq) { } }
    public partial class IItemSalesTaxQuery : QBPlugInListQuery { internal IItemSalesTaxQuery(XElement rq) : base(rq) { } }
    public partial class IHostQuery : QBListQuery { internal IHostQuery(XElement rq) : base(rq) { } }

    /// <summary>The list filter under its customer and vendor names (the same filter as the service's);
    /// through these names the fields have QBFC's value types.</summary>
    public partial interface ICustomerListFilter
    {
        IQBENActiveStatusType ActiveStatus { get; }
        IQBDateTimeType FromModifiedDate { get; }
        IQBDateTimeType ToModifiedDate { get; }
        IQBIntType MaxReturned { get; }
        IORNameFilter ORNameFilter { get; }
    }

    public partial interface IVendorListFilter : ICustomerListFilter
    {
    }

    public partial class IListFilter : IVendorListFilter
    {
        private XElement Field(string name) { return QBRequestPart.Body(rq, name); }
        IQBENActiveStatusType ICustomerListFilter.ActiveStatus { get { return new IQBEnumType<ENActiveStatus>(Field("ActiveStatus"), "as"); } }
        IQBDateTimeType ICustomerListFilter.FromModifiedDate { get { return new IQBDateTimeType(Field("FromModifiedDate")); } }
        IQBDateTimeType ICustomerListFilter.ToModifiedDate { get { return new IQBDateTimeType(Field("ToModifiedDate")); } }
        IQBIntType ICustomerListFilter.MaxReturned { get { return new IQBIntType(Field("MaxReturned")); } }
        public IORNameFilter ORNameFilter { get { return new IORNameFilter(rq); } }
    }

    /// <summary>The list query under its customer and vendor names.</summary>
    public partial interface IORCustomerListQuery
    {
        IBSTRList ListIDList { get; }
        IBSTRList FullNameList { get; }
        ICustomerListFilter CustomerListFilter { get; }
    }

    public partial interface IORVendorListQuery
    {
        IBSTRList ListIDList { get; }
        IBSTRList FullNameList { get; }
        IVendorListFilter VendorListFilter { get; }
    }

    public partial class IORListQuery : IORCustomerListQuery, IORVendorListQuery
    {
        public IBSTRList FullNameList { get { return new IBSTRList(rq, "FullName"); } }
        ICustomerListFilter IORCustomerListQuery.CustomerListFilter { get { return CustomerListFilter; } }
        IVendorListFilter IORVendorListQuery.VendorListFilter { get { return VendorListFilter; } }
    }

    /// <summary>A name filter (NameFilter: match criterion and name; NameRangeFilter: from/to names).</summary>
    public partial class IORNameFilter : QBRequestPart
    {
        internal IORNameFilter(XElement rq) : base(rq) { }
        public INameFilter NameFilter { get { return new INameFilter(Field("NameFilter")); } }
        public INameRangeFilter NameRangeFilter { get { return new INameRangeFilter(Field("NameRangeFilter")); } }
    }

    public partial class INameFilter : QBRequestPart
    {
        internal INameFilter(XElement e) : base(e) { }
        public IQBENMatchCriterionType MatchCriterion { get { return Enum<ENMatchCriterion>("MatchCriterion"); } }
        public IQBStringType Name { get { return Str("Name"); } }
    }

    public partial class INameRangeFilter : QBRequestPart
    {
        internal INameRangeFilter(XElement e) : base(e) { }
        public IQBStringType FromName { get { return Str("FromName"); } }
        public IQBStringType ToName { get { return Str("ToName"); } }
    }

    public partial class IBSTRList
    {
        public string GetAt(int index) { return owner.Elements(name).ElementAt(index).Value; }
    }

    /// <summary>A list of ids of a request (OwnerIDList of a query): the same list as IBSTRList.</summary>
    public partial interface IGUIDList
    {
        void Add(string value);
        int Count { get; }
        string GetAt(int index);
    }

    public partial class IBSTRList : IGUIDList
    {
    }
}
