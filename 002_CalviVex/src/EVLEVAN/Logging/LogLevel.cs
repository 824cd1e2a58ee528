/*
 * Entry levels of the mail log; Logger writes each upper-cased into the line.
 */
namespace EVLEVAN.Logging
{
    public enum LogLevel
    {
        Info,
        Error,
    }
}
