using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// The legal texts of the app variant and their acceptance.
    /// </summary>
    public class SharedLegalApi : ISharedLegalApi, IApiAccessor
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public SharedLegalApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public SharedLegalApi(SharedConfiguration configuration = null)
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
        /// Accepts the legal texts the request names, for the own user.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientLegalTextAcceptResponse AcceptLegalTextsUsingPOST(string authorization = null, string appVariantIdentifier = null, ClientLegalTextAcceptRequest legalTextAcceptRequest = null)
        {
            return AcceptLegalTextsUsingPOSTWithHttpInfo(authorization, appVariantIdentifier, legalTextAcceptRequest).Data;
        }

        /// <summary>
        /// Accepts the legal texts the request names, for the own user. Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientLegalTextAcceptResponse> AcceptLegalTextsUsingPOSTWithHttpInfo(string authorization = null, string appVariantIdentifier = null, ClientLegalTextAcceptRequest legalTextAcceptRequest = null)
        {
            return AcceptLegalTextsUsingPOSTRequest(authorization, appVariantIdentifier, legalTextAcceptRequest).Send<ClientLegalTextAcceptResponse>();
        }

        /// <summary>
        /// Accepts the legal texts the request names, for the own user.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientLegalTextAcceptResponse> AcceptLegalTextsUsingPOSTAsync(string authorization = null, string appVariantIdentifier = null, ClientLegalTextAcceptRequest legalTextAcceptRequest = null)
        {
            return (await AcceptLegalTextsUsingPOSTAsyncWithHttpInfo(authorization, appVariantIdentifier, legalTextAcceptRequest).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Accepts the legal texts the request names, for the own user. Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientLegalTextAcceptResponse>> AcceptLegalTextsUsingPOSTAsyncWithHttpInfo(string authorization = null, string appVariantIdentifier = null, ClientLegalTextAcceptRequest legalTextAcceptRequest = null)
        {
            return await AcceptLegalTextsUsingPOSTRequest(authorization, appVariantIdentifier, legalTextAcceptRequest).SendAsync<ClientLegalTextAcceptResponse>().ConfigureAwait(false);
        }

        /// <summary>
        /// POST /legal/accept
        /// </summary>
        private ApiRequest AcceptLegalTextsUsingPOSTRequest(string authorization, string appVariantIdentifier, ClientLegalTextAcceptRequest legalTextAcceptRequest)
        {
            return new ApiRequest(this, "AcceptLegalTextsUsingPOST", Method.POST, "/legal/accept")
                .HeaderParam("Authorization", authorization)
                .HeaderParam("appVariantIdentifier", appVariantIdentifier)
                .JsonBody(legalTextAcceptRequest);
        }

        /// <summary>
        /// Gets which of the current legal texts the own user has accepted and which are still
        /// open.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientLegalTextStatus GetCurrentLegalTextStatusUsingGET(string authorization = null, string appVariantIdentifier = null)
        {
            return GetCurrentLegalTextStatusUsingGETWithHttpInfo(authorization, appVariantIdentifier).Data;
        }

        /// <summary>
        /// Gets which of the current legal texts the own user has accepted and which are still
        /// open. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientLegalTextStatus> GetCurrentLegalTextStatusUsingGETWithHttpInfo(string authorization = null, string appVariantIdentifier = null)
        {
            return GetCurrentLegalTextStatusUsingGETRequest(authorization, appVariantIdentifier).Send<ClientLegalTextStatus>();
        }

        /// <summary>
        /// Gets which of the current legal texts the own user has accepted and which are still
        /// open.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientLegalTextStatus> GetCurrentLegalTextStatusUsingGETAsync(string authorization = null, string appVariantIdentifier = null)
        {
            return (await GetCurrentLegalTextStatusUsingGETAsyncWithHttpInfo(authorization, appVariantIdentifier).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets which of the current legal texts the own user has accepted and which are still
        /// open. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientLegalTextStatus>> GetCurrentLegalTextStatusUsingGETAsyncWithHttpInfo(string authorization = null, string appVariantIdentifier = null)
        {
            return await GetCurrentLegalTextStatusUsingGETRequest(authorization, appVariantIdentifier).SendAsync<ClientLegalTextStatus>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /legal/status
        /// </summary>
        private ApiRequest GetCurrentLegalTextStatusUsingGETRequest(string authorization, string appVariantIdentifier)
        {
            return new ApiRequest(this, "GetCurrentLegalTextStatusUsingGET", Method.GET, "/legal/status")
                .HeaderParam("Authorization", authorization)
                .HeaderParam("appVariantIdentifier", appVariantIdentifier);
        }

        /// <summary>
        /// Gets the current legal texts of the app variant.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<ClientLegalText> GetCurrentLegalTextsUsingGET(string authorization = null, string appVariantIdentifier = null)
        {
            return GetCurrentLegalTextsUsingGETWithHttpInfo(authorization, appVariantIdentifier).Data;
        }

        /// <summary>
        /// Gets the current legal texts of the app variant. Returns the status code and headers
        /// with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<ClientLegalText>> GetCurrentLegalTextsUsingGETWithHttpInfo(string authorization = null, string appVariantIdentifier = null)
        {
            return GetCurrentLegalTextsUsingGETRequest(authorization, appVariantIdentifier).Send<List<ClientLegalText>>();
        }

        /// <summary>
        /// Gets the current legal texts of the app variant.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<ClientLegalText>> GetCurrentLegalTextsUsingGETAsync(string authorization = null, string appVariantIdentifier = null)
        {
            return (await GetCurrentLegalTextsUsingGETAsyncWithHttpInfo(authorization, appVariantIdentifier).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the current legal texts of the app variant. Returns the status code and headers
        /// with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientLegalText>>> GetCurrentLegalTextsUsingGETAsyncWithHttpInfo(string authorization = null, string appVariantIdentifier = null)
        {
            return await GetCurrentLegalTextsUsingGETRequest(authorization, appVariantIdentifier).SendAsync<List<ClientLegalText>>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /legal
        /// </summary>
        private ApiRequest GetCurrentLegalTextsUsingGETRequest(string authorization, string appVariantIdentifier)
        {
            return new ApiRequest(this, "GetCurrentLegalTextsUsingGET", Method.GET, "/legal")
                .HeaderParam("Authorization", authorization)
                .HeaderParam("appVariantIdentifier", appVariantIdentifier);
        }
    }
}
