namespace QBImportTable
{
    public partial class BuildFields
    {
        /// <summary>
        /// The product's texts are hidden and not shipped, so a look-up gives back its id's marker.
        /// </summary>
        private static class Conversions
        {
            internal static string ToString(int id)
            {
                return StringResources.StringTable.Lookup(id);
            }
        }
    }
}
