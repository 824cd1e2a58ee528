using System;
using System.Diagnostics;

namespace Act4Quote
{
    /// <summary>
    /// The add-in's log: each entry goes to .NET's Trace listeners (where Act!'s own tracing goes), as
    /// "[time] [level] text".
    /// </summary>
    public sealed class Logger
    {
        private static readonly Logger instance = new Logger();

        private Logger()
        {
        }

        public static Logger Instance
        {
            get { return instance; }
        }

        public void Log(string text)
        {
            this.Log(text, LogLevel.INFO);
        }

        public void Log(string text, LogLevel level)
        {
            Trace.WriteLine("[" + DateTime.Now.ToString("s") + "] [" + level + "] " + text);
        }
    }
}
