using System;
using System.Linq;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IGrapevinecommenteventsApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// When a comment change request is received from a client, create a new comment in the database, modifying the post count for the post
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ClientCommentChangeConfirmation</returns>
        ClientCommentChangeConfirmation OnCommentChangeRequestUsingPOST (ClientCommentChangeRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a comment change request is received from a client, create a new comment in the database, modifying the post count for the post
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ApiResponse of ClientCommentChangeConfirmation</returns>
        ApiResponse<ClientCommentChangeConfirmation> OnCommentChangeRequestUsingPOSTWithHttpInfo (ClientCommentChangeRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a comment creation request is received from a client, create a new comment in the database, modifying the post count for the post accordingly
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ClientCommentCreateConfirmation</returns>
        ClientCommentCreateConfirmation OnCommentCreateRequestUsingPOST (ClientCommentCreateRequest clientRequest, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a comment creation request is received from a client, create a new comment in the database, modifying the post count for the post accordingly
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ApiResponse of ClientCommentCreateConfirmation</returns>
        ApiResponse<ClientCommentCreateConfirmation> OnCommentCreateRequestUsingPOSTWithHttpInfo (ClientCommentCreateRequest clientRequest, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a delete comment request is received from a client, delete the comment
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ClientCommentDeleteConfirmation</returns>
        ClientCommentDeleteConfirmation OnCommentDeleteRequestUsingPOST (ClientCommentDeleteRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a delete comment request is received from a client, delete the comment
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ApiResponse of ClientCommentDeleteConfirmation</returns>
        ApiResponse<ClientCommentDeleteConfirmation> OnCommentDeleteRequestUsingPOSTWithHttpInfo (ClientCommentDeleteRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a comment delete for post request is received from a client, delete all the comments for a post
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        void OnCommentDeleteAllForPostRequestUsingPOST (ClientCommentDeleteAllForPostRequest request, string appVariantIdentifier = null);

        /// <summary>
        /// When a comment delete for post request is received from a client, delete all the comments for a post
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<Object> OnCommentDeleteAllForPostRequestUsingPOSTWithHttpInfo (ClientCommentDeleteAllForPostRequest request, string appVariantIdentifier = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// When a comment change request is received from a client, create a new comment in the database, modifying the post count for the post
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ClientCommentChangeConfirmation</returns>
        System.Threading.Tasks.Task<ClientCommentChangeConfirmation> OnCommentChangeRequestUsingPOSTAsync (ClientCommentChangeRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a comment change request is received from a client, create a new comment in the database, modifying the post count for the post
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ApiResponse (ClientCommentChangeConfirmation)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientCommentChangeConfirmation>> OnCommentChangeRequestUsingPOSTAsyncWithHttpInfo (ClientCommentChangeRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a comment creation request is received from a client, create a new comment in the database, modifying the post count for the post accordingly
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ClientCommentCreateConfirmation</returns>
        System.Threading.Tasks.Task<ClientCommentCreateConfirmation> OnCommentCreateRequestUsingPOSTAsync (ClientCommentCreateRequest clientRequest, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a comment creation request is received from a client, create a new comment in the database, modifying the post count for the post accordingly
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ApiResponse (ClientCommentCreateConfirmation)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientCommentCreateConfirmation>> OnCommentCreateRequestUsingPOSTAsyncWithHttpInfo (ClientCommentCreateRequest clientRequest, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a delete comment request is received from a client, delete the comment
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ClientCommentDeleteConfirmation</returns>
        System.Threading.Tasks.Task<ClientCommentDeleteConfirmation> OnCommentDeleteRequestUsingPOSTAsync (ClientCommentDeleteRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// When a delete comment request is received from a client, delete the comment
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ApiResponse (ClientCommentDeleteConfirmation)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientCommentDeleteConfirmation>> OnCommentDeleteRequestUsingPOSTAsyncWithHttpInfo (ClientCommentDeleteRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// When a comment delete for post request is received from a client, delete all the comments for a post
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task OnCommentDeleteAllForPostRequestUsingPOSTAsync (ClientCommentDeleteAllForPostRequest request, string appVariantIdentifier = null);

        /// <summary>
        /// When a comment delete for post request is received from a client, delete all the comments for a post
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> OnCommentDeleteAllForPostRequestUsingPOSTAsyncWithHttpInfo (ClientCommentDeleteAllForPostRequest request, string appVariantIdentifier = null);
        #endregion Asynchronous Operations
    }
}
