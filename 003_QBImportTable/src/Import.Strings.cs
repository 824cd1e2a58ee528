namespace QBImportTable
{
    public partial class Import
    {
        // The string look-ups of this class, all to the plug-in's one string table.
        internal static string DecodeResourceString(int id)
        {
            return StringResources.StringTable.Lookup(id);
        }

    }
}
