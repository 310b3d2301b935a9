using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedUI.Authentication;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Legal;
using RENLAVO.Xam.BaseUI.Extension;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using SharedUI.More.Legal;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Part 010's legal and sign-in pages on the text screen, against stubs/Backend.
    /// </summary>
    [Collection("Server")]
    public class SharedUILegalTests
    {
        /// <summary>Shows a start page with the resources the pages look up, and the popup over it.</summary>
        private static async Task ShowPopupAsync(System.Func<PopupPage> popup)
        {
            await Phone.StartAsync();
            await MainLoop.InvokeAsync(() =>
            {
                foreach (var key in new[] { "ddPageTitleLabelColor", "ddTextColor1", "ddBlue", "ddBlueActivityIndicatorBackgroundColor", "ddEntryUnderlineColor" })
                    Application.Current.Resources[key] = Color.Gray;
            });
            var start = new ContentPage { Title = "Start" };
            await Phone.ShowAsync(start);
            await MainLoop.InvokeAsync(() => start.Navigation.PushPopupAsync(popup()));
        }

        private static async Task<string> GetAsync(string path)
        {
            using var http = new HttpClient();
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", AuthManager.AccessToken);
            return await http.GetStringAsync(Server.BaseUrl + path);
        }

        [Fact]
        public async Task ChangedLegalTextsAreReadAndAccepted()
        {
            Debouncer.Reset();
            await Server.SignUpAsync();
            await LegalService.Instance.FetchLegalTextsAsync();
            await ShowPopupAsync(() => new UpdatedLegalTextsPopupPage());

            await Phone.TapAsync("[row] Nutzungsbedingungen");
            await Screen.Current.WaitFor("[web] Nutzungsbedingungen Version 3");
            await Phone.TapAsync("[tap] X");
            await Phone.TapAsync("[tap] Zustimmen");
            await Screen.Current.WaitFor("=== alert: Bedingungen zustimmen ===");
            await Screen.Current.Type("Zustimmen");

            await Screen.Current.WaitFor("=== Start ===");
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Assert.Contains("\"allRequiredAccepted\":true", await GetAsync("/legal/status"));
        }

        [Fact]
        public async Task TheLegalTextsAreReadBeforeSigningIn()
        {
            Debouncer.Reset();
            _ = Server.BaseUrl;
            AuthManager.Instance.Logout();
            await LegalService.Instance.FetchLegalTextsAsync();
            await ShowPopupAsync(() => new LegalTextOverviewPopupPage());

            await Phone.TapAsync("[row] Datenschutzerklärung");
            await Screen.Current.WaitFor("[web] Datenschutzerklärung Version 5");
            await Phone.TapAsync("[tap] X");
            await Phone.TapAsync("[tap] Schließen");

            await Screen.Current.WaitFor("=== Start ===");
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }
    }
}
