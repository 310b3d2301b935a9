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
    /// Suggestions: their categories, create, change and withdraw.
    /// </summary>
    public class GrapevineSuggestionEventsApi : IGrapevineSuggestionEventsApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public GrapevineSuggestionEventsApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public GrapevineSuggestionEventsApi(SharedConfiguration configuration = null)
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
        /// GET /grapevine/suggestion/category
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<ClientSuggestionCategory> GetSuggestionCategoriesUsingGET()
        {
            return GetSuggestionCategoriesUsingGETRequest().Send<List<ClientSuggestionCategory>>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/suggestion/category
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<ClientSuggestionCategory>> GetSuggestionCategoriesUsingGETWithHttpInfo()
        {
            return GetSuggestionCategoriesUsingGETRequest().Send<List<ClientSuggestionCategory>>(true);
        }

        /// <summary>
        /// GET /grapevine/suggestion/category
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<ClientSuggestionCategory>> GetSuggestionCategoriesUsingGETAsync()
        {
            return (await GetSuggestionCategoriesUsingGETRequest().SendAsync<List<ClientSuggestionCategory>>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/suggestion/category
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientSuggestionCategory>>> GetSuggestionCategoriesUsingGETAsyncWithHttpInfo()
        {
            return await GetSuggestionCategoriesUsingGETRequest().SendAsync<List<ClientSuggestionCategory>>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/suggestionCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientPostCreateConfirmation OnSuggestionCreateRequestUsingPOST(ClientSuggestionCreateRequest request)
        {
            return OnSuggestionCreateRequestUsingPOSTRequest(request).Send<ClientPostCreateConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/suggestionCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientPostCreateConfirmation> OnSuggestionCreateRequestUsingPOSTWithHttpInfo(ClientSuggestionCreateRequest request)
        {
            return OnSuggestionCreateRequestUsingPOSTRequest(request).Send<ClientPostCreateConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/suggestionCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientPostCreateConfirmation> OnSuggestionCreateRequestUsingPOSTAsync(ClientSuggestionCreateRequest request)
        {
            return (await OnSuggestionCreateRequestUsingPOSTRequest(request).SendAsync<ClientPostCreateConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/suggestionCreateRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientPostCreateConfirmation>> OnSuggestionCreateRequestUsingPOSTAsyncWithHttpInfo(ClientSuggestionCreateRequest request)
        {
            return await OnSuggestionCreateRequestUsingPOSTRequest(request).SendAsync<ClientPostCreateConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/suggestionChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientPostChangeConfirmation OnSuggestionChangeRequestUsingPOST(ClientSuggestionChangeRequest request)
        {
            return OnSuggestionChangeRequestUsingPOSTRequest(request).Send<ClientPostChangeConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/suggestionChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientPostChangeConfirmation> OnSuggestionChangeRequestUsingPOSTWithHttpInfo(ClientSuggestionChangeRequest request)
        {
            return OnSuggestionChangeRequestUsingPOSTRequest(request).Send<ClientPostChangeConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/suggestionChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientPostChangeConfirmation> OnSuggestionChangeRequestUsingPOSTAsync(ClientSuggestionChangeRequest request)
        {
            return (await OnSuggestionChangeRequestUsingPOSTRequest(request).SendAsync<ClientPostChangeConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/suggestionChangeRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientPostChangeConfirmation>> OnSuggestionChangeRequestUsingPOSTAsyncWithHttpInfo(ClientSuggestionChangeRequest request)
        {
            return await OnSuggestionChangeRequestUsingPOSTRequest(request).SendAsync<ClientPostChangeConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/event/suggestionWithdrawRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientSuggestionWithdrawConfirmation OnSuggestionWithdrawRequestUsingPOST(ClientSuggestionWithdrawRequest request)
        {
            return OnSuggestionWithdrawRequestUsingPOSTRequest(request).Send<ClientSuggestionWithdrawConfirmation>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/event/suggestionWithdrawRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientSuggestionWithdrawConfirmation> OnSuggestionWithdrawRequestUsingPOSTWithHttpInfo(ClientSuggestionWithdrawRequest request)
        {
            return OnSuggestionWithdrawRequestUsingPOSTRequest(request).Send<ClientSuggestionWithdrawConfirmation>(true);
        }

        /// <summary>
        /// POST /grapevine/event/suggestionWithdrawRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientSuggestionWithdrawConfirmation> OnSuggestionWithdrawRequestUsingPOSTAsync(ClientSuggestionWithdrawRequest request)
        {
            return (await OnSuggestionWithdrawRequestUsingPOSTRequest(request).SendAsync<ClientSuggestionWithdrawConfirmation>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/event/suggestionWithdrawRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientSuggestionWithdrawConfirmation>> OnSuggestionWithdrawRequestUsingPOSTAsyncWithHttpInfo(ClientSuggestionWithdrawRequest request)
        {
            return await OnSuggestionWithdrawRequestUsingPOSTRequest(request).SendAsync<ClientSuggestionWithdrawConfirmation>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/suggestion/category
        /// </summary>
        private ApiRequest GetSuggestionCategoriesUsingGETRequest()
        {
            var apiRequest = new ApiRequest(this, "GetSuggestionCategoriesUsingGET", Method.GET, "/grapevine/suggestion/category");
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/suggestionCreateRequest
        /// </summary>
        private ApiRequest OnSuggestionCreateRequestUsingPOSTRequest(ClientSuggestionCreateRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnSuggestionCreateRequestUsingPOST", Method.POST, "/grapevine/event/suggestionCreateRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/suggestionChangeRequest
        /// </summary>
        private ApiRequest OnSuggestionChangeRequestUsingPOSTRequest(ClientSuggestionChangeRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnSuggestionChangeRequestUsingPOST", Method.POST, "/grapevine/event/suggestionChangeRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/event/suggestionWithdrawRequest
        /// </summary>
        private ApiRequest OnSuggestionWithdrawRequestUsingPOSTRequest(ClientSuggestionWithdrawRequest request)
        {
            var apiRequest = new ApiRequest(this, "OnSuggestionWithdrawRequestUsingPOST", Method.POST, "/grapevine/event/suggestionWithdrawRequest");
            apiRequest.Require(request, "request").JsonBody(request);
            return apiRequest;
        }

    }
}
