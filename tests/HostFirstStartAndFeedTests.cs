using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DorfFunkShared.Services;
using IO.Swagger.Api;
using IO.Swagger.Model;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Settings;
using Xunit;

namespace Tests
{
    /// <summary>The first start and the feed, from the host's start as a person goes through them.</summary>
    [Collection("Server")]
    public class HostFirstStartAndFeedTests
    {
        private const string Eppenbrunn = "c0a80001-0000-4000-8000-000000000011";
        private const string Trulben = "c0a80001-0000-4000-8000-000000000012";
        private const string Hilst = "c0a80001-0000-4000-8000-000000000013";
        private const string Otterberg = "c0a80001-0000-4000-8000-000000000021";

        private static async Task<string> GossipAsync(string text) =>
            (await GossipService.Instance.SendClientGossipCreateRequestAsync(new ClientGossipCreateRequest(text))).PostId;

        [Fact]
        public async Task ANewPersonSignsUpChoosesTheAreasAcceptsTheTextsAndAWrongPasswordIsRefused()
        {
            var email = "p" + Guid.NewGuid().ToString("N") + "@example.org";
            using var host = new Host();
            await host.Line("=== (CheckVersionPage) ===");
            await host.Tap("[button] Los geht's!");
            await host.Tap("[button] Anmelden / Registrieren");
            await host.Type("[entry email]", email);
            await host.Type("[entry password]", Server.Password);
            await host.Tap("[button] Sign up");

            await host.Line("=== (RegisterContentPage) ===");
            await host.Type("[entry Vorname*]", "Anna");
            await host.Type("[entry Nachname*]", "Neu");
            await host.Tap("[tap] Weiter");
            // Weiter takes no tap until a home is chosen.
            await host.Tap("[tap] Weiter (disabled)");
            await host.Line("! not enabled");
            host.Type("tap 5"); // Bitte wählen, below it
            await host.Tap("[row] Landkreis Südwestpfalz");
            await host.Tap("[row] Eppenbrunn");
            host.Type("tap 2"); // Auswählen, above the list
            await host.Line("[tap] Eppenbrunn");
            host.Type("tap 2"); // Weiter, above the chosen home
            // The areas around: a radius of 4 km takes in Trulben, not Hilst.
            await host.Type("[slider]", "8000");
            await host.Line("2 Gemeinden im Umkreis von 4 km");
            host.Type("tap 2"); // Weiter
            await host.Tap("[button] Zustimmen und registrieren");
            await host.Line("[tab] Feed *");
            await host.AgreeToLegalTextsAsync();

            await host.Tap("[tab] Mehr");
            // The chosen home is stored with the sign-up.
            await host.Tap("[row] Heimatgemeinde & Empfang");
            await host.Line("[tap] Eppenbrunn");
            host.Type("tap 1"); // Abbrechen, above the home
            await host.Tap("[row] Abmelden");
            // The login takes one fetched person in two seconds (the first was the sign-up's); a
            // person signing in again is never quicker.
            await Task.Delay(TimeSpan.FromSeconds(2));
            await host.Tap("[row] Anmelden");
            await host.Tap("[button] Anmelden / Registrieren");
            await host.Type("[entry email]", email);
            await host.Type("[entry password]", "Falsch-123");
            await host.Tap("[button] Log in");
            // Refused: the login page again, the app still behind it, signed out.
            await host.Line("Wrong email or password.");
            await host.Type("[entry password]", Server.Password);
            await host.Tap("[button] Log in");
            await host.Line("[row] Mein Profil");

            Assert.True(AuthManager.Instance.LoginEmailPassword(email, Server.Password, null));
            await GeoAreaService.Instance.FetchSelectedGeoAreasAsync();
            Assert.Equal(new[] { Eppenbrunn, Trulben }, PlatformComponentsSettings.SelectedGeoAreaIds.OrderBy(id => id));
            Assert.True((await new SharedLegalApi().GetCurrentLegalTextStatusUsingGETAsync()).AllRequiredAccepted);
        }

        [Fact]
        public async Task TheFeedShowsTheAreasPostsFiltersPagesOnSearchesAndAPostIsCommentedLikedAndJoined()
        {
            await Server.SignUpAsync(Otterberg);
            await GossipAsync("Plausch aus Otterberg");
            await Server.SignUpAsync(Hilst);
            await GossipAsync("Plausch aus Hilst");
            await Server.SignUpAsync(Trulben, "Otto");
            for (var i = 1; i <= 12; i++) await GossipAsync("Plausch Nummer " + i);
            await OfferService.Instance.SendClientOfferCreateRequestAsync(new ClientOfferCreateRequest(Text: "Biete Äpfel"));
            await SeekingService.Instance.SendClientSeekingCreateRequestAsync(new ClientSeekingCreateRequest(Text: "Suche Leiter"));
            await SuggestionService.Instance.FetchSuggestionCategoriesAsync();
            await SuggestionService.Instance.SendClientSuggestionCreateRequestAsync(new ClientSuggestionCreateRequest
                { Text = "Bank am Weiher", SuggestionCategoryId = SuggestionService.Instance.GetSuggestionCategories().First().Id });
            var happening = (await HappeningService.Instance.SendClientHappeningCreateRequestAsync(new ClientHappeningCreateRequest(
                StartTime: DateTimeOffset.UtcNow.AddDays(2).ToUnixTimeMilliseconds(), Text: "Dorffest"))).PostId;
            await CommentService.Instance.SendClientCommentCreateRequestAsync(new ClientCommentCreateRequest(happening, "Wer bringt Kuchen?"));
            await Server.PostAsync("/grapevine/newsItem", new { text = "Neues aus Trulben", geoAreaId = Trulben });

            // The person reading chose their home, Trulben, and Hilst around it before; no other test posts there.
            var reader = await Server.SignUpAsync(Trulben);
            await GeoAreaService.Instance.SendChangeSelectedAreasEventAsync(new List<string> { Trulben, Hilst });
            using var host = new Host();
            await host.SignInAsync(reader);

            // The bar above the feed, whose lines keep their numbers.
            var search = await host.Line("[toolbar] Suchen");
            var offers = await host.Line("[button] Biete");
            // Newest first, 15 to a page: Hilst's post, the oldest in the chosen areas, comes with
            // the second page, and Otterberg's, outside them, not at all.
            foreach (var text in new[] { "Neues aus Trulben", "Dorffest", "Bank am Weiher", "Suche Leiter", "Biete Äpfel" })
                await host.Line(text);
            var last = int.Parse(await host.Line("Plausch aus Hilst"));
            Assert.Equal((last + 2).ToString(), await host.Line("[button] FeedAddButtonID"));

            host.Type("tap " + offers);
            await host.Line("=== Feed ===");
            // Only the offer: no older post of another type after it.
            var offer = int.Parse(await host.Line("Biete Äpfel"));
            Assert.Equal((offer + 2).ToString(), await host.Line("[button] FeedAddButtonID"));
            // An offer made meanwhile on another phone shows once the list is pulled down (the list
            // loads a page once each two seconds (Debouncer), and it loaded for the filter).
            await OfferService.Instance.SendClientOfferCreateRequestAsync(new ClientOfferCreateRequest(Text: "Biete Birnen"));
            await Task.Delay(2000);
            host.Type("pull");
            await host.Line("Biete Birnen");

            host.Type("tap " + search);
            await host.Type("[search", "Dorffest");
            // The first row under the search field, once the list has settled.
            while (await host.Line("| Dorffest |") != "5") { }
            host.Type("tap 5");
            await host.Line("=== (PostDetailPage) ===");
            await host.Tap("[tap] btn_feed_notliked_light.png");
            await host.Line("[tap] btn_feed_liked_light.png");
            await host.Tap("[button] Ich bin interessiert!");
            await host.Line("[button] Du bist interessiert!");
            await host.Line("| Wer bringt Kuchen? |");
            await host.Type("[editor Kommentar schreiben]", "Ich bringe Sahne mit!");
            await host.Tap("[button] Senden");
            await host.Line("| Ich bringe Sahne mit! |");

            await Server.Eventually(async () =>
            {
                var post = await new GrapevinepostApi().ReadSinglePostUsingGETAsync(happening);
                return post.Liked == true && post.Happening.Participated == true && post.CommentCount == 2;
            });
        }
    }
}
