using System.Data;
using Act.Framework;

namespace QBImportTable.Classes
{
    public partial class LookupEngine
    {
        /// <summary>
        /// The plug-in's name for Initialize: binds the engine to the session's database.
        /// </summary>
        public void Init(ActFramework actFwk)
        {
            Initialize(actFwk);
        }

        /// <summary>
        /// Runs a statement on the Act! database; a SELECT gives its rows in the first table.
        /// </summary>
        public DataSet ExecuteQuery(string query)
        {
            return LookupRecordsWithQuery(query);
        }

        /// <summary>
        /// Deletes the rows a filter of the form "TABLE.[COLUMN] = value" picks, from the table the
        /// filter names.
        /// </summary>
        public DataSet Execute(string filter)
        {
            string table = filter.Substring(0, filter.IndexOf('.'));
            return ExecuteQuery("DELETE FROM " + table + " WHERE " + filter);
        }
    }
}
