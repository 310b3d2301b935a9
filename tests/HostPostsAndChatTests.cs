using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Chat;
using DorfFunkShared.Services.Chat.Model;
using DorfFunkShared.Shared;
using IO.Swagger.Model;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Person;
using SkiaSharp;
using Xunit;

namespace Tests
{
    /// <summary>
    /// From the host's start: a person posts with a photo and a document, edits, finds and deletes
    /// the post; creates an event with its time and place; and chats on another person's post, who
    /// answers through the server.
    /// </summary>
    [Collection("Server")]
    public class HostPostsAndChatTests
    {
        static HostPostsAndChatTests()
        {
            IoC.Setup();
            IoC.Startup();
        }

        /// <summary>Answers the dialog on the screen with the choice holding the text.</summary>
        private static async Task AnswerAsync(Host host, string choice) => host.Type(await host.Line(choice));

        [Fact]
        public async Task APostWithAPhotoAndADocumentIsCreatedEditedFoundUnderOwnPostsAndDeleted()
        {
            var photo = Phone.WritePhoto();
            var document = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllText(document, "%PDF-1.4 Plan");
            using var host = new Host();
            try
            {
                await host.SignInAsync();
                await host.Tap("[tab] Ich");
                await host.Tap("[button] MyPostsAddButtonID");
                await host.Tap("[button] PlauschButton");
                await host.Type("[editor Von kurzen Fragen", "Wer kommt mit zum Weiher?");
                // The text's limit is the one the server's gossip feature gives.
                await host.Line("25 / 500");
                host.Type("photo " + photo);
                await host.Tap("[button] AddImageToPostButtonID");
                await AnswerAsync(host, "Foto auswählen");
                await host.Line("[tap] BackgroundOfAddedPicture");
                host.Type("file " + document);
                await host.Tap("[tap] Dateianhänge");
                await host.Tap("[button] Dateien hinzufügen");
                await host.Line("Anhänge (1/5)");
                await host.Tap("[tap] Fertig");
                await host.Tap("[tap] Senden");
                await host.Tap("Du | gerade · in Plausch | Wer kommt mit zum Weiher?");

                // The server keeps the photo and the document with the post.
                var post = (await PostService.Instance.FetchOwnClientPostPageAsync()).ContentList.Single();
                using (var uploaded = SKBitmap.Decode(await new HttpClient().GetByteArrayAsync(post.ImagesList.Single().Urls.Original)))
                    Assert.Equal((64, 48), (uploaded.Width, uploaded.Height));
                Assert.Equal(Path.GetFileName(document), post.AttachmentsList.Single().Title);

                await host.Line("=== (PostDetailPage) ===");
                await host.Line("[tap] " + Path.GetFileName(document));
                await host.Tap("[button] ic_more.png");
                await AnswerAsync(host, "Bearbeiten");
                await host.Type("[editor Von kurzen Fragen", "Wer kommt mit zum Badesee?");
                await host.Line("[tap] Dateianhänge | eine Datei");
                // The page takes one send each three seconds (Debouncer), the first one included.
                await Task.Delay(3000);
                await host.Tap("[tap] Fertig");
                await host.Line("Wer kommt mit zum Badesee?");
                await host.Line("editiert gerade");
                // The change goes out through the event queue; "Meine Funks" reloads from the
                // server on the way back, so a person who waits sees it there.
                await Server.Eventually(async () => (await PostService.Instance.FetchOwnClientPostPageAsync()).ContentList.Single().Text == "Wer kommt mit zum Badesee?");

                // Deleted from the feed, it is gone from "Meine Funks" too.
                host.Type("back");
                await host.Tap("[tab] Feed");
                await host.Tap("· in Plausch | Wer kommt mit zum Badesee?");
                await host.Tap("[button] ic_more.png");
                await AnswerAsync(host, "Löschen");
                await host.Line("=== alert: Funk löschen? ===");
                await AnswerAsync(host, "Löschen");
                await host.Line("=== Feed ===");
                // The list loads a page once each two seconds (Debouncer), and it loaded on the way back.
                await Task.Delay(2000);
                await host.Tap("[tab] Ich");
                await host.Line("Funkbereit!");
                Assert.Empty((await PostService.Instance.FetchOwnClientPostPageAsync()).ContentList);
            }
            finally
            {
                File.Delete(photo);
                File.Delete(document);
            }
        }

        [Fact]
        public async Task AnEventIsCreatedWithItsTimeAndPlace()
        {
            using var host = new Host();
            await host.SignInAsync();
            await host.Tap("[tab] Ich");
            await host.Tap("[button] MyPostsAddButtonID");
            await host.Tap("[button] EventsButton");
            await host.Type("[editor Du planst", "Flohmarkt im Dorf");
            await host.Tap("[tap] Datum");
            // The switch lets its row take the touch, which turns the event's times on.
            await host.Tap("[switch] on");
            await host.Tap("[tap] Fertig");
            await host.Tap("[tap] Ort | Keine Angabe");
            await host.Type("[entry (Optional)]", "Festwiese");
            foreach (var (label, value) in new[] { ("Straße", "Hauptstraße 1"), ("PLZ", "66957"), ("Stadt", "Eppenbrunn") })
                host.Type($"type {int.Parse(await host.Line(label)) + 1} {value}");
            await host.Tap("[tap] Fertig");
            await host.Tap("[tap] Senden");
            // The loading indicator goes by itself, and the event is listed with its place.
            await host.Tap("in Events | Flohmarkt im Dorf");
            await host.Line("=== (PostDetailPage) ===");
            await host.Line("Festwiese");
            Assert.False((await PostService.Instance.FetchOwnClientPostPageAsync()).ContentList.Single().Happening.AllDayEvent);
        }

        [Fact]
        public async Task AChatStartedOnAnothersPostShowsTheAnswerAndItsUnreadCount()
        {
            var bertaEmail = await Server.SignUpAsync(firstName: "Berta");
            var post = (await GossipService.Instance.SendClientGossipCreateRequestAsync(new ClientGossipCreateRequest("Wer leiht mir eine Schubkarre?"))).PostId;
            using var host = new Host();
            await host.SignInAsync();

            await host.Tap("[tap] Berta Muster | gerade · in Plausch · aus Eppenbrunn | Wer leiht mir eine Schubkarre?");
            await host.Tap("[button] Privat anfunken");
            await host.Line("=== (ChatPage) ===");
            await host.Line("Berta Muster");
            await host.Type("[editor Privat funken]", "Ich habe eine Leiter.");
            await host.Tap("[button] Senden");
            await host.Line("[row] Ich habe eine Leiter.");

            // Berta reads it: the server's push marks it read in the open chat.
            Assert.True(AuthManager.Instance.LoginEmailPassword(bertaEmail, Server.Password, null));
            await PersonService.Instance.FetchOwnPersonDataAsync();
            var chats = IoC.Resolve<IChatService>();
            await Server.Eventually(async () => { await chats.RefreshChatsAsync(); return (await chats.GetChatsAsync()).Any(); });
            var chat = (await chats.GetChatsAsync()).Single().Id;
            await chats.SetChatReadAsync(chat);
            await host.Line("[row] Gelesen | Ich habe eine Leiter.");
            // The header's menu (4) blocks Berta (the chat then says so) and unblocks her; its back
            // button (1) closes the chat.
            host.Type("tap 4");
            await host.Line("Funker*in blockieren");
            host.Type("Funker*in blockieren");
            await host.Line("=== alert: Berta Muster blockieren? ===");
            host.Type("Funker*in blockieren");
            await host.Line("Funks von dieser Person werden blockiert.");
            host.Type("tap 4");
            await host.Line("Nicht mehr blockieren");
            host.Type("Nicht mehr blockieren");
            await host.Line("=== alert: Berta Muster nicht mehr blockieren? ===");
            host.Type("OK");
            await host.Line("[row] Gelesen | Ich habe eine Leiter.");
            host.Type("tap 1");
            await host.Line("=== (PostDetailPage) ===");
            host.Type("back");
            await host.Line("=== Feed ===");

            // Berta answers: the server's push shows the answer over the feed, until it closes by itself.
            await chats.AddMessageAsync(chat, "Super, wann kann ich sie holen?");
            await host.Line("hat dir privat gefunkt: | \"Super, wann kann ich sie holen?\"");
            await host.Line("=== Feed ===");

            await host.Tap("[tab] Ich");
            await host.Tap("[tap] Private Funks");
            await host.Tap("[row] Berta Muster | Super, wann kann ich sie holen? | 1 ungelesen");
            await host.Line("[row] Super, wann kann ich sie holen?");
            // Her next answer comes into the open chat, which marks it read. The app starts fetching
            // the chat before it sends that read and decides on the push's popup (none in the open
            // chat) once it has the chat, so the chat is left once the server has the read.
            var sent = DateTime.Now;
            await chats.AddMessageAsync(chat, "Morgen?");
            await host.Line("[row] Morgen?");
            await Server.Eventually(async () => { await chats.RefreshChatAsync(chat); return (await chats.GetChatAsync(chat)).GetPartnerParticipant().ReadTimestamp >= sent; });
            host.Type("back");
            await host.Line("[row] Berta Muster | Morgen?\n");
            // The banner above the messages names the post the chat is about, and opens it.
            await host.Tap("[row] Berta Muster | Morgen?");
            await host.Tap("[row] Zu Bertas Funk von gerade | Wer leiht mir eine Schubkarre?");
            await host.Line("=== (PostDetailPage) ===");
        }
    }
}
