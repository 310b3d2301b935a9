using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.Auth;
using de.bravavex.vellania.dd.SharedUI;
using de.bravavex.vellania.dd.SharedUI.Authentication;
using IO.Swagger.Model;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Legal;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.Xam.BaseUI.Extension;
using Plugin.CurrentActivity;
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
        /// <summary>The app's colours and fonts, which the pages look up.</summary>
        private static Task AddResourcesAsync() => MainLoop.InvokeAsync(() =>
        {
            if (Application.Current.Resources.MergedDictionaries.Count == 0)
                Application.Current.Resources.MergedDictionaries.Add(new SharedResourceDictionary());
        });

        /// <summary>Signs up a person who has accepted the legal texts, and logs out again; returns the email.</summary>
        private static async Task<string> SignedUpAndLoggedOutAsync()
        {
            var email = await Server.SignUpAsync();
            await LegalService.Instance.AcceptLegalTextsAsync(new ClientLegalTextAcceptRequest(
                new System.Collections.Generic.List<string> { "dorffunk-terms-of-use", "dorffunk-data-privacy" }));
            AuthManager.Instance.Logout();
            return email;
        }

        /// <summary>
        /// As in a freshly started app, no earlier login page listens any more: a login page
        /// stays subscribed to the sign-in events until its login finishes, and the first
        /// listener takes the debounced person-fetched step.
        /// </summary>
        private static void ForgetEarlierLoginPages()
        {
            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            typeof(AuthManager).GetField(nameof(AuthManager.AuthenticatedEventHandler), field).SetValue(AuthManager.Instance, null);
            typeof(PersonService).GetField(nameof(PersonService.PersonFetched), field).SetValue(PersonService.Instance, null);
            Debouncer.Reset();
        }

        private static async Task ShowLoginPageAsync(System.Func<Page> page)
        {
            await Phone.StartAsync();
            await AddResourcesAsync();
            await Phone.ShowAsync(await MainLoop.InvokeAsync(page));
        }

        /// <summary>Shows a start page with the resources the pages look up, and the popup over it.</summary>
        private static async Task ShowPopupAsync(System.Func<PopupPage> popup)
        {
            await Phone.StartAsync();
            await AddResourcesAsync();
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
        public async Task DecliningChangedLegalTextsLogsOut()
        {
            Debouncer.Reset();
            await Server.SignUpAsync();
            await LegalService.Instance.FetchLegalTextsAsync();
            await ShowPopupAsync(() => new UpdatedLegalTextsPopupPage());

            await Phone.TapAsync("[tap] Ablehnen");
            await Screen.Current.WaitFor("=== alert: Bedingungen ablehnen? ===");
            await Screen.Current.Type("Ablehnen");

            await Screen.Current.WaitFor("=== Start ===");
            Assert.False(AuthManager.Instance.IsLoggedIn);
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
