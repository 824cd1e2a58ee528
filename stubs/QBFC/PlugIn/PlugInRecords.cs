// Stand-in for QuickBooks' QBFC 8 interop (Keystroke.InteropQBFC8): the returned records the Act!
// plug-in (003) reads beyond the service's (terms, sales reps, classes, customer messages, sales-tax
// and payment items, the host, custom-field definitions) and the fields it reads on the service's
// records. As there, each property reads the child element of its name of the record's *Ret element.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Keystroke.InteropQBFC8
{
    public enum ENORTermsRet { ortrStandardTermsRet, ortrDateDrivenTermsRet }

    public enum ENListDisplayModType { ldmtCustomer, ldmtVendor, ldmtEdit }

    public enum ENDeliveryMethod { dmPrint, dmFax, dmEmail }

    /// <summary>The kinds of entry a custom field is assigned to, named as the definitions hold them.</summary>
    public enum ENAssignToObject { Account, Customer, Employee, OtherName, Vendor, Item, Txn }

    /// <summary>Reads an item kind as QBFC's interop spells it ("ItemServiceRet" for the string form).</summary>
    public static partial class QBEnumText
    {
        /// <summary>The record's element name (ortItemServiceRet gives "ItemServiceRet").</summary>
        public static string GetValue(this ENORItemRet value)
        {
            string name = value.ToString();
            return name.StartsWith("ort", System.StringComparison.Ordinal) ? name.Substring(3) : name;
        }
    }

    public partial class IORItemRet
    {
        /// <summary>The kind as orirItemXxxRet.</summary>
        public ENORItemRet ortype { get { return (ENORItemRet)System.Enum.Parse(typeof(ENORItemRet), "orir" + E.Name.LocalName); } }
        /// <summary>The kind as ortItemXxxRet; GetValue() gives the element name.</summary>
        public ENORItemRet ItemRetType { get { return (ENORItemRet)System.Enum.Parse(typeof(ENORItemRet), "ort" + E.Name.LocalName); } }
        /// <summary>The kind as ltItemXxxRet.</summary>
        public string ORListElementType { get { return "lt" + E.Name.LocalName; } }
        public IItemPaymentRet ItemPaymentRet { get { return E.Name.LocalName == "ItemPaymentRet" ? new IItemPaymentRet(E) : null; } }
        public IItemSalesTaxRet ItemSalesTaxRet { get { return E.Name.LocalName == "ItemSalesTaxRet" ? new IItemSalesTaxRet(E) : null; } }
        public IItemSalesTaxGroupRet ItemSalesTaxGroupRet { get { return E.Name.LocalName == "ItemSalesTaxGroupRet" ? new IItemSalesTaxGroupRet(E) : null; } }
    }

    /// <summary>The fields every list entry has.</summary>
    public partial class QBListRet : QBElement
    {
        internal QBListRet(XElement e) : base(e) { }
        public IQBIdType ListID { get { return Id("ListID"); } }
        public IQBStringType Name { get { return Str("Name"); } }
        /// <summary>
        /// Where the record holds no FullName element, this stub gives its Name instead; QBFC gives
        /// null for a field the response does not hold.
        /// </summary>
        public IQBStringType FullName { get { return Str("FullName") ?? Str("Name"); } }
        public IQBBoolType IsActive { get { return Bool("IsActive"); } }
        public IQBStringType EditSequence { get { return Str("EditSequence"); } }
        public IQBDateTimeType TimeModified { get { return DateTime("TimeModified"); } }
    }

    public partial class IItemPaymentRet : QBListRet
    {
        internal IItemPaymentRet(XElement e) : base(e) { }
        public IQBStringType ItemDesc { get { return Str("ItemDesc"); } }
    }

    public partial class IItemSalesTaxRet : QBListRet
    {
        internal IItemSalesTaxRet(XElement e) : base(e) { }
        public IQBStringType ItemDesc { get { return Str("ItemDesc"); } }
        public IQBPercentType TaxRate { get { return Amt("TaxRate"); } }
        public IQBBaseRef TaxVendorRef { get { return Ref("TaxVendorRef"); } }
    }

    public partial class IItemSalesTaxGroupRet : QBListRet
    {
        internal IItemSalesTaxGroupRet(XElement e) : base(e) { }
        public IQBStringType ItemDesc { get { return Str("ItemDesc"); } }
    }

    public partial class IClassRet : QBListRet
    {
        internal IClassRet(XElement e) : base(e) { }
        public IQBBaseRef ParentRef { get { return Ref("ParentRef"); } }
    }

    public partial class ICustomerMsgRet : QBListRet
    {
        internal ICustomerMsgRet(XElement e) : base(e) { }
    }

    public partial class ISalesRepRet : QBListRet
    {
        internal ISalesRepRet(XElement e) : base(e) { }
        public IQBStringType Initial { get { return Str("Initial"); } }
        public IQBBaseRef SalesRepEntityRef { get { return Ref("SalesRepEntityRef"); } }
    }

    public partial class IStandardTermsRet : QBListRet
    {
        internal IStandardTermsRet(XElement e) : base(e) { }
        public IQBIntType StdDueDays { get { return Int("StdDueDays"); } }
        public IQBIntType StdDiscountDays { get { return Int("StdDiscountDays"); } }
        public IQBPercentType DiscountPct { get { return Amt("DiscountPct"); } }
    }

    public partial class IDateDrivenTermsRet : QBListRet
    {
        internal IDateDrivenTermsRet(XElement e) : base(e) { }
        public IQBIntType DayOfMonthDue { get { return Int("DayOfMonthDue"); } }
        public IQBIntType DueNextMonthDays { get { return Int("DueNextMonthDays"); } }
        public IQBPercentType DiscountPct { get { return Amt("DiscountPct"); } }
    }

    /// <summary>A terms entry: standard (due in n days) or date-driven; ortype says which.</summary>
    public partial class IORTermsRet : QBElement
    {
        internal IORTermsRet(XElement e) : base(e) { }
        public ENORTermsRet ortPTermsRetType { get { return ortype; } }
        public ENORTermsRet ortype { get { return E.Name.LocalName == "DateDrivenTermsRet" ? ENORTermsRet.ortrDateDrivenTermsRet : ENORTermsRet.ortrStandardTermsRet; } }
        public IStandardTermsRet StandardTermsRet { get { return E.Name.LocalName == "StandardTermsRet" ? new IStandardTermsRet(E) : null; } }
        public IDateDrivenTermsRet DateDrivenTermsRet { get { return E.Name.LocalName == "DateDrivenTermsRet" ? new IDateDrivenTermsRet(E) : null; } }
    }

    /// <summary>QuickBooks itself: its product and the qbXML versions it takes.</summary>
    public partial class IHostRet : QBElement
    {
        internal IHostRet(XElement e) : base(e) { }
        public IQBStringType ProductName { get { return Str("ProductName"); } }
        public IQBStringType MajorVersion { get { return Str("MajorVersion"); } }
        public IQBStringType MinorVersion { get { return Str("MinorVersion"); } }
        public IQBStringType Country { get { return Str("Country"); } }
        public IBSTRList SupportedQBXMLVersionList { get { return new IBSTRList(E, "SupportedQBXMLVersion"); } }
    }

    /// <summary>A custom-field definition: its owner, name, type and the kinds of entry it is on.</summary>
    public partial class IDataExtDefRet : QBElement
    {
        internal IDataExtDefRet(XElement e) : base(e) { }
        public IQBStringType OwnerID { get { return Str("OwnerID"); } }
        public IQBStringType DataExtName { get { return Str("DataExtName"); } }
        public IQBStringType DataExtType { get { return Str("DataExtType"); } }
        public IENAssignToObjectList AssignToObjectList { get { return new IENAssignToObjectList(E.Elements("AssignToObject").Select(a => (ENAssignToObject)System.Enum.Parse(typeof(ENAssignToObject), a.Value)).ToList()); } }
    }

    public partial class IENAssignToObjectList : QBList<ENAssignToObject> { internal IENAssignToObjectList(List<ENAssignToObject> items) : base(items) { } }
    public partial class IDataExtDefRetList : QBList<IDataExtDefRet> { internal IDataExtDefRetList(List<IDataExtDefRet> items) : base(items) { } }
    public partial class IItemSalesTaxRetList : QBList<IItemSalesTaxRet> { internal IItemSalesTaxRetList(List<IItemSalesTaxRet> items) : base(items) { } }
    public partial class IClassRetList : QBList<IClassRet> { internal IClassRetList(List<IClassRet> items) : base(items) { } }
    public partial class ICustomerMsgRetList : QBList<ICustomerMsgRet> { internal ICustomerMsgRetList(List<ICustomerMsgRet> items) : base(items) { } }
    public partial class ISalesRepRetList : QBList<ISalesRepRet> { internal ISalesRepRetList(List<ISalesRepRet> items) : base(items) { } }
    public partial class IORTermsRetList : QBList<IORTermsRet> { internal IORTermsRetList(List<IORTermsRet> items) : base(items) { } }

    public partial class ICustomerRet
    {
        /// <summary>
        /// As on list entries, a customer record without a FullName element gives its Name here
        /// rather than null as in QBFC.
        /// </summary>
        public IQBStringType FullName { get { return Str("FullName") ?? Str("Name"); } }
        public IQBBoolType IsActive { get { return Bool("IsActive"); } }
        public IQBStringType EditSequence { get { return Str("EditSequence"); } }
        public IQBStringType AltContact { get { return Str("AltContact"); } }
        public IQBAmountType Balance { get { return Amt("Balance"); } }
        public IQBEnumType<ENDeliveryMethod> DeliveryMethod { get { return Enum<ENDeliveryMethod>("DeliveryMethod", "dm"); } }
        public IAddress ShipAddress { get { return Addr("ShipAddress"); } }
    }

    public partial class IVendorRet
    {
        public IQBStringType CompanyName { get { return Str("CompanyName"); } }
        public IQBStringType Contact { get { return Str("Contact"); } }
        public IQBStringType Phone { get { return Str("Phone"); } }
        public IQBStringType AltPhone { get { return Str("AltPhone"); } }
        public IQBStringType Fax { get { return Str("Fax"); } }
        public IQBStringType Email { get { return Str("Email"); } }
        public IAddress VendorAddress { get { return Addr("VendorAddress"); } }
        public IQBStringType EditSequence { get { return Str("EditSequence"); } }
    }

    public partial class ICreditMemoRet { public IQBBoolType IsPending { get { return Bool("IsPending"); } } }
    public partial class ISalesOrderRet { public IQBBoolType IsActive { get { return Bool("IsActive"); } } }

    public partial class ISalesReceiptRet
    {
        public IAddress BillAddress { get { return Addr("BillAddress"); } }
        public IAddress ShipAddress { get { return Addr("ShipAddress"); } }
    }

    public partial class IItemServiceRet
    {
        public IQBIdType ListID { get { return Id("ListID"); } }
        public IQBStringType Name { get { return Str("Name"); } }
        public IQBBaseRef SalesTaxCodeRef { get { return Ref("SalesTaxCodeRef"); } }
    }

    public partial class IItemNonInventoryRet
    {
        public IQBIdType ListID { get { return Id("ListID"); } }
        public IQBStringType Name { get { return Str("Name"); } }
        public IQBBaseRef SalesTaxCodeRef { get { return Ref("SalesTaxCodeRef"); } }
    }

    public partial class IItemInventoryRet
    {
        public IQBIdType ListID { get { return Id("ListID"); } }
        public IQBStringType Name { get { return Str("Name"); } }
        public IQBBaseRef SalesTaxCodeRef { get { return Ref("SalesTaxCodeRef"); } }
    }

    public partial class IItemOtherChargeRet
    {
        public IQBIdType ListID { get { return Id("ListID"); } }
        public IQBStringType Name { get { return Str("Name"); } }
        public IQBBaseRef SalesTaxCodeRef { get { return Ref("SalesTaxCodeRef"); } }
    }

    public partial class IItemDiscountRet
    {
        public IQBIdType ListID { get { return Id("ListID"); } }
        public IQBStringType Name { get { return Str("Name"); } }
    }

    public partial class IItemGroupRet { public IQBIdType ListID { get { return Id("ListID"); } } }
    public partial class IItemInventoryAssemblyRet { public IQBIdType ListID { get { return Id("ListID"); } } }
    public partial class IItemSubtotalRet { public IQBIdType ListID { get { return Id("ListID"); } } }

    /// <summary>An address block (ShipAddressBlock): the address lines, as the address it is.</summary>
    public partial interface IAddressBlock
    {
        IQBStringType Addr1 { get; }
        IQBStringType Addr2 { get; }
        IQBStringType Addr3 { get; }
        IQBStringType Addr4 { get; }
        IQBStringType Addr5 { get; }
    }

    public partial class IAddress : IAddressBlock
    {
    }

    public partial class IResponse
    {
        /// <summary>The response's type (the same as Type).</summary>
        public IQBENResponseTypeType ResponseType { get { return Type; } }
    }
}
