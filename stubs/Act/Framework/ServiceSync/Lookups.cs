// Stand-in for the Act! SDK (Act.Framework.Lookups): the forms of a contact lookup's result the
// QuickBooks sync service (007) reads besides GetContacts(sortCriteria).
namespace Act.Framework.Lookups
{
    using Act.Framework.Contacts;
    using Act.Shared.Collections;

    public partial class ContactLookup
    {
        public ContactList GetContacts()
        {
            return GetContacts(null);
        }

        public ContactList GetContactList(SortCriteria[] sortCriteria)
        {
            return GetContacts(sortCriteria);
        }
    }
}
