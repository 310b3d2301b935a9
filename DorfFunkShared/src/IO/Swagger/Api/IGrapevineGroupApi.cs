/*
 * Declares the calls that read groups: all available groups, one group by id, a group's members
 * page by page, its admins, and pages of posts. Posts can be read across the groups the person is
 * a member of or for one group. Every call exists as a plain result, an ApiResponse wrapper and
 * the asynchronous Task forms of both. The paged calls take optional nullable page and size
 * values, and the post calls also take an optional post type, sort type, start time and end time.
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
    /// Groups: the groups available, single groups, their members and admins, and the posts of groups.
    /// </summary>
    public interface IGrapevineGroupApi : IApiAccessor
    {
        List<ClientGroup> GetAllAvailableGroupsUsingGET();

        ApiResponse<List<ClientGroup>> GetAllAvailableGroupsUsingGETWithHttpInfo();

        Task<List<ClientGroup>> GetAllAvailableGroupsUsingGETAsync();

        Task<ApiResponse<List<ClientGroup>>> GetAllAvailableGroupsUsingGETAsyncWithHttpInfo();

        ClientGroup GetGroupByIdUsingGET(string groupId);

        ApiResponse<ClientGroup> GetGroupByIdUsingGETWithHttpInfo(string groupId);

        Task<ClientGroup> GetGroupByIdUsingGETAsync(string groupId);

        Task<ApiResponse<ClientGroup>> GetGroupByIdUsingGETAsyncWithHttpInfo(string groupId);

        /// <summary>
        /// page and size are nullable and default to null. The result is a ClientGroupMembersPage,
        /// while the admins below come back as a plain list of person references.
        /// </summary>
        ClientGroupMembersPage GetAllMembersByGroupIdUsingGET(string groupId, int? page = null, int? size = null);

        ApiResponse<ClientGroupMembersPage> GetAllMembersByGroupIdUsingGETWithHttpInfo(string groupId, int? page = null, int? size = null);

        Task<ClientGroupMembersPage> GetAllMembersByGroupIdUsingGETAsync(string groupId, int? page = null, int? size = null);

        Task<ApiResponse<ClientGroupMembersPage>> GetAllMembersByGroupIdUsingGETAsyncWithHttpInfo(string groupId, int? page = null, int? size = null);

        List<ClientPersonReference> GetAllGroupAdminsByGroupIdUsingGET(string groupId);

        ApiResponse<List<ClientPersonReference>> GetAllGroupAdminsByGroupIdUsingGETWithHttpInfo(string groupId);

        Task<List<ClientPersonReference>> GetAllGroupAdminsByGroupIdUsingGETAsync(string groupId);

        Task<ApiResponse<List<ClientPersonReference>>> GetAllGroupAdminsByGroupIdUsingGETAsyncWithHttpInfo(string groupId);

        /// <summary>
        /// Every filter here is optional and defaults to null. startTime and endTime are longs,
        /// postType is a plain string, and sortType uses the GrapevinePostSortType enum.
        /// </summary>
        NewClientPostPage GetAllPostsByMemberGroupsUsingGET(int? page = null, int? size = null, string postType = null, GrapevinePostSortType? sortType = null, long? startTime = null, long? endTime = null);

        ApiResponse<NewClientPostPage> GetAllPostsByMemberGroupsUsingGETWithHttpInfo(int? page = null, int? size = null, string postType = null, GrapevinePostSortType? sortType = null, long? startTime = null, long? endTime = null);

        Task<NewClientPostPage> GetAllPostsByMemberGroupsUsingGETAsync(int? page = null, int? size = null, string postType = null, GrapevinePostSortType? sortType = null, long? startTime = null, long? endTime = null);

        Task<ApiResponse<NewClientPostPage>> GetAllPostsByMemberGroupsUsingGETAsyncWithHttpInfo(int? page = null, int? size = null, string postType = null, GrapevinePostSortType? sortType = null, long? startTime = null, long? endTime = null);

        /// <summary>
        /// This call needs a groupId. Its optional parameters come in a different order than in
        /// GetAllPostsByMemberGroupsUsingGET: postType comes before page and size, and sortType
        /// comes last. Callers that switch between the two calls should pass these parameters by
        /// name so each value lands in the intended parameter.
        /// </summary>
        NewClientPostPage GetAllPostsByAppVariantAndSelectedGeoAreasUsingGET(string groupId, string postType = null, int? page = null, int? size = null, long? startTime = null, long? endTime = null, GrapevinePostSortType? sortType = null);

        ApiResponse<NewClientPostPage> GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETWithHttpInfo(string groupId, string postType = null, int? page = null, int? size = null, long? startTime = null, long? endTime = null, GrapevinePostSortType? sortType = null);

        Task<NewClientPostPage> GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETAsync(string groupId, string postType = null, int? page = null, int? size = null, long? startTime = null, long? endTime = null, GrapevinePostSortType? sortType = null);

        Task<ApiResponse<NewClientPostPage>> GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETAsyncWithHttpInfo(string groupId, string postType = null, int? page = null, int? size = null, long? startTime = null, long? endTime = null, GrapevinePostSortType? sortType = null);

    }
}
