using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;
using RENLAVO.PlatformComponents.Service.GeoArea.Exchange.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// The geo areas available in the app variant, as exchange models.
    /// </summary>
    public class SharedAppPerformanceApi : ISharedAppPerformanceApi, IApiAccessor
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public SharedAppPerformanceApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public SharedAppPerformanceApi(SharedConfiguration configuration = null)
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
        /// Gets the available geo areas within the radius (50 km unless given) around the point, as
        /// a flat list.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<ClientGeoAreaExchangeModel> GetNearestAvailableGeoAreasForAppVariantUsingGET(double? latitude, double? longitude, bool? onlyLeaves = null, double? radiusKM = null)
        {
            return GetNearestAvailableGeoAreasForAppVariantUsingGETWithHttpInfo(latitude, longitude, onlyLeaves, radiusKM).Data;
        }

        /// <summary>
        /// Gets the available geo areas within the radius (50 km unless given) around the point, as
        /// a flat list. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<ClientGeoAreaExchangeModel>> GetNearestAvailableGeoAreasForAppVariantUsingGETWithHttpInfo(double? latitude, double? longitude, bool? onlyLeaves = null, double? radiusKM = null)
        {
            return GetNearestAvailableGeoAreasForAppVariantUsingGETRequest(latitude, longitude, onlyLeaves, radiusKM).Send<List<ClientGeoAreaExchangeModel>>();
        }

        /// <summary>
        /// Gets the available geo areas within the radius (50 km unless given) around the point, as
        /// a flat list.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<ClientGeoAreaExchangeModel>> GetNearestAvailableGeoAreasForAppVariantUsingGETAsync(double? latitude, double? longitude, bool? onlyLeaves = null, double? radiusKM = null)
        {
            return (await GetNearestAvailableGeoAreasForAppVariantUsingGETAsyncWithHttpInfo(latitude, longitude, onlyLeaves, radiusKM).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the available geo areas within the radius (50 km unless given) around the point, as
        /// a flat list. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientGeoAreaExchangeModel>>> GetNearestAvailableGeoAreasForAppVariantUsingGETAsyncWithHttpInfo(double? latitude, double? longitude, bool? onlyLeaves = null, double? radiusKM = null)
        {
            return await GetNearestAvailableGeoAreasForAppVariantUsingGETRequest(latitude, longitude, onlyLeaves, radiusKM).SendAsync<List<ClientGeoAreaExchangeModel>>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /app/geoarea/available/nearest
        /// </summary>
        private ApiRequest GetNearestAvailableGeoAreasForAppVariantUsingGETRequest(double? latitude, double? longitude, bool? onlyLeaves, double? radiusKM)
        {
            return new ApiRequest(this, "GetNearestAvailableGeoAreasForAppVariantUsingGET", Method.GET, "/app/geoarea/available/nearest")
                .Require(latitude, "latitude")
                .Require(longitude, "longitude")
                .QueryParam("latitude", latitude)
                .QueryParam("longitude", longitude)
                .QueryParam("onlyLeaves", onlyLeaves)
                .QueryParam("radiusKM", radiusKM);
        }

        /// <summary>
        /// Gets the available geo areas whose name or id matches the search term, as trees.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<ClientGeoAreaExchangeModel> SearchAvailableGeoAreasForAppVariantUsingGET(string search, bool? includeAllChildrenOfMatchingAreas = null, int? upToDepth = null)
        {
            return SearchAvailableGeoAreasForAppVariantUsingGETWithHttpInfo(search, includeAllChildrenOfMatchingAreas, upToDepth).Data;
        }

        /// <summary>
        /// Gets the available geo areas whose name or id matches the search term, as trees. Returns
        /// the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<ClientGeoAreaExchangeModel>> SearchAvailableGeoAreasForAppVariantUsingGETWithHttpInfo(string search, bool? includeAllChildrenOfMatchingAreas = null, int? upToDepth = null)
        {
            return SearchAvailableGeoAreasForAppVariantUsingGETRequest(search, includeAllChildrenOfMatchingAreas, upToDepth).Send<List<ClientGeoAreaExchangeModel>>();
        }

        /// <summary>
        /// Gets the available geo areas whose name or id matches the search term, as trees.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<ClientGeoAreaExchangeModel>> SearchAvailableGeoAreasForAppVariantUsingGETAsync(string search, bool? includeAllChildrenOfMatchingAreas = null, int? upToDepth = null)
        {
            return (await SearchAvailableGeoAreasForAppVariantUsingGETAsyncWithHttpInfo(search, includeAllChildrenOfMatchingAreas, upToDepth).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the available geo areas whose name or id matches the search term, as trees. Returns
        /// the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientGeoAreaExchangeModel>>> SearchAvailableGeoAreasForAppVariantUsingGETAsyncWithHttpInfo(string search, bool? includeAllChildrenOfMatchingAreas = null, int? upToDepth = null)
        {
            return await SearchAvailableGeoAreasForAppVariantUsingGETRequest(search, includeAllChildrenOfMatchingAreas, upToDepth).SendAsync<List<ClientGeoAreaExchangeModel>>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /app/geoarea/available/search
        /// </summary>
        private ApiRequest SearchAvailableGeoAreasForAppVariantUsingGETRequest(string search, bool? includeAllChildrenOfMatchingAreas, int? upToDepth)
        {
            return new ApiRequest(this, "SearchAvailableGeoAreasForAppVariantUsingGET", Method.GET, "/app/geoarea/available/search")
                .Require(search, "search")
                .QueryParam("search", search)
                .QueryParam("includeAllChildrenOfMatchingAreas", includeAllChildrenOfMatchingAreas)
                .QueryParam("upToDepth", upToDepth);
        }

        /// <summary>
        /// Gets the available geo areas of the app variant, as trees.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<ClientGeoAreaExchangeModel> GetAvailableGeoAreasForAppVariantUsingGET()
        {
            return GetAvailableGeoAreasForAppVariantUsingGETWithHttpInfo().Data;
        }

        /// <summary>
        /// Gets the available geo areas of the app variant, as trees. Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<ClientGeoAreaExchangeModel>> GetAvailableGeoAreasForAppVariantUsingGETWithHttpInfo()
        {
            return GetAvailableGeoAreasForAppVariantUsingGETRequest().Send<List<ClientGeoAreaExchangeModel>>();
        }

        /// <summary>
        /// Gets the available geo areas of the app variant, as trees.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<ClientGeoAreaExchangeModel>> GetAvailableGeoAreasForAppVariantUsingGETAsync()
        {
            return (await GetAvailableGeoAreasForAppVariantUsingGETAsyncWithHttpInfo().ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the available geo areas of the app variant, as trees. Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientGeoAreaExchangeModel>>> GetAvailableGeoAreasForAppVariantUsingGETAsyncWithHttpInfo()
        {
            return await GetAvailableGeoAreasForAppVariantUsingGETRequest().SendAsync<List<ClientGeoAreaExchangeModel>>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /app/geoarea/available
        /// </summary>
        private ApiRequest GetAvailableGeoAreasForAppVariantUsingGETRequest()
        {
            return new ApiRequest(this, "GetAvailableGeoAreasForAppVariantUsingGET", Method.GET, "/app/geoarea/available");
        }

        /// <summary>
        /// Gets the given available geo areas (the roots when none are given) with their children
        /// down to the depth (5 unless given).
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<ClientGeoAreaExchangeModel> GetAvailableGeoAreasForAppVariantWithChildrenUsingGET(int? depth = null, List<string> geoAreaIds = null)
        {
            return GetAvailableGeoAreasForAppVariantWithChildrenUsingGETWithHttpInfo(depth, geoAreaIds).Data;
        }

        /// <summary>
        /// Gets the given available geo areas (the roots when none are given) with their children
        /// down to the depth (5 unless given). Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<ClientGeoAreaExchangeModel>> GetAvailableGeoAreasForAppVariantWithChildrenUsingGETWithHttpInfo(int? depth = null, List<string> geoAreaIds = null)
        {
            return GetAvailableGeoAreasForAppVariantWithChildrenUsingGETRequest(depth, geoAreaIds).Send<List<ClientGeoAreaExchangeModel>>();
        }

        /// <summary>
        /// Gets the given available geo areas (the roots when none are given) with their children
        /// down to the depth (5 unless given).
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<ClientGeoAreaExchangeModel>> GetAvailableGeoAreasForAppVariantWithChildrenUsingGETAsync(int? depth = null, List<string> geoAreaIds = null)
        {
            return (await GetAvailableGeoAreasForAppVariantWithChildrenUsingGETAsyncWithHttpInfo(depth, geoAreaIds).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the given available geo areas (the roots when none are given) with their children
        /// down to the depth (5 unless given). Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientGeoAreaExchangeModel>>> GetAvailableGeoAreasForAppVariantWithChildrenUsingGETAsyncWithHttpInfo(int? depth = null, List<string> geoAreaIds = null)
        {
            return await GetAvailableGeoAreasForAppVariantWithChildrenUsingGETRequest(depth, geoAreaIds).SendAsync<List<ClientGeoAreaExchangeModel>>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /app/geoarea/available/children
        /// </summary>
        private ApiRequest GetAvailableGeoAreasForAppVariantWithChildrenUsingGETRequest(int? depth, List<string> geoAreaIds)
        {
            return new ApiRequest(this, "GetAvailableGeoAreasForAppVariantWithChildrenUsingGET", Method.GET, "/app/geoarea/available/children")
                .QueryParam("depth", depth)
                .QueryParam("geoAreaIds", geoAreaIds, "multi");
        }

        /// <summary>
        /// Gets one available geo area with all its children.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientGeoAreaExchangeModel GetGeoAreaUsingGET(string geoAreaId)
        {
            return GetGeoAreaUsingGETWithHttpInfo(geoAreaId).Data;
        }

        /// <summary>
        /// Gets one available geo area with all its children. Returns the status code and headers
        /// with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientGeoAreaExchangeModel> GetGeoAreaUsingGETWithHttpInfo(string geoAreaId)
        {
            return GetGeoAreaUsingGETRequest(geoAreaId).Send<ClientGeoAreaExchangeModel>();
        }

        /// <summary>
        /// Gets one available geo area with all its children.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientGeoAreaExchangeModel> GetGeoAreaUsingGETAsync(string geoAreaId)
        {
            return (await GetGeoAreaUsingGETAsyncWithHttpInfo(geoAreaId).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets one available geo area with all its children. Returns the status code and headers
        /// with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientGeoAreaExchangeModel>> GetGeoAreaUsingGETAsyncWithHttpInfo(string geoAreaId)
        {
            return await GetGeoAreaUsingGETRequest(geoAreaId).SendAsync<ClientGeoAreaExchangeModel>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /app/geoarea/tree/{geoAreaId}
        /// </summary>
        private ApiRequest GetGeoAreaUsingGETRequest(string geoAreaId)
        {
            return new ApiRequest(this, "GetGeoAreaUsingGET", Method.GET, "/app/geoarea/tree/{geoAreaId}")
                .Require(geoAreaId, "geoAreaId")
                .PathParam("geoAreaId", geoAreaId);
        }
    }
}
