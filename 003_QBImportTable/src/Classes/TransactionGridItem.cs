/*
 * Wraps a transaction row for a grid: each instance gets its own Guid when constructed, carries a
 * list identifier and a number string, and shows itself as that number. Every IConvertible member
 * forwards to the string in Number, so conversions act as string conversions of that text. Each of
 * them throws if Number is null.
 */
using System;

namespace QBImportTable.Classes {
    public partial class TransactionGridItem : IConvertible {        
        public Guid Id { get; set; }
        public string ListId { get; set; }
        public string Number { get; set; }

        public TransactionGridItem() {
            // A new Guid per instance, so two items with equal ListId and Number still differ by
            // Id.
            Id = Guid.NewGuid();
        }

        public override string ToString() {
            // Returns Number unchanged, which is null if it was never set.
            return Number;
        }

        public TypeCode GetTypeCode() {
            // Reports the string's code, TypeCode.String.
            return Number.GetTypeCode();
        }

        public bool ToBoolean(IFormatProvider provider) {
            return ((IConvertible)Number).ToBoolean(provider);
        }

        public char ToChar(IFormatProvider provider) {
            // The string-to-char conversion needs exactly one character, so empty or longer text
            // throws.
            return ((IConvertible)Number).ToChar(provider);
        }

        public sbyte ToSByte(IFormatProvider provider) {
            return ((IConvertible)Number).ToSByte(provider);
        }

        public byte ToByte(IFormatProvider provider) {
            return ((IConvertible)Number).ToByte(provider);
        }

        public short ToInt16(IFormatProvider provider) {
            return ((IConvertible)Number).ToInt16(provider);
        }

        public ushort ToUInt16(IFormatProvider provider) {
            return ((IConvertible)Number).ToUInt16(provider);
        }

        public int ToInt32(IFormatProvider provider) {
            // Parses the text with the provider's number format: "1042" gives 1042, while "A-7"
            // throws FormatException.
            return ((IConvertible)Number).ToInt32(provider);
        }

        public uint ToUInt32(IFormatProvider provider) {
            return ((IConvertible)Number).ToUInt32(provider);
        }

        public long ToInt64(IFormatProvider provider) {
            return ((IConvertible)Number).ToInt64(provider);
        }

        public ulong ToUInt64(IFormatProvider provider) {
            return ((IConvertible)Number).ToUInt64(provider);
        }

        public float ToSingle(IFormatProvider provider) {
            return ((IConvertible)Number).ToSingle(provider);
        }

        public double ToDouble(IFormatProvider provider) {
            return ((IConvertible)Number).ToDouble(provider);
        }

        public decimal ToDecimal(IFormatProvider provider) {
            return ((IConvertible)Number).ToDecimal(provider);
        }

        public DateTime ToDateTime(IFormatProvider provider) {
            return ((IConvertible)Number).ToDateTime(provider);
        }

        public string ToString(IFormatProvider provider) {
            return Number.ToString(provider);
        }

        public object ToType(Type conversionType, IFormatProvider provider) {
            // Uses the string's own ToType, so the target must be a type a string can convert to.
            return ((IConvertible)Number).ToType(conversionType, provider);
        }
    }
}
