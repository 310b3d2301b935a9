/*
 * Declares the call that searches posts for a required search term and returns one
 * NewClientPostPage, the same page type the group post calls return.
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
    /// Searching posts by text.
    /// </summary>
    public interface IGrapevinePostSearchApi : IApiAccessor
    {
        /// <summary>
        /// page and size are optional nullable ints that default to null.
        /// </summary>
        NewClientPostPage SearchPostsUsingGET(string searchTerm, int? page = null, int? size = null);

        ApiResponse<NewClientPostPage> SearchPostsUsingGETWithHttpInfo(string searchTerm, int? page = null, int? size = null);

        Task<NewClientPostPage> SearchPostsUsingGETAsync(string searchTerm, int? page = null, int? size = null);

        Task<ApiResponse<NewClientPostPage>> SearchPostsUsingGETAsyncWithHttpInfo(string searchTerm, int? page = null, int? size = null);

    }
}
