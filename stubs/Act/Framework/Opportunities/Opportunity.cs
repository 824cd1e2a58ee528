// Stand-in for the Act! SDK (Act.Framework.Opportunities): opportunities, kept in the database file.
namespace Act.Framework.Opportunities
{
    using System;
    using System.Linq;
    using Act.Framework.MutableEntities;
    using Act.Shared.Collections;

    public partial class Opportunity : MutableEntity
    {
        protected internal Opportunity()
        {
        }
    }

    public partial class OpportunityFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal OpportunityFieldDescriptor(ActFramework framework, FieldRecord field) : base(framework, field)
        {
        }
    }

    public partial class OpportunityList : MutableEntityList<Opportunity>
    {
        internal OpportunityList(System.Collections.Generic.IEnumerable<Opportunity> items) : base(items)
        {
        }
    }

    public partial class OpportunityManager : MutableEntityManager<Opportunity>
    {
        internal OpportunityManager(ActFramework framework) : base(framework, "Opportunity")
        {
        }

        internal override MutableEntityFieldDescriptor MakeDescriptor(FieldRecord field)
        {
            return new OpportunityFieldDescriptor(Framework, field);
        }

        public OpportunityFieldDescriptor[] GetOpportunityFieldDescriptors()
        {
            return GetMutableEntityFieldDescriptors().Cast<OpportunityFieldDescriptor>().ToArray();
        }

        /// <summary>A new opportunity; it is written to the database file by its Update.</summary>
        public Opportunity CreateOpportunity()
        {
            return CreateEntity();
        }

        public OpportunityList GetOpportunitiesByID(SortCriteria[] sortCriteria, Guid[] ids)
        {
            return new OpportunityList(Sort(EntitiesById(ids), sortCriteria));
        }
    }
}
