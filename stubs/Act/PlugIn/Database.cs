// Stand-in for the Act! SDK (Act.Framework, Act.Framework.Database): what the 003 plug-in's field
// builder calls - the logon by server and database name (or by the database file's name and
// folder), the database lock held while the schema changes, and field descriptors that add
// fields to a table of the database file (written at once, as Act! does on a schema change).
namespace Act.Framework
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Act.Framework.Database;

    /// <summary>Why the database is locked (shown to the other users by Act!).</summary>
    public enum DatabaseLockReason
    {
        SchemaChange,
        BuildQuickbooksFields,
        Import,
    }

    public partial class ActFramework
    {
        /// <summary>
        /// The databases open in this process, by file and by server and database name. Sessions the
        /// plug-in opens by name share the data of the session that opened the file first, so what
        /// one writes the other sees (and a save by one does not undo the other's changes).
        /// </summary>
        private static readonly Dictionary<string, ActStore> OpenStores = new Dictionary<string, ActStore>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Logs on to the database <paramref name="databaseName"/> on <paramref name="hostName"/>:
        /// the database file a session of this process opened under that server and name.
        /// </summary>
        public void LogOn(string userName, string password, string hostName, string databaseName)
        {
            ActStore store;
            lock (OpenStores)
            {
                if (!OpenStores.TryGetValue(hostName + "|" + databaseName, out store))
                {
                    throw new FileNotFoundException("No Act! database " + databaseName + " on " + hostName + ".");
                }
            }
            LogOnShared(store, userName, password);
        }

        /// <summary>Logs on to the database file <paramref name="bookName"/> in the folder <paramref name="dataPath"/>.</summary>
        public void LogonToDatabase(string userName, string password, string bookName, string dataPath)
        {
            string path = Path.GetFullPath(Path.Combine(dataPath ?? "", bookName ?? ""));
            ActStore store;
            lock (OpenStores)
            {
                OpenStores.TryGetValue(path, out store);
            }
            if (store == null)
            {
                LogOn(path, userName, password);
                return;
            }
            LogOnShared(store, userName, password);
        }

        /// <summary>Signs on to an open database as LogOn does: an unknown user or a wrong password throws InvalidLogonException.</summary>
        private void LogOnShared(ActStore store, string userName, string password)
        {
            UserRecord user = store.FindUser(userName);
            if (user == null || !string.Equals(user.Password, password ?? "", StringComparison.Ordinal))
            {
                throw new InvalidLogonException("Logon refused: no such user in this database, or the password does not match.");
            }
            LogOff();
            Store = store;
            CurrentUser = new Act.Framework.Users.User(this, user);
        }

        /// <summary>Notes the database a logon opened (the first session of a file keeps it).</summary>
        partial void Opened(ActStore store)
        {
            lock (OpenStores)
            {
                string path = Path.GetFullPath(store.Path);
                if (!OpenStores.ContainsKey(path))
                {
                    OpenStores[path] = store;
                    OpenStores[CurrentHost + "|" + store.Name] = store;
                }
            }
        }

        /// <summary>Reads the database file again (another program may have written it).</summary>
        public void Refresh()
        {
            RequireStore().Reload();
        }

        public bool IsDatabaseOpen()
        {
            return IsLoggedOn;
        }

        public DatabaseManager Database
        {
            get { return new DatabaseManager(this); }
        }

        public FieldDescriptorManager Fields
        {
            get { RequireStore(); return new FieldDescriptorManager(this); }
        }

        /// <summary>Fields made through the calculated-fields manager are plain fields here.</summary>
        public FieldDescriptorManager AdvancedCalculatedFields
        {
            get { return Fields; }
        }

        /// <summary>The display name of the user-made field of that column name, in any table; null when there is none.</summary>
        public object GetCustomFieldValue(string name)
        {
            FieldRecord field = RequireStore().Fields.FirstOrDefault(f => f.IsCustom && string.Equals(f.Column, name, StringComparison.OrdinalIgnoreCase));
            return field == null ? null : field.DisplayName;
        }
    }

    internal sealed partial class ActStore
    {
        /// <summary>Replaces the data in memory with the file's, keeping this object (the sessions sharing it see the new data).</summary>
        internal void Reload()
        {
            ActStore file = Open(Path);
            lock (sync)
            {
                Name = file.Name;
                Users.Clear();
                Users.AddRange(file.Users);
                Tables.Clear();
                Tables.AddRange(file.Tables);
                Fields.Clear();
                Fields.AddRange(file.Fields);
                Records.Clear();
                Records.AddRange(file.Records);
                PickLists.Clear();
                PickLists.AddRange(file.PickLists);
                Preferences.Clear();
                foreach (KeyValuePair<string, string> p in file.Preferences)
                {
                    Preferences[p.Key] = p.Value;
                }
            }
        }
    }
}

namespace Act.Framework.Database
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Act.Framework.CustomEntities;

    /// <summary>The lock a session holds on the database while it changes the schema.</summary>
    public partial class DatabaseManager
    {
        /// <summary>The locks held, by database file.</summary>
        private static readonly Dictionary<string, DatabaseLockReason> Locks = new Dictionary<string, DatabaseLockReason>(StringComparer.OrdinalIgnoreCase);
        private readonly ActFramework framework;

        internal DatabaseManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public void LockDatabase(DatabaseLockReason reason)
        {
            string path = System.IO.Path.GetFullPath(framework.RequireStore().Path);
            lock (Locks)
            {
                Locks[path] = reason;
            }
        }

        public void UnlockDatabase()
        {
            string path = System.IO.Path.GetFullPath(framework.RequireStore().Path);
            lock (Locks)
            {
                Locks.Remove(path);
            }
        }

        public string HostName { get { return framework.CurrentHost; } }

        public string DatabaseName { get { return framework.CurrentDatabase; } }
    }

    /// <summary>How a yes/no value is written as text.</summary>
    public enum DatabaseBoolConvertStyle
    {
        ToStringQueryValue,
    }

    public enum FieldProperty
    {
        Length,
        MaxLength,
        DecimalPrecision,
        DefaultValue,
        PickList,
    }

    /// <summary>A property of a field (its length, precision, default value, pick list).</summary>
    public abstract partial class FieldDescriptorAttribute
    {
    }

    public partial class LengthAttribute : FieldDescriptorAttribute
    {
        public LengthAttribute(int length)
        {
            Length = length;
        }

        public int Length { get; private set; }
    }

    public partial class DecimalPrecisionAttribute : FieldDescriptorAttribute
    {
        public DecimalPrecisionAttribute(int leftPrecision, int rightPrecision)
        {
            LeftPrecision = leftPrecision;
            RightPrecision = rightPrecision;
        }

        public int LeftPrecision { get; private set; }

        public int RightPrecision { get; private set; }
    }

    public partial class DefaultValueAttribute : FieldDescriptorAttribute
    {
        public DefaultValueAttribute(object defaultValue)
        {
            DefaultValue = defaultValue;
        }

        public object DefaultValue { get; private set; }
    }

    public partial class PickListAttribute : FieldDescriptorAttribute
    {
        public PickListAttribute(Guid pickListID)
        {
            PickListID = pickListID;
        }

        public Guid PickListID { get; private set; }
        public bool IsLimitToList { get; set; }
        public bool IsMultiSelect { get; set; }
        public bool ShowDescription { get; set; }
        public bool IsTypeAhead { get; set; }
    }

    /// <summary>
    /// A field to add to a table (built-in record type or custom table), or one the table has.
    /// FieldDescriptorManager.Add writes a new one to the database file.
    /// </summary>
    public partial class FieldDescriptor : DescriptorBase
    {
        internal readonly string Table;

        public FieldDescriptor(string name, RecordType recordType, FieldDataType dataType)
            : this(name, name, recordType.ToString(), dataType)
        {
        }

        public FieldDescriptor(string displayName, string name, RecordType recordType, FieldDataType dataType)
            : this(name, displayName, recordType.ToString(), dataType)
        {
        }

        public FieldDescriptor(string name, string displayName, CustomEntityDescriptor table, FieldDataType dataType)
            : this(name, displayName, table.Name, dataType)
        {
        }

        private FieldDescriptor(string name, string displayName, string table, FieldDataType dataType)
        {
            Name = name;
            DisplayName = displayName;
            Table = table;
            FieldDataType = dataType;
            Attributes = new FieldDescriptorAttributeCollection();
            AllowBlank = true;
        }

        /// <summary>A field the table has, with its length and the id of its pick list (Guid.Empty: none).</summary>
        internal FieldDescriptor(FieldRecord field, Guid pickListID)
            : this(field.Column, field.DisplayName, field.Table, ParseType(field.Type))
        {
            Alias = field.Alias;
            if (field.Length > 0)
            {
                Attributes[FieldProperty.Length] = new LengthAttribute(field.Length);
            }
            if (pickListID != Guid.Empty)
            {
                Attributes[FieldProperty.PickList] = new PickListAttribute(pickListID);
            }
        }

        internal FieldDescriptor(FieldRecord field)
            : this(field, Guid.Empty)
        {
        }

        public string DisplayName { get; private set; }
        public FieldDataType FieldDataType { get; private set; }
        public bool Index { get; set; }
        public bool ReadOnly { get; set; }
        public bool IsReadOnly { get { return ReadOnly || FieldDataType == FieldDataType.Calculated; } }
        public bool AllowBlank { get; set; }
        public bool IsTracked { get; set; }
        public bool IsPrimary { get; set; }
        public bool IsLookup { get; set; }

        public FieldDescriptorAttributeCollection Attributes { get; private set; }

        public void Add(FieldProperty property, FieldDescriptorAttribute attribute)
        {
            Attributes[property] = attribute;
        }

        private static FieldDataType ParseType(string type)
        {
            FieldDataType t;
            return Enum.TryParse(type, true, out t) ? t : FieldDataType.Character;
        }

        public partial class FieldDescriptorAttributeCollection
        {
            private readonly Dictionary<FieldProperty, FieldDescriptorAttribute> items = new Dictionary<FieldProperty, FieldDescriptorAttribute>();

            public bool Contains(FieldProperty property)
            {
                return items.ContainsKey(property);
            }

            public FieldDescriptorAttribute this[FieldProperty property]
            {
                get { FieldDescriptorAttribute a; return items.TryGetValue(property, out a) ? a : null; }
                set { items[property] = value; }
            }
        }
    }

    /// <summary>The fields of the database's tables: adding one writes it to the database file.</summary>
    public partial class FieldDescriptorManager
    {
        private readonly ActFramework framework;

        internal FieldDescriptorManager(ActFramework framework)
        {
            this.framework = framework;
        }

        /// <summary>Adds the field to its table and saves the file; a column the table has already throws.</summary>
        public void Add(FieldDescriptor field)
        {
            ActStore store = framework.RequireStore();
            if (store.FieldsOf(field.Table).Any(f => string.Equals(f.Column, field.Name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new InvalidOperationException("The field " + field.Name + " already exists in " + field.Table + ".");
            }
            LengthAttribute length = field.Attributes[FieldProperty.Length] as LengthAttribute ?? field.Attributes[FieldProperty.MaxLength] as LengthAttribute;
            lock (store.Fields)
            {
                store.Fields.Add(new FieldRecord
                {
                    Table = field.Table,
                    Column = field.Name,
                    DisplayName = field.DisplayName,
                    Type = field.FieldDataType.ToString(),
                    IsCustom = true,
                    Length = length == null ? 0 : length.Length,
                });
            }
            store.Save();
        }

        public void CreateField(FieldDescriptor field)
        {
            Add(field);
        }

        public void Save(FieldDescriptor field)
        {
            Add(field);
        }

        /// <summary>The fields of a custom table.</summary>
        public FieldDescriptor[] GetFields(CustomEntityDescriptor table)
        {
            ActStore store = framework.RequireStore();
            return store.FieldsOf(table.Name).Select(f => new FieldDescriptor(f, PickListID(store, f.PickList))).ToArray();
        }

        private static Guid PickListID(ActStore store, string name)
        {
            PickListRecord list = name == null ? null : store.PickLists.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
            return list == null ? Guid.Empty : list.ID;
        }
    }
}
