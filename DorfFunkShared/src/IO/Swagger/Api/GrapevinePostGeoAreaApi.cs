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
    /// The posts of the app variant in the selected geo areas, page by page.
    /// </summary>
    public class GrapevinePostGeoAreaApi : IGrapevinePostGeoAreaApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public GrapevinePostGeoAreaApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public GrapevinePostGeoAreaApi(SharedConfiguration configuration = null)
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
        /// GET /grapevine/post/geoarea
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public NewClientPostPage GetAllPostsByAppVariantAndSelectedGeoAreasUsingGET(int? page = null, int? size = null, string postType = null, GrapevinePostSortType? sortType = null, long? startTime = null, long? endTime = null, List<string> requiredOrgTags = null, List<string> forbOrgTags = null)
        {
            return GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETRequest(page, size, postType, sortType, startTime, endTime, requiredOrgTags, forbOrgTags).Send<NewClientPostPage>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/post/geoarea
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<NewClientPostPage> GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETWithHttpInfo(int? page = null, int? size = null, string postType = null, GrapevinePostSortType? sortType = null, long? startTime = null, long? endTime = null, List<string> requiredOrgTags = null, List<string> forbOrgTags = null)
        {
            return GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETRequest(page, size, postType, sortType, startTime, endTime, requiredOrgTags, forbOrgTags).Send<NewClientPostPage>(true);
        }

        /// <summary>
        /// GET /grapevine/post/geoarea
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<NewClientPostPage> GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETAsync(int? page = null, int? size = null, string postType = null, GrapevinePostSortType? sortType = null, long? startTime = null, long? endTime = null, List<string> requiredOrgTags = null, List<string> forbOrgTags = null)
        {
            return (await GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETRequest(page, size, postType, sortType, startTime, endTime, requiredOrgTags, forbOrgTags).SendAsync<NewClientPostPage>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/post/geoarea
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<NewClientPostPage>> GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETAsyncWithHttpInfo(int? page = null, int? size = null, string postType = null, GrapevinePostSortType? sortType = null, long? startTime = null, long? endTime = null, List<string> requiredOrgTags = null, List<string> forbOrgTags = null)
        {
            return await GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETRequest(page, size, postType, sortType, startTime, endTime, requiredOrgTags, forbOrgTags).SendAsync<NewClientPostPage>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/post/geoarea
        /// </summary>
        private ApiRequest GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETRequest(int? page, int? size, string postType, GrapevinePostSortType? sortType, long? startTime, long? endTime, List<string> requiredOrgTags, List<string> forbOrgTags)
        {
            var apiRequest = new ApiRequest(this, "GetAllPostsByAppVariantAndSelectedGeoAreasUsingGET", Method.GET, "/grapevine/post/geoarea");
            apiRequest.QueryParam("page", page);
            apiRequest.QueryParam("size", size);
            apiRequest.QueryParam("postType", postType);
            apiRequest.QueryParam("sortType", sortType);
            apiRequest.QueryParam("startTime", startTime);
            apiRequest.QueryParam("endTime", endTime);
            apiRequest.QueryParam("requiredOrgTags", requiredOrgTags, "multi");
            apiRequest.QueryParam("forbOrgTags", forbOrgTags, "multi");
            return apiRequest;
        }

    

        /// <summary>
        /// GET /grapevine/post/geoarea, with the parameter names HappeningService uses
        /// (pageSize = size, pageNumber = page, postSortType = sortType, startTime = timestamp, else appTimestamp).
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<NewClientPostPage>> GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETAsyncWithHttpInfo(string postType, int? pageSize, int? pageNumber, GrapevinePostSortType? postSortType, long? appTimestamp, long? timestamp = null)
        {
            return await GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETRequest(pageNumber, pageSize, postType, postSortType, timestamp ?? appTimestamp, null, null, null)
                .SendAsync<NewClientPostPage>(true).ConfigureAwait(false);
        }
    }
}
