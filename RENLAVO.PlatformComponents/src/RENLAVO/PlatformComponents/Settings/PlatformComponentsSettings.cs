/*
 * Exposes persisted app settings as static properties: tokens, the expiration timestamp, the
 * person id, geo-area ids and push settings. Each one is read from or written to the settings
 * plugin on every access. Strings are stored directly, the selected geo-area list as one
 * semicolon-joined string, and push settings as JSON. Missing values read as null, or as -1 for
 * the expiration timestamp, except push settings, which read as an empty dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using de.bravavex.vellania.dd.BaseComponents;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace RENLAVO.PlatformComponents.Settings {
    public class PlatformComponentsSettings {
        
        private const string PersonIdKey = "personId";

        private static ISettings AppSettings => Plugin.Settings.CrossSettings.Current;

        public static string IdentityToken {
            get { return AppSettings.GetValueOrDefault("IdentityToken", null); }
            set { AppSettings.AddOrUpdateValue("IdentityToken", value); }
        }
        
        public static string AccessToken {
            get { return AppSettings.GetValueOrDefault("AccessToken", null); }
            set { AppSettings.AddOrUpdateValue("AccessToken", value); }
        }

        public static string RefreshToken {
            get { return AppSettings.GetValueOrDefault("RefreshToken", null); }
            set { AppSettings.AddOrUpdateValue("RefreshToken", value); }
        }

        public static long ExpirationTimestamp {
            // -1 is returned when no timestamp has been stored.
            get { return AppSettings.GetValueOrDefault("ExpirationTimestamp", -1L); }
            set { AppSettings.AddOrUpdateValue("ExpirationTimestamp", value); }
        }

        public static string PersonId {
            get { return AppSettings.GetValueOrDefault(PersonIdKey, null); }
            set { AppSettings.AddOrUpdateValue(PersonIdKey, value); }
        }

        /// <summary>
        /// The storage key comes from nameof, so renaming this property changes the key and
        /// previously stored values are no longer found; the setter is internal to this assembly.
        /// </summary>
        public static string HomeGeoAreaId {
            get { return AppSettings.GetValueOrDefault(nameof(HomeGeoAreaId), null); }
            internal set { AppSettings.AddOrUpdateValue(nameof(HomeGeoAreaId), value); }
        }

        public static List<string> SelectedGeoAreaIds {
            get {
                string value = AppSettings.GetValueOrDefault(nameof(SelectedGeoAreaIds), null);
                // An empty list is stored as "", which comes back as an empty list here rather
                // than the single empty entry Split would give; a missing value returns null. For
                // example, ["a","b"] is stored as "a;b" and read back as two ids, but an id
                // containing ';' would be split apart.
                if (value?.Length == 0) {
                    return new List<string>();
                }
                return value?.Split(';').ToList();
            }
            internal set { AppSettings.AddOrUpdateValue(nameof(SelectedGeoAreaIds), value != null ? string.Join(";",value) : null); }
        }

        public static Dictionary<string,bool> PushSettings {
            get {
                var jsonPushSetting = AppSettings.GetValueOrDefault(nameof(PushSettings), null);
                // A missing, blank or unparsable value gives a new empty dictionary; parse errors
                // are logged, not thrown.
                if (string.IsNullOrWhiteSpace(jsonPushSetting)) {
                    return new Dictionary<string, bool>();
                }
                try {
                    return JsonConvert.DeserializeObject<Dictionary<string, bool>>(jsonPushSetting);;
                } catch (JsonException e) {
                    Logger.Error("Error on getting "+nameof(PushSettings) + ": " + e.Message,e);
                }
                return new Dictionary<string, bool>();
            }
            set {
                // Assigning null clears the stored value.
                if (value == null) {
                    AppSettings.AddOrUpdateValue(nameof(PushSettings), null);
                    return;
                }

                // If serialization fails, the error is logged and the previously stored value
                // stays unchanged.
                try {
                    var pushSettingsJson = JsonConvert.SerializeObject(value);
                    AppSettings.AddOrUpdateValue(nameof(PushSettings), pushSettingsJson);
                } catch (JsonException e) {
                    Logger.Error("Error on setting "+nameof(PushSettings) + ": " + e.Message,e);
                }
                
            }
        }
    }
}
