using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;

namespace DorfFunk.Droid
{
    // In SDK 23 (Marshmallow) and higher, the system prompts the user for dangerous permissions at the time that the app needs the permission.
    // However, some developers ask for required permissions when the app is first launched - Google's best practice is to remove those
    // permission requests from launch-time and only ask for them when the user does something that needs that permission. (They say,
    // when "context demands", which is the sort of diplomatic non-speech you find so often in law, academia, and business ... UGH!) 
    // ref: https://developer.android.com/training/permissions/usage-notes
    // 
    // However, there are places where you want a splash screen on first launch. So to work around this SDK 23 change, when you run the app
    // (and it was never installed before), Android simply launches the main activity and ignores Intent.Flags. To avoid that, we will
    // create this non-activity alias to that activity, which gets launched first, and then starts the main activity (which is not marked
    // as the Application's entry point in the manifest).
    // ref: https://forums.xamarin.com/discussion/36801/android-m-permissions-flow-so-confused
    // https://developer.xamarin.com/guides/android/platform_features/splash_screen/

    /// <summary>
    /// Splash screen.
    /// </summary>
    [Activity(
        Label = "DorfFunk",
        Icon = "@mipmap/ic_launcher",
        MainLauncher = true,
        NoHistory = true,
        Theme = "@style/Theme.Splash",
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
        Exported = true)
    ]
    public class SplashScreen : Activity
    {
        #region Lifecycle
        /// <summary>
        /// The splash activity is the launcher entry and is marked NoHistory, so once MainActivity
        /// starts it is dropped from the back stack and Back never returns to it.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The layout is set before the delay so the splash view is on screen while the main
            // activity is being started.
            SetContentView(Resource.Layout.Splash);

            // The wait and the start run off the UI thread, so OnCreate returns at once and the
            // splash can draw; StartActivity is called from that pool thread.
            Task.Run(() =>
            {
                System.Threading.Thread.Sleep(100); // Simulate a bit of startup work.
                Intent startupWork = new Intent(this, typeof(MainActivity));
                // NoAnimation stops a transition from flashing between the splash and the main
                // screen.
                startupWork.AddFlags(ActivityFlags.NoAnimation);
                StartActivity(startupWork);
            });
        }

        /// <summary>
        /// Permission results that arrive here are handed to the shared helper first, then to the
        /// base activity.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            DorfFunkShared.Droid.SharedMainActivityHelper.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
        #endregion
    }
}
