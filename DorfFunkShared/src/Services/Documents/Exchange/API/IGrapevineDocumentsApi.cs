using IO.Swagger.Client;
using IO.Swagger.Model;
using DorfFunkShared.Services.Documents.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DorfFunkShared.Services.Documents.Exchange.API
{

    /// <summary>
    /// Documents API contract. Every operation comes in sync and async forms, each with a plain
    /// variant and a WithHttpInfo variant that also returns the HTTP response details.
    /// </summary>
    public interface IGrapevineDocumentsApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Create a new document item
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="categoryId"></param>
        /// <param name="file"></param>
        /// <returns>ClientDocumentItem</returns>
        ClientDocumentItem CreateDocumentItemUsingPOST(String categoryId, System.IO.Stream file);

        /// <summary>
        /// Create a new document item
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="categoryId"></param>
        /// <param name="file"></param>
        /// <returns>ApiResponse of ClientDocumentItem</returns>
        ApiResponse<ClientDocumentItem> CreateDocumentItemUsingPOSTWithHttpInfo(String categoryId, System.IO.Stream file);

        /// <summary>
        /// Create a new temporary file for a document
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="file"></param>
        /// <returns>ClientTemporaryDocumentItem</returns>
        ClientTemporaryDocumentItem CreateTemporaryDocumentItemUsingPOST(System.IO.Stream file);

        /// <summary>
        /// Create a new temporary file for a document
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="file"></param>
        /// <returns>ApiResponse of ClientTemporaryDocumentItem</returns>
        ApiResponse<ClientTemporaryDocumentItem> CreateTemporaryDocumentItemUsingPOSTWithHttpInfo(System.IO.Stream file);

        /// <summary>
        /// Get a list of all available document items for a category
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="categoryId"></param>
        /// <param name="since"> (optional, default to -1)</param>
        /// <param name="count"> (optional, default to 100)</param>
        /// <param name="order"> (optional, default to DESC)</param>
        /// <returns>List<ClientDocumentItem></returns>
        List<ClientDocumentItem> GetAllDocumentListAvailableForCategoryUsingGET(String categoryId, string since = default, int? count = default, string order = default);

        /// <summary>
        /// Get a list of all available document items for a category
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="categoryId"></param>
        /// <param name="since"> (optional, default to -1)</param>
        /// <param name="count"> (optional, default to 100)</param>
        /// <param name="order"> (optional, default to DESC)</param>
        /// <returns>ApiResponse of List<ClientDocumentItem></returns>
        ApiResponse<List<ClientDocumentItem>> GetAllDocumentListAvailableForCategoryUsingGETWithHttpInfo(String categoryId, string since = default, int? count = default, string order = default);
        /// <summary>
        /// Get a single document item
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="documentItemId"></param>
        /// <returns>ClientDocumentItem</returns>
        ClientDocumentItem GetDocumentItemByIdUsingGET(String documentItemId);

        /// <summary>
        /// Get a single document item
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="documentItemId"></param>
        /// <returns>ApiResponse of ClientDocumentItem</returns>
        ApiResponse<ClientDocumentItem> GetDocumentItemByIdUsingGETWithHttpInfo(String documentItemId);

        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Create a new document item
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="categoryId"></param>
        /// <param name="file"></param>
        /// <returns>Task of ClientDocumentItem</returns>
        System.Threading.Tasks.Task<ClientDocumentItem> CreateDocumentItemUsingPOSTAsync(System.String categoryId, System.IO.Stream file);

        /// <summary>
        /// Create a new document item
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="categoryId"></param>
        /// <param name="file"></param>
        /// <returns>Task of ApiResponse (ClientDocumentItem)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientDocumentItem>> CreateDocumentItemUsingPOSTAsyncWithHttpInfo(System.String categoryId, System.IO.Stream file);

        /// <summary>
        /// Create a new temporary file for a document
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="file"></param>
        /// <returns>Task of ClientTemporaryDocumentItem</returns>
        System.Threading.Tasks.Task<ClientTemporaryDocumentItem> CreateTemporaryDocumentItemUsingPOSTAsync(System.IO.Stream file);

        /// <summary>
        /// Create a new temporary file for a document
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="file"></param>
        /// <returns>Task of ApiResponse (ClientTemporaryDocumentItem)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientTemporaryDocumentItem>> CreateTemporaryDocumentItemUsingPOSTAsyncWithHttpInfo(System.IO.Stream file);

        /// <summary>
        /// Get a list of all available document items for a category
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="categoryId"></param>
        /// <param name="since"> (optional, default to -1)</param>
        /// <param name="count"> (optional, default to 100)</param>
        /// <param name="order"> (optional, default to DESC)</param>
        /// <returns>Task of List<ClientDocumentItem></returns>
        System.Threading.Tasks.Task<List<ClientDocumentItem>> GetAllDocumentListAvailableForCategoryUsingGETAsync(System.String categoryId, string since = default, int? count = default, string order = default);

        /// <summary>
        /// Get a list of all available document items for a category
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="categoryId"></param>
        /// <param name="since"> (optional, default to -1)</param>
        /// <param name="count"> (optional, default to 100)</param>
        /// <param name="order"> (optional, default to DESC)</param>
        /// <returns>Task of ApiResponse (List<ClientDocumentItem>)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<ClientDocumentItem>>> GetAllDocumentListAvailableForCategoryUsingGETAsyncWithHttpInfo(System.String categoryId, string since = default, int? count = default, string order = default);

        /// <summary>
        /// Get a single document item
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="documentItemId"></param>
        /// <returns>Task of ClientDocumentItem</returns>
        System.Threading.Tasks.Task<ClientDocumentItem> GetDocumentItemByIdUsingGETAsync(System.String documentItemId);

        /// <summary>
        /// Get a single document item
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="documentItemId"></param>
        /// <returns>Task of ApiResponse (ClientDocumentItem)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientDocumentItem>> GetDocumentItemByIdUsingGETAsyncWithHttpInfo(System.String documentItemId);

        #endregion Asynchronous Operations
    }
}
