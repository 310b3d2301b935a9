using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Temporary media items: uploaded before the post, comment or profile that uses them.
    /// </summary>
    public class SharedMediaApi : ISharedMediaApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public SharedMediaApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public SharedMediaApi(SharedConfiguration configuration = null)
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
        /// Deletes one temporary media item of the own person.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public void DeleteTemporaryMediaItemUsingDELETE(string temporaryMediaItemId, string authorization = null, string appVariantIdentifier = null)
        {
            DeleteTemporaryMediaItemUsingDELETEWithHttpInfo(temporaryMediaItemId, authorization, appVariantIdentifier);
        }

        /// <summary>
        /// Deletes one temporary media item of the own person. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<object> DeleteTemporaryMediaItemUsingDELETEWithHttpInfo(string temporaryMediaItemId, string authorization = null, string appVariantIdentifier = null)
        {
            return DeleteTemporaryMediaItemUsingDELETERequest(temporaryMediaItemId, authorization, appVariantIdentifier).Send<object>(false);
        }

        /// <summary>
        /// Deletes one temporary media item of the own person.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task DeleteTemporaryMediaItemUsingDELETEAsync(string temporaryMediaItemId, string authorization = null, string appVariantIdentifier = null)
        {
            await DeleteTemporaryMediaItemUsingDELETEAsyncWithHttpInfo(temporaryMediaItemId, authorization, appVariantIdentifier).ConfigureAwait(false);
        }

        /// <summary>
        /// Deletes one temporary media item of the own person. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<object>> DeleteTemporaryMediaItemUsingDELETEAsyncWithHttpInfo(string temporaryMediaItemId, string authorization = null, string appVariantIdentifier = null)
        {
            return await DeleteTemporaryMediaItemUsingDELETERequest(temporaryMediaItemId, authorization, appVariantIdentifier).SendAsync<object>(false).ConfigureAwait(false);
        }

        /// <summary>
        /// DELETE /media/temp/{temporaryMediaItemId}
        /// </summary>
        private ApiRequest DeleteTemporaryMediaItemUsingDELETERequest(string temporaryMediaItemId, string authorization, string appVariantIdentifier)
        {
            return new ApiRequest(this, "DeleteTemporaryMediaItemUsingDELETE", Method.DELETE, "/media/temp/{temporaryMediaItemId}")
                .Require(temporaryMediaItemId, "temporaryMediaItemId")
                .PathParam("temporaryMediaItemId", temporaryMediaItemId)
                .HeaderParam("Authorization", authorization)
                .HeaderParam("appVariantIdentifier", appVariantIdentifier);
        }

        /// <summary>
        /// Gets all temporary media items of the own person.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<ClientTemporaryMediaItem> GetAllTemporaryMediaItemsUsingGET(string authorization = null, string appVariantIdentifier = null)
        {
            return GetAllTemporaryMediaItemsUsingGETWithHttpInfo(authorization, appVariantIdentifier).Data;
        }

        /// <summary>
        /// Gets all temporary media items of the own person. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<ClientTemporaryMediaItem>> GetAllTemporaryMediaItemsUsingGETWithHttpInfo(string authorization = null, string appVariantIdentifier = null)
        {
            return GetAllTemporaryMediaItemsUsingGETRequest(authorization, appVariantIdentifier).Send<List<ClientTemporaryMediaItem>>();
        }

        /// <summary>
        /// Gets all temporary media items of the own person.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<ClientTemporaryMediaItem>> GetAllTemporaryMediaItemsUsingGETAsync(string authorization = null, string appVariantIdentifier = null)
        {
            return (await GetAllTemporaryMediaItemsUsingGETAsyncWithHttpInfo(authorization, appVariantIdentifier).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets all temporary media items of the own person. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientTemporaryMediaItem>>> GetAllTemporaryMediaItemsUsingGETAsyncWithHttpInfo(string authorization = null, string appVariantIdentifier = null)
        {
            return await GetAllTemporaryMediaItemsUsingGETRequest(authorization, appVariantIdentifier).SendAsync<List<ClientTemporaryMediaItem>>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /media/temp
        /// </summary>
        private ApiRequest GetAllTemporaryMediaItemsUsingGETRequest(string authorization, string appVariantIdentifier)
        {
            return new ApiRequest(this, "GetAllTemporaryMediaItemsUsingGET", Method.GET, "/media/temp")
                .HeaderParam("Authorization", authorization)
                .HeaderParam("appVariantIdentifier", appVariantIdentifier);
        }

        /// <summary>
        /// Gets one temporary media item of the own person.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientTemporaryMediaItem GetTemporaryMediaItemUsingGET(string temporaryMediaItemId, string authorization = null, string appVariantIdentifier = null)
        {
            return GetTemporaryMediaItemUsingGETWithHttpInfo(temporaryMediaItemId, authorization, appVariantIdentifier).Data;
        }

        /// <summary>
        /// Gets one temporary media item of the own person. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientTemporaryMediaItem> GetTemporaryMediaItemUsingGETWithHttpInfo(string temporaryMediaItemId, string authorization = null, string appVariantIdentifier = null)
        {
            return GetTemporaryMediaItemUsingGETRequest(temporaryMediaItemId, authorization, appVariantIdentifier).Send<ClientTemporaryMediaItem>();
        }

        /// <summary>
        /// Gets one temporary media item of the own person.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientTemporaryMediaItem> GetTemporaryMediaItemUsingGETAsync(string temporaryMediaItemId, string authorization = null, string appVariantIdentifier = null)
        {
            return (await GetTemporaryMediaItemUsingGETAsyncWithHttpInfo(temporaryMediaItemId, authorization, appVariantIdentifier).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets one temporary media item of the own person. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientTemporaryMediaItem>> GetTemporaryMediaItemUsingGETAsyncWithHttpInfo(string temporaryMediaItemId, string authorization = null, string appVariantIdentifier = null)
        {
            return await GetTemporaryMediaItemUsingGETRequest(temporaryMediaItemId, authorization, appVariantIdentifier).SendAsync<ClientTemporaryMediaItem>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /media/temp/{temporaryMediaItemId}
        /// </summary>
        private ApiRequest GetTemporaryMediaItemUsingGETRequest(string temporaryMediaItemId, string authorization, string appVariantIdentifier)
        {
            return new ApiRequest(this, "GetTemporaryMediaItemUsingGET", Method.GET, "/media/temp/{temporaryMediaItemId}")
                .Require(temporaryMediaItemId, "temporaryMediaItemId")
                .PathParam("temporaryMediaItemId", temporaryMediaItemId)
                .HeaderParam("Authorization", authorization)
                .HeaderParam("appVariantIdentifier", appVariantIdentifier);
        }

        /// <summary>
        /// Uploads an image as a temporary media item (multipart form, part "file").
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientTemporaryMediaItem UploadTemporaryMediaItemUsingPOST(System.IO.Stream file, string authorization = null, string appVariantIdentifier = null)
        {
            return UploadTemporaryMediaItemUsingPOSTWithHttpInfo(file, authorization, appVariantIdentifier).Data;
        }

        /// <summary>
        /// Uploads an image as a temporary media item (multipart form, part "file"). Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientTemporaryMediaItem> UploadTemporaryMediaItemUsingPOSTWithHttpInfo(System.IO.Stream file, string authorization = null, string appVariantIdentifier = null)
        {
            return ToApiResponse<ClientTemporaryMediaItem>("UploadTemporaryMediaItemUsingPOST", (IRestResponse)UploadTemporaryMediaItemUsingPOSTCall(file, authorization, appVariantIdentifier, false).GetAwaiter().GetResult());
        }

        /// <summary>
        /// Uploads an image as a temporary media item (multipart form, part "file").
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientTemporaryMediaItem> UploadTemporaryMediaItemUsingPOSTAsync(System.IO.Stream file, string authorization = null, string appVariantIdentifier = null)
        {
            return (await UploadTemporaryMediaItemUsingPOSTAsyncWithHttpInfo(file, authorization, appVariantIdentifier).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Uploads an image as a temporary media item (multipart form, part "file"). Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientTemporaryMediaItem>> UploadTemporaryMediaItemUsingPOSTAsyncWithHttpInfo(System.IO.Stream file, string authorization = null, string appVariantIdentifier = null)
        {
            return ToApiResponse<ClientTemporaryMediaItem>("UploadTemporaryMediaItemUsingPOST", (IRestResponse)await UploadTemporaryMediaItemUsingPOSTCall(file, authorization, appVariantIdentifier, true).ConfigureAwait(false));
        }

        /// <summary>
        /// POST /media/temp, as a multipart form with the image in the part "file". ApiRequest
        /// sends JSON and text bodies only, so this call builds its headers as ApiRequest does
        /// (default headers, Accept, the bearer token) and hands the file to ApiClient itself.
        /// </summary>
        private Task<object> UploadTemporaryMediaItemUsingPOSTCall(System.IO.Stream file, string authorization, string appVariantIdentifier, bool async)
        {
            if (file == null)
            {
                throw new ApiException(400, "Missing required parameter 'file' when calling SharedMediaApi->UploadTemporaryMediaItemUsingPOST");
            }

            var client = Configuration.ApiClient;
            var headers = new Dictionary<string, string>(Configuration.DefaultHeader);
            var accept = client.SelectHeaderAccept(new[] { "*/*" });
            if (accept != null)
            {
                headers["Accept"] = accept;
            }
            if (appVariantIdentifier != null)
            {
                headers["appVariantIdentifier"] = appVariantIdentifier;
            }
            if (authorization != null)
            {
                headers["Authorization"] = authorization;
            }
            if (!string.IsNullOrEmpty(Configuration.AccessToken))
            {
                headers["Authorization"] = "Bearer " + Configuration.AccessToken;
            }
            var apiKey = Configuration.GetApiKeyWithPrefix("Authorization");
            if (!string.IsNullOrEmpty(apiKey))
            {
                headers["Authorization"] = apiKey;
            }

            var files = new Dictionary<string, IO.Swagger.Client.FileParameter> { ["file"] = IO.Swagger.Client.FileParameter.Create("file", file, "file") };
            var query = new List<KeyValuePair<string, string>>();
            var form = new Dictionary<string, string>();
            var pathParams = new Dictionary<string, string>();
            return async
                ? client.CallApiAsync("/media/temp", Method.POST, query, null, headers, form, files, pathParams, "multipart/form-data")
                : Task.FromResult(client.CallApi("/media/temp", Method.POST, query, null, headers, form, files, pathParams, "multipart/form-data"));
        }

        /// <summary>
        /// Judges the response with the exception factory and reads the body as T, as ApiRequest
        /// does.
        /// </summary>
        private ApiResponse<T> ToApiResponse<T>(string operationName, IRestResponse response)
        {
            var exception = ExceptionFactory?.Invoke(operationName, response);
            if (exception != null)
            {
                throw exception;
            }

            var headers = response.Headers
                .Where(h => h.Name != null)
                .GroupBy(h => h.Name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => string.Join(", ", g.Select(h => Convert.ToString(h.Value))));
            return new ApiResponse<T>((int)response.StatusCode, headers, (T)Configuration.ApiClient.Deserialize(response, typeof(T)));
        }
    }
}
