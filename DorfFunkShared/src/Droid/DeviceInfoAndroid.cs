/*
 * Registers with the Xamarin.Forms dependency service an IDeviceInfo that reads device model, OS
 * release, battery level, power-save state and camera permission from Android APIs. Each call
 * queries the platform directly and keeps no state between calls.
 */
using Android.App;
using Android.Content;
using Android.OS;
using System;
using Android;
using Android.Content.PM;

[assembly: Xamarin.Forms.Dependency(typeof(DorfFunkShared.Droid.DeviceInfoAndroid))]

namespace DorfFunkShared.Droid
{
    public class DeviceInfoAndroid : IDeviceInfo
    {
        public string GetModel()
        {
            // Returns an empty string rather than null when the build reports no model.
            if (!string.IsNullOrEmpty(Build.Model))
                return Build.Model;

            return string.Empty;
        }

        public string GetSystemVersion()
        {
            if (!string.IsNullOrEmpty(Build.VERSION.Release))
                return Build.VERSION.Release;

            return string.Empty;
        }

        int IDeviceInfo.GetBatteryLevel()
        {
            // Passing a null receiver with this filter returns the sticky battery-changed
            // broadcast without subscribing to further updates.
            using (var filter = new IntentFilter(Intent.ActionBatteryChanged))
            {
                using (var battery = Application.Context.RegisterReceiver(null, filter))
                {
                    var level = battery.GetIntExtra(BatteryManager.ExtraLevel, -1);
                    var scale = battery.GetIntExtra(BatteryManager.ExtraScale, -1);
                    // Scales the reading to a percentage and rounds down, e.g. level 37 with scale
                    // 50 gives floor(74.0) = 74.
                    return (int)Math.Floor(level * 100D / scale);
                }
            }
        }

        bool IDeviceInfo.IsBatterySavingEnabled()
        {
            using (var pm = (PowerManager)Application.Context.GetSystemService(Context.PowerService))
            {
                return pm.IsPowerSaveMode;
            }
        }

        public bool CheckCameraPermission()
        {
            // Below API 23 Android grants permissions at install time, so no runtime check is
            // made.
            if (int.Parse(Build.VERSION.Sdk) < 23)
                return true;

            return Application.Context.CheckSelfPermission(Manifest.Permission.Camera) ==
                   Permission.Granted;
        }
    }
}
