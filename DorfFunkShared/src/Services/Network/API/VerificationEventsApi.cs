using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace DorfFunkShared.Services.Network.API
{
    /// <summary>
    /// The verification events of the signed-in person.
    /// </summary>
    public class VerificationEventsApi : IVerificationEventsApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public VerificationEventsApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public VerificationEventsApi(SharedConfiguration configuration = null)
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
        /// POST /person/event/personResendVerificationEmailRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public object OnPersonResendVerificationEmailRequestUsingPOST()
        {
            return OnPersonResendVerificationEmailRequestUsingPOSTRequest().Send<object>(false).Data;
        }

        /// <summary>
        /// POST /person/event/personResendVerificationEmailRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<Object> OnPersonResendVerificationEmailRequestUsingPOSTWithHttpInfo()
        {
            return OnPersonResendVerificationEmailRequestUsingPOSTRequest().Send<Object>(false);
        }

        /// <summary>
        /// POST /person/event/personResendVerificationEmailRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<Object> OnPersonResendVerificationEmailRequestUsingPOSTAsync()
        {
            return (await OnPersonResendVerificationEmailRequestUsingPOSTRequest().SendAsync<Object>(false).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /person/event/personResendVerificationEmailRequest
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> OnPersonResendVerificationEmailRequestUsingPOSTAsyncWithHttpInfo()
        {
            return await OnPersonResendVerificationEmailRequestUsingPOSTRequest().SendAsync<Object>(false).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /person/event/personResendVerificationEmailRequest
        /// </summary>
        private ApiRequest OnPersonResendVerificationEmailRequestUsingPOSTRequest()
        {
            var apiRequest = new ApiRequest(this, "OnPersonResendVerificationEmailRequestUsingPOST", Method.POST, "/person/event/personResendVerificationEmailRequest");
            return apiRequest;
        }

    }
}
