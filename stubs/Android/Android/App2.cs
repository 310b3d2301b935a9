// Stand-in for Android's intents, URIs and the application's lifecycle: the members the project's
// Android code calls (MainApplication, PlatformAuthManager, PlatformWebView). An activity that an
// intent would start is recorded, not started; a web address opens the browser (Browser.cs).
using System;
using System.Collections.Generic;

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string uriString;

        private Uri(string uriString)
        {
            this.uriString = uriString;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public string Scheme => uriString.Contains(':') ? uriString.Substring(0, uriString.IndexOf(':')) : null;

        public override string ToString() => uriString;
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000,
        NewTask = 0x10000000,
        SingleTop = 0x20000000,
        NoAnimation = 0x00010000,
    }

    /// <summary>No activity on this phone answers the intent.</summary>
    public class ActivityNotFoundException : Exception
    {
    }

    public partial class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; private set; }
        public Android.Net.Uri Data { get; }
        public string DataString => Data?.ToString();
        public ActivityFlags Flags { get; set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }
    }

    public partial class Context
    {
        /// <summary>Records the intent (Application.StartedActivities); a web address opens the browser.</summary>
        public virtual void StartActivity(Intent intent)
        {
            Android.App.Application.StartedActivities.Add(intent);
            Xamarin.Forms.Platform.Android.Browser.Open(intent);
        }
    }
}

namespace Android.App
{
    public partial class Application
    {
        private readonly List<IActivityLifecycleCallbacks> lifecycleCallbacks = new List<IActivityLifecycleCallbacks>();

        /// <summary>The intents passed to StartActivity, in order (the host or a test reads them).</summary>
        public static List<Android.Content.Intent> StartedActivities { get; } = new List<Android.Content.Intent>();

        /// <summary>Xamarin's constructor for the managed peer; the handle means nothing here.</summary>
        public Application(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : this()
        {
        }

        public virtual void OnCreate() { }

        public virtual void OnTerminate() { }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => lifecycleCallbacks.Add(callback);

        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => lifecycleCallbacks.Remove(callback);

        /// <summary>The registered callbacks, for the host to tell them of its activity's lifecycle.</summary>
        public IReadOnlyList<IActivityLifecycleCallbacks> ActivityLifecycleCallbacks => lifecycleCallbacks;

        public interface IActivityLifecycleCallbacks : Android.Runtime.IJavaObject
        {
            void OnActivityCreated(Activity activity, Android.OS.Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Android.OS.Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }
}
