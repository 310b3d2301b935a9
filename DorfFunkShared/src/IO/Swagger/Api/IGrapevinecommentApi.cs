/*
 * Declares the calls that read all comments of a post by postId and a single comment by commentId,
 * in plain, ApiResponse-wrapped and asynchronous forms.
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
    /// The comments of a post, and single comments.
    /// </summary>
    public interface IGrapevinecommentApi : IApiAccessor
    {
        /// <summary>
        /// All comments come back as one list with no page or size parameters, unlike the paged
        /// post calls.
        /// </summary>
        List<ClientComment> GetAllCommentsForPostUsingGET(string postId);

        ApiResponse<List<ClientComment>> GetAllCommentsForPostUsingGETWithHttpInfo(string postId);

        Task<List<ClientComment>> GetAllCommentsForPostUsingGETAsync(string postId);

        Task<ApiResponse<List<ClientComment>>> GetAllCommentsForPostUsingGETAsyncWithHttpInfo(string postId);

        ClientComment ReadSingleCommentUsingGET(string commentId);

        ApiResponse<ClientComment> ReadSingleCommentUsingGETWithHttpInfo(string commentId);

        Task<ClientComment> ReadSingleCommentUsingGETAsync(string commentId);

        Task<ApiResponse<ClientComment>> ReadSingleCommentUsingGETAsyncWithHttpInfo(string commentId);

    }
}
