/*
 * Drives the feed-side pages of DorfFunkShared (onboarding, the filter bar, post search, flagging,
 * mail verification and location request) through the text screen against the shared test server.
 * Each test signs up a person on the server, starts the app, shows a page through ShowAsync or
 * ShowPopupAsync, then taps and types by the labels the screen prints and waits for the lines that
 * should follow. Results are checked on the screen and, where a request should reach the server,
 * through the generated API clients. Posts get random suffixes so that posts left on the shared
 * server by other tests do not match.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedUI;
using DorfFunkShared;
using DorfFunkShared.Services;
using DorfFunkShared.Shared;
using DorfFunkShared.Shared.UI.FlagContent;
using DorfFunkShared.Shared.UI.Location;
using DorfFunkShared.Shared.UI.PostSearch;
using DorfFunkShared.Shared.UI.Verification;
using DorfFunkShared.UI.ScrollFilterBar;
using IO.Swagger.Api;
using IO.Swagger.Model;
using Plugin.CurrentActivity;
using Rg.Plugins.Popup.Pages;
using RENLAVO.Xam.BaseUI.Extension;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DorfFunkShared's onboarding, feed with its filter bar, post search, flagging, e-mail
    /// verification and location request pages on the text screen, against stubs/Backend.
    /// </summary>
    [Collection("Server")]
    public class DorfFunkSharedFeedTests
    {
        /// <summary>
        /// IoC.Setup then IoC.Startup run once, before the first test of this class, so every test
        /// finds the services already built.
        /// </summary>
        static DorfFunkSharedFeedTests()
        {
            IoC.Setup();
            IoC.Startup();
        }

        /// <summary>
        /// The app is started before the page is shown, so each test gets a running app even when
        /// it only needs one page.
        /// </summary>
        private static async Task ShowAsync(Func<Page> page)
        {
            await Phone.StartAppAsync();
            await Phone.ShowAsync(page);
        }

        /// <summary>Shows a start page and the popup over it, as the app pushes its popups.</summary>
        private static async Task ShowPopupAsync(Func<PopupPage> popup)
        {
            // The start page is kept in a local variable so the popup can be pushed on its own
            // Navigation, and so tests can wait for "=== Start ===" to see the popup close.
            var start = new ContentPage { Title = "Start" };
            await ShowAsync(() => start);
            await MainLoop.InvokeAsync(() => start.Navigation.PushPopupAsync(popup()));
        }

        /// <summary>
        /// Creates a gossip post for the person signed in last and returns the server's id for it.
        /// </summary>
        private static async Task<string> GossipAsync(string text) =>
            (await GossipService.Instance.SendClientGossipCreateRequestAsync(new ClientGossipCreateRequest(text))).PostId;

        [Fact]
        public async Task TheTenantPagesHandOnWhenTapped()
        {
            // A person whose home area the server no longer serves is told so at the app's start,
            // and goes on to sign in again.
            await Server.SignUpAsync(homeArea: Guid.NewGuid().ToString());
            await Server.AcceptLegalTextsAsync();
            await Phone.StartAppAsync();
            // OnStart is run on the main loop, as the app runs it at start, and the first screen
            // after it can take longer, hence the larger wait that follows.
            await MainLoop.InvokeAsync(() => new DFSharedAppHelper(Application.Current).OnStart());
            await Screen.Current.WaitFor("Frequenzänderung", 20000);
            await Phone.TapAsync("[button] Los geht's!");
            await Screen.Current.WaitFor("[button] Anmelden / Registrieren");

            // A person signed in before the areas around the home came is told of them once, and
            // chooses home and areas before the tabs.
            await Server.SignUpAsync();
            await Server.AcceptLegalTextsAsync();
            // Clearing the flag makes OnStart treat this person as signed in before areas existed,
            // and the assert at the end shows that finishing the flow sets the flag again.
            DorfFunkShared.LocalSettings.IsUpdatedToTenantConcept = false;
            await MainLoop.InvokeAsync(() => new DFSharedAppHelper(Application.Current).OnStart());
            await Screen.Current.WaitFor("Mehr Empfang!", 20000);
            await Phone.TapAsync("[button] Los geht's!");
            await Phone.TapAsync("[tap] Weiter");
            await Screen.Current.WaitFor("Empfangsstärke");
            await Phone.TapAsync("[tap] Los geht's");
            await Screen.Current.WaitFor("[tab] Feed *", 20000);
            Assert.True(DorfFunkShared.LocalSettings.IsUpdatedToTenantConcept);
        }

        [Fact]
        public async Task TheFilterBarShowsOnlyPostsOfTheChosenTypeAndAddsOneOfIt()
        {
            await Server.SignUpAsync();
            // The first six hex digits of a new GUID make the text unique, so a line match finds
            // only this test's post.
            var gossip = "Plausch am Brunnen " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var offer = "Biete Äpfel " + Guid.NewGuid().ToString("N").Substring(0, 6);
            await GossipAsync(gossip);
            await OfferService.Instance.SendClientOfferCreateRequestAsync(new ClientOfferCreateRequest(Text: offer));
            await ShowAsync(() => new FilterBarPage());
            await Screen.Current.WaitFor(gossip);
            await Screen.Current.WaitFor(offer);

            await Phone.TapAsync("[button] " + ClientPost.OfferName);

            // Waiting for the offer first gives the list time to reload after the filter tap, and
            // only then is the gossip checked to be gone.
            await Screen.Current.WaitFor(offer);
            Assert.DoesNotContain(Screen.Current.Lines, l => l.Contains(gossip));

            // The add button writes a post of the chosen type; a suggestion's place is greyed until it may be set.
            await Phone.TapAsync("[button] " + ClientPost.SuggestionName);
            await Phone.TapAsync("[button] FeedAddButtonID");
            await Screen.Current.WaitFor("=== (CreateOrEditPostPage) ===");
            await Screen.Current.WaitFor("[tap] " + ClientPost.SuggestionName);
        }

        [Fact]
        public async Task SearchFindsAPostByItsText()
        {
            await Server.SignUpAsync();
            var word = "Kirschkuchen" + Guid.NewGuid().ToString("N").Substring(0, 6);
            await GossipAsync("Wer backt " + word + "?");
            await GossipAsync("Etwas anderes");
            await ShowAsync(() => new ContentPage { Title = "Start" });
            await MainLoop.InvokeAsync(() => Application.Current.MainPage.Navigation.PushAsync(new PostSearchContentPage()));

            await Phone.TypeAsync("[search", word);

            await Screen.Current.WaitFor("Wer backt " + word);
            Assert.DoesNotContain(Screen.Current.Lines, l => l.Contains("Etwas anderes"));

            // The page left no longer follows the fetched posts.
            await Phone.TapAsync("btn_back");
            await Screen.Current.WaitFor("=== Start ===");
            // A field-like event keeps its handlers in a private field of the same name, which
            // reflection reads here; the field holds null when no handler is attached, hence the
            // empty array.
            var handlers = (Delegate)typeof(PostService).GetField(nameof(PostService.ClientPostRetrievedEvent), BindingFlags.Instance | BindingFlags.NonPublic).GetValue(PostService.Instance);
            Assert.DoesNotContain(handlers?.GetInvocationList() ?? new Delegate[0], h => h.Target is PostSearchContentPage);
        }

        [Fact]
        public async Task FlaggingAPostFromItsPageReachesTheServer()
        {
            await Server.SignUpAsync(firstName: "Autorin");
            var post = await GossipAsync("Unpassender Funk");
            await Server.SignUpAsync(firstName: "Leserin");
            // The reader fetches the post first so that GetClientPost finds it locally for the
            // detail page.
            await PostService.Instance.FetchClientPostAsync(post);
            await ShowAsync(() => new DorfFunkShared.UI.Gossip.PostDetailPage(PostService.Instance.GetClientPost(post)));
            await Screen.Current.WaitFor("Unpassender Funk");

            await Phone.TapAsync("ic_more.png");
            await Screen.Current.WaitFor("=== choose:");
            await Screen.Current.Type("Melden");
            await Phone.TypeAsync("[editor", "Beleidigend");
            await Phone.TapAsync("[tap] Senden");
            await Screen.Current.WaitFor("=== alert: Vielen Dank für deine Hilfe! ===");
            await Screen.Current.Type("Alles klar");

            await Screen.Current.WaitFor("Dieser Funk wurde von dir gemeldet.");
            // The server's own record of the post, not the screen, shows that the flag was sent.
            Assert.Equal(ClientPost.FilterStatusEnum.FLAGGED, (await new GrapevinepostApi().ReadSinglePostUsingGETAsync(post)).FilterStatusEnumValue);
        }

        [Fact]
        public async Task TheVerificationPopupResendsTheMail()
        {
            await Server.SignUpAsync();
            await ShowPopupAsync(() => new EmailVerificationRequiredPopupPage());

            await Phone.TapAsync("[button] E-Mail erneut schicken");

            await Screen.Current.WaitFor("=== alert: E-Mail versendet! ===");
            await Screen.Current.Type("Alles klar");
            await Phone.TapAsync("Schließen");
            await Screen.Current.WaitFor("=== Start ===");
        }

        [Fact]
        public async Task DenyingTheLocationClosesTheRequestAndIsKept()
        {
            // The flag is reset first, so the assert at the end reflects only this test's tap and
            // not a setting left by an earlier run.
            LocalSettings.hasLocationBeenDenied = false;
            var start = new ContentPage { Title = "Start" };
            await ShowAsync(() => start);
            // The request page is pushed modally inside its own NavigationPage, and the test waits
            // for "=== Start ===" to see that the tap closed it.
            await MainLoop.InvokeAsync(() => start.Navigation.PushModalAsync(new NavigationPage(new LocationRequestContentPage())));
            await Screen.Current.WaitFor("Dein Standort");

            await Phone.TapAsync("[button] Zugriff nicht erlauben");

            await Screen.Current.WaitFor("=== Start ===");
            Assert.True(LocalSettings.hasLocationBeenDenied);
        }
    }
}
