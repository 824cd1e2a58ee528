namespace StringResources
{
    /// <summary>
    /// The product's texts are hidden and not shipped, so a look-up gives back its id's marker.
    /// </summary>
    internal static class StringTable
    {
        public static string Lookup(int id) => "S" + id;

        public static string GetString(int id) => Lookup(id);

        public static string GetLookupString(int id) => Lookup(id);

        public static string Decode(int id) => Lookup(id);
    }
}
