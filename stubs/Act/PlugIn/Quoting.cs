// Stand-in for the Act! SDK: the members the quoting add-in (008) calls beyond the others - attachments
// (a copy of the file kept in the database's supplemental "Attachments" folder), system history types,
// the history's users, times and texts, the contact's e-mail address and name,
// the fields of a record type, and the named descriptors. All of it works on the one database file of
// ActStore.cs.
namespace Act.Framework.SupplementalFiles
{
    using System.IO;

    /// <summary>What an attachment belongs to; every kind keeps its own copy of the file.</summary>
    public enum AttachmentMate
    {
        Copy,
        History,
        Email,
    }

    /// <summary>A file attached to a record: the copy kept with the database (FileName) under its display name.</summary>
    public partial class Attachment
    {
        internal Attachment(string fileName, string displayName)
        {
            FileName = fileName;
            DisplayName = displayName;
        }

        public string FileName { get; private set; }

        public string DisplayName { get; private set; }
    }

    public partial class SupplementalFileManager
    {
        /// <summary>
        /// Copies the file into the database's "Attachments" folder under its display name (a number is
        /// added when that name is taken); a shortcut refers to the file where it is. A missing file throws.
        /// </summary>
        public Attachment CreateAttachment(AttachmentMate mate, string fileName, string displayName, bool isShortcut)
        {
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("The file to attach does not exist.", fileName);
            }
            if (isShortcut)
            {
                return new Attachment(Path.GetFullPath(fileName), displayName);
            }
            string folder = Workgroup.GetTypePath(SupplementalType.Attachments, true);
            string target = Path.Combine(folder, displayName);
            for (int n = 2; File.Exists(target); n++)
            {
                target = Path.Combine(folder, Path.GetFileNameWithoutExtension(displayName) + " (" + n + ")" + Path.GetExtension(displayName));
            }
            File.Copy(fileName, target);
            return new Attachment(target, displayName);
        }
    }
}

namespace Act.Framework.Histories
{
    using System;
    using Act.Framework.MutableEntities;
    using Act.Framework.SupplementalFiles;

    /// <summary>Act!'s own history types, kept by number in a history's type field.</summary>
    public enum SystemHistoryType
    {
        None = 0,
        Email = 1,
        EmailSent = 2,
    }

    public partial class HistoryType
    {
        public HistoryType(SystemHistoryType type)
        {
            Record = new EntityRecord { Table = "HistoryType", ID = Guid.Empty };
            Record.Values["NAME"] = type.ToString();
            Record.Values["TYPEID"] = (int)type;
        }
    }

    public partial class History
    {
        /// <summary>The attached file (the ATTACHMENT field holds the kept copy); null when none.</summary>
        public Attachment Attachment
        {
            get
            {
                string file = Convert.ToString(Fields["ATTACHMENT", FieldNameType.Column]);
                return string.IsNullOrEmpty(file) ? null : new Attachment(file, System.IO.Path.GetFileName(file));
            }
            set { Fields["ATTACHMENT", FieldNameType.Column] = value == null ? null : value.FileName; }
        }

        public Guid ManageUserID
        {
            get { return UserId("MANAGEUSERID"); }
            set { Fields["MANAGEUSERID", FieldNameType.Column] = value.ToString(); }
        }

        public Guid CreateUserID
        {
            get { return UserId("CREATEUSERID"); }
            set { Fields["CREATEUSERID", FieldNameType.Column] = value.ToString(); }
        }

        public DateTime EndTime
        {
            get { return Convert.ToDateTime(Fields["ENDDATE", FieldNameType.Column] ?? DateTime.MinValue); }
            set { Fields["ENDDATE", FieldNameType.Column] = value; }
        }

        public string Regarding
        {
            get { return Convert.ToString(Fields["REGARDING", FieldNameType.Column]); }
            set { Fields["REGARDING", FieldNameType.Column] = value; }
        }

        public string Details
        {
            get { return Convert.ToString(Fields["DETAILS", FieldNameType.Column]); }
            set { Fields["DETAILS", FieldNameType.Column] = value; }
        }

        private Guid UserId(string column)
        {
            Guid id;
            return Guid.TryParse(Convert.ToString(Fields[column, FieldNameType.Column]), out id) ? id : Guid.Empty;
        }
    }
}

namespace Act.Framework.Contacts
{
    using Act.Framework.MutableEntities;

    public partial class Contact
    {
        /// <summary>The contact's e-mail address (the EMAIL field); null when it has none.</summary>
        public string ValidEmailAddress
        {
            get
            {
                string email = System.Convert.ToString(Fields["EMAIL", FieldNameType.Column]);
                return string.IsNullOrEmpty(email) || email.IndexOf('@') < 1 ? null : email;
            }
        }

        /// <summary>The contact's name, as Act!'s lists show it.</summary>
        public override string ToString()
        {
            return FullName;
        }
    }
}

namespace Act.Framework.Opportunities
{
    public partial class ProductManager
    {
        /// <summary>The products are read from the database file's records each time, so there is nothing to reload.</summary>
        public void Refresh()
        {
        }
    }
}

namespace Act.Framework.Database
{
    using System.Linq;

    /// <summary>A named descriptor (a field's).</summary>
    public abstract partial class DescriptorBase
    {
        public string Name { get; protected set; }
    }

    public partial class FieldDescriptor
    {
        public string Alias { get; private set; }
    }

    public partial class FieldDescriptorManager
    {
        /// <summary>The fields of a record type; a product's are those of the opportunities' product lines.</summary>
        public FieldDescriptor[] GetFields(RecordType recordType)
        {
            ActStore store = framework.RequireStore();
            string table = recordType == RecordType.Product ? "OpportunityProduct" : recordType.ToString();
            return store.FieldsOf(table).Select(f => new FieldDescriptor(f)).ToArray();
        }
    }
}

namespace Act.Framework.MutableEntities
{
    public abstract partial class MutableEntity
    {
        /// <summary>The entity's values by field name (what Fields gives).</summary>
        public partial class FieldCollection : EntityFieldCollection
        {
            internal FieldCollection(MutableEntity entity) : base(entity)
            {
            }
        }
    }
}

namespace Act.Shared.Collections
{
    public partial interface DataList<out T> : System.Collections.Generic.IEnumerable<T>
    {
    }
}

namespace Act.Framework.Histories
{
    using System;
    using System.Linq;
    using Act.Framework.Companies;
    using Act.Framework.Contacts;
    using Act.Framework.Groups;
    using Act.Framework.Opportunities;
    using Act.Framework.SupplementalFiles;

    public partial class HistoryManager
    {
        /// <summary>A new history linked to the records given, with its type, times, texts, attachment and users; written by its Update.</summary>
        public History CreateHistory(ContactList contacts, GroupList groups, CompanyList companies, OpportunityList opportunities, Guid activityId,
            HistoryType historyType, bool isPrivate, DateTime startTime, DateTime endTime, string regarding, string details,
            Attachment attachment, Guid manageUserId, Guid createUserId)
        {
            History history = CreateHistory();
            if (contacts != null)
                history.SetLinkedIds("Contact", contacts.Select(c => c.ID));
            if (groups != null)
                history.SetLinkedIds("Group", groups.Select(g => g.ID));
            if (companies != null)
                history.SetLinkedIds("Company", companies.Select(c => c.ID));
            if (opportunities != null)
                history.OpportunityList = opportunities;
            history.HistoryType = historyType;
            history.StartTime = startTime;
            history.EndTime = endTime;
            history.Regarding = regarding;
            history.Details = details;
            history.Attachment = attachment;
            history.ManageUserID = manageUserId;
            history.CreateUserID = createUserId;
            return history;
        }
    }
}
