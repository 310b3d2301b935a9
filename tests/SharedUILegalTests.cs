/*
 * Drives the legal-text popups and the sign-in pages on the text screen against the backend stub.
 * Popups are pushed over a plain page titled "Start", so closing them shows "=== Start ===" again.
 * Login pages are built through a factory after the phone has started and the resources are in
 * place. Because a login page stays subscribed to the sign-in events, ForgetEarlierLoginPages
 * clears those events and the debouncer. It runs at the start of the login tests and again in
 * Dispose after every test.
 */
using DorfFunkShared.Droid;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.Auth;
using de.bravavex.vellania.dd.SharedUI;
using de.bravavex.vellania.dd.SharedUI.Authentication;
using de.bravavex.vellania.dd.SharedUI.More.Information;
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
    /// SharedUI's legal and sign-in pages on the text screen, against stubs/Backend.
    /// </summary>
    [Collection("Server")]
    public class SharedUILegalTests : System.IDisposable
    {
        /// <summary>No login page of these tests listens on after it.</summary>
        public void Dispose() => ForgetEarlierLoginPages();

        /// <summary>The app's colours and fonts, which the pages look up.</summary>
        private static Task AddResourcesAsync() => MainLoop.InvokeAsync(() =>
        {
            // Added only when nothing is merged yet, so showing several pages never adds the
            // dictionary twice.
            if (Application.Current.Resources.MergedDictionaries.Count == 0)
                Application.Current.Resources.MergedDictionaries.Add(new SharedResourceDictionary());
        });

        /// <summary>Signs up a person who has accepted the legal texts, and logs out again; returns the email.</summary>
        private static async Task<string> SignedUpAndLoggedOutAsync()
        {
            // The person accepts the legal texts so their account is fully set up, then logs out
            // so a test can sign in through the page.
            var email = await Server.SignUpAsync();
            await Server.AcceptLegalTextsAsync();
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
            // For an event declared like a field, the non-public instance field of the same name
            // holds its delegate. Setting that field to null removes every subscriber at once,
            // including pages from earlier tests.
            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            typeof(AuthManager).GetField(nameof(AuthManager.AuthenticatedEventHandler), field).SetValue(AuthManager.Instance, null);
            typeof(PersonService).GetField(nameof(PersonService.PersonFetched), field).SetValue(PersonService.Instance, null);
            // With the listeners gone, the debouncer is reset as well so the next listener can
            // take the debounced step again.
            Debouncer.Reset();
        }

        /// <summary>
        /// The order matters: resources must be merged before the factory builds the page, because
        /// the page looks them up.
        /// </summary>
        private static async Task ShowLoginPageAsync(System.Func<Page> page)
        {
            await Phone.StartAsync();
            await AddResourcesAsync();
            await Phone.ShowAsync(page);
        }

        /// <summary>Shows a start page with the resources the pages look up, and the popup over it.</summary>
        private static async Task ShowPopupAsync(System.Func<PopupPage> popup)
        {
            await Phone.StartAsync();
            await AddResourcesAsync();
            // The title yields the "=== Start ===" heading that the popup tests wait for once the
            // popup has closed.
            var start = new ContentPage { Title = "Start" };
            await Phone.ShowAsync(start);
            // Popup navigation is UI work, so the push runs on the main loop.
            await MainLoop.InvokeAsync(() => start.Navigation.PushPopupAsync(popup()));
        }

        private static async Task<string> GetAsync(string path)
        {
            using var http = new HttpClient();
            // The current login's access token is sent as a bearer token. GetStringAsync throws on
            // a status that is not a success, so a refused request fails the test.
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", AuthManager.AccessToken);
            return await http.GetStringAsync(Server.BaseUrl + path);
        }

        [Fact]
        public async Task ChangedLegalTextsAreReadAndAccepted()
        {
            // Reset so that a debounced step from an earlier test does not block this popup's
            // actions.
            Debouncer.Reset();
            await Server.SignUpAsync();
            // The legal texts are loaded so the popup has the changed texts to list.
            await LegalService.Instance.FetchLegalTextsAsync();
            await ShowPopupAsync(() => new UpdatedLegalTextsPopupPage());

            await Phone.TapAsync("[row] Nutzungsbedingungen");
            // The row opens the text in a web view; the version line confirms the current document
            // was loaded.
            await Screen.Current.WaitFor("[web] Nutzungsbedingungen Version 3");
            await Phone.TapAsync("[tap] X");
            await Phone.TapAsync("[tap] Zustimmen");
            await Screen.Current.WaitFor("=== alert: Bedingungen zustimmen ===");
            // Typing the button's label answers the alert on the text screen.
            await Screen.Current.Type("Zustimmen");

            await Screen.Current.WaitFor("=== Start ===");
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            // The server's legal status confirms that the acceptance reached the server, not only
            // that the popup closed.
            Assert.Contains("\"allRequiredAccepted\":true", await GetAsync("/legal/status"));
        }

        [Fact]
        public async Task DecliningChangedLegalTextsLogsOutAndTheBackKeyAsksFirst()
        {
            Debouncer.Reset();
            await Server.SignUpAsync();
            await LegalService.Instance.FetchLegalTextsAsync();
            await ShowPopupAsync(() => new UpdatedLegalTextsPopupPage());

            // The back key, as MainActivity hands it to the popup.
            await MainLoop.InvokeAsync(() => Rg.Plugins.Popup.Popup.SendBackPressed());
            await Screen.Current.WaitFor("=== alert: Bedingungen akzeptieren ===");
            // Declining the question keeps the popup open, which the single entry on the popup
            // stack confirms.
            await Screen.Current.Type("Nein");
            await Screen.Current.WaitFor("[tap] Ablehnen");
            Assert.Single(PopupNavigation.Instance.PopupStack);
            await Phone.TapAsync("[tap] Ablehnen");
            await Screen.Current.WaitFor("=== alert: Bedingungen ablehnen? ===");
            // Confirming the refusal closes the popup and ends the login.
            await Screen.Current.Type("Ablehnen");

            await Screen.Current.WaitFor("=== Start ===");
            Assert.False(AuthManager.Instance.IsLoggedIn);
        }

        [Fact]
        public async Task TheLegalTextsAndTheImprintAreReadBeforeSigningIn()
        {
            // Logging out and fetching the legal texts without a login shows that these texts can
            // be read before signing in.
            ForgetEarlierLoginPages();
            _ = Server.BaseUrl;
            AuthManager.Instance.Logout();
            await LegalService.Instance.FetchLegalTextsAsync();
            await ShowLoginPageAsync(() => new LoginContentPage(() => { }));

            await Phone.TapAsync("[button] Bedingungen & Datenschutz");
            await Phone.TapAsync("[row] Datenschutzerklärung");
            await Screen.Current.WaitFor("[web] Datenschutzerklärung Version 5");
            await Phone.TapAsync("[tap] X");
            // Closing the legal popup returns to the login page.
            await Phone.TapAsync("[tap] Schließen");
            await Screen.Current.WaitFor("Jetzt anmelden!");
            await Phone.TapAsync("[button] Impressum");
            await Screen.Current.WaitFor("[web] Impressum Version 1");
            await Phone.TapAsync("[tap] X");

            await Screen.Current.WaitFor("Jetzt anmelden!");
            // The imprint closed without leaving any popup behind.
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }

        [Fact]
        public async Task SigningInWithTheHostedLoginFinishesTheLogin()
        {
            ForgetEarlierLoginPages();
            var email = await SignedUpAndLoggedOutAsync();
            var finished = new TaskCompletionSource<bool>();
            // ??= creates an Activity only when none is current. The count taken next marks how
            // many activities were started before the login.
            CrossCurrentActivity.Current.Activity ??= new Android.App.Activity();
            var opened = Android.App.Application.StartedActivities.Count;
            await ShowLoginPageAsync(() => new LoginContentPage(() => finished.TrySetResult(true)));

            await Phone.TapAsync("[button] Anmelden / Registrieren");

            // The person's part in the browser the app opened; its answer goes to the app's callback,
            // as MainActivity's OnNewIntent hands it on (no MainActivity runs here).
            await Phone.TypeAsync("[entry email]", email);
            await Phone.TypeAsync("[entry password]", Server.Password);
            await Phone.TapAsync("[button] Log in");
            // Waits up to 10 seconds while exactly one activity more than before has started, the
            // browser, and stops as soon as the callback activity follows it.
            for (var i = 0; i < 100 && Android.App.Application.StartedActivities.Count == opened + 1; i++) await Task.Delay(100);
            // The last started activity carries the callback that is handed to the shared
            // OnNewIntent.
            SharedMainActivityHelper.OnNewIntent(Android.App.Application.StartedActivities.Last());
            // WhenAny with a 10-second delay: if the delay finishes first, Assert.Same fails
            // instead of the test hanging.
            Assert.Same(finished.Task, await Task.WhenAny(finished.Task, Task.Delay(10000)));
            Assert.Equal(email, AuthManager.Email);
        }

        [Fact]
        public async Task SigningInWithEmailAndPasswordFinishesTheLogin()
        {
            ForgetEarlierLoginPages();
            var email = await SignedUpAndLoggedOutAsync();
            var finished = new TaskCompletionSource<bool>();
            // The static secret is set before the page is built.
            TestLoginContentPage.Auth0ClientSecret = "test-secret";
            await ShowLoginPageAsync(() => new TestLoginContentPage(() => finished.TrySetResult(true)));

            await Phone.TypeAsync("[entry E-Mail]", email);
            await Phone.TypeAsync("[entry Passwort]", Server.Password);
            await Phone.TapAsync("[button] Test-Login");

            Assert.Same(finished.Task, await Task.WhenAny(finished.Task, Task.Delay(10000)));
            Assert.True(AuthManager.Instance.IsLoggedIn);
            Assert.Equal(email, AuthManager.Email);
        }

        [Fact]
        public async Task AWrongPasswordIsRefused()
        {
            ForgetEarlierLoginPages();
            var email = await SignedUpAndLoggedOutAsync();
            TestLoginContentPage.Auth0ClientSecret = "test-secret";
            await ShowLoginPageAsync(() => new TestLoginContentPage(() => { }));

            await Phone.TypeAsync("[entry E-Mail]", email);
            await Phone.TypeAsync("[entry Passwort]", "falsch-123");
            await Phone.TapAsync("[button] Test-Login");

            // The refusal leaves the person logged out.
            Assert.False(AuthManager.Instance.IsLoggedIn);
            // The login button is still shown, so the page stayed put after the refusal.
            await Screen.Current.WaitFor("[button] Test-Login");
        }

        [Fact]
        public async Task ANewAccountIsRegistered()
        {
            ForgetEarlierLoginPages();
            // The discarded read and the logout give a logged-out start; IBaseUrl is needed by the
            // registration pages that follow.
            _ = Server.BaseUrl;
            AuthManager.Instance.Logout();
            DependencyService.Register<IBaseUrl, BaseUrlAndroid>();
            var email = "p" + System.Guid.NewGuid().ToString("N") + "@example.org";
            var finished = new TaskCompletionSource<bool>();
            TestLoginContentPage.Auth0ClientSecret = "test-secret";
            await ShowLoginPageAsync(() => new TestLoginContentPage(() => finished.TrySetResult(true)));

            // An email without an account: the page signs it up with the password given.
            await Phone.TypeAsync("[entry E-Mail]", email);
            await Phone.TypeAsync("[entry Passwort]", Server.Password);
            await Phone.TapAsync("[button] Test-Login");
            await Phone.TypeAsync("[entry Vorname*]", "Greta");
            await Phone.TypeAsync("[entry Nachname*]", "Gans");
            await Phone.TapAsync("[tap] Weiter");
            // The home button still asks for a choice, because the new person has no home yet.
            await Phone.TapAsync("[tap] Bitte wählen");
            await Phone.TypeAsync("[search Heimatgemeinde suchen...]", "Hilst");
            await Phone.ChooseAsync("[row] Hilst | Landkreis Südwestpfalz", "[tap] Auswählen");
            await Screen.Current.WaitFor("[tap] Hilst");
            await Phone.TapAsync("[tap] Weiter");
            await Screen.Current.WaitFor("Empfangsstärke");
            await Phone.TapAsync("[tap] Weiter");
            await Phone.TapAsync("[button] Zustimmen und registrieren");

            // The finish action runs only once the person has been registered.
            Assert.Same(finished.Task, await Task.WhenAny(finished.Task, Task.Delay(10000)));
            await PersonService.Instance.FetchOwnPersonDataAsync();
            var person = PersonService.Instance.GetOwnPersonFromDB();
            // The server's person data holds the names typed in and the new address.
            Assert.Equal(("Greta", "Gans", email), (person.FirstName, person.LastName, person.Email));
        }
    }
}
