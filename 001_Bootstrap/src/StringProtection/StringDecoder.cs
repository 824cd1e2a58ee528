using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace StringProtection
{
    /// <summary>
    /// Bootstrap's string table, shared by PasswordCipher (LoadString) and QLicenseManager
    /// (StringTable.GetString): one id space, each id the byte offset of its text in the original
    /// table of [4-byte length][UTF-16 text] records, so the next id minus this one is 4 + 2 x the length.
    /// </summary>
    internal static class StringDecoder
    {
        private static readonly Dictionary<int, string> table = new Dictionary<int, string>
        {
            // PasswordCipher: the fixed salt, then the names of the arguments that may not be empty
            { 28, "o6806642kbM7c5" },
            { 60, "unencryptedText" },
            { 94, "sharedSecret" },
            { 122, "encryptedText" },
            // PasswordCipher.ReadByteArray: a short or impossible length prefix
            { 152, "Stream did not contain properly formatted byte array" },
            { 260, "Byte array could not be read" },
            // QLicenseManager: the product whose licence is validated
            { 320, "QSalesForAct" },
            // QLicenseManager: the message around the licence key that was cleared
            { 348, "Your license " },
            { 378, " is expired or not activated and was removed from this computer." },
            // QLicenseManager: the exception's own type name, taken out of the shown message
            { 510, "DeployLX.Licensing.v5.NoLicenseException:" },
        };

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string Decode(int id)
        {
            return table[id];
        }
    }
}
