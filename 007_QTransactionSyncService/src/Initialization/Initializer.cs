using System.Runtime.CompilerServices;

namespace Initialization
{
    /// <summary>
    /// Prewarm has no body; calling it only makes sure this class is loaded before the service's
    /// static state is built (the service's counterpart of Bootstrap.Initializer.Touch).
    /// </summary>
    internal static class Initializer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Prewarm()
        {
        }
    }
}
