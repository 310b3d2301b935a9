namespace DorfFunkShared.Services.Logging
{
    /// <summary>
    /// Logger interface to be used by the DorfFunkApp project.
    /// </summary>
    public interface ILogger
    {
        void LogError(string message);
        void LogInformation(string message);
        void LogException(string message, System.Exception exception);
        /// <summary>
        /// Logs an exception in a separate, silent form alongside LogException.
        /// </summary>
        void LogExceptionSilent(string message, System.Exception exception);
    }
}
