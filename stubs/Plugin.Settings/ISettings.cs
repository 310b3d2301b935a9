// Stand-in for the Plugin.Settings package (not served here). It keeps the package's API for the
// members the project calls; the values live in a JSON file instead of the phone's preferences.
using System;

namespace Plugin.Settings.Abstractions
{
    /// <summary>
    /// A key/value store of simple values. The fileName argument names a separate store, as on the
    /// phone; null means the default store.
    /// </summary>
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue, string fileName = null);
        bool GetValueOrDefault(string key, bool defaultValue, string fileName = null);
        int GetValueOrDefault(string key, int defaultValue, string fileName = null);
        long GetValueOrDefault(string key, long defaultValue, string fileName = null);
        double GetValueOrDefault(string key, double defaultValue, string fileName = null);
        float GetValueOrDefault(string key, float defaultValue, string fileName = null);
        decimal GetValueOrDefault(string key, decimal defaultValue, string fileName = null);
        DateTime GetValueOrDefault(string key, DateTime defaultValue, string fileName = null);
        Guid GetValueOrDefault(string key, Guid defaultValue, string fileName = null);

        bool AddOrUpdateValue(string key, string value, string fileName = null);
        bool AddOrUpdateValue(string key, bool value, string fileName = null);
        bool AddOrUpdateValue(string key, int value, string fileName = null);
        bool AddOrUpdateValue(string key, long value, string fileName = null);
        bool AddOrUpdateValue(string key, double value, string fileName = null);
        bool AddOrUpdateValue(string key, float value, string fileName = null);
        bool AddOrUpdateValue(string key, decimal value, string fileName = null);
        bool AddOrUpdateValue(string key, DateTime value, string fileName = null);
        bool AddOrUpdateValue(string key, Guid value, string fileName = null);

        void Remove(string key, string fileName = null);
        void Clear(string fileName = null);
        bool Contains(string key, string fileName = null);
    }
}
