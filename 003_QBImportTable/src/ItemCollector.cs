using System.Collections.Generic;
using QBImportTable.Classes;
using DorleTro.Shared.Items;

namespace QBImportTable
{
    /// <summary>
    /// Collects the configured transaction items as grid items for the Item combo of
    /// EditTransactionForm (BuildGridColumns).
    /// </summary>
    public sealed class ItemCollector
    {
        public List<TransactionGridItem> lstItems;

        /// <summary>
        /// Adds one combo entry for the item: its list id and, as the shown text, its name.
        /// </summary>
        public void AddTransactionRow(TransactionItem item)
        {
            lstItems.Add(new TransactionGridItem { ListId = item.ListId, Number = item.Name });
        }
    }
}
