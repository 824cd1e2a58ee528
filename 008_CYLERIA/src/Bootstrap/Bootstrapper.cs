using System.Runtime.CompilerServices;

namespace Bootstrap
{
    /// <summary>
    /// Called first by some of the add-in's classes, as 001's Bootstrap.Initializer.Touch is by the
    /// licence code: the add-in has nothing to prepare before them, so Warmup has no body. 008 does not
    /// reference 001, so the add-in holds its own.
    /// </summary>
    internal static class Bootstrapper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Warmup()
        {
        }
    }
}
