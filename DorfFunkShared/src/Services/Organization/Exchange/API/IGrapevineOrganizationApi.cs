using System.Collections.Generic;
using System.Threading.Tasks;
using DorfFunkShared.Services.Organization.Exchange.Model;
using IO.Swagger.Client;

namespace DorfFunkShared.Services.Organization.Exchange.API
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IGrapevineOrganizationApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Get all Organizations available 
        /// </summary>
        /// <remarks>
        /// Returns a list of all the Organizations available. GrapevineCoin is not shown.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="requiredTags">Tags which need to be set on a organization, to be returned by this filter (optional)</param>
        /// <returns>List&lt;ClientOrganization&gt;</returns>
        List<ClientOrganization> GetAllAvailableOrganizationsUsingGET (List<string> requiredTags = null);

        /// <summary>
        /// Get all Organizations available 
        /// </summary>
        /// <remarks>
        /// Returns a list of all the Organizations available. GrapevineCoin is not shown.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="requiredTags">Tags which need to be set on a organization, to be returned by this filter (optional)</param>
        /// <returns>ApiResponse of List&lt;ClientOrganization&gt;</returns>
        ApiResponse<List<ClientOrganization>> GetAllAvailableOrganizationsUsingGETWithHttpInfo (List<string> requiredTags = null);
        /// <summary>
        /// Get a specific Organization 
        /// </summary>
        /// <remarks>
        /// Returns the specified Organization
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="organizationId">The id of the organization to return</param>
        /// <returns>ClientOrganization</returns>
        ClientOrganization GetOrganizationByIdUsingGET (string organizationId);

        /// <summary>
        /// Get a specific Organization 
        /// </summary>
        /// <remarks>
        /// Returns the specified Organization
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="organizationId">The id of the organization to return</param>
        /// <returns>ApiResponse of ClientOrganization</returns>
        ApiResponse<ClientOrganization> GetOrganizationByIdUsingGETWithHttpInfo (string organizationId);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Get all Organizations available 
        /// </summary>
        /// <remarks>
        /// Returns a list of all the Organizations available. GrapevineCoin is not shown.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="requiredTags">Tags which need to be set on a organization, to be returned by this filter (optional)</param>
        /// <returns>Task of List&lt;ClientOrganization&gt;</returns>
        Task<List<ClientOrganization>> GetAllAvailableOrganizationsUsingGETAsync (List<string> requiredTags = null);

        /// <summary>
        /// Get all Organizations available 
        /// </summary>
        /// <remarks>
        /// Returns a list of all the Organizations available. GrapevineCoin is not shown.
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="requiredTags">Tags which need to be set on a organization, to be returned by this filter (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;ClientOrganization&gt;)</returns>
        Task<ApiResponse<List<ClientOrganization>>> GetAllAvailableOrganizationsUsingGETAsyncWithHttpInfo (List<string> requiredTags = null);
        /// <summary>
        /// Get a specific Organization 
        /// </summary>
        /// <remarks>
        /// Returns the specified Organization
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="organizationId">The id of the organization to return</param>
        /// <returns>Task of ClientOrganization</returns>
        Task<ClientOrganization> GetOrganizationByIdUsingGETAsync (string organizationId);

        /// <summary>
        /// Get a specific Organization 
        /// </summary>
        /// <remarks>
        /// Returns the specified Organization
        /// </remarks>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="organizationId">The id of the organization to return</param>
        /// <returns>Task of ApiResponse (ClientOrganization)</returns>
        Task<ApiResponse<ClientOrganization>> GetOrganizationByIdUsingGETAsyncWithHttpInfo (string organizationId);
        #endregion Asynchronous Operations
    }
}
