/*
 * Holds the configuration values for this app variant, and Initialize copies them into
 * SharedEnvironmentConstants, the logger, the local feature manager and the indexing link scheme.
 * The two private App Center IDs are combined into one string, and they also decide whether
 * analytics is enabled. The log level is the optional override if set, otherwise the release
 * default. Code that reads these shared settings sees the variant values only after Initialize has
 * run.
 */
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using DorfFunkShared.Services.Indexing;
using DorfFunkShared.Environment;

namespace DorfFunkShared.Environment
{
    /// <summary>
    /// This file contains all app-variant-dependent definitions.
    /// </summary>
    internal class EnvironmentConstants
    {
        //backend
        public const string BackendUrl = "https://prod.backend.example/";

        //authentication
        public const string AuthBaseUrl = "auth.backend.example";
        public const string AuthClientId = "YOUR_AUTH_CLIENT_ID";
        public const string AuthDbConnectionName = "Username-Password-Authentication";
        public const string AuthAudience = "https://prod.backend.example/";

        //log & analytics
        private const string AppCenterIdAndroid = "YOUR_APPCENTER_ID_ANDROID";
        private const string AppCenterIdIOS = "YOUR_APPCENTER_ID_IOS";
        public const string AppVariantId = "de.welverel.vellania.dd.dorffunk";

        public const string GoogleMapsApiKey = "YOUR_GOOGLE_MAPS_API_KEY";

        /// <summary>
        /// Used whenever OverrideLogLevel stays null.
        /// </summary>
        private const LogLevel ReleaseLogLevel = LogLevel.ERROR;

        /// <summary>
        /// If set to a non null value, will override the default <see cref="LogLevel"/>.
        /// </summary>
        private static LogLevel? OverrideLogLevel;

        /// <summary>
        /// Copied in Initialize to LocalFeatureManager.OverrideAllFeaturesLocallyEnabled.
        /// </summary>
        public const bool EnableAllFeatures = false;

        public const string ApnsEnvironment = "APNS_PROD";

        public const string AppDownloadLink = "https://www.backend.example/mitfunken/";

        /// <summary>
        /// DataScheme, DataHost and DataPathPrefix are passed together to
        /// IndexingService.InitializeLinkScheme, in that order.
        /// </summary>
        public const string DataScheme = "https";
        public const string DataHost = "share.example";
        public const string DataPathPrefix = "/dorffunk";

        public const string SpecialPostTypeDorfHelfer = "dorfhelfer";

        private static string AppCenterId
        {
            get
            {
                // With an iOS ID of "x" and an Android ID of "y", this gives "ios=x;android=y".
                return "ios=" + AppCenterIdIOS + ";android=" + AppCenterIdAndroid + "";
            }
        }

        private static bool AppCenterEnabled
        {
            get
            {
                // Both IDs must be non-blank, so one blank ID turns analytics off on both
                // platforms.
                return !string.IsNullOrWhiteSpace(AppCenterIdIOS)
                        && !string.IsNullOrWhiteSpace(AppCenterIdAndroid);
            }
        }

        /// <summary>
        /// The <see cref="LogLevel"/> for this variant: <see cref="OverrideLogLevel"/> if set,
        /// otherwise <see cref="ReleaseLogLevel"/>.
        /// </summary>
        public static LogLevel AppLogLevel => OverrideLogLevel ?? ReleaseLogLevel;

        public static void Initialize()
        {
            //log and analytics
            SharedEnvironmentConstants.AppCenterEnabled = AppCenterEnabled;
            // The combined ID is passed on even when AppCenterEnabled is false.
            SharedEnvironmentConstants.AppCenterId = AppCenterId;

            SharedEnvironmentConstants.GoogleMapsApiKey = GoogleMapsApiKey;

            SharedEnvironmentConstants.AppDownloadLink = AppDownloadLink;

            SharedEnvironmentConstants.SpecialPostTypeDorfHelfer = SpecialPostTypeDorfHelfer;

            // The severity assignment runs inside a named performance region so its cost is
            // measured.
            using (PerformanceLogger.LogRegion("Logger.minimalSeverityToLog"))
            {
                // With no override set, this is LogLevel.ERROR.
                Logger.Instance.minimalSeverityToLog = AppLogLevel;
            }

            LocalFeatureManager.Instance.OverrideAllFeaturesLocallyEnabled = EnableAllFeatures;

            IndexingService.InitializeLinkScheme(DataScheme, DataHost, DataPathPrefix);
        }
    }
}
