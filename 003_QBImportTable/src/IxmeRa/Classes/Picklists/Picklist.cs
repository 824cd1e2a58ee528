/*
 * Plain data holders for a pick list and its items. Each item pairs a value with an optional
 * description, and the item's text form combines the two.
 */
using Act.Framework.PickLists;
using System;
using System.Collections.Generic;

namespace IxmeRa.Classes.Picklists
{
    public class Picklist
    {
        public bool IsAutoInsert { get; set; }
        public DateTimeOffset CreateDate { get; }
        public Guid LastItemAdded { get; }
        public string Name { get; set; }
        public string Description { get; set; }
        public List<PickListItemValue> Items { get; set; }
        public bool IsEditable { get; set; }
        public DateTimeOffset EditDate { get; set; }
        public PickListType Type { get; set; }
        public Guid ID { get; set; }
    }

    public class PickListItemValue
    {
        public object Value { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Returns the value alone when the description is null or empty. Otherwise it returns the
        /// value and description joined with no separator; for example, Value 5 with Description
        /// "Box" gives "5Box".
        /// </summary>
        public override string ToString()
        {
            if (Description == null || Description.ToString() == "")
            {
                return Value.ToString();
            }
            return Value.ToString() + "" + Description.ToString();
        }
    }
}
