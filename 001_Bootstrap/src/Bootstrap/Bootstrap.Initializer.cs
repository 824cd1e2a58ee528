/*
 * Supplies an empty, non-inlined method that PasswordCipher calls before setting its salt.
 */
using System.Runtime.CompilerServices;

namespace Bootstrap
{
	internal class Initializer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Touch()
		{
		}
	}
}
