/*
 * Builds and runs SQL lookups against a custom-table database reached through a framework session.
 * Initialize must run first: it derives a second connection from the framework's host and
 * database, sets its application name from the current user ID, opens it, and caches the contact
 * spillover tables. Every later query runs on that shared connection. Most lookups go through
 * GetFilteredRecordsSearchString or AddRecordColumnNames, which build a SELECT DISTINCT column
 * list and then a FROM clause, either for the table alone or from join templates picked by
 * GenerateTableRelationships. Fields are matched by display name, ignoring case.
 */
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.Groups;
using Act.Framework.Opportunities;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Users;
using Act.Framework.Entities;
using Act.Framework.ComponentModel;
using Act.Framework.MutableEntities;
using Act.Framework.CustomEntities;
using IxmeRa.Classes;
using DorleTro.API.Manager;

namespace QBImportTable.Classes
{
    public partial class LookupEngine
    {
        /// <summary>
        /// Built from the framework's host and database in Initialize; its connection string is the
        /// source for sqlConnSPDB, which is the connection every query here actually runs on.
        /// </summary>
        private SqlConnection sqlConn = null;
        /// <summary>
        /// Shared by all lookups in this class and opened in Initialize. Readers here use
        /// CommandBehavior.CloseConnection, so methods that need it open either call Open
        /// themselves or check State first.
        /// </summary>
        private SqlConnection sqlConnSPDB = null;
        public ActFramework _actFwk;
        /// <summary>
        /// Filled once by Initialize and read by GetContactSelectQuery; it stays null until
        /// Initialize has run.
        /// </summary>
        private List<SpilloverTable> contactSpilloverTables;

        /// <summary>
        /// Row cap for the contact query: any value above zero adds TOP(Limit), and zero or a
        /// negative value returns every row.
        /// </summary>
        public int Limit { get; set; }

        public LookupEngine()
        {
        }

        /// <summary>
        /// The order matters: the second connection must be open before GetContactSpilloverTables
        /// runs, because that method's first query executes without opening the connection itself.
        /// </summary>
        public void Initialize(ActFramework actFwk)
        {
            ConnectionProvider.ConnectionFactory connectionFactory = new ConnectionProvider.ConnectionFactory();
            _actFwk = actFwk;
            sqlConn = (SqlConnection)connectionFactory.CreateConnection(_actFwk.CurrentHost, _actFwk.CurrentDatabase);
            SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder(sqlConn.ConnectionString);
            // Only the application name changes, so sqlConnSPDB targets the same server and
            // database as sqlConn.
            sqlConnectionStringBuilder.ApplicationName = "DorleTroAPI v" + _actFwk.CurrentUser.ID.ToString() + " - GetAllRecords";
            sqlConnSPDB = new SqlConnection(sqlConnectionStringBuilder.ConnectionString);
            sqlConnSPDB.Open();
            contactSpilloverTables = GetContactSpilloverTables();
        }

        /// <summary>
        /// Returns one SpilloverTable per matching table: the table name with the spillover prefix
        /// removed, plus the first column information_schema reports for it, which
        /// GetContactSelectQuery then uses as the join key to Contact.ID.
        /// </summary>
        public List<SpilloverTable> GetContactSpilloverTables()
        {
            List<SpilloverTable> lstSpillover = new List<SpilloverTable>();
            DataTable dtResults = new DataTable();
            int i = 0;

            // The LIKE pattern catches every table whose name starts with the spillover stem; the
            // loop below narrows this to names that contain the Type form.
            using (SqlCommand sqlCommand = new SqlCommand("SELECT [TABLE_NAME] FROM INFORMATION_SCHEMA.TABLES WHERE [TABLE_NAME] like 'ContactSpilloverRecord%' ORDER BY  [TABLE_NAME] DESC", sqlConnSPDB))
            {
                sqlCommand.CommandTimeout = 180;
                // CloseConnection ties the shared connection to this reader, which is why the
                // column query in the loop opens the connection again before it executes.
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
                dtResults.Load(sqlDataReader);
            }

            List<string> lstTableName = (from rows in dtResults.AsEnumerable() select rows.Field<string>(0)).ToList();

            foreach (string strTableName in lstTableName)
            {
                // For example, a table named ContactSpilloverRecordType1 passes this check, while
                // one named plain ContactSpilloverRecord is skipped.
                if (!strTableName.Contains("ContactSpilloverRecordType"))
                    continue;

                dtResults = new DataTable();

                i++;
                // The stripped name is used both as the stored TableName and as the table_name
                // filter in the column query, so the two stay in step.
                string strTableOnly = strTableName.Replace(CDefinitionNames.DynamicTableNames.SPILLOVER_CONTACT_PREFIX, "");
                SpilloverTable spill = new SpilloverTable();
                spill.TableName = strTableOnly;
                List<string> listColumns;

                using (SqlCommand sqlCommand = new SqlCommand("Select column_name from information_schema.columns where table_name = @tableName", sqlConnSPDB))
                {
                    sqlCommand.Parameters.AddWithValue("@tableName", strTableOnly);
                    // Opened just before each column query, because that query's reader also
                    // closes the connection when it is released.
                    sqlConnSPDB.Open();
                    sqlCommand.CommandTimeout = 180;
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
                    dtResults.Load(sqlDataReader);
                }

                listColumns = (from rows in dtResults.AsEnumerable() select rows.Field<string>(0)).ToList();
                // Takes whichever column the metadata query returns first. A table with no columns
                // leaves the list empty, and this index throws ArgumentOutOfRangeException.
                spill.IdColumn = listColumns[0];
                lstSpillover.Add(spill);
            }

            return lstSpillover;
        }

        /// <summary>
        /// The where text is appended after " AND " by GetFilteredRecordsSearchString, so it must
        /// be a valid SQL condition that fits the WHERE clause the builder produces.
        /// </summary>
        public DataSet LookupAllRecords(string tableName, List<CustomizeColumnsObject> lstColumns, List<MutableEntityFieldDescriptor> lstFields, string where)
        {
            DataSet ds = new DataSet();
            using (SqlDataAdapter da = new SqlDataAdapter(GetFilteredRecordsSearchString(lstColumns, lstFields, tableName, where), sqlConnSPDB))
            {
                da.SelectCommand.CommandTimeout = 180;
                da.Fill(ds, tableName);
                return ds;
            }
        }

        /// <summary>
        /// Runs the caller's SQL exactly as given and stores the rows in a DataTable named "Query",
        /// whatever tables the statement reads.
        /// </summary>
        public DataSet LookupRecordsWithQuery(string query)
        {
            DataSet ds = new DataSet();
            SqlDataAdapter da = new SqlDataAdapter(query, sqlConnSPDB);
            try
            {
                da.SelectCommand.CommandTimeout = 180;
                // Fill opens and closes the connection by itself when it finds it closed.
                da.Fill(ds, "Query");
                return ds;
            }
            finally
            {
                if (da != null)
                    da.Dispose();
            }
        }

        /// <summary>
        /// Same query as LookupAllRecords with no extra condition, so it returns every row the base
        /// query selects.
        /// </summary>
        public DataSet LookupRecordsWithFilter(string tableName, List<CustomizeColumnsObject> lstColumns, List<MutableEntityFieldDescriptor> lstFields)
        {
            DataSet ds = new DataSet();
            using (SqlDataAdapter da = new SqlDataAdapter(GetFilteredRecordsSearchString(lstColumns, lstFields, tableName, ""), sqlConnSPDB))
            {
                da.SelectCommand.CommandTimeout = 180;
                da.Fill(ds, tableName);
                da.Dispose();
                return ds;
            }
        }

        public DataSet LookupLinkedRecords(string tableName, List<CustomizeColumnsObject> lstColumns, List<MutableEntityFieldDescriptor> lstFields, string linkFieldDisplayName, string sId)
        {
            DataSet ds = new DataSet();
            // A null display name is compared as an empty string, so with no match linkField is
            // null and no link condition is added.
            MutableEntityFieldDescriptor linkField = lstFields.FirstOrDefault(f => f.DisplayName.ToLower() == (linkFieldDisplayName ?? "").ToLower());
            // The condition uses the field's column name, not its display name. For example, a
            // display name "Parent Record" whose column is cust_parent gives "[cust_parent] =
            // @linkId".
            string linkFilter = linkField == null ? "" : "[" + linkField.ColumnName + "] = @linkId";
            using (SqlDataAdapter da = new SqlDataAdapter(GetFilteredRecordsSearchString(lstColumns, lstFields, tableName, linkFilter), sqlConnSPDB))
            {
                // The parameter is added only when the filter text references it; if no field
                // matched, the query returns unfiltered rows.
                if (linkField != null)
                    da.SelectCommand.Parameters.AddWithValue("@linkId", sId ?? "");
                da.SelectCommand.CommandTimeout = 180;
                da.Fill(ds, tableName);
                return ds;
            }
        }

        /// <summary>
        /// The entity's runtime type picks both the join base in AddRecordColumnNames and the table
        /// whose ID column is compared. For any type other than the four below, the query string
        /// stays empty.
        /// </summary>
        public DataSet LookupRecordsForEntity(string tableName, List<CustomizeColumnsObject> lstColumns, List<MutableEntityFieldDescriptor> lstFields, Entity entity)
        {
            string strQueryString = "";
            if (entity is Contact)
            {
                strQueryString = AddRecordColumnNames(lstColumns, lstFields, tableName, CRecordType.Contact);
                // The ID is written into the SQL as a quoted string literal rather than passed as
                // a parameter.
                strQueryString = strQueryString + " AND contacts.ID = '" + entity.ID.ToString() + "'";
            }
            else if (entity is Company)
            {
                strQueryString = AddRecordColumnNames(lstColumns, lstFields, tableName, CRecordType.Company);
                strQueryString = strQueryString + " AND companies.ID = '" + entity.ID.ToString() + "'";
            }
            else if (entity is Group)
            {
                strQueryString = AddRecordColumnNames(lstColumns, lstFields, tableName, CRecordType.Group);
                strQueryString = strQueryString + " AND groups.ID = '" + entity.ID.ToString() + "'";
            }
            else if (entity is Opportunity)
            {
                strQueryString = AddRecordColumnNames(lstColumns, lstFields, tableName, CRecordType.Opportunity);
                strQueryString = strQueryString + " AND opportunities.ID = '" + entity.ID.ToString() + "'";
            }

            DataSet ds = new DataSet();

            using (SqlDataAdapter da = new SqlDataAdapter(strQueryString, sqlConnSPDB))
            {
                da.Fill(ds, tableName);
                return ds;
            }
        }

        /// <summary>
        /// Turns a column value into text, with null mapped to an empty string. ValidateFormula
        /// uses it only to read each value of its result.
        /// </summary>
        private string AlternateSyncKey(object obj)
        {
            if (obj != null)
                return obj.ToString();

            return "";
        }

        /// <summary>
        /// Builds the full SELECT DISTINCT statement. It starts with the table's ID and name
        /// columns, then adds one "[table.alias array name]" entry for each requested column whose
        /// display name matches a field. It also collects the standard record tables those columns
        /// need, which decide whether a plain FROM or a join template is used.
        /// </summary>
        private string AddRecordColumnNames(List<CustomizeColumnsObject> lstColumns, List<MutableEntityFieldDescriptor> lstFields, string tableName, CRecordType recordtype)
        {
            // For example, a tableName of "Orders" gives "[Orders.ID], [Orders array name]"; any
            // ".ID" inside the name is removed only from the second entry.
            string strSelect = "[" + tableName + ".ID]" + ", [" + tableName.Replace(".ID", "") + " array name]";
            string strFrom = "";
            HashSet<string> tablesList = new HashSet<string>();
            foreach (CustomizeColumnsObject columnItem in lstColumns)
            {
                MutableEntityFieldDescriptor field = FindFieldDescriptor(columnItem, lstFields);
                if (field != null)
                {
                    string tempAlian = "";
                    string tempTable = "";
                    // Columns from standard record types add their table to the join set.
                    // CustomTable columns are read from tableName itself and add nothing, so a
                    // query made only of custom columns keeps the simple FROM.
                    if (columnItem.RecordType == CRecordType.Contact)
                    {
                        tempTable = CTablesNames.CONTACTS_TABLE;
                        tablesList.Add(tempTable);
                    }
                    else if (columnItem.RecordType == CRecordType.Group)
                    {
                        tempTable = CTablesNames.GROUPS_TABLE;
                        tablesList.Add(tempTable);
                    }
                    else if (columnItem.RecordType == CRecordType.Company)
                    {
                        tempTable = CTablesNames.COMPANIES_TABLE;
                        tablesList.Add(tempTable);
                    }
                    else if (columnItem.RecordType == CRecordType.Opportunity)
                    {
                        tempTable = CTablesNames.OPPORTUNITIES_TABLE; ;
                        tablesList.Add(tempTable);
                    }
                    else if (columnItem.RecordType == CRecordType.CustomTable)
                    {
                        tempTable = tableName;
                    }
                    // An explicit alias always wins. Without one, only the three sync columns get
                    // fixed labels; any other column keeps an empty alias and produces "[table.
                    // array name]".
                    if (field.Alias == null)
                    {
                        if (field.ColumnName.ToLower() == "quasardb_sync_key")
                        {
                            tempAlian = "QD Sync Key";
                        }
                        else if (field.ColumnName.ToLower() == "quasardb_revision_number")
                        {
                            tempAlian = "QD Revision Number";
                        }
                        else if (field.ColumnName.ToLower() == "quasardb_alternate_sync_key")
                        {
                            tempAlian = "QD Alternate Sync Key";
                        }
                    }
                    else
                    {
                        tempAlian = field.Alias;
                    }

                    strSelect += ", ";
                    // Single quotes are stripped so the alias cannot end the bracketed name early
                    // in the generated SQL.
                    tempAlian = RemoveSpecialCharsOfColumnNames(tempAlian);
                    strSelect = strSelect + "[" + tempTable + "." + tempAlian + " array name" + "]";
                }
            }
            // The record type's own table is always added, so any record type other than
            // CustomTable takes the join path even when no column needs it.
            if (recordtype == CRecordType.Contact)
                tablesList.Add(CTablesNames.CONTACTS_TABLE);
            else if (recordtype == CRecordType.Company)
                tablesList.Add(CTablesNames.COMPANIES_TABLE);
            if (recordtype == CRecordType.Group)
                tablesList.Add(CTablesNames.GROUPS_TABLE);
            if (recordtype == CRecordType.Opportunity)
                tablesList.Add(CTablesNames.OPPORTUNITIES_TABLE);
            // With no standard tables, the plain FROM carries a WHERE clause, which lets
            // GetFilteredRecordsSearchString append " AND condition" directly.
            if (tablesList.Count == 0)
            {
                strFrom = " FROM " + tableName + " WHERE DELETED <> 1";
            }
            else
            {
                strFrom = GenerateTableRelationships(tablesList, tableName, recordtype);
            }
            return "SELECT DISTINCT " + strSelect + strFrom;
        }

        private MutableEntityFieldDescriptor FindFieldDescriptor(CustomizeColumnsObject columnItem, List<MutableEntityFieldDescriptor> lstFields)
        {
            // Returns the first descriptor whose display name matches the column's field name,
            // ignoring case, or null when none match; callers skip null matches.
            return lstFields.FirstOrDefault(field_mf_loopVariable => field_mf_loopVariable.DisplayName.ToLower() == columnItem.FieldName.ToLower());
        }

        private string RemoveSpecialCharsOfColumnNames(string column)
        {
            return column.Replace("'", "");
        }

        /// <summary>
        /// Picks a join template by the number of tables to relate (one to four) and fills in the
        /// table name without its array-name suffix, each related table, and the original name. For
        /// five or more tables, or none, it falls back to " FROM tableName".
        /// </summary>
        private static string GenerateTableRelationships(HashSet<string> tablesToRelate, object tableName, CRecordType tableType)
        {
            List<string> selectedTablesStr = new List<string>();
            string relateTablesStr = (string)tableName;
            tableName = ((string)tableName).Replace(CTablesNames.ARRAY_NAME, "");
            string strTablesStr = "";
            // The flag is true for every record type except CustomTable. True selects the
            // *_RELATED_TABLE templates, and CustomTable selects the *_RELATED_CUSTOM_TABLE ones.
            bool isCustomTable = tableType != CRecordType.CustomTable;
            // The record type's own table is moved to the front, so it fills the first table slot
            // in the template.
            selectedTablesStr = FindStringInHashSet(tablesToRelate, tableType);
            if (selectedTablesStr.Count == 1)
            {
                string firstTable = selectedTablesStr.ElementAt(0);
                if (isCustomTable)
                {
                    strTablesStr = String.Format(CTablesNames.ONE_RELATED_TABLE,
                                        tableName,
                                        firstTable,
                                        relateTablesStr);
                }
                else
                {
                    strTablesStr = String.Format(CTablesNames.ONE_RELATED_CUSTOM_TABLE,
                                    tableName,
                                    firstTable,
                                    relateTablesStr);
                }
            } else if (selectedTablesStr.Count == 2)
            {
                string firstTable = selectedTablesStr.ElementAt(0);
                string secondTable = selectedTablesStr.ElementAt(1);
                if (isCustomTable)
                {
                    strTablesStr = String.Format(CTablesNames.TWO_RELATED_TABLE,
                                    tableName,
                                    firstTable,
                                    secondTable,
                                    relateTablesStr);
                }
                else
                {
                    strTablesStr = String.Format(CTablesNames.TWO_RELATED_CUSTOM_TABLE,
                                    tableName,
                                    firstTable,
                                    secondTable,
                                    relateTablesStr);
                }
            }
            else if (selectedTablesStr.Count == 3)
            {
                string firstTable = selectedTablesStr.ElementAt(0);
                string secondTable = selectedTablesStr.ElementAt(1);
                string thirdTable = selectedTablesStr.ElementAt(2);
                if (isCustomTable)
                {
                    strTablesStr = String.Format(CTablesNames.THREE_RELATED_TABLE,
                                    tableName,
                                    firstTable,
                                    secondTable,
                                    thirdTable,
                                    relateTablesStr);
                }
                else
                {
                    strTablesStr = String.Format(CTablesNames.THREE_RELATED_CUSTOM_TABLE,
                                    tableName,
                                    firstTable,
                                    secondTable,
                                    thirdTable,
                                    relateTablesStr);
                }
            } else if (selectedTablesStr.Count == 4)
            {
                string firstTable = selectedTablesStr.ElementAt(0);
                string secondTable = selectedTablesStr.ElementAt(1);
                string thirdTable = selectedTablesStr.ElementAt(2);
                string fourTable = selectedTablesStr.ElementAt(3);
                // Four tables have only one template, so record type makes no difference here.
                strTablesStr = String.Format(CTablesNames.FOUR_RELATED_TABLE,
                                tableName,
                                firstTable,
                                secondTable,
                                thirdTable,
                                fourTable,
                                relateTablesStr);
            }

            // Only text built from a template goes through the name shortening; the fallback FROM
            // is returned unchanged.
            if(strTablesStr != "")
            {
                return ReplaceASpecialCase(strTablesStr, tableName);
            }

            return " FROM " + (string)tableName;
        }

        /// <summary>
        /// Looks for the entry equal to the enum name in upper case (CRecordType.Contact gives
        /// "CONTACT") and swaps it with the first entry. For example, [A, CONTACT, B] becomes
        /// [CONTACT, A, B]. If there is no match, the list is returned in enumeration order.
        /// </summary>
        private static List<string> FindStringInHashSet(HashSet<string> tableList, CRecordType type)
        {
            List<string> tempList = new List<string>();
            tempList = tableList.ToList();
            int itemId = tempList.FindIndex(itemId_loopVariable => itemId_loopVariable.ToString() == type.ToString().ToUpper());
            if (itemId == -1)
                return tempList;

            string tempId = tempList[itemId];
            tempList[itemId] = tempList[0];
            tempList[0] = tempId;
            return tempList;
        }

        /// <summary>
        /// Builds four prefix-plus-table-name strings and replaces each occurrence of them in the
        /// FROM text with its first 27 characters. Names of 27 characters or fewer are left as they
        /// are.
        /// </summary>
        private static string ReplaceASpecialCase(object fromStr, object tableName)
        {
            string validTable = CTablesNames.CONTACT_STRING + (string)tableName;
            string contactsCon = CTablesNames.CONTACTS_TABLE + (string)tableName;
            string opportunitiesCon = CTablesNames.OPPORTUNITY_STRING + (string)tableName;
            string companiesCon = CTablesNames.COMPANY_STRING + (string)tableName;
            return ((string)fromStr).Replace(validTable, ApplyShortend(validTable, 27)).Replace(contactsCon, ApplyShortend(contactsCon, 27)).Replace(opportunitiesCon, ApplyShortend(opportunitiesCon, 27)).Replace(companiesCon, ApplyShortend(companiesCon, 27));
        }

        /// <summary>
        /// Truncates to shortLength characters. For example, a 30-character string keeps its first
        /// 27 characters and a 20-character one is unchanged. Null or empty input is returned as it
        /// is.
        /// </summary>
        private static string ApplyShortend(object fromStr, int shortLength)
        {
            if (string.IsNullOrEmpty((string)fromStr))
                return (string)fromStr;

            if (((string)fromStr).Length > shortLength)
                return (string)((string)fromStr).Substring(0, shortLength);

            return (string)fromStr;
        }

        /// <summary>
        /// Builds the contact query. With no spillover tables it selects the sync columns and fixed
        /// role and list values from Contact. Otherwise it uses -1 and an empty list-type name,
        /// then adds each spillover table's ID column and an INNER JOIN on Contact.ID. Contacts
        /// with no row in any one spillover table are therefore left out.
        /// </summary>
        public string GetContactSelectQuery()
        {
            string strEnd, strStart;
            strEnd = "";
            // Requires Initialize to have filled the list; until then this property access throws
            // NullReferenceException.
            if (contactSpilloverTables.Count == 0)
            {
                if (Limit > 0)
                    return string.Format("SELECT TOP({0}) quasardb_sync_key as 'QD Sync Key', quasardb_revision_number as 'QD Revision Number', quasardb_alternate_sync_key as 'QD Alternate Sync Key', Contact.ID as 'EntityID', 33 as 'RoleNumber', 'Actuate' as 'ListTypeName', -1 as 'UserDefinedListTypeID'  from Contact WHERE DELETED <> 1", Limit);
                return "SELECT quasardb_sync_key as 'QD Sync Key', quasardb_revision_number as 'QD Revision Number', quasardb_alternate_sync_key as 'QD Alternate Sync Key', Contact.ID as 'EntityID', 33 as 'RoleNumber', 'Actuate' as 'ListTypeName', -1 as 'UserDefinedListTypeID'  from Contact WHERE DELETED <> 1";
            }

            strStart = "";
            if (Limit > 0)
                strStart = string.Format("SELECT TOP({0}) quasardb_sync_key as 'QD Sync Key', quasardb_revision_number as 'QD Revision Number', quasardb_alternate_sync_key as 'QD Alternate Sync Key', Contact.ID as 'EntityID', -1 as 'RoleNumber', '' as 'ListTypeName', -1 as 'UserDefinedListTypeID'", Limit);
            else
                strStart = "SELECT quasardb_sync_key as 'QD Sync Key', quasardb_revision_number as 'QD Revision Number', quasardb_alternate_sync_key as 'QD Alternate Sync Key', Contact.ID as 'EntityID', -1 as 'RoleNumber', '' as 'ListTypeName', -1 as 'UserDefinedListTypeID'";

            foreach (SpilloverTable spill in contactSpilloverTables)
            {
                strStart += ", ";
                strStart = strStart + "[" + spill.TableName + "].[" + spill.IdColumn + "]";
                // For example, a table T1 with key column ContactID adds ", [T1].[ContactID]" to
                // the select list and " INNER JOIN [T1] AS [T1] ON Contact.ID = [T1].[ContactID]"
                // to the joins.
                strEnd = strEnd + " INNER JOIN [" + spill.TableName + "] AS [" + spill.TableName + "] ON Contact.ID = [" + spill.TableName + "].[" + spill.IdColumn + "]";
            }
            strStart = strStart + " ";

            // strEnd is reused: it held only the join text and now becomes the whole statement.
            // DELETED is qualified with Contact because joined tables may also have such a column.
            strEnd = strStart + " from Contact" + strEnd + " WHERE Contact.DELETED <> 1";
            return strEnd;
        }

        /// <summary>
        /// Routes the contact custom entity, matched by the lower-cased name, to
        /// GetContactSelectQuery and every other table to AddRecordColumnNames as a custom table.
        /// Then it appends any filter after " AND ".
        /// </summary>
        private string GetFilteredRecordsSearchString(List<CustomizeColumnsObject> lstColumns, List<MutableEntityFieldDescriptor> lstFields, string tableName, string filterTerm)
        {
            string strReturn = "";

            try
            {
                if (tableName.ToLower() == CDefinitionNames.ContactCustomEntityName)
                {
                    strReturn = GetContactSelectQuery();
                }
                else
                {
                    strReturn = AddRecordColumnNames(lstColumns, lstFields, tableName, CRecordType.CustomTable);
                }
            }
            catch (Exception) { }

            if (String.IsNullOrEmpty(filterTerm) == false)
            {
                strReturn = strReturn + " AND " + filterTerm;
            }
            return strReturn;
        }

        /// <summary>
        /// Returns "" for null input. Otherwise it doubles single quotes and writes "[" as "[[]",
        /// so "O'Brien[1" becomes "O''Brien[[]1".
        /// </summary>
        private string RemoveInvalidCharacters(string input)
        {
            if (input == null)
                return "";

            return input.Replace("'", "''").Replace("[", "[[]");
        }

        /// <summary>
        /// Looks up the custom entity by tableName and returns the first field descriptor whose
        /// display name matches, ignoring case. Any exception, including an unknown table, is
        /// swallowed and gives null, as does no match.
        /// </summary>
        public MutableEntityFieldDescriptor GetCEFD(string sRealFieldName, string tableName)
        {
            try
            {
                CustomEntityDescriptor cust = _actFwk.CustomEntities.GetEntityDescriptor(tableName);

                CustomEntityFieldDescriptor[] propertys = _actFwk.CustomEntities.GetSubEntityManager<CustomSubEntity>(cust).GetCustomEntityFieldDescriptors();
                for (int i = 0; i < propertys.Length; i++)
                {
                    CustomEntityFieldDescriptor info = propertys[i];
                    if (info.DisplayName.ToLower() == sRealFieldName.ToLower())
                    {
                        return info;
                    }
                }
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Checks that a SQL expression compiles against a custom table by running it with a
        /// condition that matches no rows. It returns true on success and false after logging the
        /// error. An unknown table display name throws before the try, so that case never returns
        /// false.
        /// </summary>
        public bool ValidateFormula(string formula, string tableName)
        {
            CustomEntityDescriptor cust = null;
            CustomEntityDescriptor[] subs = _actFwk.CustomEntities.GetCustomSubEntities();
            for (int i = 0; i < subs.Length; i++)
            {
                CustomEntityDescriptor s = subs[i];
                if (s.DisplayName.ToLower() == tableName.ToLower())
                {
                    cust = s;
                    break;
                }
            }
            if (cust == null)
                throw new Exception("Unable to generate SQL Formula - CANNOT find custom table " + tableName);

            _actFwk.CustomEntities.GetSubEntityManager<CustomSubEntity>(cust);
            // WHERE 1=0 makes the server parse and bind the expression against the table's columns
            // while returning no rows, so no data is read.
            SqlCommand sqlCommand = new SqlCommand("SELECT " + formula + " FROM " + cust.Name + " WHERE 1=0", sqlConnSPDB);
            try
            {
                // Opened only when closed, since readers elsewhere may have closed the shared
                // connection or left it open.
                if(sqlConnSPDB.State != ConnectionState.Open)
                    sqlConnSPDB.Open();
                using (SqlDataReader sqlDataReader = sqlCommand.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    // With the 1=0 condition this loop normally runs zero times; the reader is
                    // released at the end of the using block, which also closes the connection.
                    while (sqlDataReader.Read())
                    {
                        AlternateSyncKey(sqlDataReader[0]);
                    }
                }
                return true;
            }
            catch (Exception excption)
            {
                ApiLogger.GetInstance.Log("Error - The Following Error Occured When Validating The Formula: " + excption.ToString());
                return false;
            }
            finally
            {
                // The command is disposed here in every case, on success, on a logged failure, and
                // on any other exit.
                if (sqlCommand != null)
                    sqlCommand.Dispose();
            }
        }
    }
}
