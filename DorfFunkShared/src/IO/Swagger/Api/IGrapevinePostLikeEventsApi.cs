/*
 * Declares the calls that like and unlike a post. Each takes its own request type and returns its
 * own confirmation, in plain, ApiResponse-wrapped and asynchronous forms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Liking and unliking posts.
    /// </summary>
    public interface IGrapevinePostLikeEventsApi : IApiAccessor
    {
        /// <summary>
        /// These mirror the comment like calls but use post-specific request and confirmation
        /// types, so a comment request cannot be passed here.
        /// </summary>
        ClientLikePostConfirmation OnLikePostRequestUsingPOST(ClientLikePostRequest request);

        ApiResponse<ClientLikePostConfirmation> OnLikePostRequestUsingPOSTWithHttpInfo(ClientLikePostRequest request);

        Task<ClientLikePostConfirmation> OnLikePostRequestUsingPOSTAsync(ClientLikePostRequest request);

        Task<ApiResponse<ClientLikePostConfirmation>> OnLikePostRequestUsingPOSTAsyncWithHttpInfo(ClientLikePostRequest request);

        ClientUnlikePostConfirmation OnUnlikePostRequestUsingPOST(ClientUnlikePostRequest request);

        ApiResponse<ClientUnlikePostConfirmation> OnUnlikePostRequestUsingPOSTWithHttpInfo(ClientUnlikePostRequest request);

        Task<ClientUnlikePostConfirmation> OnUnlikePostRequestUsingPOSTAsync(ClientUnlikePostRequest request);

        Task<ApiResponse<ClientUnlikePostConfirmation>> OnUnlikePostRequestUsingPOSTAsyncWithHttpInfo(ClientUnlikePostRequest request);

    }
}
