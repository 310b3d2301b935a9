using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;
using DorfFunkShared.Services.Documents.Model;

namespace DorfFunkShared.Services.Documents.Exchange.API
{
    /// <summary>
    /// Documents by category, single documents, and uploads.
    /// </summary>
    public class GrapevineDocumentsApi : IGrapevineDocumentsApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public GrapevineDocumentsApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public GrapevineDocumentsApi(SharedConfiguration configuration = null)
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
        /// POST /grapevine/document/category/{categoryId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientDocumentItem CreateDocumentItemUsingPOST(String categoryId, System.IO.Stream file)
        {
            return CreateDocumentItemUsingPOSTRequest(categoryId, file).Send<ClientDocumentItem>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/document/category/{categoryId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientDocumentItem> CreateDocumentItemUsingPOSTWithHttpInfo(String categoryId, System.IO.Stream file)
        {
            return CreateDocumentItemUsingPOSTRequest(categoryId, file).Send<ClientDocumentItem>(true);
        }

        /// <summary>
        /// POST /grapevine/document/temp
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientTemporaryDocumentItem CreateTemporaryDocumentItemUsingPOST(System.IO.Stream file)
        {
            return CreateTemporaryDocumentItemUsingPOSTRequest(file).Send<ClientTemporaryDocumentItem>(true).Data;
        }

        /// <summary>
        /// POST /grapevine/document/temp
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientTemporaryDocumentItem> CreateTemporaryDocumentItemUsingPOSTWithHttpInfo(System.IO.Stream file)
        {
            return CreateTemporaryDocumentItemUsingPOSTRequest(file).Send<ClientTemporaryDocumentItem>(true);
        }

        /// <summary>
        /// GET /grapevine/document/category/{categoryId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<ClientDocumentItem> GetAllDocumentListAvailableForCategoryUsingGET(String categoryId, string since = default, int? count = default, string order = default)
        {
            return GetAllDocumentListAvailableForCategoryUsingGETRequest(categoryId, since, count, order).Send<List<ClientDocumentItem>>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/document/category/{categoryId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<ClientDocumentItem>> GetAllDocumentListAvailableForCategoryUsingGETWithHttpInfo(String categoryId, string since = default, int? count = default, string order = default)
        {
            return GetAllDocumentListAvailableForCategoryUsingGETRequest(categoryId, since, count, order).Send<List<ClientDocumentItem>>(true);
        }

        /// <summary>
        /// GET /grapevine/document/{documentItemId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientDocumentItem GetDocumentItemByIdUsingGET(String documentItemId)
        {
            return GetDocumentItemByIdUsingGETRequest(documentItemId).Send<ClientDocumentItem>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/document/{documentItemId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientDocumentItem> GetDocumentItemByIdUsingGETWithHttpInfo(String documentItemId)
        {
            return GetDocumentItemByIdUsingGETRequest(documentItemId).Send<ClientDocumentItem>(true);
        }

        /// <summary>
        /// POST /grapevine/document/category/{categoryId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ClientDocumentItem> CreateDocumentItemUsingPOSTAsync(System.String categoryId, System.IO.Stream file)
        {
            return (await CreateDocumentItemUsingPOSTRequest(categoryId, file).SendAsync<ClientDocumentItem>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/document/category/{categoryId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<ClientDocumentItem>> CreateDocumentItemUsingPOSTAsyncWithHttpInfo(System.String categoryId, System.IO.Stream file)
        {
            return await CreateDocumentItemUsingPOSTRequest(categoryId, file).SendAsync<ClientDocumentItem>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/document/temp
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ClientTemporaryDocumentItem> CreateTemporaryDocumentItemUsingPOSTAsync(System.IO.Stream file)
        {
            return (await CreateTemporaryDocumentItemUsingPOSTRequest(file).SendAsync<ClientTemporaryDocumentItem>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// POST /grapevine/document/temp
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<ClientTemporaryDocumentItem>> CreateTemporaryDocumentItemUsingPOSTAsyncWithHttpInfo(System.IO.Stream file)
        {
            return await CreateTemporaryDocumentItemUsingPOSTRequest(file).SendAsync<ClientTemporaryDocumentItem>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/document/category/{categoryId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<List<ClientDocumentItem>> GetAllDocumentListAvailableForCategoryUsingGETAsync(System.String categoryId, string since = default, int? count = default, string order = default)
        {
            return (await GetAllDocumentListAvailableForCategoryUsingGETRequest(categoryId, since, count, order).SendAsync<List<ClientDocumentItem>>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/document/category/{categoryId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<List<ClientDocumentItem>>> GetAllDocumentListAvailableForCategoryUsingGETAsyncWithHttpInfo(System.String categoryId, string since = default, int? count = default, string order = default)
        {
            return await GetAllDocumentListAvailableForCategoryUsingGETRequest(categoryId, since, count, order).SendAsync<List<ClientDocumentItem>>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/document/{documentItemId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ClientDocumentItem> GetDocumentItemByIdUsingGETAsync(System.String documentItemId)
        {
            return (await GetDocumentItemByIdUsingGETRequest(documentItemId).SendAsync<ClientDocumentItem>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/document/{documentItemId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async System.Threading.Tasks.Task<ApiResponse<ClientDocumentItem>> GetDocumentItemByIdUsingGETAsyncWithHttpInfo(System.String documentItemId)
        {
            return await GetDocumentItemByIdUsingGETRequest(documentItemId).SendAsync<ClientDocumentItem>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// POST /grapevine/document/category/{categoryId}
        /// </summary>
        private MultipartApiRequest CreateDocumentItemUsingPOSTRequest(String categoryId, System.IO.Stream file)
        {
            var apiRequest = new MultipartApiRequest(this, "CreateDocumentItemUsingPOST", Method.POST, "/grapevine/document/category/{categoryId}");
            apiRequest.Require(categoryId, "categoryId").PathParam("categoryId", categoryId);
            apiRequest.Require(file, "file").FileParam("file", file);
            return apiRequest;
        }

        /// <summary>
        /// POST /grapevine/document/temp
        /// </summary>
        private MultipartApiRequest CreateTemporaryDocumentItemUsingPOSTRequest(System.IO.Stream file)
        {
            var apiRequest = new MultipartApiRequest(this, "CreateTemporaryDocumentItemUsingPOST", Method.POST, "/grapevine/document/temp");
            apiRequest.Require(file, "file").FileParam("file", file);
            return apiRequest;
        }

        /// <summary>
        /// GET /grapevine/document/category/{categoryId}
        /// </summary>
        private ApiRequest GetAllDocumentListAvailableForCategoryUsingGETRequest(String categoryId, string since, int? count, string order)
        {
            var apiRequest = new ApiRequest(this, "GetAllDocumentListAvailableForCategoryUsingGET", Method.GET, "/grapevine/document/category/{categoryId}");
            apiRequest.Require(categoryId, "categoryId").PathParam("categoryId", categoryId);
            apiRequest.QueryParam("since", since);
            apiRequest.QueryParam("count", count);
            apiRequest.QueryParam("order", order);
            return apiRequest;
        }

        /// <summary>
        /// GET /grapevine/document/{documentItemId}
        /// </summary>
        private ApiRequest GetDocumentItemByIdUsingGETRequest(String documentItemId)
        {
            var apiRequest = new ApiRequest(this, "GetDocumentItemByIdUsingGET", Method.GET, "/grapevine/document/{documentItemId}");
            apiRequest.Require(documentItemId, "documentItemId").PathParam("documentItemId", documentItemId);
            return apiRequest;
        }

    }
}
