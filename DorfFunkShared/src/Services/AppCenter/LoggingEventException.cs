/*
 * Declares an exception type whose three constructors pass their arguments unchanged to the base
 * Exception.
 */
using System;

namespace DorfFunkShared.Services.AppCenter
{
    public class LoggingEventException : Exception
    {
        public LoggingEventException()
        { }


        public LoggingEventException(string message) : base(message)
        { }

        /// <summary>
        /// Keeps the causing exception available through InnerException.
        /// </summary>
        public LoggingEventException(string message, Exception innerException) : base(message, innerException)
        { }
    }
}
