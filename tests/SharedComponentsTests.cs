/*
 * Tests the SharedComponents services end to end against the backend that `Server` provides. Most
 * tests start by signing up a fresh person, fetch from the server into the local store, and then
 * assert on what the `...FromDB` and `Get...` accessors return. Feature flags, the push manager
 * and the community service are singletons shared across tests, so every flag that is switched on
 * and every handler that is attached is undone in a `finally` block. The push test makes no server
 * calls at all. The `Server` collection keeps these tests from running in parallel with each
 * other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.SharedComponents;
using de.bravavex.vellania.dd.SharedComponents.Auth;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using de.bravavex.vellania.dd.SharedComponents.LieferBar;
using de.bravavex.vellania.dd.SharedComponents.Push;
using de.bravavex.vellania.dd.SharedComponents.Push.Event;
using de.bravavex.vellania.dd.SharedComponents.Service;
using IO.Swagger.Api;
using IO.Swagger.Model;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Onboarding;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.PlatformComponents.Service.Onboarding.Exchange.Model;
using Xunit;

namespace Tests
{
    /// <summary>
    /// SharedComponents' services as the app calls them, against stubs/Backend, each test as a newly
    /// signed-up person.
    /// </summary>
    [Collection("Server")]
    public class SharedComponentsTests
    {
        /// <summary>
        /// Passed as the home id when the person is created in the hosted-login test.
        /// </summary>
        private const string Eppenbrunn = "c0a80001-0000-4000-8000-000000000011";
        /// <summary>
        /// Community names as the server returns them; the nearest-community, selection and
        /// home-community asserts compare against these two strings.
        /// </summary>
        private const string Suedwestpfalz = "LieferBar Südwestpfalz";
        private const string Kaiserslautern = "LieferBar Kaiserslautern";

        [Fact]
        public async Task HostedLoginInTheBrowserLogsIn()
        {
            _ = Server.BaseUrl;
            // Logging out first matters for the polling loop below: with a token left over from an
            // earlier test, `AccessToken` would already be non-null and the loop would stop before
            // this login's callback had been processed.
            AuthManager.Instance.Logout();
            SharedComponentsInitializer.Init();
            // A new address on every run, so the sign-up never meets an existing account; the "N"
            // format gives 32 hex digits with no hyphens.
            var email = "p" + Guid.NewGuid().ToString("N") + "@example.org";

            // The result is the hosted login page's URL: it is fetched as HTML below and also
            // serves as the base for the `/authorize` post.
            var start = await PlatformAuthManager.Instance.LoginPreparationAsync();
            // The person's part in the browser: the form, then email and password posted back.
            using var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
            // Collects each hidden input whose attributes appear in exactly this order and
            // quoting, keyed by HTML-decoded name. `ToDictionary` would throw if two inputs shared
            // a name.
            var form = Regex.Matches(await browser.GetStringAsync(start), "<input type=\"hidden\" name=\"([^\"]*)\" value=\"([^\"]*)\">")
                .ToDictionary(m => WebUtility.HtmlDecode(m.Groups[1].Value), m => WebUtility.HtmlDecode(m.Groups[2].Value));
            // The start page must open on the sign-up screen; the fields set next turn the post
            // into a sign-up with the shared test password.
            Assert.Equal("signUp", form["initialScreen"]);
            form["email"] = email;
            form["password"] = Server.Password;
            form["action"] = "signup";
            using var answer = await browser.PostAsync(new Uri(new Uri(start), "/authorize"), new FormUrlEncodedContent(form));
            // Redirects are not followed, so the 302 itself arrives here with the callback URL
            // still in its Location header.
            Assert.Equal(HttpStatusCode.Redirect, answer.StatusCode);

            // Processing the callback does not make the token available at once, hence the wait
            // that follows.
            PlatformAuthManager.Instance.ProcessLoginCallback(answer.Headers.Location.ToString());
            // Polls at most 100 times, 100 ms apart, for about 10 s in all; if it runs out, the
            // email assertion below fails.
            for (var i = 0; i < 100 && AuthManager.AccessToken == null; i++) await Task.Delay(100);

            Assert.Equal(email, AuthManager.Email);
            // The person record is created only after login, with the Eppenbrunn id as home; the
            // local DB then holds that person.
            await PersonService.Instance.SendCreatePersonRequestAsync("Hanna", "Host", email, Eppenbrunn);
            Assert.True(AuthManager.Instance.IsLoggedIn);
            Assert.Equal("Hanna", PersonService.Instance.GetOwnPersonFromDB().FirstName);
        }

        [Fact]
        public async Task FeatureFlagsComeFromTheServerAndAreOverriddenLocally()
        {
            await Server.SignUpAsync();
            // On the server `specialpost` is off and `gossip` is on, as the first three asserts
            // show; that makes both directions of local override visible.
            const string special = "de.welverel.vellania.dd.dorffunk.specialpost", gossip = "de.welverel.vellania.dd.dorffunk.gossip";
            // The onboarding status fetch is the call made before the server values are read, on
            // Android with version 1.2.0.
            await OnboardingService.Instance.FetchOnboardingStatus(CheckVersionPlatform.Android, "1.2.0");

            Assert.False(FeatureManager.IsFeatureEnabled(special));
            Assert.True(FeatureManager.IsFeatureEnabled(gossip));
            Assert.False(FeatureManager.IsFeatureEnabled(SharedFeature.LieferBar));
            try
            {
                // With no second argument the flag is switched on; local settings win over the
                // server's in both directions.
                LocalFeatureManager.Instance.SetFeatureEnabled(special);
                LocalFeatureManager.Instance.SetFeatureEnabled(gossip, false);
                LocalFeatureManager.Instance.SetFeatureEnabled(SharedFeature.LieferBar);

                Assert.True(FeatureManager.IsFeatureEnabled(special));
                Assert.False(FeatureManager.IsFeatureEnabled(gossip));
                Assert.True(FeatureManager.IsFeatureEnabled(SharedFeature.LieferBar));
            }
            finally
            {
                // `LieferBar` is switched off again through the API, while the two named flags
                // have their local entries removed, so later tests in the collection see the
                // server values again.
                LocalFeatureManager.Instance.SetFeatureEnabled(SharedFeature.LieferBar, false);
                LocalFeatureManager.DefaultFeatureSettings.RemoveAll(f => f.FeatureName == special || f.FeatureName == gossip);
            }
        }

        [Fact]
        public async Task ScoreAccountAndAchievementsFollowWhatThePersonDid()
        {
            await Phone.StartAsync(); // the services tell their listeners on the main thread
            await Server.SignUpAsync();
            // Sign-up plus accepted legal texts gives a balance of 20 in three entries, 10 + 5 +
            // 5.
            await Server.AcceptLegalTextsAsync();

            // Both fetches fill the local store that the `...FromDB` reads below use.
            await ScoreAccountService.Instance.fetchAccountDataAsync();
            await ScoreAchievementService.Instance.FetchAvailableAchievedAchievementDataAsync();

            var account = ScoreAccountService.Instance.fetchAccountDataFromDB();
            Assert.Equal(20, account.Balance);
            // Entries are compared in stored order; a null amount would count as 0.
            Assert.Equal(new[] { 10, 5, 5 }, account.Entries.Select(e => e.Amount ?? 0));
            // The levels are taken in `OrderValue` order, and a null `Achieved` counts as not
            // achieved; the first two of three levels are reached.
            var levels = ScoreAchievementService.Instance.fetchAllAchievementsDataFromDB().Single(a => a.Name == "Dorfbewohner")
                .AchievementLevelsList.OrderBy(l => l.OrderValue).Select(l => l.Achieved == true);
            Assert.Equal(new[] { true, true, false }, levels);

            // Each achievement stored keeps its own icon.
            MediaItem Icon(string id) => new MediaItem(id) { Urls = new MediaItemUrls { Original = id + ".png" } };
            ScoreAchievementService.Instance.persistAchievementData(new List<ClientAchievement>
            {
                new ClientAchievement(new List<ClientAchievementLevel>(), Icon: Icon("icon-a"), Id: "achievement-a"),
                new ClientAchievement(new List<ClientAchievementLevel>(), Icon: Icon("icon-b"), Id: "achievement-b"),
            });
            // Only ids with the `achievement-` prefix are checked, which leaves the server-fetched
            // achievements out; ordering by id puts a before b.
            Assert.Equal(new[] { "icon-a.png", "icon-b.png" }, ScoreAchievementService.Instance.fetchAllAchievementsDataFromDB()
                .Where(a => a.Id.StartsWith("achievement-")).OrderBy(a => a.Id).Select(a => a.Icon.Urls.Original));
        }

        [Fact]
        public async Task AMediaItemIsUploadedFetchedAndDeleted()
        {
            await Server.SignUpAsync();
            // Bytes 0..255 repeating: the cast wraps 256 to 0. The content is exact enough to
            // prove the download returns the same file.
            var bytes = Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray();

            var id = await MediaService.Instance.UploadTemporaryMediaItemAsync(new MemoryStream(bytes), "post-1");

            // The upload's id is recorded locally, together with the related object it was made
            // for.
            Assert.Equal("post-1", MediaService.Instance.GetTemporaryMediaItem(id).RelatedObjectId);
            // The item is fetched again through the generated API, and its original URL is
            // downloaded and compared byte for byte.
            var fetched = await new SharedMediaApi().GetTemporaryMediaItemUsingGETAsync(id);
            using (var http = new HttpClient())
                Assert.Equal(bytes, await http.GetByteArrayAsync(fetched.MediaItem.Urls.Original));
            // After the delete, neither the local record nor the server's list has the item; the
            // list is empty because this fresh person uploaded nothing else.
            await MediaService.Instance.DeleteTemporaryMediaItemAsync(id);
            Assert.Null(MediaService.Instance.GetTemporaryMediaItem(id));
            Assert.Empty(await new SharedMediaApi().GetAllTemporaryMediaItemsUsingGETAsync());
            // An upload the server refuses (an empty file) is reported, not handed back as no id.
            await Assert.ThrowsAsync<RENLAVO.PlatformComponents.Service.DDRequestException>(() => MediaService.Instance.UploadTemporaryMediaItemAsync(new MemoryStream(), "post-2"));
        }

        [Fact]
        public async Task TheSupportContactIsTheServersDefault()
        {
            await Server.SignUpAsync();

            // The current contact comes from the supporter fetch, and the contact list from a
            // separate fetch.
            await SupportService.Instance.FetchSupporterAsync();
            Assert.Equal("support@dorffunk.example", SupportService.Instance.GetCurrentSupportContact().Email);

            await SupportService.Instance.FetchSupportContactsAsync();
            // Last names are sorted, so the server's order does not matter.
            Assert.Equal(new[] { "Hilfreich", "Technik" }, SupportService.Instance.GetSupportContacts().Select(c => c.LastName).OrderBy(n => n));
        }

        [Fact]
        public void APushMessageBecomesItsEventAndNavigation()
        {
            // A singleton: the handlers attached below are removed in `finally`, so they do not
            // keep collecting into later tests.
            var manager = SharedCrossPlatformPushManager.Instance;
            var information = new List<ClientInformationMessageEvent>();
            var achieved = new List<ClientAchievementAchievedEvent>();
            EventHandler<ClientInformationMessageEvent> onInformation = (s, e) => information.Add(e);
            EventHandler<ClientAchievementAchievedEvent> onAchieved = (s, e) => achieved.Add(e);
            manager.informationMessageEvent += onInformation;
            manager.achievementAchieved += onAchieved;
            // `EventName` picks the event type, and `Event` is its JSON body.
            var message = new PushMessage { EventName = "ClientInformationMessageEvent", Event = "{\"message\":\"Wartung heute Abend\"}", Message = "Hinweis" };
            var level = new PushMessage { EventName = "ClientAchievementAchievedEvent", Event = "{\"achievedAchievementLevel\":{\"id\":\"l1\",\"name\":\"Neu im Dorf\",\"achieved\":true}}" };
            try
            {
                // The skip flag passed in is carried on the raised event, as checked after the
                // `finally` block.
                Assert.True(manager.handlePushMessage(message, shouldSkipInAppNotification: true));
                // With Achievements off the message still counts as handled, but no event is
                // raised; `achieved` ends with exactly one entry, and that entry comes from the
                // call after the flag is switched on.
                Assert.True(manager.handlePushMessage(level));
                LocalFeatureManager.Instance.SetFeatureEnabled(SharedFeature.Achievements);
                Assert.True(manager.handlePushMessage(level));
                // An unknown event name is reported as not handled.
                Assert.False(manager.handlePushMessage(new PushMessage { EventName = "NoSuchEvent", Event = "{}" }));
            }
            finally
            {
                LocalFeatureManager.Instance.SetFeatureEnabled(SharedFeature.Achievements, false);
                manager.informationMessageEvent -= onInformation;
                manager.achievementAchieved -= onAchieved;
            }

            Assert.Equal("Wartung heute Abend", Assert.Single(information).message);
            Assert.True(information[0].ShouldSkipInAppNotification);
            Assert.Equal("Neu im Dorf", Assert.Single(achieved).achievedAchievementLevel.Name);
            // A click on the information message leads to the "More" page, the notification popup,
            // and the message text as the item.
            var navigation = manager.GetNotificationClickedNavigationInformation(message);
            Assert.Equal(("More", "NotificationPopup", "Wartung heute Abend"), (navigation.MainPageIdentifier, navigation.DetailPageIdentifier, navigation.DetailItem));
        }

        [Fact]
        public async Task TheCommunityIsChosenNearestHomeAndSelected()
        {
            await Server.SignUpAsync();
            var service = CommunityService.Instance;
            var changes = new List<string>();
            // Records the current community id each time it changes, so both the order of changes
            // and their targets can be checked.
            EventHandler onChanged = (s, e) => changes.Add(CommunityService.communityId);
            service.CommunityChanged += onChanged;
            try
            {
                // Every community is fetched into the local store first; the nearest-community
                // lookups and the DB reads below work on it.
                await service.fetchAllCommunityData();
#pragma warning disable CS0618 // the app still calls it
                // Each lookup also selects the community it finds, so the two calls produce two
                // changes in this order: Südwestpfalz, then Kaiserslautern.
                Assert.Equal(Suedwestpfalz, (await service.fetchNearestCommunity(49.12, 7.56)).Name);
                Assert.Equal(Kaiserslautern, (await service.fetchNearestCommunity(49.45, 7.77)).Name);
#pragma warning restore CS0618
            }
            finally
            {
                // Detached before the DB asserts, so only the two lookups are recorded.
                service.CommunityChanged -= onChanged;
            }

            var all = service.fetchCommunitiesDataFromDB();
            Assert.Equal(new[] { Kaiserslautern, Suedwestpfalz }, all.Select(c => c.Name).OrderBy(n => n));
            Assert.Equal(new[] { Suedwestpfalz, Kaiserslautern }, changes.Select(id => service.fetchCommunityByIDFromDB(id).Name));
            // Called with null; after it, the current contact's last name is "Kiste".
            await service.FetchCommunityContacts(null);
            Assert.Equal("Kiste", service.GetCurrentCommunityContact().LastName);
            // Despite the lookups above, only the home community Südwestpfalz is returned here.
            Assert.Equal(Suedwestpfalz, Assert.Single(await service.FetchHomeCommunityOrSelectedCommunities()).Name);

            var kl = all.Single(c => c.Name == Kaiserslautern).Id;
            // The selection is changed on the server through the app-event API for this app
            // variant; the next fetch of selected communities returns just Kaiserslautern.
            await new SharedappeventApi().OnAppVariantChangeSelectedCommunityRequestUsingPOSTAsync(
                new ClientAppVariantChangeSelectedCommunityRequest("de.welverel.vellania.dd.dorffunk", new List<string> { kl }));
            Assert.Equal(kl, Assert.Single(await service.fetchSelectedCommunities()).Id);
            // The local store holds the same ids as the server's community list, compared after
            // sorting.
            Assert.Equal(all.Select(c => c.Id).OrderBy(i => i), new ParticipantscommunityApi().GetCommunitiesUsingGET().Select(c => c.Id).OrderBy(i => i));
        }
    }
}
