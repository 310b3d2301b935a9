using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace de.bravavex.vellania.dd.SharedComponents.LieferBar
{
    /// <summary>
    /// The contact persons of a LieferBar community.
    /// </summary>
    public class ParticipantsCommunityContactApi : IParticipantsCommunityContactApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public ParticipantsCommunityContactApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public ParticipantsCommunityContactApi(SharedConfiguration configuration = null)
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
        /// Gets the email address to reach the community's contact persons.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public string GetContactPersonEmailUsingGET(string communityId, string authorization = null)
        {
            return GetContactPersonEmailUsingGETWithHttpInfo(communityId, authorization).Data;
        }

        /// <summary>
        /// Gets the email address to reach the community's contact persons. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<string> GetContactPersonEmailUsingGETWithHttpInfo(string communityId, string authorization = null)
        {
            return GetContactPersonEmailUsingGETRequest(communityId, authorization).Send<string>();
        }

        /// <summary>
        /// Gets the email address to reach the community's contact persons.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<string> GetContactPersonEmailUsingGETAsync(string communityId, string authorization = null)
        {
            return (await GetContactPersonEmailUsingGETAsyncWithHttpInfo(communityId, authorization).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the email address to reach the community's contact persons. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<string>> GetContactPersonEmailUsingGETAsyncWithHttpInfo(string communityId, string authorization = null)
        {
            return await GetContactPersonEmailUsingGETRequest(communityId, authorization).SendAsync<string>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /community/{communityId}/contactperson/email
        /// </summary>
        private ApiRequest GetContactPersonEmailUsingGETRequest(string communityId, string authorization)
        {
            return new ApiRequest(this, "GetContactPersonEmailUsingGET", Method.GET, "/community/{communityId}/contactperson/email")
                .Require(communityId, "communityId")
                .PathParam("communityId", communityId)
                .HeaderParam("Authorization", authorization);
        }

        /// <summary>
        /// Gets the community's contact persons.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<ClientPerson> GetContactPersonsUsingGET(string communityId, string authorization = null)
        {
            return GetContactPersonsUsingGETWithHttpInfo(communityId, authorization).Data;
        }

        /// <summary>
        /// Gets the community's contact persons. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<ClientPerson>> GetContactPersonsUsingGETWithHttpInfo(string communityId, string authorization = null)
        {
            return GetContactPersonsUsingGETRequest(communityId, authorization).Send<List<ClientPerson>>();
        }

        /// <summary>
        /// Gets the community's contact persons.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<ClientPerson>> GetContactPersonsUsingGETAsync(string communityId, string authorization = null)
        {
            return (await GetContactPersonsUsingGETAsyncWithHttpInfo(communityId, authorization).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the community's contact persons. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientPerson>>> GetContactPersonsUsingGETAsyncWithHttpInfo(string communityId, string authorization = null)
        {
            return await GetContactPersonsUsingGETRequest(communityId, authorization).SendAsync<List<ClientPerson>>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /community/{communityId}/contactperson
        /// </summary>
        private ApiRequest GetContactPersonsUsingGETRequest(string communityId, string authorization)
        {
            return new ApiRequest(this, "GetContactPersonsUsingGET", Method.GET, "/community/{communityId}/contactperson")
                .Require(communityId, "communityId")
                .PathParam("communityId", communityId)
                .HeaderParam("Authorization", authorization);
        }
    }
}
