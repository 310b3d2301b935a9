using System;
using System.Net;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.OS;
using Android.Util;
using Android.Views;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.Auth;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using DorfFunkShared.Shared.Util;
using Plugin.CurrentActivity;
using Xamarin.CommunityToolkit.Initializer;

namespace DorfFunkShared.Droid
{
    /// <summary>
    /// What the app's activities share at start and over their lifecycle.
    /// </summary>
    public static class SharedMainActivityHelper
    {
        /// <summary>
        /// The smallest screen width, in density-independent pixels, from which a device counts
        /// as a tablet.
        /// </summary>
        private const int TabletSmallestWidthDp = 600;

        public static bool IsTablet(Context context)
        {
            var windowManager = context.GetSystemService(Context.WindowService) as IWindowManager;
            if (windowManager == null)
            {
                return false;
            }

            var metrics = new DisplayMetrics();
            windowManager.DefaultDisplay.GetRealMetrics(metrics);
            var density = (int)metrics.DensityDpi / 160.0;
            if (density <= 0)
            {
                return false;
            }

            return Math.Min(metrics.WidthPixels, metrics.HeightPixels) / density >= TabletSmallestWidthDp;
        }

        /// <summary>
        /// Allows only TLS 1.2 and newer for the app's connections.
        /// </summary>
        public static void HandleSsl()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
        }

        public static void OnCreate(Bundle bundle)
        {
            Logger.Info("[" + nameof(SharedMainActivityHelper) + "] activity created" + (bundle != null ? " from saved state" : string.Empty));
            // The features set in the Developer View are kept for the next start of this version.
            LocalFeatureManager.Initialize();
        }

        public static void InitializeExternalPackages(Activity activity, Bundle bundle)
        {
            CrossCurrentActivity.Current.Activity = activity;
            new XCTInitCaller().CallInit();
        }

        /// <summary>
        /// Without Google Play services push messages cannot arrive; that is logged.
        /// </summary>
        public static bool IsPlayServicesAvailable(Activity activity)
        {
            var available = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(activity) == ConnectionResult.Success;
            if (!available)
            {
                Logger.Warn("[" + nameof(SharedMainActivityHelper) + "] Google Play services are not available: no push messages");
            }
            return available;
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            for (var i = 0; i < permissions.Length && i < grantResults.Length; i++)
            {
                Logger.Trace("[" + nameof(SharedMainActivityHelper) + "] permission " + permissions[i] + ": " + grantResults[i]);
            }
        }

        /// <summary>
        /// A tapped notification brings its target (tab, detail, item) in the intent.
        /// </summary>
        public static void OnNewIntent(Intent intent)
        {
            // The hosted login's answer comes back to the callback that MainActivity's filter claims.
            if (intent?.Data?.Scheme == Application.Context.PackageName)
            {
                PlatformAuthManager.Instance.ProcessLoginCallback(intent.DataString);
                return;
            }

            NavigationHelper.NavigateInApp(false, intent?.GetStringExtra("tab"), intent?.GetStringExtra("detail"),
                intent?.GetStringExtra("detailitem"));
        }

        public static void OnTrimMemory(TrimMemory level)
        {
            Logger.Info("[" + nameof(SharedMainActivityHelper) + "] trim memory: " + level);
            GC.Collect();
        }
    }
}
