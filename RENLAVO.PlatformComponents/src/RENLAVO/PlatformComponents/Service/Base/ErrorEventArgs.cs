/*
 * Carries the exception raised during a named service activity, plus an optional details object;
 * neither value is checked, so both may be null.
 */
using System;

namespace RENLAVO.PlatformComponents.Service.Base
{
    public sealed class ErrorEventArgs : ServiceEventArgs
    {
        public Exception Exception { get; }

        public object Details { get; }

        public ErrorEventArgs(ActivityType activityType, string methodName, Exception exception, object details = null)
            : base(activityType, methodName)
        {
            Exception = exception;
            Details = details;
        }
    }
}
