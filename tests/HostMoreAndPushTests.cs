using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using DorfFunkShared.Services;
using IO.Swagger.Model;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.GeoArea;
using Xunit;

namespace Tests
{
    /// <summary>
    /// From the host's start: the "Mehr" tab's pages, and a push message from the server reaching
    /// the running app as a notification that opens the post.
    /// </summary>
    [Collection("Server")]
    public class HostMoreAndPushTests
    {
        /// <summary>
        /// In "Mehr" the person gives the profile an address and a photo from the gallery (both
        /// reach the server), opens the notification settings, the terms of use and help (the support
        /// contact), and logs out; the first person's areas and posts leave the phone, and the next
        /// person to sign in finds their own entries.
        /// </summary>
        [Fact]
        public async Task MoreChangesTheProfilesAddressAndPhotoShowsNotificationsAndTermsAndLogsOut()
        {
            var email = await Server.SignUpAsync();
            var token = AuthManager.AccessToken;
            await GossipService.Instance.SendClientGossipCreateRequestAsync(new ClientGossipCreateRequest("Funk vor dem Abmelden"));
            var photo = Phone.WritePhoto();
            var data = Host.NewDataFolder();
            using var host = new Host("", data);
            await host.SignInAsync(email);
            await host.Tap("[tab] Ich");
            await host.Line("Du | gerade · in Plausch | Funk vor dem Abmelden");

            await host.Tap("[tab] Mehr");
            await host.Tap("[row] Mein Profil");
            await host.Tap("[toolbar] Bearbeiten");
            await host.Line("[toolbar] Fertig");
            await host.Type("[entry Straße]", "Hauptstraße 1");
            await host.Type("[entry PLZ]", "66957");
            await host.Type("[entry Ort]", "Eppenbrunn");
            host.Type("photo " + photo);
            await host.Tap("[tap] ProfilePicture");
            await host.Line("=== choose: Foto hinzufügen ===");
            host.Type("Foto auswählen");
            await host.Tap("[toolbar] Fertig");
            await host.Line("[entry Ort] Eppenbrunn (disabled)");
            await Server.Eventually(async () => JsonDocument.Parse(await Server.GetAsync("/person", token)).RootElement.TryGetProperty("profilePicture", out var picture)
                && picture.ValueKind == JsonValueKind.Object);
            var person = JsonDocument.Parse(await Server.GetAsync("/person", token)).RootElement;
            Assert.Equal("66957", person.GetProperty("address").GetProperty("zip").GetString());
            using var http = new HttpClient();
            Assert.NotEmpty(await http.GetByteArrayAsync(person.GetProperty("profilePicture").GetProperty("urls").GetProperty("medium").GetString()));

            host.Type("back");
            await host.Tap("[row] Benachrichtigungen");
            await host.Line("Kommentare");
            host.Type("back");
            await host.Tap("[row] Nutzungsbedingungen");
            await host.Line("[web] Nutzungsbedingungen Version 3");
            host.Type("back");
            await host.Tap("[row] Hilfe erhalten");
            await host.Line("=== (Contact) ===");
            host.Type("back");
            await host.Tap("[row] Abmelden");
            // Another person signs in on the phone: "Mehr" shows theirs, none of the first person's.
            var other = await Server.SignUpAsync(firstName: "Bernd");
            await host.Tap("[row] Anmelden");
            Assert.DoesNotContain("HomeGeoAreaId", File.ReadAllText(Path.Combine(data, "settings.json")));
            // The sign-in page shows the imprint the phone kept while signed in.
            await host.Tap("[button] Impressum");
            await host.Line("[web] Impressum Version 1");
            host.Type("back");
            await host.LogInAsync(other);
            await host.AgreeToLegalTextsAsync();
            await host.Line("[row] Mein Profil | >\n2. [row] Heimatgemeinde & Empfang | >\n3. [row] Kontostand");
            host.Type("tap 1");
            await host.Line("Bernd Muster\n");
            // The first person's posts are theirs no more.
            await host.Tap("[tab] Ich");
            await host.Line("Funkbereit!");
            await host.Tap("[tab] Feed");
            await host.Line("· in Plausch · aus Eppenbrunn | Funk vor dem Abmelden");
            File.Delete(photo);
        }

        /// <summary>
        /// Against the server's dev address the app shows its Developer View; Achievements, switched
        /// on in its Features, holds at the next start, whose "Mehr" lists the achievements. The
        /// phone's database holds too: Gruppen opens on the person's group it stored, and a post
        /// made offline, left waiting on the empty feed, goes out at the start.
        /// </summary>
        [Fact]
        public async Task TheDeveloperViewSwitchesOnAchievementsForTheNextStart()
        {
            // Living in Trippstadt, where no other test posts, the person reads only her own post.
            var email = await Server.SignUpAsync("c0a80001-0000-4000-8000-000000000022");
            var token = AuthManager.AccessToken;
            await GeoAreaService.Instance.SendChangeSelectedAreasEventAsync(new List<string> { "c0a80001-0000-4000-8000-000000000022" });
            var post = (await GossipService.Instance.SendClientGossipCreateRequestAsync(new ClientGossipCreateRequest("Mein erster Funk"))).PostId;
            await Server.PostAsync("/grapevine/event/groupCreateRequest", new { name = "Lauftreff", shortName = "LA", groupAccessibility = "PUBLIC",
                groupContentVisibility = "ANYONE", groupVisibility = "ANYONE", mainGeoAreaId = "c0a80001-0000-4000-8000-000000000011" });
            var data = Host.NewDataFolder();
            using (var host = new Host("dev/", data))
            {
                await host.SignInAsync(email);
                await host.Tap("[tab] Mehr");
                await host.Tap("[row] Developer View");
                await host.Tap("[row] Features");
                var row = int.Parse(await host.Line("[row] Achievements"));
                host.Type($"tap {row + 1}");
                await host.Line($"[row] Achievements\n{row + 1}. [switch] on");
                // Her post deleted on another phone, a post made offline stays on the feed pulled
                // empty, waiting in the phone's queue.
                await host.Tap("[tab] Feed");
                await host.Line("| Mein erster Funk |");
                await PostService.Instance.SendClientPostDeleteRequestAsync(new ClientPostDeleteRequest { PostId = post });
                await Task.Delay(2000); // the list loads a page once each two seconds (Debouncer)
                host.Type("pull");
                await host.Line("Noch herrscht Funkstille");
                await Task.Delay(2000); // a person takes longer than that to write
                host.Type("offline");
                await host.Tap("[button] FeedAddButtonID");
                await host.Tap("[button] PlauschButton");
                await host.Type("[editor Von kurzen Fragen", "Funk vor dem Neustart");
                await host.Tap("[tap] Senden");
                await host.Line("| Funk vor dem Neustart | 0 | 0 | Wartet auf Internet...");
                await Task.Delay(3000); // the new row is the list's last, whose threshold loads a page
                await host.Tap("| Funk vor dem Neustart |");
                await host.Line("=== (PostDetailPage) ===");
            }

            using var again = new Host("dev/", data);
            await again.Line("[tab] Feed *");
            // Started online, the phone sends it, once.
            await again.Line("Du | gerade · in Plausch | Funk vor dem Neustart");
            Assert.Single(Regex.Matches(await Server.GetAsync("/grapevine/post/own", token), "Funk vor dem Neustart"));
            await again.Tap("[tab] Gruppen");
            await again.Line("-- MEINE GRUPPEN");
            await again.Tap("[tab] Mehr");
            await again.Tap("[row] Auszeichnungen");
            await again.Line("[row] Neu im Dorf | Du bist dabei");
            // A level not reached yet shows what it takes.
            await again.Tap("[row] Dorfkenner | Sammle 100 Punkte");
            await again.Line("=== Dorfkenner ===");
        }

        /// <summary>
        /// The app registers its push token when the person logs in; another person's comment on
        /// their post makes the server send a push, which shows as a notification; opening it
        /// shows the post with the comment.
        /// </summary>
        [Fact]
        public async Task ACommentOnOnesPostArrivesAsANotificationThatOpensThePost()
        {
            var email = await Server.SignUpAsync();
            var token = AuthManager.AccessToken;
            var post = (await GossipService.Instance.SendClientGossipCreateRequestAsync(new ClientGossipCreateRequest("Wer leiht mir eine Leiter?"))).PostId;
            using var host = new Host();
            await host.SignInAsync(email);
            await Server.Eventually(async () => (await Server.GetAsync("/push/endpoint", token)).Contains("FCM:"));

            await Server.SignUpAsync(firstName: "Berta");
            await CommentService.Instance.SendClientCommentCreateRequestAsync(new ClientCommentCreateRequest(post, "Ich habe eine."));
            await host.Line("Berta Muster hat deinen Beitrag kommentiert: Ich habe eine.");
            host.Type("open " + Regex.Match(await host.Line(" (open "), @"notification (-?\d+):").Groups[1].Value);
            await host.Line("=== (PostDetailPage) ===");
            await host.Line("Wer leiht mir eine Leiter?");
            await host.Line("Ich habe eine.");
        }
    }
}
