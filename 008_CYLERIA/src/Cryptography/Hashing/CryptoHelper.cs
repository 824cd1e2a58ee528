namespace Cryptography.Hashing
{
    /// <summary>
    /// The add-in's string table (008). The product's texts are hidden and not shipped, so a look-up gives
    /// back its id's marker.
    /// </summary>
    public static class CryptoHelper
    {
        public static string DecryptString(int id) => "S" + id;
    }
}
