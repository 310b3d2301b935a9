using IO.Swagger.Client;
using System.Threading.Tasks;
using System.Collections.Generic;
using RENLAVO.PlatformComponents.Service.GeoArea.Exchange.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface ISharedAppPerformanceApi : IApiAccessor
    {

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="latitude">latitude</param>
        /// <param name="longitude">longitude</param>
        /// <param name="onlyLeaves">Return only leaf geo areas (default to false)</param>
        /// <param name="radiusKM">radius in km (default to 50)</param>
        /// <returns>List&lt;ClientGeoAreaExchangeModel&gt;</returns>
        List<ClientGeoAreaExchangeModel> GetNearestAvailableGeoAreasForAppVariantUsingGET (double? latitude, double? longitude, bool? onlyLeaves = null, double? radiusKM = null);

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="latitude">latitude</param>
        /// <param name="longitude">longitude</param>
        /// <param name="onlyLeaves">Return only leaf geo areas (default to false)</param>
        /// <param name="radiusKM">radius in km (default to 50)</param>
        /// <returns>ApiResponse of List&lt;ClientGeoAreaExchangeModel&gt;</returns>
        ApiResponse<List<ClientGeoAreaExchangeModel>> GetNearestAvailableGeoAreasForAppVariantUsingGETWithHttpInfo (double? latitude, double? longitude, bool? onlyLeaves = null, double? radiusKM = null);
        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="search">search term for geo area name or id</param>
        /// <param name="includeAllChildrenOfMatchingAreas">all children of matching geo areas are included (default to true)</param>
        /// <param name="upToDepth">depth of tree to expand up to (0 means no additional children, -1 means infinite)</param>
        /// <returns>List&lt;ClientGeoAreaExchangeModel&gt;</returns>
        List<ClientGeoAreaExchangeModel> SearchAvailableGeoAreasForAppVariantUsingGET (string search, bool? includeAllChildrenOfMatchingAreas = null, int? upToDepth = null);

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="search">search term for geo area name or id</param>
        /// <param name="includeAllChildrenOfMatchingAreas">all children of matching geo areas are included (default to true)</param>
        /// <param name="upToDepth">depth of tree to expand up to (0 means no additional children, -1 means infinite)</param>
        /// <returns>ApiResponse of List&lt;ClientGeoAreaExchangeModel&gt;</returns>
        ApiResponse<List<ClientGeoAreaExchangeModel>> SearchAvailableGeoAreasForAppVariantUsingGETWithHttpInfo (string search, bool? includeAllChildrenOfMatchingAreas = null, int? upToDepth = null);
        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>List&lt;ClientGeoAreaExchangeModel&gt;</returns>
        List<ClientGeoAreaExchangeModel> GetAvailableGeoAreasForAppVariantUsingGET ();

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of List&lt;ClientGeoAreaExchangeModel&gt;</returns>
        ApiResponse<List<ClientGeoAreaExchangeModel>> GetAvailableGeoAreasForAppVariantUsingGETWithHttpInfo ();
        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="depth">defined depth to retrieve (default to 5)</param>
        /// <param name="geoAreaIds">option to select a starting .. maximally 30 geoAreaIds</param>
        /// <returns>List&lt;ClientGeoAreaExchangeModel&gt;</returns>
        List<ClientGeoAreaExchangeModel> GetAvailableGeoAreasForAppVariantWithChildrenUsingGET (int? depth = null, List<string> geoAreaIds = null);

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="depth">defined depth to retrieve (default to 5)</param>
        /// <param name="geoAreaIds">option to select a starting .. maximally 30 geoAreaIds</param>
        /// <returns>ApiResponse of List&lt;ClientGeoAreaExchangeModel&gt;</returns>
        ApiResponse<List<ClientGeoAreaExchangeModel>> GetAvailableGeoAreasForAppVariantWithChildrenUsingGETWithHttpInfo (int? depth = null, List<string> geoAreaIds = null);
        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="geoAreaId">identifier of requested geo area</param>
        /// <returns>ClientGeoAreaExchangeModel</returns>
        ClientGeoAreaExchangeModel GetGeoAreaUsingGET (string geoAreaId);

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="geoAreaId">identifier of requested geo area</param>
        /// <returns>ApiResponse of ClientGeoAreaExchangeModel</returns>
        ApiResponse<ClientGeoAreaExchangeModel> GetGeoAreaUsingGETWithHttpInfo (string geoAreaId);
        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="latitude">latitude</param>
        /// <param name="longitude">longitude</param>
        /// <param name="onlyLeaves">Return only leaf geo areas (default to false)</param>
        /// <param name="radiusKM">radius in km (default to 50)</param>
        /// <returns>Task of List&lt;ClientGeoAreaExchangeModel&gt;</returns>
        System.Threading.Tasks.Task<List<ClientGeoAreaExchangeModel>> GetNearestAvailableGeoAreasForAppVariantUsingGETAsync (double? latitude, double? longitude, bool? onlyLeaves = null, double? radiusKM = null);

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="latitude">latitude</param>
        /// <param name="longitude">longitude</param>
        /// <param name="onlyLeaves">Return only leaf geo areas (default to false)</param>
        /// <param name="radiusKM">radius in km (default to 50)</param>
        /// <returns>Task of ApiResponse (List&lt;ClientGeoAreaExchangeModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<ClientGeoAreaExchangeModel>>> GetNearestAvailableGeoAreasForAppVariantUsingGETAsyncWithHttpInfo (double? latitude, double? longitude, bool? onlyLeaves = null, double? radiusKM = null);
        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="search">search term for geo area name or id</param>
        /// <param name="includeAllChildrenOfMatchingAreas">all children of matching geo areas are included (default to true)</param>
        /// <param name="upToDepth">depth of tree to expand up to (0 means no additional children, -1 means infinite)</param>
        /// <returns>Task of List&lt;ClientGeoAreaExchangeModel&gt;</returns>
        System.Threading.Tasks.Task<List<ClientGeoAreaExchangeModel>> SearchAvailableGeoAreasForAppVariantUsingGETAsync (string search, bool? includeAllChildrenOfMatchingAreas = null, int? upToDepth = null);

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="search">search term for geo area name or id</param>
        /// <param name="includeAllChildrenOfMatchingAreas">all children of matching geo areas are included (default to true)</param>
        /// <param name="upToDepth">depth of tree to expand up to (0 means no additional children, -1 means infinite)</param>
        /// <returns>Task of ApiResponse (List&lt;ClientGeoAreaExchangeModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<ClientGeoAreaExchangeModel>>> SearchAvailableGeoAreasForAppVariantUsingGETAsyncWithHttpInfo (string search, bool? includeAllChildrenOfMatchingAreas = null, int? upToDepth = null);
        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of List&lt;ClientGeoAreaExchangeModel&gt;</returns>
        System.Threading.Tasks.Task<List<ClientGeoAreaExchangeModel>> GetAvailableGeoAreasForAppVariantUsingGETAsync ();

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse (List&lt;ClientGeoAreaExchangeModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<ClientGeoAreaExchangeModel>>> GetAvailableGeoAreasForAppVariantUsingGETAsyncWithHttpInfo ();
        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="depth">defined depth to retrieve (default to 5)</param>
        /// <param name="geoAreaIds">option to select a starting .. maximally 30 geoAreaIds</param>
        /// <returns>Task of List&lt;ClientGeoAreaExchangeModel&gt;</returns>
        System.Threading.Tasks.Task<List<ClientGeoAreaExchangeModel>> GetAvailableGeoAreasForAppVariantWithChildrenUsingGETAsync (int? depth = null, List<string> geoAreaIds = null);

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="depth">defined depth to retrieve (default to 5)</param>
        /// <param name="geoAreaIds">option to select a starting .. maximally 30 geoAreaIds</param>
        /// <returns>Task of ApiResponse (List&lt;ClientGeoAreaExchangeModel&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<ClientGeoAreaExchangeModel>>> GetAvailableGeoAreasForAppVariantWithChildrenUsingGETAsyncWithHttpInfo (int? depth = null, List<string> geoAreaIds = null);
        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="geoAreaId">identifier of requested geo area</param>
        /// <returns>Task of ClientGeoAreaExchangeModel</returns>
        System.Threading.Tasks.Task<ClientGeoAreaExchangeModel> GetGeoAreaUsingGETAsync (string geoAreaId);

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="IO.Swagger.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="geoAreaId">identifier of requested geo area</param>
        /// <returns>Task of ApiResponse (ClientGeoAreaExchangeModel)</returns>
        System.Threading.Tasks.Task<ApiResponse<ClientGeoAreaExchangeModel>> GetGeoAreaUsingGETAsyncWithHttpInfo (string geoAreaId);
    }
}
