namespace QBImportTable
{
    /// <summary>
    /// The product's texts are hidden and not shipped, so a look-up gives back its id's marker.
    /// </summary>
    internal static class ComDLL
    {
        public static string loadString(int id) => "S" + id;
    }
}
