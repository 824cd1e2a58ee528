// Stand-in for the Act! SDK (Act.Framework.Entities, Act.Framework.MutableEntities,
// Act.Framework.ComponentModel, Act.Framework.CustomEntities): the manager and field-descriptor
// members the 003 plug-in calls beyond the base - the untyped manager it casts to, field
// descriptors by alias and caption, custom tables made by the plug-in, values of custom rows.
// All of it reads and writes the one database file of ActStore.cs.
namespace Act.Framework.Entities
{
    using System;
    using Act.Framework.ComponentModel;

    /// <summary>The manager of one table, as the callers reach it untyped.</summary>
    public abstract partial class EntityManager
    {
        internal abstract DBFieldDescriptor[] Descriptors();

        /// <summary>The table's fields; the array has the table's own descriptor type.</summary>
        public DBFieldDescriptor[] GetFieldDescriptors()
        {
            return Descriptors();
        }

    }
}

namespace Act.Framework.MutableEntities
{
    using System;
    using System.Linq;
    using Act.Framework.ComponentModel;

    /// <summary>The built-in contact properties a field can hold.</summary>
    public enum PropertyID
    {
        None,
        FirstName,
        LastName,
        Title,
        Company,
        Department,
        Phone,
    }

    public abstract partial class MutableEntityManager : Act.Framework.Entities.EntityManager
    {
        public MutableEntityFieldDescriptor[] GetMutableEntityFieldDescriptors()
        {
            return (MutableEntityFieldDescriptor[])Descriptors();
        }
    }

    public abstract partial class MutableEntityManager<T>
    {
        /// <summary>The descriptors in an array of their own type (callers cast it to ContactFieldDescriptor[], ...).</summary>
        internal override DBFieldDescriptor[] Descriptors()
        {
            MutableEntityFieldDescriptor[] all = Framework.RequireStore().FieldsOf(Table).Select(MakeDescriptor).ToArray();
            Type type = all.Length == 0 ? typeof(MutableEntityFieldDescriptor) : all[0].GetType();
            Array typed = Array.CreateInstance(type, all.Length);
            Array.Copy(all, typed, all.Length);
            return (DBFieldDescriptor[])typed;
        }
    }

    public abstract partial class MutableEntity
    {
        /// <summary>The value of a field by real name (true) or display name (false).</summary>
        public object GetCustomFieldValue(string name, bool isRealName)
        {
            return Fields[name, isRealName];
        }
    }
}

namespace Act.Framework.ComponentModel
{
    using System;
    using Act.Framework.MutableEntities;

    public abstract partial class DBFieldDescriptor
    {
        public Act.Framework.Database.FieldDataType DataType { get { return ACTFieldType; } }

        /// <summary>The value a new record gets: none in the database file.</summary>
        public object DefaultValue { get { return null; } }

        /// <summary>Which built-in contact property the field holds (None for the others).</summary>
        public PropertyID FieldID
        {
            get
            {
                switch (Field.Column.ToUpperInvariant())
                {
                    case "FIRSTNAME": return PropertyID.FirstName;
                    case "LASTNAME": return PropertyID.LastName;
                    case "JOBTITLE": return PropertyID.Title;
                    case "COMPANYNAME": return PropertyID.Company;
                    case "DEPARTMENT": return PropertyID.Department;
                    case "PHONE": return PropertyID.Phone;
                    default: return PropertyID.None;
                }
            }
        }

        /// <summary>The field's definition: its column (Name) in its table.</summary>
        public Act.Framework.Database.FieldDescriptor Definition
        {
            get { return new Act.Framework.Database.FieldDescriptor(Field); }
        }
    }
}

namespace Act.Framework.CustomEntities
{
    using System;
    using System.Linq;
    using Act.Framework.MutableEntities;

    public partial class CustomEntityDescriptor
    {
    }

    public abstract partial class CustomEntity
    {
        /// <summary>The row's values by field name (as Fields).</summary>
        public EntityFieldCollection CustomEntityFields { get { return Fields; } }
    }

    public partial class CustomEntityManager
    {
        /// <summary>
        /// Adds a custom table to the database file; a sub-entity of <paramref name="parent"/>
        /// unless the parent is None. A table of that name already there throws.
        /// </summary>
        public CustomEntityDescriptor CreateCustomEntity(string name, string displayName, ParentEntity parent, bool isSubEntity, string description)
        {
            ActStore store = Framework.RequireStore();
            if (store.FindTable(name) != null)
            {
                throw new InvalidOperationException("The table " + name + " already exists.");
            }
            TableRecord table = new TableRecord { ID = Guid.NewGuid(), Name = name, DisplayName = displayName, Parent = parent.ToString() };
            lock (store.Tables)
            {
                store.Tables.Add(table);
            }
            store.Save();
            return new CustomEntityDescriptor(Framework, table);
        }

    }

    public partial class CustomSubEntityManager<T>
    {
        public CustomEntityFieldDescriptor[] GetFields()
        {
            return GetCustomEntityFieldDescriptors();
        }

        /// <summary>The field of that real name (true) or display name (false), or null.</summary>
        public CustomEntityFieldDescriptor GetCustomEntityFieldDescriptor(string name, bool isRealName)
        {
            return GetCustomEntityFieldDescriptors().FirstOrDefault(f => string.Equals(isRealName ? f.Name : f.DisplayName, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The Act! products the database is licensed for (its "Product.&lt;name&gt;" preferences).</summary>
        public ActLicense ActLicense { get { return new ActLicense(Framework); } }

        /// <summary>The table's name in the database (what SQL on it names).</summary>
        public string PhysicalName { get { return "TBL_" + Descriptor.Name.ToUpperInvariant(); } }

        public CustomEntityList<T> GetCustomEntities(Act.Shared.Collections.SortCriteria[] sortCriteria)
        {
            return GetCustomEntities(sortCriteria, null);
        }

        public CustomEntityList<T> GetCustomSubEntities(MutableEntity parent)
        {
            return GetCustomSubEntities(parent, null);
        }
    }

    public partial class CustomSubEntity
    {
        public Act.Framework.Contacts.ContactList GetContacts()
        {
            return GetContacts(null);
        }
    }

    public partial class CustomEntityList<T>
    {
        /// <summary>The fields a list view of these rows shows.</summary>
        public System.Collections.Generic.List<CustomEntityFieldDescriptor> DataDescriptors { get; } = new System.Collections.Generic.List<CustomEntityFieldDescriptor>();
    }
}

namespace Act.Shared
{
    /// <summary>Act! add-on products a database can be licensed for.</summary>
    public enum IntegratableProducts
    {
        POLS,
    }
}

namespace Act.Framework.CustomEntities
{
    using System;

    /// <summary>The add-on products of the database: a product is there when the file's preference "Product.&lt;name&gt;" is "true".</summary>
    public partial class ActLicense
    {
        private readonly ActFramework framework;

        internal ActLicense(ActFramework framework)
        {
            this.framework = framework;
        }

        public bool HasProduct(Act.Shared.IntegratableProducts product)
        {
            string value;
            return framework.RequireStore().Preferences.TryGetValue("Product." + product, out value)
                && string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
