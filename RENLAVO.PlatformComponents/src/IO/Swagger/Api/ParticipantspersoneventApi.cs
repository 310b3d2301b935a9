using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Events that create and change the own person on the platform.
    /// </summary>
    public class ParticipantspersoneventApi : IParticipantspersoneventApi, IApiAccessor
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public ParticipantspersoneventApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public ParticipantspersoneventApi(SharedConfiguration configuration = null)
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
        /// Creates the person of the signed-in account and returns it.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientPersonCreateResponse OnPersonCreateRequestUsingPOST(ClientPersonCreateRequest request, string authorization = null)
        {
            return OnPersonCreateRequestUsingPOSTWithHttpInfo(request, authorization).Data;
        }

        /// <summary>
        /// Creates the person of the signed-in account and returns it. Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientPersonCreateResponse> OnPersonCreateRequestUsingPOSTWithHttpInfo(ClientPersonCreateRequest request, string authorization = null)
        {
            return OnPersonCreateRequestUsingPOSTRequest(request, authorization).Send<ClientPersonCreateResponse>();
        }

        /// <summary>
        /// Creates the person of the signed-in account and returns it.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientPersonCreateResponse> OnPersonCreateRequestUsingPOSTAsync(ClientPersonCreateRequest request, string authorization = null)
        {
            return (await OnPersonCreateRequestUsingPOSTAsyncWithHttpInfo(request, authorization).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Creates the person of the signed-in account and returns it. Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientPersonCreateResponse>> OnPersonCreateRequestUsingPOSTAsyncWithHttpInfo(ClientPersonCreateRequest request, string authorization = null)
        {
            return await OnPersonCreateRequestUsingPOSTRequest(request, authorization).SendAsync<ClientPersonCreateResponse>().ConfigureAwait(false);
        }

        /// <summary>
        /// POST /person/event/personCreateRequest
        /// </summary>
        private ApiRequest OnPersonCreateRequestUsingPOSTRequest(ClientPersonCreateRequest request, string authorization)
        {
            return new ApiRequest(this, "OnPersonCreateRequestUsingPOST", Method.POST, "/person/event/personCreateRequest")
                .Require(request, "request")
                .JsonBody(request)
                .HeaderParam("Authorization", authorization);
        }

        /// <summary>
        /// Changes the own person's name and contact data and returns the person.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientPersonUpdateResponse OnPersonUpdateRequestUsingPOST(ClientPersonUpdateRequest request, string authorization = null)
        {
            return OnPersonUpdateRequestUsingPOSTWithHttpInfo(request, authorization).Data;
        }

        /// <summary>
        /// Changes the own person's name and contact data and returns the person. Returns the
        /// status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientPersonUpdateResponse> OnPersonUpdateRequestUsingPOSTWithHttpInfo(ClientPersonUpdateRequest request, string authorization = null)
        {
            return OnPersonUpdateRequestUsingPOSTRequest(request, authorization).Send<ClientPersonUpdateResponse>();
        }

        /// <summary>
        /// Changes the own person's name and contact data and returns the person.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientPersonUpdateResponse> OnPersonUpdateRequestUsingPOSTAsync(ClientPersonUpdateRequest request, string authorization = null)
        {
            return (await OnPersonUpdateRequestUsingPOSTAsyncWithHttpInfo(request, authorization).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Changes the own person's name and contact data and returns the person. Returns the
        /// status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientPersonUpdateResponse>> OnPersonUpdateRequestUsingPOSTAsyncWithHttpInfo(ClientPersonUpdateRequest request, string authorization = null)
        {
            return await OnPersonUpdateRequestUsingPOSTRequest(request, authorization).SendAsync<ClientPersonUpdateResponse>().ConfigureAwait(false);
        }

        /// <summary>
        /// POST /person/event/personUpdateRequest
        /// </summary>
        private ApiRequest OnPersonUpdateRequestUsingPOSTRequest(ClientPersonUpdateRequest request, string authorization)
        {
            return new ApiRequest(this, "OnPersonUpdateRequestUsingPOST", Method.POST, "/person/event/personUpdateRequest")
                .Require(request, "request")
                .JsonBody(request)
                .HeaderParam("Authorization", authorization);
        }

        /// <summary>
        /// Moves the own person to another home area.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientPersonChangeHomeAreaResponse OnPersonPersonChangeHomeAreaRequestUsingPOST(ClientPersonChangeHomeAreaRequest request, string appVariantIdentifier = null)
        {
            return OnPersonPersonChangeHomeAreaRequestUsingPOSTWithHttpInfo(request, appVariantIdentifier).Data;
        }

        /// <summary>
        /// Moves the own person to another home area. Returns the status code and headers with the
        /// result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientPersonChangeHomeAreaResponse> OnPersonPersonChangeHomeAreaRequestUsingPOSTWithHttpInfo(ClientPersonChangeHomeAreaRequest request, string appVariantIdentifier = null)
        {
            return OnPersonPersonChangeHomeAreaRequestUsingPOSTRequest(request, appVariantIdentifier).Send<ClientPersonChangeHomeAreaResponse>();
        }

        /// <summary>
        /// Moves the own person to another home area.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientPersonChangeHomeAreaResponse> OnPersonPersonChangeHomeAreaRequestUsingPOSTAsync(ClientPersonChangeHomeAreaRequest request, string appVariantIdentifier = null)
        {
            return (await OnPersonPersonChangeHomeAreaRequestUsingPOSTAsyncWithHttpInfo(request, appVariantIdentifier).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Moves the own person to another home area. Returns the status code and headers with the
        /// result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientPersonChangeHomeAreaResponse>> OnPersonPersonChangeHomeAreaRequestUsingPOSTAsyncWithHttpInfo(ClientPersonChangeHomeAreaRequest request, string appVariantIdentifier = null)
        {
            return await OnPersonPersonChangeHomeAreaRequestUsingPOSTRequest(request, appVariantIdentifier).SendAsync<ClientPersonChangeHomeAreaResponse>().ConfigureAwait(false);
        }

        /// <summary>
        /// POST /person/event/personChangeHomeAreaRequest
        /// </summary>
        private ApiRequest OnPersonPersonChangeHomeAreaRequestUsingPOSTRequest(ClientPersonChangeHomeAreaRequest request, string appVariantIdentifier)
        {
            return new ApiRequest(this, "OnPersonPersonChangeHomeAreaRequestUsingPOST", Method.POST, "/person/event/personChangeHomeAreaRequest")
                .Require(request, "request")
                .JsonBody(request)
                .HeaderParam("appVariantIdentifier", appVariantIdentifier);
        }
    }
}
