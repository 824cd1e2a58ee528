// Stand-in for the Act! SDK (Act.Framework): the kinds of Act! records.
namespace Act.Framework
{
    public enum RecordType
    {
        Undefined,
        Contact,
        Company,
        Group,
        Opportunity,
        Product,
        Individual,
        Global,
        Contacts,
        Companies,
        Groups,
    }
}
