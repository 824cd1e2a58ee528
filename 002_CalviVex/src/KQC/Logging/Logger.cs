namespace KQC.Logging
{
    /// <summary>
    /// The token store's log; its entries go to the same file as the mail code's log
    /// (EVLEVAN.Logging.Logger).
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

        public void Log(string text, LogLevel level)
        {
            EVLEVAN.Logging.Logger.Instance.Log(text, level == LogLevel.Error ? EVLEVAN.Logging.LogLevel.Error : EVLEVAN.Logging.LogLevel.Info);
        }
    }
}
