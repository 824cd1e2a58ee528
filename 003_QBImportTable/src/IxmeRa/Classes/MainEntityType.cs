/*
 * Lists four main entity kinds: contact, company, group and opportunity.
 */
namespace IxmeRa.Classes
{
    public enum MainEntityType
    {
        Contact,
        Company,
        Group,
        Opportunity
    }
}
