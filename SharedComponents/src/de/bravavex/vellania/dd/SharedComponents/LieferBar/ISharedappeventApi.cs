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
    public interface ISharedappeventApi : IApiAccessor
    {
        /// <summary>
        /// Called when user changes location / chooses a different community.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Change Community Request.</param>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>ClientAppVariantChangeSelectedCommunityResponse</returns>
        ClientAppVariantChangeSelectedCommunityResponse OnAppVariantChangeSelectedCommunityRequestUsingPOST(ClientAppVariantChangeSelectedCommunityRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// Called when user changes location / chooses a different community.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Change Community Request.</param>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>ApiResponse of ClientAppVariantChangeSelectedCommunityResponse</returns>
        ApiResponse<ClientAppVariantChangeSelectedCommunityResponse> OnAppVariantChangeSelectedCommunityRequestUsingPOSTWithHttpInfo(ClientAppVariantChangeSelectedCommunityRequest request, string authorization = null, string appVariantIdentifier = null);
        /// <summary>
        /// Called when user changes location / chooses a different community.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Change Community Request.</param>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of ClientAppVariantChangeSelectedCommunityResponse</returns>
        System.Threading.Tasks.Task<ClientAppVariantChangeSelectedCommunityResponse> OnAppVariantChangeSelectedCommunityRequestUsingPOSTAsync(ClientAppVariantChangeSelectedCommunityRequest request, string authorization = null, string appVariantIdentifier = null);

        /// <summary>
        /// Called when user changes location / chooses a different community.
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="request">Change Community Request.</param>
        /// <param name="authorization"> (optional)</param>
        /// <param name="appVariantIdentifier"> (optional)</param>
        /// <returns>Task of ApiResponse (ClientAppVariantChangeSelectedCommunityResponse)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientAppVariantChangeSelectedCommunityResponse>> OnAppVariantChangeSelectedCommunityRequestUsingPOSTAsyncWithHttpInfo(ClientAppVariantChangeSelectedCommunityRequest request, string authorization = null, string appVariantIdentifier = null);
    }
}
