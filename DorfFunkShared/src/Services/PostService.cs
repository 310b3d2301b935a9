/*
 * Keeps the app's posts in the local Realm database in step with the server and serves filtered,
 * sorted views of them. Fetch methods call the generated API clients and hand the results to the
 * Persist methods. These upsert pages or posts inside Realm write transactions, record first and
 * last timestamps as paging information, and then raise the page, list or single-post events so
 * listeners re-read the store. Failures are logged and reported through the same events, carrying
 * a decoded error. Init must supply a group service before group gossip is checked for visibility.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IO.Swagger.Model;
using Realms;
using BaseComponents;
using DorfFunkShared.Shared.Service.Model;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using IO.Swagger.Api;
using IO.Swagger.Client;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Settings;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Organization.Exchange.Model;
using ClientPost = IO.Swagger.Model.ClientPost;
using DorfFunkShared.Services.Group.Model;

namespace DorfFunkShared.Services {
    /// <summary>
    /// One shared instance, reached through Instance. State that outlives a call lives in Realm,
    /// the group service and the text-size map.
    /// </summary>
    public class PostService : BaseService, Post.IPostService {

        /// <summary>
        /// Age limits in days. GetPostDayLimit hands out 30 for untyped requests and 100 for typed
        /// ones. GetMaximumPostDayLimit takes the largest of Default, New and Group, which is 100.
        /// RemoveOldClientPosts uses Default as its age cut-off.
        /// </summary>
        private const int PostLimitDaysNew = 30;
        private const int PostLimitDaysDefault = 100;
        /// <summary>
        /// Happenings and groups get 0, the same value LimitByTimestamp treats as no age filter
        /// when it is passed as days.
        /// </summary>
        private const int PostLimitDaysHappening = 0;
        private const int PostLimitDaysGroup = 0;

        private static PostService _instance;

        /// <summary>
        /// Created lazily on first access; Init and every caller of Instance work on this one
        /// object.
        /// </summary>
        public static PostService Instance => _instance ?? (_instance = new PostService());

        // Mend: this class reads the shared database as "Realm"; the other services name it
        // BaseDBInstance.RealmInstance.
        private static Realm Realm => BaseDBInstance.RealmInstance;

        /// <summary>
        /// Set only by Init and read only by IsSubscribedByCurrentUser, so Init must run before
        /// visibility is checked for a group gossip that reaches that check.
        /// </summary>
        private IGroupService _groupService;

        /// <summary>
        /// Maximum text length per post type. This class only reads it, in GetMaximumTextSize,
        /// which falls back to a default for any type without an entry.
        /// </summary>
        public Dictionary<ClientPost.PostTypeEnum, int> PostTypeToMaximumTextSizeDictionary { get; set; } = new Dictionary<ClientPost.PostTypeEnum, int>();

        private PostService() { }

        /// <summary>
        /// Stores the group service on the singleton, so it applies to every caller of Instance; a
        /// later call replaces the earlier service.
        /// </summary>
        public static void Init(IGroupService groupService) {
            Instance._groupService = groupService;
        }

        #region Network Updates

        /// <summary>
        /// Payload for ClientPostPageRetrievedEvent. One constructor reports a stored page; the
        /// other reports a failure, with Error set and IsLast left false. Both reject a negative
        /// page number.
        /// </summary>
        public class ClientPostPageRetrievedEventArgs : EventArgs {
            public ClientPost.PostTypeEnum? PostType { get; set; }
            public ErrorResponse Error { get; set; }
            public int Page { get; set; }
            public bool IsLast { get; set; }

            public PostPageType PostPageType { get; set; }

            /// <summary>
            /// Success case, raised by PersistClientPostPageAsync after the page is committed, with
            /// the page number and last-page flag taken from the server page.
            /// </summary>
            public ClientPostPageRetrievedEventArgs(ClientPost.PostTypeEnum? PostType = null, int Page = 0, bool IsLast = false, PostPageType postPageType = PostPageType.FEED) {
                this.PostType = PostType;
                if (Page < 0) {
                    throw new ArgumentOutOfRangeException(nameof(Page), "Page must be non negative");
                }
                this.Page = Page;
                this.IsLast = IsLast;
                this.PostPageType = postPageType;
            }

            /// <summary>
            /// Failure case, built in the catch blocks of the page fetches and of
            /// PersistClientPostPageAsync. It carries the page the caller asked for, so a listener
            /// can tell which request failed.
            /// </summary>
            public ClientPostPageRetrievedEventArgs(ErrorResponse error, ClientPost.PostTypeEnum? PostType = null, int Page = 0, PostPageType postPageType = PostPageType.FEED) {
                this.PostType = PostType;
                this.Error = error;
                this.Page = Page;
                if (Page < 0) {
                    throw new ArgumentOutOfRangeException(nameof(Page), "Page must be non negative");
                }
                this.PostPageType = postPageType;
            }
        }
        public event EventHandler<ClientPostPageRetrievedEventArgs> ClientPostPageRetrievedEvent;

        /// <summary>
        /// Payload for ClientPostsRetrievedEvent, used by the list-based fetches,
        /// PersistClientPostsAsync and TriggerClientPostsRetrieved. The error constructor leaves
        /// IsLast false.
        /// </summary>
        public class ClientPostsRetrievedEventArgs : EventArgs {
            public ClientPost.PostTypeEnum? PostType { get; set; }
            public ErrorResponse Error { get; set; }
            public bool IsLast { get; set; }
            public ClientPostsRetrievedEventArgs(ClientPost.PostTypeEnum? PostType = null, bool IsLast = false) {
                this.PostType = PostType;
                this.IsLast = IsLast;
            }

            public ClientPostsRetrievedEventArgs(ErrorResponse error, ClientPost.PostTypeEnum? PostType = null) {
                this.PostType = PostType;
                this.Error = error;
            }
        }
        public event EventHandler<ClientPostsRetrievedEventArgs> ClientPostsRetrievedEvent;

        /// <summary>
        /// Payload for ClientPostRetrievedEvent, which names one post after it was stored, changed
        /// locally or failed to load. An empty or null id throws, so every raised event names a
        /// post.
        /// </summary>
        public class ClientPostRetrievedEventArgs : EventArgs {
            public ErrorResponse Error { get; set; }
            public string ID { get; set; }
            /// <summary>
            /// Chains to the error constructor with a null error, which marks success.
            /// </summary>
            public ClientPostRetrievedEventArgs(string clientPostId) : this(null, clientPostId) { }

            public ClientPostRetrievedEventArgs(ErrorResponse errorResponse, string clientPostId) {
                this.Error = errorResponse;
                if (string.IsNullOrEmpty(clientPostId)) {
                    throw new ArgumentException("client post id is empty or null", nameof(clientPostId));
                }
                this.ID = clientPostId;
            }
        }
        public event EventHandler<ClientPostRetrievedEventArgs> ClientPostRetrievedEvent;

        /// <summary>
        /// Payload for ClientPostDeletedEvent. DeleteClientPost passes its own isLocal flag through
        /// unchanged.
        /// </summary>
        public class ClientPostDeletedEventArgs : EventArgs {
            public string ID { get; set; }
            public ClientPost.PostTypeEnum? PostType { get; set; }
            public bool IsLocal { get; set; }
            public ClientPostDeletedEventArgs(string clientPostId, ClientPost.PostTypeEnum postType, bool isLocal = true) {
                if (string.IsNullOrEmpty(clientPostId)) {
                    throw new ArgumentException("client post id is empty or null", nameof(clientPostId));
                }
                this.ID = clientPostId;
                this.PostType = postType;
                this.IsLocal = isLocal;
            }
        }
        public event EventHandler<ClientPostDeletedEventArgs> ClientPostDeletedEvent;

        /// <summary>
        /// Raised by DeleteAllClientPosts after the wipe, with empty arguments.
        /// </summary>
        public event EventHandler AllClientPostsDeletedEvent;

        #endregion
  
        /// <summary>
        /// Builds a group gossip creation request and passes it to the event queue instead of
        /// calling the API. Nothing is stored locally and the login state is not checked here. The
        /// id sequences are copied into new lists, so a null sequence throws ArgumentNullException
        /// before anything is queued.
        /// </summary>
        public Task CreateGossipInGroupAsync(string groupId, string text,
            IEnumerable<string> temporaryMediaItemIds,
            IEnumerable<string> temporaryDocumentItemIds, bool hiddenForOtherHomeAreas,
            GPSLocation location = null) {
            var request = new ClientGossipCreateInGroupRequest(location, groupId, hiddenForOtherHomeAreas,
                new List<string>(temporaryMediaItemIds), new List<string>(temporaryDocumentItemIds), text);
            return EventQueue.Instance.ForceQueueEventAsync(request);
        }

        /// <summary>
        /// Loads one page of the geo-area feed, stores it and returns the stored copy. Every filter
        /// value goes into both the request and the stored page's key, so each combination of post
        /// type, sort type and tag lists is cached separately. Logged-out callers get null and no
        /// event. Any failure, including a null page from the server, is logged, reported with the
        /// requested page, and returns null.
        /// </summary>
        public async Task<NewClientPostPage> FetchFeedClientPostPageAsync(ClientPost.PostTypeEnum? postType = null, PostSortType sortType = PostSortType.ACTIVITY, int page = 0,
            int count = 15, long? startTime = null, List<ClientOrganization.OrganizationTagsEnum> requiredOrganizationTags = null, List<ClientOrganization.OrganizationTagsEnum> forbiddenOrganizationTags = null) {
            if (!AuthManager.Instance.IsLoggedIn) { return null; }
            IGrapevinePostGeoAreaApi grapevinePostGeoAreaApi = new GrapevinePostGeoAreaApi();
            try {
                // Enums are sent as their names, and a null post type or tag list means no filter.
                // ConfigureAwait(true) resumes on the caller's context before the Realm work that
                // follows.
                var fetchedPostPage = (await grapevinePostGeoAreaApi.GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETAsyncWithHttpInfo(page: page, size: count, postType: postType?.ToString(), sortType: sortType.ToGrapevinePostSortType(), startTime: startTime, requiredOrgTags: requiredOrganizationTags?.Select(t => t.ToString()).ToList(), forbOrgTags: forbiddenOrganizationTags?.Select(t => t.ToString()).ToList()).ConfigureAwait(true)).Data;
                Logger.Debug("[PostService.FetchFeedClientPostPageAsync] Posts fetched: " + fetchedPostPage.Size);
                Logger.Trace("Data: " + fetchedPostPage);
                // PersistClientPostPageAsync catches its own errors, so a failed write does not
                // reach the catch below. It raises its own error event, and the lookup at the end
                // then returns whatever is stored under the key, or null.
                await PersistClientPostPageAsync(fetchedPostPage, PostPageType.FEED, postType, sortType, requiredOrganizationTags, forbiddenOrganizationTags).ConfigureAwait(true);
                // Loading page 0 starts the list over: pages numbered 1 and above with the same
                // post type, sort type and tags are removed. Example: with pages 0, 1 and 2
                // cached, refetching page 0 leaves only the new page 0.
                if (page == 0) {
                    // keep only the first page
                    RemoveOldClientPostPages(1, PostPageType.FEED, postType, sortType,
                        requiredOrganizationTags, forbiddenOrganizationTags);
                }
                // Reads the page back from Realm rather than returning the fetched object, so the
                // caller gets the stored copy that was just written.
                return GetClientPostPage(page, PostPageType.FEED, postType, sortType, requiredOrganizationTags, forbiddenOrganizationTags);
            } catch (Exception ex) {
                Logger.Error("[PostService.FetchFeedClientPostPage] Exception: " + ex.Message, ex);
                // The page the caller asked for, not one reported by the server, goes into the
                // error event.
                ClientPostPageRetrievedEvent?.InvokeSafely(this,
                    new ClientPostPageRetrievedEventArgs(decodeException(ex), postType, page, PostPageType.FEED));
                return null;
            }
        }

        /// <summary>
        /// Same flow as FetchFeedClientPostPageAsync, but the posts come from the groups the user
        /// belongs to and no organization tags are used. The page is stored as FEED with the same
        /// page type, number, post type and sort type that the geo-area feed uses without tags.
        /// Loading page 0 clears later pages under those same arguments.
        /// </summary>
        public async Task<NewClientPostPage> FetchGroupsFeedClientPostPageAsync(ClientPost.PostTypeEnum? postType = null, PostSortType sortType = PostSortType.ACTIVITY, int page = 0, int count = 15, long? startTime = null) {
            if (!AuthManager.Instance.IsLoggedIn) { return null; }
            IGrapevineGroupApi grapevinePostGroupApi = new GrapevineGroupApi();
            try {
                var fetchedPostPage = (await grapevinePostGroupApi.GetAllPostsByMemberGroupsUsingGETAsyncWithHttpInfo(page: page, size: count, postType: postType?.ToString(), sortType: sortType.ToGrapevinePostSortType(), startTime: startTime).ConfigureAwait(true)).Data;
                Logger.Debug("[PostService.FetchGroupsFeedClientPostPageAsync] Posts fetched: " + fetchedPostPage.Size);
                Logger.Trace("Data: " + fetchedPostPage);
                await PersistClientPostPageAsync(fetchedPostPage, PostPageType.FEED, postType, sortType).ConfigureAwait(true);
                if (page == 0) {
                    // keep only the first page
                    RemoveOldClientPostPages(1, PostPageType.FEED, postType, sortType);
                }

                // Looks the page up directly with NewClientPostPage.BuildId, passing no tag lists.
                return Realm.Find<NewClientPostPage>(NewClientPostPage.BuildId(PostPageType.FEED, page, postType, sortType));
            } catch (Exception ex) {
                Logger.Error("[PostService.FetchGroupsFeedClientPostPageAsync] Exception: " + ex.Message, ex);
                ClientPostPageRetrievedEvent?.InvokeSafely(this,
                    new ClientPostPageRetrievedEventArgs(decodeException(ex), postType, page, PostPageType.FEED));
                return null;
            }
        }

        /// <summary>
        /// Fetches ClientPostPage for Own Posts with paging
        /// </summary>
        /// <param name="postType">Posttype filter, if filter is null all postTypes are requested</param>
        /// <param name="page">The pagenumber to be fetched. Start with 0</param>
        /// <param name="count">Amount of items on a page. Badest practice.</param>
        /// <returns>Task<NewClientPostPage></returns>
        public async Task<NewClientPostPage> FetchOwnClientPostPageAsync(ClientPost.PostTypeEnum? postType = null, int page = 0, int count = 15) {
            // Returns null without an event when logged out. Unlike the feed fetches, no sort type
            // is sent or stored, and loading page 0 does not clear later OWN pages.
            if (!AuthManager.Instance.IsLoggedIn) { return null; }
            GrapevinepostApi grapevinePostApi = new GrapevinepostApi();
            try {
                var fetchedPostPage = 
                    (await grapevinePostApi.GetAllPostsPersonUsingGETAsyncWithHttpInfo(
                        postType: postType?.ToString(), page: page, size: count)).Data;
                Logger.Debug("[PostService.FetchOwnClientPostPage] Posts fetched: " + fetchedPostPage.Size);
                Logger.Trace("Data: " + fetchedPostPage);
                // Stored as an OWN page keyed by page number and post type; the return value is
                // read back under the same key.
                await PersistClientPostPageAsync(fetchedPostPage, PostPageType.OWN, postType).ConfigureAwait(true);
                return Realm.Find<NewClientPostPage>(NewClientPostPage.BuildId(PostPageType.OWN, page, postType));
            } catch (Exception ex) {
                Logger.Error("[PostService.FetchOwnClientPostPage] Exception: " + ex.Message, ex);
                ClientPostPageRetrievedEvent?.InvokeSafely(this,
                    new ClientPostPageRetrievedEventArgs(decodeException(ex), postType, page, PostPageType.OWN));
                return null;
            }
        }

        /// <summary>
        /// Fetches ClientPostPage for Participated Posts with paging
        /// </summary>
        /// <param name="postType">Posttype filter, if filter is null all postTypes are requested</param>
        /// <param name="page">The pagenumber to be fetched. Start with 0</param>
        /// <param name="count">Amount of items on a page. Badest practice.</param>
        /// <returns>Task<NewClientPostPage></returns>
        public async Task<NewClientPostPage> FetchParticipatedClientPostPageAsync(ClientPost.PostTypeEnum? postType = null, int page = 0, int count = 15) {
            // Same as FetchOwnClientPostPageAsync, but for posts the person took part in. postType
            // is not sent to the server; it only goes into the stored page key and the events, so
            // a typed call stores the unfiltered server page under a typed key.
            if (!AuthManager.Instance.IsLoggedIn) { return null; }
            GrapevinepostApi grapevinePostApi = new GrapevinepostApi();
            try {
                var fetchedPostPage =
                    (await grapevinePostApi.GetAllPostsWithActivitiesFromPersonUsingGETAsyncWithHttpInfo(page: page,
                        size: count)).Data;
                Logger.Debug("[PostService.FetchParticipatedClientPostPage] Posts fetched: " + fetchedPostPage.Size);
                Logger.Trace("Data: " + fetchedPostPage);
                await PersistClientPostPageAsync(fetchedPostPage, PostPageType.PARTICIPATED, postType)
                    .ConfigureAwait(true);
                // Read back under the PARTICIPATED key, which RemoveOldClientPosts also scans to
                // spare these posts.
                return Realm.Find<NewClientPostPage>(NewClientPostPage.BuildId(PostPageType.PARTICIPATED, page,
                    postType));
            } catch (Exception ex) {
                Logger.Error("[PostService.FetchParticipatedClientPostPage] Exception: " + ex.Message, ex);
                ClientPostPageRetrievedEvent?.InvokeSafely(this,
                    new ClientPostPageRetrievedEventArgs(decodeException(ex), postType, page,
                        PostPageType.PARTICIPATED));
                return null;
            }
        }

        /// <summary>
        /// Fetches posts newer than the feed's stored window in one large request and stores them
        /// as loose posts rather than as a page. Happenings sorted by event date are handed to
        /// HappeningService with a fixed count of 100, and everything below is skipped.
        /// </summary>
        [Obsolete("use new paged requests")]
        public async Task FetchNewClientPostsPagedAsync(ClientPost.PostTypeEnum? postType = null, int count = 1000, PostSortType sortType = PostSortType.CREATED) {
            if (!AuthManager.Instance.IsLoggedIn) { return; }
            if (sortType == PostSortType.EVENTDATE && postType == ClientPost.PostTypeEnum.HAPPENING) {
                await HappeningService.Instance.FetchCurrentHappeningsWithEventSortingPagedAsync(100).ConfigureAwait(true);
                return;
            }

            // Without stored paging information, the request starts seven days back. With it, the
            // window begins at the stored FirstTimestamp of the feed key that has no group.
            var firstTimestamp = DateTimeUtils.toUtcMillis(DateTime.Now.AddDays(-7));
            var pagingInformation = GetPagingInformation(PostPageType.FEED, null, postType, sortType);
            if (pagingInformation != null) {
                firstTimestamp = pagingInformation.FirstTimestamp;
            }
            // Clamps the start to no earlier than GetMaximumPostDayLimit. Example: a stored first
            // timestamp from 200 days ago is raised to today's midnight minus 100 days, while one
            // from yesterday is kept.
            firstTimestamp = Math.Max(firstTimestamp, DateTimeUtils.toUtcMillis(GetMaximumPostDayLimit()));
            IGrapevinePostGeoAreaApi grapevinePostGeoAreaApi = new GrapevinePostGeoAreaApi();
            try {
                // Asks for page 0 with up to count posts, from the start time onward, sorted by
                // the requested sort type.
                var newPostPage = (await grapevinePostGeoAreaApi.GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETAsyncWithHttpInfo(postType: postType?.ToString(), page: 0, size: count, startTime: firstTimestamp, sortType: sortType.ToGrapevinePostSortType()).ConfigureAwait(true)).Data;
                var posts = newPostPage?.Content?.ToList();
                // Both the page data and its content must be present; otherwise nothing is stored
                // and no event is raised. Paging information is updated before the posts are
                // persisted, so it is already current when ClientPostsRetrievedEvent fires.
                if (newPostPage?.Data != null && posts != null) {
                    Logger.Debug("[PostService.FetchNewClientPosts] Posts fetched: " + posts.Count);
                    Logger.Trace("Data: " + posts);
                    await UpdatePagingInformationAsync(newPostPage.Data, PostPageType.FEED, null, postType, sortType).ConfigureAwait(true);
                    await PersistClientPostsAsync(posts, postType).ConfigureAwait(true);
                }
            } catch (Exception ex) {
                Logger.Error("[PostService.FetchNewClientPosts] Exception: " + ex.Message, ex);
                ClientPostsRetrievedEvent?.InvokeSafely(this,
                    new ClientPostsRetrievedEventArgs(decodeException(ex), postType));
            }
        }

        /// <summary>
        /// Group variant of FetchNewClientPostsPagedAsync. A blank group id throws before the login
        /// check. Paging information is read and written under the group id. The start time is not
        /// clamped to GetMaximumPostDayLimit, so a stored FirstTimestamp of any age is used as is.
        /// </summary>
        public async Task FetchNewClientPostsForGroupPagedAsync(string groupId, ClientPost.PostTypeEnum? postType = null, int count = 1000, PostSortType sortType = PostSortType.CREATED) {
            if (string.IsNullOrWhiteSpace(groupId)) {   throw new ArgumentNullException(nameof(groupId)); }
            if (!AuthManager.Instance.IsLoggedIn) { return; }

            if (sortType == PostSortType.EVENTDATE && postType == ClientPost.PostTypeEnum.HAPPENING) {
                await HappeningService.Instance.FetchCurrentHappeningsWithEventSortingPagedAsync(100).ConfigureAwait(true);
                return;
            }

            var firstTimestamp = DateTimeUtils.toUtcMillis(DateTime.Now.AddDays(-7));
            var pagingInformation = GetPagingInformation(PostPageType.FEED, groupId, postType, sortType);
            if (pagingInformation != null) {
                firstTimestamp = pagingInformation.FirstTimestamp;
            }
            IGrapevineGroupApi grapevineGroupApi = new GrapevineGroupApi();
            try {
                var newPostPage = (await grapevineGroupApi.GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETAsyncWithHttpInfo(groupId: groupId, postType: postType?.ToString(), size: count, startTime: firstTimestamp, sortType: sortType.ToGrapevinePostSortType()).ConfigureAwait(true)).Data;
                var posts = newPostPage?.Content?.ToList();
                if (newPostPage?.Data != null && posts != null) {
                    Logger.Debug("Posts fetched: " + posts.Count);
                    Logger.Trace("Data: " + posts);
                    await UpdatePagingInformationAsync(newPostPage.Data, PostPageType.FEED, groupId, postType, sortType).ConfigureAwait(true);
                    await PersistClientPostsAsync(posts, postType).ConfigureAwait(true);
                }
            } catch (Exception ex) {
                Logger.Error("Exception: " + ex.Message, ex);
                ClientPostsRetrievedEvent?.InvokeSafely(this,
                    new ClientPostsRetrievedEventArgs(decodeException(ex), postType));
            }
        }

        /// <summary>
        /// Loads posts older than the stored window. The request ends at the stored LastTimestamp,
        /// or now when nothing is stored, and starts at GetMaximumPostDayLimit. Event-date
        /// happenings go to HappeningService's future-happenings fetch with the caller's count.
        /// </summary>
        [Obsolete("use new paged requests")]
        public async Task FetchOlderClientPostsPagedAsync(ClientPost.PostTypeEnum? postType = null, int count = 20, PostSortType sortType = PostSortType.CREATED) {
            if (!AuthManager.Instance.IsLoggedIn) { return; }

            if (sortType == PostSortType.EVENTDATE && postType == ClientPost.PostTypeEnum.HAPPENING) {
                await HappeningService.Instance.FetchFutureHappeningsWithEventSortingPagedAsync(count).ConfigureAwait(true);
                return;
            }

            var lastTimestamp = DateTimeUtils.toUtcMillis(DateTime.Now);
            var pagingInformation = GetPagingInformation(PostPageType.FEED, null, postType, sortType);
            if (pagingInformation != null) {
                lastTimestamp = pagingInformation.LastTimestamp;
            }
            //limit by eternal minimum
            var minimumTimestamp = DateTimeUtils.toUtcMillis(GetMaximumPostDayLimit());
            // When the stored last timestamp is already older than the 100-day floor, nothing is
            // left to load, and the method returns without an event.
            if (minimumTimestamp > lastTimestamp) {
                return;
            }

            IGrapevinePostGeoAreaApi grapevinePostGeoAreaApi = new GrapevinePostGeoAreaApi();
            try {
                // Both ends are sent, so the page holds up to count posts between the floor and
                // the stored boundary.
                var olderPostPage = (await grapevinePostGeoAreaApi.GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETAsyncWithHttpInfo(postType: postType?.ToString(), size: count, endTime: lastTimestamp, page: 0, sortType: sortType.ToGrapevinePostSortType(), startTime: minimumTimestamp).ConfigureAwait(true)).Data;
                var posts = olderPostPage?.Content?.ToList();
                if (olderPostPage?.Data != null && posts != null) {
                    Logger.Debug("[PostService.FetchOlderClientPosts] Posts fetched: " + posts.Count);
                    Logger.Trace("Data: " + posts);
                    await UpdatePagingInformationAsync(olderPostPage.Data, PostPageType.FEED, null, postType, sortType).ConfigureAwait(true);
                    // The server page's Last flag, false when absent, is passed on so listeners
                    // learn whether older posts remain.
                    await PersistClientPostsAsync(posts, postType, olderPostPage.Data.Last.GetValueOrDefault()).ConfigureAwait(true);
                }
            } catch (Exception ex) {
                Logger.Error("[PostService.FetchOlderClientPosts] Exception: " + ex.Message, ex);
                ClientPostsRetrievedEvent?.InvokeSafely(this,
                    new ClientPostsRetrievedEventArgs(decodeException(ex), postType));
            }
        }

        /// <summary>
        /// Reloads the most recent posts, with a window running from GetMaximumPostDayLimit to now.
        /// Stored paging information is ignored for the request, though the response still updates
        /// it.
        /// </summary>
        [Obsolete("use new paged requests")]
        public async Task FetchRecentClientPostsPagedAsync(ClientPost.PostTypeEnum? postType = null, int count = 20, PostSortType sortType = PostSortType.CREATED) {
            if (!AuthManager.Instance.IsLoggedIn) { return; }

            if (sortType == PostSortType.EVENTDATE && postType == ClientPost.PostTypeEnum.HAPPENING) {
                await HappeningService.Instance.FetchRecentHappeningsWithEventSortingPagedAsync(count).ConfigureAwait(true);
                return;
            }
            var now = DateTimeUtils.toUtcMillis(DateTime.Now);
            var lastTimestamp = now;

            //limit by eternal minimum
            var minimumTimestamp = DateTimeUtils.toUtcMillis(GetMaximumPostDayLimit());
            if (minimumTimestamp > lastTimestamp) {
                return;
            }

            IGrapevinePostGeoAreaApi grapevinePostGeoAreaApi = new GrapevinePostGeoAreaApi();
            try {
                var recentPostPage = (await grapevinePostGeoAreaApi.GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETAsyncWithHttpInfo(postType: postType?.ToString(), size: count, endTime: now, page: 0, sortType: sortType.ToGrapevinePostSortType(), startTime: minimumTimestamp).ConfigureAwait(true)).Data;
                var posts = recentPostPage?.Content?.ToList();
                if (recentPostPage?.Data != null && posts != null) {
                    Logger.Debug("[PostService.FetchRecentClientPostsPaged] Fetched posts: " + posts.Count);
                    Logger.Trace("Data: " + posts);
                    await UpdatePagingInformationAsync(recentPostPage.Data, PostPageType.FEED, null, postType, sortType).ConfigureAwait(true);
                    await PersistClientPostsAsync(posts, postType, recentPostPage.Data.Last.GetValueOrDefault()).ConfigureAwait(true);
                }
            } catch (Exception ex) {
                Logger.Error("[PostService.FetchRecentClientPostsPaged] Exception: " + ex.Message, ex);
                ClientPostsRetrievedEvent?.InvokeSafely(this,
                    new ClientPostsRetrievedEventArgs(decodeException(ex), postType));
            }
        }

        /// <summary>
        /// Group variant of FetchRecentClientPostsPagedAsync, with no event-date happening branch
        /// and no start time; only the end time, now, bounds the request. groupId is passed
        /// positionally and is not checked for blank values.
        /// </summary>
        [Obsolete("use new paged requests")]
        public async Task FetchRecentClientPostsForGroupPagedAsync(string groupId, ClientPost.PostTypeEnum? postType = null, int count = 20, PostSortType sortType = PostSortType.CREATED) {
            if (!AuthManager.Instance.IsLoggedIn) { return; }
            var now = DateTimeUtils.toUtcMillis(DateTime.Now);
            
            IGrapevineGroupApi grapevineGroupApi = new GrapevineGroupApi();
            try {
                var recentPostPage = (await grapevineGroupApi.GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETAsyncWithHttpInfo(groupId, postType: postType?.ToString(), size: count, endTime: now, sortType: sortType.ToGrapevinePostSortType()).ConfigureAwait(true)).Data;
                var posts = recentPostPage?.Content?.ToList();
                if (recentPostPage?.Data != null && posts != null) {
                    Logger.Debug("[PostService.FetchRecentClientPostsForGroupPagedAsync] Fetched posts: " + posts.Count);
                    Logger.Trace("Data: " + posts);

                    await UpdatePagingInformationAsync(recentPostPage.Data, PostPageType.FEED, groupId, postType, sortType).ConfigureAwait(true);
                    await PersistClientPostsAsync(posts, postType, recentPostPage.Data.Last.GetValueOrDefault()).ConfigureAwait(true);
                }
            } catch (Exception ex) {
                Logger.Error("[PostService.FetchRecentClientPostsForGroupPagedAsync] Exception: " + ex.Message, ex);
                ClientPostsRetrievedEvent?.InvokeSafely(this,
                    new ClientPostsRetrievedEventArgs(decodeException(ex), postType));
            }
        }

        /// <summary>
        /// Reloads one post and stores it. An empty id throws ArgumentOutOfRangeException. Ids that
        /// TemporaryIdManager reports as temporary are not requested, and logged-out callers return
        /// without an event.
        /// </summary>
        public async Task FetchClientPostAsync(string clientPostId) {
            if (string.IsNullOrEmpty(clientPostId)) {
                throw new ArgumentOutOfRangeException(nameof(clientPostId));
            }

            if (TemporaryIdManager.Instance.IsTemporaryId(clientPostId)) {
                return;
            }

            if (!AuthManager.Instance.IsLoggedIn) { return; }
            GrapevinepostApi grapevinePostApi = new GrapevinepostApi();
            try {
                // The fetched post goes through PersistClientPostAsync, which raises
                // ClientPostRetrievedEvent itself.
                var fetchedPost = (await grapevinePostApi.ReadSinglePostUsingGETAsyncWithHttpInfo(clientPostId)).Data;
                Logger.Debug("[PostService.FetchClientPost] Post id: " + clientPostId);
                Logger.Trace("Data: " + fetchedPost);
                await PersistClientPostAsync(fetchedPost).ConfigureAwait(true);
            } catch (Exception ex) {
                Logger.Error("[PostService.FetchClientPost] Exception: " + ex.Message, ex);
                // A POST_NOT_FOUND error marks the local copy ToBeDeleted through
                // DeleteClientPost, which raises ClientPostDeletedEvent instead of the error
                // event. Other errors go out through ClientPostRetrievedEvent with the decoded
                // error.
                if (decodeException(ex)?.type?.Equals("POST_NOT_FOUND") == true) {
                    DeleteClientPost(clientPostId);
                    return;
                }
                ClientPostRetrievedEvent?.InvokeSafely(this, new ClientPostRetrievedEventArgs(decodeException(ex), clientPostId));
            }
        }

        /// <summary>
        /// Lookup of a cached page that returns null when nothing is stored under the key. Tag
        /// enums are turned into name strings the same way PersistClientPostPageAsync stores them,
        /// so a call with the fetch's filters finds the fetched page.
        /// </summary>
        public NewClientPostPage GetClientPostPage(int page, 
            PostPageType postPageType = PostPageType.FEED,
            ClientPost.PostTypeEnum? postType = null, 
            PostSortType? sortType = null,
            List<ClientOrganization.OrganizationTagsEnum> requiredOrganizationTags = null, 
            List<ClientOrganization.OrganizationTagsEnum> forbiddenOrganizationTags = null) {
           
            return Realm.Find<NewClientPostPage>(NewClientPostPage.BuildId(postPageType, page, postType, sortType, requiredOrganizationTags?.Select(t=>t.ToString()).ToList(), forbiddenOrganizationTags?.Select(t=>t.ToString()).ToList()));
        }

        /// <summary>
        /// Lists stored pages of one kind, ordered by number. FEED means neither the own flag nor
        /// the participated flag is set. A null post type matches only pages stored without a type,
        /// not pages of every type.
        /// </summary>
        private List<NewClientPostPage> GetClientPostPages(
            PostPageType postPageType = PostPageType.FEED,
            ClientPost.PostTypeEnum? postType = null) {
            var getOwn = postPageType == PostPageType.OWN;
            var getParticipated = postPageType == PostPageType.PARTICIPATED;

            var postTypeString = postType?.ToString();
            if (postTypeString == null) {
                return Realm.All<NewClientPostPage>()
                    .Where(p => p.IsOwn == getOwn && p.IsParticipated == getParticipated && p.PostType == null)
                    .OrderBy(p => p.Number)
                    .ToList();
            } else {
                return Realm.All<NewClientPostPage>()
                    .Where(p => p.IsOwn == getOwn && p.IsParticipated == getParticipated &&
                                p.PostType != null && p.PostType.Equals(postTypeString))
                    .OrderBy(p => p.Number)
                    .ToList();
            }
        }

        /// <summary>
        /// A post counts as valid when it exists, its Realm object is still valid and it is not
        /// marked ToBeDeleted. Soft-deleted posts therefore drop out of local reads before
        /// RemoveDeletedClientPostsAsync removes them.
        /// </summary>
        public static bool IsValidClientPost(ClientPost p) {
            return p != null && p.IsValid && (p.ToBeDeleted == false);
        }

        /// <summary>
        /// Compares the creator id with the signed-in person's id; Creator must be set.
        /// </summary>
        private static bool IsCreatedByCurrentUser(ClientPost clientPost) {
            return clientPost.Creator.Id == PlatformComponentsSettings.PersonId;
        }
      
        private static bool IsCommentedByCurrentUser(ClientPost clientPost) {
            // CommentCount is checked first, so the comment lookup runs only for posts that have
            // comments. Deleted comments do not count.
            return clientPost.CommentCount > 0 && CommentService.Instance.GetClientCommentsForPost(clientPost.ID).Any(p => p.Deleted != true && p.Creator.Id == PlatformComponentsSettings.PersonId);
        }

        /// <summary>
        /// A group the group service does not know counts as subscribed, so its posts stay visible;
        /// a known group needs an Approved membership.
        /// </summary>
        private bool IsSubscribedByCurrentUser(string groupId) {
            GroupModel group = _groupService.GetGroup(groupId);
            if (group == null) {
                return true;
            }
            return group.MembershipStatus == MembershipStatus.Approved;
        }

        /// <summary>
        /// Posts outside groups are always visible. Group gossip is visible to its creator, to
        /// someone who commented on it, or to an approved member; the checks run in that order and
        /// stop at the first true one.
        /// </summary>
        public bool IsPostVisible(ClientPost clientPost) {
            var groupId = clientPost.Gossip?.GroupId;
            return (groupId == null ||
                IsCreatedByCurrentUser(clientPost) ||
                IsCommentedByCurrentUser(clientPost) ||
                IsSubscribedByCurrentUser(groupId));
        }

        /// <summary>
        /// Returns every valid, visible post of any type, newest created first, with no age limit;
        /// the more-posts flag is discarded.
        /// </summary>
        public List<ClientPost> GetClientPosts() {
            return GetClientPosts(out bool dummy);
        }

        /// <summary>
        /// Reads the posts, filters them, sorts by the sort type's timestamp and applies the day
        /// limit, where 0 means none. The filters are method groups or delegates, so Where binds to
        /// the in-memory LINQ overload and every stored post is checked in the app.
        /// </summary>
        public List<ClientPost> GetClientPosts(out bool moreStoredPostsForFeedAvailable, ClientPost.PostTypeEnum? postType = null, PostSortType sortType = PostSortType.CREATED, GroupModel Group = null, int days = 0) {
            moreStoredPostsForFeedAvailable = false;
            IEnumerable<ClientPost> posts;
            // No post type means every valid, visible post, including group gossip that passes the
            // visibility check.
            if (postType == null) {
                posts = Realm.All<ClientPost>()
                    .Where(IsValidClientPost)
                    .Where(IsPostVisible);
            } else {
                string postTypeString = postType.ToString();
                // Gossip with a group returns only that group's gossip, with no visibility check.
                // The list is materialized first, then filtered by the group id on the gossip.
                if ((ClientPost.PostTypeEnum)postType == ClientPost.PostTypeEnum.GOSSIP && Group != null) {
                       posts = Realm.All<ClientPost>()
                        .Where(IsValidClientPost)
                        .ToList()
                        .Where(p => GetGroupId(p)?.Equals(Group.Id) == true);
                } else {
                    // Other typed requests drop all group posts and apply the visibility check to
                    // the rest.
                    posts = Realm.All<ClientPost>()
                        .Where(IsValidClientPost)
                        .Where(p => p.Type.Equals(postTypeString) && GetGroupId(p) == null)
                        .Where(IsPostVisible);
                }
            }
            var timestampProvider = GetTimestampProvider(sortType);
            var result = SortAndLimitByTimestamp(posts, sortType, timestampProvider, days).ToList();
            if (result.Count > 0) {
                // The more-stored-posts flag is computed only for a non-empty result with paging
                // information under the feed key for this group, type and sort. It becomes true
                // when no returned post carries the stored LastTimestamp. Example: a LastTimestamp
                // of 1000 with results at 5000 and 3000 gives true; a result at 1000 gives false.
                var pagingInformation = GetPagingInformation(PostPageType.FEED, Group?.Id, postType, sortType);
                if (pagingInformation != null) {
                    moreStoredPostsForFeedAvailable =
                        !result.Any(p => timestampProvider(p) == pagingInformation.LastTimestamp);
                }
            }
            return result;

        }

        private static String GetGroupId(ClientPost clientPost) {
            return clientPost.Gossip?.GroupId;
        }

        /// <summary>
        /// Maps the sort type to the timestamp it orders by: ACTIVITY uses LastActivity, EVENTDATE
        /// the happening start time (null for non-happenings), and every other value Created.
        /// </summary>
        public static Func<ClientPost, long?> GetTimestampProvider(PostSortType sortType) {
            switch (sortType) {
                case PostSortType.ACTIVITY:
                    return p => p.LastActivity;
                case PostSortType.EVENTDATE:
                    // ReSharper disable once PossibleInvalidOperationException
                    return p => p.Happening?.StartTime;
                default:
                    return p => p.Created;
            }
        }

        private static IEnumerable<ClientPost> SortAndLimitByTimestamp(IEnumerable<ClientPost> posts, PostSortType sortType, Func<ClientPost, long?> timestampProvider, int days) {
            if (timestampProvider == null) {
                throw new ArgumentNullException(nameof(timestampProvider));
            }
            // Event dates sort ascending; everything else sorts descending, newest first. A null
            // timestamp sorts as 0, so it comes first in event-date order and last otherwise.
            posts = sortType == PostSortType.EVENTDATE
                ? posts.OrderBy(p => timestampProvider(p) ?? 0)
                : posts.OrderByDescending(p => timestampProvider(p) ?? 0);

            return LimitByTimestamp(posts, timestampProvider, days);
        }

        /// <summary>
        /// With days above 0, keeps posts whose age in whole days, measured from local now, is at
        /// most days. TimeSpan.Days truncates, so with days 30 a post 30 days and 20 hours old
        /// stays and one 31 days old goes. A future timestamp gives a negative age and is kept. The
        /// filter is lazy, but now is taken once, when the method is called.
        /// </summary>
        public static IEnumerable<ClientPost> LimitByTimestamp(IEnumerable<ClientPost> posts, Func<ClientPost, long?> timestampProvider, int days) {
            if (timestampProvider == null) {
                throw new ArgumentNullException(nameof(timestampProvider));
            }
            if (days > 0) {
                var now = DateTime.Now;
                posts = posts.Where(p => (now - DateTimeUtils.toDateTimeLocal(timestampProvider(p) ?? 0)).Days <= days);
            }
            return posts;
        }

        /// <summary>
        /// returns a client post for a given post id
        /// </summary>
        /// <param name="id">post id</param>
        /// <returns>db cliend post, if not found: null</returns>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public ClientPost GetClientPost(string id) {
            // Unlike GetClientPosts, this returns a post even when it is marked ToBeDeleted;
            // IsValidClientPost tells the two apart.
            if (string.IsNullOrEmpty(id)) {
                throw new ArgumentOutOfRangeException(nameof(id));
            }

            return Realm.Find<ClientPost>(id);
        }

        /// <summary>
        /// Stores a fetched page and reports it. A null page throws before the try block, so the
        /// calling fetch's catch handles it. Every later failure is caught here, logged and
        /// reported through ClientPostPageRetrievedEvent without reaching the caller. The page
        /// number and last flag are read up front because the event needs them after the write.
        /// </summary>
        private async Task PersistClientPostPageAsync(NewClientPostPage postPage, PostPageType postPageType = PostPageType.FEED, ClientPost.PostTypeEnum? postType = null,
            PostSortType? sortType = null, List<ClientOrganization.OrganizationTagsEnum> requiredOrganizationTags = null, List<ClientOrganization.OrganizationTagsEnum> forbiddenOrganizationTags = null) {
            if (postPage == null) {
                throw new ArgumentNullException(nameof(postPage));
            }
            int page = postPage.Number ?? 0;
            var isLast = postPage.Last ?? false;

            try {
                var _realm = Realm;
                await _realm.WriteAsync(_asyncRealm => {
                    // The filter values are set on the page inside the transaction, before
                    // PrepareForRealm and the upsert, so the stored page carries the filters it
                    // was requested with.
                    postPage.PostTypeEnumValue = postType;
                    postPage.SortTypeEnumValue = sortType;
                    postPage.PageTypeEnumValue = postPageType;
                    
                    // Missing tag lists are stored as empty lists of enum names, which
                    // RemoveOldClientPostPages treats as equal to a null request.
                    postPage.RequiredOrganizationTags.AddRange((requiredOrganizationTags ?? new List<ClientOrganization.OrganizationTagsEnum>()).Select(t=>t.ToString()).ToList());
                    postPage.ForbiddenOrganizationTags.AddRange((forbiddenOrganizationTags ?? new List<ClientOrganization.OrganizationTagsEnum>()).Select(t=>t.ToString()).ToList());

                    postPage.PrepareForRealm();
                    // Add with update true upserts by primary key, replacing an earlier page
                    // stored under the same key.
                    _asyncRealm.Add(postPage, true);

                    Logger.Debug("[PostService.PersistClientPostPage] Stored: " + postPage.ToString(false));
                    Logger.Trace("Post page content: " + postPage.Content);

                    _asyncRealm.Refresh();
                }).ConfigureAwait(true);
                // The write runs on the Realm instance passed to the lambda. Refreshing the shared
                // instance afterwards makes the new page visible to the lookups that follow.
                _realm.Refresh();
                ClientPostPageRetrievedEvent?.InvokeSafely(this,
                    new ClientPostPageRetrievedEventArgs(postType, page, isLast, postPageType));
                // Starts a detached background fetch of the geo areas that stored posts reference;
                // it does not hold up the return.
                RefreshGeoAreas();
            } catch (Exception e) {
                Logger.Error($"[PostService.PersistClientPostPage] Exception: {e.Message}", e);
                ClientPostPageRetrievedEvent?.InvokeSafely(this,
                   new ClientPostPageRetrievedEventArgs(decodeException(e), postType, page, postPageType));
            }
        }

        /// <summary>
        /// Upserts one post and raises ClientPostRetrievedEvent. When PrepareForRealm returns
        /// false, the post is logged as unsupported and not stored, yet the success event is still
        /// raised with its id. The id is captured before the write so a failure can still be
        /// reported for that post.
        /// </summary>
        public async Task PersistClientPostAsync(ClientPost clientPost) {
            if (clientPost == null) {
                throw new ArgumentNullException(nameof(clientPost));
            }
            string id = clientPost.ID;
            try {
                await Realm.WriteAsync(_asyncRealm => {
                    var prepareForRealm = clientPost.PrepareForRealm();
                    if (prepareForRealm) {
                        _asyncRealm.Add(clientPost, true);
                        Logger.Debug("[PostService.PersistClientPostAsync] Stored post id: " + clientPost.ID);
                        Logger.Trace("Stored post data: " + clientPost);
                        id = clientPost.ID;
                        _asyncRealm.Refresh();
                    } else {
                        Logger.Debug("[PostService.PersistClientPostAsync] Unsupported Post, not stored (id: " + clientPost.ID + ")");
                        Logger.Trace("Post data: " + clientPost.ToJson());
                    }
                }).ConfigureAwait(true);
                ClientPostRetrievedEvent?.InvokeSafely(this,
                    new ClientPostRetrievedEventArgs(id));
                RefreshGeoAreas();
            } catch (Exception e) {
                Logger.Error($"[PostService.PersistClientPost] Exception: {e.Message}", e);
                ClientPostRetrievedEvent?.InvokeSafely(this,
                    new ClientPostRetrievedEventArgs(decodeException(e), id));
            }
        }

        /// <summary>
        /// Stores a server copy of a post but keeps the stored values of Liked, LikeCount and the
        /// happening's Participated and ParticipantCount. Values set by
        /// SetLocalClientPostLikedAsync or SetLocalClientHappeningParticipatedAsync are therefore
        /// not replaced.
        /// </summary>
        public async Task PersistClientPostUsingAlreadyStoredInformationAsync(ClientPost clientPost) {
            await PersistClientPostWithoutSpecificFieldsAsync(clientPost, nameof(clientPost.Liked), nameof(clientPost.LikeCount), "Participated", "ParticipantCount").ConfigureAwait(true);
        }

        /// <summary>
        /// The incoming post is changed in place: for each listed field name, the stored copy's
        /// value is copied onto it before the upsert. Unknown names are ignored, and when nothing
        /// is stored yet the post is stored as received. The two happening fields are copied only
        /// when both copies have a happening.
        /// </summary>
        private async Task PersistClientPostWithoutSpecificFieldsAsync(ClientPost clientPost, params string[] notUpdatedFields) {
            if (clientPost == null) {
                throw new ArgumentNullException(nameof(clientPost));
            }

            string id = clientPost.ID;
            try {
                await Realm.WriteAsync(_asyncRealm => {
                    var prepareForRealm = clientPost.PrepareForRealm();
                    if (prepareForRealm) {
                        // Looked up on the write's own instance before Add replaces the record, so
                        // the old values are still readable.
                        var storedClientPost = _asyncRealm.Find<ClientPost>(clientPost.ID);
                        if (storedClientPost != null) {
                            if (notUpdatedFields?.Length > 0) {
                                foreach (string notUpdatedField in notUpdatedFields) {
                                    switch (notUpdatedField) {
                                        case nameof(clientPost.Liked):
                                            clientPost.Liked = storedClientPost.Liked;
                                            break;
                                        case nameof(clientPost.LikeCount):
                                            clientPost.LikeCount = storedClientPost.LikeCount;
                                            break;
                                        case "Participated":
                                            if (clientPost.Happening != null && storedClientPost.Happening != null) {
                                                clientPost.Happening.Participated = storedClientPost.Happening.Participated;
                                            }
                                            break;
                                        case "ParticipantCount":
                                            if (clientPost.Happening != null && storedClientPost.Happening != null) {
                                                clientPost.Happening.ParticipantCount = storedClientPost.Happening.ParticipantCount;
                                            }
                                            break;
                                    }
                                }
                            }
                        }


                        _asyncRealm.Add(clientPost, true);
                        Logger.Debug("[PostService.PersistClientPostAsync] Stored post id: " + clientPost.ID);
                        Logger.Trace("Stored post data: " + clientPost);
                        id = clientPost.ID;
                        _asyncRealm.Refresh();
                    } else {
                        Logger.Debug("[PostService.PersistClientPostAsync] Unsupported Post, not stored (id: " + clientPost.ID + ")");
                        Logger.Trace("Post data: " + clientPost.ToJson());
                    }

                }).ConfigureAwait(true);
                ClientPostRetrievedEvent?.InvokeSafely(this,
                    new ClientPostRetrievedEventArgs(id));
                RefreshGeoAreas();
            } catch (Exception e) {
                Logger.Error($"[PostService.PersistClientPost] Exception: {e.Message}", e);
                ClientPostRetrievedEvent?.InvokeSafely(this,
                    new ClientPostRetrievedEventArgs(decodeException(e), id));
            }
        }

        /// <summary>
        /// Raises ClientPostRetrievedEvent for a post changed elsewhere. An empty id throws before
        /// the try, while errors from raising the event are logged.
        /// </summary>
        public void TriggerClientPostRetrieved(string postId) {
            if (string.IsNullOrEmpty(postId))
            {
                throw new ArgumentOutOfRangeException(nameof(postId));
            }
            try
            {
                ClientPostRetrievedEvent?.InvokeSafely(this,
                    new ClientPostRetrievedEventArgs(postId));
            }
            catch (Exception e)
            {
                Logger.Error($"[PostService.TriggerClientPostRetrieved] Exception: {e.Message}", e);
            }
        }

        /// <summary>
        /// Passes caller-built arguments to ClientPostsRetrievedEvent; null throws, and errors
        /// while raising are logged.
        /// </summary>
        public void TriggerClientPostsRetrieved(ClientPostsRetrievedEventArgs postsRetrievedEvent)
        {
            if (postsRetrievedEvent == null)
            {
                throw new ArgumentNullException(nameof(postsRetrievedEvent));
            }
            try
            {
                ClientPostsRetrievedEvent?.InvokeSafely(this,
                    postsRetrievedEvent);
            }
            catch (Exception e)
            {
                Logger.Error($"[PostService.TriggerClientPostsRetrieved] Exception: {e.Message}", e);
            }
        }

        /// <summary>
        /// Upserts a list of posts in one write and raises a single ClientPostsRetrievedEvent with
        /// isLast. Unsupported posts are skipped with a warning. If anything throws, the write does
        /// not commit and the error event is raised instead.
        /// </summary>
        internal async Task PersistClientPostsAsync(List<ClientPost> clientPosts, ClientPost.PostTypeEnum? postType = null, bool isLast = false) {
            try {
                await Realm.WriteAsync(_asyncRealm => {
                    foreach (var clientPost in clientPosts) {
                        if (clientPost.PrepareForRealm()) {
                            _asyncRealm.Add(clientPost, true);
                            Logger.Debug("[PostService.PersistClientPostsAsync] Stored post id: " + clientPost.ID);
                            Logger.Trace("Stored post data: " + clientPost);
                        } else {
                            Logger.Warn($"[PostService.PersistClientPostsAsync] Unsupported Post, not stored: (id: {clientPost.ID})");
                            Logger.Warn("Post data: " + clientPost.ToJson());
                        }
                    }
                    _asyncRealm.Refresh();
                }).ConfigureAwait(true);
                ClientPostsRetrievedEvent?.InvokeSafely(this,
                    new ClientPostsRetrievedEventArgs(postType, isLast));
                RefreshGeoAreas();
            } catch (Exception e) {
                Logger.Error($"[PostService.PersistClientPostsAsync] Exception: {e.Message}", e);
                ClientPostsRetrievedEvent?.InvokeSafely(this,
                    new ClientPostsRetrievedEventArgs(decodeException(e), postType));
            }
        }

        /// <summary>
        /// Sets or clears the filter status on every stored post by the given person: blocked true
        /// sets BLOCKED, and false sets null.
        /// </summary>
        public async Task UpdatePostsOfBlockedPersonAsync(string personId, bool blocked = true) {
            if (string.IsNullOrEmpty(personId)) {
                throw new ArgumentOutOfRangeException(nameof(personId));
            }
            ClientPost.FilterStatusEnum? filterStatus = ClientPost.FilterStatusEnum.BLOCKED;
            if (!blocked) {
                filterStatus = null;
            }
            try {
                var postIds = new List<string>();
                await Realm.WriteAsync(_asyncRealm => {
                    // Posts are loaded into memory before they are filtered by creator id. The
                    // status lives on the type-specific child, so only gossip, offer, seeking,
                    // suggestion and special posts are changed. Other types skip to the next post
                    // and are not reported. A listed type whose child is missing is still
                    // reported.
                    foreach (ClientPost p in _asyncRealm.All<ClientPost>().ToList().Where(p => p.Creator != null && p.Creator.Id == personId)) {
                        switch (p.TypeEnumValue) {
                            case ClientPost.PostTypeEnum.GOSSIP:
                                if (p.Gossip != null) {
                                    p.Gossip.FilterStatusEnumValue = filterStatus;
                                }
                                break;
                            case ClientPost.PostTypeEnum.OFFER:
                                if (p.Offer != null) {
                                    p.Offer.FilterStatusEnumValue = filterStatus;
                                }
                                break;
                            case ClientPost.PostTypeEnum.SEEKING:
                                if (p.Seeking != null) {
                                    p.Seeking.FilterStatusEnumValue = filterStatus;
                                }
                                break;
                            case ClientPost.PostTypeEnum.SUGGESTION:
                                if (p.Suggestion != null) {
                                    p.Suggestion.FilterStatusEnumValue = filterStatus;
                                }
                                break;
                            case ClientPost.PostTypeEnum.SPECIAL_POST:
                                if (p.SpecialPost != null) {
                                    p.SpecialPost.FilterStatusEnumValue = filterStatus;
                                }
                                break;
                            default:
                                continue;
                        }
                        postIds.Add(p.ID);
                    }
                    _asyncRealm.Refresh();
                });
                // One ClientPostRetrievedEvent per collected post is raised after the write
                // completes. A failure is only logged; no event signals it.
                postIds.ForEach(postId => {
                    ClientPostRetrievedEvent?.InvokeSafely(this, new ClientPostRetrievedEventArgs(postId));
                });
            } catch (Exception e) {
                Logger.Error($"[PostService.UpdatePostsOfBlockedPerson] Exception: {e.Message}", e);
            }
        }

        /// <summary>
        /// Wipes all paging information, pages, posts, their child objects and comments in one
        /// synchronous write, then raises AllClientPostsDeletedEvent. The check afterwards counts
        /// valid, visible posts and only logs when some remain.
        /// </summary>
        public void DeleteAllClientPosts() {
            try {
                var realm = Realm;
                realm.Write(() => {
                    realm.RemoveAll<PostPagingInformation>();
                    realm.RemoveAll<NewClientPostPage>();
                    realm.RemoveAll<ClientPost>();
                    realm.RemoveAll<ClientGossip>();
                    realm.RemoveAll<ClientNewsItem>();
                    realm.RemoveAll<ClientOffer>();
                    realm.RemoveAll<ClientSeeking>();
                    realm.RemoveAll<ClientHappening>();
                    realm.RemoveAll<ClientSuggestion>();
                    realm.RemoveAll<ClientComment>();
                    realm.Refresh();
                });
                if (GetClientPosts().Count > 0) {
                    Logger.Error($"[PostService.DeleteAllClientPosts] not all posts deleted!");
                }

                Logger.Debug("[PostService.DeleteAllClientPosts] Deleted ClientPostPages and ClientPosts");
                AllClientPostsDeletedEvent.InvokeSafely(this, EventArgs.Empty);
                Logger.Debug("[PostService.DeleteAllClientPosts] AllClientPostsDeletedEvent sent");
            } catch (Exception e) {
                Logger.Error($"[PostService.DeleteAllClientPosts] Exception: {e.Message}", e);
            }
        }

        /// <summary>
        /// Delete a ClientPost.
        /// Sets the ClientPost.ToBeDeleted-flag to true and sends the ClientPostDeletedEvent.
        /// </summary>
        /// <param name="postId">The ClientPostId of the post to be deleted.</param>
        public void DeleteClientPost(string postId, bool isLocal = true) {
            if (string.IsNullOrEmpty(postId)) {
                throw new ArgumentOutOfRangeException(nameof(postId));
            }
            ClientPost.PostTypeEnum postType;
            try {
                var realm = Realm;
                // Found on the shared instance and flagged in a synchronous write on that same
                // instance.
                var post = realm.Find<ClientPost>(postId);
                postType = post.TypeEnumValue;
                realm.Write(() => {
                    post.ToBeDeleted = true;
                    realm.Add(post, true);
                    realm.Refresh();
                });
                ClientPostDeletedEvent.InvokeSafely(this, new ClientPostDeletedEventArgs(postId, postType, isLocal));
                Logger.Debug("[PostService.DeleteClientPost] Deleted ClientPost");
            } catch (Exception e) {
                Logger.Error($"[PostService.DeleteClientPost] Exception: {e.Message}", e);
            }
        }

        /// <summary>
        /// Permanently delete the given ClientPost.
        /// </summary>
        /// <param name="post">The ClientPost to be removed from the local store.</param>
        /// <exception cref="ArgumentNullException">If (and only if) the given post is null.</exception>
        public void RemoveClientPost(ClientPost post) {
            // Only the post object itself is removed; the objects it references stay, unlike in
            // RemoveOldClientPosts. Errors are logged, not rethrown.
            if (post == null) {
                throw new ArgumentNullException(nameof(post));
            }
            try {
                var realm = Realm;
                realm.Write(() => {
                    realm.Remove(post);
                });
            } catch (Exception e) {
                Logger.Error($"[PostService.RemoveClientPost] Exception: {e.Message}", e);
            }
        }

        /// <summary>
        /// Removes every post marked ToBeDeleted in one write, then refreshes the shared instance
        /// so later reads no longer see them. Child objects are not removed.
        /// </summary>
        public async Task RemoveDeletedClientPostsAsync() {
            try {
                var realm = Realm;
                await realm.WriteAsync(asyncRealm => {
                    asyncRealm.RemoveRange(asyncRealm
                        .All<ClientPost>()
                        .Where(p => p.ToBeDeleted));
                    asyncRealm.Refresh();
                });
                realm.Refresh();

                Logger.Debug("[PostService.RemoveDeletedClientPosts] Deleted ClientPosts");
            } catch (Exception e) {
                Logger.Error($"[PostService.RemoveDeletedClientPosts] Exception: {e.Message}", e);
            }
        }

        /// <summary>
        /// Removes posts whose LastActivity is older than a fixed cut-off. Only valid, visible
        /// posts are candidates, and several kinds are kept: ids in postIdsNotToDelete, the current
        /// person's posts, posts on PARTICIPATED pages, chat posts, happenings and group gossip.
        /// Example: someone else's offer last active 120 days ago is removed. The same offer with
        /// no LastActivity stays, because comparing null is false.
        /// </summary>
        public void RemoveOldClientPosts(List<string> postIdsNotToDelete) {
            using (PerformanceLogger.LogRegion("PostService.RemoveOldClientPosts")) {
                try {
                    // The cut-off is midnight UTC of the day 100 days back, in milliseconds.
                    var limit = DateTimeUtils.toUtcMillis(DateTime.UtcNow.Subtract(TimeSpan.FromDays(PostLimitDaysDefault)).Date);
                    // Ids of posts on stored PARTICIPATED pages, gathered through
                    // GetClientPostPages; these posts are kept.
                    var participatedPostIds = GetClientPostPages(PostPageType.PARTICIPATED).SelectMany(p => p.ContentList).Select(p => p.ID);
                    var toBeDeletedPosts = GetClientPosts().Where(p => !postIdsNotToDelete.Contains(p.ID)).Where(p => !PlatformComponentsSettings.PersonId.Equals(p.Creator?.Id)).Where(p => !participatedPostIds.Contains(p.ID)).Where(p => p.ChatId == null).Where(p => p.TypeEnumValue != ClientPost.PostTypeEnum.HAPPENING).Where(p => p.Gossip?.GroupId == null).Where(p => p.LastActivity < limit).ToList();
                    Logger.Info(toBeDeletedPosts.Count().ToString() + " posts will be deleted, as they are too old.");
                    var realm = Realm;
                    // All removals share one transaction, committed at the end. An exception
                    // before Commit leaves the using block, and the transaction is rolled back on
                    // disposal.
                    using (var transaction = realm.BeginWrite()) {
                    foreach (var post in toBeDeletedPosts) {
                        if (post != null) {
                            // Managed child objects are removed one by one before the post,
                            // because removing a Realm object does not remove the objects it
                            // references.
                            if (post.Gossip?.IsManaged == true) {
                                realm.Remove(post.Gossip);
                            }
                            if (post.NewsItem?.IsManaged == true) {
                                realm.Remove(post.NewsItem);
                            }
                            if (post.Happening?.IsManaged == true) {
                                realm.Remove(post.Happening);
                            }
                            if (post.Offer?.IsManaged == true) {
                                realm.Remove(post.Offer);
                            }
                            if (post.Seeking?.IsManaged == true) {
                                realm.Remove(post.Seeking);
                            }
                            if (post.Suggestion?.IsManaged == true) {
                                realm.Remove(post.Suggestion);
                            }
                            if (post.CreatedLocation?.IsManaged == true) {
                                realm.Remove(post.CreatedLocation);
                            }
                            post.ImagesList?.ForEach(m => {
                                if (m?.IsManaged == true) {
                                    realm.Remove(m);
                                }
                            });
                            realm.Remove(post);
                        }
                    }
                    transaction.Commit();
                    }
                } catch (Exception e) {
                    Logger.Error("Exception while deleting old posts: " + e.Message, e);
                }
            }
        }

        /// <summary>
        /// Delete all or a subset of old NewClientPostPages. 
        /// </summary>
        /// <param name="pagesToKeep">The number of pages to keep.</param>
        /// <param name="pageType">The optional PageType of the ClientPostPages to be deleted.</param>
        /// <param name="postType">The optional Posttype of the ClientPostPages to be deleted.</param>
        /// <param name="sortType">The optional SortType of the ClientPostPages to be deleted.</param>
        /// <param name="requiredOrganizationTags">organization tags, that must be at least matched once</param>
        /// <param name="forbiddenOrganizationTags">organization tags that must not be matched</param>
        public void RemoveOldClientPostPages(int pagesToKeep = 1,
            PostPageType? pageType = null,
            ClientPost.PostTypeEnum? postType = null,
            PostSortType? sortType = null,
            List<ClientOrganization.OrganizationTagsEnum> requiredOrganizationTags = null,
            List<ClientOrganization.OrganizationTagsEnum> forbiddenOrganizationTags = null) {
            // Pages numbered pagesToKeep and higher are removed. Numbering starts at 0, so the
            // default of 1 keeps only page 0. Posts referenced by removed pages stay stored.
            try {
                Logger.Debug(
                    $"[PostService.RemoveOldClientPostPages] Will delete ClientPostPages: pagesToKeep:{pagesToKeep};pageType:{pageType};postType:{postType};sortType:{sortType};reqOrgTags:{requiredOrganizationTags};forbOrgTags:{forbiddenOrganizationTags}");

                var postTypeString = postType?.ToString();
                var sortTypeString = sortType?.ToString();
                var realm = Realm;
                var reqOrgTags = requiredOrganizationTags?.Select(t => t.ToString()).ToList();
                var forbOrgTags = forbiddenOrganizationTags?.Select(t => t.ToString()).ToList();
                List<NewClientPostPage> toBeDeletedPages = null;

                if (pageType != null) {
                    switch (pageType) {
                        case PostPageType.FEED:
                            // FEED pages must match post type and sort type exactly, as name
                            // strings; a null filter matches only pages stored without that value.
                            toBeDeletedPages = realm.All<NewClientPostPage>()
                                .Where(p => p.IsFeed)
                                .Where(p => p.Number >= pagesToKeep)
                                .Where(p => p.PostType == postTypeString)
                                .Where(p => p.SortType == sortTypeString)
                                .ToList();
                            // Tag lists are compared in memory. They match when both are null, or
                            // when the stored list holds the same names in the same order as the
                            // request, with a null request counting as empty. Example: a page
                            // stored with an empty list matches a null request; stored [A, B] does
                            // not match requested [B, A].
                            toBeDeletedPages = toBeDeletedPages
                                .Where(p =>
                                    p.RequiredOrganizationTags == reqOrgTags ||
                                     p.RequiredOrganizationTags != null && p.RequiredOrganizationTags.SequenceEqual(reqOrgTags ?? new List<string>()))
                                .Where(p => p.ForbiddenOrganizationTags == forbOrgTags ||
                                            p.ForbiddenOrganizationTags != null &&
                                            p.ForbiddenOrganizationTags.SequenceEqual(forbOrgTags ??
                                                                                      new List<string>())).ToList();
                            break;

                        // OWN and PARTICIPATED pages are removed by number alone; post type, sort
                        // type and tags are ignored.
                        case PostPageType.OWN:
                            toBeDeletedPages = realm.All<NewClientPostPage>()
                                .Where(p => p.IsOwn)
                                .Where(p => p.Number >= pagesToKeep)
                                .ToList();
                            break;

                        case PostPageType.PARTICIPATED:
                            toBeDeletedPages = realm.All<NewClientPostPage>()
                                .Where(p => p.IsParticipated)
                                .Where(p => p.Number >= pagesToKeep)
                                .ToList();
                            break;
                    }
                }
                else {
                    // With no page type, pages of every kind beyond pagesToKeep are removed,
                    // whatever their filters.
                    toBeDeletedPages = realm.All<NewClientPostPage>()
                        .Where(p => p.Number >= pagesToKeep)
                        .ToList();
                }

                Logger.Debug(
                    $"[PostService.RemoveOldClientPostPages] Will delete {toBeDeletedPages.Count} ClientPostPages: pagesToKeep:{pagesToKeep};pageType:{pageType};postType:{postType};sortType:{sortType};reqOrgTags:{requiredOrganizationTags};forbOrgTags:{forbiddenOrganizationTags}");
                // The selected pages are removed in a synchronous write on the shared instance.
                realm.Write(() => {
                    toBeDeletedPages.ForEach(p => {
                        realm.Remove(p);
                    });
                });
                Logger.Info(
                    $"[PostService.RemoveOldClientPostPages] Deleted {toBeDeletedPages.Count} old ClientPostPages: pagesToKeep:{pagesToKeep};pageType:{pageType};postType:{postType};sortType:{sortType};reqOrgTags:{requiredOrganizationTags};forbOrgTags:{forbiddenOrganizationTags}");

            } catch (Exception e)
            {
                Logger.Error($"[PostService.RemoveOldClientPostPages] Exception: {e.Message}", e);
            }
        }

        /// <summary>
        /// Send a request to the server to delete a client post.
        /// </summary>
        /// <param name="request">The actual request holding the clientPostId.</param>
        /// <exception cref="ArgumentNullException">If (and only if) the given request is null.</exception>
        public async Task<ClientPostDeleteConfirmation> SendClientPostDeleteRequestAsync(
            ClientPostDeleteRequest request) {
            if (request == null) {
                throw new ArgumentNullException(nameof(request));
            }

            // Logged-out callers get null, and no request is sent.
            if (!AuthManager.Instance.IsLoggedIn) { return null; }
            
            var postApi = new GrapevineposteventsApi();
            try {
                // Once the server accepts the request, the local post is flagged through
                // DeleteClientPost, which raises ClientPostDeletedEvent with isLocal true.
                // Failures are rethrown as DDRequestException carrying the decoded error, whereas
                // the fetch methods return null.
                var response = await postApi.OnPostDeleteRequestUsingPOSTAsyncWithHttpInfo(request);
                DeleteClientPost(request.PostId);
                return response.Data;
            } catch (Exception e) {
                Logger.Error($"[PostService.SendClientPostDeleteRequest] Exception: {e.Message}", e);
                throw new DDRequestException(decodeException(e));
            }
        }

        /// <summary>
        /// Sends a flag report for the post, then reloads it so the stored copy shows the server's
        /// state afterwards. An empty id throws, and logged-out callers return without sending.
        /// Failures of the request are rethrown as DDRequestException.
        /// </summary>
        public async Task FlagPostAsync(string postId, string description) {
            if (string.IsNullOrEmpty(postId)) {
                throw new ArgumentOutOfRangeException(nameof(postId));
            }
            if (!AuthManager.Instance.IsLoggedIn) { return; }
            IFilterFlagBlockGrapevineEventsApi filterEventApi = new FilterFlagBlockGrapevineEventsApi();
            try {
                await filterEventApi.PostFlagRequestUsingPOSTWithHttpInfoAsync(new ClientPostFlagRequest(description, postId));
                await FetchClientPostAsync(postId);
            } catch (Exception e) {
                Logger.Error($"[PostService.FlagPost] Exception: {e.Message}", e);
                throw new DDRequestException(decodeException(e));
            }
        }

        /// <summary>
        /// Sends a like. If the confirmation carries the updated post, that post is stored
        /// directly; otherwise the post is reloaded from the server. Returns the confirmation, or
        /// null when logged out; failures become DDRequestException.
        /// </summary>
        internal async Task<ClientLikePostConfirmation> SendClientLikePostRequestAsync(
            ClientLikePostRequest request) {
            if (request == null) {
                throw new ArgumentNullException(nameof(request));
            }

            if (!AuthManager.Instance.IsLoggedIn) { return null; }

            IGrapevinePostLikeEventsApi likeApi = new GrapevinePostLikeEventsApi();
            try {
                var response = (await likeApi.OnLikePostRequestUsingPOSTAsyncWithHttpInfo(request).ConfigureAwait(true));
                var responseData = response?.Data;
                if (responseData?.Post != null) {
                    await PersistClientPostAsync(responseData.Post).ConfigureAwait(true);
                } else {
                    await FetchClientPostAsync(request.PostId).ConfigureAwait(true);
                }
                return responseData;
            } catch (Exception e) {
                Logger.Error($"[PostService.SendClientLikePostRequestAsync] Exception: {e.Message}", e);
                throw new DDRequestException(decodeException(e));
            }
        }

        /// <summary>
        /// Does the same for unlikes, with the same store-or-reload step.
        /// </summary>
        internal async Task<ClientUnlikePostConfirmation> SendClientUnlikePostRequestAsync(
            ClientUnlikePostRequest request) {
            if (request == null) {
                throw new ArgumentNullException(nameof(request));
            }

            if (!AuthManager.Instance.IsLoggedIn) { return null; }

            IGrapevinePostLikeEventsApi likeApi = new GrapevinePostLikeEventsApi();
            try {
                var response = (await likeApi.OnUnlikePostRequestUsingPOSTAsyncWithHttpInfo(request).ConfigureAwait(true));
                var responseData = response?.Data;
                if (responseData?.Post != null) {
                    await PersistClientPostAsync(responseData.Post).ConfigureAwait(true);
                } else {
                    await FetchClientPostAsync(request.PostId).ConfigureAwait(true);
                }
                return responseData;
            } catch (Exception e) {
                Logger.Error($"[PostService.SendClientUnlikePostRequestAsync] Exception: {e.Message}", e);
                throw new DDRequestException(decodeException(e));
            }
        }

        /// <summary>
        /// Changes the like locally, without a server call. It sets Liked and moves LikeCount by
        /// one, never below 0. Example: a null count with an unlike gives max(0 - 1, 0) = 0. There
        /// is no try block, so the exception for a missing post reaches the caller. The event is
        /// raised after the write completes.
        /// </summary>
        internal async Task SetLocalClientPostLikedAsync(string postId, bool liked) {
            await Realm.WriteAsync(_asyncRealm => {
                var post = _asyncRealm.Find<ClientPost>(postId);
                post.Liked = liked;
                post.LikeCount = Math.Max((post.LikeCount ?? 0) + (liked ? 1 : -1), 0);
                _asyncRealm.Add(post, true);
            }).ConfigureAwait(true);
            ClientPostRetrievedEvent?.InvokeSafely(this, new ClientPostRetrievedEventArgs(postId));
        }

        /// <summary>
        /// Changes participation locally for a happening post: sets Participated and moves
        /// ParticipantCount by one, without the zero floor used for likes. Posts of other types, or
        /// posts without a happening, are left unchanged, but the event is raised either way.
        /// </summary>
        internal async Task SetLocalClientHappeningParticipatedAsync(string happeningId, bool participated) {
            await Realm.WriteAsync(_asyncRealm => {
                var post = _asyncRealm.Find<ClientPost>(happeningId);
                if (post.TypeEnumValue.Equals(ClientPost.PostTypeEnum.HAPPENING) && post.Happening != null) {
                    post.Happening.Participated = participated;
                    post.Happening.ParticipantCount = post.Happening.ParticipantCount + (participated ? 1 : -1);
                    _asyncRealm.Add(post, true);
                }
            }).ConfigureAwait(true);
            ClientPostRetrievedEvent?.InvokeSafely(this, new ClientPostRetrievedEventArgs(happeningId));
        }

        #region GeoAreaFetching
        /// <summary>
        /// Runs detached on the thread pool. It reads all valid, visible posts, collects their geo
        /// area ids and asks GeoAreaService to fetch them. The persist method that calls it does
        /// not wait for it.
        /// </summary>
        private void RefreshGeoAreas() {
            Task.Run(async () => {
                var posts = GetClientPosts();
                var referencedGeoAreaIds = GetReferencedGeoAreaIds(posts);
                await GeoAreaService.Instance.FetchGeoAreasAsync(referencedGeoAreaIds).ConfigureAwait(false);
            }).RunDetached();
        }

        /// <summary>
        /// Returns distinct, non-null geo area ids; an empty list is passed on as is.
        /// </summary>
        private List<string> GetReferencedGeoAreaIds(IEnumerable<ClientPost> posts) {
            return posts
                .Select(p => p.GeoAreaId)
                .Where(id => id != null)
                .Distinct().ToList();
        }
        #endregion

        /**
         * Returns the maximum TextSize information.
         * This value is transfered from the Service. If not available (could be, that the Service does not support the value) then the default value 360 will be take.
         * @param postType Type of the Post (GOSSIP, SUGGESTION, ...)
         */
        public int GetMaximumTextSize(ClientPost.PostTypeEnum postType) {
            int maxTextSize;
            if (!PostTypeToMaximumTextSizeDictionary.TryGetValue(postType, out maxTextSize)) {
                return 360;
            }
            return maxTextSize;
        }

        /// <summary>
        /// Group requests get 0 whatever the type. Otherwise, no type gives 30, happenings give 0
        /// and every other type gives 100.
        /// </summary>
        public int GetPostDayLimit(ClientPost.PostTypeEnum? postType, bool isGroup = false) {
            if (isGroup) {
                return PostLimitDaysGroup;
            }
            if (postType == null) {
                return PostLimitDaysNew;
            }
            switch (postType) {
                case ClientPost.PostTypeEnum.HAPPENING:
                    return PostLimitDaysHappening;
                default:
                    return PostLimitDaysDefault;
            }
        }

        /**
         * calculates the maximum date for posts, that happened in the last days, depending on the most superior post
         */
        public DateTime GetMaximumPostDayLimit() {
            // Today's local midnight minus the largest of the default, new and group limits:
            // max(100, max(30, 0)) = 100 days. The happening limit is not part of it.
            return DateTime.Now.Date.Subtract(TimeSpan.FromDays(Math.Max(PostLimitDaysDefault, Math.Max(PostLimitDaysNew, PostLimitDaysGroup))));
        }

        /// <summary>
        /// Null when no paging information is stored for this page type, group, post type and sort
        /// type.
        /// </summary>
        public PostPagingInformation GetPagingInformation(PostPageType pageType, string groupId = null, ClientPost.PostTypeEnum? postType = null, PostSortType? sortType = null) {
            return Realm.Find<PostPagingInformation>(PostPagingInformation.GetId(pageType, groupId, postType, sortType));
        }

        /// <summary>
        /// Derives the window from the first and last post of a fetched page, using the sort type's
        /// timestamp. If either is missing, as on an empty page or an event-date page whose edge
        /// post has no happening, an error is logged and nothing is stored.
        /// </summary>
        public async Task UpdatePagingInformationAsync(NewClientPostPage page, PostPageType pageType, string groupId = null, ClientPost.PostTypeEnum? postType = null, PostSortType? sortType = null) {
            if (page == null) {
                throw new ArgumentNullException(nameof(page));
            }
            long? firstTimestamp = GetFirstTimestamp(page, sortType);
            long? lastTimestamp = GetLastTimestamp(page, sortType);
            if (firstTimestamp == null || lastTimestamp == null) {
                Logger.Error("[PostService.UpdatePagingInformation] could not determine timestamps for paging");
            } else {
                await UpdatePagingInformationAsync((long)firstTimestamp, (long)lastTimestamp, pageType, groupId, postType, sortType);
            }
        }

        /// <summary>
        /// Merges a fetched window into the stored one so it only widens. For event-date sorting,
        /// the first timestamp moves earlier and the last later; for other sorts, which run newest
        /// first, the first moves later and the last earlier. Example: CREATED, stored 5000/3000,
        /// page 6000/4000 gives 6000/3000.
        /// </summary>
        private async Task UpdatePagingInformationAsync(long firstTimestamp, long lastTimestamp, PostPageType pageType, string groupId, ClientPost.PostTypeEnum? postType = null, PostSortType? sortType = null) {
            try {
                var _realm = Realm;
                await _realm.WriteAsync(_asyncRealm => {
                    PostPagingInformation pagingInformation = _asyncRealm.Find<PostPagingInformation>(PostPagingInformation.GetId(pageType, groupId, postType, sortType));
                    if (pagingInformation != null) {
                        if (sortType == PostSortType.EVENTDATE) {
                            // Zero incoming values are ignored, but because || binds looser than
                            // &&, the edge compared with less-than also replaces any stored value
                            // of 0 or less.
                            if (firstTimestamp != 0 && firstTimestamp < pagingInformation.FirstTimestamp || pagingInformation.FirstTimestamp <= 0) {
                                pagingInformation.FirstTimestamp = firstTimestamp;
                            }
                            if (lastTimestamp != 0 && (lastTimestamp > pagingInformation.LastTimestamp)) {
                                pagingInformation.LastTimestamp = lastTimestamp;
                            }
                        } else {
                            if (firstTimestamp != 0 && firstTimestamp > pagingInformation.FirstTimestamp) {
                                pagingInformation.FirstTimestamp = firstTimestamp;
                            }
                            if (lastTimestamp != 0 && lastTimestamp < pagingInformation.LastTimestamp || pagingInformation.LastTimestamp <= 0) {
                                pagingInformation.LastTimestamp = lastTimestamp;
                            }
                        }
                    } else {
                        // A new record starts with the fetched window and its key fields, and the
                        // group id is handed to PrepareForRealm.
                        pagingInformation = new PostPagingInformation {
                            FirstTimestamp = firstTimestamp,
                            LastTimestamp = lastTimestamp,
                            PageTypeEnumValue = pageType,
                            PostTypeEnumValue = postType,
                            PostSortTypeEnumValue = sortType
                        }.PrepareForRealm(groupId);
                    }
                    var message = $"[PostService.UpdatePagingInformation] firstTimestamp={firstTimestamp}, lastTimestamp={lastTimestamp}, pageType={pageType}, postType={postType}, sortType={sortType}";
                    Logger.Debug(message);
                    // Upserts on the write's instance; the shared instance is refreshed after the
                    // write completes.
                    _asyncRealm.Add(pagingInformation, true);
                });
                _realm.Refresh();
            } catch (Exception e) {
                Logger.Error($"[PostService.UpdatePagingInformation] UpdatePagingInformation: {e.Message}", e);
            }
        }

        /// <summary>
        /// Returns the timestamp of the page's first post for the sort type, with no sort type
        /// counting as CREATED. The result is null for an empty page or a missing value.
        /// </summary>
        private long? GetFirstTimestamp(NewClientPostPage page, PostSortType? sortType = null) {
            if (page == null) {
                return null;
            }
            if (sortType == null) {
                return page?.Content?.FirstOrDefault()?.Created;
            }

            switch (sortType) {
                case PostSortType.EVENTDATE:
                    return page?.Content?.FirstOrDefault()?.Happening?.StartTime;
                case PostSortType.ACTIVITY:
                    return page?.Content?.FirstOrDefault()?.LastActivity;
                case PostSortType.CREATED:
                default:
                    return page?.Content?.FirstOrDefault()?.Created;
            }
        }

        /// <summary>
        /// Reads the page's last post the same way.
        /// </summary>
        private long? GetLastTimestamp(NewClientPostPage page, PostSortType? sortType = null) {
            if (page == null) {
                return null;
            }
            if (sortType == null) {
                return page?.Content?.LastOrDefault()?.Created;
            }

            switch (sortType) {
                case PostSortType.EVENTDATE:
                    return page?.Content?.LastOrDefault()?.Happening?.StartTime;
                case PostSortType.ACTIVITY:
                    return page?.Content?.LastOrDefault()?.LastActivity;
                case PostSortType.CREATED:
                default:
                    return page?.Content?.LastOrDefault()?.Created;
            }
        }

        /// <summary>
        /// Searches on the server. Results are returned without being stored, and no event is
        /// raised. Logged-out callers and any failure get null. ConfigureAwait(false) is used here,
        /// unlike the other fetches; the continuation only logs and returns.
        /// </summary>
        public async Task<NewClientPostPage> SearchClientPosts(string searchTerm, int page = 0, int count = 15) {
            if (!AuthManager.Instance.IsLoggedIn) { return null; }
            IGrapevinePostSearchApi grapevinePostSearchApi = new GrapevinePostSearchApi();
            try {
                var fetchedPostPage = (await grapevinePostSearchApi.SearchPostsUsingGETAsyncWithHttpInfo(searchTerm: searchTerm, size: count, page: page).ConfigureAwait(false)).Data;
                Logger.Debug("[PostService.SearchClientPosts] Posts found: " + fetchedPostPage.Size);
                Logger.Trace("Data: " + fetchedPostPage);
                return fetchedPostPage;
            } catch (Exception ex) {
                Logger.Error("[PostService.SearchClientPosts] Exception: " + ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Searches locally. A blank term gives an empty list. Otherwise, valid, visible posts
        /// whose text contains the term, ignoring case under the invariant culture, are returned
        /// sorted by the sort type with no age limit.
        /// </summary>
        public List<ClientPost> SearchClientPostsLocally(string searchTerm, PostSortType sortType = PostSortType.CREATED) {
            if (string.IsNullOrWhiteSpace(searchTerm)) {
                return new List<ClientPost>();
            }

            var posts = Realm.All<ClientPost>()
                    .Where(IsValidClientPost)
                    .Where(p => p.Text.Contains(searchTerm, StringComparison.InvariantCultureIgnoreCase))
                    .Where(IsPostVisible);
            var timestampProvider = GetTimestampProvider(sortType);
            return SortAndLimitByTimestamp(posts, sortType, timestampProvider, 0).ToList();
        }
    }
}
