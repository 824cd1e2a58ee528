// Stand-in for the Act! SDK (Act.Framework.Groups): groups, kept in the database file.
namespace Act.Framework.Groups
{
    using System;
    using System.Linq;
    using Act.Framework.MutableEntities;
    using Act.Shared.Collections;

    public partial class Group : MutableEntity
    {
        protected internal Group()
        {
        }
    }

    public partial class GroupFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal GroupFieldDescriptor(ActFramework framework, FieldRecord field) : base(framework, field)
        {
        }
    }

    public partial class GroupList : MutableEntityList<Group>
    {
        internal GroupList(System.Collections.Generic.IEnumerable<Group> items) : base(items)
        {
        }
    }

    public partial class GroupManager : MutableEntityManager<Group>
    {
        internal GroupManager(ActFramework framework) : base(framework, "Group")
        {
        }

        internal override MutableEntityFieldDescriptor MakeDescriptor(FieldRecord field)
        {
            return new GroupFieldDescriptor(Framework, field);
        }

        public GroupFieldDescriptor[] GetGroupFieldDescriptors()
        {
            return GetMutableEntityFieldDescriptors().Cast<GroupFieldDescriptor>().ToArray();
        }

        /// <summary>A new group; it is written to the database file by its Update.</summary>
        public Group CreateGroup()
        {
            return CreateEntity();
        }

        public GroupList GetGroupsByID(SortCriteria[] sortCriteria, Guid[] ids)
        {
            return new GroupList(Sort(EntitiesById(ids), sortCriteria));
        }
    }
}
