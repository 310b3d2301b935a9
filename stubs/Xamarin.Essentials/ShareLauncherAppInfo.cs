// Stand-in for Xamarin.Essentials' Share, Launcher and AppInfo. Off a phone there is no share
// sheet and no other app to open: the requests are kept (Share.Requests, Launcher.OpenedUris) so
// the host or a test can see what the person would have shared or opened.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class ShareTextRequest
    {
        public ShareTextRequest()
        {
        }

        public ShareTextRequest(string text)
        {
            Text = text;
        }

        public ShareTextRequest(string text, string title)
        {
            Text = text;
            Title = title;
        }

        public string Title { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public string Uri { get; set; }
    }

    public static class Share
    {
        private static readonly List<ShareTextRequest> requests = new List<ShareTextRequest>();

        /// <summary>What was shared, oldest first.</summary>
        public static IReadOnlyList<ShareTextRequest> Requests
        {
            get { lock (requests) return requests.ToArray(); }
        }

        /// <summary>Raised for each share request (the share sheet's place).</summary>
        public static event EventHandler<ShareTextRequest> Shared;

        public static Task RequestAsync(ShareTextRequest request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            lock (requests) requests.Add(request);
            Shared?.Invoke(null, request);
            return Task.CompletedTask;
        }

        public static Task RequestAsync(string text) => RequestAsync(new ShareTextRequest(text));

        public static Task RequestAsync(string text, string title) => RequestAsync(new ShareTextRequest(text, title));
    }

    public static class Launcher
    {
        private static readonly List<Uri> opened = new List<Uri>();

        /// <summary>The URIs the app asked to open, oldest first.</summary>
        public static IReadOnlyList<Uri> OpenedUris
        {
            get { lock (opened) return opened.ToArray(); }
        }

        /// <summary>Raised for each URI the app opens (the browser's or dialer's place).</summary>
        public static event EventHandler<Uri> Opened;

        /// <summary>An absolute URI with a scheme some app on a phone handles can be opened.</summary>
        public static Task<bool> CanOpenAsync(string uri) =>
            Task.FromResult(Uri.TryCreate(uri, UriKind.Absolute, out Uri parsed) && CanOpen(parsed));

        public static Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(uri != null && uri.IsAbsoluteUri && CanOpen(uri));

        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri, UriKind.Absolute));

        public static Task OpenAsync(Uri uri)
        {
            if (uri == null) throw new ArgumentNullException(nameof(uri));
            lock (opened) opened.Add(uri);
            Opened?.Invoke(null, uri);
            return Task.CompletedTask;
        }

        public static async Task<bool> TryOpenAsync(string uri)
        {
            if (!await CanOpenAsync(uri).ConfigureAwait(false)) return false;
            await OpenAsync(uri).ConfigureAwait(false);
            return true;
        }

        private static bool CanOpen(Uri uri)
        {
            switch (uri.Scheme)
            {
                case "http":
                case "https":
                case "mailto":
                case "tel":
                case "sms":
                case "geo":
                    return true;
                default:
                    return false;
            }
        }
    }

    public static class AppInfo
    {
        private static Assembly App => Assembly.GetEntryAssembly() ?? typeof(AppInfo).Assembly;

        /// <summary>The app's name: set by the host, else the entry assembly's name.</summary>
        public static string Name { get; set; } = null;

        public static string PackageName { get; set; } = null;

        public static string VersionString { get; set; } = null;

        public static string BuildString { get; set; } = null;

        public static Version Version => Version.TryParse(GetVersionString(), out Version v) ? v : new Version(1, 0);

        static AppInfo()
        {
            AssemblyName name = App.GetName();
            Name = name.Name;
            PackageName = name.Name;
            Version v = name.Version ?? new Version(1, 0, 0, 0);
            VersionString = v.Major + "." + v.Minor + "." + Math.Max(v.Build, 0);
            BuildString = Math.Max(v.Revision, 0).ToString();
        }

        private static string GetVersionString() => VersionString;
    }
}
