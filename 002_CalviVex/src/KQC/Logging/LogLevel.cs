/*
 * Levels of the token store's log, mapped one to one onto the mail log's levels.
 */
namespace KQC.Logging
{
    public enum LogLevel
    {
        Info,
        Error,
    }
}
