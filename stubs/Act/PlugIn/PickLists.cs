// Stand-in for the Act! SDK (Act.Framework.PickLists): the pick-list members the 003 plug-in
// calls beyond the base - creating a list, adding, clearing and describing its items, finding a
// list by id or name, and saving a changed list to the database file.
namespace Act.Framework.PickLists
{
    using System;
    using System.Linq;

    public enum PickListType
    {
        Unknown,
        Text,
        Number,
        Date,
        Currency,
    }

    public partial class PickListItem
    {
        /// <summary>A new item; it belongs to a list once added to its Items.</summary>
        public PickListItem(string value, string description)
            : this(new PickListItemRecord { Value = value, Description = description ?? "" })
        {
        }
    }

    public partial class PickListItemCollection
    {
        /// <summary>The item of that value (ignoring case), or null.</summary>
        public PickListItem this[string value]
        {
            get
            {
                PickListItemRecord item = Record.Items.FirstOrDefault(i => string.Equals(i.Value, value, StringComparison.OrdinalIgnoreCase));
                return item == null ? null : new PickListItem(item);
            }
        }

        /// <summary>Adds the item to the list (saved by the manager's UpdatePickList).</summary>
        public PickListItem Add(PickListItem item)
        {
            Record.Items.Add(item.Record);
            InnerList.Add(item);
            return item;
        }

        public new void Clear()
        {
            Record.Items.Clear();
            InnerList.Clear();
        }
    }

    public partial class PickList
    {
        /// <summary>Whether users may add items as they type (the file's editable attribute is not kept: always).</summary>
        public bool IsEditable { get { return true; } }
    }

    public partial class PickListManager
    {
        /// <summary>A new, empty pick list of that name, added to the database file.</summary>
        public PickList CreatePickList(PickListType type, string name)
        {
            ActStore store = Framework.RequireStore();
            PickListRecord record = new PickListRecord { ID = Guid.NewGuid(), Name = name, Type = type.ToString() };
            lock (store.PickLists)
            {
                store.PickLists.Add(record);
            }
            store.Save();
            return new PickList(Framework, record);
        }

        /// <summary>Saves the list's items to the database file.</summary>
        public void UpdatePickList(PickList pickList)
        {
            Framework.RequireStore().Save();
        }

        public PickList GetPickList(Guid pickListID)
        {
            PickListRecord record = Framework.RequireStore().PickLists.FirstOrDefault(p => p.ID == pickListID);
            return record == null ? null : new PickList(Framework, record);
        }

        /// <summary>The lists by name.</summary>
        public PickListManager PickLists { get { return this; } }

        public PickList this[string name] { get { return GetPickList(name); } }
    }
}

namespace Act.Shared.Collections
{
    using System;

    /// <summary>A record as a list holds it.</summary>
    public partial interface IData
    {
        Guid ID { get; }
    }

    /// <summary>A list of records (read through any base type of its records).</summary>
    public partial interface DataList<out T>
    {
        int Count { get; }

        void Sort(SortCriteria[] sortCriteria);
    }
}

namespace Act.Framework.MutableEntities
{
    using System.Linq;
    using Act.Shared.Collections;

    public abstract partial class MutableEntity : IData
    {
    }

    public partial class MutableEntityList<T> : DataList<T>
    {
        /// <summary>Orders the list by the sort criteria's fields.</summary>
        public void Sort(SortCriteria[] sortCriteria)
        {
            T[] sorted = MutableEntityManager<T>.Sort(Items.ToList(), sortCriteria).ToArray();
            Items.Clear();
            Items.AddRange(sorted);
        }
    }
}
