/*
 * Wraps the grapevine post endpoints of a generated REST client. Each public method builds an
 * ApiRequest through a private ...Request helper that sets the path, the headers and the query
 * parameters, then sends it synchronously or asynchronously. Every endpoint comes in four forms:
 * sync or async, each returning either just the deserialized body or the whole ApiResponse.
 * Requests are given this instance, whose Configuration and ExceptionFactory the constructors set
 * before any call. Two overloads at the end build their requests inline with fewer parameters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Posts of the app variant, of the person, and single posts.
    /// </summary>
    public class GrapevinepostApi : IGrapevinepostApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public GrapevinepostApi(string basePath)
        {
            // A new ApiClient is made for this base path, so this instance doesn't share its
            // client with SharedConfiguration.Default.
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            // Replaces the field's null-returning default with the shared factory.
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public GrapevinepostApi(SharedConfiguration configuration = null)
        {
            this.Configuration = configuration ?? SharedConfiguration.Default;
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
            // Links the client back to its configuration only when it has none, so a client
            // already tied to another configuration keeps that one.
            if (this.Configuration.ApiClient.Configuration == null)
            {
                this.Configuration.ApiClient.Configuration = this.Configuration;
            }
        }

        /// <summary>
        /// The configuration the requests are built and sent with.
        /// </summary>
        public SharedConfiguration Configuration { get; set; }

        /// <summary>
        /// Decides from each response whether the call failed. Only a single delegate is
        /// accepted, since only one exception can be thrown; null turns the check off.
        /// </summary>
        public ExceptionFactory ExceptionFactory
        {
            get
            {
                // The check runs on every read, not in the setter, so assigning a combined
                // delegate succeeds and the error appears at the next get; a null value passes the
                // check and is returned unchanged.
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// The base URL the requests go to.
        /// </summary>
        public string GetBasePath()
        {
            // Read from the RestSharp client on each call, so the result reflects any later change
            // to that client's BaseUrl.
            return this.Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        /// <summary>
        /// GET /grapevine/post
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public NewClientPostPage GetAllPostsForAppVariantUsingGET(string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null)
        {
            // Returns only Data and drops the status code and headers; the WithHttpInfo form
            // returns them too.
            return GetAllPostsForAppVariantUsingGETRequest(authorization, appVariantIdentifier, type, page, count, lastActivity).Send<NewClientPostPage>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/post
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<NewClientPostPage> GetAllPostsForAppVariantUsingGETWithHttpInfo(string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null)
        {
            return GetAllPostsForAppVariantUsingGETRequest(authorization, appVariantIdentifier, type, page, count, lastActivity).Send<NewClientPostPage>(true);
        }

        /// <summary>
        /// GET /grapevine/post/timewindow
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public NewClientPostPage GetAllPostsForAppVariantWithinTimeWindowUsingGET(string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null, long? startTime = null, long? endTime = null)
        {
            // startTime and endTime are passed unchanged as query parameters, in addition to the
            // /grapevine/post filters.
            return GetAllPostsForAppVariantWithinTimeWindowUsingGETRequest(authorization, appVariantIdentifier, type, page, count, lastActivity, startTime, endTime).Send<NewClientPostPage>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/post/timewindow
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<NewClientPostPage> GetAllPostsForAppVariantWithinTimeWindowUsingGETWithHttpInfo(string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null, long? startTime = null, long? endTime = null)
        {
            return GetAllPostsForAppVariantWithinTimeWindowUsingGETRequest(authorization, appVariantIdentifier, type, page, count, lastActivity, startTime, endTime).Send<NewClientPostPage>(true);
        }

        /// <summary>
        /// GET /grapevine/post/own
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public NewClientPostPage GetAllPostsPersonUsingGET(string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null)
        {
            // Takes the same filters as /grapevine/post but sends them to the /own path.
            return GetAllPostsPersonUsingGETRequest(authorization, appVariantIdentifier, type, page, count, lastActivity).Send<NewClientPostPage>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/post/own
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<NewClientPostPage> GetAllPostsPersonUsingGETWithHttpInfo(string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null)
        {
            return GetAllPostsPersonUsingGETRequest(authorization, appVariantIdentifier, type, page, count, lastActivity).Send<NewClientPostPage>(true);
        }

        /// <summary>
        /// GET /grapevine/post/ownActivity
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public NewClientPostPage GetAllPostsWithActivitiesFromPersonUsingGET(string authorization = null, string appVariantIdentifier = null, int? page = null, int? count = null)
        {
            // This endpoint takes only paging, with no type or lastActivity filter.
            return GetAllPostsWithActivitiesFromPersonUsingGETRequest(authorization, appVariantIdentifier, page, count).Send<NewClientPostPage>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/post/ownActivity
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<NewClientPostPage> GetAllPostsWithActivitiesFromPersonUsingGETWithHttpInfo(string authorization = null, string appVariantIdentifier = null, int? page = null, int? count = null)
        {
            return GetAllPostsWithActivitiesFromPersonUsingGETRequest(authorization, appVariantIdentifier, page, count).Send<NewClientPostPage>(true);
        }

        /// <summary>
        /// GET /grapevine/post/{postId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientPost ReadSinglePostUsingGET(string postId, string authorization = null, string appVariantIdentifier = null)
        {
            // postId fills the path, and the other two arguments go into headers.
            return ReadSinglePostUsingGETRequest(postId, authorization, appVariantIdentifier).Send<ClientPost>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/post/{postId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientPost> ReadSinglePostUsingGETWithHttpInfo(string postId, string authorization = null, string appVariantIdentifier = null)
        {
            return ReadSinglePostUsingGETRequest(postId, authorization, appVariantIdentifier).Send<ClientPost>(true);
        }

        /// <summary>
        /// GET /grapevine/post
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<NewClientPostPage> GetAllPostsForAppVariantUsingGETAsync(string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null)
        {
            // ConfigureAwait(false) lets the continuation run off the caller's synchronization
            // context, so the caller's UI thread doesn't have to be free to finish the call; Data
            // is read after the await completes.
            return (await GetAllPostsForAppVariantUsingGETRequest(authorization, appVariantIdentifier, type, page, count, lastActivity).SendAsync<NewClientPostPage>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/post
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<NewClientPostPage>> GetAllPostsForAppVariantUsingGETAsyncWithHttpInfo(string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null)
        {
            return await GetAllPostsForAppVariantUsingGETRequest(authorization, appVariantIdentifier, type, page, count, lastActivity).SendAsync<NewClientPostPage>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/post/timewindow
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<NewClientPostPage> GetAllPostsForAppVariantWithinTimeWindowUsingGETAsync(string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null, long? startTime = null, long? endTime = null)
        {
            return (await GetAllPostsForAppVariantWithinTimeWindowUsingGETRequest(authorization, appVariantIdentifier, type, page, count, lastActivity, startTime, endTime).SendAsync<NewClientPostPage>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/post/timewindow
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<NewClientPostPage>> GetAllPostsForAppVariantWithinTimeWindowUsingGETAsyncWithHttpInfo(string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null, long? startTime = null, long? endTime = null)
        {
            return await GetAllPostsForAppVariantWithinTimeWindowUsingGETRequest(authorization, appVariantIdentifier, type, page, count, lastActivity, startTime, endTime).SendAsync<NewClientPostPage>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/post/own
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<NewClientPostPage> GetAllPostsPersonUsingGETAsync(string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null)
        {
            return (await GetAllPostsPersonUsingGETRequest(authorization, appVariantIdentifier, type, page, count, lastActivity).SendAsync<NewClientPostPage>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/post/own
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<NewClientPostPage>> GetAllPostsPersonUsingGETAsyncWithHttpInfo(string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null)
        {
            return await GetAllPostsPersonUsingGETRequest(authorization, appVariantIdentifier, type, page, count, lastActivity).SendAsync<NewClientPostPage>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/post/ownActivity
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<NewClientPostPage> GetAllPostsWithActivitiesFromPersonUsingGETAsync(string authorization = null, string appVariantIdentifier = null, int? page = null, int? count = null)
        {
            return (await GetAllPostsWithActivitiesFromPersonUsingGETRequest(authorization, appVariantIdentifier, page, count).SendAsync<NewClientPostPage>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/post/ownActivity
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<NewClientPostPage>> GetAllPostsWithActivitiesFromPersonUsingGETAsyncWithHttpInfo(string authorization = null, string appVariantIdentifier = null, int? page = null, int? count = null)
        {
            return await GetAllPostsWithActivitiesFromPersonUsingGETRequest(authorization, appVariantIdentifier, page, count).SendAsync<NewClientPostPage>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/post/{postId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ClientPost> ReadSinglePostUsingGETAsync(string postId, string authorization = null, string appVariantIdentifier = null)
        {
            return (await ReadSinglePostUsingGETRequest(postId, authorization, appVariantIdentifier).SendAsync<ClientPost>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/post/{postId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<ClientPost>> ReadSinglePostUsingGETAsyncWithHttpInfo(string postId, string authorization = null, string appVariantIdentifier = null)
        {
            return await ReadSinglePostUsingGETRequest(postId, authorization, appVariantIdentifier).SendAsync<ClientPost>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/post
        /// </summary>
        private ApiRequest GetAllPostsForAppVariantUsingGETRequest(string authorization, string appVariantIdentifier, string type, int? page, int? count, bool? lastActivity)
        {
            // The operation name, HTTP method and path template go to the constructor; every
            // optional parameter after that is passed even when null, so this helper leaves it to
            // ApiRequest whether a null value is sent.
            var apiRequest = new ApiRequest(this, "GetAllPostsForAppVariantUsingGET", Method.GET, "/grapevine/post");
            // Authorization and appVariantIdentifier are sent as HTTP headers, not as query
            // parameters.
            apiRequest.HeaderParam("Authorization", authorization);
            apiRequest.HeaderParam("appVariantIdentifier", appVariantIdentifier);
            apiRequest.QueryParam("type", type);
            apiRequest.QueryParam("page", page);
            // The PostService overloads at the end of the class send their size argument under
            // this same count key.
            apiRequest.QueryParam("count", count);
            apiRequest.QueryParam("lastActivity", lastActivity);
            return apiRequest;
        }

        /// <summary>
        /// GET /grapevine/post/timewindow
        /// </summary>
        private ApiRequest GetAllPostsForAppVariantWithinTimeWindowUsingGETRequest(string authorization, string appVariantIdentifier, string type, int? page, int? count, bool? lastActivity, long? startTime, long? endTime)
        {
            var apiRequest = new ApiRequest(this, "GetAllPostsForAppVariantWithinTimeWindowUsingGET", Method.GET, "/grapevine/post/timewindow");
            apiRequest.HeaderParam("Authorization", authorization);
            apiRequest.HeaderParam("appVariantIdentifier", appVariantIdentifier);
            apiRequest.QueryParam("type", type);
            apiRequest.QueryParam("page", page);
            apiRequest.QueryParam("count", count);
            apiRequest.QueryParam("lastActivity", lastActivity);
            // The two time bounds are the only parameters that differ from the /grapevine/post
            // request.
            apiRequest.QueryParam("startTime", startTime);
            apiRequest.QueryParam("endTime", endTime);
            return apiRequest;
        }

        /// <summary>
        /// GET /grapevine/post/own
        /// </summary>
        private ApiRequest GetAllPostsPersonUsingGETRequest(string authorization, string appVariantIdentifier, string type, int? page, int? count, bool? lastActivity)
        {
            var apiRequest = new ApiRequest(this, "GetAllPostsPersonUsingGET", Method.GET, "/grapevine/post/own");
            apiRequest.HeaderParam("Authorization", authorization);
            apiRequest.HeaderParam("appVariantIdentifier", appVariantIdentifier);
            apiRequest.QueryParam("type", type);
            apiRequest.QueryParam("page", page);
            apiRequest.QueryParam("count", count);
            apiRequest.QueryParam("lastActivity", lastActivity);
            return apiRequest;
        }

        /// <summary>
        /// GET /grapevine/post/ownActivity
        /// </summary>
        private ApiRequest GetAllPostsWithActivitiesFromPersonUsingGETRequest(string authorization, string appVariantIdentifier, int? page, int? count)
        {
            var apiRequest = new ApiRequest(this, "GetAllPostsWithActivitiesFromPersonUsingGET", Method.GET, "/grapevine/post/ownActivity");
            apiRequest.HeaderParam("Authorization", authorization);
            apiRequest.HeaderParam("appVariantIdentifier", appVariantIdentifier);
            apiRequest.QueryParam("page", page);
            apiRequest.QueryParam("count", count);
            return apiRequest;
        }

        /// <summary>
        /// GET /grapevine/post/{postId}
        /// </summary>
        private ApiRequest ReadSinglePostUsingGETRequest(string postId, string authorization, string appVariantIdentifier)
        {
            // The path keeps the {postId} placeholder, which PathParam fills using the same name.
            var apiRequest = new ApiRequest(this, "ReadSinglePostUsingGET", Method.GET, "/grapevine/post/{postId}");
            // Require is called on postId before the value is put into the path, chained on the
            // same request.
            apiRequest.Require(postId, "postId").PathParam("postId", postId);
            apiRequest.HeaderParam("Authorization", authorization);
            apiRequest.HeaderParam("appVariantIdentifier", appVariantIdentifier);
            return apiRequest;
        }

    

        /// <summary>
        /// GET /grapevine/post/own, with the parameters PostService passes (postType, page, size).
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<NewClientPostPage>> GetAllPostsPersonUsingGETAsyncWithHttpInfo(string postType = null, int? page = null, int? size = null)
        {
            // Builds the request inline and sets no header parameters, unlike the helpers above;
            // postType goes out as type and size as count, and SendAsync is called without the
            // argument the other forms pass. A positional call with a string followed by integers
            // binds to this overload, since the other one expects strings in its second and third
            // positions.
            return await new ApiRequest(this, "GetAllPostsPersonUsingGET", Method.GET, "/grapevine/post/own")
                .QueryParam("type", postType)
                .QueryParam("page", page)
                .QueryParam("count", size)
                .SendAsync<NewClientPostPage>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/post/ownActivity, with the parameters PostService passes (page, size).
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<NewClientPostPage>> GetAllPostsWithActivitiesFromPersonUsingGETAsyncWithHttpInfo(int? page = null, int? size = null)
        {
            // The same inline pattern for /grapevine/post/ownActivity: size goes out as count, and
            // this method sets no headers.
            return await new ApiRequest(this, "GetAllPostsWithActivitiesFromPersonUsingGET", Method.GET, "/grapevine/post/ownActivity")
                .QueryParam("page", page)
                .QueryParam("count", size)
                .SendAsync<NewClientPostPage>().ConfigureAwait(false);
        }
    }
}
