/*
 * Exercises the app's post services against the backend. Each test signs up a fresh person, acts
 * through the service singletons, and checks the result in two places: the local store, through
 * PostService, CommentService and DocumentService getters, and the server, through the generated
 * Swagger API clients. GossipAsync is the shared way to create a post, and OnServerAsync reads it
 * back from the server. Each Server.SignUpAsync switches the person the services act for, so
 * content made before a second sign-up belongs to the earlier person. Membership in the "Server"
 * xUnit collection keeps these tests from running in parallel with the other server tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Documents;
using DorfFunkShared.Services.Documents.Exchange;
using DorfFunkShared.Services.Documents.Exchange.API;
using DorfFunkShared.Services.HappeningParticipation.Exchange;
using DorfFunkShared.Shared;
using DorfFunkShared.Shared.Service.Model;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.Service.Person;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DorfFunkShared's post-side services (posts of each type, feed, comments, likes, flags, happening
    /// participation, documents, old content) as the app calls them, against stubs/Backend.
    /// </summary>
    [Collection("Server")]
    public class DorfFunkSharedPostTests
    {
        /// <summary>
        /// Geo area ids: posts name Eppenbrunn explicitly, and a person signed up with Otterberg
        /// posts where the feed test's later default sign-up must not see it.
        /// </summary>
        private const string Eppenbrunn = "c0a80001-0000-4000-8000-000000000011";
        private const string Otterberg = "c0a80001-0000-4000-8000-000000000021";

        /// <summary>
        /// Creates a gossip post and returns the post id from the server's answer; documents are
        /// temporary document item ids to attach, or null for none.
        /// </summary>
        private static async Task<string> GossipAsync(string text, List<string> documents = null) =>
            (await GossipService.Instance.SendClientGossipCreateRequestAsync(new ClientGossipCreateRequest(text)
                { TemporaryDocumentItemIds = documents })).PostId;

        /// <summary>
        /// Reads the post straight from the server, bypassing the local store, so asserts can
        /// compare the two; a post the server no longer has surfaces as an ApiException with code
        /// 404.
        /// </summary>
        private static Task<ClientPost> OnServerAsync(string id) => new GrapevinepostApi().ReadSinglePostUsingGETAsync(id);

        [Fact]
        public async Task FeedIsPagedPerTypeAndGeoArea()
        {
            // The Otterberg person's post is kept in elsewhere and must be missing from the next
            // person's feed.
            await Server.SignUpAsync(Otterberg);
            var elsewhere = await GossipAsync("Nicht in Eppenbrunn");
            await Server.SignUpAsync();
            var ids = new List<string>();
            // Three gossips created in order; sorted by CREATED, page 0 of size 2 holds ids[2]
            // then ids[1], and ids[0] falls on page 1.
            for (var i = 0; i < 3; i++) ids.Add(await GossipAsync("Plausch " + i));
            var offer = (await OfferService.Instance.SendClientOfferCreateRequestAsync(new ClientOfferCreateRequest(Text: "Biete Äpfel"))).PostId;
            // The news item is made directly on the server, with an explicit geoAreaId, rather
            // than through a service.
            await Server.PostAsync("/grapevine/newsItem", new { text = "Neues aus Eppenbrunn", geoAreaId = Eppenbrunn });

            var first = await PostService.Instance.FetchFeedClientPostPageAsync(ClientPost.PostTypeEnum.GOSSIP, PostSortType.CREATED, 0, 2);
            var second = await PostService.Instance.FetchFeedClientPostPageAsync(ClientPost.PostTypeEnum.GOSSIP, PostSortType.CREATED, 1, 2);
            Assert.Equal(new[] { ids[2], ids[1] }, first.ContentList.Select(p => p.ID));
            // Last is false on page 0 because page 1 still holds ids[0].
            Assert.Equal(false, first.Last);
            Assert.Contains(ids[0], second.ContentList.Select(p => p.ID));
            var offers = await PostService.Instance.FetchFeedClientPostPageAsync(ClientPost.PostTypeEnum.OFFER, PostSortType.CREATED, 0, 50);
            Assert.Contains(offer, offers.ContentList.Select(p => p.ID));
            // A typed fetch returns only posts of that type, checked on every entry.
            Assert.All(offers.ContentList, p => Assert.Equal(ClientPost.PostTypeEnum.OFFER, p.TypeEnumValue));
            var news = await PostService.Instance.FetchFeedClientPostPageAsync(ClientPost.PostTypeEnum.NEWS_ITEM, PostSortType.CREATED, 0, 50);
            Assert.Contains(news.ContentList, p => p.Text == "Neues aus Eppenbrunn" && p.GeoAreaId == Eppenbrunn);
            // A null type fetches all post types; the page size of 500 is large enough that the
            // Otterberg post would show if the area did not exclude it.
            var all = await PostService.Instance.FetchFeedClientPostPageAsync(null, PostSortType.CREATED, 0, 500);
            Assert.DoesNotContain(elsewhere, all.ContentList.Select(p => p.ID));

            // Each group's feed keeps its own paging window.
            foreach (var name in new[] { "Chor", "Lauftreff" })
            {
                // Each group gets one post made on the server. Fetching that group's feed must
                // record the post's server-side Created time as FirstTimestamp in the paging entry
                // keyed by FEED and the group id. With ?., a missing entry fails the assert as
                // null instead of throwing.
                var group = await Server.CreateGroupAsync(name, "PUBLIC");
                var post = (await Server.PostAsync("/grapevine/event/gossipCreateInGroupRequest", new { groupId = group, text = "Treffen " + name })).GetProperty("postId").GetString();
                await PostService.Instance.FetchNewClientPostsForGroupPagedAsync(group);
                Assert.Equal((await OnServerAsync(post)).Created, PostService.Instance.GetPagingInformation(PostPageType.FEED, group, null, PostSortType.CREATED)?.FirstTimestamp);
            }
        }

        [Fact]
        public async Task PostsOfEachTypeAreCreatedChangedAndDeleted()
        {
            await Server.SignUpAsync();
            // GetSuggestionCategories reads what was fetched, so the fetch comes first; First()
            // throws if the backend has no categories.
            await SuggestionService.Instance.FetchSuggestionCategoriesAsync();
            var category = SuggestionService.Instance.GetSuggestionCategories().First().Id;
            // Start time three days ahead in Unix milliseconds; it must come back unchanged from
            // the local store.
            var start = DateTimeOffset.UtcNow.AddDays(3).ToUnixTimeMilliseconds();
            // One post of each of the five types, keyed by type name so later loops can single out
            // the suggestion.
            var created = new Dictionary<string, string>
            {
                ["gossip"] = await GossipAsync("Plausch"),
                ["offer"] = (await OfferService.Instance.SendClientOfferCreateRequestAsync(new ClientOfferCreateRequest(Text: "Biete"))).PostId,
                ["seeking"] = (await SeekingService.Instance.SendClientSeekingCreateRequestAsync(new ClientSeekingCreateRequest(Text: "Suche"))).PostId,
                ["happening"] = (await HappeningService.Instance.SendClientHappeningCreateRequestAsync(new ClientHappeningCreateRequest(StartTime: start, Text: "Fest"))).PostId,
                ["suggestion"] = (await SuggestionService.Instance.SendClientSuggestionCreateRequestAsync(new ClientSuggestionCreateRequest { Text = "Bank am Weiher", SuggestionCategoryId = category })).PostId
            };
            Assert.Equal(start, PostService.Instance.GetClientPost(created["happening"]).Happening.StartTime);
            Assert.Equal(category, (await OnServerAsync(created["suggestion"])).Suggestion.SuggestionCategory.Id);

            // Each type has its own change request. Every text is given the same ", geändert"
            // suffix, so one loop can check all five locally and on the server.
            await GossipService.Instance.SendClientGossipChangeRequestAsync(new ClientGossipChangeRequest(created["gossip"], "Plausch, geändert"));
            await OfferService.Instance.SendClientOfferChangeRequestAsync(new ClientOfferChangeRequest(PostId: created["offer"], Text: "Biete, geändert"));
            await SeekingService.Instance.SendClientSeekingChangeRequestAsync(new ClientSeekingChangeRequest(PostId: created["seeking"], Text: "Suche, geändert"));
            await HappeningService.Instance.SendClientHappeningChangeRequestAsync(new ClientHappeningChangeRequest(PostId: created["happening"], Text: "Fest, geändert"));
            await SuggestionService.Instance.SendClientSuggestionChangeRequestAsync(new ClientSuggestionChangeRequest(PostId: created["suggestion"], Text: "Bank am Weiher, geändert"));
            foreach (var id in created.Values)
            {
                Assert.EndsWith(", geändert", PostService.Instance.GetClientPost(id).Text);
                Assert.EndsWith(", geändert", (await OnServerAsync(id)).Text);
            }

            // Suggestions are removed by a withdraw request with a reason; the other four go
            // through PostService's delete.
            await SuggestionService.Instance.SendClientSuggestionWithdrawRequestAsync(new ClientSuggestionWithdrawRequest { SuggestionId = created["suggestion"], Reason = "erledigt" });
            foreach (var id in created.Where(kv => kv.Key != "suggestion").Select(kv => kv.Value))
                await PostService.Instance.SendClientPostDeleteRequestAsync(new ClientPostDeleteRequest(id));
            // After withdraw and delete, all five must answer 404 from the server.
            foreach (var id in created.Values)
                Assert.Equal(404, (await Assert.ThrowsAsync<ApiException>(() => OnServerAsync(id))).ErrorCode);
            // Locally the gossip counts as removed if it is gone (null gives true) or still stored
            // but marked ToBeDeleted.
            Assert.True(PostService.Instance.GetClientPost(created["gossip"])?.ToBeDeleted ?? true);
        }

        [Fact]
        public async Task CommentsLikesAndFlagsReachTheServerAndTheStore()
        {
            await Server.SignUpAsync();
            var post = await GossipAsync("Wer kommt mit?");
            // The first comment is changed; a second is created and deleted, so after the fetch
            // only "Ich auch!" should remain.
            var comment = (await CommentService.Instance.SendClientCommentCreateRequestAsync(new ClientCommentCreateRequest(post, "Ich!"))).CommentId;
            await CommentService.Instance.SendClientCommentChangeRequestAsync(new ClientCommentChangeRequest { CommentId = comment, Text = "Ich auch!" });
            var second = (await CommentService.Instance.SendClientCommentCreateRequestAsync(new ClientCommentCreateRequest(post, "Weg damit"))).CommentId;
            await CommentService.Instance.SendClientCommentDeleteRequestAsync(new ClientCommentDeleteRequest { CommentId = second });
            await CommentService.Instance.FetchCommentsForPostAsync(post);
            // Comments the store keeps with Deleted set are filtered out before comparing texts.
            Assert.Equal(new[] { "Ich auch!" }, CommentService.Instance.GetClientCommentsForPost(post).Where(c => c.Deleted != true).Select(c => c.Text));
            Assert.Equal(1, (await OnServerAsync(post)).CommentCount);

            // Likes are queued events, not direct calls; ProcessQueueAsync sends them before the
            // asserts read the counts.
            await EventQueue.Instance.QueueEventAsync(new ClientLikePostRequest(post));
            await EventQueue.Instance.QueueEventAsync(new ClientLikeCommentRequest(comment));
            await EventQueue.Instance.ProcessQueueAsync();
            Assert.Equal(1, PostService.Instance.GetClientPost(post).LikeCount);
            Assert.True((await OnServerAsync(post)).Liked);
            Assert.Equal(1, CommentService.Instance.GetClientComment(comment).LikeCount);

            // Flagging sets the post's filter status enum and the comment's filter status string
            // to FLAGGED in the store.
            await PostService.Instance.FlagPostAsync(post, "unpassend");
            await CommentService.Instance.FlagCommentAsync(comment, "unpassend");
            Assert.Equal(ClientPost.FilterStatusEnum.FLAGGED, PostService.Instance.GetClientPost(post).FilterStatusEnumValue);
            Assert.Equal("FLAGGED", CommentService.Instance.GetClientComment(comment).FilterStatus);
        }

        [Fact]
        public async Task HappeningParticipationIsConfirmedAndRevoked()
        {
            await Server.SignUpAsync();
            var happening = (await HappeningService.Instance.SendClientHappeningCreateRequestAsync(new ClientHappeningCreateRequest(
                StartTime: DateTimeOffset.UtcNow.AddDays(1).ToUnixTimeMilliseconds(), Text: "Dorffest"))).PostId;

            // Confirming updates the stored happening at once: Participated is true and the count
            // is 1. The server's participant list must then hold only the own person.
            await HappeningService.Instance.SendClientHappeningParticipationConfirmRequestAsync(new ClientHappeningParticipationConfirmRequest(happening));
            Assert.True(PostService.Instance.GetClientPost(happening).Happening.Participated);
            Assert.Equal(1, PostService.Instance.GetClientPost(happening).Happening.ParticipantCount);
            var page = await new GrapevineHappeningApi().GetAllParticipantsByIdUsingGETAsync(happening, 20, 0);
            Assert.Equal(PersonService.Instance.GetOwnPersonFromDB().Id, page.Content.Single().Id);

            await HappeningService.Instance.SendClientHappeningParticipationRevokeRequestAsync(new ClientHappeningParticipationRevokeRequest(happening));
            Assert.False(PostService.Instance.GetClientPost(happening).Happening.Participated);
            // After the revoke the server may send no Content at all, so null is treated as an
            // empty list.
            Assert.Empty((await new GrapevineHappeningApi().GetAllParticipantsByIdUsingGETAsync(happening, 20, 0)).Content ?? new List<ClientPersonReference>());
        }

        [Fact]
        public async Task DocumentsAreUploadedAttachedAndDeleted()
        {
            await Server.SignUpAsync();
            // Uploads a small byte stream named as a PDF and returns the temporary item's id,
            // which is then kept locally.
            var temp = await DocumentService.Instance.UploadTemporaryDocumentItemAsync(new MemoryStream(Encoding.UTF8.GetBytes("%PDF-1.4 Plan")), "plan.pdf");
            Assert.NotNull(DocumentService.Instance.GetTemporaryDocumentItem(temp));
            var post = await GossipAsync("Mit Plan", new List<string> { temp });

            // The attachment id must agree in the local post, the server's post, and the documents
            // API.
            var attachment = PostService.Instance.GetClientPost(post).AttachmentsList.Single().Id;
            Assert.Equal(attachment, (await OnServerAsync(post)).Gossip.Attachments.Single().Id);
            Assert.Equal(attachment, (await new GrapevineDocumentsApi().GetDocumentItemByIdUsingGETAsync(attachment)).Id);

            // A second temporary item is never attached; deleting it removes it locally and makes
            // the server answer 404.
            var unused = await DocumentService.Instance.UploadTemporaryDocumentItemAsync(new MemoryStream(new byte[] { 1, 2, 3 }), "weg.pdf");
            await DocumentService.Instance.DeleteTemporaryDocumentItemAsync(unused);
            Assert.Null(DocumentService.Instance.GetTemporaryDocumentItem(unused));
            Assert.Equal(404, (await Assert.ThrowsAsync<ApiException>(() => new SharedDocumentApi().GetTemporaryDocumentItemUsingGETAsync(unused))).ErrorCode);
        }

        [Fact]
        public async Task TheAppsFirstStartOfTheDayRemovesOldPostsOfOthersAndKeepsRecentOnes()
        {
            await Server.SignUpAsync();
            var recent = await GossipAsync("Neu");
            // The recent own post is fetched so it sits in the store before the cleanup runs.
            await PostService.Instance.FetchClientPostAsync(recent);
            // A gossip 200 days old by a random creator, so another person's, is written only to
            // the local store.
            var old = DateTimeOffset.UtcNow.AddDays(-200).ToUnixTimeMilliseconds();
            var oldId = Guid.NewGuid().ToString();
            await PostService.Instance.PersistClientPostAsync(new ClientPost
            {
                Type = "GOSSIP",
                Gossip = new ClientGossip { Id = oldId, Text = "Alt", Created = old, LastModified = old, Creator = new ClientPersonReference { Id = Guid.NewGuid().ToString() } }
            });
            Assert.NotNull(PostService.Instance.GetClientPost(oldId));
            // Resetting the last deletion day to 0 makes the following OnStart count as the day's
            // first start, which runs the cleanup.
            DorfFunkShared.LocalSettings.LastContentDeletionDay = 0;

            await Phone.StartAppAsync();
            await MainLoop.InvokeAsync(() => new DFSharedAppHelper(Xamarin.Forms.Application.Current).OnStart());

            // The cleanup runs in the background, so the test polls until the old post is gone,
            // then checks that the recent one stayed.
            await Server.Eventually(() => Task.FromResult(PostService.Instance.GetClientPost(oldId) == null));
            Assert.NotNull(PostService.Instance.GetClientPost(recent));
        }
    }
}
