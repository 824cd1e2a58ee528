namespace QBImportTable.Classes
{
    /// <summary>
    /// Names the lookup engine compares table names with: the contact entity (as the lower-case
    /// name a caller passes) and the schema prefix of the contact spillover tables.
    /// </summary>
    public static class CDefinitionNames
    {
        public const string ContactCustomEntityName = "contact";

        public static class DynamicTableNames
        {
            public const string SPILLOVER_CONTACT_PREFIX = "dbo.";
        }
    }
}
