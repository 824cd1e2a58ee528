using System;
using System.Collections.Generic;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Framework.Database;

namespace IxmeRa.Classes
{
    /// <summary>
    /// This class encapsulates a custom table.
    /// </summary>
    public sealed class CustomTableObject : IComparable
    {
        /// <summary>
        /// Despite the name, this holds the framework object; ReloadFields queries its field list
        /// for this table.
        /// </summary>
        private ActFramework fieldDescriptors;
        private CustomSubEntityManager<CustomSubEntity> table;

        /// <summary>
        /// Gets the custom entity descriptor for the custom entity.
        /// </summary>
        public CustomEntityDescriptor Table { get; private set; }


        /// <summary>
        /// Gets a collection of custom fields on the table
        /// </summary>
        public List<MutableEntityFieldDescriptor> CustomFields { get; private set; }

        public List<ExtendedFieldProperties> ExtendedFieldProperties { get; private set; }

        /// <summary>
        /// Gets a flag indicating whether this table is linked to contacts
        /// </summary>
        public bool LinkedToContacts
        {
            // ParentEntity is a flag set, so a table can report several of these links at once.
            get { return Table.ParentEntity.HasFlag(ParentEntity.Contact); }
        }

        /// <summary>
        /// Gets flag indicating whether this table is linked to groups
        /// </summary>
        public bool LinkedToGroups
        {
            get { return Table.ParentEntity.HasFlag(ParentEntity.Group); }
        }

        /// <summary>
        /// Gets a flag indicating whether this table is linked to companies
        /// </summary>
        public bool LinkedToCompanies
        {
            get { return Table.ParentEntity.HasFlag(ParentEntity.Company); }
        }

        /// <summary>
        /// Gets a flag indicating whether this table is linked to opportunities
        /// </summary>
        public bool LinkedToOpportunities
        {
            get { return Table.ParentEntity.HasFlag(ParentEntity.Opportunity); }
        }

        /// <summary>
        /// Initializes a new instance of a CustomTableObject
        /// </summary>
        /// <param name="table">The custom table upon which we gather information</param>
        /// <param name="desc">The custom table descriptor</param>
        /// <param name="actFwk">The actFramework object upon which we operate</param>
        public CustomTableObject(CustomSubEntityManager<CustomSubEntity> table, CustomEntityDescriptor desc, ActFramework actFwk)
        {
            Table = desc;
            this.table = table;
            fieldDescriptors = actFwk;
            // Both field lists are populated before the constructor returns, so they are never
            // null afterwards.
            ReloadFields();
        }

        /// <summary>
        /// Gets the display name of the object.
        /// </summary>
        /// <returns>
        /// The display name of the underlying custom table.
        /// </returns>
        public override string ToString()
        {
            return Table.DisplayName;
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="object" />.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with the current <see cref="object" />.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to the current <see cref="object" />; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            try
            {
                // A null or non-CustomTableObject argument throws here and falls through to false
                // instead of propagating.
                return Table.Equals(((CustomTableObject)obj).Table);
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Gets a hascode of the object (to return the hashcode of the underlying
        /// entity descriptor.
        /// </summary>
        /// <returns>
        /// Hash code of the unedrlying entity descriptor
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes the same descriptor Equals compares, so equal objects always share a hash
            // code.
            return Table.GetHashCode();
        }

        /// <summary>
        /// Compares custom tables alphabetically by display name
        /// </summary>
        /// <param name="obj">The object to compare with.</param>
        /// <returns>the int value of an alphabetical comparison</returns>
        public int CompareTo(object obj)
        {
            // Compares the display names with culture-sensitive ordering; a null argument throws
            // rather than sorting first.
            return this.ToString().CompareTo(obj.ToString());
        }

        /// <summary>
        /// Rebuilds both lists from scratch, so callers holding the old list references keep stale
        /// copies.
        /// </summary>
        public void ReloadFields()
        {
            CustomFields = new List<MutableEntityFieldDescriptor>();
            foreach (MutableEntityFieldDescriptor desc in table.GetMutableEntityFieldDescriptors())
            {
                CustomFields.Add(desc);
            }
            // Sorted by display name for presentation; a field with a null display name throws
            // during the sort.
            CustomFields.Sort(delegate(MutableEntityFieldDescriptor a, MutableEntityFieldDescriptor b)
            {
                return a.DisplayName.CompareTo(b.DisplayName);
            }); 

            this.ExtendedFieldProperties = new List<global::IxmeRa.Classes.ExtendedFieldProperties>();
            // These come from the framework field list rather than the sub-entity manager, so this
            // list is not sorted and need not line up index-for-index with CustomFields.
            foreach (FieldDescriptor desc in fieldDescriptors.Fields.GetFields(Table))
            {
                this.ExtendedFieldProperties.Add(new ExtendedFieldProperties(fieldDescriptors, desc));
            }

        }
    }
}
