using System;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IGrapevinepostApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Get post objects for the current app variant
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <param name="type"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="count"> (optional, default to 15)</param>
        /// <param name="lastActivity"> (optional)</param>
        /// <returns>NewClientPostPage</returns>
        [Obsolete]
        NewClientPostPage GetAllPostsForAppVariantUsingGET (string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null);

        /// <summary>
        /// Get post objects for the current app variant
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <param name="type"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="count"> (optional, default to 15)</param>
        /// <param name="lastActivity"> (optional)</param>
        /// <returns>ApiResponse of NewClientPostPage</returns>
        [Obsolete]
        ApiResponse<NewClientPostPage> GetAllPostsForAppVariantUsingGETWithHttpInfo (string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null);
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <param name="type"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="count"> (optional, default to 15)</param>
        /// <param name="lastActivity"> (optional)</param>
        /// <param name="startTime"> (optional)</param>
        /// <param name="endTime"> (optional)</param>
        /// <returns>NewClientPostPage</returns>
        [Obsolete]
        NewClientPostPage GetAllPostsForAppVariantWithinTimeWindowUsingGET (string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null, long? startTime = null, long? endTime = null);

        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <param name="type"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="count"> (optional, default to 15)</param>
        /// <param name="lastActivity"> (optional)</param>
        /// <param name="startTime"> (optional)</param>
        /// <param name="endTime"> (optional)</param>
        /// <returns>ApiResponse of NewClientPostPage</returns>
        [Obsolete]
        ApiResponse<NewClientPostPage> GetAllPostsForAppVariantWithinTimeWindowUsingGETWithHttpInfo (string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null, long? startTime = null, long? endTime = null);
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <param name="type"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="count"> (optional, default to 15)</param>
        /// <param name="lastActivity"> (optional)</param>
        /// <returns>NewClientPostPage</returns>
        NewClientPostPage GetAllPostsPersonUsingGET (string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null);

        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <param name="type"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="count"> (optional, default to 15)</param>
        /// <param name="lastActivity"> (optional)</param>
        /// <returns>ApiResponse of NewClientPostPage</returns>
        ApiResponse<NewClientPostPage> GetAllPostsPersonUsingGETWithHttpInfo (string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null);
        /// <summary>
        /// get post object and all of its activies
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="count"> (optional, default to 15)</param>
        /// <returns>NewClientPostPage</returns>
        NewClientPostPage GetAllPostsWithActivitiesFromPersonUsingGET (string authorization = null, string appVariantIdentifier = null, int? page = null, int? count = null);

        /// <summary>
        /// get post object and all of its activies
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="count"> (optional, default to 15)</param>
        /// <returns>ApiResponse of NewClientPostPage</returns>
        ApiResponse<NewClientPostPage> GetAllPostsWithActivitiesFromPersonUsingGETWithHttpInfo (string authorization = null, string appVariantIdentifier = null, int? page = null, int? count = null);
        /// <summary>
        /// read a single post with all its posts, use the post id as identifier to get the post
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="postId">post id to get</param>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ClientPost</returns>
        ClientPost ReadSinglePostUsingGET (string postId, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// read a single post with all its posts, use the post id as identifier to get the post
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="postId">post id to get</param>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>ApiResponse of ClientPost</returns>
        ApiResponse<ClientPost> ReadSinglePostUsingGETWithHttpInfo (string postId, string authorization = null, string appVariantIdentifier = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Get post objects for the current app variant
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <param name="type"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="count"> (optional, default to 15)</param>
        /// <param name="lastActivity"> (optional)</param>
        /// <returns>Task of NewClientPostPage</returns>
        [Obsolete]
        System.Threading.Tasks.Task<NewClientPostPage> GetAllPostsForAppVariantUsingGETAsync (string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null);

        /// <summary>
        /// Get post objects for the current app variant
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <param name="type"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="count"> (optional, default to 15)</param>
        /// <param name="lastActivity"> (optional)</param>
        /// <returns>Task of ApiResponse (NewClientPostPage)</returns>
        [Obsolete]
        System.Threading.Tasks.Task<ApiResponse<NewClientPostPage>> GetAllPostsForAppVariantUsingGETAsyncWithHttpInfo (string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null);
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <param name="type"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="count"> (optional, default to 15)</param>
        /// <param name="lastActivity"> (optional)</param>
        /// <param name="startTime"> (optional)</param>
        /// <param name="endTime"> (optional)</param>
        /// <returns>Task of NewClientPostPage</returns>
        [Obsolete]
        System.Threading.Tasks.Task<NewClientPostPage> GetAllPostsForAppVariantWithinTimeWindowUsingGETAsync (string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null, long? startTime = null, long? endTime = null);

        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <param name="type"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="count"> (optional, default to 15)</param>
        /// <param name="lastActivity"> (optional)</param>
        /// <param name="startTime"> (optional)</param>
        /// <param name="endTime"> (optional)</param>
        /// <returns>Task of ApiResponse (NewClientPostPage)</returns>
        [Obsolete]
        System.Threading.Tasks.Task<ApiResponse<NewClientPostPage>> GetAllPostsForAppVariantWithinTimeWindowUsingGETAsyncWithHttpInfo (string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null, long? startTime = null, long? endTime = null);
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <param name="type"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="count"> (optional, default to 15)</param>
        /// <param name="lastActivity"> (optional)</param>
        /// <returns>Task of NewClientPostPage</returns>
        System.Threading.Tasks.Task<NewClientPostPage> GetAllPostsPersonUsingGETAsync (string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null);

        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <param name="type"> (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="count"> (optional, default to 15)</param>
        /// <param name="lastActivity"> (optional)</param>
        /// <returns>Task of ApiResponse (NewClientPostPage)</returns>
        System.Threading.Tasks.Task<ApiResponse<NewClientPostPage>> GetAllPostsPersonUsingGETAsyncWithHttpInfo (string authorization = null, string appVariantIdentifier = null, string type = null, int? page = null, int? count = null, bool? lastActivity = null);
        /// <summary>
        /// get post object and all of its activies
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="count"> (optional, default to 15)</param>
        /// <returns>Task of NewClientPostPage</returns>
        System.Threading.Tasks.Task<NewClientPostPage> GetAllPostsWithActivitiesFromPersonUsingGETAsync (string authorization = null, string appVariantIdentifier = null, int? page = null, int? count = null);

        /// <summary>
        /// get post object and all of its activies
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="authorization">Authorization (optional)</param>
        /// <param name="page"> (optional, default to 1)</param>
        /// <param name="count"> (optional, default to 15)</param>
        /// <returns>Task of ApiResponse (NewClientPostPage)</returns>
        System.Threading.Tasks.Task<ApiResponse<NewClientPostPage>> GetAllPostsWithActivitiesFromPersonUsingGETAsyncWithHttpInfo (string authorization = null, string appVariantIdentifier = null, int? page = null, int? count = null);
        /// <summary>
        /// read a single post with all its posts, use the post id as identifier to get the post
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="postId">post id to get</param>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ClientPost</returns>
        System.Threading.Tasks.Task<ClientPost> ReadSinglePostUsingGETAsync (string postId, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// read a single post with all its posts, use the post id as identifier to get the post
        /// </summary>
        /// <remarks>
        /// Exceptions:
        ///     - IO.Swagger.Client.ApiException
        /// </remarks>
        /// <param name="postId">post id to get</param>
        /// <param name="authorization">Authorization (optional)</param>
        /// <returns>Task of ApiResponse (ClientPost)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientPost>> ReadSinglePostUsingGETAsyncWithHttpInfo (string postId, string authorization = null, string appVariantIdentifier = null);
        #endregion Asynchronous Operations
    }
}
