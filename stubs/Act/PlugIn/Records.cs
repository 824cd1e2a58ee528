// Stand-in for the Act! SDK (Act.Framework.Contacts, Companies, Groups, Opportunities, Histories,
// Activities, Users, Lookups): the record members the 003 plug-in calls beyond the base -
// lists by id, an opportunity's status, stage, dates, contacts and product lines, a history's
// type and links, the processes and stages of opportunities, activity and history types, and the
// company and group lookups. Process, stage, activity-type and history-type records are records
// of the tables "Process", "Stage", "ActivityType" and "HistoryType" in the database file
// (NAME, TYPEID, ISCUSTOM; a stage links to its process, a history type to its activity type).
namespace Act.Framework.Contacts
{
    using System;
    using System.Linq;
    using Act.Framework.MutableEntities;
    using Act.Shared.Collections;

    public partial class ContactManager
    {
        public ContactList GetContactAsContactList(Contact contact)
        {
            return GetContactsByID(null, new[] { contact.ID });
        }

        public ContactList GetContacts()
        {
            return GetContacts((SortCriteria[])null);
        }

        /// <summary>The contact field of that name (by the kind of name given), or null.</summary>
        public ContactFieldDescriptor GetContactFieldDescriptor(string name, FieldNameType nameType)
        {
            ContactFieldDescriptor[] fields = GetContactFieldDescriptors();
            switch (nameType)
            {
                case FieldNameType.Display:
                case FieldNameType.Label:
                    return fields.FirstOrDefault(f => string.Equals(f.DisplayName, name, StringComparison.OrdinalIgnoreCase));
                case FieldNameType.Database:
                case FieldNameType.Column:
                    return fields.FirstOrDefault(f => string.Equals(f.ColumnName, name, StringComparison.OrdinalIgnoreCase));
                case FieldNameType.Alias:
                    return fields.FirstOrDefault(f => string.Equals(f.Alias, name, StringComparison.OrdinalIgnoreCase));
                default:
                    return fields.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
            }
        }
    }
}

namespace Act.Framework.Companies
{
    using System;
    using Act.Framework.MutableEntities;
    using Act.Shared.Collections;

    public partial class Company
    {
        public string Name
        {
            get { return Convert.ToString(Fields["NAME", FieldNameType.Column]); }
            set { Fields["NAME", FieldNameType.Column] = value; }
        }
    }

    public partial class CompanyManager
    {
        public CompanyList GetCompanies(SortCriteria[] sortCriteria)
        {
            return new CompanyList(Sort(AllEntities(), sortCriteria));
        }
    }
}

namespace Act.Framework.Users
{
    using System.Linq;
    using Act.Framework.Contacts;

    public partial class User
    {
        /// <summary>The user's own contact record (My Record), or null.</summary>
        public Contact Contact
        {
            get { return Framework.Contacts.GetContactsByID(null, new[] { Record.ContactId }).FirstOrDefault(); }
        }
    }

    public partial class UserManager
    {
    }
}

namespace Act.Framework.Opportunities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Act.Framework.Contacts;
    using Act.Framework.CustomEntities;
    using Act.Framework.MutableEntities;
    using Act.Shared.Collections;

    public enum OpportunityStatus
    {
        Open,
        Won,
        Lost,
        Inactive,
    }

    /// <summary>A sales process (a "Process" record of the database file).</summary>
    public partial class Process
    {
        internal readonly ActFramework Framework;
        internal readonly EntityRecord Record;

        internal Process(ActFramework framework, EntityRecord record)
        {
            Framework = framework;
            Record = record;
        }

        public Guid ID { get { return Record.ID; } }

        public string Name { get { return Convert.ToString(RecordValue(Record, "NAME")); } }

        /// <summary>The stages linked to this process, in file order.</summary>
        public Stage[] Stages
        {
            get
            {
                return Framework.RequireStore().RecordsOf("Stage").Where(s => s.Links.Any(l => l.ID == Record.ID))
                    .Select(s => new Stage(Framework, s)).ToArray();
            }
        }

        internal static object RecordValue(EntityRecord record, string column)
        {
            object value;
            return record.Values.TryGetValue(column, out value) ? value : null;
        }
    }

    /// <summary>A stage of a sales process (a "Stage" record linked to its process).</summary>
    public partial class Stage
    {
        internal readonly ActFramework Framework;
        internal readonly EntityRecord Record;

        internal Stage(ActFramework framework, EntityRecord record)
        {
            Framework = framework;
            Record = record;
        }

        public Guid ID { get { return Record.ID; } }

        public string Name { get { return Convert.ToString(Process.RecordValue(Record, "NAME")); } }

        public Process Process
        {
            get
            {
                LinkRecord link = Record.Links.FirstOrDefault(l => string.Equals(l.Table, "Process", StringComparison.OrdinalIgnoreCase));
                EntityRecord process = link == null ? null : Framework.RequireStore().FindRecord(link.ID);
                return process == null ? null : new Process(Framework, process);
            }
        }
    }

    public partial class StageManager
    {
        private readonly ActFramework framework;

        internal StageManager(ActFramework framework)
        {
            this.framework = framework;
        }

        public Process[] ActiveProcesses
        {
            get { return framework.RequireStore().RecordsOf("Process").Select(p => new Process(framework, p)).ToArray(); }
        }
    }

    /// <summary>A product line of an opportunity (a row of the "OpportunityProduct" table, linked to its opportunities).</summary>
    public partial class OpportunityProduct : CustomSubEntity
    {
        protected internal OpportunityProduct()
        {
        }

        public string Name
        {
            get { return Convert.ToString(Fields["NAME", FieldNameType.Column]); }
            set { Fields["NAME", FieldNameType.Column] = value; }
        }

        public string ItemNumber
        {
            get { return Convert.ToString(Fields["ITEMNUMBER", FieldNameType.Column]); }
            set { Fields["ITEMNUMBER", FieldNameType.Column] = value; }
        }

        public decimal Quantity
        {
            get { return Number("QUANTITY"); }
            set { Fields["QUANTITY", FieldNameType.Column] = value; }
        }

        public decimal Price
        {
            get { return Number("PRICE"); }
            set { Fields["PRICE", FieldNameType.Column] = value; }
        }

        public decimal Cost
        {
            get { return Number("COST"); }
            set { Fields["COST", FieldNameType.Column] = value; }
        }

        public decimal Discount
        {
            get { return Number("DISCOUNT"); }
            set { Fields["DISCOUNT", FieldNameType.Column] = value; }
        }

        public decimal DiscountPrice
        {
            get { return Number("DISCOUNTPRICE"); }
            set { Fields["DISCOUNTPRICE", FieldNameType.Column] = value; }
        }

        public decimal Total
        {
            get { return Number("TOTAL"); }
            set { Fields["TOTAL", FieldNameType.Column] = value; }
        }

        private decimal Number(string column)
        {
            return Convert.ToDecimal(Fields[column, FieldNameType.Column] ?? 0m);
        }

        public void SetOpportunities(OpportunityList opportunities)
        {
            SetLinkedIds("Opportunity", opportunities.Select(o => o.ID));
        }
    }

    public partial class Opportunity
    {
        public string Name
        {
            get { return Convert.ToString(Fields["NAME", FieldNameType.Column]); }
            set { Fields["NAME", FieldNameType.Column] = value; }
        }

        /// <summary>The STATUS field read as a status (Open when empty).</summary>
        public OpportunityStatus Status
        {
            get
            {
                OpportunityStatus status;
                return Enum.TryParse(Convert.ToString(Fields["STATUS", FieldNameType.Column]), true, out status) ? status : OpportunityStatus.Open;
            }
            set { Fields["STATUS", FieldNameType.Column] = value.ToString(); }
        }

        /// <summary>The stage the opportunity is at (its link to a Stage record).</summary>
        public Stage Stage
        {
            get
            {
                Guid id = GetLinkedIds("Stage").FirstOrDefault();
                EntityRecord stage = id == Guid.Empty ? null : Framework.RequireStore().FindRecord(id);
                return stage == null ? null : new Stage(Framework, stage);
            }
            set { SetLinkedIds("Stage", value == null ? new Guid[0] : new[] { value.ID }); }
        }

        /// <summary>The ACTUALCLOSEDATE field; year 9999 (DateTime.MaxValue) when the opportunity has none.</summary>
        public DateTime ActualCloseDate
        {
            get { return Convert.ToDateTime(Fields["ACTUALCLOSEDATE", FieldNameType.Column] ?? DateTime.MaxValue); }
            set { Fields["ACTUALCLOSEDATE", FieldNameType.Column] = value; }
        }

        public DateTime EstimatedCloseDate
        {
            get { return Convert.ToDateTime(Fields["ESTIMATEDCLOSEDATE", FieldNameType.Column] ?? DateTime.MinValue); }
            set { Fields["ESTIMATEDCLOSEDATE", FieldNameType.Column] = value; }
        }

        public ContactList GetContacts(SortCriteria[] sortCriteria)
        {
            return Framework.Contacts.GetContactsByID(sortCriteria, GetLinkedIds("Contact"));
        }

        /// <summary>Writes the opportunity; a new one is announced by its manager's AddOpportunity.</summary>
        public override void Update()
        {
            bool isNew = IsNew;
            base.Update();
            if (isNew)
            {
                Framework.Opportunities.OnAdded(this);
            }
        }

        /// <summary>Links the added contacts and unlinks the removed ones (written by Update).</summary>
        public void UpdateContacts(Guid[] added, Guid[] removed)
        {
            SetLinkedIds("Contact", GetLinkedIds("Contact").Except(removed ?? new Guid[0]).Concat(added ?? new Guid[0]));
        }

        /// <summary>The product lines linked to this opportunity.</summary>
        public CustomEntityList<OpportunityProduct> GetProducts(SortCriteria[] sortCriteria)
        {
            return Framework.Products.OpportunityProductManager.GetCustomSubEntities(this, sortCriteria);
        }
    }

    public partial class OpportunityManager
    {
        public delegate void AddOpportunityEvent(string name, Guid id);

        /// <summary>Raised when a new opportunity of this session is first written.</summary>
        public event AddOpportunityEvent AddOpportunity;

        internal void OnAdded(Opportunity opportunity)
        {
            AddOpportunity?.Invoke(opportunity.Name, opportunity.ID);
        }

        public OpportunityList GetOpportunities(SortCriteria[] sortCriteria)
        {
            return new OpportunityList(Sort(AllEntities(), sortCriteria));
        }

        public OpportunityList GetOpportunityAsOpportunityList(Opportunity opportunity)
        {
            return new OpportunityList(new[] { opportunity });
        }

        public OpportunityList GetOpportunitiesByID(SortCriteria[] sortCriteria, Act.Framework.IFilterCriteria[] filters, Guid[] ids)
        {
            return new OpportunityList(Sort(EntitiesById(ids).Where(o => (filters ?? new Act.Framework.IFilterCriteria[0]).All(f => f.Matches(o))), sortCriteria));
        }

        /// <summary>A new opportunity with its name, status, stage and estimated close date; written by its Update.</summary>
        public Opportunity CreateOpportunity(string name, OpportunityStatus status, Stage stage, DateTime closeDate, bool isPrivate)
        {
            // isPrivate is ignored in this stub, so the new opportunity is never marked private,
            // unlike Act!, where the argument sets whether the opportunity is private.
            Opportunity opportunity = CreateOpportunity();
            opportunity.Name = name;
            opportunity.Status = status;
            opportunity.Stage = stage;
            opportunity.EstimatedCloseDate = closeDate;
            return opportunity;
        }
    }

    public partial class ProductManager
    {
        private Act.Framework.Products.OpportunityProductManager opportunityProducts;

        /// <summary>The product of that name (ignoring case), or null.</summary>
        public Product GetProductByName(string name)
        {
            return AllEntities().FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The product lines of opportunities.</summary>
        public Act.Framework.Products.OpportunityProductManager OpportunityProductManager
        {
            get { return opportunityProducts ?? (opportunityProducts = new Act.Framework.Products.OpportunityProductManager(Framework)); }
        }
    }
}

namespace Act.Framework.Products
{
    using System;
    using System.Linq;
    using Act.Framework.CustomEntities;
    using Act.Framework.Opportunities;

    /// <summary>
    /// The "OpportunityProduct" table: a sub-entity of opportunities, added to the database file
    /// with its fields the first time it is used.
    /// </summary>
    public partial class OpportunityProductManager : CustomSubEntityManager<OpportunityProduct>
    {
        internal OpportunityProductManager(ActFramework framework) : base(framework, Describe(framework))
        {
        }

        private static readonly string[][] TableFields =
        {
            new[] { "NAME", "Name", "Character" },
            new[] { "ITEMNUMBER", "Item Number", "Character" },
            new[] { "QUANTITY", "Quantity", "Decimal" },
            new[] { "PRICE", "Price", "Currency" },
            new[] { "COST", "Cost", "Currency" },
            new[] { "DISCOUNT", "Discount", "Decimal" },
            new[] { "DISCOUNTPRICE", "Discount Price", "Currency" },
            new[] { "TOTAL", "Total", "Currency" },
            new[] { "TYPE", "Type", "Character" },
        };

        private static CustomEntityDescriptor Describe(ActFramework framework)
        {
            ActStore store = framework.RequireStore();
            TableRecord table = store.FindTable("OpportunityProduct");
            if (table == null)
            {
                table = new TableRecord { ID = Guid.NewGuid(), Name = "OpportunityProduct", DisplayName = "Opportunity Product", Parent = "Opportunity" };
                store.Tables.Add(table);
            }
            foreach (string[] f in TableFields)
            {
                if (!store.FieldsOf("OpportunityProduct").Any(x => string.Equals(x.Column, f[0], StringComparison.OrdinalIgnoreCase)))
                {
                    store.Fields.Add(new FieldRecord { Table = "OpportunityProduct", Column = f[0], DisplayName = f[1], Type = f[2], IsCustom = false });
                }
            }
            return new CustomEntityDescriptor(framework, table);
        }
    }
}

namespace Act.Framework.Activities
{
    using System;
    using System.Linq;

    /// <summary>A kind of activity (an "ActivityType" record of the database file).</summary>
    public partial class ActivityType
    {
        internal readonly EntityRecord Record;

        internal ActivityType(EntityRecord record)
        {
            Record = record;
        }

        public Guid ID { get { return Record.ID; } }

        public string Name { get { return Convert.ToString(Act.Framework.Opportunities.Process.RecordValue(Record, "NAME")); } }

        public int ActivityTypeId { get { return Convert.ToInt32(Act.Framework.Opportunities.Process.RecordValue(Record, "TYPEID") ?? 0); } }

        public bool IsCustom { get { return Convert.ToBoolean(Act.Framework.Opportunities.Process.RecordValue(Record, "ISCUSTOM") ?? false); } }
    }

    public partial class ActivityTypeManager
    {
        private readonly ActFramework framework;

        internal ActivityTypeManager(ActFramework framework)
        {
            this.framework = framework;
        }

        /// <summary>The activity types of the database (the built-in ones too unless <paramref name="customOnly"/>).</summary>
        public ActivityType[] GetActivityTypes(bool customOnly)
        {
            return framework.RequireStore().RecordsOf("ActivityType").Select(r => new ActivityType(r)).Where(a => !customOnly || a.IsCustom).ToArray();
        }
    }
}

namespace Act.Framework.Histories
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using Act.Framework.Activities;
    using Act.Framework.Contacts;
    using Act.Framework.MutableEntities;
    using Act.Framework.Opportunities;

    /// <summary>A kind of history (a "HistoryType" record, linked to its activity type).</summary>
    public partial class HistoryType
    {
        internal readonly EntityRecord Record;

        internal HistoryType(EntityRecord record)
        {
            Record = record;
        }

        public string Name { get { return Convert.ToString(Process.RecordValue(Record, "NAME")); } }

        public int HistoryTypeId { get { return Convert.ToInt32(Process.RecordValue(Record, "TYPEID") ?? 0); } }
    }

    public partial class HistorySortCriteria : Act.Shared.Collections.SortCriteria
    {
        public HistorySortCriteria(PropertyDescriptor field, ListSortDirection direction) : base(field, direction)
        {
        }
    }

    public partial class History
    {
        /// <summary>The contacts the history is linked to.</summary>
        public ContactList ContactList
        {
            get { return Framework.Contacts.GetContactsByID(null, GetLinkedIds("Contact")); }
        }

        /// <summary>The opportunities the history is linked to (setting it stages new links, written by Update).</summary>
        public OpportunityList OpportunityList
        {
            get { return Framework.Opportunities.GetOpportunitiesByID(null, GetLinkedIds("Opportunity")); }
            set { SetLinkedIds("Opportunity", value.Select(o => o.ID)); }
        }

        public int HistoryTypeID
        {
            get { return Convert.ToInt32(Fields["HISTORYTYPEID", FieldNameType.Column] ?? 0); }
        }

        /// <summary>The history's type: one of the file's history types, or a system type (by its id).</summary>
        public HistoryType HistoryType
        {
            get
            {
                int id = HistoryTypeID;
                return Framework.Histories.AllHistoryTypes().FirstOrDefault(t => t.HistoryTypeId == id)
                    ?? (Enum.IsDefined(typeof(SystemHistoryType), id) ? new HistoryType((SystemHistoryType)id) : null);
            }
            set { Fields["HISTORYTYPEID", FieldNameType.Column] = value.HistoryTypeId; }
        }

        public DateTime StartTime
        {
            get { return Convert.ToDateTime(Fields["STARTDATE", FieldNameType.Column] ?? DateTime.MinValue); }
            set { Fields["STARTDATE", FieldNameType.Column] = value; }
        }

        /// <summary>The names of the linked contacts.</summary>
        public object ContactSummary
        {
            get { return string.Join(", ", ContactList.Select(c => c.FullName)); }
        }
    }

    public partial class HistoryManager
    {
        internal HistoryType[] AllHistoryTypes()
        {
            return Framework.RequireStore().RecordsOf("HistoryType").Select(r => new HistoryType(r)).ToArray();
        }

        /// <summary>The history types of an activity type.</summary>
        public HistoryType[] GetHistoryTypes(ActivityType activityType, bool includeSystem, bool includeInactive)
        {
            // includeSystem and includeInactive are ignored in this stub: every history-type
            // record linked to the activity type is returned. In Act!, these arguments choose
            // whether system and inactive history types are included.
            return AllHistoryTypes().Where(t => t.Record.Links.Any(l => l.ID == activityType.ID)).ToArray();
        }

        public HistoryList GetHistories(HistorySortCriteria[] sortCriteria, Act.Framework.IFilterCriteria[] filters)
        {
            return new HistoryList(Sort(AllEntities().Where(h => (filters ?? new Act.Framework.IFilterCriteria[0]).All(f => f.Matches(h))), sortCriteria));
        }
    }
}

namespace Act.Framework
{
    using System;
    using System.Text.RegularExpressions;
    using Act.Framework.MutableEntities;

    /// <summary>A filter written as text: "COLUMN = 'value'" (ID names the record's id).</summary>
    public partial class StaticTextFilterCriteria : IFilterCriteria
    {
        private readonly string column;
        private readonly string value;

        public StaticTextFilterCriteria(string text)
        {
            Match m = Regex.Match(text ?? "", @"^\s*\[?(\w+)\]?\s*=\s*'(.*)'\s*$");
            if (!m.Success)
            {
                throw new ArgumentException("Unsupported filter: " + text, "text");
            }
            column = m.Groups[1].Value;
            value = m.Groups[2].Value.Replace("''", "'");
        }

        public bool Matches(MutableEntity entity)
        {
            if (string.Equals(column, "ID", StringComparison.OrdinalIgnoreCase))
            {
                return string.Equals(entity.ID.ToString(), value, StringComparison.OrdinalIgnoreCase);
            }
            return string.Equals(Convert.ToString(entity.Fields[column, FieldNameType.Column]), value, StringComparison.OrdinalIgnoreCase);
        }
    }
}

namespace Act.Framework.Lookups
{
    using Act.Framework.Companies;
    using Act.Framework.Groups;

    public partial class LookupManager
    {
        /// <summary>Makes the companies the session's current company lookup.</summary>
        public CompanyList LookupCompanies(CompanyList companies)
        {
            Framework.CurrentCompanyLookup = companies;
            return companies;
        }

        public GroupList LookupGroups(GroupList groups)
        {
            Framework.CurrentGroupLookup = groups;
            return groups;
        }
    }
}
