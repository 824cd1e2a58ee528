/*
 * Gives the quoting screens' texts from the assembly's embedded Labels resources, each looked up
 * by key through one shared ResourceManager.
 */
using System.Resources;

namespace CYLERIA.Lang.Quoting
{
    /// <summary>The quoting screens' labels and messages (Labels.resx).</summary>
    public static class Labels
    {
        private static readonly ResourceManager resources = new ResourceManager("CYLERIA.Lang.Quoting.Labels", typeof(Labels).Assembly);

        public enum Values
        {
            Quo4Act_SendingEmailError,
        }

        public static string msgInputName => resources.GetString("msgInputName");

        public static string GetMessageText(Values value)
        {
            // The enum member's name is the resource key, so Values.Quo4Act_SendingEmailError
            // reads "Quo4Act_SendingEmailError"; renaming a member without its resource gives
            // null.
            return resources.GetString(value.ToString());
        }
    }
}
