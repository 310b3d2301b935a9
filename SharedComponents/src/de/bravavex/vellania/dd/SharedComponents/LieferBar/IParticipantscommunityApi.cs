using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace de.bravavex.vellania.dd.SharedComponents.LieferBar
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IParticipantscommunityApi : IApiAccessor
    {
        /// <summary>
        /// Retrieve the communityId of the nearest community to a coordinate of interest. The optional parameter strict can be changed to indicate whether individual participants may also be counted towards communities (default: false).
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="longitude">longitude of the position of interest</param>
        /// <param name="latitude">latitude of the position of interest</param>
        /// <param name="strict">sets strict for finding nearest communityId (optional, default to false)</param>
        /// <returns>Community</returns>
        Community FindNearestCommunityUsingGET(double? longitude, double? latitude, bool? strict = null);

        /// <summary>
        /// Retrieve the communityId of the nearest community to a coordinate of interest. The optional parameter strict can be changed to indicate whether individual participants may also be counted towards communities (default: false).
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="longitude">longitude of the position of interest</param>
        /// <param name="latitude">latitude of the position of interest</param>
        /// <param name="strict">sets strict for finding nearest communityId (optional, default to false)</param>
        /// <returns>ApiResponse of Community</returns>
        ApiResponse<Community> FindNearestCommunityUsingGETWithHttpInfo(double? longitude, double? latitude, bool? strict = null);
        /// <summary>
        /// Returns a list of all communities known to the server. Pass getDemoData as a query parameter of type boolean to retrieve also those communities that only contain **demo content**.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="getDemoData"> (optional)</param>
        /// <returns>List&lt;Community&gt;</returns>
        List<Community> GetCommunitiesUsingGET(bool? getDemoData = null);

        /// <summary>
        /// Returns a list of all communities known to the server. Pass getDemoData as a query parameter of type boolean to retrieve also those communities that only contain **demo content**.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="getDemoData"> (optional)</param>
        /// <returns>ApiResponse of List&lt;Community&gt;</returns>
        ApiResponse<List<Community>> GetCommunitiesUsingGETWithHttpInfo(bool? getDemoData = null);
        /// <summary>
        /// Retrieve the details of a community by its communityId.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="communityId">communityId of the community</param>
        /// <returns>Community</returns>
        Community GetCommunityUsingGET(string communityId);

        /// <summary>
        /// Retrieve the details of a community by its communityId.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="communityId">communityId of the community</param>
        /// <returns>ApiResponse of Community</returns>
        ApiResponse<Community> GetCommunityUsingGETWithHttpInfo(string communityId);
        /// <summary>
        /// Retrieve the details of the home community.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Community</returns>
        Community GetHomeCommunityUsingGET(string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// Retrieve the details of the home community.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>ApiResponse of Community</returns>
        ApiResponse<Community> GetHomeCommunityUsingGETWithHttpInfo(string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// Retrieve the communityId of the nearest community to a coordinate of interest. The optional parameter strict can be changed to indicate whether individual participants may also be counted towards communities (default: false).
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="longitude">longitude of the position of interest</param>
        /// <param name="latitude">latitude of the position of interest</param>
        /// <param name="strict">sets strict for finding nearest communityId (optional, default to false)</param>
        /// <returns>Task of Community</returns>
        System.Threading.Tasks.Task<Community> FindNearestCommunityUsingGETAsync(double? longitude, double? latitude, bool? strict = null);

        /// <summary>
        /// Retrieve the communityId of the nearest community to a coordinate of interest. The optional parameter strict can be changed to indicate whether individual participants may also be counted towards communities (default: false).
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="longitude">longitude of the position of interest</param>
        /// <param name="latitude">latitude of the position of interest</param>
        /// <param name="strict">sets strict for finding nearest communityId (optional, default to false)</param>
        /// <returns>Task of ApiResponse (Community)</returns>
        System.Threading.Tasks.Task<ApiResponse<Community>> FindNearestCommunityUsingGETAsyncWithHttpInfo(double? longitude, double? latitude, bool? strict = null);
        /// <summary>
        /// Returns a list of all communities known to the server. Pass getDemoData as a query parameter of type boolean to retrieve also those communities that only contain **demo content**.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="getDemoData"> (optional)</param>
        /// <returns>Task of List&lt;Community&gt;</returns>
        System.Threading.Tasks.Task<List<Community>> GetCommunitiesUsingGETAsync(bool? getDemoData = null);

        /// <summary>
        /// Returns a list of all communities known to the server. Pass getDemoData as a query parameter of type boolean to retrieve also those communities that only contain **demo content**.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="getDemoData"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;Community&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<Community>>> GetCommunitiesUsingGETAsyncWithHttpInfo(bool? getDemoData = null);
        /// <summary>
        /// Retrieve the details of a community by its communityId.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="communityId">communityId of the community</param>
        /// <returns>Task of Community</returns>
        System.Threading.Tasks.Task<Community> GetCommunityUsingGETAsync(string communityId);

        /// <summary>
        /// Retrieve the details of a community by its communityId.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="communityId">communityId of the community</param>
        /// <returns>Task of ApiResponse (Community)</returns>
        System.Threading.Tasks.Task<ApiResponse<Community>> GetCommunityUsingGETAsyncWithHttpInfo(string communityId);
        /// <summary>
        /// Retrieve the details of the home community.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of Community</returns>
        System.Threading.Tasks.Task<Community> GetHomeCommunityUsingGETAsync(string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// Retrieve the details of the home community.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of ApiResponse (Community)</returns>
        System.Threading.Tasks.Task<ApiResponse<Community>> GetHomeCommunityUsingGETAsyncWithHttpInfo(string authorization = null, string appVariantIdentifier = null);
    }
}
