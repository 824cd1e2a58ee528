namespace ValueConverter
{
    // String table of LanguageSelector. The product's texts are hidden and not shipped, so a look-up gives
    // back its id's marker.
    internal static class bdK7Z0nfYNt5RxiClA
    {
        internal static object IVprvxxXa4 (int id) => "S" + id;
    }
}
