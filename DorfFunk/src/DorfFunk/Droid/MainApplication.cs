/*
 * Registers the application for activity lifecycle callbacks at start-up. These callbacks keep
 * CrossCurrentActivity pointing at the most recently created, started or resumed activity. They
 * also report pause and resume to SharedAndroidAppStateHandler. LargeHeap asks Android for a
 * larger heap for this process.
 */
using System;
using Android.App;
using Android.Runtime;
using DorfFunkShared.Droid;

namespace DorfFunk.Droid
{
    using BaseComponents = de.bravavex.vellania.dd.BaseComponents;
    [Application(LargeHeap = true)]
    public class MainApplication : Application, Application.IActivityLifecycleCallbacks
    {
        /// <summary>
        /// Xamarin.Android needs this handle-taking constructor to build the managed wrapper for
        /// the application object Java creates. It does nothing except log its timing.
        /// </summary>
        public MainApplication(IntPtr handle, JniHandleOwnership transer) : base(handle, transer)
        {
            using (BaseComponents.PerformanceLogger.LogRegion(nameof(MainApplication) + ".ctor"))
            {
                //nothing to do, just create empty instance
            }
        }

        public override void OnCreate()
        {
            using (BaseComponents.PerformanceLogger.LogRegion(nameof(MainApplication) + "." + nameof(OnCreate)))
            {
                base.OnCreate();
                // Registering after base.OnCreate means every activity created afterwards,
                // MainActivity included, triggers the callbacks below.
                RegisterActivityLifecycleCallbacks(this);
            }
        }

        public override void OnTerminate()
        {
            using (BaseComponents.PerformanceLogger.LogRegion("OnTerminate"))
            {
                base.OnTerminate();
                UnregisterActivityLifecycleCallbacks(this);
            }
        }

        public void OnActivityCreated(Activity activity, Android.OS.Bundle savedInstanceState)
        {
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityDestroyed(Activity activity)
        { }

        public void OnActivityPaused(Activity activity)
        {
            SharedAndroidAppStateHandler.Instance.OnActivityPaused(activity);
        }

        public void OnActivityResumed(Activity activity)
        {
            // Set again on resume, so returning from another activity restores the current
            // activity before the state handler is told.
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = activity;
            SharedAndroidAppStateHandler.Instance.OnActivityResumed(activity);
        }

        public void OnActivitySaveInstanceState(Activity activity, Android.OS.Bundle outState)
        { }

        public void OnActivityStarted(Activity activity)
        {
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityStopped(Activity activity)
        { }
    }
}
