using System;
using System.IO;

namespace EVLEVAN.Logging
{
    /// <summary>
    /// The mail code's log: one line per entry, "[date time] [level] text", appended to
    /// %APPDATA%\QSales\Logs\QSales_yyyy-MM-dd.log. A failure to write loses the entry and is never
    /// passed on to the caller.
    /// </summary>
    public sealed class Logger
    {
        private static readonly Logger instance = new Logger();
        private readonly object gate = new object();
        private readonly string logFolder;

        private Logger()
        {
            this.logFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QSales", "Logs");
        }

        public static Logger Instance
        {
            get { return instance; }
        }

        /// <summary>Today's log file.</summary>
        public string LogFilePath
        {
            get { return Path.Combine(this.logFolder, "QSales_" + DateTime.Now.ToString("yyyy-MM-dd") + ".log"); }
        }

        public void Log(string text)
        {
            this.Log(text, LogLevel.Info);
        }

        public void Log(string text, LogLevel level)
        {
            try
            {
                DateTime now = DateTime.Now;
                string line = "[" + now.ToShortDateString() + " " + now.ToLongTimeString() + "] [" + level.ToString().ToUpperInvariant() + "] " + text;
                lock (this.gate)
                {
                    Directory.CreateDirectory(this.logFolder);
                    File.AppendAllText(this.LogFilePath, line + Environment.NewLine);
                }
            }
            catch
            {
            }
        }
    }
}
