using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Events by which the own user blocks other persons or lifts the block.
    /// </summary>
    public class FilterFlagBlockPersonEventsApi : IApiAccessor
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public FilterFlagBlockPersonEventsApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public FilterFlagBlockPersonEventsApi(SharedConfiguration configuration = null)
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
        /// Blocks a person for the own user. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<object>> PersonBlockRequestUsingPOSTAsyncWithHttpInfo(ClientPersonBlockRequest request)
        {
            return await PersonBlockRequestUsingPOSTRequest(request).SendAsync<object>().ConfigureAwait(false);
        }

        /// <summary>
        /// POST /filter/event/personBlockRequest
        /// </summary>
        private ApiRequest PersonBlockRequestUsingPOSTRequest(ClientPersonBlockRequest request)
        {
            return new ApiRequest(this, "PersonBlockRequestUsingPOST", Method.POST, "/filter/event/personBlockRequest")
                .Require(request, "request")
                .JsonBody(request);
        }

        /// <summary>
        /// Lifts the own user's block of a person. Returns the status code and headers with the
        /// result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<object>> PersonUnBlockRequestUsingPOSTAsyncWithHttpInfo(ClientPersonUnBlockRequest request)
        {
            return await PersonUnBlockRequestUsingPOSTRequest(request).SendAsync<object>().ConfigureAwait(false);
        }

        /// <summary>
        /// POST /filter/event/personUnBlockRequest
        /// </summary>
        private ApiRequest PersonUnBlockRequestUsingPOSTRequest(ClientPersonUnBlockRequest request)
        {
            return new ApiRequest(this, "PersonUnBlockRequestUsingPOST", Method.POST, "/filter/event/personUnBlockRequest")
                .Require(request, "request")
                .JsonBody(request);
        }
    }
}
