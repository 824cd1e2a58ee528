// Stand-in for QuickBooks' QBFC 8 interop (Keystroke.InteropQBFC8): the either-or parts of an item
// or line (sales-and-purchase or sales-or-purchase block, price or percent, rate or percent), each
// reading the elements of the record that hold that part.
using System.Xml.Linq;

namespace Keystroke.InteropQBFC8
{
    public partial class IORSalesPurchase : QBElement
    {
        internal IORSalesPurchase(XElement e) : base(e) { }
        public ISalesAndPurchase SalesAndPurchase { get { return Obj("SalesAndPurchase", c => new ISalesAndPurchase(c)); } }
        public ISalesOrPurchase SalesOrPurchase { get { return Obj("SalesOrPurchase", c => new ISalesOrPurchase(c)); } }
    }

    public partial class ISalesAndPurchase : QBElement
    {
        internal ISalesAndPurchase(XElement e) : base(e) { }
        public IQBStringType SalesDesc { get { return Str("SalesDesc"); } }
        public IQBAmountType SalesPrice { get { return Amt("SalesPrice"); } }
        public IQBStringType PurchaseDesc { get { return Str("PurchaseDesc"); } }
        public IQBAmountType PurchaseCost { get { return Amt("PurchaseCost"); } }
        public IQBBaseRef ExpenseAccountRef { get { return Ref("ExpenseAccountRef"); } }
    }

    public partial class ISalesOrPurchase : QBElement
    {
        internal ISalesOrPurchase(XElement e) : base(e) { }
        public IQBStringType Desc { get { return Str("Desc"); } }
        public IORPrice ORPrice { get { return new IORPrice(E); } }
        public IQBBaseRef AccountRef { get { return Ref("AccountRef"); } }
    }

    public partial class IORPrice : QBElement
    {
        internal IORPrice(XElement e) : base(e) { }
        public IQBAmountType Price { get { return Amt("Price"); } }
        public IQBAmountType PricePercent { get { return Amt("PricePercent"); } }
    }

    public partial class IORRate : QBElement
    {
        internal IORRate(XElement e) : base(e) { }
        public IQBAmountType Rate { get { return Amt("Rate"); } }
        public IQBAmountType RatePercent { get { return Amt("RatePercent"); } }
    }

    public partial class IORDiscountRate : QBElement
    {
        internal IORDiscountRate(XElement e) : base(e) { }
        public IQBAmountType DiscountRate { get { return Amt("DiscountRate"); } }
        public IQBAmountType DiscountRatePercent { get { return Amt("DiscountRatePercent"); } }
    }
}

namespace Keystroke.InteropQBFC8
{
    /// <summary>The debit or credit side of a journal line, as the service compares it.</summary>
    public enum JournalEntryType { jetCredit, jetDebit }
}
