// Stand-in for QuickBooks' QBFC 8 interop (Keystroke.InteropQBFC8): the response set of a request
// set, one response per query with its status, its iterator and its list of records.
using System.Collections.Generic;

namespace Keystroke.InteropQBFC8
{
    /// <summary>The value of IResponse.Type: the response type, readable as ENResponseType or as
    /// its number, as the callers take it.</summary>
    public struct QBResponseTypeValue
    {
        private readonly ENResponseType value;

        internal QBResponseTypeValue(ENResponseType value)
        {
            this.value = value;
        }

        public static implicit operator ENResponseType(QBResponseTypeValue v) { return v.value; }
        public static implicit operator int(QBResponseTypeValue v) { return (int)v.value; }
        public static implicit operator short(QBResponseTypeValue v) { return (short)v.value; }
        public static bool operator ==(QBResponseTypeValue a, int b) { return (int)a.value == b; }
        public static bool operator !=(QBResponseTypeValue a, int b) { return (int)a.value != b; }
        /// <summary>
        /// Equals is true only for another QBResponseTypeValue, so comparing with a boxed
        /// ENResponseType gives false here, unlike QBFC, whose GetValue returns the enum itself.
        /// </summary>
        public override bool Equals(object obj) { return obj is QBResponseTypeValue && ((QBResponseTypeValue)obj).value == value; }
        public override int GetHashCode() { return (int)value; }
        public override string ToString() { return value.ToString(); }
    }

    public partial class IQBENResponseTypeType
    {
        private readonly ENResponseType value;

        internal IQBENResponseTypeType(ENResponseType value)
        {
            this.value = value;
        }

        public QBResponseTypeValue GetValue() { return new QBResponseTypeValue(value); }
    }

    public partial class IResponse
    {
        public int StatusCode { get; internal set; }
        public string StatusMessage { get; internal set; }
        public string StatusSeverity { get; internal set; }
        public object Detail { get; internal set; }
        public IQBENResponseTypeType Type { get; internal set; }
        public string iteratorID { get; internal set; }
        public int iteratorRemainingCount { get; internal set; }
        public string RequestID { get; internal set; }
    }

    public partial class IResponseList : QBList<IResponse>
    {
        internal IResponseList(List<IResponse> items) : base(items) { }
    }

    public partial class IMsgSetResponse
    {
        internal IMsgSetResponse(IResponseList responses)
        {
            ResponseList = responses;
        }

        public IResponseList ResponseList { get; private set; }
    }
}
