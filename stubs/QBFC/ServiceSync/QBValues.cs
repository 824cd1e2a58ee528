// Stand-in for QuickBooks' QBFC 8 interop (Keystroke.InteropQBFC8): the value wrappers of a
// returned element (IQBStringType, IQBAmountType, ...). Each reads the text of one qbXML element of
// the company file; an element the record does not hold is a null property, as in QBFC.
using System;
using System.Globalization;
using System.Xml.Linq;

namespace Keystroke.InteropQBFC8
{
    public partial class QBValue
    {
        protected readonly XElement element;

        internal QBValue(XElement element)
        {
            this.element = element;
        }

        internal string Text { get { return element.Value; } }

        public bool IsSet() { return element != null; }

        public override string ToString() { return Text; }
    }

    public partial class IQBStringType : QBValue
    {
        internal IQBStringType(XElement e) : base(e) { }
        public string GetValue() { return Text; }
        public void SetValue(string value) { element.Value = value; }
    }

    public partial class IQBIdType : IQBStringType
    {
        internal IQBIdType(XElement e) : base(e) { }
    }

    public partial class IQBAmountType : QBValue
    {
        internal IQBAmountType(XElement e) : base(e) { }
        public double GetValue() { return double.Parse(Text, CultureInfo.InvariantCulture); }
    }

    public partial class IQBIntType : QBValue
    {
        internal IQBIntType(XElement e) : base(e) { }
        public int GetValue() { return int.Parse(Text, CultureInfo.InvariantCulture); }
    }

    public partial class IQBBoolType : QBValue
    {
        internal IQBBoolType(XElement e) : base(e) { }
        public bool GetValue() { return bool.Parse(Text); }
    }

    public partial class IQBDateType : QBValue
    {
        internal IQBDateType(XElement e) : base(e) { }
        public DateTime GetValue() { return DateTime.Parse(Text, CultureInfo.InvariantCulture); }
    }

    public partial class IQBDateTimeType : IQBDateType
    {
        internal IQBDateTimeType(XElement e) : base(e) { }
    }

    /// <summary>An enum-valued element: GetValue gives the QBFC enum member named by the text
    /// (e.g. "Awarded" gives jsAwarded) or, for a number, that value.</summary>
    public partial class IQBEnumType<T> : QBValue where T : struct
    {
        private readonly string prefix;
        internal IQBEnumType(XElement e, string prefix) : base(e) { this.prefix = prefix; }
        public T GetValue()
        {
            T value;
            string text = Text.Replace(" ", "");
            if (Enum.TryParse(prefix + text, true, out value) || Enum.TryParse(text, true, out value))
                return value;
            throw new FormatException(Text);
        }
    }
}
