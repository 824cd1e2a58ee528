namespace StringResources
{
    // String table of UpdateDatabase and EmailSetup. The product's texts are hidden and not shipped, so a
    // look-up gives back its id's marker.
    internal static class Strings
    {
        internal static object Lookup(int id) => "S" + id;
    }
}
