using System;
using Android.Runtime;
using DorfFunk.Droid;
using Xamarin.Forms.Platform.Android;

namespace Host
{
    /// <summary>
    /// Does Android's part: creates the application and the launcher activity, takes them through
    /// their start, and runs the main loop, where the text screen takes a person's typed lines.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            MainLoop.Run(() => Start());
        }

        /// <summary>On the main loop: the application's and the main activity's start.</summary>
        public static MainActivity Start()
        {
            // The app's name, as Android takes it from the launcher activity's label.
            Xamarin.Essentials.AppInfo.Name = ((Android.App.ActivityAttribute)Attribute.GetCustomAttribute(typeof(MainActivity), typeof(Android.App.ActivityAttribute))).Label;
            var application = new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            application.OnCreate();

            var activity = new MainActivity();
            activity.PerformCreate(null);
            activity.PerformStart();
            activity.PerformResume();

            // Google Play services' part: Firebase gives the device its token and delivers the push
            // messages sent to it, here from the FCM stand-in beside the app's server.
            var server = Environment.GetEnvironmentVariable("DORFFUNK_BASE_URL");
            if (server != null) Firebase.Messaging.FirebaseMessaging.Start(server, typeof(MainActivity).Assembly);
            return activity;
        }
    }
}
