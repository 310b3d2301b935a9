/*
 * Keeps a list of named on/off feature flags, stored as JSON in SharedSettings and tied to the app
 * version. The singleton starts from DefaultFeatureSettings. Initialize or
 * InitializeWithDefaultFeatures keeps the stored list only when SharedSettings.FeatureVersion
 * equals the current app version; otherwise it drops the list and falls back to the defaults.
 * SetFeatureEnabled changes the in-memory list and rewrites the whole list plus the version stamp,
 * so flags survive restarts until the app version changes. IsFeatureEnabled reads the list, and a
 * developer switch can turn every flag on.
 */
using System.Collections.Generic;
using System.Linq;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.AppComponents;
using Newtonsoft.Json;

namespace de.bravavex.vellania.dd.SharedComponents.FeatureManagement
{
    public class LocalFeatureManager : ILocalFeatureManager
    {
        private static LocalFeatureManager _instance;
        public static LocalFeatureManager Instance => _instance ?? (_instance = new LocalFeatureManager());

        /// <summary>
        /// This static list is shared by every use of Instance. After LoadDefaults it is the
        /// DefaultFeatureSettings list itself, so entries added by SetFeatureEnabled also appear in
        /// the defaults until stored features replace it.
        /// </summary>
        private static List<LocalFeatureSetting> featureSettings = new List<LocalFeatureSetting>();

        private LocalFeatureManager()
        {
            Logger.Debug("Creating new LocalFeatureManager instance from default features");
            LoadDefaults();
        }

        public static List<LocalFeatureSetting> DefaultFeatureSettings { get; } =
            new List<LocalFeatureSetting>
            {
                new LocalFeatureSetting("HiddenDevMenuActivation", true),
                new LocalFeatureSetting("Achievements", false),
                new LocalFeatureSetting("LieferBar", false)
            };

        /// <summary>
        /// Appends the given settings to the shared defaults, or replaces them when
        /// resetSharedDefaults is true, and then runs the version check. The argument must not be
        /// null, because AddRange throws on null. Duplicate names are not merged, and lookups use
        /// the first entry with a name, so an entry already in the defaults wins over a newly added
        /// one.
        /// </summary>
        public static LocalFeatureManager InitializeWithDefaultFeatures(
            List<LocalFeatureSetting> defaultFeatureSettings, bool resetSharedDefaults = false)
        {
            Logger.Debug(
                $"Initializing the LocalFeatureManager with {defaultFeatureSettings?.Count} default features");
            if (resetSharedDefaults)
            {
                DefaultFeatureSettings.Clear();
            }

            DefaultFeatureSettings.AddRange(defaultFeatureSettings);
            Instance.InitializeFeatures();
            return Instance;
        }

        public static LocalFeatureManager Initialize()
        {
            Logger.Debug("Initializing the LocalFeatureManager");
            Instance.InitializeFeatures();
            return Instance;
        }

        private void InitializeFeatures()
        {
            Logger.Debug("Current Version: " + CheckVersionHelper.GetVersion() + ", FeatureVersion: " +
                         SharedSettings.FeatureVersion);

            // FeatureVersion is written only by SaveFeatures. Until a flag has been set once under
            // the current version, every initialization takes this branch and uses the defaults.
            if (CheckVersionHelper.GetVersion() != SharedSettings.FeatureVersion)
            {
                Logger.Debug("FeatureVersion changed, Loading Defaults");
                SharedSettings.Features = null;
                LoadDefaults();
            }
            else
            {
                Logger.Debug("FeatureVersion still valid, Loading Stored Features");
                LoadStoredFeatures();
            }
        }

        private void LoadDefaults()
        {
            Logger.Debug("Loading Default features, count " + DefaultFeatureSettings.Count);
            featureSettings = DefaultFeatureSettings;
        }

        /// <summary>
        /// This can be used from the DevMenu to override all app features locally
        /// </summary>
        public bool OverrideAllFeaturesLocallyEnabled { get; set; }

        /// <summary>
        /// Names not in the list count as disabled. Example: with only the defaults loaded,
        /// "Achievements" gives false, "HiddenDevMenuActivation" gives true and "Foo" gives false,
        /// unless the override is on.
        /// </summary>
        public bool IsFeatureEnabled(string featureName)
        {
            // we do not want to override local features in the remote feature manager
            if (OverrideAllFeaturesLocallyEnabled && featureName != "RemoteFeatureManager")
            {
                return true;
            }

            return featureSettings.Find(f => f.FeatureName == featureName)?.IsEnabled ?? false;
        }

        /// <summary>
        /// Updates the first entry with this name, or appends a new one, and then saves the full
        /// list in one go.
        /// </summary>
        public void SetFeatureEnabled(string featureName, bool enabled = true)
        {
            if (featureSettings.Exists(f => f.FeatureName == featureName))
            {
                featureSettings.Find(f => f.FeatureName == featureName).IsEnabled = enabled;
            }
            else
            {
                featureSettings.Add(new LocalFeatureSetting(featureName, enabled));
            }

            SaveFeatures();
        }

        private void LoadStoredFeatures()
        {
            // When nothing is stored, the current list (the defaults loaded by the constructor)
            // stays in use.
            if (SharedSettings.Features == null)
            {
                return;
            }

            try
            {
                var savedFeatureSettings =
                    JsonConvert.DeserializeObject<List<LocalFeatureSetting>>(SharedSettings.Features);
                // Stored JSON text "null" deserializes to null, in which case the current list is
                // kept.
                if (savedFeatureSettings != null)
                {
                    featureSettings = savedFeatureSettings;
                }

                Logger.Debug($"Loaded {featureSettings?.Count} features");
            }
            catch (JsonException je)
            {
                // A parse error leaves the current list unchanged. The unreadable text stays
                // stored until the next save overwrites it.
                Logger.Error("Features couldn't be loaded. Features: " + SharedSettings.Features + "; error: " +
                             je.Message, je);
            }
        }

        private void SaveFeatures()
        {
            try
            {
                SharedSettings.Features = JsonConvert.SerializeObject(featureSettings);
                // Stamping the current version here is what lets the next InitializeFeatures
                // accept the stored list.
                SharedSettings.FeatureVersion = CheckVersionHelper.GetVersion();
                Logger.Debug($"Stored {featureSettings?.Count} features");
            }
            catch (JsonException je)
            {
                Logger.Error("Features couldn't be saved. Error: " + je.Message, je);
            }
        }
    }
}
