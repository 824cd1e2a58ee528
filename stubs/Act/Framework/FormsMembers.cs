// Stand-in for the Act! SDK (Act.Framework): members the 003 plug-in's forms call beyond the base
// (the lookup form reads the companies or groups a custom row belongs to).
namespace Act.Framework.CustomEntities
{
    using Act.Framework.Companies;
    using Act.Framework.Groups;
    using Act.Shared.Collections;

    public partial class CustomSubEntity
    {
        /// <summary>The companies this row is linked to.</summary>
        public CompanyList GetCompanies(SortCriteria[] sortCriteria)
        {
            return Framework.Companies.GetCompaniesByID(sortCriteria, GetLinkedIds("Company"));
        }

        /// <summary>The groups this row is linked to.</summary>
        public GroupList GetGroups(SortCriteria[] sortCriteria)
        {
            return Framework.Groups.GetGroupsByID(sortCriteria, GetLinkedIds("Group"));
        }
    }
}

namespace Act.Framework.Contacts
{
    using System;

    public partial class Contact
    {
        /// <summary>The contact's first name (the FIRSTNAME field).</summary>
        public string FirstName
        {
            get { return Convert.ToString(Fields["FIRSTNAME", Act.Framework.MutableEntities.FieldNameType.Column]); }
            set { Fields["FIRSTNAME", Act.Framework.MutableEntities.FieldNameType.Column] = value; }
        }

        /// <summary>The contact's last name (the LASTNAME field).</summary>
        public string LastName
        {
            get { return Convert.ToString(Fields["LASTNAME", Act.Framework.MutableEntities.FieldNameType.Column]); }
            set { Fields["LASTNAME", Act.Framework.MutableEntities.FieldNameType.Column] = value; }
        }
    }
}
