namespace QBImportTable
{
    public partial class QBCore
    {
        // The string look-ups of this class, all to the plug-in's one string table.
        internal static string GetString(int id)
        {
            return StringResources.StringTable.Lookup(id);
        }

        internal static string DecodeString(int id)
        {
            return StringResources.StringTable.Lookup(id);
        }

        internal static string DecryptString(int id)
        {
            return StringResources.StringTable.Lookup(id);
        }

        internal static string LookupString(int id)
        {
            return StringResources.StringTable.Lookup(id);
        }

    }
}
