/*
 * Builds and sends one multipart/form-data call through the configured ApiClient. A caller creates
 * it with the API accessor, operation name, HTTP method and path, and chains the parameter methods
 * to fill its name-keyed collections. It then calls Send or SendAsync, which builds the headers
 * fresh from the accessor's configuration and passes everything to CallApi with no body. The
 * response goes through the accessor's exception factory, and its status, headers and body are
 * wrapped in an ApiResponse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using RestSharp;

namespace IO.Swagger.Client
{
    /// <summary>
    /// One upload call of an API operation (multipart/form-data: files and form fields), as the
    /// document API classes build it; ApiRequest's counterpart for bodies that are files. It sends
    /// the same headers as ApiRequest (the configuration's defaults, Accept, the bearer token or
    /// the "Authorization" API key) and judges the response with the API's exception factory.
    /// </summary>
    internal sealed class MultipartApiRequest
    {
        private readonly IApiAccessor api;
        private readonly string operationName;
        private readonly Method method;
        private readonly string path;
        /// <summary>
        /// Path, form and file parameters are keyed by name, so adding the same name twice keeps
        /// only the last value. Query parameters are a list, so repeated names are all sent.
        /// </summary>
        private readonly Dictionary<string, string> pathParams = new Dictionary<string, string>();
        private readonly List<KeyValuePair<string, string>> queryParams = new List<KeyValuePair<string, string>>();
        private readonly Dictionary<string, string> formParams = new Dictionary<string, string>();
        private readonly Dictionary<string, FileParameter> fileParams = new Dictionary<string, FileParameter>();

        public MultipartApiRequest(IApiAccessor api, string operationName, Method method, string path)
        {
            this.api = api;
            this.operationName = operationName;
            this.method = method;
            this.path = path;
        }

        /// <summary>
        /// The client is read through the accessor on every use, so a configuration replaced after
        /// construction is the one the request uses.
        /// </summary>
        private ApiClient Client
        {
            get { return api.Configuration.ApiClient; }
        }

        /// <summary>
        /// Throws the ApiException for a required parameter that is missing (status 400).
        /// </summary>
        public MultipartApiRequest Require(object value, string parameterName)
        {
            // Only null counts as missing; an empty string passes.
            if (value == null)
            {
                throw new ApiException(400, string.Format("Missing required parameter '{0}' when calling {1}->{2}",
                    parameterName, api.GetType().Name, operationName));
            }

            return this;
        }

        public MultipartApiRequest PathParam(string name, object value)
        {
            pathParams[name] = Client.ParameterToString(value);
            return this;
        }

        public MultipartApiRequest QueryParam(string name, object value, string collectionFormat = "csv")
        {
            // ParameterToKeyValuePairs can yield several pairs for one value, depending on
            // collectionFormat, and AddRange keeps all of them.
            queryParams.AddRange(Client.ParameterToKeyValuePairs(collectionFormat, name, value));
            return this;
        }

        /// <summary>
        /// Adds a form field; a null value is left out.
        /// </summary>
        public MultipartApiRequest FormParam(string name, object value)
        {
            if (value != null)
            {
                formParams[name] = Client.ParameterToString(value);
            }

            return this;
        }

        /// <summary>
        /// Adds the stream's content as a file part.
        /// </summary>
        public MultipartApiRequest FileParam(string name, Stream stream)
        {
            // The part name doubles as the file name, and a second call with the same name
            // replaces the first stream.
            fileParams[name] = FileParameter.Create(name, stream, name);
            return this;
        }

        public ApiResponse<T> Send<T>(bool readBody = true)
        {
            // The body argument is null because the content comes from formParams and fileParams,
            // and the content type is fixed to multipart/form-data.
            var response = (IRestResponse)Client.CallApi(path, method, queryParams, null, BuildHeaders(),
                formParams, fileParams, pathParams, "multipart/form-data");
            return ToApiResponse<T>(response, readBody);
        }

        public async Task<ApiResponse<T>> SendAsync<T>(bool readBody = true)
        {
            var response = (IRestResponse)await Client.CallApiAsync(path, method, queryParams, null, BuildHeaders(),
                formParams, fileParams, pathParams, "multipart/form-data").ConfigureAwait(false);
            return ToApiResponse<T>(response, readBody);
        }

        private Dictionary<string, string> BuildHeaders()
        {
            var configuration = api.Configuration;
            // The default headers are copied so that adding Accept and Authorization never changes
            // the configuration's own dictionary.
            var headers = new Dictionary<string, string>(configuration.DefaultHeader);

            var accept = Client.SelectHeaderAccept(new[] { "*/*" });
            if (accept != null)
            {
                headers["Accept"] = accept;
            }

            var accessToken = configuration.AccessToken;
            if (!string.IsNullOrEmpty(accessToken))
            {
                headers["Authorization"] = "Bearer " + accessToken;
            }

            // This runs after the bearer token is set, so when both exist the API key overwrites
            // it. For example, with a token and a key both set, Authorization holds the key with
            // its prefix.
            var apiKey = configuration.GetApiKeyWithPrefix("Authorization");
            if (!string.IsNullOrEmpty(apiKey))
            {
                headers["Authorization"] = apiKey;
            }

            return headers;
        }

        private ApiResponse<T> ToApiResponse<T>(IRestResponse response, bool readBody)
        {
            // A non-null exception from the factory is thrown before Deserialize runs. With no
            // factory set, every response goes on to be read.
            var exceptionFactory = api.ExceptionFactory;
            if (exceptionFactory != null)
            {
                var exception = exceptionFactory(operationName, response);
                if (exception != null)
                {
                    throw exception;
                }
            }

            // Headers with a null name are dropped and names are grouped case-insensitively. For
            // example, Set-Cookie: a and set-cookie: b become one entry "a, b" under the spelling
            // seen first.
            var headers = response.Headers
                .Where(h => h.Name != null)
                .GroupBy(h => h.Name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => string.Join(", ", g.Select(h => Convert.ToString(h.Value))));

            // With readBody false, Data is default(T), which is null for reference types.
            var data = readBody ? (T)Client.Deserialize(response, typeof(T)) : default(T);
            return new ApiResponse<T>((int)response.StatusCode, headers, data);
        }
    }
}
