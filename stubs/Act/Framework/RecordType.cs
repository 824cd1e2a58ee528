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
        // The plural names the lookup form sets are the same kinds its results are compared with.
        Contacts = Contact,
        Companies = Company,
        Groups = Group,
    }
}
