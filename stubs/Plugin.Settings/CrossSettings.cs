// Stand-in for the Plugin.Settings package (not served here): CrossSettings.Current is a store
// kept in a JSON file, so a restart keeps the values.
// The file is $DORFFUNK_DATA/settings.json when DORFFUNK_DATA is set, else
// <LocalApplicationData>/DorfFunk/settings.json. A fileName argument gives settings.<fileName>.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
    /// <summary>
    /// Entry point, as in the package.
    /// </summary>
    public static class CrossSettings
    {
        private static readonly Lazy<ISettings> implementation = new Lazy<ISettings>(() => new JsonFileSettings());

        public static bool IsSupported => true;

        public static ISettings Current => implementation.Value;
    }

    /// <summary>
    /// Settings kept as strings (invariant culture) in one JSON object per file; every change is
    /// written straight through.
    /// </summary>
    public class JsonFileSettings : ISettings
    {
        private readonly object fileLock = new object();
        private readonly Dictionary<string, Dictionary<string, string>> stores = new Dictionary<string, Dictionary<string, string>>();
        private readonly string folderOverride;

        public JsonFileSettings(string folder = null)
        {
            folderOverride = folder;
        }

        /// <summary>
        /// The folder the settings files are kept in.
        /// </summary>
        public string Folder
        {
            get
            {
                if (!string.IsNullOrEmpty(folderOverride))
                {
                    return folderOverride;
                }
                // The settings files live in the app data folder that Xamarin.Essentials reports,
                // as JSON files named by FilePath: settings.json, or settings.<fileName>.json for
                // a named store. The package instead keeps its values in the platform's
                // preferences store, which on Android is SharedPreferences, with fileName choosing
                // a separate preferences file.
                return Xamarin.Essentials.FileSystem.AppDataDirectory;
            }
        }

        private string FilePath(string fileName)
        {
            var name = string.IsNullOrEmpty(fileName) ? "settings.json" : "settings." + fileName + ".json";
            return Path.Combine(Folder, name);
        }

        private Dictionary<string, string> Load(string fileName)
        {
            var path = FilePath(fileName);
            if (stores.TryGetValue(path, out var store))
            {
                return store;
            }
            store = null;
            if (File.Exists(path))
            {
                try
                {
                    store = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path));
                }
                catch (Exception)
                {
                    // A broken file starts over empty, as a cleared store would.
                    store = null;
                }
            }
            store = store ?? new Dictionary<string, string>();
            stores[path] = store;
            return store;
        }

        private void Save(string fileName, Dictionary<string, string> store)
        {
            var path = FilePath(fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var temp = path + ".tmp";
            File.WriteAllText(temp, JsonConvert.SerializeObject(store, Formatting.Indented));
            File.Copy(temp, path, true);
            File.Delete(temp);
        }

        private string GetRaw(string key, string fileName, out bool found)
        {
            lock (fileLock)
            {
                found = Load(fileName).TryGetValue(key, out var value);
                return value;
            }
        }

        private bool SetRaw(string key, string value, string fileName)
        {
            lock (fileLock)
            {
                var store = Load(fileName);
                if (value == null)
                {
                    // Storing null removes the key, as the package does.
                    store.Remove(key);
                }
                else
                {
                    store[key] = value;
                }
                Save(fileName, store);
                return true;
            }
        }

        private T Get<T>(string key, T defaultValue, string fileName, Func<string, T> parse)
        {
            var raw = GetRaw(key, fileName, out var found);
            if (!found || raw == null)
            {
                return defaultValue;
            }
            try
            {
                return parse(raw);
            }
            catch (FormatException)
            {
                return defaultValue;
            }
            catch (OverflowException)
            {
                return defaultValue;
            }
        }

        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public string GetValueOrDefault(string key, string defaultValue, string fileName = null) => Get(key, defaultValue, fileName, s => s);
        public bool GetValueOrDefault(string key, bool defaultValue, string fileName = null) => Get(key, defaultValue, fileName, bool.Parse);
        public int GetValueOrDefault(string key, int defaultValue, string fileName = null) => Get(key, defaultValue, fileName, s => int.Parse(s, Inv));
        public long GetValueOrDefault(string key, long defaultValue, string fileName = null) => Get(key, defaultValue, fileName, s => long.Parse(s, Inv));
        public double GetValueOrDefault(string key, double defaultValue, string fileName = null) => Get(key, defaultValue, fileName, s => double.Parse(s, Inv));
        public float GetValueOrDefault(string key, float defaultValue, string fileName = null) => Get(key, defaultValue, fileName, s => float.Parse(s, Inv));
        public decimal GetValueOrDefault(string key, decimal defaultValue, string fileName = null) => Get(key, defaultValue, fileName, s => decimal.Parse(s, Inv));
        public DateTime GetValueOrDefault(string key, DateTime defaultValue, string fileName = null) => Get(key, defaultValue, fileName, s => DateTime.FromBinary(long.Parse(s, Inv)));
        public Guid GetValueOrDefault(string key, Guid defaultValue, string fileName = null) => Get(key, defaultValue, fileName, Guid.Parse);

        public bool AddOrUpdateValue(string key, string value, string fileName = null) => SetRaw(key, value, fileName);
        public bool AddOrUpdateValue(string key, bool value, string fileName = null) => SetRaw(key, value.ToString(Inv), fileName);
        public bool AddOrUpdateValue(string key, int value, string fileName = null) => SetRaw(key, value.ToString(Inv), fileName);
        public bool AddOrUpdateValue(string key, long value, string fileName = null) => SetRaw(key, value.ToString(Inv), fileName);
        public bool AddOrUpdateValue(string key, double value, string fileName = null) => SetRaw(key, value.ToString("R", Inv), fileName);
        public bool AddOrUpdateValue(string key, float value, string fileName = null) => SetRaw(key, value.ToString("R", Inv), fileName);
        public bool AddOrUpdateValue(string key, decimal value, string fileName = null) => SetRaw(key, value.ToString(Inv), fileName);
        public bool AddOrUpdateValue(string key, DateTime value, string fileName = null) => SetRaw(key, value.ToBinary().ToString(Inv), fileName);
        public bool AddOrUpdateValue(string key, Guid value, string fileName = null) => SetRaw(key, value.ToString(), fileName);

        public void Remove(string key, string fileName = null) => SetRaw(key, null, fileName);

        public void Clear(string fileName = null)
        {
            lock (fileLock)
            {
                var store = Load(fileName);
                store.Clear();
                Save(fileName, store);
            }
        }

        public bool Contains(string key, string fileName = null)
        {
            GetRaw(key, fileName, out var found);
            return found;
        }
    }
}
