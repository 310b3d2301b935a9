// Stand-in for Android's battery, power, permission, build-level and window members that the
// project's Android code calls (DeviceInfoAndroid, CheckVersionPage), answering with this
// machine's values: the battery is the one under /sys/class/power_supply if there is one (else
// the machine counts as mains-powered and full), power saving is on while the machine's platform
// profile is "low-power", and the camera permission is the Xamarin.Essentials stand-in's
// permission state. The window keeps the flags set on it; drawing stays the screen's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Android
{
    public sealed class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
}

namespace Android.OS
{
    /// <summary>The API levels the project compares against.</summary>
    public enum BuildVersionCodes { M = 23, N = 24, O = 26, P = 28, Q = 29, R = 30, S = 31, Tiramisu = 33 }

    public static partial class Build
    {
        public static partial class VERSION
        {
            /// <summary>The stand-in's members are those of API level 33 (Android 13).</summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;

            public static string Sdk => ((int)SdkInt).ToString();
        }
    }

    public class BatteryManager : Java.Lang.Object
    {
        public const string ExtraLevel = "level";
        public const string ExtraScale = "scale";
    }

    public class PowerManager : Java.Lang.Object
    {
        private const string PlatformProfilePath = "/sys/firmware/acpi/platform_profile";

        /// <summary>On while the machine's platform profile is the low-power one.</summary>
        public bool IsPowerSaveMode =>
            File.Exists(PlatformProfilePath) && File.ReadAllText(PlatformProfilePath).Trim() == "low-power";
    }
}

namespace Android.Content
{
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter(string action)
        {
            Action = action;
        }

        public string Action { get; }
    }

    public partial class Intent
    {
        public const string ActionBatteryChanged = "android.intent.action.BATTERY_CHANGED";

        private readonly Dictionary<string, int> intExtras = new Dictionary<string, int>();

        public Intent(string action)
        {
            Action = action;
        }

        public Intent PutExtra(string name, int value)
        {
            intExtras[name] = value;
            return this;
        }

        public int GetIntExtra(string name, int defaultValue) =>
            intExtras.TryGetValue(name, out var value) ? value : defaultValue;
    }

    public partial class Context
    {
        public const string PowerService = "power";

        private const string PowerSupplyPath = "/sys/class/power_supply";

        /// <summary>
        /// Only the battery broadcast is sticky here; it is returned at once (a receiver is never
        /// called: the machine's battery is read when asked).
        /// </summary>
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            if (filter.Action != Intent.ActionBatteryChanged)
                return null;

            return new Intent(Intent.ActionBatteryChanged)
                .PutExtra(Android.OS.BatteryManager.ExtraLevel, ReadBatteryCapacity())
                .PutExtra(Android.OS.BatteryManager.ExtraScale, 100);
        }

        /// <summary>The first battery's charge in percent; 100 when the machine has no battery.</summary>
        private static int ReadBatteryCapacity()
        {
            if (!Directory.Exists(PowerSupplyPath))
                return 100;

            var battery = Directory.GetDirectories(PowerSupplyPath)
                .FirstOrDefault(supply => ReadSupplyValue(supply, "type") == "Battery" && ReadSupplyValue(supply, "capacity") != null);
            return battery == null ? 100 : int.Parse(ReadSupplyValue(battery, "capacity"));
        }

        private static string ReadSupplyValue(string supply, string name)
        {
            var path = Path.Combine(supply, name);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
        }

        /// <summary>The camera permission is the Xamarin.Essentials stand-in's camera permission state.</summary>
        public virtual PM.Permission CheckSelfPermission(string permission)
        {
            var granted = permission == Android.Manifest.Permission.Camera &&
                          Xamarin.Essentials.Permissions.GetStatus(typeof(Xamarin.Essentials.Permissions.Camera)) == Xamarin.Essentials.PermissionStatus.Granted;
            return granted ? PM.Permission.Granted : PM.Permission.Denied;
        }
    }
}

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags { Fullscreen = 0x400, ForceNotFullscreen = 0x800 }

    [Flags]
    public enum SystemUiFlags
    {
        Visible = 0, LowProfile = 0x1, HideNavigation = 0x2, Fullscreen = 0x4, LayoutStable = 0x100,
        LayoutHideNavigation = 0x200, LayoutFullscreen = 0x400, Immersive = 0x800
    }

    [Flags]
    public enum StatusBarVisibility { Visible = 0, Hidden = 1 }

    public class WindowManagerLayoutParams : Java.Lang.Object
    {
        public WindowManagerFlags Flags { get; set; }
    }

    public class View : Java.Lang.Object
    {
        public StatusBarVisibility SystemUiVisibility { get; set; }
    }

    /// <summary>An activity's window: it keeps its layout flags and its decor view's UI flags.</summary>
    public class Window : Java.Lang.Object
    {
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        public View DecorView { get; } = new View();

        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;
    }
}
