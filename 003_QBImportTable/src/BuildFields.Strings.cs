namespace QBImportTable
{
    public partial class BuildFields
    {
        /// <summary>
        /// BuildFields.3 reads its field names and status texts as Conversions.ToString(id): string
        /// look-ups (bound by the decompiler to Visual Basic's Conversions), answered here from the
        /// plug-in's string table.
        /// </summary>
        private static class Conversions
        {
            internal static string ToString(int id)
            {
                return StringResources.StringTable.xV2yhi8OWS(id);
            }
        }
    }
}
