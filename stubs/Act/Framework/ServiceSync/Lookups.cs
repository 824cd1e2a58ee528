// Stand-in for the Act! SDK (Act.Framework.Lookups): contact lookups by field, as the QuickBooks sync
// service (007) runs them: a criteria column names a contact field, each criterion compares it with a
// value (equal, contains, not empty), and LookupContactsReplace returns the contacts of the database
// file that meet the criteria, each joined to the next by its logical operator (Or, else and).
namespace Act.Framework.Lookups
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Act.Framework.Contacts;
    using Act.Shared.Collections;

    public enum ValueEnum
    {
        Empty,
        NotEmpty,
        _Null_,
        _True_,
        _False_,
    }

    public partial class CriteriaColumn
    {
        internal readonly ContactFieldDescriptor Field;

        internal CriteriaColumn(ContactFieldDescriptor field)
        {
            Field = field;
        }
    }

    public partial class Criteria
    {
        internal readonly LogicalOperator Logical;
        internal readonly CriteriaColumn Column;
        internal readonly OperatorEnum Operator;
        internal readonly object Value;

        public Criteria(LogicalOperator logicalOperator, int openParens, int closeParens, CriteriaColumn column, OperatorEnum op, object value)
        {
            Logical = logicalOperator;
            Column = column;
            Operator = op;
            Value = value;
        }

        internal bool Matches(Contact contact)
        {
            object raw = Column.Field.GetValue(contact);
            string text = raw == null ? "" : Convert.ToString(raw, CultureInfo.InvariantCulture);
            switch (Operator)
            {
                case OperatorEnum.IsNotEmpty:
                    return text.Trim().Length > 0;
                case OperatorEnum.Contains:
                    return text.IndexOf(Convert.ToString(Value, CultureInfo.InvariantCulture) ?? "", StringComparison.OrdinalIgnoreCase) >= 0;
                default:
                    if (Value is ValueEnum) return MatchesValue(contact, (ValueEnum)Value);
                    return string.Equals(text, Convert.ToString(Value, CultureInfo.InvariantCulture) ?? "", StringComparison.OrdinalIgnoreCase);
            }
        }
    }

    public partial class ContactLookup
    {
        private readonly List<Contact> contacts;

        internal ContactLookup(IEnumerable<Contact> contacts)
        {
            this.contacts = contacts.ToList();
        }

        public ContactList GetContacts(SortCriteria[] sortCriteria = null)
        {
            return new ContactList(ContactManager.Sort(contacts, sortCriteria));
        }

        public ContactList GetContactList(SortCriteria[] sortCriteria)
        {
            return GetContacts(sortCriteria);
        }
    }

    public partial class LookupManager
    {
        internal readonly ActFramework Framework;

        internal LookupManager(ActFramework framework)
        {
            Framework = framework;
        }

        public CriteriaColumn GetCriteriaColumn(ContactFieldDescriptor field)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field");
            }
            return new CriteriaColumn(field);
        }

        /// <summary>Looks the contacts up anew (replacing any earlier lookup): those meeting the
        /// criteria, read left to right; the two flags (include users, include private records) take in every contact of
        /// the file, which has no private records.</summary>
        public ContactLookup LookupContactsReplace(Criteria[] criteria, bool includeUsers, bool includePrivate)
        {
            IEnumerable<Contact> all = Framework.Contacts.AllEntities();
            return new ContactLookup(all.Where(c => Meets(c, criteria)));
        }

        private static bool Meets(Contact contact, Criteria[] criteria)
        {
            bool met = criteria.Length == 0 || criteria[0].Matches(contact);
            for (int i = 1; i < criteria.Length; i++)
            {
                met = criteria[i - 1].Logical == LogicalOperator.Or ? met || criteria[i].Matches(contact) : met && criteria[i].Matches(contact);
            }
            return met;
        }
    }
}

namespace Act.Framework
{
    using Act.Framework.Lookups;

    public partial class ActFramework
    {
        public LookupManager Lookups { get { return new LookupManager(this); } }
    }
}
