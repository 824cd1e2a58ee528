// Stand-in for the Act! SDK: the members the QuickBooks sync service (007) calls on contacts,
// companies, custom sub-entities, pick lists and products, kept in the database file like the rest.
namespace Act.Framework.Contacts
{
    using System;
    using System.Linq;
    using Act.Shared.Collections;

    public partial class Contact
    {
        /// <summary>The contact's name (the FULLNAME field).</summary>
        public string FullName
        {
            get { return (string)Fields["FULLNAME", Act.Framework.MutableEntities.FieldNameType.Column]; }
            set { Fields["FULLNAME", Act.Framework.MutableEntities.FieldNameType.Column] = value; }
        }

        /// <summary>The contact's company name (the COMPANYNAME field).</summary>
        public string Company
        {
            get { return (string)Fields["COMPANYNAME", Act.Framework.MutableEntities.FieldNameType.Column]; }
            set { Fields["COMPANYNAME", Act.Framework.MutableEntities.FieldNameType.Column] = value; }
        }

        /// <summary>The id of the company the contact is linked to; Guid.Empty when none.</summary>
        public Guid CompanyID
        {
            get { return GetLinkedIds("Company").FirstOrDefault(); }
        }
    }

    public partial class ContactList
    {
        public Contact GetAt(int index)
        {
            return this[index];
        }
    }

    public partial class ContactManager
    {
        public ContactList GetContacts(SortCriteria[] sortCriteria)
        {
            return new ContactList(Sort(AllEntities(), sortCriteria));
        }
    }
}

namespace Act.Framework.Companies
{
    using System.Linq;
    using Act.Framework.Contacts;
    using Act.Shared.Collections;

    public partial class Company
    {
        /// <summary>The contacts linked to this company.</summary>
        public ContactList GetContacts(SortCriteria[] sortCriteria)
        {
            return new ContactList(ContactManager.Sort(Framework.Contacts.AllEntities().Where(c => c.CompanyID == ID), sortCriteria));
        }
    }

    public partial class CompanyList
    {
        public static implicit operator Company[](CompanyList list)
        {
            return list.Items.ToArray();
        }
    }
}

namespace Act.Framework.CustomEntities
{
    using System.Linq;
    using Act.Framework.Contacts;
    using Act.Shared.Collections;

    public partial class CustomEntityManager
    {
        /// <summary>The sub-entity tables whose parent is the given record type (all of them for
        /// RecordType.Undefined, as the plug-in asks).</summary>
        public CustomEntityDescriptor[] GetCustomSubEntities(RecordType parent)
        {
            return GetCustomSubEntities().Where(d => parent == RecordType.Undefined || d.ParentEntity.ToString() == parent.ToString()).ToArray();
        }
    }

    public partial class CustomSubEntity
    {
        /// <summary>The contacts this row is linked to.</summary>
        public ContactList GetContacts(SortCriteria[] sortCriteria)
        {
            return Framework.Contacts.GetContactsByID(sortCriteria, GetLinkedIds("Contact"));
        }
    }
}

namespace Act.Framework.PickLists
{
    using System.Linq;

    public partial class PickListItemCollection
    {
        /// <summary>The first item whose value equals <paramref name="value"/>, or null.</summary>
        public PickListItem FindByValue(object value)
        {
            string text = value == null ? null : value.ToString();
            return this.FirstOrDefault(i => i.Value == text);
        }
    }
}

namespace Act.Framework.Opportunities
{
    using System;
    using System.Linq;
    using Act.Framework.MutableEntities;

    public partial class Product
    {
        public string Name { get { return (string)Fields["NAME", FieldNameType.Column]; } }
        public string ItemNumber { get { return (string)Fields["ITEMNUMBER", FieldNameType.Column]; } }
        public decimal Cost
        {
            get { return Convert.ToDecimal(Fields["COST", FieldNameType.Column] ?? 0m); }
            set { Fields["COST", FieldNameType.Column] = value; }
        }
        public decimal Price
        {
            get { return Convert.ToDecimal(Fields["PRICE", FieldNameType.Column] ?? 0m); }
            set { Fields["PRICE", FieldNameType.Column] = value; }
        }
    }

    public partial class ProductManager
    {
        /// <summary>Creates and saves a product; a name already in use throws, as Act! refuses a
        /// duplicate product name.</summary>
        public Product CreateProduct(string name, string itemNumber, decimal cost, decimal price)
        {
            if (AllEntities().Any(p => string.Equals((string)p.Fields["NAME", FieldNameType.Column], name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ArgumentException("A product named '" + name + "' already exists.", "name");
            }
            Product product = CreateEntity();
            product.Fields["NAME", FieldNameType.Column] = name;
            product.Fields["ITEMNUMBER", FieldNameType.Column] = itemNumber;
            product.Fields["COST", FieldNameType.Column] = cost;
            product.Fields["PRICE", FieldNameType.Column] = price;
            product.Update();
            return product;
        }

        public void DeleteProducts(Product[] products)
        {
            foreach (Product product in products)
            {
                product.Delete();
            }
        }
    }
}
