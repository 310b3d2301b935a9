/*
 * Common base for service event data, recording the activity type and the method that raised the
 * event; the method name must be neither null nor empty at construction.
 */
using System;
using RENLAVO.PlatformComponents.Service.Base.Util;

namespace RENLAVO.PlatformComponents.Service.Base
{
    public abstract class ServiceEventArgs : EventArgs
    {
        public ActivityType ActivityType { get; }

        public string MethodName { get; }

        protected ServiceEventArgs(ActivityType activityType, string methodName)
        {
            Check.ArgumentIsNotNullAndNotEmpty(methodName, nameof(methodName));
            ActivityType = activityType;
            MethodName = methodName;
        }
    }
}
