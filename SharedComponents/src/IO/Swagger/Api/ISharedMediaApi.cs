using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using IO.Swagger.Client;
using IO.Swagger.Model;
using System.IO;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ISharedMediaApi : IApiAccessor
    {
        /// <summary>
        /// Deletes a temporary media item
        /// </summary>
        /// <remarks>
        /// Deletes an existing temporary media item.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="temporaryMediaItemId">The id of the media item to delete.</param>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns></returns>
        void DeleteTemporaryMediaItemUsingDELETE(string temporaryMediaItemId, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// Deletes a temporary media item
        /// </summary>
        /// <remarks>
        /// Deletes an existing temporary media item.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="temporaryMediaItemId">The id of the media item to delete.</param>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<object> DeleteTemporaryMediaItemUsingDELETEWithHttpInfo(string temporaryMediaItemId, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// Lists the media items uploaded by a user
        /// </summary>
        /// <remarks>
        /// Returns all media item with invalid/expired upload tokens owned by logged in person.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>List&lt;ClientTemporaryMediaItem&gt;</returns>
        List<ClientTemporaryMediaItem> GetAllTemporaryMediaItemsUsingGET(string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// Lists the media items uploaded by a user
        /// </summary>
        /// <remarks>
        /// Returns all media item with invalid/expired upload tokens owned by logged in person.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>ApiResponse of List&lt;ClientTemporaryMediaItem&gt;</returns>
        ApiResponse<List<ClientTemporaryMediaItem>> GetAllTemporaryMediaItemsUsingGETWithHttpInfo(string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// Retrieves a single temporary media item
        /// </summary>
        /// <remarks>
        /// Returns an existing temporary media item that was uploaded by the logged in person.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="temporaryMediaItemId">The id of the media item to update.</param>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>ClientTemporaryMediaItem</returns>
        ClientTemporaryMediaItem GetTemporaryMediaItemUsingGET(string temporaryMediaItemId, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// Retrieves a single temporary media item
        /// </summary>
        /// <remarks>
        /// Returns an existing temporary media item that was uploaded by the logged in person.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="temporaryMediaItemId">The id of the media item to update.</param>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>ApiResponse of ClientTemporaryMediaItem</returns>
        ApiResponse<ClientTemporaryMediaItem> GetTemporaryMediaItemUsingGETWithHttpInfo(string temporaryMediaItemId, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// Creates a temporary media item with a file.
        /// </summary>
        /// <remarks>
        /// Creates a temporary media item with a file.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="file">the file content</param>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>ClientTemporaryMediaItem</returns>
        ClientTemporaryMediaItem UploadTemporaryMediaItemUsingPOST(System.IO.Stream file, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// Creates a temporary media item with a file.
        /// </summary>
        /// <remarks>
        /// Creates a temporary media item with a file.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="file">the file content</param>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>ApiResponse of ClientTemporaryMediaItem</returns>
        ApiResponse<ClientTemporaryMediaItem> UploadTemporaryMediaItemUsingPOSTWithHttpInfo(System.IO.Stream file, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// Deletes a temporary media item
        /// </summary>
        /// <remarks>
        /// Deletes an existing temporary media item.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="temporaryMediaItemId">The id of the media item to delete.</param>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task DeleteTemporaryMediaItemUsingDELETEAsync(string temporaryMediaItemId, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// Deletes a temporary media item
        /// </summary>
        /// <remarks>
        /// Deletes an existing temporary media item.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="temporaryMediaItemId">The id of the media item to delete.</param>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<object>> DeleteTemporaryMediaItemUsingDELETEAsyncWithHttpInfo(string temporaryMediaItemId, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// Lists the media items uploaded by a user
        /// </summary>
        /// <remarks>
        /// Returns all media item with invalid/expired upload tokens owned by logged in person.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of List&lt;ClientTemporaryMediaItem&gt;</returns>
        System.Threading.Tasks.Task<List<ClientTemporaryMediaItem>> GetAllTemporaryMediaItemsUsingGETAsync(string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// Lists the media items uploaded by a user
        /// </summary>
        /// <remarks>
        /// Returns all media item with invalid/expired upload tokens owned by logged in person.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;ClientTemporaryMediaItem&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<ClientTemporaryMediaItem>>> GetAllTemporaryMediaItemsUsingGETAsyncWithHttpInfo(string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// Retrieves a single temporary media item
        /// </summary>
        /// <remarks>
        /// Returns an existing temporary media item that was uploaded by the logged in person.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="temporaryMediaItemId">The id of the media item to update.</param>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of ClientTemporaryMediaItem</returns>
        System.Threading.Tasks.Task<ClientTemporaryMediaItem> GetTemporaryMediaItemUsingGETAsync(string temporaryMediaItemId, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// Retrieves a single temporary media item
        /// </summary>
        /// <remarks>
        /// Returns an existing temporary media item that was uploaded by the logged in person.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="temporaryMediaItemId">The id of the media item to update.</param>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of ApiResponse (ClientTemporaryMediaItem)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientTemporaryMediaItem>> GetTemporaryMediaItemUsingGETAsyncWithHttpInfo(string temporaryMediaItemId, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// Creates a temporary media item with a file.
        /// </summary>
        /// <remarks>
        /// Creates a temporary media item with a file.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="file">the file content</param>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of ClientTemporaryMediaItem</returns>
        System.Threading.Tasks.Task<ClientTemporaryMediaItem> UploadTemporaryMediaItemUsingPOSTAsync(System.IO.Stream file, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// Creates a temporary media item with a file.
        /// </summary>
        /// <remarks>
        /// Creates a temporary media item with a file.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="file">the file content</param>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of ApiResponse (ClientTemporaryMediaItem)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientTemporaryMediaItem>> UploadTemporaryMediaItemUsingPOSTAsyncWithHttpInfo(System.IO.Stream file, string authorization = null, string appVariantIdentifier = null);
    }
}
