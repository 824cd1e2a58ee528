// Stand-in for the Act! SDK (Act.Framework.PickLists): the database's pick lists, from the
// <PickLists> element of the database file.
namespace Act.Framework.PickLists
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public partial class PickListItem
    {
        internal readonly PickListItemRecord Record;

        internal PickListItem(PickListItemRecord record)
        {
            Record = record;
        }

        public string Value { get { return Record.Value; } }

        public string Description { get { return Record.Description; } set { Record.Description = value; } }

        public override string ToString()
        {
            return Value;
        }
    }

    /// <summary>The items of a pick list: a CollectionBase (as the plug-in counts and removes them)
    /// holding the list's items, each change written through to the list.</summary>
    public partial class PickListItemCollection : CollectionBase, IEnumerable<PickListItem>
    {
        internal readonly PickListRecord Record;

        internal PickListItemCollection(PickListRecord record)
        {
            Record = record;
            foreach (PickListItemRecord item in record.Items)
            {
                InnerList.Add(new PickListItem(item));
            }
        }

        public new int Count { get { return Record.Items.Count; } }

        public PickListItem this[int index] { get { return new PickListItem(Record.Items[index]); } }

        public new IEnumerator<PickListItem> GetEnumerator()
        {
            return Record.Items.Select(i => new PickListItem(i)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            Record.Items.RemoveAt(index);
        }
    }

    public partial class PickList
    {
        internal readonly ActFramework Framework;
        internal readonly PickListRecord Record;

        internal PickList(ActFramework framework, PickListRecord record)
        {
            Framework = framework;
            Record = record;
        }

        public Guid PickListID { get { return Record.ID; } }

        public string Name { get { return Record.Name; } }

        public PickListItemCollection Items { get { return new PickListItemCollection(Record); } }
    }

    public partial class PickListManager
    {
        internal readonly ActFramework Framework;

        internal PickListManager(ActFramework framework)
        {
            Framework = framework;
        }

        /// <summary>The pick list of that name (case-insensitive), or null.</summary>
        public PickList GetPickList(string name)
        {
            PickListRecord record = Framework.RequireStore().PickLists
                .FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
            return record == null ? null : new PickList(Framework, record);
        }
    }
}
