// Stand-in for the Act! SDK (Act.Framework.ComponentModel): a field of an Act! table, described by
// the <Field> element of the database file; GetValue/SetValue read and stage the value on an entity
// (the entity's Update writes it to the file).
namespace Act.Framework.ComponentModel
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using Act.Framework.Database;
    using Act.Framework.MutableEntities;

    public abstract partial class DBFieldDescriptor : PropertyDescriptor
    {
        internal readonly ActFramework Framework;
        internal readonly FieldRecord Field;

        internal DBFieldDescriptor(ActFramework framework, FieldRecord field) : base(field.Name, null)
        {
            Framework = framework;
            Field = field;
        }

        public override string DisplayName { get { return Field.DisplayName; } }

        public string ColumnName { get { return Field.Column; } }

        public string TableName { get { return Field.Table; } }

        public string Alias { get { return Field.Alias ?? Field.DisplayName; } }

        public bool IsCustom { get { return Field.IsCustom; } }

        public FieldDataType ACTFieldType
        {
            get
            {
                FieldDataType type;
                return Enum.TryParse(Field.Type, true, out type) ? type : FieldDataType.Character;
            }
        }

        public override Type ComponentType { get { return typeof(MutableEntity); } }

        public override bool IsReadOnly { get { return ACTFieldType == FieldDataType.Calculated; } }

        public override Type PropertyType { get { return ClrType(ACTFieldType); } }

        public override object GetValue(object component)
        {
            return ((MutableEntity)component).GetFieldValue(Field);
        }

        public override void SetValue(object component, object value)
        {
            ((MutableEntity)component).SetFieldValue(Field, value);
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override string ToString()
        {
            return Name;
        }

        internal static Type ClrType(FieldDataType type)
        {
            switch (type)
            {
                case FieldDataType.Date:
                case FieldDataType.DateTime:
                case FieldDataType.Time:
                    return typeof(DateTime);
                case FieldDataType.Number:
                case FieldDataType.Decimal:
                case FieldDataType.Currency:
                case FieldDataType.Money:
                    return typeof(decimal);
                case FieldDataType.YesNo:
                case FieldDataType.Boolean:
                    return typeof(bool);
                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// Converts a value to the field's type as Act! does on assignment: text to numbers, dates and
        /// yes/no; an empty text into a non-text field clears it; a value that does not convert throws.
        /// </summary>
        internal static object ConvertToField(FieldRecord field, object value)
        {
            if (value == null || value is DBNull)
            {
                return null;
            }
            FieldDataType type;
            if (!Enum.TryParse(field.Type, true, out type))
            {
                type = FieldDataType.Character;
            }
            Type target = ClrType(type);
            if (target == typeof(string))
            {
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
            if (value is string && ((string)value).Trim().Length == 0)
            {
                return null;
            }
            if (target == typeof(bool) && value is string)
            {
                string s = ((string)value).Trim();
                if (s == "1" || s.Equals("yes", StringComparison.OrdinalIgnoreCase)) return true;
                if (s == "0" || s.Equals("no", StringComparison.OrdinalIgnoreCase)) return false;
            }
            return Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
        }
    }
}

namespace Act.Framework.MutableEntities
{
    using Act.Framework.ComponentModel;

    /// <summary>A field of a contact, company, group, opportunity, product, history or custom table.</summary>
    public abstract partial class MutableEntityFieldDescriptor : DBFieldDescriptor
    {
        internal MutableEntityFieldDescriptor(ActFramework framework, FieldRecord field) : base(framework, field)
        {
        }
    }
}
