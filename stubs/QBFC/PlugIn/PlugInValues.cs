// Stand-in for QuickBooks' QBFC 8 interop (Keystroke.InteropQBFC8): the value types the Act! plug-in
// (003) reads and sets under their QBFC names (IQBIDType, IQBPriceType, IQBENxxxType, ...). They are
// the interfaces of the service's value wrappers (PlugIn parts of IQBStringType, IQBAmountType,
// IQBEnumType), so a value read from a record or set on a request answers to either name. SetValue
// writes the qbXML text of the element, as QuickBooks reads it.
using System;
using System.Globalization;
using System.Xml.Linq;

namespace Keystroke.InteropQBFC8
{
    public partial interface IQBIDType
    {
        string GetValue();
        void SetValue(string value);
        bool IsSet();
    }

    public partial interface IQBGUIDType
    {
        string GetValue();
        void SetValue(string value);
        bool IsSet();
    }

    public partial interface IQBPriceType
    {
        double GetValue();
        void SetValue(double value);
        bool IsSet();
    }

    public partial interface IQBPercentType
    {
        double GetValue();
        void SetValue(double value);
        bool IsSet();
    }

    public partial interface IQBQuanType
    {
        double GetValue();
        void SetValue(double value);
        bool IsSet();
    }

    public partial interface IResponseType
    {
        short GetValue();
    }

    public partial class IQBStringType : IQBIDType, IQBGUIDType
    {
    }

    public partial class IQBAmountType : IQBPriceType, IQBPercentType, IQBQuanType
    {
        public void SetValue(double value) { element.Value = value.ToString("0.00###", CultureInfo.InvariantCulture); }
    }

    public partial class IQBIntType
    {
        public void SetValue(int value) { element.Value = value.ToString(CultureInfo.InvariantCulture); }
    }

    public partial class IQBBoolType
    {
        public void SetValue(bool value) { element.Value = value ? "true" : "false"; }
    }

    public partial class IQBDateType
    {
        public void SetValue(DateTime value) { element.Value = value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); }
    }

    public partial class IQBDateTimeType
    {
        /// <summary>Sets the date and time; with asDateOnly the date alone is written.</summary>
        public void SetValue(DateTime value, bool asDateOnly)
        {
            element.Value = value.ToString(asDateOnly ? "yyyy-MM-dd" : "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }
    }

    public partial class IQBENResponseTypeType : IResponseType
    {
        short IResponseType.GetValue() { return (short)value; }
    }

    public partial interface IQBENActiveStatusType { ENActiveStatus GetValue(); void SetValue(ENActiveStatus value); }
    public partial interface IQBENMatchCriterionType { ENMatchCriterion GetValue(); void SetValue(ENMatchCriterion value); }
    public partial interface IQBENListDataExtTypeType { ENListDataExtType GetValue(); void SetValue(ENListDataExtType value); }
    public partial interface IQBENTxnDisplayAddTypeType { ENTxnDisplayAddType GetValue(); void SetValue(ENTxnDisplayAddType value); }
    public partial interface IQBENTxnDisplayModTypeType { ENTxnDisplayModType GetValue(); void SetValue(ENTxnDisplayModType value); }
    public partial interface IQBENListDisplayModTypeType { ENListDisplayModType GetValue(); void SetValue(ENListDisplayModType value); }
    public partial interface IQBENDeliveryMethodType { ENDeliveryMethod GetValue(); void SetValue(ENDeliveryMethod value); }
    public partial interface IQBENJobStatusType { ENJobStatus GetValue(); void SetValue(ENJobStatus value); }

    /// <summary>An enum-valued element under its QBFC interface names; SetValue writes the member's
    /// name without its lower-case prefix (asAll gives "All", tdatInvoice gives "Invoice").</summary>
    public partial class IQBEnumType<T> : IQBENActiveStatusType, IQBENMatchCriterionType, IQBENListDataExtTypeType,
        IQBENTxnDisplayAddTypeType, IQBENTxnDisplayModTypeType, IQBENListDisplayModTypeType, IQBENDeliveryMethodType, IQBENJobStatusType
    {
        public void SetValue(T value)
        {
            string name = value.ToString();
            int i = 0;
            while (i < name.Length && char.IsLower(name[i])) i++;
            element.Value = i < name.Length ? name.Substring(i) : name;
        }

        /// <summary>
        /// One object here answers to all eight enum interfaces, so reading or setting it through
        /// an interface whose enum is not T fails the unboxing cast with an InvalidCastException.
        /// In QBFC, each enum element has its own interface type and is not reachable under the
        /// others.
        /// </summary>
        private TE As<TE>() { return (TE)(object)GetValue(); }
        private void Set<TE>(TE value) { SetValue((T)(object)value); }

        ENActiveStatus IQBENActiveStatusType.GetValue() { return As<ENActiveStatus>(); }
        void IQBENActiveStatusType.SetValue(ENActiveStatus value) { Set(value); }
        ENMatchCriterion IQBENMatchCriterionType.GetValue() { return As<ENMatchCriterion>(); }
        void IQBENMatchCriterionType.SetValue(ENMatchCriterion value) { Set(value); }
        ENListDataExtType IQBENListDataExtTypeType.GetValue() { return As<ENListDataExtType>(); }
        void IQBENListDataExtTypeType.SetValue(ENListDataExtType value) { Set(value); }
        ENTxnDisplayAddType IQBENTxnDisplayAddTypeType.GetValue() { return As<ENTxnDisplayAddType>(); }
        void IQBENTxnDisplayAddTypeType.SetValue(ENTxnDisplayAddType value) { Set(value); }
        ENTxnDisplayModType IQBENTxnDisplayModTypeType.GetValue() { return As<ENTxnDisplayModType>(); }
        void IQBENTxnDisplayModTypeType.SetValue(ENTxnDisplayModType value) { Set(value); }
        ENListDisplayModType IQBENListDisplayModTypeType.GetValue() { return As<ENListDisplayModType>(); }
        void IQBENListDisplayModTypeType.SetValue(ENListDisplayModType value) { Set(value); }
        ENDeliveryMethod IQBENDeliveryMethodType.GetValue() { return As<ENDeliveryMethod>(); }
        void IQBENDeliveryMethodType.SetValue(ENDeliveryMethod value) { Set(value); }
        ENJobStatus IQBENJobStatusType.GetValue() { return As<ENJobStatus>(); }
        void IQBENJobStatusType.SetValue(ENJobStatus value) { Set(value); }
    }
}
