/*
 * Declares the calls that flag a post or a comment, each taking one request object.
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
    /// Flagging (reporting) posts and comments.
    /// </summary>
    public interface IFilterFlagBlockGrapevineEventsApi : IApiAccessor
    {
        /// <summary>
        /// The plain flag calls return nothing, so reading the status and headers needs a
        /// WithHttpInfo form, which returns ApiResponse&lt;Object&gt;.
        /// </summary>
        void PostFlagRequestUsingPOST(ClientPostFlagRequest request);

        ApiResponse<Object> PostFlagRequestUsingPOSTWithHttpInfo(ClientPostFlagRequest request);

        Task PostFlagRequestUsingPOSTAsync(ClientPostFlagRequest request);

        /// <summary>
        /// Each flag call has two asynchronous wrapped forms, AsyncWithHttpInfo and
        /// WithHttpInfoAsync, with the same signature. Both are declared, so an implementing class
        /// must supply both.
        /// </summary>
        Task<ApiResponse<Object>> PostFlagRequestUsingPOSTAsyncWithHttpInfo(ClientPostFlagRequest request);

        Task<ApiResponse<Object>> PostFlagRequestUsingPOSTWithHttpInfoAsync(ClientPostFlagRequest request);

        void CommentFlagRequestUsingPOST(ClientCommentFlagRequest request);

        ApiResponse<Object> CommentFlagRequestUsingPOSTWithHttpInfo(ClientCommentFlagRequest request);

        Task CommentFlagRequestUsingPOSTAsync(ClientCommentFlagRequest request);

        Task<ApiResponse<Object>> CommentFlagRequestUsingPOSTAsyncWithHttpInfo(ClientCommentFlagRequest request);

        Task<ApiResponse<Object>> CommentFlagRequestUsingPOSTWithHttpInfoAsync(ClientCommentFlagRequest request);

    }
}
