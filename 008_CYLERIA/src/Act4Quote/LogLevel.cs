/*
 * Ranks log message severity from DEBUG up to FATAL.
 */
namespace Act4Quote
{
    /// <summary>
    /// Values rise with severity, so levels compare numerically by rank.
    /// </summary>
    public enum LogLevel { DEBUG = 0, INFO = 1, WARNING = 2, ERROR = 3, FATAL = 4 };
}
