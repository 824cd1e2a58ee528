namespace QBImportTable
{
    public partial class EditCustomerForm
    {
        // The string look-ups of this class, all to the plug-in's one string table.
        internal static string LookupByIndex(int id)
        {
            return StringResources.StringTable.Lookup(id);
        }

    }
}
