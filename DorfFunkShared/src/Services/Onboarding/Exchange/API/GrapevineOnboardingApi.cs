/*
 * Fetches the onboarding status from GET /grapevine/onboardingStatus, with a blocking path and an
 * async path that build the same request. Each path copies the shared default headers, then adds
 * Accept and an Authorization header taken from Configuration. It sends the request through
 * Configuration.ApiClient and deserializes the body into ClientGrapevineOnboardingStatus. Before
 * deserializing, the raw response goes to ExceptionFactory, and any exception it returns is thrown
 * instead of returning data. The constructors set up the configuration and the default exception
 * factory, and link the ApiClient back to its configuration when it has none.
 */
using DorfFunkShared.Services.Onboarding.Exchange.Model;
using IO.Swagger.Client;
using RestSharp;
using FileParameter = IO.Swagger.Client.FileParameter;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace DorfFunkShared.Services.Onboarding.Exchange.API
{
    public class GrapevineOnboardingApi : IO.Swagger.Client.IApiAccessor, IGrapevineOnboardingApi
    {
        /// <summary>
        /// Returns no exception for any response; both constructors overwrite it with
        /// SharedConfiguration.DefaultExceptionFactory.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Builds a new ApiClient for basePath inside a new SharedConfiguration, so this instance
        /// does not use SharedConfiguration.Default.
        /// </summary>
        public GrapevineOnboardingApi(string basePath)
        {
            Configuration = new SharedConfiguration(new ApiClient(basePath));
            ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
            // Back-links the client to this configuration only when the client has none yet, so an
            // existing link is kept.
            if (Configuration.ApiClient.Configuration == null)
                Configuration.ApiClient.Configuration = Configuration;
        }

        public GrapevineOnboardingApi(SharedConfiguration configuration = null)
        {
            // With no argument it uses the object SharedConfiguration.Default returns, so header
            // and token changes made through Configuration act on that object.
            if (configuration == null)
                Configuration = SharedConfiguration.Default;
            else
                Configuration = configuration;
            ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
            if (Configuration.ApiClient.Configuration == null)
                Configuration.ApiClient.Configuration = Configuration;
        }

        /// <summary>
        /// Reads the base URL from the RestSharp client inside ApiClient, which is the address
        /// requests are sent to.
        /// </summary>
        public string GetBasePath() => Configuration.ApiClient.RestClient.BaseUrl.ToString();

        [Obsolete("SetBasePath is deprecated, please do 'Configuration.ApiClient = new ApiClient(\"http://new-path\")' instead.")]
        public void SetBasePath(string basePath)
        {
        }

        public SharedConfiguration Configuration { get; set; }

        public ExceptionFactory ExceptionFactory
        {
            get
            {
                // Rejects a delegate with more than one invocation target, since only one returned
                // exception can be thrown; a null factory is allowed and skips the error check in
                // both request methods.
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                return _exceptionFactory;
            }
            set => _exceptionFactory = value;
        }

        [Obsolete("DefaultHeader is deprecated, please use Configuration.DefaultHeader instead.")]
        public IDictionary<string, string> DefaultHeader() => new ReadOnlyDictionary<string, string>(Configuration.DefaultHeader);

        [Obsolete("AddDefaultHeader is deprecated, please use Configuration.AddDefaultHeader instead.")]
        public void AddDefaultHeader(string key, string value) => Configuration.AddDefaultHeader(key, value);

        /// <summary>
        /// Blocking wrapper that drops the status code and headers and returns only the
        /// deserialized body.
        /// </summary>
        public ClientGrapevineOnboardingStatus GetOnboardingStatusUsingGET() => GetOnboardingStatusUsingGETWithHttpInfo().Data;

        public ApiResponse<ClientGrapevineOnboardingStatus> GetOnboardingStatusUsingGETWithHttpInfo()
        {
            string localVarPath = "/grapevine/onboardingStatus";
            var localVarPathParams = new Dictionary<string, string>();
            var localVarQueryParams = new List<KeyValuePair<string, string>>();
            // Copies the default headers so the Accept and Authorization entries added below stay
            // local to this request.
            var localVarHeaderParams = new Dictionary<string, string>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<string, string>();
            var localVarFileParams = new Dictionary<string, FileParameter>();
            object postBody = null;
            string[] localVarHttpContentTypes = new string[0];
            // No content types are listed, so the choice is left to ApiClient; this GET sends no
            // body.
            string localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);
            string[] localVarHttpHeaderAccepts = new string[1]
            {
        "*/*"
            };
            string localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Uses Add, so if the default headers already hold an Accept entry, Dictionary.Add
            // throws ArgumentException.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);
            // authentication (JWT) required
            if (!string.IsNullOrEmpty(Configuration.AccessToken))
                localVarHeaderParams["Authorization"] = "Bearer " + Configuration.AccessToken;
            // Runs after the bearer-token step, so a non-empty API key for Authorization replaces
            // the Bearer header; the value sent is the one from the second call.
            if (!string.IsNullOrEmpty(Configuration.GetApiKeyWithPrefix("Authorization")))
                localVarHeaderParams["Authorization"] = Configuration.GetApiKeyWithPrefix("Authorization");
            // make the HTTP request
            IRestResponse response = (IRestResponse)Configuration.ApiClient.CallApi(localVarPath, Method.GET, localVarQueryParams, postBody, localVarHeaderParams, localVarFormParams, localVarFileParams, localVarPathParams, localVarHttpContentType);
            int statusCode = (int)response.StatusCode;
            // The property getter runs here and again on invoke, so a multicast factory throws
            // InvalidOperationException at this check.
            if (ExceptionFactory != null)
            {
                // A non-null return is thrown at once, so nothing is deserialized for a rejected
                // response.
                Exception exception = ExceptionFactory.Invoke("GetOnboardingStatusUsingGET", response);
                if (exception != null)
                    throw exception;
            }
            // Header names become dictionary keys, so ToDictionary throws ArgumentException if the
            // response repeats a header name; values are flattened with ToString.
            return new ApiResponse<ClientGrapevineOnboardingStatus>(statusCode, response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), (ClientGrapevineOnboardingStatus)Configuration.ApiClient.Deserialize(response, typeof(ClientGrapevineOnboardingStatus)));
        }

        /// <summary>
        /// Async wrapper that returns only Data once the request completes.
        /// </summary>
        public async Task<ClientGrapevineOnboardingStatus> GetOnboardingStatusUsingGETAsync() => (await GetOnboardingStatusUsingGETAsyncWithHttpInfo()).Data;

        /// <summary>
        /// Follows the same header, auth and error-check order as the blocking method; only the
        /// send is awaited through CallApiAsync.
        /// </summary>
        public async Task<ApiResponse<ClientGrapevineOnboardingStatus>> GetOnboardingStatusUsingGETAsyncWithHttpInfo()
        {
            var localVarPath = "/grapevine/onboardingStatus";
            var localVarPathParams = new Dictionary<string, string>();
            var localVarQueryParams = new List<KeyValuePair<string, string>>();
            var localVarHeaderParams = new Dictionary<string, string>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<string, string>();
            var localVarFileParams = new Dictionary<string, FileParameter>();
            object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] { };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
            "*/*"
};
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // authentication (JWT) required
            if (!String.IsNullOrEmpty(Configuration.AccessToken))
                localVarHeaderParams["Authorization"] = "Bearer " + Configuration.AccessToken;
            if (!string.IsNullOrEmpty(Configuration.GetApiKeyWithPrefix("Authorization")))
                localVarHeaderParams["Authorization"] = Configuration.GetApiKeyWithPrefix("Authorization");

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse)await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int)localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetOnboardingStatusUsingGET", localVarResponse);
                if (exception != null) throw exception;
            }

            // Runs only after the factory has accepted the response; the cast expects Deserialize
            // to return a ClientGrapevineOnboardingStatus or null.
            return new ApiResponse<ClientGrapevineOnboardingStatus>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ClientGrapevineOnboardingStatus)Configuration.ApiClient.Deserialize(localVarResponse, typeof(ClientGrapevineOnboardingStatus)));

        }
    }
}
