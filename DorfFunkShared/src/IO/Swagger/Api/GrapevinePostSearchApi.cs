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
    /// Searching posts by text.
    /// </summary>
    public class GrapevinePostSearchApi : IGrapevinePostSearchApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public GrapevinePostSearchApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public GrapevinePostSearchApi(SharedConfiguration configuration = null)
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
        /// GET /grapevine/post/search
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public NewClientPostPage SearchPostsUsingGET(string searchTerm, int? page = null, int? size = null)
        {
            return SearchPostsUsingGETRequest(searchTerm, page, size).Send<NewClientPostPage>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/post/search
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<NewClientPostPage> SearchPostsUsingGETWithHttpInfo(string searchTerm, int? page = null, int? size = null)
        {
            return SearchPostsUsingGETRequest(searchTerm, page, size).Send<NewClientPostPage>(true);
        }

        /// <summary>
        /// GET /grapevine/post/search
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<NewClientPostPage> SearchPostsUsingGETAsync(string searchTerm, int? page = null, int? size = null)
        {
            return (await SearchPostsUsingGETRequest(searchTerm, page, size).SendAsync<NewClientPostPage>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/post/search
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<NewClientPostPage>> SearchPostsUsingGETAsyncWithHttpInfo(string searchTerm, int? page = null, int? size = null)
        {
            return await SearchPostsUsingGETRequest(searchTerm, page, size).SendAsync<NewClientPostPage>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/post/search
        /// </summary>
        private ApiRequest SearchPostsUsingGETRequest(string searchTerm, int? page, int? size)
        {
            var apiRequest = new ApiRequest(this, "SearchPostsUsingGET", Method.GET, "/grapevine/post/search");
            apiRequest.QueryParam("searchTerm", searchTerm);
            apiRequest.QueryParam("page", page);
            apiRequest.QueryParam("size", size);
            return apiRequest;
        }

    }
}
