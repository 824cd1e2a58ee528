using System;
using System.IO;
using System.Windows.Forms;

namespace QBImportTable.Classes
{
    /// <summary>
    /// The members the plug-in (003) calls: a logger writing to a file it is given, and the
    /// entry writers under the names QBCore uses.
    /// </summary>
    public sealed partial class Logger
    {
        private readonly string ownFilePath;

        /// <summary>
        /// The shared instance under the name BuildFields reads it by.
        /// </summary>
        public static Logger Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// A logger of its own file; entries go there instead of the day's sync log.
        /// </summary>
        public Logger(string path)
        {
            ownFilePath = path;
        }

        public void LogWriter(string text)
        {
            LogMessage(text, LogLevel.INFO);
        }

        public void LogMessage(string text, LogLevel level)
        {
            if (ownFilePath == null)
            {
                WriteEntry(text, level);
                return;
            }
            try
            {
                DateTime now = DateTime.Now;
                File.AppendAllText(ownFilePath, "[" + now.ToShortDateString() + " " + now.ToLongTimeString() + "] - [" + level + "] - " + text + Environment.NewLine);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Logs the message, then shows it to the user.
        /// </summary>
        public void LogAndPrompt(string text, LogLevel level)
        {
            LogMessage(text, level);
            MessageBox.Show(text, level.ToString());
        }
    }
}
