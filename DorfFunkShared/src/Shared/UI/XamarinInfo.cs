/*
 * Fixed durations of 250 milliseconds each for page push and pop animations, exposed as TimeSpan
 * values.
 */
using System;

namespace DorfFunkShared.Shared.UI {
    public static class XamarinInfo {

        public static TimeSpan PagePushAnimationDuration {
            get { return TimeSpan.FromMilliseconds(250); }
        }

        public static TimeSpan PagePopAnimationDuration {
            get { return TimeSpan.FromMilliseconds(250); }
        }

    }
}
