// Stand-in for the Act! SDK: the members 004 (DorleTro.API.Manager) calls beyond the base - the
// session's host and database names, the supplemental (workgroup) files folder, the
// synchronization state, the active users and My Record, links between contacts, companies and
// custom rows, filtered custom-row queries and contact lookups by criteria. All of it works on the
// one database file of ActStore.cs.
namespace Act.Framework.Entities
{
    using System;
    using Act.Framework.MutableEntities;

    /// <summary>The base of every Act! record.</summary>
    public abstract partial class Entity
    {
        public Guid ID { get { return ((MutableEntity)this).Record.ID; } }

        public Guid Id { get { return ID; } }
    }
}

namespace Act.Framework.MutableEntities
{
    public abstract partial class MutableEntity : Act.Framework.Entities.Entity
    {
        /// <summary>The same values as Fields.</summary>
        public EntityFieldCollection MutableFields { get { return Fields; } }
    }

    public partial class EntityFieldCollection
    {
        public void SetValue(string name, bool isRealName, object value)
        {
            this[name, isRealName] = value;
        }
    }
}

namespace Act.Framework.SupplementalFiles
{
    using System.IO;

    public enum SupplementalType
    {
        Documents,
        Attachments,
        ldml,
    }

    /// <summary>
    /// A folder of supplemental files: the workgroup files sit beside the database file, in
    /// "&lt;database&gt;-database files", one sub-folder per type.
    /// </summary>
    public partial class SupplementalFileLocation
    {
        private readonly ActFramework framework;

        internal SupplementalFileLocation(ActFramework framework)
        {
            this.framework = framework;
        }

        public string GetTypePath(SupplementalType type, bool create)
        {
            ActStore store = framework.RequireStore();
            string folder = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(store.Path)), store.Name + "-database files",
                type == SupplementalType.ldml ? "Layouts" : type.ToString());
            if (create)
            {
                Directory.CreateDirectory(folder);
            }
            return folder;
        }
    }

    public partial class SupplementalFileManager
    {
        internal SupplementalFileManager(ActFramework framework)
        {
            Workgroup = new SupplementalFileLocation(framework);
        }

        public SupplementalFileLocation Workgroup { get; private set; }
    }
}

namespace Act.Framework.Synchronization
{
    /// <summary>Whether the database is a synchronizing copy (the "IsSubscriberDB" preference of the file).</summary>
    public partial class SynchronizationManager
    {
        private readonly ActFramework framework;

        internal SynchronizationManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public bool IsSubscriberDB
        {
            get
            {
                string value;
                return framework.RequireStore().Preferences.TryGetValue("IsSubscriberDB", out value)
                    && string.Equals(value, "true", System.StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}

namespace Act.Framework
{
    using System;
    using System.Collections.Generic;
    using Act.Framework.Lookups;
    using Act.Framework.MutableEntities;
    using Act.Framework.SupplementalFiles;
    using Act.Framework.Synchronization;

    public partial class ActFramework
    {
        /// <summary>The database server: the file's "Host" preference, else this machine.</summary>
        public string CurrentHost
        {
            get
            {
                string host;
                return RequireStore().Preferences.TryGetValue("Host", out host) ? host : Environment.MachineName;
            }
        }

        /// <summary>The database name (the file's name attribute).</summary>
        public string CurrentDatabase
        {
            get { return RequireStore().Name; }
        }

        public SupplementalFileManager SupplementalFileManager
        {
            get { RequireStore(); return new SupplementalFileManager(this); }
        }

        public SynchronizationManager SynchronizationManager
        {
            get { RequireStore(); return new SynchronizationManager(this); }
        }
    }

    /// <summary>A condition on custom rows, used by CustomSubEntityManager.GetCustomEntities.</summary>
    public partial interface IFilterCriteria
    {
        bool Matches(MutableEntity entity);
    }

    /// <summary>Rows whose field equals a value (compared as text, ignoring case).</summary>
    public partial class ComparisonFilterCriteria : IFilterCriteria
    {
        public enum Operation
        {
            EqualTo,
        }

        private readonly MutableEntityFieldDescriptor field;
        private readonly Operation operation;
        private readonly object value;

        public ComparisonFilterCriteria(MutableEntityFieldDescriptor field, Operation operation, object value)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field");
            }
            this.field = field;
            this.operation = operation;
            this.value = value;
        }

        public bool Matches(MutableEntity entity)
        {
            object actual = field.GetValue(entity);
            return string.Equals(Convert.ToString(actual), Convert.ToString(value), StringComparison.OrdinalIgnoreCase);
        }
    }
}

namespace Act.Framework.Lookups
{
    using Act.Framework.Contacts;

    public partial class Criteria
    {
        /// <summary>A criterion against a special value: no value, yes, or no (a yes/no field).</summary>
        internal bool MatchesValue(Contact contact, ValueEnum value)
        {
            object raw = Column.Field.GetValue(contact);
            switch (value)
            {
                case ValueEnum._Null_: return raw == null || raw.ToString().Length == 0;
                case ValueEnum._True_: return raw is bool && (bool)raw;
                case ValueEnum._False_: return !(raw is bool && (bool)raw);
                case ValueEnum.Empty: return raw == null || raw.ToString().Trim().Length == 0;
                default: return raw != null && raw.ToString().Trim().Length > 0;
            }
        }
    }
}

namespace Act.Framework.Users
{
    public partial class UserManager
    {
        /// <summary>The users of the database (all of them are active in the stand-in).</summary>
        public User[] ActiveUsers
        {
            get { return GetUsers(); }
        }
    }
}

namespace Act.Framework.Contacts
{
    using System;
    using System.Linq;
    using Act.Framework.Companies;
    using Act.Shared.Collections;

    public partial class Contact
    {
        public CompanyList GetCompanies(SortCriteria[] sortCriteria)
        {
            return Framework.Companies.GetCompaniesByID(sortCriteria, GetLinkedIds("Company"));
        }
    }

    public partial class ContactManager
    {
        /// <summary>A list holding that one contact, as stored (generic, so GetContacts(null) keeps
        /// meaning every contact).</summary>
        public ContactList GetContacts<TContact>(TContact contact) where TContact : Contact
        {
            return GetContactsByID(null, new[] { contact.ID });
        }

        /// <summary>The contact record of the user signed on (the user's "contact" in the file).</summary>
        public Contact GetMyRecord()
        {
            Guid id = Framework.CurrentUser == null ? Guid.Empty : Framework.CurrentUser.Record.ContactId;
            return EntitiesById(new[] { id }).FirstOrDefault();
        }
    }
}

namespace Act.Framework.Companies
{
    using System;
    using System.Linq;
    using Act.Framework.Contacts;
    using Act.Shared.Collections;

    public partial class CompanyManager
    {
        public CompanyList GetCompanies(SortCriteria[] sortCriteria, Guid[] ids)
        {
            return GetCompaniesByID(sortCriteria, ids);
        }
    }

}

namespace Act.Framework.CustomEntities
{
    using System;
    using System.Linq;
    using Act.Framework.Companies;
    using Act.Framework.Contacts;
    using Act.Shared.Collections;

    public partial class CustomSubEntity
    {
        /// <summary>Links the row to these companies (written by Update).</summary>
        public void SetCompanies(CompanyList companies)
        {
            SetLinkedIds("Company", companies.Select(c => c.ID));
        }
    }

    public partial class CustomEntityManager
    {
        /// <summary>The custom tables whose rows belong to records of that type (all of them for Undefined).</summary>
        public CustomEntityDescriptor[] GetCustomEntityDescriptors(RecordType recordType)
        {
            return GetCustomEntityDescriptors()
                .Where(d => recordType == RecordType.Undefined || string.Equals(d.ParentEntity.ToString(), recordType.ToString(), StringComparison.OrdinalIgnoreCase))
                .ToArray();
        }
    }

    public partial class CustomSubEntityManager<T>
    {
        public CustomEntityDescriptor EntityDescriptor { get { return Descriptor; } }

        public CustomEntityDescriptor ManagedEntity { get { return Descriptor; } }

        /// <summary>The rows meeting every filter.</summary>
        public CustomEntityList<T> GetCustomEntities(SortCriteria[] sortCriteria, IFilterCriteria[] filters)
        {
            return new CustomEntityList<T>(Sort(AllEntities().Where(e => (filters ?? new IFilterCriteria[0]).All(f => f.Matches(e))), sortCriteria));
        }

        public void DeleteCustomEntity(T entity)
        {
            entity.Delete();
        }
    }
}

namespace Act.Framework.Opportunities
{
    using System.Linq;
    using Act.Framework.Contacts;
    using Act.Shared.Collections;

    public partial class OpportunityManager
    {
        /// <summary>The opportunities linked to any of the contacts; the filter argument is not used.</summary>
        public OpportunityList GetOpportunitiesByContacts(ContactList contacts, SortCriteria[] sortCriteria, object filter)
        {
            System.Guid[] ids = contacts.Select(c => c.ID).ToArray();
            return new OpportunityList(Sort(AllEntities().Where(o => o.Record.Links.Any(l => ids.Contains(l.ID))), sortCriteria));
        }
    }
}
