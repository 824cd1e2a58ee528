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
        CustomTable,
        // The QuickBooks customer, a record kind of the plug-in's report wizard.
        Customer
    }
}
