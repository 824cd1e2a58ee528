/*
 * Base record extended by the metadata and transaction types: list id, name and edit sequence.
 */
namespace DorleTro.Shared
{
    public class QbItemBase
    {
        public string ListId { get; set; }
        public string Name { get; set; }
        public string EditSequence { get; set; }

        /// <summary>
        /// Returns Name, so the text shown for a record is its name, or null when Name is unset.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
