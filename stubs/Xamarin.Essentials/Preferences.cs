// Stand-in for Xamarin.Essentials' Preferences: the phone's key/values, kept in
// preferences.json under $DORFFUNK_DATA (else <LocalApplicationData>/DorfFunk), so a restart keeps them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        private static readonly object Gate = new object();

        private static string FilePath
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable("DORFFUNK_DATA");
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DorfFunk");
                }

                return Path.Combine(folder, "preferences.json");
            }
        }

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
                values[key] = value;
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
            }
        }
    }
}
