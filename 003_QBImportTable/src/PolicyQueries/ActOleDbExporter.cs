/*
 * Builds SELECT statements from a list of chosen columns and runs them over an OLE DB connection,
 * returning DataSets for a whole table or for the rows tied to one record. Initialize must run
 * first: it stores the framework object and derives the connection string from it, and the query
 * methods then share that connection. The Fill methods get their SQL from
 * BuildSQL_RelatedStatements, which matches columns to field descriptors by display name and
 * collects the record tables to join. BuildFromStatement then picks a FROM template by join count,
 * with Siginificase ordering the joins and ShortenAliases trimming prefixed table names to 27
 * characters. The custom-table region looks up custom field descriptors and tests whether a field
 * can be queried from a custom entity's table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.CustomEntities;
using QBImportTable.Classes;
using StringResources;

namespace PolicyQueries
{
    class ActOleDbExporter
    {
        #region Fields and Properties

        /// <summary>
        /// Stays null until Initialize runs. When it is closed, OleDbDataAdapter.Fill opens it and
        /// closes it again around each fill.
        /// </summary>
        private OleDbConnection conn;

        public ActFramework actFramework;

        public ActOleDbExporter()
        {
            conn = null;
        }

        #endregion

        public void Initialize(ActFramework curentActFramwork)
        {
            actFramework = curentActFramwork;
            // The connection string is the framework's OLE DB string with one resource text
            // replaced by another.
            string _connectionString = actFramework.CurrentACTOLEDB2.Replace(GetStringResource(97928), GetStringResource(97968));
            conn = new OleDbConnection(_connectionString);
            Logger.GetInstance.Log(GetStringResource(98010));
        }

        public DataSet FillDataSet(string tableName, List<CustomizeColumnsObject> columns,List<MutableEntityFieldDescriptor> assignDescriptor)
        {
            DataSet dtSet = new DataSet();

            using (OleDbDataAdapter adapter = new OleDbDataAdapter(BuildSQL_Statements(columns, assignDescriptor, tableName), conn))
            {
                // Seconds; this raises the OLE DB command's default of 30 for large custom-table
                // reads.
                adapter.SelectCommand.CommandTimeout = 180;
                // The result table takes tableName as its name, so callers read it back as
                // dtSet.Tables[tableName].
                adapter.Fill(dtSet, tableName);

                return dtSet;
            }
        }

        public DataSet FillDataSetWithDispose(string tableName, List<CustomizeColumnsObject> columns, List<MutableEntityFieldDescriptor> assignDescriptor)
        {
            DataSet dtSet = new DataSet();
            using (OleDbDataAdapter adapter = new OleDbDataAdapter(BuildSQL_Statements(columns, assignDescriptor, tableName), conn))
            {
                adapter.SelectCommand.CommandTimeout = 180;
                adapter.Fill(dtSet, tableName);
                adapter.Dispose();
                return dtSet;
            }
        }

        public DataSet FillDataSetIgnoringFilters(string tableName, List<CustomizeColumnsObject> columns, List<MutableEntityFieldDescriptor> assignDescriptor, string fieldConditionalFilter, string conditionValue)
        {
            {
                DataSet dtSet = new DataSet();

                using (OleDbDataAdapter adapter = new OleDbDataAdapter(BuildSQL_Statements(columns, assignDescriptor, tableName), conn))
                {
                    adapter.SelectCommand.CommandTimeout = 180;
                    adapter.Fill(dtSet, tableName);

                    return dtSet;
                }
            }
        }

        /// <summary>
        /// The record's runtime type picks both the joined record table and the key column of the
        /// WHERE clause. Example: a Company with ID 42 gives a query ending in " where
        /// company_id=42 ".
        /// </summary>
        public DataSet FillDataSetForEntity(string tableName, List<CustomizeColumnsObject> columns, List<MutableEntityFieldDescriptor> assignDescriptor, Entity record)
        {
            string sqlQyery = "";
         
            if (record is Contact)
            {
                sqlQyery = BuildSQL_RelatedStatements(columns,assignDescriptor, tableName, CRecordType.Contact);
                sqlQyery += " where " + "contact_id" + "=" + record.ID.ToString() + " ";
            }

            else if (record is Company)
            {
                sqlQyery = BuildSQL_RelatedStatements(columns, assignDescriptor, tableName, CRecordType.Company);
                sqlQyery += " where " + "company_id" + "=" + record.ID.ToString() + " ";
            }

            else if (record is Group)
            {
                sqlQyery = BuildSQL_RelatedStatements(columns, assignDescriptor, tableName, CRecordType.Group);
                sqlQyery += " where " + "group_id" + "=" + record.ID.ToString() + " ";
            }

            else if (record is Opportunity)
            {
                sqlQyery = BuildSQL_RelatedStatements(columns, assignDescriptor, tableName, CRecordType.Opportunity);
                sqlQyery += " where " + "opport_id" + "=" + record.ID.ToString() + " ";
            }

            DataSet resultDataSet = new DataSet();

            using (OleDbDataAdapter adapter = new OleDbDataAdapter(sqlQyery, conn))
            {
                adapter.Fill(resultDataSet, tableName);
                return resultDataSet;
            }
        }

        /// <summary>
        /// Returns "" for null. DBNull.ToString() also returns "", so an empty database cell reads
        /// the same as a missing one.
        /// </summary>
        private string StringCellValue(object Cell)
        {
            if (Cell == null)
                return "";

            return Cell.ToString();
        }

        private string BuildSQL_RelatedStatements(List<CustomizeColumnsObject> customizeColumns, List<MutableEntityFieldDescriptor> assignDescriptor,  string tableName, CRecordType recordType)
        {
            // The key column comes from the table name. Example: "rmd_policy" starts the statement
            // as "SELECT rmd_policy.policy_id, ".
            string result = "SELECT " + tableName + "." + tableName.Replace("rmd_", "") + "_id" + ", ";
            string from = "";

            // A set, so a record table is joined only once however many columns reference it.
            HashSet<string> tableJoins = new HashSet<string>();

            foreach (CustomizeColumnsObject column in customizeColumns)
            {
                // Columns with no descriptor whose display name matches are dropped from the
                // statement.
                MutableEntityFieldDescriptor fieldDescriptor = GetEntityDescriptor(column, assignDescriptor);

                if (fieldDescriptor == null)
                    continue;

                string fieldName = "";
                string tableRelation = "";

                if (column.RecordType == CRecordType.Contact)
                {
                    tableRelation = "contact";
                    tableJoins.Add(tableRelation);
                }

                else if (column.RecordType == CRecordType.Group)
                {
                    tableRelation = "groups";
                    tableJoins.Add(tableRelation);
                }

                else if (column.RecordType == CRecordType.Company)
                {
                    tableRelation = "company";
                    tableJoins.Add(tableRelation);
                }
                else if (column.RecordType == CRecordType.Opportunity)
                {
                    tableRelation = "opportunity";
                    tableJoins.Add(tableRelation);
                }
                else if (column.RecordType == CRecordType.CustomTable)
                {
                    // Custom-table columns are read from the main table itself and add no join.
                    tableRelation = tableName;
                }

                // Without an alias, only three column names get a field: CREATE_Date, company_id
                // (shown as company_name) and contact_id (shown as last_name), all compared
                // case-insensitively. Any other name leaves fieldName empty.
                if (fieldDescriptor.Alias == null)
                {
                    if (fieldDescriptor.ColumnName.ToLower() == ("CREATE_Date").ToLower())
                        fieldName = "CREATE_Date";

                    else if(fieldDescriptor.ColumnName.ToLower() == ("company_id").ToLower())
                        fieldName = "company_name";

                    else if (fieldDescriptor.ColumnName.ToLower() == ("contact_id").ToLower())
                        fieldName = "last_name";

                }
                else
                {
                    fieldName = fieldDescriptor.Alias;
                }

                // Each kept column adds one nested SELECT fragment, built from resource text
                // around tableRelation.fieldName.
                result += GetStringResource(56638);

                // Spaces are stripped from the field name, e.g. "Policy Number" becomes
                // "PolicyNumber".
                fieldName = ReplaceColumnName(fieldName);

                result = result + "SELECT " + tableRelation + "." + fieldName + GetStringResource(98638);
               
            }

            // The target record's own table is always added, so the FROM clause joins it even when
            // no chosen column comes from it.
            if (recordType == CRecordType.Contact)
                tableJoins.Add("contact");
            else if (recordType == CRecordType.Company)
                tableJoins.Add("company");
            if (recordType == CRecordType.Group)
                tableJoins.Add("groups");
            if (recordType == CRecordType.Opportunity)
                tableJoins.Add("opportunity");

            // An empty set happens only for a custom-table query whose columns are all
            // custom-table columns. It then gets a plain FROM over tableName.
            if (tableJoins.Count == 0)
                from = GetStringResource(98644) + tableName + GetStringResource(98662);
            else
                from = BuildFromStatement(tableJoins, tableName, recordType);

            Logger.GetInstance.Log(GetStringResource(98670) + result + from);

            // The logged text and the returned text are the same concatenation.
            return GetStringResource(98670) + result + from;
        }

        /// <summary>
        /// Matches on DisplayName against the column's FieldName, ignoring case. Returns the first
        /// hit, or null.
        /// </summary>
        private MutableEntityFieldDescriptor GetEntityDescriptor(CustomizeColumnsObject customizeColumnsObject, List<MutableEntityFieldDescriptor> AssignDescriptor)
        {
            return AssignDescriptor.FirstOrDefault(x => x.DisplayName.ToLower() == customizeColumnsObject.FieldName.ToLower());
        }

        private string ReplaceColumnName(string fieldName)
        {
            return fieldName.Replace(" ", "");
        }

        /// <summary>
        /// Chooses a format template by the number of joined tables, from one to four, and by
        /// whether the target is a record or a custom table. In every template, {0} is the table
        /// name without "rmd_", the middle placeholders are the joined tables in list order, and
        /// the last is the full table name.
        /// </summary>
        private static string BuildFromStatement(HashSet<string> tableList, string relatedTable, CRecordType recordType)
        {
            string table2 = relatedTable;
            string strippedTable = relatedTable.Replace("rmd_", "");
            string result = "";
            // Every record type other than CustomTable counts as a record table.
            bool isRecordTable = !(recordType == CRecordType.CustomTable);
            List<string> descriptorList = Siginificase(tableList, recordType);

            if (descriptorList.Count == 1)
            {
                string first = descriptorList[0];

                if (isRecordTable)
                    result = string.Format(GetStringResource(98688), strippedTable, first, table2);
                else
                    result = string.Format(GetStringResource(98956), strippedTable, first, table2);
            }
            else if (descriptorList.Count == 2)
            {
                string first = descriptorList[0];
                string second = descriptorList[1];

                if (isRecordTable)
                    result = string.Format(GetStringResource(99444), strippedTable, first, second, table2);
                else
                    result = string.Format(GetStringResource(100180), strippedTable, first, second, table2);
            }
            else if (descriptorList.Count == 3)
            {
                string first = descriptorList[0];
                string second = descriptorList[1];
                string third = descriptorList[2];

                if (isRecordTable)
                    result = string.Format(GetStringResource(101132), strippedTable, first, second, third, table2);
                else
                    result = string.Format(GetStringResource(102346), strippedTable, first, second, third, table2);
            }
            else if (descriptorList.Count == 4)
            {
                // With four joins the same template serves both record and custom-table targets.
                string first = descriptorList[0];
                string second = descriptorList[1];
                string third = descriptorList[2];
                string fourth = descriptorList[3];

                result = string.Format(GetStringResource(103776), strippedTable, first, second, third, fourth, table2);
            }

            if (result != "")
                return ShortenAliases(result, strippedTable);

            // Fallback for join counts outside one to four, using the stripped table name.
            return GetStringResource(104710) + strippedTable;
        }

        private static List<string> Siginificase(HashSet<string> tableList, CRecordType recordType)
        {
            var descriptorList = tableList.ToList();
            // Looks for an entry exactly equal to the record type's name in upper case, e.g.
            // Contact gives "CONTACT". With no match, the list keeps the set's enumeration order.
            int index = descriptorList.FindIndex(f => f.ToString() == recordType.ToString().ToUpper());
            if (index == -1)
                return descriptorList;

            //swap index to first
            string swap = descriptorList[index];
            descriptorList[index] = descriptorList[0];
            descriptorList[0] = swap;
            return descriptorList;
        }

        private static string ShortenAliases(string statement, string tableName)
        {
            // Four resource prefixes, each joined to the table name, are the texts that get
            // shortened.
            string first = GetStringResource(104726) + tableName;
            string second = GetStringResource(104746) + tableName;
            string third = GetStringResource(104762) + tableName;
            string fourth = GetStringResource(104782) + tableName;

            // Each occurrence is replaced by its first 27 characters. Example: a 31-character
            // prefix plus name becomes its first 27 characters everywhere in the statement.
            return statement.Replace(first, Maximum(first, 27))
                            .Replace(second, Maximum(second, 27))
                            .Replace(third, Maximum(third, 27))
                            .Replace(fourth, Maximum(fourth, 27));
        }

        /// <summary>
        /// Null or empty input is returned unchanged, and anything within MaxLength passes through.
        /// </summary>
        private static string Maximum(string Value, int MaxLength)
        {
            if (string.IsNullOrEmpty(Value))
                return Value;

            if (Value.Length <= MaxLength)
                return Value;

            return Value.Substring(0, MaxLength);
        }

        private string BuildSQL_Statements(List<CustomizeColumnsObject> customizeColumns,List<MutableEntityFieldDescriptor> assignDescriptor, string tableName)
        {
            string result = "";

            try
            {
                // Uses CustomTable as the record type, so only the columns' own record types
                // decide which tables are joined.
                result = BuildSQL_RelatedStatements(customizeColumns, assignDescriptor, tableName, CRecordType.CustomTable);
            }
            catch (Exception)
            {
            }

            Logger.GetInstance.Log(result);
                                
           return result; 
        }

        private static string GetStringResource(int id)
        {
            // Maps a numeric id to its text in StringTable. The SQL keywords, templates and log
            // messages in this class come from here.
            return StringTable.Lookup(id);
        }

        #region CustomTable

        /// <summary>
        /// Resolves the entity descriptor named by RecordType and its sub-entity manager. Returns
        /// the first custom field whose display name matches subEntityName, ignoring case, or null
        /// when none matches or any lookup throws.
        /// </summary>
        public MutableEntityFieldDescriptor FindCustomFieldDescriptor(string subEntityName, string RecordType)
        {
            try
            {
                CustomSubEntityManager<CustomSubEntity> entity;
                CustomEntityFieldDescriptor[] lst;
                CustomEntityDescriptor IDirect = actFramework.CustomEntities.GetEntityDescriptor(RecordType);

                entity = actFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(IDirect);
                lst = entity.GetCustomEntityFieldDescriptors();

                foreach (CustomEntityFieldDescriptor a in lst)
                {
                    if (a.DisplayName.ToLower() == subEntityName.ToLower())
                    {
                        return a;
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Finds the custom sub-entity by display name, ignoring case, and throws if none matches.
        /// It then runs a query for fieldName against that entity's Name and returns true if the
        /// query executes and reads through, or false if it throws.
        /// </summary>
        public bool CustomEntityExists(string fieldName, string RecordType)
        {
            CustomEntityDescriptor found = null;

            CustomEntityDescriptor[] table = actFramework.CustomEntities.GetCustomSubEntities();

            foreach (CustomEntityDescriptor customEntityDescriptor in table)
            {
                if (customEntityDescriptor.DisplayName.ToLower() == RecordType.ToLower())
                {
                    found = customEntityDescriptor;
                    break;
                }
            }

            if (found == null)
                throw new Exception("Unable to Parse " + RecordType);

            CustomSubEntityManager<CustomSubEntity> entity = actFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(found);

            string query = GetStringResource(104908) + fieldName + GetStringResource(104938) + found.Name + GetStringResource(98638);
            OleDbCommand cmd = new OleDbCommand(query, conn);

            try
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();

                // CloseConnection closes conn when the reader is disposed, so a connection opened
                // here does not stay open after a successful read.
                using (OleDbDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    // Reading every row means a row-level error also surfaces inside the try and
                    // yields false.
                    while (reader.Read())
                    {
                        string s123 = StringCellValue(reader[0]);
                    }
                    // True for any row count, zero included.
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                // The full exception text is logged before reporting false.
                Logger.GetInstance.Log(GetStringResource(104986) + ex.ToString());

                return false;
            }
            finally
            {
                // The command is disposed whether the query succeeded or failed.
                if (cmd != null)
                    cmd.Dispose();
            }
        }

        #endregion
    }
}
