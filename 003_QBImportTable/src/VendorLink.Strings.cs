namespace QBImportTable
{
    public partial class VendorLink
    {
        // The string look-ups of this class, all to the plug-in's one string table.
        internal static string GetLookupValue(int id)
        {
            return StringResources.StringTable.Lookup(id);
        }

    }
}
