// Stand-in for Android's activity and bundle: the host calls the Perform* methods where the
// Android framework would call the lifecycle methods.
namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }
}

namespace Android.App
{
    using System.Linq;

    public partial class Activity : Android.Content.ContextWrapper
    {
        public Android.Views.Window Window { get; } = new Android.Views.Window();

        // As on Android, the base lifecycle methods tell the application's registered callbacks.
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { foreach (var callback in Callbacks) callback.OnActivityCreated(this, savedInstanceState); }
        protected virtual void OnStart() { foreach (var callback in Callbacks) callback.OnActivityStarted(this); }
        protected virtual void OnResume() { foreach (var callback in Callbacks) callback.OnActivityResumed(this); }
        protected virtual void OnPause() { foreach (var callback in Callbacks) callback.OnActivityPaused(this); }
        protected virtual void OnStop() { foreach (var callback in Callbacks) callback.OnActivityStopped(this); }
        protected virtual void OnDestroy() { foreach (var callback in Callbacks) callback.OnActivityDestroyed(this); }

        private Application.IActivityLifecycleCallbacks[] Callbacks =>
            (Application.Context as Application)?.ActivityLifecycleCallbacks.ToArray() ?? new Application.IActivityLifecycleCallbacks[0];

        /// <summary>Without a handler, back leaves the activity.</summary>
        public virtual void OnBackPressed() => Finish();
        public virtual void Finish() { }

        /// <summary>The activities created and not yet destroyed, to which Android hands intents.</summary>
        internal static System.Collections.Generic.List<Activity> Running { get; } = new System.Collections.Generic.List<Activity>();

        /// <summary>As Android hands an intent on: to the running activity that takes it (its
        /// OnNewIntent); with none running, the intent is recorded as started.</summary>
        internal static void HandOn(Android.Content.Intent intent, System.Func<Activity, bool> takes)
        {
            var activity = Running.FirstOrDefault(takes);
            if (activity != null) activity.PerformNewIntent(intent);
            else Application.StartedActivities.Add(intent);
        }

        public void PerformCreate(Android.OS.Bundle savedInstanceState)
        {
            Running.Add(this);
            OnCreate(savedInstanceState);
        }

        public void PerformStart() => OnStart();
        public void PerformResume() => OnResume();
        public void PerformPause() => OnPause();
        public void PerformStop() => OnStop();
        public void PerformDestroy()
        {
            Running.Remove(this);
            OnDestroy();
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity
    {
    }
}
