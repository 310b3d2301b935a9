// Stand-in for Android's application, context and system services: the members the project's
// Android code calls, answering with this machine's values.
using System;

namespace Android.Content
{
    public partial class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string WindowService = "window";

        public virtual Context ApplicationContext => Android.App.Application.Context;
        // The package that MainActivity's sign-in callback filter names.
        public virtual string PackageName => "de.welverel.vellania.dd.dorffunk.android";
        public virtual PM.PackageManager PackageManager { get; } = new PM.PackageManager();

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case ActivityService: return new Android.App.ActivityManager();
                case WindowService: return new Android.Views.WindowManager();
                case PowerService: return new Android.OS.PowerManager();
                case NotificationService: return Android.App.NotificationManager.Current;
                default: return null;
            }
        }
    }

    public class ContextWrapper : Context
    {
    }
}

namespace Android.Content.PM
{
    public enum PackageInfoFlags { None = 0 }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>The installed version is the host program's assembly version.</summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            // The package name and flags are ignored, and any name gives the entry assembly's
            // version as major.minor.build. Android instead throws NameNotFoundException for a
            // package that is not installed.
            var version = (System.Reflection.Assembly.GetEntryAssembly() ?? typeof(PackageManager).Assembly).GetName().Version;
            return new PackageInfo { VersionName = $"{version.Major}.{version.Minor}.{version.Build}" };
        }
    }
}

namespace Android.App
{
    public partial class Application : Android.Content.ContextWrapper
    {
        private static Android.Content.Context _context;

        /// <summary>The running application; the host sets it by creating its Application.</summary>
        public static Android.Content.Context Context => _context ?? (_context = new Application());

        public Application()
        {
            _context = this;
        }
    }

    public class ActivityManager : Java.Lang.Object
    {
        public class MemoryInfo : Java.Lang.Object
        {
            public long TotalMem { get; set; }
        }

        public void GetMemoryInfo(MemoryInfo outInfo)
        {
            outInfo.TotalMem = GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
        }
    }
}

namespace Android.OS
{
    public static partial class Build
    {
        public static string Model => Environment.MachineName;

        public static partial class VERSION
        {
            public static string Release => Environment.OSVersion.Version.ToString();
        }
    }
}

namespace Android.Views
{
    public enum SurfaceOrientation { Rotation0, Rotation90, Rotation180, Rotation270 }

    public class Display : Java.Lang.Object
    {
        /// <summary>The terminal screen stands upright.</summary>
        public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;

        /// <summary>The terminal screen counts as a phone's full-HD screen at 420 dpi.</summary>
        public void GetRealMetrics(Android.Util.DisplayMetrics outMetrics)
        {
            outMetrics.WidthPixels = 1080;
            outMetrics.HeightPixels = 1920;
            outMetrics.DensityDpi = Android.Util.DisplayMetricsDensity.D420;
        }
    }

    public interface IWindowManager : Android.Runtime.IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    internal class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }
}

namespace Android.Util
{
    public enum DisplayMetricsDensity
    {
        Low = 120, Medium = 160, Tv = 213, High = 240, D260 = 260, D280 = 280, D300 = 300, Xhigh = 320,
        D340 = 340, D360 = 360, D400 = 400, D420 = 420, Xxhigh = 480, D560 = 560, Xxxhigh = 640
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public DisplayMetricsDensity DensityDpi { get; set; }
    }
}

namespace Android.Runtime
{
    public interface IJavaObject
    {
    }

    public static class Extensions
    {
        public static T JavaCast<T>(this IJavaObject instance) where T : class, IJavaObject
        {
            return (T)instance;
        }
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Java.Lang
{
    public class Object : Android.Runtime.IJavaObject, IDisposable
    {
        /// <summary>
        /// Dispose does nothing in this stub, while the binding's Java.Lang.Object releases its
        /// handle to the Java peer.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>The VM's memory figures are this process's managed heap.</summary>
    public class Runtime : Object
    {
        public static Runtime GetRuntime() => new Runtime();
        public long MaxMemory() => GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
        public long TotalMemory() => GC.GetGCMemoryInfo().HeapSizeBytes;
        public long FreeMemory() => System.Math.Max(0, TotalMemory() - GC.GetTotalMemory(false));
    }
}
