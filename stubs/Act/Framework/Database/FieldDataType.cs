// Stand-in for the Act! SDK (Act.Framework.Database): the data types of Act! fields.
// Holds every member the product's code names (Text, Boolean and Money are spelled as its
// field-creation code spells them, beside Act!'s own Character, YesNo and Currency).
namespace Act.Framework.Database
{
    public enum FieldDataType
    {
        Character,
        Memo,
        Date,
        DateTime,
        Time,
        Number,
        Decimal,
        Currency,
        YesNo,
        Email,
        Phone,
        Url,
        Calculated,
        Text,
        Boolean,
        Money,
    }
}
