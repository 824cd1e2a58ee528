using System.Runtime.CompilerServices;

namespace QBImportTable
{
    public sealed partial class QLicenseManager
    {
        /// <summary>
        /// Called once by the private constructor; like PasswordCipher.EnsureInitialized it only
        /// makes sure Bootstrap's initializer is loaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InitializeInstance(QLicenseManager instance)
        {
            Bootstrap.Initializer.Touch();
        }

        /// <summary>
        /// The licence texts; they share one table with PasswordCipher's.
        /// </summary>
        private static class StringTable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetString(int id)
            {
                return StringProtection.StringDecoder.Decode(id);
            }
        }
    }
}
