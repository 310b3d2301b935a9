/*
 * Keeps app preferences as static properties over the Plugin.Settings store. Each getter returns a
 * default when its key is missing, and each setter writes at once, so no separate save call is
 * needed. Most keys come from nameof, so renaming such a property changes its key and leaves the
 * old stored value unread. The first three settings use fixed string constants instead. The two
 * viewed-post lists are stored as JSON text that is parsed on every read and rewritten on every
 * write, so a changed list persists only when it is assigned back.
 */
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents;
using Newtonsoft.Json;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System.Collections.Generic;

namespace DorfFunkShared
{
    public class LocalSettings : SharedSettings
    {
        // each setting is represented by a full property
        // later you can bind those properties i.e. to a settings screen
        // if you use the property setter the values are automatically saved as preference which are pre-filled on next app start
        // default values are defined here, too

        public LocalSettings() : base()
        {

        }

        /// <summary>
        /// Defaults to true, so a new install reads true until something stores false.
        /// </summary>
        private const string IsFirstStartKey = "isFirstStart";
        public static bool isFirstStart
        {
            get => AppSettings.GetValueOrDefault(IsFirstStartKey,true);
            set => AppSettings.AddOrUpdateValue(IsFirstStartKey, value);
        }

        private const string isLocationPermittedKey = "isLocationPermitted";
        private const bool isLocationPermittedDefault = false;
        public static bool isLocationPermitted
        {
            get => AppSettings.GetValueOrDefault(isLocationPermittedKey, isLocationPermittedDefault);
            set => AppSettings.AddOrUpdateValue(isLocationPermittedKey, value);
        }

        // This stores if the Permission has been denied at least once.
        private const string HasLocationBeenDeniedKey = "hasLocationBeenDenied";
        private readonly static bool hasLocationBeenDeniedDefault = false;
        public static bool hasLocationBeenDenied
        {
            get => AppSettings.GetValueOrDefault(HasLocationBeenDeniedKey, hasLocationBeenDeniedDefault);
            set => AppSettings.AddOrUpdateValue(HasLocationBeenDeniedKey, value);
        }

        public static bool IsUpdatedToTenantConcept
        {
            get => AppSettings.GetValueOrDefault(nameof(IsUpdatedToTenantConcept), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsUpdatedToTenantConcept), value);
        }

        public static string CurrentPostSorting
        {
            // A null default means no sorting has been stored, and callers receive null in that
            // case.
            get => AppSettings.GetValueOrDefault(nameof(CurrentPostSorting), null);
            set => AppSettings.AddOrUpdateValue(nameof(CurrentPostSorting), value);
        }

        public static string CurrentGroupPostSorting
        {
            get => AppSettings.GetValueOrDefault(nameof(CurrentGroupPostSorting), null);
            set => AppSettings.AddOrUpdateValue(nameof(CurrentGroupPostSorting), value);
        }

        public static string CurrentHappeningSorting
        {
            get => AppSettings.GetValueOrDefault(nameof(CurrentHappeningSorting), null);
            set => AppSettings.AddOrUpdateValue(nameof(CurrentHappeningSorting), value);
        }

        /// <summary>
        /// The long literal 0L selects the long overload of GetValueOrDefault. Writing plain 0
        /// would pick the int overload.
        /// </summary>
        public static long OSVersionCheckLastRunTime
        {
            get => AppSettings.GetValueOrDefault(nameof(OSVersionCheckLastRunTime), 0L);
            set => AppSettings.AddOrUpdateValue(nameof(OSVersionCheckLastRunTime), value);
        }

        public static bool IsUpdatedToGroups
        {
            get => AppSettings.GetValueOrDefault(nameof(IsUpdatedToGroups), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsUpdatedToGroups), value);
        }

        public static bool IsEssentialDataInitialized
        {
            // Defaults to true, while the other update flags here default to false.
            get => AppSettings.GetValueOrDefault(nameof(IsEssentialDataInitialized), true);
            set => AppSettings.AddOrUpdateValue(nameof(IsEssentialDataInitialized), value);
        }

        public static int LastContentDeletionDay
        {
            get => AppSettings.GetValueOrDefault(nameof(LastContentDeletionDay), 0);
            set => AppSettings.AddOrUpdateValue(nameof(LastContentDeletionDay), value);
        }

        public static long CachedCurrentLocationTimestamp
        {
            get => AppSettings.GetValueOrDefault(nameof(CachedCurrentLocationTimestamp), 0L);
            set => AppSettings.AddOrUpdateValue(nameof(CachedCurrentLocationTimestamp), value);
        }

        /// <summary>
        /// Stored under its own key, separate from CachedCurrentLocationTimestamp, so the two
        /// values are written by separate calls.
        /// </summary>
        public static string CachedCurrentLocation
        {
            get => AppSettings.GetValueOrDefault(nameof(CachedCurrentLocation), null);
            set => AppSettings.AddOrUpdateValue(nameof(CachedCurrentLocation), value);
        }

        /// <summary>
        /// Each read builds a new list, so adding to the returned list changes nothing until the
        /// list is assigned back through the setter.
        /// </summary>
        public static List<string> ViewedDetailPosts
        {
            get
            {
                string stringValue = AppSettings.GetValueOrDefault(nameof(ViewedDetailPosts), null);
                // A missing, empty or whitespace-only value gives an empty list instead of null.
                if (string.IsNullOrWhiteSpace(stringValue))
                {
                    return new List<string>();
                }
                try
                {
                    return JsonConvert.DeserializeObject<List<string>>(stringValue);
                }
                catch (JsonException e)
                {
                    Logger.Error("Error on getting ViewedDetailPosts: " + e.Message, e);
                    return new List<string>();
                }
            }
            set
            {
                if (value == null)
                {
                    // delete value
                    AppSettings.AddOrUpdateValue(nameof(ViewedDetailPosts), null);
                    return;
                }
                try
                {
                    // Compact JSON, so a list holding a and b is stored as ["a","b"].
                    string stringValue = JsonConvert.SerializeObject(value, Formatting.None);
                    AppSettings.AddOrUpdateValue(nameof(ViewedDetailPosts), stringValue);
                }
                catch (JsonException e)
                {
                    Logger.Error("Error on setting ViewedDetailPosts: " + e.Message, e);
                }
            }
        }

        /// <summary>
        /// Works the same way as ViewedDetailPosts, but under its own key.
        /// </summary>
        public static List<string> ViewedOverviewPosts
        {
            get
            {
                string stringValue = AppSettings.GetValueOrDefault(nameof(ViewedOverviewPosts), null);
                if (string.IsNullOrWhiteSpace(stringValue))
                {
                    return new List<string>();
                }
                try
                {
                    return JsonConvert.DeserializeObject<List<string>>(stringValue);
                }
                catch (JsonException e)
                {
                    Logger.Error("Error on getting ViewedOverviewPosts: " + e.Message, e);
                    return new List<string>();
                }
            }
            set
            {
                if (value == null)
                {
                    // delete value
                    AppSettings.AddOrUpdateValue(nameof(ViewedOverviewPosts), null);
                    return;
                }
                try
                {
                    string stringValue = JsonConvert.SerializeObject(value, Formatting.None);
                    AppSettings.AddOrUpdateValue(nameof(ViewedOverviewPosts), stringValue);
                }
                catch (JsonException e)
                {
                    Logger.Error("Error on setting ViewedOverviewPosts: " + e.Message, e);
                }
            }
        }

        /// <summary>
        /// Resolved from CrossSettings.Current on each access rather than being held in a field.
        /// </summary>
        private static ISettings AppSettings =>
            CrossSettings.Current;

    }
}
