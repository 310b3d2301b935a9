/*
 * Integration tests drive the platform services and the generated API client the way the app does,
 * against a running test server reached through Server. PlatformApiTests checks what can be read
 * without a person. PlatformServiceTests first signs up a fresh person through Server.SignUpAsync,
 * then calls the singleton services and checks both their local stores and the server's answers.
 * Both classes share the "Server" xUnit collection, so their tests never run in parallel with each
 * other. This matters because every service is a shared Instance whose state, tokens and event
 * handlers carry over from one test to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using Plugin.Connectivity;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Service.Legal;
using RENLAVO.PlatformComponents.Service.Onboarding;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.PlatformComponents.Service.Push;
using RENLAVO.PlatformComponents.Service.UserData;
using RENLAVO.PlatformComponents.Service.Onboarding.Exchange.Model;
using Xunit;

namespace Tests
{
    [Collection("Server")]
    public class PlatformApiTests
    {
        [Fact]
        public async Task AvailableGeoAreasAreFetchedAndStored()
        {
            // The value is discarded; the property is read only so that its getter has run before
            // the first service request.
            _ = Server.BaseUrl;

            await GeoAreaService.Instance.FetchAvailableGeoAreasAsync();

            var roots = GeoAreaService.Instance.GetGeoAreas();
            // Called without arguments, GetGeoAreas is expected to list the district among its
            // roots. The village is looked up with onlyRoot: false, which also takes in areas
            // below the roots.
            Assert.Contains(roots, a => a.Name == "Landkreis Südwestpfalz");
            var village = GeoAreaService.Instance.GetGeoAreas(onlyRoot: false).First(a => a.Name == "Eppenbrunn");
            // Lookups by id work on the stored areas: the village found by name is found again by
            // its id, and its parent is the district.
            Assert.Equal("Eppenbrunn", GeoAreaService.Instance.GetGeoArea(village.Id).Name);
            Assert.Equal("Landkreis Südwestpfalz", GeoAreaService.Instance.GetParentGeoArea(village.Id).Name);
        }

        [Fact]
        public async Task LegalTextsAreFetchedAndStored()
        {
            _ = Server.BaseUrl;
            // Logging out first shows that these texts can be fetched without a signed-in person.
            AuthManager.Instance.Logout();

            await LegalService.Instance.FetchLegalTextsAsync();

            // Assert.Equal on sequences compares in order, so the registration texts must come
            // back as terms first and privacy second. Of the three stored texts, two are to be
            // accepted.
            Assert.Equal(new[] { "Nutzungsbedingungen", "Datenschutzerklärung" },
                LegalService.Instance.GetRegistrationLegalTexts().Select(t => t.Name));
            Assert.Equal(2, LegalService.Instance.GetToBeAcceptedLegalTexts().Count);
            Assert.Equal(3, LegalService.Instance.GetAllLegalTexts().Count);
        }

        [Fact]
        public async Task AnErrorStatusComesBackAsApiExceptionWithItsCode()
        {
            _ = Server.BaseUrl;

            // The WithHttpInfo call of the generated client surfaces a non-success status as an
            // ApiException instead of returning it.
            var error = await Assert.ThrowsAsync<ApiException>(() => new ParticipantsGeoareaApi().GetGeoAreaUsingGETAsyncWithHttpInfo("no-such-area"));

            // The exception carries the HTTP status and the response body, and the body names the
            // requested id.
            Assert.Equal(404, error.ErrorCode);
            Assert.Contains("no-such-area", error.ErrorContent.ToString());
        }
    }

    /// <summary>
    /// RENLAVO.PlatformComponents' services as the app calls them, each test as a newly signed-up person.
    /// </summary>
    [Collection("Server")]
    public class PlatformServiceTests
    {
        /// <summary>
        /// Fixed geo area ids on the test server; the tests below expect them to be the areas named
        /// Eppenbrunn, Trulben and Hilst.
        /// </summary>
        private const string Eppenbrunn = "c0a80001-0000-4000-8000-000000000011";
        private const string Trulben = "c0a80001-0000-4000-8000-000000000012";
        private const string Hilst = "c0a80001-0000-4000-8000-000000000013";

        [Fact]
        public async Task SignUpSignInWithEmailAndPasswordAndLogOut()
        {
            // SignUpAsync leaves the new person signed in and returns their email.
            var email = await Server.SignUpAsync();
            Assert.Equal(email, AuthManager.Email);

            // A second registration with an email already taken returns false, and so does a wrong
            // password. Only the right pair signs in again.
            Assert.False(AuthManager.Instance.RegisterAndLoginEmailPassword(email, Server.Password, null));
            Assert.False(AuthManager.Instance.LoginEmailPassword(email, "wrong", null));
            Assert.True(AuthManager.Instance.LoginEmailPassword(email, Server.Password, null));
            Assert.Equal(email, AuthManager.Email);

            AuthManager.Instance.Logout();
            // Logout clears the access token as well as the signed-in flag.
            Assert.False(AuthManager.Instance.IsLoggedIn);
            Assert.Null(AuthManager.AccessToken);
        }

        [Fact]
        public async Task AnExpiringTokenIsRefreshedBeforeAnApiCallAndLoggingOutFromAllDevicesEndsTheOthers()
        {
            var email = await Server.SignUpAsync();
            // A timestamp of 1 lies long in the past, so the stored token counts as expired and
            // the next API call must refresh it first.
            var old = AuthManager.AccessToken;
            AuthManager.ExpirationTimestamp = 1;

            await PersonService.Instance.FetchOwnPersonDataAsync();

            // The refresh yields a new token that is not about to expire, and the request behind
            // it still reaches the server.
            Assert.NotEqual(old, AuthManager.AccessToken);
            Assert.False(AuthManager.IsAccessTokenExpiredOrWillExpireSoon);
            Assert.Contains("Muster", await Server.GetAsync("/person"));

            // "Von allen Geräten abmelden"; the person signs in again, and a phone of theirs still
            // holds the refresh token from before, with the app's push unregistration on logout.
            var otherPhone = RENLAVO.PlatformComponents.Settings.PlatformComponentsSettings.RefreshToken;
            // LogoutFromAllAsync also ends the local session. Signing in again gives this device
            // fresh tokens, while otherPhone keeps the older refresh token.
            await PersonService.Instance.LogoutFromAllAsync();
            Assert.False(AuthManager.Instance.IsLoggedIn);
            Assert.True(AuthManager.Instance.LoginEmailPassword(email, Server.Password, null));
            await PersonService.Instance.FetchOwnPersonDataAsync();
            // Putting the old refresh token back and expiring the access token makes this process
            // act as the other phone on its next call.
            RENLAVO.PlatformComponents.Settings.PlatformComponentsSettings.RefreshToken = otherPhone;
            AuthManager.ExpirationTimestamp = 1;
            // AppManager.Instance and a push token are set up only so that the logout that follows
            // can run its push unregistration; ??= keeps any token already present.
            _ = DorfFunk.AppManager.Instance;
            Firebase.Iid.FirebaseInstanceId.Instance.Token ??= "push-token";
            AuthManager.OverrideUseCustomRefresh = true; // no platform sign-in in this process
            try
            {
                // The refresh with the revoked token fails, and the session ends instead of the
                // call throwing, as the assertion after the finally block expects.
                await PersonService.Instance.FetchOwnPersonDataAsync();
            }
            finally
            {
                // Resetting the override to null in finally keeps it from reaching other tests
                // even when the call throws.
                AuthManager.OverrideUseCustomRefresh = null;
            }
            Assert.False(AuthManager.Instance.IsLoggedIn);
        }

        [Fact]
        public async Task HomeAndSelectedGeoAreasAreChosen()
        {
            await Server.SignUpAsync();
            // Areas are fetched before any choice is made, so GetHomeGeoArea can resolve the
            // stored id to a named area.
            await GeoAreaService.Instance.FetchAvailableGeoAreasAsync();

            await GeoAreaService.Instance.SendChangeHomeAreaEventAsync(Trulben);
            await GeoAreaService.Instance.SendChangeSelectedAreasEventAsync(new List<string> { Trulben, Hilst });

            Assert.Equal("Trulben", GeoAreaService.Instance.GetHomeGeoArea().Name);
            await PersonService.Instance.FetchOwnPersonDataAsync();
            // After a fresh fetch, the server's person record carries the new home area.
            Assert.Equal(Trulben, PersonService.Instance.GetOwnPersonFromDB().HomeAreaId);
            // The selection is changed only locally and then fetched again, showing that the
            // server's choice of Trulben and Hilst replaces the local one.
            GeoAreaService.Instance.ChangeSelectedGeoAreas(new List<string> { Eppenbrunn });
#pragma warning disable CS0618 // the app still calls it
            await GeoAreaService.Instance.FetchSelectedGeoAreasAsync();
#pragma warning restore CS0618
            // OrderBy makes the comparison independent of the order in which the service returns
            // the areas.
            Assert.Equal(new[] { "Hilst", "Trulben" }, GeoAreaService.Instance.GetSelectedGeoAreas().Select(a => a.Name).OrderBy(n => n));
        }

        [Fact]
        public async Task LegalTextsAreAskedForThoughOneCannotBeReadAndAccepted()
        {
            await Server.SignUpAsync();
            // A text whose address no longer answers is skipped: the person is still asked.
            var status = await new SharedLegalApi().GetCurrentLegalTextStatusUsingGETAsync();
            // The server's status is edited on the client side before the service handles it.
            status.OpenLegalTexts.Add(new ClientLegalText(Id: "withdrawn", UrlText: Server.BaseUrl + "/legal/withdrawn"));
            var asked = 0;
            // The handler counts how often the service asks the person to accept texts. It is
            // removed again because the service is shared with other tests.
            EventHandler ask = (sender, e) => asked++;
            LegalService.Instance.LegalTextsHaveToBeAcceptedEventHandler += ask;
            await LegalService.Instance.HandleLegalTextStatusAsync(status);
            LegalService.Instance.LegalTextsHaveToBeAcceptedEventHandler -= ask;
            // The service raises exactly one request, even though one of the texts could not be
            // read.
            Assert.Equal(1, asked);
            await LegalService.Instance.FetchLegalTextsAsync();
            // A fresh fetch leaves only the two readable texts open, and the first one's content
            // is the served HTML.
            var open = LegalService.Instance.GetToBeAcceptedLegalTexts().Select(t => t.LegalTextIdentifier).ToList();
            Assert.Equal(2, open.Count);
            Assert.Contains("<h1>Nutzungsbedingungen</h1>", LegalService.Instance.GetToBeAcceptedLegalTexts()[0].TextContent);

            var response = await LegalService.Instance.AcceptLegalTextsAsync(new ClientLegalTextAcceptRequest(open));

            // Accepting both ids returns both as accepted, and a new fetch finds none left open.
            Assert.Equal(2, response.AcceptedLegalTexts.Count);
            await LegalService.Instance.FetchLegalTextsAsync();
            Assert.Empty(LegalService.Instance.GetToBeAcceptedLegalTexts());
        }

        [Fact]
        public async Task OnboardingStatusAndVersionCheckAreRead()
        {
            var email = await Server.SignUpAsync();

            // IsType checks that the result is the concrete ClientOnboardingStatus and returns it
            // typed.
            var status = Assert.IsType<ClientOnboardingStatus>(
                await OnboardingService.Instance.FetchOnboardingStatus(CheckVersionPlatform.Android, "1.2.0"));

            Assert.False(status.OnboardingRequired);
            Assert.Equal(email, status.OwnPerson.Email);
            Assert.Equal(ClientOnboardingStatus.HomeGeoAreaSelectionStatusEnum.VALID, status.HomeGeoAreaSelectionStatus);
            // Fetching the onboarding status also stores the home area and the open legal texts,
            // which the services then return without a fetch of their own.
            Assert.Equal("Eppenbrunn", GeoAreaService.Instance.GetHomeGeoArea().Name);
            Assert.Equal(2, LegalService.Instance.GetToBeAcceptedLegalTexts().Count);
#pragma warning disable CS0618 // the app still calls it
            // The test server supports version 1.0.0 and rejects 0.9.0.
            Assert.True((await OnboardingService.Instance.CheckVersionAsync(CheckVersionPlatform.Android, "1.0.0")).Supported);
            Assert.False((await OnboardingService.Instance.CheckVersionAsync(CheckVersionPlatform.Android, "0.9.0")).Supported);
#pragma warning restore CS0618
        }

        [Fact]
        public async Task PersonIsCreatedUpdatedAndBlocksAnother()
        {
            var email = await Server.SignUpAsync();
            // The first person's id is kept before the second sign-up replaces them as the current
            // person.
            var other = PersonService.Instance.GetOwnPersonFromDB().Id;
            await Server.SignUpAsync();
            // The second person can still look up the first person by id.
            Assert.Equal(email, PersonService.Instance.GetPersonDataWithID(other).Email);

            await PersonService.Instance.SendUpdatePersonRequestAsync(new ClientPersonUpdateRequest(FirstName: "Berta", NickName: "Bertl"));
            await PersonService.Instance.BlockPersonAsync(other);

            // The update reaches both the server, as JSON, and the local record. The blocked
            // person's id appears as a list item in the privacy report.
            Assert.Contains("\"firstName\":\"Berta\"", await Server.GetAsync("/person"));
            Assert.Equal("Bertl", PersonService.Instance.GetOwnPersonFromDB().NickName);
            Assert.Contains("<li>" + other + "</li>", await LegalService.Instance.GetDataPrivacyReportAsync());
        }

        [Fact]
        public async Task UserDataKeyValuesAreStoredAndDeleted()
        {
            await Server.SignUpAsync();

            // Keys live in named groups: one value is stored alone, two are stored as a map, and
            // then one of those is deleted.
            await UserDataService.Instance.StoreUserDataAsync("settings", "theme", "dark");
            await UserDataService.Instance.StoreUserDataMapAsync("seen", new Dictionary<string, string> { ["a"] = "1", ["b"] = "2" });
            await UserDataService.Instance.DeleteUserDataAsync("seen", "a");

            Assert.Equal("dark", UserDataService.Instance.GetUserData("settings", "theme").Value);
            // Only key b is left in the group, both in the local store and on the server.
            Assert.Equal(new[] { "b" }, UserDataService.Instance.GetUserData("seen").Select(e => e.Key));
            var onServer = (await new ShareduserdataApi().GetKeyValueEntriesUsingGETAsyncWithHttpInfo("seen")).Data;
            Assert.Equal(new[] { "b:2" }, onServer.Select(e => e.Key + ":" + e.Value));
        }

        [Fact]
        public async Task PushEndpointIsRegisteredAndUnregistered()
        {
            await Server.SignUpAsync();

            await NotificationService.Instance.RegisterForNotificationsAsync("fcm-token-1", "FCM");
            // The server lists each endpoint as its type and token joined by a colon.
            Assert.Contains("FCM:fcm-token-1", await Server.GetAsync("/push/endpoint"));

            await NotificationService.Instance.UnregisterFromNotificationsAsync("fcm-token-1", "FCM");
            Assert.DoesNotContain("fcm-token-1", await Server.GetAsync("/push/endpoint"));
        }

        [Fact]
        public async Task AnEventQueuedOfflineIsSentWhenTheConnectionIsBack()
        {
            await Server.SignUpAsync();
            var ids = new List<string> { "dorffunk-terms-of-use", "dorffunk-data-privacy" };
            try
            {
                // With connectivity off, the accept request is queued instead of sent. The finally
                // block turns connectivity back on even if the count check fails.
                CrossConnectivity.Current.IsConnected = false;
                await LegalService.Instance.QueueAcceptLegalTextsAsync(new ClientLegalTextAcceptRequest(ids));
                Assert.Equal(1, EventQueue.Instance.Count);
            }
            finally
            {
                CrossConnectivity.Current.IsConnected = true;
            }

            // The loop polls up to 100 times at 100 ms, about ten seconds, for the queue to empty
            // once connectivity is back.
            for (var i = 0; i < 100 && EventQueue.Instance.Count > 0; i++) await Task.Delay(100);
            Assert.Equal(0, EventQueue.Instance.Count);
            // The queued request did reach the server, so all required texts are now accepted.
            Assert.Contains("\"allRequiredAccepted\":true", await Server.GetAsync("/legal/status"));
        }
    }
}
