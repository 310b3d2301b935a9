// Stand-in for Xamarin.Essentials' FileSystem and Preferences: the app's data folder is
// $DORFFUNK_DATA (else <LocalApplicationData>/DorfFunk); the phone's key/values are kept in
// preferences.json there, so a restart keeps them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        /// <summary>The app's own data folder.</summary>
        public static string AppDataDirectory
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable("DORFFUNK_DATA");
                return string.IsNullOrEmpty(folder)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DorfFunk")
                    : folder;
            }
        }
    }

    public static class Preferences
    {
        private static readonly object Gate = new object();

        private static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "preferences.json");

        private static Dictionary<string, string> Load()
        {
            return File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }

        public static string Get(string key, string defaultValue)
        {
            lock (Gate)
            {
                return Load().TryGetValue(key, out var value) ? value : defaultValue;
            }
        }

        public static void Set(string key, string value)
        {
            lock (Gate)
            {
                var values = Load();
                // A null value is stored as null in this stub, so Get later returns null instead
                // of its default, whereas Xamarin.Essentials removes the key when Set is given
                // null.
                values[key] = value;
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
            }
        }
    }
}
