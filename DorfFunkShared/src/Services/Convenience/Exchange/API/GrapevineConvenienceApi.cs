using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace DorfFunkShared.Services.Convenience.Exchange.API
{
    /// <summary>
    /// The conveniences available in the selected geo areas.
    /// </summary>
    public class GrapevineConvenienceApi : IGrapevineConvenienceApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public GrapevineConvenienceApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public GrapevineConvenienceApi(SharedConfiguration configuration = null)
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
        /// GET /grapevine/convenience
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<Model.ClientConvenience> GetAllAvailableConveniencesUsingGET()
        {
            return GetAllAvailableConveniencesUsingGETRequest().Send<List<Model.ClientConvenience>>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/convenience
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<Model.ClientConvenience>> GetAllAvailableConveniencesUsingGETWithHttpInfo()
        {
            return GetAllAvailableConveniencesUsingGETRequest().Send<List<Model.ClientConvenience>>(true);
        }

        /// <summary>
        /// GET /grapevine/convenience/{convenienceId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public Model.ClientConvenience GetConvenienceByIdUsingGET(string convenienceId)
        {
            return GetConvenienceByIdUsingGETRequest(convenienceId).Send<Model.ClientConvenience>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/convenience/{convenienceId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<Model.ClientConvenience> GetConvenienceByIdUsingGETWithHttpInfo(string convenienceId)
        {
            return GetConvenienceByIdUsingGETRequest(convenienceId).Send<Model.ClientConvenience>(true);
        }

        /// <summary>
        /// GET /grapevine/convenience
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<Model.ClientConvenience>> GetAllAvailableConveniencesUsingGETAsync()
        {
            return (await GetAllAvailableConveniencesUsingGETRequest().SendAsync<List<Model.ClientConvenience>>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/convenience
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<Model.ClientConvenience>>> GetAllAvailableConveniencesUsingGETAsyncWithHttpInfo()
        {
            return await GetAllAvailableConveniencesUsingGETRequest().SendAsync<List<Model.ClientConvenience>>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/convenience/{convenienceId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<Model.ClientConvenience> GetConvenienceByIdUsingGETAsync(string convenienceId)
        {
            return (await GetConvenienceByIdUsingGETRequest(convenienceId).SendAsync<Model.ClientConvenience>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/convenience/{convenienceId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<Model.ClientConvenience>> GetConvenienceByIdUsingGETAsyncWithHttpInfo(string convenienceId)
        {
            return await GetConvenienceByIdUsingGETRequest(convenienceId).SendAsync<Model.ClientConvenience>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/convenience
        /// </summary>
        private ApiRequest GetAllAvailableConveniencesUsingGETRequest()
        {
            var apiRequest = new ApiRequest(this, "GetAllAvailableConveniencesUsingGET", Method.GET, "/grapevine/convenience");
            return apiRequest;
        }

        /// <summary>
        /// GET /grapevine/convenience/{convenienceId}
        /// </summary>
        private ApiRequest GetConvenienceByIdUsingGETRequest(string convenienceId)
        {
            var apiRequest = new ApiRequest(this, "GetConvenienceByIdUsingGET", Method.GET, "/grapevine/convenience/{convenienceId}");
            apiRequest.Require(convenienceId, "convenienceId").PathParam("convenienceId", convenienceId);
            return apiRequest;
        }

    }
}
