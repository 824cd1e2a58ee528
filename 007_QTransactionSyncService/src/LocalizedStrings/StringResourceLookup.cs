namespace LocalizedStrings
{
    /// <summary>
    /// The service's string table, compiled in Bootstrap (001), which the service (007) and the plug-in
    /// (003) reference, with the Logger that reads it. The product's texts are hidden and not shipped, so
    /// a look-up gives back its id's marker.
    /// </summary>
    public static class StringResourceLookup
    {
        public static string Lookup(int id) => "S" + id;

        public static string GetString(int id) => Lookup(id);
    }
}
