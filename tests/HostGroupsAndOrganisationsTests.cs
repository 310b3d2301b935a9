using System;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Person;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Groups, organisations and conveniences, flagging and blocking, from the host's start; the
    /// other persons act through the server, signed in in the test process.
    /// </summary>
    [Collection("Server")]
    public class HostGroupsAndOrganisationsTests
    {
        [Fact]
        public async Task APersonJoinsAnOpenGroupAndOneOnRequestSeesFeedAndMembersLeavesAndCreatesOne()
        {
            var anna = await Server.SignUpAsync();
            var annaId = PersonService.Instance.GetOwnPersonFromDB().Id;
            await Server.SignUpAsync(firstName: "Berta");
            var tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            var open = await Server.CreateGroupAsync("lauftreff " + tag, "PUBLIC");
            var closed = await Server.CreateGroupAsync("chor " + tag, "APPROVAL_REQUIRED");
            await Server.PostAsync("/grapevine/event/gossipCreateInGroupRequest", new { groupId = open, text = "Laufen am Sonntag " + tag });
            using var host = new Host();
            await host.SignInAsync(anna);

            // The open group from the suggestions: its feed, joined, its members, left. The header's
            // buttons stand above the lists, so they are tapped by their fixed lines, as a person
            // reads them off the screen (group feed: 2 title, 4 more; members: 2 Fertig; group creation's
            // steps: 3 right; groups: 2 plus, 3 and 4 its lists).
            await host.Tap("[tab] Gruppen");
            await host.Tap("[tap] Vorschläge");
            await host.Line("| lauftreff " + tag);
            await Task.Delay(2000); // the list takes taps a moment after it shows
            await host.Tap("| lauftreff " + tag);
            await host.Line("Laufen am Sonntag " + tag);
            host.Type("tap 4");
            await host.Line("Gruppe beitreten");
            host.Type("Gruppe beitreten");
            await host.Line("lauftreff " + tag + " | 2 Mitglieder");
            // A member adds a post to the group's feed.
            await host.Tap("[button] FeedAddButtonID");
            await host.Type("[editor", "Wer läuft mit? " + tag);
            await host.Tap("[tap] Senden");
            // It shows once: its waiting copy goes when it is sent, and Berta's post follows it.
            await host.Line("| Wer läuft mit? " + tag + " | 0 | 0\n7. [tap] btn_feed_notliked_dark.png\n8. [row] \n9. [tap] lauftreff " + tag + " | Berta");
            host.Type("tap 2");
            await host.Line("[row] Berta Muster | Admin");
            await host.Line("[row] Anna Muster");
            host.Type("tap 2"); // Fertig
            await host.Line("=== (GroupFeedPage) ===");
            // Left from among her groups, her only one, it leaves the placeholder there alone.
            host.Type("tap 1");
            await host.Tap("[tap] Meine Gruppen");
            await Task.Delay(2000); // the list takes taps a moment after it shows
            await host.Tap("| lauftreff " + tag);
            await host.Line("=== (GroupFeedPage) ===");
            host.Type("tap 4");
            await host.Line("Gruppe verlassen");
            host.Type("Gruppe verlassen");
            await host.Line("=== alert: Gruppe verlassen ===");
            host.Type("Ja");
            await host.Line("“Vorschläge”.\n7. [tab] Feed");
            await Task.Delay(2000); // a list refreshes on showing at most once in two seconds
            host.Type("tap 4"); // Vorschläge

            // The group on request: asked for, waiting, accepted by its admin, then among the person's groups.
            await host.Line("-- GRUPPEN IN DEINER REICHWEITE");
            await host.Tap("| chor " + tag);
            await host.Line("=== alert: Zugang anfragen? ===");
            host.Type("Anfragen");
            await host.Type("[editor", "Ich singe Alt");
            await host.Tap("[tap] Senden");
            await host.Tap("[tap] Meine Gruppen");
            await host.Line("-- WARTET AUF FREISCHALTUNG");
            await host.Line("| chor " + tag);
            await Server.PostAsync("/grapevine/event/groupPendingJoinAcceptRequest", new { groupId = closed, personIdToAccept = annaId });
            await Task.Delay(2000); // a list refreshes on showing at most once in two seconds
            host.Type("tap 4"); // Vorschläge
            await host.Line("-- GRUPPEN IN DEINER REICHWEITE");
            host.Type("tap 3"); // Meine Gruppen
            await host.Line("-- MEINE GRUPPEN");
            await host.Line("| chor " + tag);

            // A group of the person's own, reaching the home area and the areas around it.
            host.Type("tap 2");
            await host.Tap("[tap] Gruppenname");
            await host.Type("[editor", "Wanderfreunde " + tag);
            await host.Tap("[tap] Fertig");
            await Task.Delay(2000); // the page's taps on its rows are debounced for two seconds after it opens
            // Its picture, the logo the list shows in place of its initials.
            host.Type("photo " + Phone.WritePhoto());
            await host.Tap("[tap] Gruppenbild hinzufügen");
            host.Type(await host.Line("Bild auswählen"));
            await host.Tap("[tap] Reichweite | Bitte auswählen");
            await host.Line("[tap] Eppenbrunn");
            await Task.Delay(1500); // its button is enabled once the home area is set
            host.Type("tap 3");
            await host.Line("Reichweite der Gruppe");
            host.Type("tap 3");
            await host.Tap("[tap] Erstellen");
            await host.Line("[row] Wanderfreunde " + tag + " | Trulben; Hilst; Eppenbrunn");
        }

        [Fact]
        public async Task APersonFlagsAPostBlocksItsAuthorAndOpensOrganisationsAndConveniences()
        {
            var anna = await Server.SignUpAsync();
            await Server.SignUpAsync(firstName: "Otto");
            await Server.PostAsync("/grapevine/event/gossipCreateRequest", new { text = "Rasenmäher zu verschenken" });
            using var host = new Host();
            await host.SignInAsync(anna);

            // On the post's page the more button is the header's line 4.
            await host.Tap("Rasenmäher zu verschenken");
            await host.Tap("[button] ic_more.png");
            await host.Line("Melden");
            host.Type("Melden");
            await host.Type("[editor", "Werbung");
            await host.Tap("[tap] Senden");
            await host.Line("=== alert: Vielen Dank für deine Hilfe! ===");
            host.Type("Alles klar");
            await host.Line("Dieser Funk wurde von dir gemeldet.");
            host.Type("tap 4");
            await host.Line("Funker*in blockieren");
            host.Type("Funker*in blockieren");
            await host.Line("=== alert: Otto Muster blockieren? ===");
            host.Type("Blockieren");
            await host.Line("Funks dieser Person werden blockiert.");
            host.Type("back");

            await host.Tap("[tab] Mehr");
            await host.Tap("[row] Vereine");
            await host.Tap("[row] Freiwillige Feuerwehr Eppenbrunn");
            await host.Line("=== (OrganizationDetailPage) ===");
            await host.Line("[tap] Hauptstraße 12 66957 Eppenbrunn");
            host.Type("back");
            await host.Line("=== Vereine ===");
            host.Type("back");
            await host.Tap("[row] Dienste in deiner Umgebung");
            await host.Tap("[row] Bürgerbus");
            await host.Line("Der Bürgerbus fährt dienstags und freitags nach Pirmasens.");
        }
    }
}
