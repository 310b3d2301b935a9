using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;
using FileParameter = IO.Swagger.Client.FileParameter;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public class GrapevinePostViewEventsApi : IGrapevinePostViewEventsApi, IO.Swagger.Client.IApiAccessor
    {
        /// <summary>
        /// Sets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
        [System.Obsolete("SetBasePath is deprecated, please do 'Configuration.ApiClient = new ApiClient(\"http://new-path\")' instead.")]
        public void SetBasePath(String basePath)
        {
        }


        /// <summary>
        /// Gets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
        public String GetBasePath()
        {
            // This reads the base URL from the RestSharp client, so it reflects whichever
            // ApiClient the Configuration currently holds.
            return this.Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        /// <summary>
        /// Gets or sets the configuration object
        /// </summary>
        /// <value>An instance of the Configuration</value>
        public IO.Swagger.Client.SharedConfiguration Configuration { get; set; }

        /// <summary>
        /// Provides a factory method hook for the creation of exceptions.
        /// </summary>
        private IO.Swagger.Client.ExceptionFactory _exceptionFactory = new IO.Swagger.Client.ExceptionFactory((name, response) => null);

        /// <summary>
        /// Gets or sets the factory function used when constructing any exceptions during API requests.
        /// </summary>
        /// <value>The exception factory.</value>
        public IO.Swagger.Client.ExceptionFactory ExceptionFactory
        {
            // The getter rejects a delegate that combines more than one factory, because only one
            // exception could be thrown from their combined call. Assign a single delegate, or
            // null to turn off the status check.
            get { if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1) throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported."); return _exceptionFactory; }
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// Gets the default header.
        /// </summary>
        /// <returns>Dictionary of HTTP header</returns>
        [System.Obsolete("DefaultHeader is deprecated, please use Configuration.DefaultHeader instead.")]
        public IDictionary<String, String> DefaultHeader()
        {
            // ReadOnlyDictionary wraps the live header dictionary, so later changes to
            // Configuration.DefaultHeader show through this view.
            return new ReadOnlyDictionary<string, string>(this.Configuration.DefaultHeader);
        }

        /// <summary>
        /// Add default header.
        /// </summary>
        /// <param name="key">Header field name.</param>
        /// <param name="value">Header field value.</param>
        [System.Obsolete("AddDefaultHeader is deprecated, please use Configuration.AddDefaultHeader instead.")]
        public void AddDefaultHeader(string key, string value)
        {
            this.Configuration.AddDefaultHeader(key, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GrapevinePostViewEventsApi"/> class
        /// using the given base path
        /// </summary>
        /// <param name="basePath">The base path</param>
        public GrapevinePostViewEventsApi(String basePath)
        {
            // This builds a client and configuration of its own, so headers and tokens set on
            // SharedConfiguration.Default do not apply to this instance.
            this.Configuration = new IO.Swagger.Client.SharedConfiguration(new IO.Swagger.Client.ApiClient(basePath));
            // This replaces the field's default no-op factory (which returns null) with the shared
            // one, so error statuses become exceptions.
            ExceptionFactory = IO.Swagger.Client.SharedConfiguration.DefaultExceptionFactory;

            // ensure API client has configuration ready
            if (this.Configuration.ApiClient.Configuration == null)
            {
                // This links the client back to this configuration only when the client has none.
                // An existing link is kept even if it points to a different configuration.
                this.Configuration.ApiClient.Configuration = this.Configuration;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GrapevinePostViewEventsApi"/> class
        /// using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        public GrapevinePostViewEventsApi(IO.Swagger.Client.SharedConfiguration configuration = null)
        {
            // With no argument, the shared Default is used. Headers, tokens and keys are then
            // shared with every other API object built the same way.
            if (configuration == null) // use the default one in Configuration
                this.Configuration = IO.Swagger.Client.SharedConfiguration.Default;
            else
                this.Configuration = configuration;

            ExceptionFactory = IO.Swagger.Client.SharedConfiguration.DefaultExceptionFactory;

            // ensure API client has configuration ready
            if (this.Configuration.ApiClient.Configuration == null)
            {
                // This leaves an ApiClient that is already linked alone, so it may keep using the
                // settings of another configuration.
                this.Configuration.ApiClient.Configuration = this.Configuration;
            }
        }



        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        public void OnPostsViewEventUsingPOST (ClientPostsViewEvent request)
        {
             // This discards the status code and headers; only an exception from the factory
             // reports failure.
             OnPostsViewEventUsingPOSTWithHttpInfo(request);
        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<object> OnPostsViewEventUsingPOSTWithHttpInfo (ClientPostsViewEvent request)
        {
            // verify the required parameter 'request' is set
            if (request == null)
                throw new ApiException(400, "Missing required parameter 'request' when calling GrapevinePostViewEventsApi->OnPostsViewEventUsingPOST");

            var path = "/grapevine/event/postsViewEvent";


            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            // The default headers are copied into a new dictionary so that the Accept and
            // Authorization entries added for this request never land in the shared
            // Configuration.DefaultHeader.
            Dictionary<String, String> headerParams = new Dictionary<String, String>(this.Configuration.DefaultHeader);
            Dictionary<String, String> formParams = new Dictionary<String, String>();
            Dictionary<String, FileParameter> fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;


            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {
                "application/json"
            };
            String httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpHeaderAccepts = new String[] {
                "*/*"
            };
            String httpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
            // Add throws ArgumentException if the default headers already contain a key spelled
            // exactly "Accept", so a default Accept header makes every call fail here.
            if (httpHeaderAccept != null)
                headerParams.Add("Accept", httpHeaderAccept);

            if (request != null && request.GetType() != typeof(byte[]))
            {
                postBody = this.Configuration.ApiClient.Serialize(request); // http body (model) parameter
            }
            else
            {
                postBody = request; // byte array
            }

            
                // authentication (jwtAuth) required
                if (!String.IsNullOrEmpty(this.Configuration.AccessToken))
                {
                    // The indexer overwrites rather than adds, so a default Authorization header
                    // is replaced by the bearer token when one is set.
                    headerParams["Authorization"] = "Bearer " + this.Configuration.AccessToken;
                }
                

                // authentication (apiKeyAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // This runs after the bearer step and overwrites it. When both an access token and
                // an "Authorization" API key are configured, only the API key is sent.
                headerParams["Authorization"] = (this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            

            // make the HTTP request
            IRestResponse response = (IRestResponse) this.Configuration.ApiClient.CallApi(path,
                Method.POST, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            int statusCode = (int) response.StatusCode;

            // A response with an error status raises no exception by itself. The factory decides,
            // and a null result means the response is accepted as it is.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("OnPostsViewEventUsingPOST", response);
                if (exception != null) throw exception;
            }

            // The data is always null because this endpoint's response body is not read.
            // ToDictionary throws if the response repeats a header name, for example two
            // Set-Cookie headers.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
            
        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task</returns>
        public async System.Threading.Tasks.Task OnPostsViewEventUsingPOSTAsync (ClientPostsViewEvent request)
        {
             // The status and headers are dropped here as well. Failures arrive as an exception
             // when the task is awaited.
             await OnPostsViewEventUsingPOSTAsyncWithHttpInfo(request);

        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> OnPostsViewEventUsingPOSTAsyncWithHttpInfo (ClientPostsViewEvent request)
        {
            // verify the required parameter 'request' is set
            if (request == null)
                throw new ApiException(400, "Missing required parameter 'request' when calling GrapevinePostViewEventsApi->OnPostsViewEventUsingPOST");

            var path = "/grapevine/event/postsViewEvent";


            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            // This copies the defaults for the same reason as in the synchronous version, so
            // per-request headers stay out of the shared dictionary.
            Dictionary<String, String> headerParams = new Dictionary<String, String>(this.Configuration.DefaultHeader);
            Dictionary<String, String> formParams = new Dictionary<String, String>();
            Dictionary<String, FileParameter> fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;


            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {
                "application/json"
            };
            String httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpHeaderAccepts = new String[] {
                "*/*"
            };
            String httpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
            // Here too, a default "Accept" header makes this Add throw.
            if (httpHeaderAccept != null)
                headerParams.Add("Accept", httpHeaderAccept);

            if (request != null && request.GetType() != typeof(byte[]))
            {
                postBody = this.Configuration.ApiClient.Serialize(request); // http body (model) parameter
            }
            else
            {
                postBody = request; // byte array
            }

            
                // authentication (jwtAuth) required
                if (!String.IsNullOrEmpty(this.Configuration.AccessToken))
                {
                    // This overwrites any default Authorization header with the bearer token.
                    headerParams["Authorization"] = "Bearer " + this.Configuration.AccessToken;
                }
                

                // authentication (apiKeyAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // When both are configured, the API key replaces the bearer token set just above.
                headerParams["Authorization"] = (this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            

            // make the HTTP request
            IRestResponse response = (IRestResponse) await this.Configuration.ApiClient.CallApiAsync(path,
                Method.POST, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            int statusCode = (int) response.StatusCode;

            // Only the factory turns an error status into an exception; if it returns null, the
            // call completes normally.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("OnPostsViewEventUsingPOST", response);
                if (exception != null) throw exception;
            }

            // The data is null for this endpoint. A repeated response header name makes
            // ToDictionary throw.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
            
        }

    }
}
