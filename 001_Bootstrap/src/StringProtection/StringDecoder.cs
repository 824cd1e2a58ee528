using System.Runtime.CompilerServices;

namespace StringProtection
{
    /// <summary>
    /// Bootstrap's string table, shared by PasswordCipher (LoadString) and QLicenseManager
    /// (StringTable.GetString). The product's texts are hidden and not shipped, so a look-up gives back
    /// its id's marker.
    /// </summary>
    internal static class StringDecoder
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string Decode(int id) => "S" + id;
    }
}
