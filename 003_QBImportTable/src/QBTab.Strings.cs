namespace QBImportTable
{
    public sealed partial class QBTab
    {
        // The string look-ups of this class, all to the plug-in's one string table.
        internal static string BoxInt(int id)
        {
            return StringResources.StringTable.Lookup(id);
        }

    }
}
