// Stand-in for Xamarin.Forms' Android platform: Forms.Init and the platform services Xamarin.Forms
// needs (Device.PlatformServices, Device.Info, the DependencyService entries), on the main loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        [Obsolete("Context is obsolete as of version 2.5. Please use a local context instead.")]
        public static global::Android.Content.Context Context { get; private set; }

        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
#pragma warning disable CS0618
            Context = activity;
#pragma warning restore CS0618
            if (IsInitialized) return;
            Device.PlatformServices = new PlatformServices();
            Device.Info = new PhoneInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlowDirection(FlowDirection.LeftToRight);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IDeserializer, PropertyStore>();
            Screen.Current.Attach();
            IsInitialized = true;
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class PlatformServices : IPlatformServices
    {
        private static readonly HttpClient Http = new HttpClient();

        public bool IsInvokeRequired => !MainLoop.IsMainThread;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// The theme is always Light here, while the Android platform reports Dark when the system
        /// runs in night mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public void BeginInvokeOnMainThread(Action action) => MainLoop.Post(action);
        public void StartTimer(TimeSpan interval, Func<bool> callback) => MainLoop.StartTimer(interval, callback);
        public Ticker CreateTicker() => new LoopTicker();
        public Color GetNamedColor(string name) => Color.Default;
        public IIsolatedStorageFile GetUserStoreForApplication() => new AppStore();
        public void QuitApplication() => MainLoop.Quit();
        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

        /// <summary>Android has all of the app's assemblies loaded; .NET loads them on first use.</summary>
        public Assembly[] GetAssemblies()
        {
            var seen = new HashSet<string>();
            var todo = new Stack<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (todo.Count > 0)
                foreach (var name in todo.Pop().GetReferencedAssemblies())
                {
                    if (name.Name.StartsWith("System") || name.Name.StartsWith("Microsoft") || !seen.Add(name.Name)) continue;
                    try { todo.Push(Assembly.Load(name)); } catch (Exception) { }
                }
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
            new double[] { 14, 10, 14, 17, 22, 16, 96, 24, 16, 12 }[(int)size]; // Default, Micro, Small, Medium, Large, Body, Header, Title, Subtitle, Caption

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await Http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            return response.IsSuccessStatusCode ? new MemoryStream(await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false)) : null;
        }

        /// <summary>The phone would open a browser; the screen says where it would go.</summary>
        public void OpenUriAction(Uri uri) => Screen.Current.Note("opens " + uri);

        /// <summary>
        /// Every native view measures at most 40 by 20, or less where the constraint is smaller.
        /// The Android platform measures the view's renderer instead.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(Math.Min(widthConstraint, 40), Math.Min(heightConstraint, 20)));
    }

    /// <summary>Animations have no frames on a text screen: SystemEnabled false makes them jump to their end.</summary>
    internal sealed class LoopTicker : Ticker
    {
        private bool _running;
        public override bool SystemEnabled => false;
        protected override void DisableTimer() => _running = false;

        protected override void EnableTimer()
        {
            if (_running) return;
            _running = true;
            MainLoop.StartTimer(TimeSpan.FromMilliseconds(16), () => { if (_running) SendSignals(); return _running; });
        }
    }

    internal sealed class PhoneInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(Screen.Current.Width * ScalingFactor, Screen.Current.Height * ScalingFactor);
        public override Size ScaledScreenSize => new Size(Screen.Current.Width, Screen.Current.Height);
        /// <summary>
        /// The factor is fixed at 2 rather than taken from the display density as on Android, so
        /// the 420-dpi metrics of Display do not affect it.
        /// </summary>
        public override double ScalingFactor => 2;
    }

    /// <summary>The device styles (Device.Styles) with Android's text sizes.</summary>
    internal sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var resources = new ResourceDictionary();
            foreach (var (key, size) in new[] { (Device.Styles.TitleStyleKey, 24.0), (Device.Styles.SubtitleStyleKey, 16.0),
                (Device.Styles.BodyStyleKey, 14.0), (Device.Styles.CaptionStyleKey, 12.0), (Device.Styles.ListItemTextStyleKey, 16.0),
                (Device.Styles.ListItemDetailTextStyleKey, 14.0) })
                resources[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } } };
            return resources;
        }
    }

    /// <summary>Application.Properties, kept while the process lives.</summary>
    internal sealed class PropertyStore : IDeserializer
    {
        private static Dictionary<string, object> _saved = new Dictionary<string, object>();

        public Task<IDictionary<string, object>> DeserializePropertiesAsync() =>
            Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>(_saved));

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            _saved = new Dictionary<string, object>(properties);
            return Task.CompletedTask;
        }
    }

    /// <summary>The app's private storage: a folder under the temp directory.</summary>
    internal sealed class AppStore : IIsolatedStorageFile
    {
        private static string Full(string path) => Path.Combine(Path.GetTempPath(), "forms-app-store", path.TrimStart('/', '\\'));

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }
}
