using System.Runtime.CompilerServices;

namespace Act4Quote
{
    public partial class EmailSaveAndSend
    {
        /// <summary>
        /// Called once by the constructor; like PrepareEnvironment it only makes sure the add-in's
        /// bootstrapper is loaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InitializeInstance(EmailSaveAndSend instance)
        {
            Bootstrap.Bootstrapper.Warmup();
        }
    }

    public partial class ProgressBarForm
    {
        /// <summary>
        /// Called once by the constructor, after Warmup; it only makes sure the bootstrapper is loaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InitializeFormBase(ProgressBarForm form)
        {
            Bootstrap.Bootstrapper.Warmup();
        }
    }
}
