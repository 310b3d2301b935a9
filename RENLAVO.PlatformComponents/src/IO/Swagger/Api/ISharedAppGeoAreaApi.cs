using System;
using IO.Swagger.Client;
using IO.Swagger.Model;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ISharedAppGeoAreaApi : IApiAccessor
    {

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"></param>
        /// <param name="includeBoundaryPoints">BoundaryPoints are not included into the response (optional)</param>
        /// <returns>List&lt;ClientGeoArea&gt;</returns>
        [Obsolete("Only fetch needed GeoAreas")]
        List<ClientGeoArea> GetAllGeoAreasForAppVariantUsingGET (string appVariantIdentifier, bool? includeBoundaryPoints = null);

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"></param>
        /// <param name="includeBoundaryPoints">BoundaryPoints are not included into the response (optional)</param>
        /// <returns>ApiResponse of List&lt;ClientGeoArea&gt;</returns>
        [Obsolete("Only fetch needed GeoAreas")]
        ApiResponse<List<ClientGeoArea>> GetAllGeoAreasForAppVariantUsingGETWithHttpInfo (string appVariantIdentifier, bool? includeBoundaryPoints = null);
        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"></param>
        /// <returns>List&lt;string&gt;</returns>
        [Obsolete("Use ClientOnboardingStatus in ISharedAppOnboardingApi.")]
        List<string> GetAllSelectedGeoAreasForAppVariantUsingGET (string appVariantIdentifier);

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"></param>
        /// <returns>ApiResponse of List&lt;string&gt;</returns>
        [Obsolete("Use ClientOnboardingStatus in ISharedAppOnboardingApi.")]
        ApiResponse<List<string>> GetAllSelectedGeoAreasForAppVariantUsingGETWithHttpInfo (string appVariantIdentifier);
        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"></param>
        /// <param name="latitude">latitude of the location to check</param>
        /// <param name="longitude">longitute of the location to check</param>
        /// <returns>ClientGeoArea</returns>
        ClientGeoArea GetNearestGeoAreaForAppVariantUsingGET (string appVariantIdentifier, double? latitude, double? longitude);

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"></param>
        /// <param name="latitude">latitude of the location to check</param>
        /// <param name="longitude">longitute of the location to check</param>
        /// <returns>ApiResponse of ClientGeoArea</returns>
        ApiResponse<ClientGeoArea> GetNearestGeoAreaForAppVariantUsingGETWithHttpInfo (string appVariantIdentifier, double? latitude, double? longitude);
        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"></param>
        /// <param name="includeBoundaryPoints">BoundaryPoints are not included into the response (optional)</param>
        /// <returns>Task of List&lt;ClientGeoArea&gt;</returns>
        [Obsolete("Only fetch needed GeoAreas")]
        System.Threading.Tasks.Task<List<ClientGeoArea>> GetAllGeoAreasForAppVariantUsingGETAsync (string appVariantIdentifier, bool? includeBoundaryPoints = null);

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"></param>
        /// <param name="includeBoundaryPoints">BoundaryPoints are not included into the response (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;ClientGeoArea&gt;)</returns>
        [Obsolete("Only fetch needed GeoAreas")]
        System.Threading.Tasks.Task<ApiResponse<List<ClientGeoArea>>> GetAllGeoAreasForAppVariantUsingGETAsyncWithHttpInfo (string appVariantIdentifier, bool? includeBoundaryPoints = null);
        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"></param>
        /// <returns>Task of List&lt;string&gt;</returns>
        [Obsolete("Use ClientOnboardingStatus in ISharedAppOnboardingApi.")]
        System.Threading.Tasks.Task<List<string>> GetAllSelectedGeoAreasForAppVariantUsingGETAsync (string appVariantIdentifier);

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"></param>
        /// <returns>Task of ApiResponse (List&lt;string&gt;)</returns>
        [Obsolete("Use ClientOnboardingStatus in ISharedAppOnboardingApi.")]
        System.Threading.Tasks.Task<ApiResponse<List<string>>> GetAllSelectedGeoAreasForAppVariantUsingGETAsyncWithHttpInfo (string appVariantIdentifier);
        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"></param>
        /// <param name="latitude">latitude of the location to check</param>
        /// <param name="longitude">longitute of the location to check</param>
        /// <returns>Task of ClientGeoArea</returns>
        System.Threading.Tasks.Task<ClientGeoArea> GetNearestGeoAreaForAppVariantUsingGETAsync (string appVariantIdentifier, double? latitude, double? longitude);

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="appVariantIdentifier"></param>
        /// <param name="latitude">latitude of the location to check</param>
        /// <param name="longitude">longitute of the location to check</param>
        /// <returns>Task of ApiResponse (ClientGeoArea)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientGeoArea>> GetNearestGeoAreaForAppVariantUsingGETAsyncWithHttpInfo (string appVariantIdentifier, double? latitude, double? longitude);
    }
}
