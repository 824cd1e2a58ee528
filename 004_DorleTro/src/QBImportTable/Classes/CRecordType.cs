namespace QBImportTable.Classes
{
    /// <summary>
    /// Group and Company sit in swapped order versus MainEntityType, so numeric casts between them
    /// mismatch.
    /// </summary>
    public enum CRecordType
    {
        Contact,
        Group,
        Company,
        Opportunity,
        CustomTable
    }
}
