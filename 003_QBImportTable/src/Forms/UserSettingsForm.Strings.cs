namespace QBImportTable.Forms
{
    public partial class UserSettingsForm
    {
        // The string look-ups of this class, all to the plug-in's one string table.
        internal static string GetString(int id)
        {
            return StringResources.StringTable.Lookup(id);
        }

    }
}
