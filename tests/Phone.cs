using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedUI;
using Plugin.CurrentActivity;
using Rg.Plugins.Popup.Services;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

// One text screen shows the pages of every page test, those of the Device collection and the
// server's page tests alike, so the tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The host's platform started once for all page tests: Forms on the main loop, with an
    /// application holding the resources the pages look up.
    /// </summary>
    public static class Phone
    {
        private static readonly Lazy<Task> Started = new Lazy<Task>(() =>
        {
            Screen.Current.Output = null;
            Forms.Init(new Android.App.Activity(), null);
            MainLoop.Start();
            return MainLoop.InvokeAsync(() =>
            {
                var app = new Application();
                app.Resources["ddNavigationBarColor"] = Color.Blue;
                app.Resources["ddNavigationBarButtonTextColor"] = Color.White;
                app.Resources["ddWhite"] = Color.White;
                app.Resources["PlatformFont"] = new OnPlatform<string> { Default = "sans" }; // as the app's dictionaries hold it
                Application.Current = app;
            });
        });

        private static bool appResources;

        /// <summary>Writes a 64×48 JPEG to a new file in the temp folder, a photo for the person to pick; returns its path.</summary>
        public static string WritePhoto()
        {
            var photo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".jpg");
            using (var bitmap = new SKBitmap(64, 48))
            using (var image = SKImage.FromBitmap(bitmap))
                File.WriteAllBytes(photo, image.Encode(SKEncodedImageFormat.Jpeg, 90).ToArray());
            return photo;
        }

        /// <summary>Starts the platform without showing a page.</summary>
        public static Task StartAsync() => Started.Value;

        /// <summary>Starts the platform with the app's own resources (DorfFunk's App.xaml over SharedUI's,
        /// as the app's start gives them to DorfFunkShared's pages) and an activity; resets the pages' debouncer.</summary>
        public static async Task StartAppAsync()
        {
            await Started.Value;
            Debouncer.Reset();
            CrossCurrentActivity.Current.Activity ??= new Android.App.Activity();
            await MainLoop.InvokeAsync(() =>
            {
                var phone = Application.Current;
                if (phone.Resources.MergedDictionaries.Count == 0)
                    phone.Resources.MergedDictionaries.Add(new SharedResourceDictionary());
                if (appResources) return;
                appResources = true;
                var app = new DorfFunk.DorfFunkApp();
                Application.Current = phone;
                phone.Resources.MergedDictionaries.Add(app.Resources);
            });
        }

        /// <summary>Makes the page on the main loop, then shows it as <see cref="ShowAsync(Page)"/> does.</summary>
        public static async Task ShowAsync(Func<Page> page) => await ShowAsync(await MainLoop.InvokeAsync(page));

        /// <summary>Shows the page as the app's main page, on the main loop; first dismisses, as a
        /// person would, a dialog, the browser or a popup that an earlier test's pages left open.</summary>
        public static async Task ShowAsync(Page page)
        {
            await Started.Value;
            for (var i = 0; i < 5 && Regex.IsMatch(Screen.Current.Lines[0], "^=== (alert|choose|prompt|browser):"); i++)
                await Screen.Current.Type("back");
            await MainLoop.InvokeAsync(() => PopupNavigation.Instance.PopAllAsync(false));
            await MainLoop.InvokeAsync(() => Application.Current.MainPage = new NavigationPage(page));
        }

        /// <summary>Taps the line holding the text; its number is read and tapped in one turn of
        /// the main loop, so a line that comes in between can't shift it; an offset taps a line near it.</summary>
        public static Task TapAsync(string text, int offset = 0) => OnLineAsync(text, number => "tap " + (int.Parse(number) + offset));

        /// <summary>
        /// Taps the row, then the button that its selection enables, in the same turn of the main
        /// loop once it is enabled. A list built anew after the page showed (the areas' children
        /// fetched from the server) drops a selection made before, and the button stays disabled:
        /// a person then taps the row again.
        /// </summary>
        public static async Task ChooseAsync(string row, string button)
        {
            for (var i = 0; i < 50; i++)
            {
                await TapAsync(row);
                if (await MainLoop.InvokeAsync(() =>
                {
                    var line = Screen.Current.Lines.FirstOrDefault(l => l.IndexOf(button, StringComparison.OrdinalIgnoreCase) >= 0);
                    if (line == null || line.EndsWith(" (disabled)", StringComparison.Ordinal)) return false;
                    Screen.Current.Type("tap " + line.Split('.')[0]);
                    return true;
                })) return;
                await Task.Delay(200);
            }
        }

        /// <summary>Types the value into the entry on the line holding the text, as TapAsync taps.</summary>
        public static Task TypeAsync(string text, string value) => OnLineAsync(text, number => $"type {number} {value}");

        private static async Task OnLineAsync(string text, Func<string, string> command)
        {
            await Screen.Current.WaitFor(text);
            await MainLoop.InvokeAsync(() => Screen.Current.Type(command(Screen.Current.Lines
                .First(line => line.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).Split('.')[0])));
        }
    }
}
