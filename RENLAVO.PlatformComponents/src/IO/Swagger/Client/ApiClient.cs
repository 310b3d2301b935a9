using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;

namespace IO.Swagger.Client
{
    /// <summary>
    /// Sends the requests that the API classes build, over RestSharp, and turns their bodies into
    /// JSON and back with Newtonsoft.Json.
    /// </summary>
    public class ApiClient
    {
        private const string AppVariantHeader = "appVariantIdentifier";

        private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
        {
            // Models keep their JSON names in DataMember attributes; a null member is left out.
            NullValueHandling = NullValueHandling.Ignore,
            // Models with only a protected parameterless constructor are still readable.
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor
        };

        /// <summary>
        /// The platform's address, set once at start by PlatformComponentsInitializer. Clients
        /// created without a base path follow it, also when it changes later.
        /// </summary>
        public static string BaseUrl { get; set; }

        /// <summary>
        /// The app variant this app is, sent as the appVariantIdentifier header with every request
        /// that does not name one itself.
        /// </summary>
        public static string AppVariantId { get; set; }

        /// <summary>
        /// The base path given to the constructor, or null when the client follows BaseUrl.
        /// </summary>
        private readonly string fixedBasePath;

        private readonly RestClient restClient;

        /// <summary>
        /// A client on the static BaseUrl.
        /// </summary>
        public ApiClient()
        {
            restClient = new RestClient();
        }

        /// <summary>
        /// A client on the given base path, whatever BaseUrl says.
        /// </summary>
        public ApiClient(string basePath)
        {
            if (string.IsNullOrEmpty(basePath))
            {
                throw new ArgumentException("basePath cannot be empty", nameof(basePath));
            }

            fixedBasePath = basePath;
            restClient = new RestClient(basePath);
        }

        /// <summary>
        /// The configuration whose timeout this client uses; the API classes link it.
        /// </summary>
        public SharedConfiguration Configuration { get; set; }

        /// <summary>
        /// The RestSharp client, with its BaseUrl brought up to date first.
        /// </summary>
        public RestClient RestClient
        {
            get
            {
                var basePath = fixedBasePath ?? BaseUrl;
                if (!string.IsNullOrEmpty(basePath) &&
                    (restClient.BaseUrl == null || restClient.BaseUrl.OriginalString != basePath))
                {
                    restClient.BaseUrl = new Uri(basePath);
                }

                return restClient;
            }
        }

        /// <summary>
        /// Sends the request and returns the IRestResponse. An error status is returned as well,
        /// for the API class's exception factory to judge.
        /// </summary>
        public object CallApi(
            string path, Method method, List<KeyValuePair<string, string>> queryParams, object postBody,
            Dictionary<string, string> headerParams, Dictionary<string, string> formParams,
            Dictionary<string, FileParameter> fileParams, Dictionary<string, string> pathParams,
            string contentType)
        {
            var client = PrepareClient();
            var request = PrepareRequest(path, method, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);
            return client.Execute(request);
        }

        /// <summary>
        /// Sends the request without blocking; the task's result is the IRestResponse.
        /// </summary>
        public async Task<object> CallApiAsync(
            string path, Method method, List<KeyValuePair<string, string>> queryParams, object postBody,
            Dictionary<string, string> headerParams, Dictionary<string, string> formParams,
            Dictionary<string, FileParameter> fileParams, Dictionary<string, string> pathParams,
            string contentType)
        {
            var client = PrepareClient();
            var request = PrepareRequest(path, method, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);
            return await client.ExecuteAsync(request, CancellationToken.None).ConfigureAwait(false);
        }

        private RestClient PrepareClient()
        {
            var client = RestClient;
            if (client.BaseUrl == null)
            {
                throw new InvalidOperationException("ApiClient.BaseUrl is not set: initialize the PlatformComponents first.");
            }

            var timeout = Configuration?.Timeout ?? 0;
            if (timeout > 0)
            {
                client.Timeout = timeout;
            }

            return client;
        }

        private RestRequest PrepareRequest(
            string path, Method method, List<KeyValuePair<string, string>> queryParams, object postBody,
            Dictionary<string, string> headerParams, Dictionary<string, string> formParams,
            Dictionary<string, FileParameter> fileParams, Dictionary<string, string> pathParams,
            string contentType)
        {
            // Path parameters are put in here, escaped, so "{id}" never reaches RestSharp.
            if (pathParams != null)
            {
                foreach (var param in pathParams)
                {
                    path = path.Replace("{" + param.Key + "}", EscapeString(param.Value));
                }
            }

            var request = new RestRequest(path, method);

            if (queryParams != null)
            {
                foreach (var param in queryParams)
                {
                    request.AddQueryParameter(param.Key, param.Value);
                }
            }

            if (headerParams != null)
            {
                foreach (var param in headerParams)
                {
                    request.AddHeader(param.Key, param.Value);
                }
            }

            if (headerParams == null || !headerParams.Keys.Any(k => string.Equals(k, AppVariantHeader, StringComparison.OrdinalIgnoreCase)))
            {
                if (!string.IsNullOrEmpty(AppVariantId))
                {
                    request.AddHeader(AppVariantHeader, AppVariantId);
                }
            }

            if (formParams != null)
            {
                foreach (var param in formParams)
                {
                    request.AddParameter(param.Key, param.Value, ParameterType.GetOrPost);
                }
            }

            if (fileParams != null)
            {
                foreach (var param in fileParams)
                {
                    request.AddFile(param.Value.Name ?? param.Key, param.Value.Content, param.Value.FileName,
                        param.Value.ContentType);
                }
            }

            if (postBody != null)
            {
                request.AddParameter(contentType ?? "application/json", postBody, ParameterType.RequestBody);
            }

            return request;
        }

        /// <summary>
        /// The JSON text of the object; a string or byte array goes out as it is.
        /// </summary>
        public string Serialize(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            try
            {
                return JsonConvert.SerializeObject(obj, SerializerSettings);
            }
            catch (Exception e)
            {
                throw new ApiException(500, e.Message);
            }
        }

        /// <summary>
        /// Reads the response body as the given type. An empty body gives null; a string result
        /// that is not JSON text is returned as it came.
        /// </summary>
        public object Deserialize(IRestResponse response, Type type)
        {
            if (type == typeof(byte[]))
            {
                return response.RawBytes;
            }

            if (type == typeof(Stream))
            {
                return response.RawBytes == null ? null : new MemoryStream(response.RawBytes);
            }

            var content = response.Content;
            if (string.IsNullOrWhiteSpace(content))
            {
                return null;
            }

            if (type == typeof(string) && !content.TrimStart().StartsWith("\"", StringComparison.Ordinal))
            {
                return content;
            }

            try
            {
                // An untyped (object) answer comes back as its JSON tree.
                return JsonConvert.DeserializeObject(content, type, SerializerSettings);
            }
            catch (Exception e)
            {
                throw new ApiException(500, e.Message);
            }
        }

        /// <summary>
        /// The Content-Type to send: JSON if the operation accepts it, else its first type.
        /// </summary>
        public string SelectHeaderContentType(string[] contentTypes)
        {
            if (contentTypes == null || contentTypes.Length == 0)
            {
                return "application/json";
            }

            foreach (var contentType in contentTypes)
            {
                if (IsJsonMime(contentType))
                {
                    return contentType;
                }
            }

            return contentTypes[0];
        }

        /// <summary>
        /// The Accept header to send: JSON if the operation offers it, else all its types; null
        /// when it names none.
        /// </summary>
        public string SelectHeaderAccept(string[] accepts)
        {
            if (accepts == null || accepts.Length == 0)
            {
                return null;
            }

            if (accepts.Any(a => string.Equals(a, "application/json", StringComparison.OrdinalIgnoreCase)))
            {
                return "application/json";
            }

            return string.Join(",", accepts);
        }

        /// <summary>
        /// The text of a query, header or path parameter: dates in ISO 8601, booleans and numbers
        /// as JSON writes them, lists joined with commas.
        /// </summary>
        public string ParameterToString(object obj)
        {
            switch (obj)
            {
                case null:
                    return string.Empty;
                case string text:
                    return text;
                case DateTime dateTime:
                    return dateTime.ToString("o", CultureInfo.InvariantCulture);
                case DateTimeOffset dateTimeOffset:
                    return dateTimeOffset.ToString("o", CultureInfo.InvariantCulture);
                case bool flag:
                    return flag ? "true" : "false";
                case IEnumerable items:
                    return string.Join(",", items.Cast<object>().Select(ParameterToString));
                default:
                    return Convert.ToString(obj, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The query pairs of one parameter. A list in "multi" format repeats the name for each
        /// item; any other format joins the items into one value. A null value gives no pair.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> ParameterToKeyValuePairs(string collectionFormat, string name, object value)
        {
            var parameters = new List<KeyValuePair<string, string>>();
            if (value == null)
            {
                return parameters;
            }

            if (value is IEnumerable items && !(value is string))
            {
                var texts = items.Cast<object>().Select(ParameterToString).ToList();
                switch (collectionFormat)
                {
                    case "multi":
                        parameters.AddRange(texts.Select(t => new KeyValuePair<string, string>(name, t)));
                        break;
                    case "ssv":
                        parameters.Add(new KeyValuePair<string, string>(name, string.Join(" ", texts)));
                        break;
                    case "tsv":
                        parameters.Add(new KeyValuePair<string, string>(name, string.Join("\t", texts)));
                        break;
                    case "pipes":
                        parameters.Add(new KeyValuePair<string, string>(name, string.Join("|", texts)));
                        break;
                    default:
                        parameters.Add(new KeyValuePair<string, string>(name, string.Join(",", texts)));
                        break;
                }
            }
            else
            {
                parameters.Add(new KeyValuePair<string, string>(name, ParameterToString(value)));
            }

            return parameters;
        }

        /// <summary>
        /// Escapes a value for use as one path segment.
        /// </summary>
        public string EscapeString(string str)
        {
            return Uri.EscapeDataString(str ?? string.Empty);
        }

        /// <summary>
        /// Reads the rest of the stream into a byte array.
        /// </summary>
        public static byte[] ReadAsBytes(Stream inputStream)
        {
            if (inputStream is MemoryStream memory)
            {
                return memory.ToArray();
            }

            using (var buffer = new MemoryStream())
            {
                inputStream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }

        /// <summary>
        /// True for application/json and the JSON types with parameters or a "+json" suffix.
        /// </summary>
        public static bool IsJsonMime(string mime)
        {
            if (string.IsNullOrWhiteSpace(mime))
            {
                return false;
            }

            var type = mime.Split(';')[0].Trim().ToLowerInvariant();
            return type == "application/json" || type.EndsWith("+json", StringComparison.Ordinal);
        }
    }
}
