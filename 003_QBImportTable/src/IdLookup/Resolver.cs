namespace IdLookup
{
    /// <summary>
    /// The product's texts are hidden and not shipped, so a look-up gives back its id's marker.
    /// </summary>
    internal static class Resolver
    {
        public static string Lookup(int id)
        {
            return StringResources.StringTable.Lookup(id);
        }

        public static string Resolve(int id)
        {
            return StringResources.StringTable.Lookup(id);
        }
    }
}
