using System;

namespace EVLEVAN.Logging
{
    /// <summary>
    /// Logs a caught exception in full and gives back its message for the user.
    /// </summary>
    public static class ExceptionExtensions
    {
        public static string HandleException(this Exception exception)
        {
            Logger.Instance.Log(exception.ToString(), LogLevel.Error);
            return exception.Message;
        }
    }
}
