/*
 * Declares the calls that like and unlike a comment. Each takes its own request type and returns
 * its own confirmation type, in plain, ApiResponse-wrapped and asynchronous forms.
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
    /// Liking and unliking comments.
    /// </summary>
    public interface IGrapevineCommentLikeEventsApi : IApiAccessor
    {
        ClientLikeCommentConfirmation OnLikeCommentRequestUsingPOST(ClientLikeCommentRequest request);

        ApiResponse<ClientLikeCommentConfirmation> OnLikeCommentRequestUsingPOSTWithHttpInfo(ClientLikeCommentRequest request);

        Task<ClientLikeCommentConfirmation> OnLikeCommentRequestUsingPOSTAsync(ClientLikeCommentRequest request);

        Task<ApiResponse<ClientLikeCommentConfirmation>> OnLikeCommentRequestUsingPOSTAsyncWithHttpInfo(ClientLikeCommentRequest request);

        /// <summary>
        /// Unlike is a separate call with its own request and confirmation types, not the like call
        /// with a switch. Undoing a like means calling this one.
        /// </summary>
        ClientUnlikeCommentConfirmation OnUnlikeCommentRequestUsingPOST(ClientUnlikeCommentRequest request);

        ApiResponse<ClientUnlikeCommentConfirmation> OnUnlikeCommentRequestUsingPOSTWithHttpInfo(ClientUnlikeCommentRequest request);

        Task<ClientUnlikeCommentConfirmation> OnUnlikeCommentRequestUsingPOSTAsync(ClientUnlikeCommentRequest request);

        Task<ApiResponse<ClientUnlikeCommentConfirmation>> OnUnlikeCommentRequestUsingPOSTAsyncWithHttpInfo(ClientUnlikeCommentRequest request);

    }
}
