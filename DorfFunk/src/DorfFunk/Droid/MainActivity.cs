/*
 * Hosts the Xamarin.Forms app on Android and runs its startup sequence in OnCreate. The order is:
 * layout resources and orientation, SSL handling, base activity creation, environment constants,
 * shared helper setup, Forms initialisation, service registration, Realm configuration, then
 * platform, shared and UI components. It finishes by loading DorfFunkApp and navigating from the
 * launch intent's extras. Most steps run inside PerformanceLogger regions, so each duration is
 * logged under the given name. Later lifecycle calls (new intents, permission results, memory
 * trimming) go to SharedMainActivityHelper next to the base implementation.
 */
using System;
using System.Net.Http;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunk;
using DorfFunkShared;
using DorfFunkShared.Droid;
using DorfFunkShared.Environment;
using DorfFunkShared.Services;
using DorfFunkShared.Shared.Util;
using Rg.Plugins.Popup;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace DorfFunk.Droid
{
    /// <summary>
    /// SingleTask keeps one instance of this activity, so an intent sent while it exists goes to
    /// OnNewIntent rather than OnCreate. Both view filters are browsable. The first matches a
    /// custom-scheme callback path on the same host as the Auth0BaseUrl fallback below. The second
    /// matches an https path prefix.
    /// </summary>
    [Activity(Label = "DorfFunk",
        Icon = "@mipmap/ic_launcher",
        Theme = "@style/MainTheme",
        MainLauncher = false,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
        LaunchMode = LaunchMode.SingleTask,
        Exported = true)]
    [IntentFilter(
        new[]
        {
            global::Android.Content.Intent.ActionView
        },
        Categories = new[]
        {
            global::Android.Content.Intent.CategoryDefault, global::Android.Content.Intent.CategoryBrowsable
        },
        DataScheme = "de.welverel.vellania.dd.dorffunk.android",
        DataHost = "auth.villageplatform.example",
        DataPathPrefix = "/android/de.welverel.vellania.dd.dorffunk.android/callback")]
    [IntentFilter(
        new[]{
            global::Android.Content.Intent.ActionView
        },
        Categories = new[]{
            global::Android.Content.Intent.CategoryDefault, global::Android.Content.Intent.CategoryBrowsable
        },
        DataScheme = "https",
        DataHost = "app-links.example",
        DataPathPrefix = "/dorffunk")]
    public class MainActivity : FormsAppCompatActivity
    {
        public MainActivity()
        {
            using (PerformanceLogger.LogRegion(nameof(MainActivity) + ".ctor"))
            {
                //nothing to do, just create empty instance
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            using (PerformanceLogger.LogRegion(nameof(MainActivity) + "." + nameof(OnCreate)))
            {
                // Both must be set before base.OnCreate, which uses them to inflate the tab bar
                // and toolbar layouts.
                TabLayoutResource = Resource.Layout.Tabbar;
                ToolbarResource = Resource.Layout.Toolbar;

                // Phones are locked to portrait and tablets are left free. ConfigurationChanges
                // lists ScreenSize and Orientation, so a rotation does not recreate the activity.
                if (!SharedMainActivityHelper.IsTablet(this))
                {
                    RequestedOrientation = ScreenOrientation.Portrait;
                }

                // Runs before the base activity and all backend components below are set up.
                SharedMainActivityHelper.HandleSsl();

                using (PerformanceLogger.LogRegion("FormsAppCompatActivity." + nameof(OnCreate)))
                {
                    base.OnCreate(bundle);
                }

                using (PerformanceLogger.LogRegion(nameof(EnvironmentConstants) + "." + nameof(EnvironmentConstants.Initialize)))
                {
                    EnvironmentConstants.Initialize();
                }

                using (PerformanceLogger.LogRegion(nameof(SharedMainActivityHelper) + "." + nameof(SharedMainActivityHelper.OnCreate)))
                {
                    SharedMainActivityHelper.OnCreate(bundle);
                }

                using (PerformanceLogger.LogRegion(nameof(Xamarin) + "." + nameof(Xamarin.Forms) + "." + nameof(Xamarin.Forms.Forms) + "." + nameof(Xamarin.Forms.Forms.Init)))
                {
                    // Forms.Init must come before LoadApplication and before any Xamarin.Forms API
                    // used later in this method.
                    Xamarin.Forms.Forms.Init(this, bundle);
                }

                new DorfFunkSharedServicesInitializer().Init();

                //init Realm realm
                var dbConfig = DBMigrationHandler.ApplyUpdatedRealmConfiguration();

                //initialize other plugins which might need access to the activity
                SharedMainActivityHelper.InitializeExternalPackages(this, bundle);

                // The Realm configuration from the migration handler is created first and handed
                // in here, so platform components receive it. Base URL, Auth0 domain and audience
                // each read an environment variable and use the literal fallback only when the
                // variable is unset, because ?? replaces null only.
                new RENLAVO.PlatformComponents.PlatformComponentsInitializer(new RENLAVO.PlatformComponents.PlatformComponentsInitializer.Configuration
                {
                    //Backend
                    BaseUrl = System.Environment.GetEnvironmentVariable("DORFFUNK_BASE_URL") ?? "https://prod.villageplatform.example/",
                    AppVariantId = "de.welverel.vellania.dd.dorffunk",
                    RealmConfiguration = dbConfig,
                    //Auth0
                    Auth0BaseUrl = System.Environment.GetEnvironmentVariable("DORFFUNK_AUTH0_BASE_URL") ?? "auth.villageplatform.example",
                    Auth0Audience = System.Environment.GetEnvironmentVariable("DORFFUNK_AUTH0_AUDIENCE") ?? "https://prod.villageplatform.example/",
                    Auth0ClientId = "YOUR_AUTH0_CLIENT_ID",
                    Auth0DbConnectionName = "Username-Password-Authentication"
                }).Init();

                // needed for all variants
                de.bravavex.vellania.dd.SharedComponents.SharedComponentsInitializer.Init();

                // Registers the HTML asset names that the shared UI opens for the imprint,
                // licence, privacy, terms-of-use and registration-terms pages.
                SharedUI.SharedUiComponents.Initialize(new SharedUI.SharedUiComponentsConfiguration
                {
                    Imprint = "df_information.html",
                    OpenSourceLicences = "df_lizenzen.html",
                    PrivacyPolicy = "df_daten.html",
                    TermsOfUse = "df_agb.html",
                    RegisterTerms = "df_register_terms.html"
                });

                SharedMainActivityHelper.IsPlayServicesAvailable(this);

                using (PerformanceLogger.LogRegion(nameof(FormsAppCompatActivity) + "." + nameof(FormsAppCompatActivity.LoadApplication)))
                {
                    // LoadApplication sets Application.Current, so the soft-input setting below
                    // has to follow this call.
                    LoadApplication(new DorfFunkApp());
                }

                // Resize shrinks the window when the keyboard opens, so entry fields near the
                // bottom stay visible instead of being covered.
                Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().
                    UseWindowSoftInputModeAdjust(Xamarin.Forms.PlatformConfiguration.AndroidSpecific.WindowSoftInputModeAdjust.Resize);

                // On a cold start from a notification, the tab, detail and detailitem extras
                // written by PushManager.CreateNotification choose the target page. For a plain
                // launcher start, GetStringExtra returns null for each key.
                NavigationHelper.NavigateInApp(true, Intent.GetStringExtra("tab"), Intent.GetStringExtra("detail"),
                    Intent.GetStringExtra("detailitem"));
            }
        }

        /// <summary>
        /// Detect and validate Server Certification.
        /// </summary>
        /// <returns><c>true</c> if SSL certificate is valid, <c>false</c> otherwise.</returns>
        /// <param name="requestMessage">Request being sent.</param>
        /// <param name="certificate">SSL Certificate.</param>
        /// <param name="chain">X509 Certificate Chain.</param>
        /// <param name="sslErrors">SSL Policy errors &lt;see cref="System.Net.Security.SslPolicyErrors"/>.</param>
        private static bool ServerCertificateCustomValidation(HttpRequestMessage requestMessage,
            X509Certificate2 certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslErrors)
        {
            var foundIntermediateCert = false;
            var foundRootCert = false;

            global::de.bravavex.vellania.dd.BaseComponents.Logger.Trace($"Requested URI: {requestMessage?.RequestUri}");
            global::de.bravavex.vellania.dd.BaseComponents.Logger.Trace($"Effective date: {certificate?.GetEffectiveDateString()}");
            global::de.bravavex.vellania.dd.BaseComponents.Logger.Trace($"Exp date: {certificate?.GetExpirationDateString()}");
            global::de.bravavex.vellania.dd.BaseComponents.Logger.Trace($"Issuer: {certificate?.Issuer}");
            global::de.bravavex.vellania.dd.BaseComponents.Logger.Trace($"Subject: {certificate?.Subject}");
            foreach (var chainElement in chain.ChainElements)
            {
                global::de.bravavex.vellania.dd.BaseComponents.Logger.Trace($"Chain element: {chainElement?.Certificate?.SubjectName?.Name}");
                global::de.bravavex.vellania.dd.BaseComponents.Logger.Trace($"  - expiration: {chainElement?.Certificate?.GetExpirationDateString()}");
                if (chainElement?.Certificate?.Issuer?.Contains("DST Root CA X3") == true &&
                    chainElement?.Certificate?.Subject?.Contains("ISRG Root X1") == true) foundIntermediateCert = true;
            }

            if (chain?.ChainStatus != null)
            {
                foundRootCert = chain.ChainStatus.Count(cs => cs.Status == X509ChainStatusFlags.UntrustedRoot) == 1;
            }

            global::de.bravavex.vellania.dd.BaseComponents.Logger.Info($"Errors: {sslErrors}");

            //If the request is for Auth0, we allow the request despite the errors. 
            //If the request is intercepted and we accept it, then Auth0 will reject it. 
            //Auth0 needs the let's Encrypt root certificate in the trust store, because we can not add intermediate 
            //certificates to the trust store.
            if (requestMessage.RequestUri.Host.Contains(AppConstants.Auth0Domain.Replace(@"http://",
                string.Empty)) & foundRootCert & foundIntermediateCert)
                return true;


            return sslErrors == System.Net.Security.SslPolicyErrors.None;
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            // The shared helper handles the results first, then the base activity does.
            SharedMainActivityHelper.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        // With SingleTask, notification taps and deep links that arrive while the activity exists
        // land here instead of in OnCreate. base.OnNewIntent does not replace the activity's
        // Intent property, so the new intent is passed on explicitly.
        protected override void OnNewIntent(Intent intent)
        {
            using (PerformanceLogger.LogRegion(nameof(MainActivity) + "." + nameof(OnNewIntent)))
            {
                base.OnNewIntent(intent);
                SharedMainActivityHelper.OnNewIntent(intent);
            }
        }

        public override void OnBackPressed()
        {
            // Rg.Plugins.Popup gets the back key first to close an open popup. base.OnBackPressed
            // is the fallback it runs when no popup takes the key.
            Popup.SendBackPressed(base.OnBackPressed);
        }

        public override void OnTrimMemory([GeneratedEnum] TrimMemory level)
        {
            using (PerformanceLogger.LogRegion(nameof(MainActivity) + "." + nameof(OnTrimMemory)))
            {
                // The helper trims before the base activity does.
                SharedMainActivityHelper.OnTrimMemory(level);
                base.OnTrimMemory(level);
            }
        }

        public override void OnLowMemory()
        {
            using (PerformanceLogger.LogRegion(nameof(MainActivity) + "." + nameof(OnLowMemory)))
            {
                // Low memory is treated as the most severe trim level, Complete, so the helper
                // runs the same code path as for OnTrimMemory.
                SharedMainActivityHelper.OnTrimMemory(TrimMemory.Complete);
                base.OnLowMemory();
            }
        }
    }
}
