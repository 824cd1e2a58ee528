namespace Act.Framework
{
    /// <summary>
    /// The add-in's hold on its Act! host: the main window, set by the plug-in (CYLERIA.QuotingPlugin)
    /// when Act! loads it, and the add-in's trace.
    /// </summary>
    public static class ActCore
    {
        public static Act.UI.ActApplication ActApplication { get; set; }

        public static void Trace(string source, string message, Act4Quote.LogLevel level)
        {
            Act4Quote.Logger.Instance.Log(source + ": " + message, level);
        }
    }
}
