/*
 * Stores a few app-wide values in the Plugin.Settings store. Each value is a static property whose
 * getter returns a fixed default when nothing has been saved yet.
 */
using RENLAVO.PlatformComponents.Settings;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace de.bravavex.vellania.dd.SharedComponents
{
    public class SharedSettings : PlatformComponentsSettings
    {
        //location permission
        private const string isLocationPermittedKey = "isLocationPermitted";
        private static readonly bool isLocationPermittedDefault = false;

        /// <summary>
        /// Looked up on every access rather than cached, so each read and write goes to the current
        /// platform settings instance.
        /// </summary>
        private static ISettings AppSettings
        {
            get { return CrossSettings.Current; }
        }
        public static bool isLocationPermitted
        {
            // The literal matches the constant above, so both name the same key; an unset value
            // reads as false.
            get { return AppSettings.GetValueOrDefault("isLocationPermitted", isLocationPermittedDefault); }
            set { AppSettings.AddOrUpdateValue("isLocationPermitted", value); }
        }

        internal static string Features
        {
            // This key comes from nameof, so renaming the property changes the stored key and
            // values saved earlier are no longer found.
            get { return AppSettings.GetValueOrDefault(nameof(Features), null); }
            set { AppSettings.AddOrUpdateValue(nameof(Features), value); }
        }

        internal static string FeatureVersion
        {
            get { return AppSettings.GetValueOrDefault(nameof(FeatureVersion), null); }
            set { AppSettings.AddOrUpdateValue(nameof(FeatureVersion), value); }
        }

        public static bool StartAuth0InRegistrationMode
        {
            // Unlike the other flag, this one defaults to true when nothing is stored.
            get { return AppSettings.GetValueOrDefault(nameof(StartAuth0InRegistrationMode), true); }
            set { AppSettings.AddOrUpdateValue(nameof(StartAuth0InRegistrationMode), value); }
        }

        public static string SupportLink
        {
            // The cast selects the string overload of GetValueOrDefault for the null default.
            get { return AppSettings.GetValueOrDefault(nameof(SupportLink), (string) null); }
            set { AppSettings.AddOrUpdateValue(nameof(SupportLink), value); }
        }
    }
}
