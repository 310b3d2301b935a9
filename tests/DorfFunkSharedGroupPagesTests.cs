using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedUI;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Group.Exchange;
using DorfFunkShared.Shared;
using DorfFunkShared.Shared.UI.Conveniences;
using DorfFunkShared.Shared.UI.Groups;
using DorfFunkShared.Shared.UI.Organizations;
using DorfFunkShared.UI;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Service.Person;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DorfFunkShared's group, organisation and convenience pages on the text screen, as a signed-up
    /// person against stubs/Backend.
    /// </summary>
    [Collection("Server")]
    public class DorfFunkSharedGroupPagesTests
    {
        private const string Eppenbrunn = "c0a80001-0000-4000-8000-000000000011";

        static DorfFunkSharedGroupPagesTests()
        {
            IoC.Setup();
            IoC.Startup();
        }

        /// <summary>Taps again, as a person does, while the page is not yet ready for the tap
        /// (its button enabled or its handler attached a moment after it shows; taps debounced).</summary>
        private static async Task TapUntilAsync(string text, string then)
        {
            for (var i = 0; ; i++)
            {
                await Phone.TapAsync(text);
                try { await Screen.Current.WaitFor(then, 2500); return; }
                catch (TimeoutException) when (i < 4) { }
            }
        }

        /// <summary>Shows the page in a tab of the app's Tabs, which open the details the lists ask
        /// for; as in the app, a page is on the screen before the tabs come (the lists size their
        /// images by it).</summary>
        private static async Task ShowInTabsAsync(Func<Page> page)
        {
            await Phone.ShowAsync(new ContentPage { Title = "Start" });
            await Screen.Current.WaitFor("=== Start ===");
            await Phone.ShowAsync(() => new Tabs(new List<Page> { new NavigationPage(page()) }));
        }

        /// <summary>A GroupsPage hears of created groups for its life, as the app's one page does; those of
        /// earlier tests' tabs are let go. One left on its suggestions would move its own hidden list to
        /// "Meine Gruppen" on a creation, taking that list's two-second debounce (one per list type) from
        /// the page on the screen, whose list then never refreshes.</summary>
        private static void ForgetEarlierGroupsPages()
        {
            var exchange = IoC.Resolve<IGroupExchange>();
            var handlers = exchange.GetType().GetField(nameof(IGroupExchange.OnCreateGroupSuccessful), BindingFlags.Instance | BindingFlags.NonPublic);
            handlers.SetValue(exchange, Delegate.Combine(((Delegate)handlers.GetValue(exchange)).GetInvocationList().Where(h => !(h.Target is GroupsPage)).ToArray()));
        }

        /// <summary>Opens the members from the group feed's title, and, while they have not come in,
        /// again from the group's feed opened anew, as a person does: the feed fetches its admins in the
        /// background, and a members fetch meanwhile is skipped, as is the admins fetch while the members
        /// are fetched.</summary>
        private static async Task OpenMembersAsync(string row, string title, string member)
        {
            for (var i = 0; ; i++)
            {
                await Phone.TapAsync(title);
                try { await Screen.Current.WaitFor(member, 3000); return; }
                catch (TimeoutException) when (i < 4)
                {
                    await Phone.TapAsync("[tap] Fertig");
                    await Phone.TapAsync("GroupFeedBackButtonID");
                    await TapUntilAsync(row, "GroupPostMoreButtonID");
                }
            }
        }

        [Fact]
        public async Task AGroupIsCreatedListedOpenedWithItsMembersAndJoinedByAnother()
        {
            await Phone.StartAppAsync();
            await Server.SignUpAsync(firstName: "Gründerin");
            await GeoAreaService.Instance.FetchGeoAreasAsync(new List<string> { Eppenbrunn }); // the home area, as the onboarding keeps it
            await GeoAreaService.Instance.FetchSelectedGeoAreasAsync(); // and this person's areas, not an earlier test's
            var name = "Wanderfreunde " + Guid.NewGuid().ToString("N").Substring(0, 6);
            ForgetEarlierGroupsPages();
            await Phone.ShowAsync(() => new GroupsPage());
            await Phone.TapAsync("ic_plus.png");
            await Phone.TapAsync("Gruppenname");
            await Phone.TypeAsync("[editor", name);
            await Phone.TapAsync("[tap] Fertig");
            await Task.Delay(2000); // the page's taps on its rows are debounced for two seconds after it opens
            await Phone.TapAsync("Reichweite | Bitte auswählen");
            await Screen.Current.WaitFor("[tap] Eppenbrunn");
            await TapUntilAsync("[tap] Weiter", "Reichweite der Gruppe");
            await Screen.Current.WaitFor("3 Gemeinden im Umkreis");
            // The area feature bounds the circle (36 km when it names no radius), so Trippstadt, 31 km away, can be taken in.
            await Phone.TypeAsync("[slider]", "64000");
            await Screen.Current.WaitFor("4 Gemeinden im Umkreis von 32 km");
            await Phone.TapAsync("[tap] Fertig");
            // Opened again, the reach starts from the areas chosen.
            await Task.Delay(2000);
            await Phone.TapAsync("Reichweite | ");
            await TapUntilAsync("[tap] Weiter", "Reichweite der Gruppe");
            await Screen.Current.WaitFor("4 Gemeinden im Umkreis");
            await Phone.TapAsync("[tap] Fertig");
            await Phone.TapAsync("[tap] Erstellen");
            await Screen.Current.WaitFor("[row] WA | " + name + " | Trulben; Hilst; Trippstadt; Eppenbrunn");

            // Listed among the founder's groups; its detail, its feed, and its members from the feed's title.
            await Phone.TapAsync("arrowRight.png");
            await Screen.Current.WaitFor("Keine Beschreibung vorhanden.");
            await Phone.TapAsync("[tap] Schließen");
            await Phone.TapAsync("[row] WA | " + name);
            await Screen.Current.WaitFor("Funk doch mal was!");
            await OpenMembersAsync("[row] WA | " + name, name + " | 1 Mitglied", "[row] Gründerin Muster | Admin");
            await Phone.TapAsync("[tap] Fertig");

            // Another person finds the open group among the suggestions and joins it from its feed.
            await Server.SignUpAsync(firstName: "Wanderer");
            await IoC.Resolve<IGroupService>().RefreshGroupsAsync(); // the groups as this person sees them, as the app's start fetches them
            await Phone.ShowAsync(() => new GroupsPage());
            await Screen.Current.WaitFor("GRUPPEN IN DEINER REICHWEITE");
            await TapUntilAsync("[row] WA | " + name, "GroupPostMoreButtonID");
            await Phone.TapAsync("GroupPostMoreButtonID");
            await Screen.Current.WaitFor("Gruppe beitreten");
            await Screen.Current.Type("Gruppe beitreten");
            await Screen.Current.WaitFor(name + " | 2 Mitglieder");
            await OpenMembersAsync("[row] WA | " + name, name + " | 2 Mitglieder", "[row] Wanderer Muster");
            await Phone.TapAsync("[tap] Fertig");
        }

        [Fact]
        public async Task OrganizationsAreListedAndOneOpensWithItsDetails()
        {
            await Phone.StartAppAsync();
            var email = await Server.SignUpAsync();
            await ShowInTabsAsync(() => new OrganizationListPage());
            await Screen.Current.WaitFor("[row] Nachbarschaftshilfe Südwestpfalz");

            // Logging out clears the organisations kept; signed in again, the list fetches and shows them anew.
            AuthManager.Instance.Logout();
            await Screen.Current.WaitFor("Keine Vereine gefunden");
            Assert.True(AuthManager.Instance.LoginEmailPassword(email, Server.Password, null));
            await PersonService.Instance.FetchOwnPersonDataAsync();
            await ShowInTabsAsync(() => new OrganizationListPage());
            await Phone.TapAsync("[row] Freiwillige Feuerwehr Eppenbrunn");
            await Screen.Current.WaitFor("=== (OrganizationDetailPage) ===");
            await Screen.Current.WaitFor("[tap] Hauptstraße 12 66957 Eppenbrunn");
            await Screen.Current.WaitFor("Jonas Weber");
        }

        [Fact]
        public async Task ConveniencesAreListedAndOneOpensWithItsDetails()
        {
            await Phone.StartAppAsync();
            await Server.SignUpAsync();
            await ShowInTabsAsync(() => new ConvenienceListPage());
            await Phone.TapAsync("[row] Bürgerbus");
            await Screen.Current.WaitFor("=== (ConvenienceDetailPage) ===");
            await Screen.Current.WaitFor("Der Bürgerbus fährt dienstags und freitags nach Pirmasens.");
            await Screen.Current.WaitFor("[button] Fahrplan");
        }
    }
}
