/*
 * Runs work on the Xamarin.Forms UI thread and maps the runtime platform to a version-check
 * platform value. The delayed variant schedules a single timer callback and logs failures instead
 * of throwing them. The async variant posts the action and reports its outcome through a task the
 * caller can await.
 */
using System;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Onboarding;
using de.bravavex.vellania.dd.BaseComponents;
using Xamarin.Forms;


namespace de.bravavex.vellania.dd.SharedComponents.Util
{
    public static class DeviceUtils
    {
        public static void InvokeOnMainThreadDelayed(TimeSpan delay, Action action)
        {
            // A zero or negative delay is rejected before anything is scheduled; for example,
            // TimeSpan.Zero throws here.
            if (delay.Ticks <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(delay), "TimeSpan is <= 0");
            }
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            Device.StartTimer(delay, () =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    // Exceptions are logged and swallowed, since no caller waits on this callback.
                    Logger.Error("Invoke on main thread failed", e);
                }
                // Returning false stops Device.StartTimer from repeating, so the action runs once.
                return false;
            });
        }
        

        // Invokes a callback on the UI thread and returns a task that will complete when callback finishes.
        public static Task InvokeOnMainThreadAsync(Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            var tcs = new TaskCompletionSource<bool>();
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    action();
                    tcs.SetResult(true);
                }
                catch (Exception e)
                {
                    // Faults the returned task, so callers awaiting it see the action's exception.
                    tcs.SetException(e);
                }
            });
            return tcs.Task;
        }
        
        public static CheckVersionPlatform GetCheckVersionPlatform()
        {
            CheckVersionPlatform checkVersionPlatform;
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    checkVersionPlatform = CheckVersionPlatform.iOS;
                    break;

                case Device.UWP:
                    checkVersionPlatform = CheckVersionPlatform.UWP;
                    break;

                // Any platform other than iOS and UWP, including unknown ones, maps to Android.
                default:
                    checkVersionPlatform = CheckVersionPlatform.Android;
                    break;
            }

            return checkVersionPlatform;
        }
    }
}
