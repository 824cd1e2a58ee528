namespace QBImportTable
{
    public sealed partial class QBCTab
    {
        // The string look-ups of this class, all to the plug-in's one string table.
        internal static string FormatIntegerValue(int id)
        {
            return StringResources.StringTable.Lookup(id);
        }

    }
}
