/*
 * Declares one paged query for posts of the app variant in its selected geo areas in four forms:
 * sync or async, returning Data or the full ApiResponse. An extra async overload takes another
 * parameter list. Every parameter of the four forms is optional, so any of them may reach an
 * implementation as null.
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
    /// The posts of the app variant in the selected geo areas, page by page.
    /// </summary>
    public interface IGrapevinePostGeoAreaApi : IApiAccessor
    {
        /// <summary>
        /// All eight parameters default to null, so a caller can set just the ones it needs by
        /// name, for example size: 20 alone.
        /// </summary>
        NewClientPostPage GetAllPostsByAppVariantAndSelectedGeoAreasUsingGET(int? page = null, int? size = null, string postType = null, GrapevinePostSortType? sortType = null, long? startTime = null, long? endTime = null, List<string> requiredOrgTags = null, List<string> forbOrgTags = null);

        /// <summary>
        /// Same parameters, returning the whole ApiResponse instead of the page.
        /// </summary>
        ApiResponse<NewClientPostPage> GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETWithHttpInfo(int? page = null, int? size = null, string postType = null, GrapevinePostSortType? sortType = null, long? startTime = null, long? endTime = null, List<string> requiredOrgTags = null, List<string> forbOrgTags = null);

        /// <summary>
        /// Async form of the Data-only query.
        /// </summary>
        Task<NewClientPostPage> GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETAsync(int? page = null, int? size = null, string postType = null, GrapevinePostSortType? sortType = null, long? startTime = null, long? endTime = null, List<string> requiredOrgTags = null, List<string> forbOrgTags = null);

        /// <summary>
        /// A call with no arguments binds to this form and not to the overload below, since that
        /// one has five parameters without defaults.
        /// </summary>
        Task<ApiResponse<NewClientPostPage>> GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETAsyncWithHttpInfo(int? page = null, int? size = null, string postType = null, GrapevinePostSortType? sortType = null, long? startTime = null, long? endTime = null, List<string> requiredOrgTags = null, List<string> forbOrgTags = null);

    

        /// <summary>
        /// The same operation, with the parameter names HappeningService uses (pageSize = size,
        /// pageNumber = page, postSortType = sortType, startTime = timestamp, else appTimestamp).
        /// </summary>
        Task<ApiResponse<NewClientPostPage>> GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETAsyncWithHttpInfo(string postType, int? pageSize, int? pageNumber, GrapevinePostSortType? postSortType, long? appTimestamp, long? timestamp = null);
    }
}
