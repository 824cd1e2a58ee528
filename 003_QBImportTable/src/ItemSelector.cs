using QBImportTable.Classes;
using DorleTro.Shared.Items;

namespace QBImportTable
{
    /// <summary>
    /// Holds the combo entry picked in EditTransactionForm's Item column and finds the configured
    /// item with the same list id (OnItemChanged).
    /// </summary>
    public sealed class ItemSelector
    {
        public TransactionGridItem selected;

        public bool MatchesSelectedListId(TransactionItem item)
        {
            return item.ListId == selected.ListId;
        }
    }
}
