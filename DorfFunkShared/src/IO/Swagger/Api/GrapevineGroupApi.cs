using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Groups: the groups available, single groups, their members and admins, and the posts of groups.
    /// </summary>
    public class GrapevineGroupApi : IGrapevineGroupApi
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public GrapevineGroupApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public GrapevineGroupApi(SharedConfiguration configuration = null)
        {
            this.Configuration = configuration ?? SharedConfiguration.Default;
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
            if (this.Configuration.ApiClient.Configuration == null)
            {
                this.Configuration.ApiClient.Configuration = this.Configuration;
            }
        }

        /// <summary>
        /// The configuration the requests are built and sent with.
        /// </summary>
        public SharedConfiguration Configuration { get; set; }

        /// <summary>
        /// Decides from each response whether the call failed. Only a single delegate is
        /// accepted, since only one exception can be thrown; null turns the check off.
        /// </summary>
        public ExceptionFactory ExceptionFactory
        {
            get
            {
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// The base URL the requests go to.
        /// </summary>
        public string GetBasePath()
        {
            return this.Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        /// <summary>
        /// GET /grapevine/group
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<ClientGroup> GetAllAvailableGroupsUsingGET()
        {
            return GetAllAvailableGroupsUsingGETRequest().Send<List<ClientGroup>>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/group
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<ClientGroup>> GetAllAvailableGroupsUsingGETWithHttpInfo()
        {
            return GetAllAvailableGroupsUsingGETRequest().Send<List<ClientGroup>>(true);
        }

        /// <summary>
        /// GET /grapevine/group
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<ClientGroup>> GetAllAvailableGroupsUsingGETAsync()
        {
            return (await GetAllAvailableGroupsUsingGETRequest().SendAsync<List<ClientGroup>>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/group
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientGroup>>> GetAllAvailableGroupsUsingGETAsyncWithHttpInfo()
        {
            return await GetAllAvailableGroupsUsingGETRequest().SendAsync<List<ClientGroup>>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientGroup GetGroupByIdUsingGET(string groupId)
        {
            return GetGroupByIdUsingGETRequest(groupId).Send<ClientGroup>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientGroup> GetGroupByIdUsingGETWithHttpInfo(string groupId)
        {
            return GetGroupByIdUsingGETRequest(groupId).Send<ClientGroup>(true);
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientGroup> GetGroupByIdUsingGETAsync(string groupId)
        {
            return (await GetGroupByIdUsingGETRequest(groupId).SendAsync<ClientGroup>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientGroup>> GetGroupByIdUsingGETAsyncWithHttpInfo(string groupId)
        {
            return await GetGroupByIdUsingGETRequest(groupId).SendAsync<ClientGroup>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}/member
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientGroupMembersPage GetAllMembersByGroupIdUsingGET(string groupId, int? page = null, int? size = null)
        {
            return GetAllMembersByGroupIdUsingGETRequest(groupId, page, size).Send<ClientGroupMembersPage>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}/member
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientGroupMembersPage> GetAllMembersByGroupIdUsingGETWithHttpInfo(string groupId, int? page = null, int? size = null)
        {
            return GetAllMembersByGroupIdUsingGETRequest(groupId, page, size).Send<ClientGroupMembersPage>(true);
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}/member
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientGroupMembersPage> GetAllMembersByGroupIdUsingGETAsync(string groupId, int? page = null, int? size = null)
        {
            return (await GetAllMembersByGroupIdUsingGETRequest(groupId, page, size).SendAsync<ClientGroupMembersPage>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}/member
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientGroupMembersPage>> GetAllMembersByGroupIdUsingGETAsyncWithHttpInfo(string groupId, int? page = null, int? size = null)
        {
            return await GetAllMembersByGroupIdUsingGETRequest(groupId, page, size).SendAsync<ClientGroupMembersPage>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}/admin
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<ClientPersonReference> GetAllGroupAdminsByGroupIdUsingGET(string groupId)
        {
            return GetAllGroupAdminsByGroupIdUsingGETRequest(groupId).Send<List<ClientPersonReference>>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}/admin
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<ClientPersonReference>> GetAllGroupAdminsByGroupIdUsingGETWithHttpInfo(string groupId)
        {
            return GetAllGroupAdminsByGroupIdUsingGETRequest(groupId).Send<List<ClientPersonReference>>(true);
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}/admin
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<ClientPersonReference>> GetAllGroupAdminsByGroupIdUsingGETAsync(string groupId)
        {
            return (await GetAllGroupAdminsByGroupIdUsingGETRequest(groupId).SendAsync<List<ClientPersonReference>>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}/admin
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientPersonReference>>> GetAllGroupAdminsByGroupIdUsingGETAsyncWithHttpInfo(string groupId)
        {
            return await GetAllGroupAdminsByGroupIdUsingGETRequest(groupId).SendAsync<List<ClientPersonReference>>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/group/post
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public NewClientPostPage GetAllPostsByMemberGroupsUsingGET(int? page = null, int? size = null, string postType = null, GrapevinePostSortType? sortType = null, long? startTime = null, long? endTime = null)
        {
            return GetAllPostsByMemberGroupsUsingGETRequest(page, size, postType, sortType, startTime, endTime).Send<NewClientPostPage>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/group/post
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<NewClientPostPage> GetAllPostsByMemberGroupsUsingGETWithHttpInfo(int? page = null, int? size = null, string postType = null, GrapevinePostSortType? sortType = null, long? startTime = null, long? endTime = null)
        {
            return GetAllPostsByMemberGroupsUsingGETRequest(page, size, postType, sortType, startTime, endTime).Send<NewClientPostPage>(true);
        }

        /// <summary>
        /// GET /grapevine/group/post
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<NewClientPostPage> GetAllPostsByMemberGroupsUsingGETAsync(int? page = null, int? size = null, string postType = null, GrapevinePostSortType? sortType = null, long? startTime = null, long? endTime = null)
        {
            return (await GetAllPostsByMemberGroupsUsingGETRequest(page, size, postType, sortType, startTime, endTime).SendAsync<NewClientPostPage>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/group/post
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<NewClientPostPage>> GetAllPostsByMemberGroupsUsingGETAsyncWithHttpInfo(int? page = null, int? size = null, string postType = null, GrapevinePostSortType? sortType = null, long? startTime = null, long? endTime = null)
        {
            return await GetAllPostsByMemberGroupsUsingGETRequest(page, size, postType, sortType, startTime, endTime).SendAsync<NewClientPostPage>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}/post
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public NewClientPostPage GetAllPostsByAppVariantAndSelectedGeoAreasUsingGET(string groupId, string postType = null, int? page = null, int? size = null, long? startTime = null, long? endTime = null, GrapevinePostSortType? sortType = null)
        {
            return GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETRequest(groupId, postType, page, size, startTime, endTime, sortType).Send<NewClientPostPage>(true).Data;
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}/post
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<NewClientPostPage> GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETWithHttpInfo(string groupId, string postType = null, int? page = null, int? size = null, long? startTime = null, long? endTime = null, GrapevinePostSortType? sortType = null)
        {
            return GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETRequest(groupId, postType, page, size, startTime, endTime, sortType).Send<NewClientPostPage>(true);
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}/post
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<NewClientPostPage> GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETAsync(string groupId, string postType = null, int? page = null, int? size = null, long? startTime = null, long? endTime = null, GrapevinePostSortType? sortType = null)
        {
            return (await GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETRequest(groupId, postType, page, size, startTime, endTime, sortType).SendAsync<NewClientPostPage>(true).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}/post
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<NewClientPostPage>> GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETAsyncWithHttpInfo(string groupId, string postType = null, int? page = null, int? size = null, long? startTime = null, long? endTime = null, GrapevinePostSortType? sortType = null)
        {
            return await GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETRequest(groupId, postType, page, size, startTime, endTime, sortType).SendAsync<NewClientPostPage>(true).ConfigureAwait(false);
        }

        /// <summary>
        /// GET /grapevine/group
        /// </summary>
        private ApiRequest GetAllAvailableGroupsUsingGETRequest()
        {
            var apiRequest = new ApiRequest(this, "GetAllAvailableGroupsUsingGET", Method.GET, "/grapevine/group");
            return apiRequest;
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}
        /// </summary>
        private ApiRequest GetGroupByIdUsingGETRequest(string groupId)
        {
            var apiRequest = new ApiRequest(this, "GetGroupByIdUsingGET", Method.GET, "/grapevine/group/{groupId}");
            apiRequest.Require(groupId, "groupId").PathParam("groupId", groupId);
            return apiRequest;
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}/member
        /// </summary>
        private ApiRequest GetAllMembersByGroupIdUsingGETRequest(string groupId, int? page, int? size)
        {
            var apiRequest = new ApiRequest(this, "GetAllMembersByGroupIdUsingGET", Method.GET, "/grapevine/group/{groupId}/member");
            apiRequest.Require(groupId, "groupId").PathParam("groupId", groupId);
            apiRequest.QueryParam("page", page);
            apiRequest.QueryParam("size", size);
            return apiRequest;
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}/admin
        /// </summary>
        private ApiRequest GetAllGroupAdminsByGroupIdUsingGETRequest(string groupId)
        {
            var apiRequest = new ApiRequest(this, "GetAllGroupAdminsByGroupIdUsingGET", Method.GET, "/grapevine/group/{groupId}/admin");
            apiRequest.Require(groupId, "groupId").PathParam("groupId", groupId);
            return apiRequest;
        }

        /// <summary>
        /// GET /grapevine/group/post
        /// </summary>
        private ApiRequest GetAllPostsByMemberGroupsUsingGETRequest(int? page, int? size, string postType, GrapevinePostSortType? sortType, long? startTime, long? endTime)
        {
            var apiRequest = new ApiRequest(this, "GetAllPostsByMemberGroupsUsingGET", Method.GET, "/grapevine/group/post");
            apiRequest.QueryParam("page", page);
            apiRequest.QueryParam("size", size);
            apiRequest.QueryParam("postType", postType);
            apiRequest.QueryParam("sortType", sortType);
            apiRequest.QueryParam("startTime", startTime);
            apiRequest.QueryParam("endTime", endTime);
            return apiRequest;
        }

        /// <summary>
        /// GET /grapevine/group/{groupId}/post
        /// </summary>
        private ApiRequest GetAllPostsByAppVariantAndSelectedGeoAreasUsingGETRequest(string groupId, string postType, int? page, int? size, long? startTime, long? endTime, GrapevinePostSortType? sortType)
        {
            var apiRequest = new ApiRequest(this, "GetAllPostsByAppVariantAndSelectedGeoAreasUsingGET", Method.GET, "/grapevine/group/{groupId}/post");
            apiRequest.Require(groupId, "groupId").PathParam("groupId", groupId);
            apiRequest.QueryParam("postType", postType);
            apiRequest.QueryParam("page", page);
            apiRequest.QueryParam("size", size);
            apiRequest.QueryParam("startTime", startTime);
            apiRequest.QueryParam("endTime", endTime);
            apiRequest.QueryParam("sortType", sortType);
            return apiRequest;
        }

    }
}
