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
