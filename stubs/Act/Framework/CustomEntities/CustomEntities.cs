// Stand-in for the Act! SDK (Act.Framework.CustomEntities): user-made tables (custom entities and
// sub-entities of contacts, companies, groups, opportunities), declared by <Table> elements of the
// database file; their rows are records of that table, linked to their parent records.
namespace Act.Framework.CustomEntities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Act.Framework.Contacts;
    using Act.Framework.MutableEntities;
    using Act.Shared.Collections;

    public enum ParentEntity
    {
        None,
        Contact,
        Company,
        Group,
        Opportunity,
    }

    public partial class CustomEntityDescriptor
    {
        internal readonly ActFramework Framework;
        internal readonly TableRecord Table;

        internal CustomEntityDescriptor(ActFramework framework, TableRecord table)
        {
            Framework = framework;
            Table = table;
        }

        public Guid ID { get { return Table.ID; } }

        public string Name { get { return Table.Name; } }

        public string DisplayName { get { return Table.DisplayName; } }

        public string TableName { get { return Table.Name; } }

        public ParentEntity ParentEntity
        {
            get
            {
                ParentEntity parent;
                return Enum.TryParse(Table.Parent, true, out parent) ? parent : ParentEntity.None;
            }
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }

    public partial class CustomEntityFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal CustomEntityFieldDescriptor(ActFramework framework, FieldRecord field) : base(framework, field)
        {
        }
    }

    /// <summary>A row of a custom table.</summary>
    public abstract partial class CustomEntity : MutableEntity
    {
        protected CustomEntity()
        {
        }
    }

    /// <summary>A row of a custom sub-entity table, linked to the records it belongs to.</summary>
    public partial class CustomSubEntity : CustomEntity
    {
        protected internal CustomSubEntity()
        {
        }

        /// <summary>Links the row to these contacts (written by Update).</summary>
        public void SetContacts(ContactList contacts)
        {
            SetLinkedIds("Contact", contacts.Select(c => c.ID));
        }
    }

    public partial class CustomEntityList<T> : MutableEntityList<T> where T : CustomEntity
    {
        internal CustomEntityList(IEnumerable<T> items) : base(items)
        {
        }
    }

    public partial class CustomEntityManager
    {
        internal readonly ActFramework Framework;

        internal CustomEntityManager(ActFramework framework)
        {
            Framework = framework;
        }

        /// <summary>Every custom table of the database.</summary>
        public CustomEntityDescriptor[] GetCustomEntityDescriptors()
        {
            return Framework.RequireStore().Tables.Select(t => new CustomEntityDescriptor(Framework, t)).ToArray();
        }

        /// <summary>The custom sub-entity tables (those with a parent record type).</summary>
        public CustomEntityDescriptor[] GetCustomSubEntities()
        {
            return GetCustomEntityDescriptors().Where(d => d.ParentEntity != ParentEntity.None).ToArray();
        }

        /// <summary>The custom table of that name, or null.</summary>
        public CustomEntityDescriptor GetEntityDescriptor(string tableName)
        {
            TableRecord table = Framework.RequireStore().FindTable(tableName);
            return table == null ? null : new CustomEntityDescriptor(Framework, table);
        }

        public CustomSubEntityManager<T> GetSubEntityManager<T>(CustomEntityDescriptor descriptor) where T : CustomSubEntity
        {
            return new CustomSubEntityManager<T>(Framework, descriptor);
        }
    }

    public partial class CustomSubEntityManager<T> : MutableEntityManager<T> where T : CustomSubEntity
    {
        public CustomEntityDescriptor Descriptor { get; private set; }

        internal CustomSubEntityManager(ActFramework framework, CustomEntityDescriptor descriptor) : base(framework, descriptor.Name)
        {
            Descriptor = descriptor;
        }

        internal override MutableEntityFieldDescriptor MakeDescriptor(FieldRecord field)
        {
            return new CustomEntityFieldDescriptor(Framework, field);
        }

        public CustomEntityFieldDescriptor[] GetCustomEntityFieldDescriptors()
        {
            return GetMutableEntityFieldDescriptors().Cast<CustomEntityFieldDescriptor>().ToArray();
        }

        /// <summary>A new row; it is written to the database file by its Update.</summary>
        public T CreateCustomEntity()
        {
            return CreateEntity();
        }

        /// <summary>The rows linked to <paramref name="parent"/>.</summary>
        public CustomEntityList<T> GetCustomSubEntities(MutableEntity parent, SortCriteria[] sortCriteria)
        {
            return new CustomEntityList<T>(Sort(AllEntities().Where(e => e.Record.Links.Any(l => l.ID == parent.ID)), sortCriteria));
        }

        public CustomEntityList<T> GetCustomEntitiesByID(SortCriteria[] sortCriteria, Guid[] ids)
        {
            return new CustomEntityList<T>(Sort(EntitiesById(ids), sortCriteria));
        }
    }
}
