namespace ValueConverter
{
    // String table of LanguageSelector. The product's texts are hidden and not shipped, so a look-up gives
    // back its id's marker.
    internal static class StringTable
    {
        internal static object GetString (int id) => "S" + id;
    }
}
