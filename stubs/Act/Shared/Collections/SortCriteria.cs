// Stand-in for the Act! SDK (Act.Shared.Collections): the sort order of a list of entities.
namespace Act.Shared.Collections
{
    using System.ComponentModel;

    public partial class SortCriteria
    {
        public SortCriteria(PropertyDescriptor field, ListSortDirection direction)
        {
            Field = field;
            Direction = direction;
        }

        public PropertyDescriptor Field { get; private set; }

        public ListSortDirection Direction { get; private set; }
    }
}
