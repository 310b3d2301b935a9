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
    /// The comments of a post, and single comments.
    /// </summary>
    public class GrapevinecommentApi : IGrapevinecommentApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public GrapevinecommentApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public GrapevinecommentApi(SharedConfiguration configuration = null)
        {
            this.Configuration = configuration ?? SharedConfiguration.Default;
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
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
            return this.Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        /// <summary>
        /// GET /grapevine/comment
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<ClientComment> GetAllCommentsForPostUsingGET(string postId)
        {
            return GetAllCommentsForPostUsingGETRequest(postId).Send<List<ClientComment>>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/comment
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<ClientComment>> GetAllCommentsForPostUsingGETWithHttpInfo(string postId)
        {
            return GetAllCommentsForPostUsingGETRequest(postId).Send<List<ClientComment>>(true);
        }

        /// <summary>
        /// GET /grapevine/comment
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<ClientComment>> GetAllCommentsForPostUsingGETAsync(string postId)
        {
            return (await GetAllCommentsForPostUsingGETRequest(postId).SendAsync<List<ClientComment>>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/comment
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientComment>>> GetAllCommentsForPostUsingGETAsyncWithHttpInfo(string postId)
        {
            return await GetAllCommentsForPostUsingGETRequest(postId).SendAsync<List<ClientComment>>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/comment/{commentId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientComment ReadSingleCommentUsingGET(string commentId)
        {
            return ReadSingleCommentUsingGETRequest(commentId).Send<ClientComment>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/comment/{commentId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientComment> ReadSingleCommentUsingGETWithHttpInfo(string commentId)
        {
            return ReadSingleCommentUsingGETRequest(commentId).Send<ClientComment>(true);
        }

        /// <summary>
        /// GET /grapevine/comment/{commentId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientComment> ReadSingleCommentUsingGETAsync(string commentId)
        {
            return (await ReadSingleCommentUsingGETRequest(commentId).SendAsync<ClientComment>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/comment/{commentId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientComment>> ReadSingleCommentUsingGETAsyncWithHttpInfo(string commentId)
        {
            return await ReadSingleCommentUsingGETRequest(commentId).SendAsync<ClientComment>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/comment
        /// </summary>
        private ApiRequest GetAllCommentsForPostUsingGETRequest(string postId)
        {
            var apiRequest = new ApiRequest(this, "GetAllCommentsForPostUsingGET", Method.GET, "/grapevine/comment");
            apiRequest.QueryParam("postId", postId);
            return apiRequest;
        }

        /// <summary>
        /// GET /grapevine/comment/{commentId}
        /// </summary>
        private ApiRequest ReadSingleCommentUsingGETRequest(string commentId)
        {
            var apiRequest = new ApiRequest(this, "ReadSingleCommentUsingGET", Method.GET, "/grapevine/comment/{commentId}");
            apiRequest.Require(commentId, "commentId").PathParam("commentId", commentId);
            return apiRequest;
        }

    }
}
