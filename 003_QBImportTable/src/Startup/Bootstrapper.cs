using System.Runtime.CompilerServices;

namespace Startup
{
    /// <summary>
    /// Called first by some classes, like 001's Bootstrap.Initializer.Touch: the plug-in has nothing
    /// to prepare before them, so WarmUp has no body.
    /// </summary>
    internal static class Bootstrapper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WarmUp()
        {
        }
    }
}
