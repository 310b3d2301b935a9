/*
 * Android application class that subscribes itself to activity lifecycle callbacks. It records the
 * most recently created, started or resumed activity in CrossCurrentActivity so shared code can
 * reach it.
 */
using System;

using Android.App;
using Android.OS;
using Android.Runtime;
using Plugin.CurrentActivity;

#nullable enable
namespace de.bravavex.vellania.dd.SharedComponents {
    public class MainApplication : Application, Application.IActivityLifecycleCallbacks {
        /// <summary>
        /// Constructor the Android runtime uses to wrap the existing Java application object.
        /// </summary>
        public MainApplication(System.IntPtr handle, Android.Runtime.JniHandleOwnership transer) : base(handle, transer){ }

        public override void OnCreate() {
            base.OnCreate();
            // Registering this instance is what makes the OnActivity callbacks below fire.
            RegisterActivityLifecycleCallbacks(this);
        }

        public override void OnTerminate() {
            base.OnTerminate();
            UnregisterActivityLifecycleCallbacks(this);
        }

        /// <summary>
        /// Only the created, started and resumed callbacks update the stored activity; the others
        /// do nothing.
        /// </summary>
        public void OnActivityCreated(Activity activity, Bundle? savedInstanceState) {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityDestroyed(Activity activity) {
        }

        public void OnActivityPaused(Activity activity) {
        }

        public void OnActivityResumed(Activity activity) {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle? outState) {
        }

        public void OnActivityStarted(Activity activity) {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityStopped(Activity activity) {
        }
    }
}
