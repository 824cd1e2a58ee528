// Stand-in for QuickBooks' QBFC 8 interop (Keystroke.InteropQBFC8): request sets built with
// Append*Rq and their query objects. Each query is kept as the qbXML element it stands for, so that
// DoRequests answers it with the same code as qbXML text sent through DoRequestsFromXMLString.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Keystroke.InteropQBFC8
{
    public partial class IAttributesRqSet
    {
        public ENRqOnError OnError { get; set; }
    }

    public partial class IMsgSetRequest
    {
        internal readonly List<XElement> Requests = new List<XElement>();

        /// <summary>
        /// The country and qbXML version arguments are ignored in this stub, unlike QBFC, where the
        /// version given to CreateMsgSetRequest sets the qbXML version the request set is written
        /// for.
        /// </summary>
        internal IMsgSetRequest(string country, short majorVersion, short minorVersion)
        {
            Attributes = new IAttributesRqSet();
        }

        public IAttributesRqSet Attributes { get; private set; }

        private XElement Append(string name)
        {
            var rq = new XElement(name, new XAttribute("requestID", (Requests.Count + 1).ToString(CultureInfo.InvariantCulture)));
            Requests.Add(rq);
            return rq;
        }

        public ICustomerQuery AppendCustomerQueryRq() { return new ICustomerQuery(Append("CustomerQueryRq")); }
        public IVendorQuery AppendVendorQueryRq() { return new IVendorQuery(Append("VendorQueryRq")); }
        public IItemQuery AppendItemQueryRq() { return new IItemQuery(Append("ItemQueryRq")); }
    }

    /// <summary>A list of strings of a request (ListIDList, OwnerIDList): each Add
    /// appends one element of that name to the request.</summary>
    public partial class IBSTRList
    {
        private readonly XElement owner;
        private readonly string name;

        internal IBSTRList(XElement owner, string name)
        {
            this.owner = owner;
            this.name = name;
        }

        public void Add(string value) { owner.Add(new XElement(name, value)); }

        public int Count { get { return owner.Elements(name).Count(); } }
    }

    /// <summary>A settable value of a request: SetValue writes the element.</summary>
    public partial class IQBRequestValue<T>
    {
        private readonly XElement owner;
        private readonly string name;
        private readonly Func<T, string> format;

        internal IQBRequestValue(XElement owner, string name, Func<T, string> format)
        {
            this.owner = owner;
            this.name = name;
            this.format = format;
        }

        public void SetValue(T value) { owner.SetElementValue(name, format(value)); }

        /// <summary>
        /// This stub ignores asDateOnly and always writes the full timestamp, unlike QBFC, where
        /// asDateOnly set to true writes only the date part.
        /// </summary>
        public void SetValue(T value, bool asDateOnly) { SetValue(value); }
    }

    public partial class IListFilter
    {
        private readonly XElement rq;

        internal IListFilter(XElement rq)
        {
            this.rq = rq;
        }

        public IQBRequestValue<ENActiveStatus> ActiveStatus { get { return new IQBRequestValue<ENActiveStatus>(rq, "ActiveStatus", v => v.ToString().Substring(2)); } }
        public IQBRequestValue<DateTime> FromModifiedDate { get { return new IQBRequestValue<DateTime>(rq, "FromModifiedDate", v => v.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)); } }
        public IQBRequestValue<DateTime> ToModifiedDate { get { return new IQBRequestValue<DateTime>(rq, "ToModifiedDate", v => v.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)); } }
        public IQBRequestValue<int> MaxReturned { get { return new IQBRequestValue<int>(rq, "MaxReturned", v => v.ToString(CultureInfo.InvariantCulture)); } }
    }

    public partial class IORListQuery
    {
        private readonly XElement rq;

        internal IORListQuery(XElement rq)
        {
            this.rq = rq;
        }

        public IBSTRList ListIDList { get { return new IBSTRList(rq, "ListID"); } }
        public IListFilter ListFilter { get { return new IListFilter(rq); } }
        public IListFilter CustomerListFilter { get { return new IListFilter(rq); } }
        public IListFilter VendorListFilter { get { return new IListFilter(rq); } }
    }

    public partial class QBListQuery
    {
        internal readonly XElement Rq;

        internal QBListQuery(XElement rq)
        {
            Rq = rq;
        }

        public IBSTRList OwnerIDList { get { return new IBSTRList(Rq, "OwnerID"); } }
        public IBSTRList IncludeRetElementList { get { return new IBSTRList(Rq, "IncludeRetElement"); } }
    }

    public partial class ICustomerQuery : QBListQuery
    {
        internal ICustomerQuery(XElement rq) : base(rq) { }
        public IORListQuery ORCustomerListQuery { get { return new IORListQuery(Rq); } }
    }

    public partial class IVendorQuery : QBListQuery
    {
        internal IVendorQuery(XElement rq) : base(rq) { }
        public IORListQuery ORVendorListQuery { get { return new IORListQuery(Rq); } }
    }

    public partial class IItemQuery : QBListQuery
    {
        internal IItemQuery(XElement rq) : base(rq) { }
        public IORListQuery ORListQuery { get { return new IORListQuery(Rq); } }
    }
}
