using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RestSharp;

namespace IO.Swagger.Client
{
    /// <summary>
    /// One call of an API operation, as the API classes build it: the path with its parameters,
    /// the query, the headers and the body. Send it with Send or SendAsync.
    ///
    /// Every request carries the configuration's default headers, an Accept header, the header
    /// parameters given, and the bearer token when there is one (an "Authorization" API key, when
    /// configured, replaces it). The API class's exception factory judges every response: when it
    /// returns an exception, that is thrown; otherwise the body is read as the result type.
    /// </summary>
    internal sealed class ApiRequest
    {
        private readonly IApiAccessor api;
        private readonly string operationName;
        private readonly Method method;
        private readonly string path;
        private readonly Dictionary<string, string> pathParams = new Dictionary<string, string>();
        private readonly List<KeyValuePair<string, string>> queryParams = new List<KeyValuePair<string, string>>();
        private readonly Dictionary<string, string> headerParams = new Dictionary<string, string>();
        private object postBody;
        private string contentType = "application/json";

        public ApiRequest(IApiAccessor api, string operationName, Method method, string path)
        {
            this.api = api;
            this.operationName = operationName;
            this.method = method;
            this.path = path;
        }

        private ApiClient Client
        {
            get { return api.Configuration.ApiClient; }
        }

        /// <summary>
        /// Throws the ApiException for a required parameter that is missing (status 400, as the
        /// server would answer).
        /// </summary>
        public ApiRequest Require(object value, string parameterName)
        {
            if (value == null)
            {
                throw new ApiException(400, string.Format("Missing required parameter '{0}' when calling {1}->{2}",
                    parameterName, api.GetType().Name, operationName));
            }

            return this;
        }

        /// <summary>
        /// Fills the "{name}" segment of the path.
        /// </summary>
        public ApiRequest PathParam(string name, object value)
        {
            pathParams[name] = Client.ParameterToString(value);
            return this;
        }

        /// <summary>
        /// Adds a query parameter; a null value is left out. A list is sent in the given
        /// collection format ("multi" repeats the name for each item).
        /// </summary>
        public ApiRequest QueryParam(string name, object value, string collectionFormat = "csv")
        {
            queryParams.AddRange(Client.ParameterToKeyValuePairs(collectionFormat, name, value));
            return this;
        }

        /// <summary>
        /// Adds a header parameter; a null value is left out.
        /// </summary>
        public ApiRequest HeaderParam(string name, object value)
        {
            if (value != null)
            {
                headerParams[name] = Client.ParameterToString(value);
            }

            return this;
        }

        /// <summary>
        /// Sends the model as the JSON body.
        /// </summary>
        public ApiRequest JsonBody(object body)
        {
            postBody = body == null ? null : Client.Serialize(body);
            contentType = "application/json";
            return this;
        }

        /// <summary>
        /// Sends the text as it is, as a text/plain body.
        /// </summary>
        public ApiRequest TextBody(string body)
        {
            postBody = body;
            contentType = "text/plain";
            return this;
        }

        /// <summary>
        /// Sends the request and reads the body as T; for T = object with readBody false (an
        /// operation without a result) the data is null.
        /// </summary>
        public ApiResponse<T> Send<T>(bool readBody = true)
        {
            var response = (IRestResponse)Client.CallApi(path, method, queryParams, postBody, BuildHeaders(),
                new Dictionary<string, string>(), new Dictionary<string, FileParameter>(), pathParams, contentType);
            return ToApiResponse<T>(response, readBody);
        }

        /// <summary>
        /// As Send, without blocking.
        /// </summary>
        public async Task<ApiResponse<T>> SendAsync<T>(bool readBody = true)
        {
            var response = (IRestResponse)await Client.CallApiAsync(path, method, queryParams, postBody, BuildHeaders(),
                new Dictionary<string, string>(), new Dictionary<string, FileParameter>(), pathParams, contentType)
                .ConfigureAwait(false);
            return ToApiResponse<T>(response, readBody);
        }

        private Dictionary<string, string> BuildHeaders()
        {
            var configuration = api.Configuration;
            // A copy, so that nothing added for this call lands in the shared default headers.
            var headers = new Dictionary<string, string>(configuration.DefaultHeader);

            var accept = Client.SelectHeaderAccept(new[] { "*/*" });
            if (accept != null)
            {
                headers["Accept"] = accept;
            }

            foreach (var header in headerParams)
            {
                headers[header.Key] = header.Value;
            }

            var accessToken = configuration.AccessToken;
            if (!string.IsNullOrEmpty(accessToken))
            {
                headers["Authorization"] = "Bearer " + accessToken;
            }

            var apiKey = configuration.GetApiKeyWithPrefix("Authorization");
            if (!string.IsNullOrEmpty(apiKey))
            {
                headers["Authorization"] = apiKey;
            }

            return headers;
        }

        private ApiResponse<T> ToApiResponse<T>(IRestResponse response, bool readBody)
        {
            var exceptionFactory = api.ExceptionFactory;
            if (exceptionFactory != null)
            {
                var exception = exceptionFactory(operationName, response);
                if (exception != null)
                {
                    throw exception;
                }
            }

            // A header that comes more than once keeps all its values, joined by commas.
            var headers = response.Headers
                .Where(h => h.Name != null)
                .GroupBy(h => h.Name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => string.Join(", ", g.Select(h => Convert.ToString(h.Value))));

            var data = readBody ? (T)Client.Deserialize(response, typeof(T)) : default(T);
            return new ApiResponse<T>((int)response.StatusCode, headers, data);
        }
    }
}
