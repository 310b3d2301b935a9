using System;
using Android.App;

namespace DorfFunkShared.Droid
{
    /// <summary>
    /// Follows the activity lifecycle that MainApplication forwards, and tells listeners when an
    /// activity comes back after it was paused (the app returning to the foreground).
    /// </summary>
    public class SharedAndroidAppStateHandler
    {
        private static SharedAndroidAppStateHandler _instance;

        public static SharedAndroidAppStateHandler Instance => _instance ?? (_instance = new SharedAndroidAppStateHandler());

        /// <summary>
        /// Raised on a resume that follows a pause; the first resume after start is not one.
        /// </summary>
        public event EventHandler AppResumedEvent;

        private bool isPaused;

        private SharedAndroidAppStateHandler()
        {
        }

        public void OnActivityPaused(Activity activity)
        {
            isPaused = true;
        }

        public void OnActivityResumed(Activity activity)
        {
            if (!isPaused)
            {
                return;
            }

            isPaused = false;
            AppResumedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
