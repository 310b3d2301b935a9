using IO.Swagger.Client;
using IO.Swagger.Model;
using System.Threading.Tasks;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ISharedAppGeoAreaEventApi : IApiAccessor
    {
		/// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientRequest"></param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>ClientAppVariantChangeSelectedGeoAreasResponse</returns>
		ClientAppVariantChangeSelectedGeoAreasResponse OnAppVariantChangeSelectedGeoAreasRequestUsingPOST (ClientAppVariantChangeSelectedGeoAreasRequest clientRequest, string appVariantIdentifier = null);

		/// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientRequest"></param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>ApiResponse of ClientAppVariantChangeSelectedGeoAreasResponse</returns>
		ApiResponse<ClientAppVariantChangeSelectedGeoAreasResponse> OnAppVariantChangeSelectedGeoAreasRequestUsingPOSTWithHttpInfo (ClientAppVariantChangeSelectedGeoAreasRequest clientRequest, string appVariantIdentifier = null);
		/// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientRequest"></param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>Task of ClientAppVariantChangeSelectedGeoAreasResponse</returns>
		System.Threading.Tasks.Task<ClientAppVariantChangeSelectedGeoAreasResponse> OnAppVariantChangeSelectedGeoAreasRequestUsingPOSTAsync (ClientAppVariantChangeSelectedGeoAreasRequest clientRequest, string appVariantIdentifier = null);

		/// <summary>
		/// 
		/// </summary>
		/// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
		/// <param name="clientRequest"></param>
		/// <param name="appVariantIdentifier">AppVariant identifier (optional)</param>
		/// <returns>Task of ApiResponse (ClientAppVariantChangeSelectedGeoAreasResponse)</returns>
		System.Threading.Tasks.Task<ApiResponse<ClientAppVariantChangeSelectedGeoAreasResponse>> OnAppVariantChangeSelectedGeoAreasRequestUsingPOSTAsyncWithHttpInfo (ClientAppVariantChangeSelectedGeoAreasRequest clientRequest, string appVariantIdentifier = null);
    }
}
