using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// The geo areas of the app variant (the earlier queries; see SharedAppPerformanceApi).
    /// </summary>
    public class SharedAppGeoAreaApi : ISharedAppGeoAreaApi, IApiAccessor
    {
        /// <summary>
        /// Until a constructor sets the shared factory, no response counts as an error.
        /// </summary>
        private ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// An instance with a client and configuration of its own, on the given base path.
        /// </summary>
        public SharedAppGeoAreaApi(string basePath)
        {
            this.Configuration = new SharedConfiguration(new ApiClient(basePath));
            this.ExceptionFactory = SharedConfiguration.DefaultExceptionFactory;
        }

        /// <summary>
        /// An instance on the given configuration; without one, on SharedConfiguration.Default,
        /// whose client follows ApiClient.BaseUrl.
        /// </summary>
        public SharedAppGeoAreaApi(SharedConfiguration configuration = null)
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
        /// Gets all geo areas of the app variant, as trees.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<ClientGeoArea> GetAllGeoAreasForAppVariantUsingGET(string appVariantIdentifier, bool? includeBoundaryPoints = null)
        {
            return GetAllGeoAreasForAppVariantUsingGETWithHttpInfo(appVariantIdentifier, includeBoundaryPoints).Data;
        }

        /// <summary>
        /// Gets all geo areas of the app variant, as trees. Returns the status code and headers
        /// with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<ClientGeoArea>> GetAllGeoAreasForAppVariantUsingGETWithHttpInfo(string appVariantIdentifier, bool? includeBoundaryPoints = null)
        {
            return GetAllGeoAreasForAppVariantUsingGETRequest(appVariantIdentifier, includeBoundaryPoints).Send<List<ClientGeoArea>>();
        }

        /// <summary>
        /// Gets all geo areas of the app variant, as trees.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<ClientGeoArea>> GetAllGeoAreasForAppVariantUsingGETAsync(string appVariantIdentifier, bool? includeBoundaryPoints = null)
        {
            return (await GetAllGeoAreasForAppVariantUsingGETAsyncWithHttpInfo(appVariantIdentifier, includeBoundaryPoints).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets all geo areas of the app variant, as trees. Returns the status code and headers
        /// with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<ClientGeoArea>>> GetAllGeoAreasForAppVariantUsingGETAsyncWithHttpInfo(string appVariantIdentifier, bool? includeBoundaryPoints = null)
        {
            return await GetAllGeoAreasForAppVariantUsingGETRequest(appVariantIdentifier, includeBoundaryPoints).SendAsync<List<ClientGeoArea>>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /app/geoarea
        /// </summary>
        private ApiRequest GetAllGeoAreasForAppVariantUsingGETRequest(string appVariantIdentifier, bool? includeBoundaryPoints)
        {
            return new ApiRequest(this, "GetAllGeoAreasForAppVariantUsingGET", Method.GET, "/app/geoarea")
                .Require(appVariantIdentifier, "appVariantIdentifier")
                .HeaderParam("appVariantIdentifier", appVariantIdentifier)
                .QueryParam("includeBoundaryPoints", includeBoundaryPoints);
        }

        /// <summary>
        /// Gets the ids of the geo areas the own user has selected in the app variant.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public List<string> GetAllSelectedGeoAreasForAppVariantUsingGET(string appVariantIdentifier)
        {
            return GetAllSelectedGeoAreasForAppVariantUsingGETWithHttpInfo(appVariantIdentifier).Data;
        }

        /// <summary>
        /// Gets the ids of the geo areas the own user has selected in the app variant. Returns the
        /// status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<List<string>> GetAllSelectedGeoAreasForAppVariantUsingGETWithHttpInfo(string appVariantIdentifier)
        {
            return GetAllSelectedGeoAreasForAppVariantUsingGETRequest(appVariantIdentifier).Send<List<string>>();
        }

        /// <summary>
        /// Gets the ids of the geo areas the own user has selected in the app variant.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<List<string>> GetAllSelectedGeoAreasForAppVariantUsingGETAsync(string appVariantIdentifier)
        {
            return (await GetAllSelectedGeoAreasForAppVariantUsingGETAsyncWithHttpInfo(appVariantIdentifier).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the ids of the geo areas the own user has selected in the app variant. Returns the
        /// status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<List<string>>> GetAllSelectedGeoAreasForAppVariantUsingGETAsyncWithHttpInfo(string appVariantIdentifier)
        {
            return await GetAllSelectedGeoAreasForAppVariantUsingGETRequest(appVariantIdentifier).SendAsync<List<string>>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /app/geoarea/selected
        /// </summary>
        private ApiRequest GetAllSelectedGeoAreasForAppVariantUsingGETRequest(string appVariantIdentifier)
        {
            return new ApiRequest(this, "GetAllSelectedGeoAreasForAppVariantUsingGET", Method.GET, "/app/geoarea/selected")
                .Require(appVariantIdentifier, "appVariantIdentifier")
                .HeaderParam("appVariantIdentifier", appVariantIdentifier);
        }

        /// <summary>
        /// Gets the geo area of the app variant nearest to the point.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ClientGeoArea GetNearestGeoAreaForAppVariantUsingGET(string appVariantIdentifier, double? latitude, double? longitude)
        {
            return GetNearestGeoAreaForAppVariantUsingGETWithHttpInfo(appVariantIdentifier, latitude, longitude).Data;
        }

        /// <summary>
        /// Gets the geo area of the app variant nearest to the point. Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public ApiResponse<ClientGeoArea> GetNearestGeoAreaForAppVariantUsingGETWithHttpInfo(string appVariantIdentifier, double? latitude, double? longitude)
        {
            return GetNearestGeoAreaForAppVariantUsingGETRequest(appVariantIdentifier, latitude, longitude).Send<ClientGeoArea>();
        }

        /// <summary>
        /// Gets the geo area of the app variant nearest to the point.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ClientGeoArea> GetNearestGeoAreaForAppVariantUsingGETAsync(string appVariantIdentifier, double? latitude, double? longitude)
        {
            return (await GetNearestGeoAreaForAppVariantUsingGETAsyncWithHttpInfo(appVariantIdentifier, latitude, longitude).ConfigureAwait(false)).Data;
        }

        /// <summary>
        /// Gets the geo area of the app variant nearest to the point. Returns the status code and
        /// headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        public async Task<ApiResponse<ClientGeoArea>> GetNearestGeoAreaForAppVariantUsingGETAsyncWithHttpInfo(string appVariantIdentifier, double? latitude, double? longitude)
        {
            return await GetNearestGeoAreaForAppVariantUsingGETRequest(appVariantIdentifier, latitude, longitude).SendAsync<ClientGeoArea>().ConfigureAwait(false);
        }

        /// <summary>
        /// GET /app/geoarea/nearest
        /// </summary>
        private ApiRequest GetNearestGeoAreaForAppVariantUsingGETRequest(string appVariantIdentifier, double? latitude, double? longitude)
        {
            return new ApiRequest(this, "GetNearestGeoAreaForAppVariantUsingGET", Method.GET, "/app/geoarea/nearest")
                .Require(appVariantIdentifier, "appVariantIdentifier")
                .Require(latitude, "latitude")
                .Require(longitude, "longitude")
                .HeaderParam("appVariantIdentifier", appVariantIdentifier)
                .QueryParam("latitude", latitude)
                .QueryParam("longitude", longitude);
        }
    }
}
