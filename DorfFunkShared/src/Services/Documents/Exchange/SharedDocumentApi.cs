using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;
using DorfFunkShared.Services.Documents.Model;

namespace DorfFunkShared.Services.Documents.Exchange
{
    /// <summary>
    /// Temporary document items: documents uploaded for a post or comment that is not sent yet.
    /// </summary>
    public class SharedDocumentApi : ISharedDocumentApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public SharedDocumentApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public SharedDocumentApi(SharedConfiguration configuration = null)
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
        /// DELETE /document/temp/{temporaryDocumentItemId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public void DeleteTemporaryDocumentItemUsingDELETE(string temporaryDocumentItemId)
        {
            DeleteTemporaryDocumentItemUsingDELETERequest(temporaryDocumentItemId).Send<object>(false);
        }

        /// <summary>
        /// DELETE /document/temp/{temporaryDocumentItemId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<Object> DeleteTemporaryDocumentItemUsingDELETEWithHttpInfo(string temporaryDocumentItemId)
        {
            return DeleteTemporaryDocumentItemUsingDELETERequest(temporaryDocumentItemId).Send<Object>(false);
        }

        /// <summary>
        /// GET /document/temp
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<ClientTemporaryDocumentItem> GetAllTemporaryDocumentItemsUsingGET()
        {
            return GetAllTemporaryDocumentItemsUsingGETRequest().Send<List<ClientTemporaryDocumentItem>>(true).Data;
        }

        /// <summary>
        /// GET /document/temp
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<ClientTemporaryDocumentItem>> GetAllTemporaryDocumentItemsUsingGETWithHttpInfo()
        {
            return GetAllTemporaryDocumentItemsUsingGETRequest().Send<List<ClientTemporaryDocumentItem>>(true);
        }

        /// <summary>
        /// GET /document/temp/{temporaryDocumentItemId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientTemporaryDocumentItem GetTemporaryDocumentItemUsingGET(string temporaryDocumentItemId)
        {
            return GetTemporaryDocumentItemUsingGETRequest(temporaryDocumentItemId).Send<ClientTemporaryDocumentItem>(true).Data;
        }

        /// <summary>
        /// GET /document/temp/{temporaryDocumentItemId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientTemporaryDocumentItem> GetTemporaryDocumentItemUsingGETWithHttpInfo(string temporaryDocumentItemId)
        {
            return GetTemporaryDocumentItemUsingGETRequest(temporaryDocumentItemId).Send<ClientTemporaryDocumentItem>(true);
        }

        /// <summary>
        /// POST /document/temp
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientTemporaryDocumentItem UploadTemporaryDocumentItemUsingPOST(Stream file, string description = null, string title = null)
        {
            return UploadTemporaryDocumentItemUsingPOSTRequest(file, description, title).Send<ClientTemporaryDocumentItem>(true).Data;
        }

        /// <summary>
        /// POST /document/temp
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientTemporaryDocumentItem> UploadTemporaryDocumentItemUsingPOSTWithHttpInfo(Stream file, string description = null, string title = null)
        {
            return UploadTemporaryDocumentItemUsingPOSTRequest(file, description, title).Send<ClientTemporaryDocumentItem>(true);
        }

        /// <summary>
        /// DELETE /document/temp/{temporaryDocumentItemId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task DeleteTemporaryDocumentItemUsingDELETEAsync(string temporaryDocumentItemId)
        {
            await DeleteTemporaryDocumentItemUsingDELETERequest(temporaryDocumentItemId).SendAsync<object>(false).ConfigureAwait(false);
        }

        /// <summary>
        /// DELETE /document/temp/{temporaryDocumentItemId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> DeleteTemporaryDocumentItemUsingDELETEAsyncWithHttpInfo(string temporaryDocumentItemId)
        {
            return await DeleteTemporaryDocumentItemUsingDELETERequest(temporaryDocumentItemId).SendAsync<Object>(false).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /document/temp
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<List<ClientTemporaryDocumentItem>> GetAllTemporaryDocumentItemsUsingGETAsync()
        {
            return (await GetAllTemporaryDocumentItemsUsingGETRequest().SendAsync<List<ClientTemporaryDocumentItem>>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /document/temp
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<List<ClientTemporaryDocumentItem>>> GetAllTemporaryDocumentItemsUsingGETAsyncWithHttpInfo()
        {
            return await GetAllTemporaryDocumentItemsUsingGETRequest().SendAsync<List<ClientTemporaryDocumentItem>>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /document/temp/{temporaryDocumentItemId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ClientTemporaryDocumentItem> GetTemporaryDocumentItemUsingGETAsync(string temporaryDocumentItemId)
        {
            return (await GetTemporaryDocumentItemUsingGETRequest(temporaryDocumentItemId).SendAsync<ClientTemporaryDocumentItem>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /document/temp/{temporaryDocumentItemId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<ClientTemporaryDocumentItem>> GetTemporaryDocumentItemUsingGETAsyncWithHttpInfo(string temporaryDocumentItemId)
        {
            return await GetTemporaryDocumentItemUsingGETRequest(temporaryDocumentItemId).SendAsync<ClientTemporaryDocumentItem>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /document/temp
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ClientTemporaryDocumentItem> UploadTemporaryDocumentItemUsingPOSTAsync(Stream file, string description = null, string title = null)
        {
            return (await UploadTemporaryDocumentItemUsingPOSTRequest(file, description, title).SendAsync<ClientTemporaryDocumentItem>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /document/temp
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<ClientTemporaryDocumentItem>> UploadTemporaryDocumentItemUsingPOSTAsyncWithHttpInfo(Stream file, string description = null, string title = null)
        {
            return await UploadTemporaryDocumentItemUsingPOSTRequest(file, description, title).SendAsync<ClientTemporaryDocumentItem>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// DELETE /document/temp/{temporaryDocumentItemId}
        /// </summary>
        private ApiRequest DeleteTemporaryDocumentItemUsingDELETERequest(string temporaryDocumentItemId)
        {
            var apiRequest = new ApiRequest(this, "DeleteTemporaryDocumentItemUsingDELETE", Method.DELETE, "/document/temp/{temporaryDocumentItemId}");
            apiRequest.Require(temporaryDocumentItemId, "temporaryDocumentItemId").PathParam("temporaryDocumentItemId", temporaryDocumentItemId);
            return apiRequest;
        }

        /// <summary>
        /// GET /document/temp
        /// </summary>
        private ApiRequest GetAllTemporaryDocumentItemsUsingGETRequest()
        {
            var apiRequest = new ApiRequest(this, "GetAllTemporaryDocumentItemsUsingGET", Method.GET, "/document/temp");
            return apiRequest;
        }

        /// <summary>
        /// GET /document/temp/{temporaryDocumentItemId}
        /// </summary>
        private ApiRequest GetTemporaryDocumentItemUsingGETRequest(string temporaryDocumentItemId)
        {
            var apiRequest = new ApiRequest(this, "GetTemporaryDocumentItemUsingGET", Method.GET, "/document/temp/{temporaryDocumentItemId}");
            apiRequest.Require(temporaryDocumentItemId, "temporaryDocumentItemId").PathParam("temporaryDocumentItemId", temporaryDocumentItemId);
            return apiRequest;
        }

        /// <summary>
        /// POST /document/temp
        /// </summary>
        private MultipartApiRequest UploadTemporaryDocumentItemUsingPOSTRequest(Stream file, string description, string title)
        {
            var apiRequest = new MultipartApiRequest(this, "UploadTemporaryDocumentItemUsingPOST", Method.POST, "/document/temp");
            apiRequest.Require(file, "file").FileParam("file", file);
            apiRequest.FormParam("description", description);
            apiRequest.FormParam("title", title);
            return apiRequest;
        }

    }
}
