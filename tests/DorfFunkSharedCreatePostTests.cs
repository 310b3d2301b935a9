using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedUI;
using DorfFunkShared.Services;
using DorfFunkShared.Shared;
using DorfFunkShared.UI.PagedFeedView;
using DorfFunkShared.UI.Post;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using Plugin.Media;
using RENLAVO.PlatformComponents.RestEventQueueing;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using SkiaSharp;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DorfFunkShared's post pages on the text screen: creating posts of each kind from "Meine Funks"
    /// (CreateOrEditPostPage), editing and deleting one, and one's own posts listed (MyPost).
    /// </summary>
    [Collection("Server")]
    public class DorfFunkSharedCreatePostTests
    {
        static DorfFunkSharedCreatePostTests()
        {
            IoC.Setup();
            IoC.Startup();
        }

        /// <summary>Taps the image button shown above a label (category buttons, the editor's photo button).</summary>
        private static async Task TapButtonAboveAsync(string label) =>
            await Phone.TapAsync(label, -1);

        private static async Task ShowMyPostsAsync()
        {
            await MainLoop.InvokeAsync(() => PopupNavigation.Instance.PopAllAsync(false));
            await Phone.ShowAsync(() => new MyPost());
            await Screen.Current.WaitFor("=== Ich ===");
        }

        /// <summary>
        /// Taps the add button of "Meine Funks" and picks the kind;
        /// the page takes one tap each two seconds and one send each three (Debouncer).
        /// </summary>
        private static async Task StartPostAsync(string kind)
        {
            await Screen.Current.WaitFor("[tap] Meine Funks");
            Debouncer.Reset();
            await Phone.TapAsync("[button] MyPostsAddButtonID");
            await Phone.TapAsync("[button] " + kind + "Button");
        }

        [Fact]
        public async Task APostOfEachKindIsCreatedFromMyPostsOneWithAPhotoAndADocument()
        {
            await Phone.StartAppAsync();
            await Server.SignUpAsync();
            var photo = Phone.WritePhoto();
            var document = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllText(document, "%PDF-1.4 Plan");
            await ShowMyPostsAsync();
            try
            {
                // Special posts ("Hilf mit") are left out: the server's features turn them off (the
                // page offers them only while it knows no features).
                var posts = new[] { ("Plausch", "Wer kommt mit?"), ("Biete", "Biete Äpfel"), ("Suche", "Suche Leiter"), ("Events", "Dorffest"), ("Sag's uns", "Bank am Weiher") };
                foreach (var (kind, text) in posts)
                {
                    await StartPostAsync(kind);
                    await Phone.TypeAsync("[editor", text);
                    if (kind == "Plausch")
                    {
                        CrossMedia.NextPhotoPath = photo;
                        await TapButtonAboveAsync("[tap] Exklusiv für");
                        await Screen.Current.Type((await Screen.Current.WaitFor("Foto auswählen")).ToString());
                        await Screen.Current.WaitFor("[tap] BackgroundOfAddedPicture");
                        FilePicker.NextPickedPaths = new[] { document };
                        await Phone.TapAsync("[tap] Dateianhänge");
                        await Phone.TapAsync("[button] Dateien hinzufügen");
                        await Screen.Current.WaitFor("[row] " + Path.GetFileName(document));
                        await Phone.TapAsync("[tap] Fertig");
                    }
                    await Phone.TapAsync("[tap] Senden");
                    // The list shows the post at once, but a reload of its first page that began
                    // before the server held the post may drop it again (a new person's first rows
                    // start that reload), so the server is asked, past the loading indicator.
                    await Server.Eventually(async () => (await new GrapevinepostApi().GetAllPostsPersonUsingGETAsync()).Content.Any(post => post.Text == text), 20);
                }
                Debouncer.Reset();
                await ShowMyPostsAsync();
                foreach (var (kind, text) in posts) await Screen.Current.WaitFor($"gerade · in {kind} | {text}");

                var own = (await PostService.Instance.FetchOwnClientPostPageAsync()).ContentList;
                Assert.Equal(new[] { "SUGGESTION", "HAPPENING", "SEEKING", "OFFER", "GOSSIP" }, own.Select(post => post.Type));
                Assert.Equal(posts.Select(post => post.Item2).Reverse(), own.Select(post => post.Text));
                var gossip = PostService.Instance.GetClientPost(own.Last().ID);
                using var uploaded = SKBitmap.Decode(await new HttpClient().GetByteArrayAsync(gossip.ImagesList.Single().Urls.Original));
                Assert.Equal((64, 48), (uploaded.Width, uploaded.Height));
                Assert.Equal(Path.GetFileName(document), gossip.AttachmentsList.Single().Title);
            }
            finally
            {
                File.Delete(photo);
                File.Delete(document);
            }
        }

        [Fact]
        public async Task AnOwnPostIsEditedAndItsEditPageClosesWhenItIsDeleted()
        {
            await Phone.StartAppAsync();
            await Server.SignUpAsync();
            var id = (await GossipService.Instance.SendClientGossipCreateRequestAsync(new ClientGossipCreateRequest("Flohmarkt am Samstag"))).PostId;
            await ShowMyPostsAsync();
            await Screen.Current.WaitFor("| Flohmarkt am Samstag |");
            // As the post's detail page opens it (its menu's "Bearbeiten").
            Task EditAsync() => MainLoop.InvokeAsync(() => Application.Current.MainPage.Navigation.PushPopupAsync(
                new CreateOrEditPostPage(new FeedItemViewModel(PostService.Instance.GetClientPost(id), null))));

            await EditAsync();
            // Text pasted into the middle past the limit is dropped, and the text as it was stays whole.
            await Phone.TypeAsync("[editor", "Flohmarkt " + new string('x', 600) + " am Samstag");
            Assert.Contains(Screen.Current.Lines, line => line.EndsWith("] Flohmarkt am Samstag", StringComparison.Ordinal));
            await Phone.TypeAsync("[editor", "Flohmarkt am Sonntag");
            await Phone.TapAsync("[tap] Fertig");
            await Screen.Current.WaitFor("| Flohmarkt am Sonntag |");
            // The change is shown at once and sent through the event queue.
            for (var i = 0; i < 50 && (await new GrapevinepostApi().ReadSinglePostUsingGETAsync(id)).Text != "Flohmarkt am Sonntag"; i++) await Task.Delay(100);
            Assert.Equal("Flohmarkt am Sonntag", (await new GrapevinepostApi().ReadSinglePostUsingGETAsync(id)).Text);

            Debouncer.Reset();
            await EditAsync();
            await Screen.Current.WaitFor("[tap] Fertig");
            // As the detail page's "Löschen" does.
            await EventQueue.Instance.QueueEventAsync(new ClientPostDeleteRequest(id));
            await Screen.Current.WaitFor("=== Ich ===");
            for (var i = 0; i < 50 && Screen.Current.Lines.Any(line => line.Contains("Flohmarkt")); i++) await Task.Delay(100);
            Assert.DoesNotContain(Screen.Current.Lines, line => line.Contains("Flohmarkt"));
            Assert.Equal(404, (await Assert.ThrowsAsync<ApiException>(() => new GrapevinepostApi().ReadSinglePostUsingGETAsync(id))).ErrorCode);

            // A post that is not stored here (a search result) opens for editing, without attachments.
            var found = (await new GrapevineposteventsApi().OnGossipCreateRequestUsingPOSTAsync(new ClientGossipCreateRequest("Nur gefunden"))).Post;
            await MainLoop.InvokeAsync(() => Application.Current.MainPage.Navigation.PushPopupAsync(new CreateOrEditPostPage(new FeedItemViewModel(found, null))));
            await Screen.Current.WaitFor("] Nur gefunden");
            await Screen.Current.WaitFor("[tap] Dateianhänge | Keine");
        }

        [Fact]
        public async Task MyPostsListsOnlyTheOwnPosts()
        {
            await Phone.StartAppAsync();
            await Server.SignUpAsync(firstName: "Berta");
            await GossipService.Instance.SendClientGossipCreateRequestAsync(new ClientGossipCreateRequest("Bertas Plausch"));
            await Server.SignUpAsync();
            await GossipService.Instance.SendClientGossipCreateRequestAsync(new ClientGossipCreateRequest("Annas Plausch"));
            await OfferService.Instance.SendClientOfferCreateRequestAsync(new ClientOfferCreateRequest(Text: "Annas Äpfel"));

            await ShowMyPostsAsync();

            await Screen.Current.WaitFor("Du | gerade · in Biete | Annas Äpfel |");
            Assert.Equal(new[] { "Annas Äpfel", "Annas Plausch" }, Screen.Current.Lines.Where(line => line.Contains(" · in ")).Select(line => line.Split(" | ")[2]));
        }
    }
}
