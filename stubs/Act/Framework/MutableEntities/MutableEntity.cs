// Stand-in for the Act! SDK (Act.Framework.MutableEntities): an editable Act! record (contact,
// company, group, opportunity, product, history, custom entity). Field values set on it are staged
// until Update(), which writes them (and the record, when new) to the database file.
namespace Act.Framework.MutableEntities
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Act.Framework.ComponentModel;

    public abstract partial class MutableEntity
    {
        internal ActFramework Framework;
        internal EntityRecord Record;
        internal readonly Dictionary<string, object> Pending = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        /// <summary>New links staged by the Set* methods; null while they are unchanged.</summary>
        internal List<LinkRecord> PendingLinks;
        private EntityFieldCollection fields;

        protected MutableEntity()
        {
        }

        internal void Attach(ActFramework framework, EntityRecord record)
        {
            Framework = framework;
            Record = record;
        }

        public Guid ID { get { return Record.ID; } }

        /// <summary>True until the entity has been written by Update.</summary>
        public bool IsNew { get { return !Framework.RequireStore().Records.Contains(Record); } }

        /// <summary>The values by field name: Fields[name, true] by real name, Fields[name, false] by display name.</summary>
        public EntityFieldCollection Fields { get { return fields ?? (fields = new FieldCollection(this)); } }

        /// <summary>Writes the staged values and links to the database file.</summary>
        public virtual void Update()
        {
            Framework.RequireStore().Commit(Record, Pending, PendingLinks);
            Pending.Clear();
            PendingLinks = null;
        }

        /// <summary>Removes the record from the database file.</summary>
        public virtual void Delete()
        {
            Framework.RequireStore().Delete(Record);
        }

        internal IEnumerable<FieldRecord> FieldRecords
        {
            get { return Framework.RequireStore().FieldsOf(Record.Table); }
        }

        internal object GetFieldValue(FieldRecord field)
        {
            object value;
            if (Pending.TryGetValue(field.Column, out value))
            {
                return value;
            }
            return Record.Values.TryGetValue(field.Column, out value) ? value : null;
        }

        internal void SetFieldValue(FieldRecord field, object value)
        {
            Pending[field.Column] = DBFieldDescriptor.ConvertToField(field, value);
        }

        internal FieldRecord FindField(string name, FieldNameType nameType)
        {
            Func<FieldRecord, string> key;
            switch (nameType)
            {
                case FieldNameType.Display:
                case FieldNameType.Label:
                    key = f => f.DisplayName;
                    break;
                case FieldNameType.Database:
                case FieldNameType.Column:
                    key = f => f.Column;
                    break;
                case FieldNameType.Alias:
                    key = f => f.Alias ?? f.DisplayName;
                    break;
                default:
                    key = f => f.Name;
                    break;
            }
            FieldRecord found = FieldRecords.FirstOrDefault(f => string.Equals(key(f), name, StringComparison.OrdinalIgnoreCase));
            if (found == null)
            {
                throw new ArgumentException("No field '" + name + "' in table " + Record.Table + ".", "name");
            }
            return found;
        }

        /// <summary>The ids of the linked records of one table (the committed links, or the staged ones).</summary>
        internal Guid[] GetLinkedIds(string table)
        {
            return (PendingLinks ?? Record.Links)
                .Where(l => string.Equals(l.Table, table, StringComparison.OrdinalIgnoreCase))
                .Select(l => l.ID).ToArray();
        }

        /// <summary>Stages the links to one table, keeping the links to the others.</summary>
        internal void SetLinkedIds(string table, IEnumerable<Guid> ids)
        {
            List<LinkRecord> links = (PendingLinks ?? Record.Links)
                .Where(l => !string.Equals(l.Table, table, StringComparison.OrdinalIgnoreCase)).ToList();
            links.AddRange(ids.Distinct().Select(id => new LinkRecord { Table = table, ID = id }));
            PendingLinks = links;
        }

        public override string ToString()
        {
            return Record.Table + " " + Record.ID;
        }
    }

    /// <summary>An entity's values by field name.</summary>
    public partial class EntityFieldCollection
    {
        private readonly MutableEntity entity;

        internal EntityFieldCollection(MutableEntity entity)
        {
            this.entity = entity;
        }

        public object this[string name, bool isRealName]
        {
            get { return this[name, isRealName ? FieldNameType.InternalName : FieldNameType.Display]; }
            set { this[name, isRealName ? FieldNameType.InternalName : FieldNameType.Display] = value; }
        }

        public object this[string name, FieldNameType nameType]
        {
            get { return entity.GetFieldValue(entity.FindField(name, nameType)); }
            set { entity.SetFieldValue(entity.FindField(name, nameType), value); }
        }
    }

    /// <summary>A read-only list of entities returned by the managers.</summary>
    public partial class MutableEntityList<T> : IEnumerable<T> where T : MutableEntity
    {
        internal readonly List<T> Items;

        internal MutableEntityList(IEnumerable<T> items)
        {
            Items = items.ToList();
        }

        public int Count { get { return Items.Count; } }

        public T this[int index] { get { return Items[index]; } }

        public IEnumerator<T> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    /// <summary>The records of one table of the database file: descriptors, look-up by id, creation.</summary>
    public abstract partial class MutableEntityManager<T> : MutableEntityManager where T : MutableEntity
    {
        internal readonly ActFramework Framework;
        internal readonly string Table;

        internal MutableEntityManager(ActFramework framework, string table)
        {
            Framework = framework;
            Table = table;
        }

        /// <summary>Makes the typed entity object for a record.</summary>
        internal virtual T Wrap(EntityRecord record)
        {
            T entity = (T)Activator.CreateInstance(typeof(T), true);
            entity.Attach(Framework, record);
            return entity;
        }

        /// <summary>Makes the typed field descriptor for a field of this table.</summary>
        internal abstract MutableEntityFieldDescriptor MakeDescriptor(FieldRecord field);

        public MutableEntityFieldDescriptor[] GetMutableEntityFieldDescriptors()
        {
            return Framework.RequireStore().FieldsOf(Table).Select(MakeDescriptor).ToArray();
        }

        /// <summary>A new entity of this table; it is written to the file by its Update.</summary>
        internal T CreateEntity()
        {
            Framework.RequireStore();
            return Wrap(new EntityRecord { Table = Table, ID = Guid.NewGuid() });
        }

        /// <summary>All records of this table, in file order.</summary>
        internal IEnumerable<T> AllEntities()
        {
            return Framework.RequireStore().RecordsOf(Table).ToList().Select(Wrap);
        }

        /// <summary>The records with the given ids, in the order of the ids; unknown ids are skipped.</summary>
        internal IEnumerable<T> EntitiesById(IEnumerable<Guid> ids)
        {
            ActStore store = Framework.RequireStore();
            return (ids ?? new Guid[0])
                .Select(store.FindRecord)
                .Where(r => r != null && string.Equals(r.Table, Table, StringComparison.OrdinalIgnoreCase))
                .ToList()
                .Select(Wrap);
        }

        /// <summary>Orders entities by the sort criteria's fields (the first criterion first); null keeps the order.</summary>
        internal static IEnumerable<T> Sort(IEnumerable<T> entities, Act.Shared.Collections.SortCriteria[] sortCriteria)
        {
            if (sortCriteria == null || sortCriteria.Length == 0)
            {
                return entities;
            }
            IOrderedEnumerable<T> sorted = null;
            foreach (Act.Shared.Collections.SortCriteria c in sortCriteria)
            {
                Func<T, object> key = e => c.Field.GetValue(e);
                bool descending = c.Direction == System.ComponentModel.ListSortDirection.Descending;
                IComparer<object> comparer = Comparer<object>.Default;
                sorted = sorted == null
                    ? (descending ? entities.OrderByDescending(key, comparer) : entities.OrderBy(key, comparer))
                    : (descending ? sorted.ThenByDescending(key, comparer) : sorted.ThenBy(key, comparer));
            }
            return sorted;
        }
    }
}
