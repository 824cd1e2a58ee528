namespace QBImportTable
{
    public partial class CreateJob
    {
        // The string look-ups of this class, all to the plug-in's one string table.
        internal static string LookupById(int id)
        {
            return StringResources.StringTable.Lookup(id);
        }

    }
}
