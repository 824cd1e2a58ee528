namespace IxmeRa.Classes
{
    /// <summary>
    /// An obj to hold the table data
    /// </summary>
    public class SpilloverTable
    {
        /// <summary>
        /// Both properties stay null until assigned; the constructor sets nothing.
        /// </summary>
        public string TableName { get; set; }
        public string IdColumn { get; set; }
        public SpilloverTable()
        {

        }
    }
}
