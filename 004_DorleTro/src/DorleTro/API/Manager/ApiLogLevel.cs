/*
 * Five log levels, implicitly numbered from DEBUG as 0 to FATAL as 4.
 */
namespace DorleTro.API.Manager
{
    public enum ApiLogLevel
    {
        DEBUG,
        INFO,
        WARNING,
        ERROR,
        FATAL
    }
}
