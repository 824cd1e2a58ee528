namespace QBImportTable.Classes
{
    /// <summary>
    /// Table names and join templates of the Act! SQL database that the lookup engine builds its
    /// queries from. The record tables carry the upper-case record type name, so the query builder
    /// can put the looked-up record's table first. In the join templates {0} is the custom table,
    /// the next places are the related record tables and the last one is the table's array name.
    /// </summary>
    public static class CTablesNames
    {
        public const string CONTACTS_TABLE = "CONTACT";
        public const string COMPANIES_TABLE = "COMPANY";
        public const string GROUPS_TABLE = "GROUP";
        public const string OPPORTUNITIES_TABLE = "OPPORTUNITY";

        public const string ARRAY_NAME = " array name";

        public const string CONTACT_STRING = "CONTACT_";
        public const string COMPANY_STRING = "COMPANY_";
        public const string OPPORTUNITY_STRING = "OPPORTUNITY_";

        public const string ONE_RELATED_TABLE =
            " FROM [{1}] INNER JOIN [{1}_{0}] ON [{1}].ID = [{1}_{0}].[{1}ID] INNER JOIN [{0}] ON [{0}].ID = [{1}_{0}].[{0}ID] WHERE [{1}].DELETED <> 1";
        public const string ONE_RELATED_CUSTOM_TABLE =
            " FROM [{0}] LEFT JOIN [{1}_{0}] ON [{0}].ID = [{1}_{0}].[{0}ID] LEFT JOIN [{1}] ON [{1}].ID = [{1}_{0}].[{1}ID] WHERE [{0}].DELETED <> 1";
        public const string TWO_RELATED_TABLE =
            " FROM [{1}] INNER JOIN [{1}_{0}] ON [{1}].ID = [{1}_{0}].[{1}ID] INNER JOIN [{0}] ON [{0}].ID = [{1}_{0}].[{0}ID]" +
            " LEFT JOIN [{2}_{0}] ON [{0}].ID = [{2}_{0}].[{0}ID] LEFT JOIN [{2}] ON [{2}].ID = [{2}_{0}].[{2}ID] WHERE [{1}].DELETED <> 1";
        public const string TWO_RELATED_CUSTOM_TABLE =
            " FROM [{0}] LEFT JOIN [{1}_{0}] ON [{0}].ID = [{1}_{0}].[{0}ID] LEFT JOIN [{1}] ON [{1}].ID = [{1}_{0}].[{1}ID]" +
            " LEFT JOIN [{2}_{0}] ON [{0}].ID = [{2}_{0}].[{0}ID] LEFT JOIN [{2}] ON [{2}].ID = [{2}_{0}].[{2}ID] WHERE [{0}].DELETED <> 1";
        public const string THREE_RELATED_TABLE =
            " FROM [{1}] INNER JOIN [{1}_{0}] ON [{1}].ID = [{1}_{0}].[{1}ID] INNER JOIN [{0}] ON [{0}].ID = [{1}_{0}].[{0}ID]" +
            " LEFT JOIN [{2}_{0}] ON [{0}].ID = [{2}_{0}].[{0}ID] LEFT JOIN [{2}] ON [{2}].ID = [{2}_{0}].[{2}ID]" +
            " LEFT JOIN [{3}_{0}] ON [{0}].ID = [{3}_{0}].[{0}ID] LEFT JOIN [{3}] ON [{3}].ID = [{3}_{0}].[{3}ID] WHERE [{1}].DELETED <> 1";
        public const string THREE_RELATED_CUSTOM_TABLE =
            " FROM [{0}] LEFT JOIN [{1}_{0}] ON [{0}].ID = [{1}_{0}].[{0}ID] LEFT JOIN [{1}] ON [{1}].ID = [{1}_{0}].[{1}ID]" +
            " LEFT JOIN [{2}_{0}] ON [{0}].ID = [{2}_{0}].[{0}ID] LEFT JOIN [{2}] ON [{2}].ID = [{2}_{0}].[{2}ID]" +
            " LEFT JOIN [{3}_{0}] ON [{0}].ID = [{3}_{0}].[{0}ID] LEFT JOIN [{3}] ON [{3}].ID = [{3}_{0}].[{3}ID] WHERE [{0}].DELETED <> 1";
        public const string FOUR_RELATED_TABLE =
            " FROM [{0}] LEFT JOIN [{1}_{0}] ON [{0}].ID = [{1}_{0}].[{0}ID] LEFT JOIN [{1}] ON [{1}].ID = [{1}_{0}].[{1}ID]" +
            " LEFT JOIN [{2}_{0}] ON [{0}].ID = [{2}_{0}].[{0}ID] LEFT JOIN [{2}] ON [{2}].ID = [{2}_{0}].[{2}ID]" +
            " LEFT JOIN [{3}_{0}] ON [{0}].ID = [{3}_{0}].[{0}ID] LEFT JOIN [{3}] ON [{3}].ID = [{3}_{0}].[{3}ID]" +
            " LEFT JOIN [{4}_{0}] ON [{0}].ID = [{4}_{0}].[{0}ID] LEFT JOIN [{4}] ON [{4}].ID = [{4}_{0}].[{4}ID] WHERE [{0}].DELETED <> 1";
    }
}
