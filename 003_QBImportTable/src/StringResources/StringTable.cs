namespace StringResources
{
    /// <summary>
    /// The product's texts are hidden and not shipped, so a look-up gives back its id's marker.
    /// </summary>
    internal static class StringTable
    {
        public static string xV2yhi8OWS(int id) => "S" + id;

        public static string GetString(int id) => xV2yhi8OWS(id);

        public static string GetLookupString(int id) => xV2yhi8OWS(id);

        public static string Decode(int id) => xV2yhi8OWS(id);
    }
}
