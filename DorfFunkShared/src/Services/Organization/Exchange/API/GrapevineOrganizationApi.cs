using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;
using DorfFunkShared.Services.Organization.Exchange.Model;

namespace DorfFunkShared.Services.Organization.Exchange.API
{
    /// <summary>
    /// The organizations available in the selected geo areas.
    /// </summary>
    public class GrapevineOrganizationApi : IGrapevineOrganizationApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public GrapevineOrganizationApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public GrapevineOrganizationApi(SharedConfiguration configuration = null)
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
        /// GET /grapevine/organization
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<ClientOrganization> GetAllAvailableOrganizationsUsingGET(List<string> requiredTags = null)
        {
            return GetAllAvailableOrganizationsUsingGETRequest(requiredTags).Send<List<ClientOrganization>>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/organization
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<ClientOrganization>> GetAllAvailableOrganizationsUsingGETWithHttpInfo(List<string> requiredTags = null)
        {
            return GetAllAvailableOrganizationsUsingGETRequest(requiredTags).Send<List<ClientOrganization>>(true);
        }

        /// <summary>
        /// GET /grapevine/organization/{organizationId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientOrganization GetOrganizationByIdUsingGET(string organizationId)
        {
            return GetOrganizationByIdUsingGETRequest(organizationId).Send<ClientOrganization>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/organization/{organizationId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientOrganization> GetOrganizationByIdUsingGETWithHttpInfo(string organizationId)
        {
            return GetOrganizationByIdUsingGETRequest(organizationId).Send<ClientOrganization>(true);
        }

        /// <summary>
        /// GET /grapevine/organization
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<ClientOrganization>> GetAllAvailableOrganizationsUsingGETAsync(List<string> requiredTags = null)
        {
            return (await GetAllAvailableOrganizationsUsingGETRequest(requiredTags).SendAsync<List<ClientOrganization>>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/organization
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientOrganization>>> GetAllAvailableOrganizationsUsingGETAsyncWithHttpInfo(List<string> requiredTags = null)
        {
            return await GetAllAvailableOrganizationsUsingGETRequest(requiredTags).SendAsync<List<ClientOrganization>>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/organization/{organizationId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientOrganization> GetOrganizationByIdUsingGETAsync(string organizationId)
        {
            return (await GetOrganizationByIdUsingGETRequest(organizationId).SendAsync<ClientOrganization>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/organization/{organizationId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientOrganization>> GetOrganizationByIdUsingGETAsyncWithHttpInfo(string organizationId)
        {
            return await GetOrganizationByIdUsingGETRequest(organizationId).SendAsync<ClientOrganization>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/organization
        /// </summary>
        private ApiRequest GetAllAvailableOrganizationsUsingGETRequest(List<string> requiredTags)
        {
            var apiRequest = new ApiRequest(this, "GetAllAvailableOrganizationsUsingGET", Method.GET, "/grapevine/organization");
            apiRequest.QueryParam("requiredTags", requiredTags, "multi");
            return apiRequest;
        }

        /// <summary>
        /// GET /grapevine/organization/{organizationId}
        /// </summary>
        private ApiRequest GetOrganizationByIdUsingGETRequest(string organizationId)
        {
            var apiRequest = new ApiRequest(this, "GetOrganizationByIdUsingGET", Method.GET, "/grapevine/organization/{organizationId}");
            apiRequest.Require(organizationId, "organizationId").PathParam("organizationId", organizationId);
            return apiRequest;
        }

    }
}
