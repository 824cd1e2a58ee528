namespace IdLookup
{
    /// <summary>
    /// The product's texts are hidden and not shipped, so a look-up gives back its id's marker.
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
