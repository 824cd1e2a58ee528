// Stand-in for the Act! SDK (Act.Framework.Histories): histories, kept in the database file.
namespace Act.Framework.Histories
{
    using System;
    using System.Linq;
    using Act.Framework.MutableEntities;
    using Act.Shared.Collections;

    public partial class History : MutableEntity
    {
        protected internal History()
        {
        }
    }

    public partial class HistoryFieldDescriptor : MutableEntityFieldDescriptor
    {
        internal HistoryFieldDescriptor(ActFramework framework, FieldRecord field) : base(framework, field)
        {
        }
    }

    public partial class HistoryList : MutableEntityList<History>
    {
        internal HistoryList(System.Collections.Generic.IEnumerable<History> items) : base(items)
        {
        }
    }

    public partial class HistoryManager : MutableEntityManager<History>
    {
        internal HistoryManager(ActFramework framework) : base(framework, "History")
        {
        }

        internal override MutableEntityFieldDescriptor MakeDescriptor(FieldRecord field)
        {
            return new HistoryFieldDescriptor(Framework, field);
        }

        public HistoryFieldDescriptor[] GetHistoryFieldDescriptors()
        {
            return GetMutableEntityFieldDescriptors().Cast<HistoryFieldDescriptor>().ToArray();
        }

        /// <summary>A new history; it is written to the database file by its Update.</summary>
        public History CreateHistory()
        {
            return CreateEntity();
        }
    }
}
