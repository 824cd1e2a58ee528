/*
 * Builds a flat, JSON-friendly snapshot of an ACT field's settings from its FieldDescriptor:
 * length, default value, picklist options and items, decimal limits, and the read-only and
 * calculated flags. The two-argument constructor does all the work. It reads each attribute only
 * when the descriptor's attribute collection holds it, so a missing attribute leaves its property
 * at the type default. Picklist settings are copied only after the framework resolves the linked
 * picklist by ID. The framework reference, the descriptor and the picklist items are skipped in
 * JSON, and FieldDescriptorName carries the descriptor's name instead.
 */
using Act.Framework;
using Act.Framework.Database;
using Act.Framework.PickLists;
using IxmeRa.Classes.Picklists;
using System;
using System.Collections.Generic;

namespace IxmeRa.Classes
{
    public class ExtendedFieldProperties
    {
        #region Variables

        /// <summary>
        /// Skipped in JSON, like the descriptor and the picklist items, so serialized output holds
        /// only the plain values copied out of them.
        /// </summary>
        [Newtonsoft.Json.JsonIgnoreAttribute]
        private ActFramework _actfwk;

        #endregion

        #region Properties

        [Newtonsoft.Json.JsonIgnoreAttribute]
        public FieldDescriptor FieldDescriptor { get; private set; }

        public int MaxLength { get; private set; }

        public object DefaultValue { get; private set; }

        public bool IsReadOnly { get; set; }

        public bool IsPickListLinked { get; set; }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        public List<PickListItemValue> PickListValues { get; set; }

        public bool IsTypeAhead { get; set; }

        public bool IsLimitedToList { get; set; }

        public bool IsDescriptionVisible { get; set; }

        public bool IsMultiSelect { get; set; }

        public bool IsEditable { get; set; }

        public int RightDecimals { get; set; }

        public decimal MaxValue { get; set; }

        public string PicklistName { get; set; }

        public bool IsCalculated { get; set; }

        /// <summary>
        /// Reads through to the descriptor, so it only has a value once the two-argument
        /// constructor has set FieldDescriptor.
        /// </summary>
        public string FieldDescriptorName
        {
            get { return FieldDescriptor.Name; }
        }

        #endregion

        #region Constructors

        public ExtendedFieldProperties()
        {
        }

        public ExtendedFieldProperties(ActFramework actFwk, FieldDescriptor fd)
        {
            _actfwk = actFwk;

            FieldDescriptor = fd;

            LengthAttribute length;
            DefaultValueAttribute defValue;
            PickListAttribute picklist = null;
            DecimalPrecisionAttribute decimalPrecision;
            PickList pl = null;

            IsCalculated = FieldDescriptor.FieldDataType == FieldDataType.Calculated;

            // This and the later attribute blocks run only when the property is present, otherwise
            // MaxLength stays 0, DefaultValue null and RightDecimals and MaxValue 0.
            if (FieldDescriptor.Attributes.Contains(FieldProperty.Length))
            {
                length = (LengthAttribute)FieldDescriptor.Attributes[FieldProperty.Length];
                MaxLength = length.Length;
            }

            if (FieldDescriptor.Attributes.Contains(FieldProperty.DefaultValue))
            {
                defValue = (DefaultValueAttribute)FieldDescriptor.Attributes[FieldProperty.DefaultValue];
                DefaultValue = defValue.DefaultValue;
            }

            if (FieldDescriptor.Attributes.Contains(FieldProperty.PickList))
                picklist = (PickListAttribute)FieldDescriptor.Attributes[FieldProperty.PickList];

            if (picklist != null)
                pl = _actfwk.PickLists.GetPickList(picklist.PickListID);

            // pl stays null when there is no picklist attribute or the lookup by ID returns null,
            // leaving every picklist flag false and PicklistName and PickListValues null.
            if (pl != null)
            {
                PicklistName = pl.Name;

                IsPickListLinked = true;
                IsLimitedToList = picklist.IsLimitToList;
                IsMultiSelect = picklist.IsMultiSelect;
                IsDescriptionVisible = picklist.ShowDescription;
                IsTypeAhead = picklist.IsTypeAhead;
                IsEditable = pl.IsEditable;

                PickListValues = new List<PickListItemValue>();

                foreach (Act.Framework.PickLists.PickListItem picklistItem in pl.Items)
                {
                    PickListValues.Add(new PickListItemValue(){ Value = picklistItem.Value, Description = picklistItem.Description });
                }
            }

            if (FieldDescriptor.Attributes.Contains(FieldProperty.DecimalPrecision))
            {
                decimalPrecision = (DecimalPrecisionAttribute)FieldDescriptor.Attributes[FieldProperty.DecimalPrecision];
                RightDecimals = decimalPrecision.RightPrecision;
                // For LeftPrecision 5, Math.Pow gives 100000 and MaxValue becomes 99999, the
                // largest whole number with five digits.
                MaxValue = Convert.ToDecimal(Math.Pow(10, decimalPrecision.LeftPrecision)) - 1;
            }

            IsReadOnly = FieldDescriptor.IsReadOnly;
        }

        #endregion
    }
}
