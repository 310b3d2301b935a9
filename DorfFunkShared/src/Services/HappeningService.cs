/*
 * Loads happening posts from the grapevine post API and sends happening participation, create and
 * change requests, passing each result to PostService for storage. The three fetch methods each
 * request a single page (page number 0) sorted by event date. When both the page and its content
 * are present, they update a FEED/HAPPENING/EVENTDATE paging record in PostService and then
 * persist the posts. Two of them read that paging record first to choose a timestamp, so a call to
 * any fetch method can change what the next one asks for. Fetch errors are logged and reported
 * through PostService's retrieval event, while request errors are rethrown as DDRequestException.
 */
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service;
using DorfFunkShared.Shared.Service.Model;
using System;
using de.bravavex.vellania.dd.BaseComponents;
using System.Threading.Tasks;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using Newtonsoft.Json;
using RestSharp;
using Realms;
using System.Linq;

namespace DorfFunkShared.Services
{
    /// <summary>
    /// Holds no state apart from its singleton instance, and each call creates a new generated API
    /// client.
    /// </summary>
    public class HappeningService : BaseService
    {
        // Singleton
        private static HappeningService _instance;

        public static HappeningService Instance
        {
            get
            {
                // Created on the first read of Instance; later reads return the same object.
                return _instance ?? (_instance = new HappeningService());
            }
        }

        /// <summary>
        /// Private so that callers go through Instance.
        /// </summary>
        private HappeningService()
        {
        }

        /// <summary>
        /// Fetches Happenings with start date in the future.
        /// Ordering is by start date ascending.
        /// </summary>
        public async Task FetchFutureHappeningsWithEventSortingPagedAsync(int count = 20)
        {
            // Logged-out callers get a completed task with nothing fetched, stored or reported.
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }

            try
            {
                // Default position is the current local time converted to UTC milliseconds, used
                // only when no paging record exists yet.
                var afterTimestamp = DateTimeUtils.toUtcMillis(DateTime.Now);

                // Looks up the paging record under the same page type, post type and sort type
                // that every fetch method in this class writes after a successful page.
                PostPagingInformation pagingInfo = PostService.Instance
                    .GetPagingInformation(PostPageType.FEED,
                                          null,
                                          ClientPost.PostTypeEnum.HAPPENING,
                                          PostSortType.EVENTDATE);

                if (pagingInfo != null)
                {
                    // A stored record overrides the current time, e.g. after an earlier fetch has
                    // saved a page, appTimestamp becomes that page's LastTimestamp instead of now.
                    afterTimestamp = pagingInfo.LastTimestamp;
                }

                IGrapevinePostGeoAreaApi postApi = new GrapevinePostGeoAreaApi();

                // The page number stays 0 on every call; only appTimestamp and the caller's page
                // size vary.
                ApiResponse<NewClientPostPage> response
                    = await postApi.GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETAsyncWithHttpInfo(
                        postType: ClientPost.PostTypeEnum.HAPPENING.ToString(),
                        pageSize: count,
                        pageNumber: 0,
                        postSortType: PostSortType.EVENTDATE.ToGrapevinePostSortType(),
                        appTimestamp: afterTimestamp);

                var responseData = response.Data;
                // Content is copied into a list; a missing body or missing content leaves posts
                // null, and nothing is stored or logged.
                var posts = responseData?.Content?.ToList();

                if ((responseData != null) && (posts != null))
                {
                    Logger.Debug("[HappeningService.FetchFutureHappeningsOrderedByStartDateAscendingPaged] Posts fetched: " + posts.Count);
                    Logger.Trace("Data: " + posts);

                    // The paging record is written from the whole page before its posts are
                    // persisted.
                    await PostService.Instance
                        .UpdatePagingInformationAsync(response.Data,
                                                      PostPageType.FEED,
                                                      postType: ClientPost.PostTypeEnum.HAPPENING,
                                                      sortType: PostSortType.EVENTDATE);

                    // Last is passed as its default value when the response leaves it unset.
                    await PostService.Instance
                        .PersistClientPostsAsync(posts, ClientPost.PostTypeEnum.HAPPENING, response.Data.Last.GetValueOrDefault());
                }
            }
            catch (Exception e)
            {
                // Errors are not rethrown, so callers learn of them only through the
                // ClientPostsRetrieved event, which carries the decoded error and the HAPPENING
                // post type.
                Logger.Error("[HappeningService.FetchFutureHappeningsOrderedByStartDateAscendingPaged] Exception: " + e.Message, e);
                PostService.Instance.TriggerClientPostsRetrieved(new PostService.ClientPostsRetrievedEventArgs(decodeException(e), ClientPost.PostTypeEnum.HAPPENING));
            }
        }

        /// <summary>
        /// Same flow as the future fetch but with a default page size of 100 and two timestamps:
        /// the current time goes out as appTimestamp and the separate timestamp argument starts one
        /// month ahead.
        /// </summary>
        public async Task FetchCurrentHappeningsWithEventSortingPagedAsync(int count = 100)
        {
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }

            try
            {
                var beforeTimestamp = DateTimeUtils.toUtcMillis(DateTime.Now);
                // Example: called on the 10th of a month, this starts at the 10th of the next
                // month, unless a stored paging record supplies LastTimestamp instead.
                var afterTimestamp = DateTimeUtils.toUtcMillis(DateTime.Now.AddMonths(1));

                PostPagingInformation pagingInfo = PostService.Instance
                    .GetPagingInformation(PostPageType.FEED,
                                          null,
                                          ClientPost.PostTypeEnum.HAPPENING,
                                          PostSortType.EVENTDATE);

                if (pagingInfo != null)
                {
                    // Only the timestamp argument is replaced from stored paging; appTimestamp
                    // stays the current time.
                    afterTimestamp = pagingInfo.LastTimestamp;
                }

                IGrapevinePostGeoAreaApi postApi = new GrapevinePostGeoAreaApi();

                ApiResponse<NewClientPostPage> response
                    = await postApi.GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETAsyncWithHttpInfo(
                        postType: ClientPost.PostTypeEnum.HAPPENING.ToString(),
                        pageSize: count,
                        timestamp: afterTimestamp,
                        pageNumber: 0,
                        postSortType: PostSortType.EVENTDATE.ToGrapevinePostSortType(),
                        appTimestamp: beforeTimestamp);

                var responseData = response.Data;
                var posts = responseData?.Content?.ToList();

                if ((responseData != null) && (posts != null))
                {
                    // Logged under a tag that differs from the method name, so log searches need
                    // FetchNewerHappeningsPaged.
                    Logger.Debug("[HappeningService.FetchNewerHappeningsPaged] Posts fetched: " + posts.Count);
                    Logger.Trace("Data: " + posts);

                    await PostService.Instance
                        .UpdatePagingInformationAsync(response.Data,
                                                      PostPageType.FEED,
                                                      postType: ClientPost.PostTypeEnum.HAPPENING,
                                                      sortType: PostSortType.EVENTDATE);

                    await PostService.Instance
                        .PersistClientPostsAsync(posts,
                                                 ClientPost.PostTypeEnum.HAPPENING,
                                                 response.Data.Last.GetValueOrDefault());
                }
            }
            catch (Exception e)
            {
                // Failures are swallowed here as well and reported only through the retrieval
                // event.
                Logger.Error("[HappeningService.FetchNewerHappeningsPaged] Exception: " + e.Message, e);
                PostService.Instance.TriggerClientPostsRetrieved(new PostService.ClientPostsRetrievedEventArgs(decodeException(e), ClientPost.PostTypeEnum.HAPPENING));
            }
        }


        /// <summary>
        /// Fetches Happenings with event sorting.
        /// This is for current app variant.
        /// </summary>
        public async Task FetchRecentHappeningsWithEventSortingPagedAsync(int count = 20)
        {
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return;
            }

            try
            {
                // Unlike the other two fetches, no paging record is read, so every call asks from
                // the current time.
                var beforeTimestamp = DateTimeUtils.toUtcMillis(DateTime.Now);

                IGrapevinePostGeoAreaApi postApi = new GrapevinePostGeoAreaApi();

                ApiResponse<NewClientPostPage> response
                    = await postApi.GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETAsyncWithHttpInfo(
                        postType: ClientPost.PostTypeEnum.HAPPENING.ToString(),
                        pageSize: count,
                        pageNumber: 0,
                        postSortType: PostSortType.EVENTDATE.ToGrapevinePostSortType(),
                        appTimestamp: beforeTimestamp);

                var responseData = response.Data;
                var posts = responseData?.Content?.ToList();

                if ((responseData != null) && (posts != null))
                {
                    Logger.Debug("[HappeningService.FetchRecentHappeningsWithEventSortingPaged] Posts fetched: " + posts.Count);
                    Logger.Trace("Data: " + posts);

                    // Writes the same paging record the other two fetch methods read, so calling
                    // this can change the LastTimestamp they use next.
                    await PostService.Instance
                        .UpdatePagingInformationAsync(response.Data,
                                                      PostPageType.FEED,
                                                      postType: ClientPost.PostTypeEnum.HAPPENING,
                                                      sortType: PostSortType.EVENTDATE);

                    await PostService.Instance
                        .PersistClientPostsAsync(posts, ClientPost.PostTypeEnum.HAPPENING, response.Data.Last.GetValueOrDefault());
                }
            }
            catch (Exception e)
            {
                Logger.Error("[HappeningService.FetchRecentHappeningsWithEventSortingPaged] Exception: " + e.Message, e);
                PostService.Instance.TriggerClientPostsRetrieved(new PostService.ClientPostsRetrievedEventArgs(decodeException(e), ClientPost.PostTypeEnum.HAPPENING));
            }
        }

        #region Participation

        /// <summary>
        /// Request for sending confirmation of a user wanting to participate in a happening.
        /// </summary>
        /// <remarks>JSON is built with SharedConfiguration.Configuration</remarks>
        /// <param name="request">properties postId and userIds must be set.</param>
        /// <returns>Confirmation if request worked or not</returns>
        public async Task<ClientHappeningParticipationConfirmConfirmation> SendClientHappeningParticipationConfirmRequestAsync(ClientHappeningParticipationConfirmRequest request)
        {
            // The null check sits outside the try, so it surfaces as ArgumentNullException and not
            // as DDRequestException.
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            if (!AuthManager.Instance.IsLoggedIn)
            {
                // Logged-out callers get null instead of an exception, so callers must handle a
                // null confirmation.
                return null;
            }

            // A new client is created per request; it is built before the try, so only the request
            // and storage steps below are wrapped.
            IGrapevineHappeningEventsApi customPostEventsApi = new GrapevineHappeningEventsApi();
            try
            {
                // ConfigureAwait(true) resumes on the captured context, which is also what a plain
                // await does.
                ApiResponse<ClientHappeningParticipationConfirmConfirmation> response =
                    await customPostEventsApi.OnHappeningParticipationConfirmRequestUsingPOSTAsyncWithHttpInfo(request)
                                                        .ConfigureAwait(true);
                ClientHappeningParticipationConfirmConfirmation responseData = (ClientHappeningParticipationConfirmConfirmation)response.Data;

                // The updated happening from the confirmation is stored before the confirmation is
                // returned, so the stored copy already reflects the change when the task
                // completes.
                await PostService.Instance.PersistClientPostAsync(responseData.UpdatedHappening).ConfigureAwait(true);

                return responseData;
            }
            catch (Exception e)
            {
                Logger.Error("[HappeningService.SendClientHappeningParticipationConfirmRequestAsync] Exception: " + e.Message, e);
                // Every failure inside the try, including one while storing the happening, is
                // logged and rethrown as DDRequestException built from decodeException.
                throw new DDRequestException(decodeException(e));
            }
        }

        /// <summary>
        /// Request for sending revokement of a user wanting to participate in a happening.
        /// </summary>
        /// <remarks>JSON is built with SharedConfiguration.Configuration</remarks>
        /// <param name="request">properties postId and userIds must be set.</param>
        /// <returns>Confirmation if request worked or not</returns>
        public async Task<ClientHappeningParticipationRevokeConfirmation> SendClientHappeningParticipationRevokeRequestAsync(ClientHappeningParticipationRevokeRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // Mirrors the confirm request: null when logged out, the updated happening stored on
            // success, failures wrapped in DDRequestException.
            if (!AuthManager.Instance.IsLoggedIn)
            {
                return null;
            }

            IGrapevineHappeningEventsApi customPostEventsApi = new GrapevineHappeningEventsApi();
            try
            {
                ApiResponse<ClientHappeningParticipationRevokeConfirmation> response =
                    await customPostEventsApi.OnHappeningParticipationRevokeRequestUsingPOSTAsyncWithHttpInfo(request)
                                                        .ConfigureAwait(true);
                ClientHappeningParticipationRevokeConfirmation responseData = (ClientHappeningParticipationRevokeConfirmation)response.Data;

                // Storing happens before returning, as in the confirm request, so the stored
                // happening already reflects the revoked participation.
                await PostService.Instance.PersistClientPostAsync(responseData.UpdatedHappening).ConfigureAwait(true);

                return responseData;
            }

            catch (Exception e)
            {
                Logger.Error("[HappeningService.SendClientHappeningParticipationRevokeRequestAsync] Exception: " + e.Message, e);
                throw new DDRequestException(decodeException(e));
            }
        }

        #endregion Participation

        #region Happening post

        /// <summary>
        /// Unlike the participation requests, there is no null check or login check before the
        /// request is sent.
        /// </summary>
        public async Task<ClientPostCreateConfirmation> SendClientHappeningCreateRequestAsync(ClientHappeningCreateRequest request)
        {
            IGrapevineHappeningPostEventsApi customPostEventsApi = new GrapevineHappeningPostEventsApi();
            try
            {
                ApiResponse<ClientPostCreateConfirmation> response = await customPostEventsApi
                    .OnHappeningCreateRequestUsingPOSTAsyncWithHttpInfo(request);

                ClientPostCreateConfirmation responseData = response.Data;

                // When the confirmation carries no embedded post, the post is loaded by PostId
                // through PostService; otherwise the embedded post is stored directly without a
                // second request.
                if (responseData?.Post == null)
                {
                    await PostService.Instance.FetchClientPostAsync(responseData.PostId);
                }
                else
                {
                    await PostService.Instance.PersistClientPostAsync(responseData.Post);
                }

                // The confirmation is returned only after the post has been fetched or stored.
                return responseData;
            }
            catch (Exception e)
            {
                Logger.Error("[HappeningService.SendClientHappeningCreateRequest] Exception: " + e.Message, e);
                // Errors from the request and from the follow-up fetch or store all surface as
                // DDRequestException.
                throw new DDRequestException(decodeException(e));
            }
        }


        /// <summary>
        /// Same flow as the create request, applied to a change of an existing happening.
        /// </summary>
        public async Task<ClientPostChangeConfirmation> SendClientHappeningChangeRequestAsync(ClientHappeningChangeRequest request)
        {
            IGrapevineHappeningPostEventsApi customPostEventsApi = new GrapevineHappeningPostEventsApi();
            try
            {
                ApiResponse<ClientPostChangeConfirmation> response = await customPostEventsApi
                    .OnHappeningChangeRequestUsingPOSTAsyncWithHttpInfo(request);

                ClientPostChangeConfirmation responseData = response.Data;

                // A missing embedded post leads to a fetch by PostId, so the local copy is
                // refreshed either way.
                if (responseData?.Post == null)
                {
                    await PostService.Instance.FetchClientPostAsync(responseData.PostId);
                }
                else
                {
                    await PostService.Instance.PersistClientPostAsync(responseData.Post);
                }

                return responseData;
            }
            catch (Exception e)
            {
                Logger.Error("[HappeningService.SendClientHappeningChangeRequest] Exception: " + e.Message, e);
                throw new DDRequestException(decodeException(e));
            }
        }

        #endregion
    }
}
