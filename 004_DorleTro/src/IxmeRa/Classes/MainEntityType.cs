/*
 * Four entity kinds, numbered 0 to 3; Contact, as 0, is the default value.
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
