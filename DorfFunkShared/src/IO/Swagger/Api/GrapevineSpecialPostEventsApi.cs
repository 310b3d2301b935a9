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
    public class GrapevineSpecialPostEventsApi : IGrapevineSpecialPostEventsApi, IO.Swagger.Client.IApiAccessor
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
            // The base URL comes from the RestSharp client behind the current Configuration.
            return this.Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        /// <summary>
        /// Gets or sets the configuration object
        /// </summary>
        /// <value>An instance of the Configuration</value>
        public IO.Swagger.Client.SharedConfiguration Configuration {get; set;}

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
            // Combined delegates are refused here, so only a single factory, or null to skip the
            // check, can be used.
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
            // This is a read-only view over the live dictionary, not a snapshot.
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
        /// Initializes a new instance of the <see cref="GrapevineSpecialPostEventsApi"/> class
        /// using the given base path
        /// </summary>
        /// <param name="basePath">The base path</param>
        public GrapevineSpecialPostEventsApi(String basePath)
        {
            // This instance gets its own client and configuration, so settings on
            // SharedConfiguration.Default are not seen.
            this.Configuration = new IO.Swagger.Client.SharedConfiguration(new IO.Swagger.Client.ApiClient(basePath));
            // This swaps the field's no-op default factory for the shared one, so error statuses
            // surface as exceptions.
            ExceptionFactory = IO.Swagger.Client.SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GrapevineSpecialPostEventsApi"/> class
        /// using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        public GrapevineSpecialPostEventsApi(IO.Swagger.Client.SharedConfiguration configuration = null)
        {
            // With no argument, the shared Default configuration is used, and its headers and
            // credentials are shared with other API objects.
            if (configuration == null) // use the default one in Configuration
                this.Configuration = IO.Swagger.Client.SharedConfiguration.Default;
            else
                this.Configuration = configuration;

            ExceptionFactory = IO.Swagger.Client.SharedConfiguration.DefaultExceptionFactory;
        }


        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="apiKey"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>ClientPostChangeConfirmation</returns>
        public ClientPostChangeConfirmation OnSpecialPostChangeRequestUsingPOST (ClientSpecialPostChangeRequest request, string apiKey = null, string appVariantIdentifier = null)
        {
             // Only the deserialized body is returned; the status code and headers are dropped.
             ApiResponse<ClientPostChangeConfirmation> localVarResponse = OnSpecialPostChangeRequestUsingPOSTWithHttpInfo(request, apiKey, appVariantIdentifier);
             // This is null when the body is empty or cannot be read as
             // ClientPostChangeConfirmation, so callers should check it.
             return localVarResponse.Data;
        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="apiKey"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>ApiResponse of ClientPostChangeConfirmation</returns>
        public ApiResponse< ClientPostChangeConfirmation > OnSpecialPostChangeRequestUsingPOSTWithHttpInfo (ClientSpecialPostChangeRequest request, string apiKey = null, string appVariantIdentifier = null)
        {
            // verify the required parameter 'request' is set
            if (request == null)
                throw new ApiException(400, "Missing required parameter 'request' when calling GrapevineSpecialPostEventsApi->OnSpecialPostChangeRequestUsingPOST");

            var path = "/grapevine/event/specialPostChangeRequest";


            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            // The defaults are copied so that the Accept, apiKey and Authorization values for this
            // call do not change the shared configuration.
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
            // Dictionary.Add throws if the default headers already hold "Accept".
            if (httpHeaderAccept != null)
                headerParams.Add("Accept", httpHeaderAccept);

            // The apiKey header is sent only when an argument is given, and it is separate from
            // the Authorization API key below. Add throws if a default header named "apiKey"
            // exists.
            if (apiKey != null) headerParams.Add("apiKey", this.Configuration.ApiClient.ParameterToString(apiKey)); // header parameter
            // This header is also optional. Add throws if the default headers already include
            // "appVariantIdentifier".
            if (appVariantIdentifier != null) headerParams.Add("appVariantIdentifier", this.Configuration.ApiClient.ParameterToString(appVariantIdentifier)); // header parameter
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
                    // The bearer token overwrites any default Authorization header.
                    headerParams["Authorization"] = "Bearer " + this.Configuration.AccessToken;
                }
                

                // authentication (apiKeyAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // This step runs last, so a configured "Authorization" API key wins over the
                // bearer token.
                headerParams["Authorization"] = (this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            

            // make the HTTP request
            IRestResponse response = (IRestResponse) this.Configuration.ApiClient.CallApi(path,
                Method.POST, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            int statusCode = (int) response.StatusCode;

            // An error status throws only if the factory returns an exception; otherwise the code
            // goes on to deserialize whatever body came back.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("OnSpecialPostChangeRequestUsingPOST", response);
                if (exception != null) throw exception;
            }

            // The headers are flattened with ToDictionary, which throws on a repeated header name.
            return new ApiResponse<ClientPostChangeConfirmation>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ClientPostChangeConfirmation) this.Configuration.ApiClient.Deserialize(response, typeof(ClientPostChangeConfirmation)));
            
        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="apiKey"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of ClientPostChangeConfirmation</returns>
        public async System.Threading.Tasks.Task<ClientPostChangeConfirmation> OnSpecialPostChangeRequestUsingPOSTAsync (ClientSpecialPostChangeRequest request, string apiKey = null, string appVariantIdentifier = null)
        {
             // Awaiting surfaces factory exceptions; only the data is passed on.
             ApiResponse<ClientPostChangeConfirmation> localVarResponse = await OnSpecialPostChangeRequestUsingPOSTAsyncWithHttpInfo(request, apiKey, appVariantIdentifier);
             return localVarResponse.Data;

        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="apiKey"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of ApiResponse (ClientPostChangeConfirmation)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<ClientPostChangeConfirmation>> OnSpecialPostChangeRequestUsingPOSTAsyncWithHttpInfo (ClientSpecialPostChangeRequest request, string apiKey = null, string appVariantIdentifier = null)
        {
            // verify the required parameter 'request' is set
            if (request == null)
                throw new ApiException(400, "Missing required parameter 'request' when calling GrapevineSpecialPostEventsApi->OnSpecialPostChangeRequestUsingPOST");

            var path = "/grapevine/event/specialPostChangeRequest";


            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            // The defaults are copied so that per-request headers stay local to this call.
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
            // A default "Accept" header makes this Add throw.
            if (httpHeaderAccept != null)
                headerParams.Add("Accept", httpHeaderAccept);

            // This is optional, and it throws on a duplicate "apiKey" default header.
            if (apiKey != null) headerParams.Add("apiKey", this.Configuration.ApiClient.ParameterToString(apiKey)); // header parameter
            // This is optional, and it throws on a duplicate "appVariantIdentifier" default
            // header.
            if (appVariantIdentifier != null) headerParams.Add("appVariantIdentifier", this.Configuration.ApiClient.ParameterToString(appVariantIdentifier)); // header parameter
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
                    headerParams["Authorization"] = "Bearer " + this.Configuration.AccessToken;
                }
                

                // authentication (apiKeyAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // The API key wins over the bearer token set above.
                headerParams["Authorization"] = (this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            

            // make the HTTP request
            IRestResponse response = (IRestResponse) await this.Configuration.ApiClient.CallApiAsync(path,
                Method.POST, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            int statusCode = (int) response.StatusCode;

            // A null result from the factory means the response is accepted.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("OnSpecialPostChangeRequestUsingPOST", response);
                if (exception != null) throw exception;
            }

            // The result is deserialized as ClientPostChangeConfirmation; repeated header names
            // make ToDictionary throw.
            return new ApiResponse<ClientPostChangeConfirmation>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ClientPostChangeConfirmation) this.Configuration.ApiClient.Deserialize(response, typeof(ClientPostChangeConfirmation)));
            
        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="apiKey"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>ClientPostCreateConfirmation</returns>
        public ClientPostCreateConfirmation OnSpecialPostCreateRequestUsingPOST (ClientSpecialPostCreateRequest request, string apiKey = null, string appVariantIdentifier = null)
        {
             // Only the data is returned; the status code and headers are lost.
             ApiResponse<ClientPostCreateConfirmation> localVarResponse = OnSpecialPostCreateRequestUsingPOSTWithHttpInfo(request, apiKey, appVariantIdentifier);
             // This can be null if the body is empty or does not match
             // ClientPostCreateConfirmation.
             return localVarResponse.Data;
        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="apiKey"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>ApiResponse of ClientPostCreateConfirmation</returns>
        public ApiResponse< ClientPostCreateConfirmation > OnSpecialPostCreateRequestUsingPOSTWithHttpInfo (ClientSpecialPostCreateRequest request, string apiKey = null, string appVariantIdentifier = null)
        {
            // verify the required parameter 'request' is set
            if (request == null)
                throw new ApiException(400, "Missing required parameter 'request' when calling GrapevineSpecialPostEventsApi->OnSpecialPostCreateRequestUsingPOST");

            var path = "/grapevine/event/specialPostCreateRequest";


            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            // The defaults are copied so that the shared header dictionary is not modified.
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
            // A default "Accept" header makes this Add throw ArgumentException.
            if (httpHeaderAccept != null)
                headerParams.Add("Accept", httpHeaderAccept);

            // The header is sent only when apiKey is non-null, and an existing default "apiKey"
            // header makes Add throw.
            if (apiKey != null) headerParams.Add("apiKey", this.Configuration.ApiClient.ParameterToString(apiKey)); // header parameter
            // A duplicate default "appVariantIdentifier" header makes Add throw.
            if (appVariantIdentifier != null) headerParams.Add("appVariantIdentifier", this.Configuration.ApiClient.ParameterToString(appVariantIdentifier)); // header parameter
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
                    // The bearer token replaces any default Authorization header.
                    headerParams["Authorization"] = "Bearer " + this.Configuration.AccessToken;
                }
                

                // authentication (apiKeyAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // This overrides the bearer value whenever an "Authorization" API key is
                // configured.
                headerParams["Authorization"] = (this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            

            // make the HTTP request
            IRestResponse response = (IRestResponse) this.Configuration.ApiClient.CallApi(path,
                Method.POST, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            int statusCode = (int) response.StatusCode;

            // Without an exception from the factory, even an error status goes on to
            // deserialization.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("OnSpecialPostCreateRequestUsingPOST", response);
                if (exception != null) throw exception;
            }

            // ToDictionary throws on a repeated response header name.
            return new ApiResponse<ClientPostCreateConfirmation>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ClientPostCreateConfirmation) this.Configuration.ApiClient.Deserialize(response, typeof(ClientPostCreateConfirmation)));
            
        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="apiKey"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of ClientPostCreateConfirmation</returns>
        public async System.Threading.Tasks.Task<ClientPostCreateConfirmation> OnSpecialPostCreateRequestUsingPOSTAsync (ClientSpecialPostCreateRequest request, string apiKey = null, string appVariantIdentifier = null)
        {
             // Exceptions from the factory surface when the task is awaited; only the data is
             // kept.
             ApiResponse<ClientPostCreateConfirmation> localVarResponse = await OnSpecialPostCreateRequestUsingPOSTAsyncWithHttpInfo(request, apiKey, appVariantIdentifier);
             return localVarResponse.Data;

        }

        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="apiKey"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of ApiResponse (ClientPostCreateConfirmation)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<ClientPostCreateConfirmation>> OnSpecialPostCreateRequestUsingPOSTAsyncWithHttpInfo (ClientSpecialPostCreateRequest request, string apiKey = null, string appVariantIdentifier = null)
        {
            // verify the required parameter 'request' is set
            if (request == null)
                throw new ApiException(400, "Missing required parameter 'request' when calling GrapevineSpecialPostEventsApi->OnSpecialPostCreateRequestUsingPOST");

            var path = "/grapevine/event/specialPostCreateRequest";


            var pathParams = new Dictionary<String, String>();
            var queryParams = new List<KeyValuePair<String, String>>();
            // The defaults are copied so that per-request headers do not leak into the shared
            // configuration.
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
            // A default "Accept" header makes this Add throw.
            if (httpHeaderAccept != null)
                headerParams.Add("Accept", httpHeaderAccept);

            // This is optional; a duplicate default "apiKey" header throws.
            if (apiKey != null) headerParams.Add("apiKey", this.Configuration.ApiClient.ParameterToString(apiKey)); // header parameter
            // This is optional; a duplicate default "appVariantIdentifier" header throws.
            if (appVariantIdentifier != null) headerParams.Add("appVariantIdentifier", this.Configuration.ApiClient.ParameterToString(appVariantIdentifier)); // header parameter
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
                    headerParams["Authorization"] = "Bearer " + this.Configuration.AccessToken;
                }
                

                // authentication (apiKeyAuth) required
            if (!String.IsNullOrEmpty(this.Configuration.GetApiKeyWithPrefix("Authorization")))
            {
                // The API key overrides the bearer token when both are set.
                headerParams["Authorization"] = (this.Configuration.GetApiKeyWithPrefix("Authorization"));
            }
            

            // make the HTTP request
            IRestResponse response = (IRestResponse) await this.Configuration.ApiClient.CallApiAsync(path,
                Method.POST, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            int statusCode = (int) response.StatusCode;

            // A null from the factory lets the response through unchanged.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("OnSpecialPostCreateRequestUsingPOST", response);
                if (exception != null) throw exception;
            }

            // A repeated response header name makes ToDictionary throw; the body is read as
            // ClientPostCreateConfirmation.
            return new ApiResponse<ClientPostCreateConfirmation>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ClientPostCreateConfirmation) this.Configuration.ApiClient.Deserialize(response, typeof(ClientPostCreateConfirmation)));
            
        }

    }
}
