// Stand-in for the Act! SDK (Act.Framework.Contacts): contacts, kept in the database file.
namespace Act.Framework.Contacts
{
    using System;
    using System.Linq;
    using Act.Framework.MutableEntities;
    using Act.Shared.Collections;

    public partial class Contact : MutableEntity
    {
        protected internal Contact()
        {
        }
    }

    public partial class ContactFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal ContactFieldDescriptor(ActFramework framework, FieldRecord field) : base(framework, field)
        {
        }
    }

    public partial class ContactList : MutableEntityList<Contact>
    {
        internal ContactList(System.Collections.Generic.IEnumerable<Contact> items) : base(items)
        {
        }
    }

    public partial class ContactManager : MutableEntityManager<Contact>
    {
        internal ContactManager(ActFramework framework) : base(framework, "Contact")
        {
        }

        internal override MutableEntityFieldDescriptor MakeDescriptor(FieldRecord field)
        {
            return new ContactFieldDescriptor(Framework, field);
        }

        public ContactFieldDescriptor[] GetContactFieldDescriptors()
        {
            return GetMutableEntityFieldDescriptors().Cast<ContactFieldDescriptor>().ToArray();
        }

        /// <summary>A new contact; it is written to the database file by its Update.</summary>
        public Contact CreateContact()
        {
            return CreateEntity();
        }

        public ContactList GetContactsByID(SortCriteria[] sortCriteria, Guid[] ids)
        {
            return new ContactList(Sort(EntitiesById(ids), sortCriteria));
        }
    }
}
