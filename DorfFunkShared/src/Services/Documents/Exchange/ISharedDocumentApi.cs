using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IO.Swagger.Client;
using System.IO;
using DorfFunkShared.Services.Documents.Model;

namespace DorfFunkShared.Services.Documents.Exchange
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ISharedDocumentApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Delete a File 
        /// </summary>
        /// <remarks>
        /// Delete a File
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="temporaryDocumentItemId">the temporary document item id</param>
        /// <returns></returns>
        void DeleteTemporaryDocumentItemUsingDELETE (string temporaryDocumentItemId);

        /// <summary>
        /// Delete a File 
        /// </summary>
        /// <remarks>
        /// Delete a File
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="temporaryDocumentItemId">the temporary document item id</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> DeleteTemporaryDocumentItemUsingDELETEWithHttpInfo (string temporaryDocumentItemId);
        /// <summary>
        /// Gets all available Files 
        /// </summary>
        /// <remarks>
        /// Returns a list of all available Files
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>List&lt;ClientTemporaryDocumentItem&gt;</returns>
        List<ClientTemporaryDocumentItem> GetAllTemporaryDocumentItemsUsingGET ();

        /// <summary>
        /// Gets all available Files 
        /// </summary>
        /// <remarks>
        /// Returns a list of all available Files
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of List&lt;ClientTemporaryDocumentItem&gt;</returns>
        ApiResponse<List<ClientTemporaryDocumentItem>> GetAllTemporaryDocumentItemsUsingGETWithHttpInfo ();
        /// <summary>
        /// Gets a File 
        /// </summary>
        /// <remarks>
        /// Returns a File as temporary File
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="temporaryDocumentItemId">the temporary document item id</param>
        /// <returns>ClientTemporaryDocumentItem</returns>
        ClientTemporaryDocumentItem GetTemporaryDocumentItemUsingGET(string temporaryDocumentItemId);

        /// <summary>
        /// Gets a File 
        /// </summary>
        /// <remarks>
        /// Returns a File as temporary File
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="temporaryDocumentItemId">the temporary document item id</param>
        /// <returns>ApiResponse of ClientTemporaryDocumentItem</returns>
        ApiResponse<ClientTemporaryDocumentItem> GetTemporaryDocumentItemUsingGETWithHttpInfo(string temporaryDocumentItemId);
        /// <summary>
        /// Upload file 
        /// </summary>
        /// <remarks>
        /// Upload File trigger. The expected result object is stored, ready to be used for other objects.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="file">file to upload</param>
        /// <param name="description">File description (optional)</param>
        /// <param name="title">File title (optional)</param>
        /// <returns>ClientTemporaryDocumentItem</returns>
        ClientTemporaryDocumentItem UploadTemporaryDocumentItemUsingPOST (Stream file, string description = null, string title = null);

        /// <summary>
        /// Upload file 
        /// </summary>
        /// <remarks>
        /// Upload File trigger. The expected result object is stored, ready to be used for other objects.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="file">file to upload</param>
        /// <param name="description">File description (optional)</param>
        /// <param name="title">File title (optional)</param>
        /// <returns>ApiResponse of ClientTemporaryDocumentItem</returns>
        ApiResponse<ClientTemporaryDocumentItem> UploadTemporaryDocumentItemUsingPOSTWithHttpInfo (Stream file, string description = null, string title = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Delete a File 
        /// </summary>
        /// <remarks>
        /// Delete a File
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="temporaryDocumentItemId">the temporary document item id</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task DeleteTemporaryDocumentItemUsingDELETEAsync (string temporaryDocumentItemId);

        /// <summary>
        /// Delete a File 
        /// </summary>
        /// <remarks>
        /// Delete a File
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="temporaryDocumentItemId">the temporary document item id</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> DeleteTemporaryDocumentItemUsingDELETEAsyncWithHttpInfo (string temporaryDocumentItemId);
        /// <summary>
        /// Gets all available Files 
        /// </summary>
        /// <remarks>
        /// Returns a list of all available Files
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ClientTemporaryDocumentItem&gt;</returns>
        System.Threading.Tasks.Task<List<ClientTemporaryDocumentItem>> GetAllTemporaryDocumentItemsUsingGETAsync ();

        /// <summary>
        /// Gets all available Files 
        /// </summary>
        /// <remarks>
        /// Returns a list of all available Files
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (List&lt;ClientTemporaryDocumentItem&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<ClientTemporaryDocumentItem>>> GetAllTemporaryDocumentItemsUsingGETAsyncWithHttpInfo ();
        /// <summary>
        /// Gets a File 
        /// </summary>
        /// <remarks>
        /// Returns a File as temporary File
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="temporaryDocumentItemId">the temporary document item id</param>
        /// <returns>Task of ClientTemporaryDocumentItem</returns>
        System.Threading.Tasks.Task<ClientTemporaryDocumentItem> GetTemporaryDocumentItemUsingGETAsync (string temporaryDocumentItemId);

        /// <summary>
        /// Gets a File 
        /// </summary>
        /// <remarks>
        /// Returns a File as temporary File
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="temporaryDocumentItemId">the temporary document item id</param>
        /// <returns>Task of ApiResponse (ClientTemporaryDocumentItem)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientTemporaryDocumentItem>> GetTemporaryDocumentItemUsingGETAsyncWithHttpInfo (string temporaryDocumentItemId);
        /// <summary>
        /// Upload file 
        /// </summary>
        /// <remarks>
        /// Upload File trigger. The expected result object is stored, ready to be used for other objects.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="file">file to upload</param>
        /// <param name="description">File description (optional)</param>
        /// <param name="title">File title (optional)</param>
        /// <returns>Task of ClientTemporaryDocumentItem</returns>
        System.Threading.Tasks.Task<ClientTemporaryDocumentItem> UploadTemporaryDocumentItemUsingPOSTAsync (Stream file, string description = null, string title = null);

        /// <summary>
        /// Upload file 
        /// </summary>
        /// <remarks>
        /// Upload File trigger. The expected result object is stored, ready to be used for other objects.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="file">file to upload</param>
        /// <param name="description">File description (optional)</param>
        /// <param name="title">File title (optional)</param>
        /// <returns>Task of ApiResponse (ClientTemporaryDocumentItem)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientTemporaryDocumentItem>> UploadTemporaryDocumentItemUsingPOSTAsyncWithHttpInfo (Stream file, string description = null, string title = null);
        #endregion Asynchronous Operations
    }
}
