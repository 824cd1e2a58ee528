namespace QBImportTable
{
    public partial class CreateInvoice
    {
        // The string look-ups of this class, all to the plug-in's one string table.
        internal static string GetValueByIndex(int id)
        {
            return StringResources.StringTable.Lookup(id);
        }

    }
}
