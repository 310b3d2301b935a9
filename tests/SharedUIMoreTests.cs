using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedUI;
using de.bravavex.vellania.dd.SharedUI.More;
using de.bravavex.vellania.dd.SharedUI.More.Information;
using DorfFunkShared.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Part 010's "More" pages on the text screen: the information pages, notification settings,
    /// features, data report, deleting the account and logging out.
    /// </summary>
    [Collection("Server")]
    public class SharedUIMoreTests
    {
        /// <summary>What the app's start gives the pages: SharedUI's resources and Android's IBaseUrl.</summary>
        private static async Task StartAsync()
        {
            await Phone.StartAsync();
            Debouncer.Reset();
            await MainLoop.InvokeAsync(() =>
            {
                if (Application.Current.Resources.MergedDictionaries.Count == 0)
                    Application.Current.Resources.MergedDictionaries.Add(new SharedResourceDictionary());
            });
            DependencyService.Register<IBaseUrl, BaseUrlAndroid>();
            About.AboutPageResourcePaths.PrivacyPolicy = "df_daten.html";
        }

        [Fact]
        public async Task ThePrivacyPolicyShowsItsDocument()
        {
            await StartAsync();
            await Phone.ShowAsync(await MainLoop.InvokeAsync(() => new About(SettingsMenuIdentifier.PRIVACYPOLICY)));

            await Screen.Current.WaitFor("=== Datenschutzrichtlinie ===");
            Assert.Contains("1. Datenschutzrichtlinie", Screen.Current.Lines);
        }
    }
}
