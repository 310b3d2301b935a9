using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedUI;
using DorfFunkShared.Environment;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Chat;
using DorfFunkShared.Services.Chat.Model;
using DorfFunkShared.Shared;
using IO.Swagger.Api;
using IO.Swagger.Model;
using Plugin.CurrentActivity;
using Plugin.Media;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.PlatformComponents.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DorfFunkShared's UI on the text screen, as a signed-up person uses it against stubs/Backend: the
    /// tabs the app's start shows, a post's detail with its comments, a chat, and the popup that
    /// announces a chat message.
    /// </summary>
    [Collection("Server")]
    public class DorfFunkSharedTabsTests
    {
        static DorfFunkSharedTabsTests()
        {
            IoC.Setup();
            IoC.Startup();
        }

        /// <summary>The app's start for a signed-in person: the version check, then the tabs.</summary>
        private static async Task ShowTabsAsync()
        {
            await Phone.StartAppAsync();
            await MainLoop.InvokeAsync(() => new DFSharedAppHelper(Application.Current).OnStart());
            await Screen.Current.WaitFor("[tab] Feed *", 20000);
        }

        /// <summary>Signs up a person who has accepted the legal texts, as onboarding ends; returns the person's id.</summary>
        private static async Task<string> SignUpAsync(string firstName = "Anna")
        {
            await Server.SignUpAsync(firstName: firstName);
            await Server.AcceptLegalTextsAsync();
            return PlatformComponentsSettings.PersonId;
        }

        /// <summary>
        /// Whether the person has read the chat up to its last message, as the open ChatPage marks it
        /// (in the background, through the event queue): it must be done before the next test's
        /// sign-up changes the person the queue sends for, or that person's queue waits behind a
        /// read request the server refuses.
        /// </summary>
        private static bool IsRead(ChatModel chat) =>
            chat.GetParticipantByPerson(PlatformComponentsSettings.PersonId).ReadTimestamp >= chat.LastMessage?.SentTimestamp;

        private static async Task<string> GossipAsync(string text) =>
            (await GossipService.Instance.SendClientGossipCreateRequestAsync(new ClientGossipCreateRequest(text))).PostId;

        [Fact]
        public async Task EachTabOpensItsPage()
        {
            await SignUpAsync();
            var post = await GossipAsync("Wer hat einen Anhänger?");
            SharedEnvironmentConstants.AppDownloadLink = "https://www.backend.example/mitfunken/";
            await ShowTabsAsync();

            await Screen.Current.WaitFor("Wer hat einen Anhänger?");
            foreach (var (tab, shown) in new[] { ("Ich", "Du | gerade · in Plausch | Wer hat einen Anhänger?"), ("Gruppen", "[tap] Meine Gruppen"), ("Mehr", "[row] Mein Profil"), ("Feed", "Wer hat einen Anhänger?") })
            {
                await Phone.TapAsync("[tab] " + tab);
                await Screen.Current.WaitFor("[tab] " + tab + " *");
                await Screen.Current.WaitFor(shown);
            }
            // The post deleted leaves the feed to be reloaded when the app comes back to the
            // front, which then shows a post made meanwhile on another phone.
            await PostService.Instance.SendClientPostDeleteRequestAsync(new ClientPostDeleteRequest { PostId = post });
            await Server.PostAsync("/grapevine/event/gossipCreateRequest", new { text = "Wer leiht mir eine Leiter?" });
            await Task.Delay(2000); // the list loads a page once each two seconds (Debouncer)
            await MainLoop.InvokeAsync(() =>
            {
                DorfFunkShared.Droid.SharedAndroidAppStateHandler.Instance.OnActivityPaused(null);
                DorfFunkShared.Droid.SharedAndroidAppStateHandler.Instance.OnActivityResumed(null);
            });
            await Screen.Current.WaitFor("Wer leiht mir eine Leiter?");

            // The More tab's invitation carries the app's download link, as the app's start sets it.
            await Phone.TapAsync("[tab] Mehr");
            await Phone.TapAsync("einladen");
            await Server.Eventually(() => Task.FromResult(Xamarin.Essentials.Share.Requests.LastOrDefault()?.Text.EndsWith(": https://www.backend.example/mitfunken/") == true));
        }

        [Fact]
        public async Task APostsDetailShowsItsCommentsTakesAnAnswerWithAPhotoAndALike()
        {
            await SignUpAsync("Autorin");
            var post = await GossipAsync("Wer kommt mit zum Weiher?");
            await CommentService.Instance.SendClientCommentCreateRequestAsync(new ClientCommentCreateRequest(post, "Ich komme!"));
            await SignUpAsync();
            await ShowTabsAsync();
            var photo = Phone.WritePhoto();

            await Phone.TapAsync("Wer kommt mit zum Weiher?");
            await Screen.Current.WaitFor("=== (PostDetailPage) ===");
            await Screen.Current.WaitFor("[row] Autorin Muster | · | gerade | Ich komme!");
            // An answer to another's comment names whom it answers while it is written.
            await Phone.TapAsync("[row] Autorin Muster | · | gerade | Ich komme!", 2);
            await Screen.Current.Type((await Screen.Current.WaitFor("Antworten")).ToString());
            await Screen.Current.WaitFor("Antwort an: Autorin Muster");
            CrossMedia.NextPhotoPath = photo;
            await Phone.TapAsync("[button] +");
            await Screen.Current.Type((await Screen.Current.WaitFor("Foto auswählen")).ToString());
            await Screen.Current.WaitFor("[tap] BackgroundOfAddedPicture");
            await Phone.TypeAsync("[editor Kommentar schreiben]", "Ich bringe Kuchen mit.");
            await Phone.TapAsync("[button] Senden");
            // The comment's photo comes back with the server's comment, below its author's picture,
            // and opens in the gallery.
            await Screen.Current.WaitFor("[row] Du | · | gerade | @Autorin Muster Ich bringe Kuchen mit.");
            await Phone.TapAsync("[row] Du | · | gerade | @Autorin Muster Ich bringe Kuchen mit.", 2);
            await Screen.Current.WaitFor("=== (GalleryPopupPage) ===");
            File.Delete(photo);
            await Phone.TapAsync("[tap] Zurück");
            await Phone.TapAsync("btn_feed_notliked");
            await Screen.Current.WaitFor("[tap] btn_feed_liked");
            await Server.Eventually(async () => (await new GrapevinepostApi().ReadSinglePostUsingGETAsync(post)).Liked == true);
        }

        [Fact]
        public async Task AHappeningsDetailTakesAParticipation()
        {
            await SignUpAsync("Veranstalterin");
            var happening = (await HappeningService.Instance.SendClientHappeningCreateRequestAsync(new ClientHappeningCreateRequest(
                StartTime: DateTimeOffset.UtcNow.AddDays(1).ToUnixTimeMilliseconds(), Text: "Dorffest am Samstag"))).PostId;
            await SignUpAsync();
            await ShowTabsAsync();

            await Phone.TapAsync("Dorffest am Samstag");
            await Screen.Current.WaitFor("=== (PostDetailPage) ===");
            await Phone.TapAsync("[button] Ich bin interessiert!");
            await Screen.Current.WaitFor("[button] Du bist interessiert!");
            await Screen.Current.WaitFor("Eine Person ist interessiert.");
            Assert.True((await new GrapevinepostApi().ReadSinglePostUsingGETAsync(happening)).Happening.Participated);
        }

        [Fact]
        public async Task AChatFromTheChatListTakesAMessage()
        {
            await SignUpAsync("Autorin");
            var post = await GossipAsync("Wer leiht mir eine Säge?");
            await SignUpAsync();
            await IoC.Resolve<IChatService>().AddMessageRegardingPostAsync(post, "Ich habe eine Säge.");
            await ShowTabsAsync();

            await Phone.TapAsync("[tab] Ich");
            await Phone.TapAsync("[tap] Private Funks");
            await Phone.TapAsync("[row] Autorin Muster | Ich habe eine Säge.");
            await Screen.Current.WaitFor("=== (ChatPage) ===");
            await Screen.Current.WaitFor("[row] Ich habe eine Säge.");
            await Phone.TypeAsync("[editor Privat funken]", "Bis morgen!");
            await Phone.TapAsync("[button] Senden");
            await Screen.Current.WaitFor("[row] Bis morgen!");
            var chats = IoC.Resolve<IChatService>();
            await Server.Eventually(async () => { await chats.RefreshChatsAsync(); return (await chats.GetChatsAsync()).Any(c => c.LastMessage?.Text == "Bis morgen!" && IsRead(c)); });
        }

        [Fact]
        public async Task AChatMessagePushShowsThePopupWhichOpensTheChat()
        {
            await SignUpAsync("Autorin");
            var authorEmail = PersonService.Instance.GetOwnPersonFromDB().Email;
            var post = await GossipAsync("Wer leiht mir eine Leiter?");
            var sender = await SignUpAsync("Fragende");
            var chats = IoC.Resolve<IChatService>();
            await chats.AddMessageRegardingPostAsync(post, "Ich habe eine.");
            var chat = await chats.GetChatForPostAsync(post);
            await Server.Eventually(async () => (await chats.GetMessagesAsync(chat.Id)).Count(m => !m.IsSending) == 2);
            var message = (await chats.GetMessagesAsync(chat.Id)).Single(m => !m.IsSending && !m.IsAutoGenerated).Id;
            Assert.True(AuthManager.Instance.LoginEmailPassword(authorEmail, Server.Password, null));
            await PersonService.Instance.FetchOwnPersonDataAsync();
            await ShowTabsAsync();

            new DorfFunk.Droid.Push.FcmMessagingService().OnMessageReceived(new Firebase.Messaging.RemoteMessage(new Dictionary<string, string>
            {
                ["eventName"] = "ClientChatMessageReceivedEvent",
                ["event"] = $"{{\"chatId\":\"{chat.Id}\",\"messageId\":\"{message}\",\"senderPersonId\":\"{sender}\"}}"
            }));
            await Screen.Current.WaitFor("=== (ProfileNotificationPopup) ===");
            await Phone.TapAsync("[tap] Fragende Muster. hat dir privat gefunkt: | \"Ich habe eine.\"");
            await Screen.Current.WaitFor("=== (ChatPage) ===");
            await Screen.Current.WaitFor("[row] Ich habe eine.");
            await Server.Eventually(async () => IsRead(await chats.GetChatAsync(chat.Id)));
        }
    }
}
