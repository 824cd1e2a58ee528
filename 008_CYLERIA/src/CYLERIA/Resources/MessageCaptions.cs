/*
 * Gives the message-box captions from the assembly's embedded MessageCaptions resources, looked up
 * by key through one shared ResourceManager.
 */
using System.Resources;

namespace CYLERIA.Resources
{
    /// <summary>The captions of the quoting screens' messages (MessageCaptions.resx).</summary>
    public static class MessageCaptions
    {
        private static readonly ResourceManager resources = new ResourceManager("CYLERIA.Resources.MessageCaptions", typeof(MessageCaptions).Assembly);

        /// <summary>
        /// Each property looks its key up again on every read, in the thread's current UI culture,
        /// so a changed culture shows on the next read.
        /// </summary>
        public static string Title => resources.GetString("Title");

        public static string Warning => resources.GetString("Warning");

        public static string Error => resources.GetString("Error");

        public static string ApplicationTitle => resources.GetString("ApplicationTitle");
    }
}
