/*
 * Drives the "More" table and the pages it opens through the text screen as a person signed up
 * against the backend stub. StartAsync gives the pages what they expect to find. MoreAsync signs
 * up and waits for the logout row, which appears only for a logged-in person. From there, tests
 * open a row by its title, act on the page and return with "back". Server effects that arrive
 * late, such as push settings and feature flags, are polled through EventuallyAsync. Whatever the
 * server stored is then checked by reading it back or querying the stub directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using de.bravavex.vellania.dd.SharedUI;
using de.bravavex.vellania.dd.SharedUI.More;
using de.bravavex.vellania.dd.SharedUI.More.DeveloperView.Features;
using de.bravavex.vellania.dd.SharedUI.More.Information;
using de.bravavex.vellania.dd.SharedUI.More.Notifications;
using DorfFunkShared.Droid;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Legal;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.PlatformComponents.Service.Push;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Tests
{
    /// <summary>
    /// SharedUI's "More" table and the pages it opens on the text screen, as a signed-up person
    /// against stubs/Backend: information pages, notification settings, data report, deleting the
    /// account, logging out (the obsolete MoreTableViewPage too); the developer view's features
    /// and the help contact page.
    /// </summary>
    [Collection("Server")]
    public class SharedUIMoreTests
    {
        /// <summary>What the app's start gives the pages: SharedUI's resources, Android's IBaseUrl,
        /// the document names MainActivity configures and the notification icons.</summary>
        private static async Task StartAsync()
        {
            // The debouncer is reset after the phone has started, before any page is shown.
            await Phone.StartAsync();
            Debouncer.Reset();
            await MainLoop.InvokeAsync(() =>
            {
                if (Application.Current.Resources.MergedDictionaries.Count == 0)
                    Application.Current.Resources.MergedDictionaries.Add(new SharedResourceDictionary());
            });
            // IBaseUrl, the licence document name and an empty icon map are set in advance,
            // because the information and notification pages read them.
            DependencyService.Register<IBaseUrl, BaseUrlAndroid>();
            About.AboutPageResourcePaths.OpenSourceLicences = "df_lizenzen.html";
            NotificationSetting.Icons = new Dictionary<string, string>();
        }

        /// <summary>Signs up and shows the "More" table; returns the person's id.</summary>
        private static async Task<string> MoreAsync()
        {
            // Start comes before the sign-up so the phone is ready when the table appears.
            await StartAsync();
            await Server.SignUpAsync();
            // As the app's start does; the table fetches them again on appearing, then with the same rows.
            await LegalService.Instance.FetchLegalTextsAsync();
            await Phone.ShowAsync(() => new MoreTableViewContentPage());
            // The logout row appears only once the table shows a logged-in person.
            await Screen.Current.WaitFor("[row] Abmelden");
            // The id is read from the local database, which the sign-up filled.
            return PersonService.Instance.GetOwnPersonFromDB().Id;
        }

        private static async Task OpenAsync(string row, string title)
        {
            await Phone.TapAsync("[row] " + row);
            await Screen.Current.WaitFor("=== " + title + " ===");
        }

        private static async Task BackToMoreAsync()
        {
            // "back" pops the page on top; waiting for the logout row confirms the "More" table is
            // showing again.
            await Screen.Current.Type("back");
            await Screen.Current.WaitFor("[row] Abmelden");
        }

        /// <summary>Taps the switch that follows the row holding <paramref name="row"/>.</summary>
        private static Task ToggleAsync(string row) => Phone.TapAsync("[row] " + row, 1);

        private static async Task AnswerAsync(string alert, string answer)
        {
            // Only the start of the heading is matched, so the alert title need not be repeated in
            // full.
            await Screen.Current.WaitFor("=== alert: " + alert);
            await Screen.Current.Type(answer);
        }

        /// <summary>
        /// Reads once, then up to 100 more times at 100 ms, about 10 seconds. It returns the last
        /// value even if done never held, so the caller's assertions report what was seen.
        /// </summary>
        private static async Task<T> EventuallyAsync<T>(Func<Task<T>> read, Func<T, bool> done)
        {
            var value = await read();
            for (var i = 0; i < 100 && !done(value); i++)
            {
                await Task.Delay(100);
                value = await read();
            }
            return value;
        }

        [Fact]
        public async Task TheMoreTableOpensTheInformationPagesWithTheirDocuments()
        {
            await MoreAsync();

            await OpenAsync("Open-Source-Lizenzen", "Open-Source-Lizenzen");
            await Screen.Current.WaitFor("[web] Open-Source-Lizenzen");
            await BackToMoreAsync();
            await OpenAsync("Nutzungsbedingungen", "Nutzungsbedingungen");
            await Screen.Current.WaitFor("[web] Nutzungsbedingungen Version 3");
            await BackToMoreAsync();
        }

        [Fact]
        public async Task TheOlderMoreTableOpensTheLegalTexts()
        {
            await StartAsync();
            await Server.SignUpAsync();
            await LegalService.Instance.FetchLegalTextsAsync();
            await Phone.ShowAsync(() => new MoreTableViewPage());

            await OpenAsync("Nutzungsbedingungen", "Nutzungsbedingungen");
            await Screen.Current.WaitFor("[web] Nutzungsbedingungen Version 3");
        }

        [Fact]
        public async Task TurningOffTwoNotificationsAtOnceReachesTheServer()
        {
            await MoreAsync();
            await OpenAsync("Benachrichtigungen", "Benachrichtigungen");

            await Screen.Current.WaitFor("[row] Veranstaltungen");
            // Both switches are turned off one right after the other, so both changes must reach
            // the server.
            await ToggleAsync("Kommentare");
            await ToggleAsync("Chat");

            // Only the two categories are kept, and reading repeats until both report the loud
            // push turned off.
            var changed = await EventuallyAsync(
                async () => (await NotificationService.Instance.LoadPushSettingsAsync()).Where(c => c.Name == "Kommentare" || c.Name == "Chat").ToList(),
                settings => settings.All(c => c.LoudPushEnabled == false));
            // A count of two shows that both categories exist on the server.
            Assert.Equal(2, changed.Count);
            Assert.All(changed, c => Assert.False(c.LoudPushEnabled));
            await BackToMoreAsync();
        }

        [Fact]
        public async Task TheDataReportIsRequested()
        {
            var personId = await MoreAsync();
            await OpenAsync("Daten anfordern", "Daten anfordern");

            await Phone.TapAsync("[button] Daten anfordern");
            await AnswerAsync("Daten angefordert", "Alles klar");

            await Screen.Current.WaitFor("[row] Abmelden");
            using var http = new HttpClient();
            // The stub's data report mail carries the person's id, which shows the request
            // arrived. This call uses no login.
            Assert.Contains(personId, await http.GetStringAsync(Server.BaseUrl + "/dataprivacy/report/mail"));
        }

        [Fact]
        public async Task DeletingTheAccountDeletesThePersonAndLogsOut()
        {
            await MoreAsync();
            // The token is kept because after the deletion it is used to ask the server again.
            var token = AuthManager.AccessToken;
            // A post is created so the test can check that it is removed together with the person.
            var post = (await Server.PostAsync("/grapevine/event/gossipCreateRequest", new { text = "Mein letzter Funk" })).GetProperty("postId").GetString();
            await OpenAsync("Konto löschen", "Konto löschen");

            await Phone.TapAsync("[button] Konto löschen");
            await AnswerAsync("Konto unwiderruflich löschen?", "Konto löschen");
            await AnswerAsync("Konto erfolgreich gelöscht", "Alles klar");

            // The sign-in row replaces the logout row once the account is gone.
            await Screen.Current.WaitFor("[row] Anmelden");
            Assert.False(AuthManager.Instance.IsLoggedIn);
            using var http = new HttpClient();
            http.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
            // The old token no longer yields OK on the person's own data.
            Assert.NotEqual(HttpStatusCode.OK, (await http.GetAsync(Server.BaseUrl + "/person")).StatusCode);
            // The person's post went with them: another person's feed no longer has it.
            await Server.SignUpAsync(firstName: "Berta");
            // A second person signs up to read the feed, which must no longer contain the post.
            Assert.DoesNotContain(post, await Server.GetAsync("/grapevine/post/geoarea"));
        }

        [Fact]
        public async Task LoggingOutShowsTheSignInEntry()
        {
            await MoreAsync();

            await Phone.TapAsync("[row] Abmelden");

            await Screen.Current.WaitFor("[row] Anmelden");
            Assert.False(AuthManager.Instance.IsLoggedIn);
            // After logging out, no logout row remains on the screen.
            Assert.DoesNotContain(Screen.Current.Lines, l => l.Contains("[row] Abmelden"));
        }

        [Fact]
        public async Task TurningOnAFeatureOverridesItLocally()
        {
            await StartAsync();
            await Phone.ShowAsync(() => new FeatureManagementPage());
            // The local override would outlast the test, so finally turns the feature off again
            // even when an assertion fails.
            try
            {
                // The feature starts off, so the switch is what turns it on.
                Assert.False(FeatureManager.IsFeatureEnabled(SharedFeature.LieferBar));
                await ToggleAsync("LieferBar");

                // The change may reach FeatureManager later, so the value is polled until it reads
                // true.
                Assert.True(await EventuallyAsync(() => Task.FromResult(FeatureManager.IsFeatureEnabled(SharedFeature.LieferBar)), on => on));
            }
            finally
            {
                LocalFeatureManager.Instance.SetFeatureEnabled(SharedFeature.LieferBar, false);
            }
        }

        [Fact]
        public async Task HelpShowsTheSupportContact()
        {
            await StartAsync();
            await Server.SignUpAsync();
            await Phone.ShowAsync(() => new Contact());

            // The contact page shows the support contact's name from the stub.
            await Screen.Current.WaitFor("Sabine Hilfreich");
        }
    }
}
