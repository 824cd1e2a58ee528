// Stand-in for the Act! SDK (Act.Framework.Companies): companies, kept in the database file.
namespace Act.Framework.Companies
{
    using System;
    using System.Linq;
    using Act.Framework.MutableEntities;
    using Act.Shared.Collections;

    public partial class Company : MutableEntity
    {
        protected internal Company()
        {
        }
    }

    public partial class CompanyFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal CompanyFieldDescriptor(ActFramework framework, FieldRecord field) : base(framework, field)
        {
        }
    }

    public partial class CompanyList : MutableEntityList<Company>
    {
        internal CompanyList(System.Collections.Generic.IEnumerable<Company> items) : base(items)
        {
        }
    }

    public partial class CompanyManager : MutableEntityManager<Company>
    {
        internal CompanyManager(ActFramework framework) : base(framework, "Company")
        {
        }

        internal override MutableEntityFieldDescriptor MakeDescriptor(FieldRecord field)
        {
            return new CompanyFieldDescriptor(Framework, field);
        }

        public CompanyFieldDescriptor[] GetCompanyFieldDescriptors()
        {
            return GetMutableEntityFieldDescriptors().Cast<CompanyFieldDescriptor>().ToArray();
        }

        /// <summary>A new company; it is written to the database file by its Update.</summary>
        public Company CreateCompany()
        {
            return CreateEntity();
        }

        public CompanyList GetCompaniesByID(SortCriteria[] sortCriteria, Guid[] ids)
        {
            return new CompanyList(Sort(EntitiesById(ids), sortCriteria));
        }
    }
}
