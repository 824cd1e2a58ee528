namespace IdLookup
{
    /// <summary>
    /// The same string table under the name some forms use.
    /// </summary>
    internal static class Resolver
    {
        public static string xV2yhi8OWS(int id)
        {
            return StringResources.StringTable.xV2yhi8OWS(id);
        }

        public static string Resolve(int id)
        {
            return StringResources.StringTable.xV2yhi8OWS(id);
        }
    }
}
