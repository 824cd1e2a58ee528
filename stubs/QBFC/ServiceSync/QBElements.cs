// Stand-in for QuickBooks' QBFC 8 interop (Keystroke.InteropQBFC8): the returned records (*Ret),
// their lists and sub-records, read from the qbXML *Ret elements of the company file. A child the
// record does not hold gives null, as QBFC does for an absent optional element.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Keystroke.InteropQBFC8
{
    public partial class QBElement
    {
        internal readonly XElement E;

        internal QBElement(XElement e)
        {
            E = e;
        }

        protected XElement Child(string name) { return E == null ? null : E.Element(name); }
        protected IQBStringType Str(string n) { var c = Child(n); return c == null ? null : new IQBStringType(c); }
        protected IQBIdType Id(string n) { var c = Child(n); return c == null ? null : new IQBIdType(c); }
        protected IQBAmountType Amt(string n) { var c = Child(n); return c == null ? null : new IQBAmountType(c); }
        protected IQBIntType Int(string n) { var c = Child(n); return c == null ? null : new IQBIntType(c); }
        protected IQBBoolType Bool(string n) { var c = Child(n); return c == null ? null : new IQBBoolType(c); }
        protected IQBDateType Date(string n) { var c = Child(n); return c == null ? null : new IQBDateType(c); }
        protected IQBDateTimeType DateTime(string n) { var c = Child(n); return c == null ? null : new IQBDateTimeType(c); }
        protected IQBEnumType<T> Enum<T>(string n, string prefix) where T : struct { var c = Child(n); return c == null ? null : new IQBEnumType<T>(c, prefix); }
        protected T Obj<T>(string n, Func<XElement, T> make) where T : class { var c = Child(n); return c == null ? null : make(c); }
        protected IQBBaseRef Ref(string n) { return Obj(n, c => new IQBBaseRef(c)); }
        protected IAddress Addr(string n) { return Obj(n, c => new IAddress(c)); }

        /// <summary>The children named by one of the names, in file order, or null when none.</summary>
        protected TList Many<TList, T>(Func<List<T>, TList> makeList, Func<XElement, T> make, params string[] names) where TList : class
        {
            if (E == null) return null;
            var items = E.Elements().Where(c => names.Contains(c.Name.LocalName)).Select(make).ToList();
            return items.Count == 0 ? null : makeList(items);
        }

        /// <summary>The DataExtRet children (custom fields).</summary>
        public IDataExtRetList DataExtRetList { get { return Many(l => new IDataExtRetList(l), c => new IDataExtRet(c), "DataExtRet"); } }
    }

    public partial class QBList<T>
    {
        private readonly List<T> items;

        internal QBList(List<T> items)
        {
            this.items = items;
        }

        public int Count { get { return items.Count; } }

        public T GetAt(int index) { return items[index]; }
    }

    public partial class IQBBaseRef : QBElement
    {
        internal IQBBaseRef(XElement e) : base(e) { }
        public IQBIdType ListID { get { return Id("ListID"); } }
        public IQBStringType FullName { get { return Str("FullName"); } }
    }

    public partial class IAddress : QBElement
    {
        internal IAddress(XElement e) : base(e) { }
        public IQBStringType Addr1 { get { return Str("Addr1"); } }
        public IQBStringType Addr2 { get { return Str("Addr2"); } }
        public IQBStringType Addr3 { get { return Str("Addr3"); } }
        public IQBStringType Addr4 { get { return Str("Addr4"); } }
        public IQBStringType Addr5 { get { return Str("Addr5"); } }
        public IQBStringType City { get { return Str("City"); } }
        public IQBStringType State { get { return Str("State"); } }
        public IQBStringType PostalCode { get { return Str("PostalCode"); } }
        public IQBStringType Country { get { return Str("Country"); } }
        public IQBStringType Note { get { return Str("Note"); } }
    }

    public partial class IDataExtRet : QBElement
    {
        internal IDataExtRet(XElement e) : base(e) { }
        public IQBStringType OwnerID { get { return Str("OwnerID"); } }
        public IQBStringType DataExtName { get { return Str("DataExtName"); } }
        public IQBStringType DataExtType { get { return Str("DataExtType"); } }
        public IQBStringType DataExtValue { get { return Str("DataExtValue"); } }
    }

    public partial class IDataExtRetList : QBList<IDataExtRet>
    {
        internal IDataExtRetList(List<IDataExtRet> items) : base(items) { }
    }
}
