using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace DorfFunkShared.Services.HappeningParticipation.Exchange
{
    /// <summary>
    /// The participants of a happening, page by page.
    /// </summary>
    public class GrapevineHappeningApi : IGrapevineHappeningApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public GrapevineHappeningApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public GrapevineHappeningApi(SharedConfiguration configuration = null)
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
        /// GET /grapevine/happening/{happeningId}/participants
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientHappeningParticipantsPage GetAllParticipantsByIdUsingGET(string happeningId, int? count = null, int? page = null)
        {
            return GetAllParticipantsByIdUsingGETRequest(happeningId, count, page).Send<ClientHappeningParticipantsPage>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/happening/{happeningId}/participants
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientHappeningParticipantsPage> GetAllParticipantsByIdUsingGETWithHttpInfo(string happeningId, int? count = null, int? page = null)
        {
            return GetAllParticipantsByIdUsingGETRequest(happeningId, count, page).Send<ClientHappeningParticipantsPage>(true);
        }

        /// <summary>
        /// GET /grapevine/happening/{happeningId}/participants
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientHappeningParticipantsPage> GetAllParticipantsByIdUsingGETAsync(string happeningId, int? count = null, int? page = null)
        {
            return (await GetAllParticipantsByIdUsingGETRequest(happeningId, count, page).SendAsync<ClientHappeningParticipantsPage>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/happening/{happeningId}/participants
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientHappeningParticipantsPage>> GetAllParticipantsByIdUsingGETAsyncWithHttpInfo(string happeningId, int? count = null, int? page = null)
        {
            return await GetAllParticipantsByIdUsingGETRequest(happeningId, count, page).SendAsync<ClientHappeningParticipantsPage>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/happening/{happeningId}/participants
        /// </summary>
        private ApiRequest GetAllParticipantsByIdUsingGETRequest(string happeningId, int? count, int? page)
        {
            var apiRequest = new ApiRequest(this, "GetAllParticipantsByIdUsingGET", Method.GET, "/grapevine/happening/{happeningId}/participants");
            apiRequest.Require(happeningId, "happeningId").PathParam("happeningId", happeningId);
            apiRequest.QueryParam("count", count);
            apiRequest.QueryParam("page", page);
            return apiRequest;
        }

    }
}
