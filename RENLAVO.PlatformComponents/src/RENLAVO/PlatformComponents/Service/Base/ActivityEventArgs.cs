/*
 * Event data marking either the start or the end of a named service method's activity, told apart
 * by one flag.
 */
namespace RENLAVO.PlatformComponents.Service.Base
{
    public sealed class ActivityEventArgs : ServiceEventArgs
    {
        public bool IsBegin { get; }

        /// <summary>
        /// Derived from IsBegin, so each event is exactly one of begin or end.
        /// </summary>
        public bool IsEnd => !IsBegin;

        public ActivityEventArgs(ActivityType activityType, string methodName, bool isBegin)
            : base(activityType, methodName)
        {
            IsBegin = isBegin;
        }
    }
}
