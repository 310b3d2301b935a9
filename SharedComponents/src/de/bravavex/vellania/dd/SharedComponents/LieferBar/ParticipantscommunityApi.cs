using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace de.bravavex.vellania.dd.SharedComponents.LieferBar
{
    /// <summary>
    /// LieferBar communities.
    /// </summary>
    public class ParticipantscommunityApi : IParticipantscommunityApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public ParticipantscommunityApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public ParticipantscommunityApi(SharedConfiguration configuration = null)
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
        /// Finds the community nearest to a position.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public Community FindNearestCommunityUsingGET(double? longitude, double? latitude, bool? strict = null)
        {
            return FindNearestCommunityUsingGETWithHttpInfo(longitude, latitude, strict).Data;
        }

        /// <summary>
        /// Finds the community nearest to a position. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<Community> FindNearestCommunityUsingGETWithHttpInfo(double? longitude, double? latitude, bool? strict = null)
        {
            return FindNearestCommunityUsingGETRequest(longitude, latitude, strict).Send<Community>();
        }

        /// <summary>
        /// Finds the community nearest to a position.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<Community> FindNearestCommunityUsingGETAsync(double? longitude, double? latitude, bool? strict = null)
        {
            return (await FindNearestCommunityUsingGETAsyncWithHttpInfo(longitude, latitude, strict).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Finds the community nearest to a position. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<Community>> FindNearestCommunityUsingGETAsyncWithHttpInfo(double? longitude, double? latitude, bool? strict = null)
        {
            return await FindNearestCommunityUsingGETRequest(longitude, latitude, strict).SendAsync<Community>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /community/nearest
        /// </summary>
        private ApiRequest FindNearestCommunityUsingGETRequest(double? longitude, double? latitude, bool? strict)
        {
            return new ApiRequest(this, "FindNearestCommunityUsingGET", Method.GET, "/community/nearest")
                .Require(longitude, "longitude")
                .Require(latitude, "latitude")
                .QueryParam("latitude", latitude)
                .QueryParam("longitude", longitude)
                .QueryParam("strict", strict);
        }

        /// <summary>
        /// Gets all communities.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<Community> GetCommunitiesUsingGET(bool? getDemoData = null)
        {
            return GetCommunitiesUsingGETWithHttpInfo(getDemoData).Data;
        }

        /// <summary>
        /// Gets all communities. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<Community>> GetCommunitiesUsingGETWithHttpInfo(bool? getDemoData = null)
        {
            return GetCommunitiesUsingGETRequest(getDemoData).Send<List<Community>>();
        }

        /// <summary>
        /// Gets all communities.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<Community>> GetCommunitiesUsingGETAsync(bool? getDemoData = null)
        {
            return (await GetCommunitiesUsingGETAsyncWithHttpInfo(getDemoData).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets all communities. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<Community>>> GetCommunitiesUsingGETAsyncWithHttpInfo(bool? getDemoData = null)
        {
            return await GetCommunitiesUsingGETRequest(getDemoData).SendAsync<List<Community>>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /community
        /// </summary>
        private ApiRequest GetCommunitiesUsingGETRequest(bool? getDemoData)
        {
            return new ApiRequest(this, "GetCommunitiesUsingGET", Method.GET, "/community")
                .QueryParam("getDemoData", getDemoData);
        }

        /// <summary>
        /// Gets one community.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public Community GetCommunityUsingGET(string communityId)
        {
            return GetCommunityUsingGETWithHttpInfo(communityId).Data;
        }

        /// <summary>
        /// Gets one community. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<Community> GetCommunityUsingGETWithHttpInfo(string communityId)
        {
            return GetCommunityUsingGETRequest(communityId).Send<Community>();
        }

        /// <summary>
        /// Gets one community.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<Community> GetCommunityUsingGETAsync(string communityId)
        {
            return (await GetCommunityUsingGETAsyncWithHttpInfo(communityId).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets one community. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<Community>> GetCommunityUsingGETAsyncWithHttpInfo(string communityId)
        {
            return await GetCommunityUsingGETRequest(communityId).SendAsync<Community>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /community/{communityId}
        /// </summary>
        private ApiRequest GetCommunityUsingGETRequest(string communityId)
        {
            return new ApiRequest(this, "GetCommunityUsingGET", Method.GET, "/community/{communityId}")
                .Require(communityId, "communityId")
                .PathParam("communityId", communityId);
        }

        /// <summary>
        /// Gets the own person's home community.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public Community GetHomeCommunityUsingGET(string authorization = null, string appVariantIdentifier = null)
        {
            return GetHomeCommunityUsingGETWithHttpInfo(authorization, appVariantIdentifier).Data;
        }

        /// <summary>
        /// Gets the own person's home community. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<Community> GetHomeCommunityUsingGETWithHttpInfo(string authorization = null, string appVariantIdentifier = null)
        {
            return GetHomeCommunityUsingGETRequest(authorization, appVariantIdentifier).Send<Community>();
        }

        /// <summary>
        /// Gets the own person's home community.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<Community> GetHomeCommunityUsingGETAsync(string authorization = null, string appVariantIdentifier = null)
        {
            return (await GetHomeCommunityUsingGETAsyncWithHttpInfo(authorization, appVariantIdentifier).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the own person's home community. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<Community>> GetHomeCommunityUsingGETAsyncWithHttpInfo(string authorization = null, string appVariantIdentifier = null)
        {
            return await GetHomeCommunityUsingGETRequest(authorization, appVariantIdentifier).SendAsync<Community>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /community/home
        /// </summary>
        private ApiRequest GetHomeCommunityUsingGETRequest(string authorization, string appVariantIdentifier)
        {
            return new ApiRequest(this, "GetHomeCommunityUsingGET", Method.GET, "/community/home")
                .HeaderParam("Authorization", authorization)
                .HeaderParam("appVariantIdentifier", appVariantIdentifier);
        }
    }
}
