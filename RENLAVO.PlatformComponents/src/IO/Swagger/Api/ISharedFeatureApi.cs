using System.Collections.Generic;
using System.Threading.Tasks;
using IO.Swagger.Client;
using RENLAVO.PlatformComponents.Service.Features.Exchange;

namespace IO.Swagger.Api
{
    /// <summary>
    /// The features of the app variant: which are on, and their settings.
    /// </summary>
    public interface ISharedFeatureApi : IApiAccessor
    {
        /// <summary>
        /// Gets the features of the app variant as they are for a visitor, in the geo area when one
        /// is given. Returns the status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        Task<ApiResponse<List<ClientFeature>>> GetDefaultFeaturesUsingGETAsyncWithHttpInfo(string appVariantIdentifier, string geoAreaId = null, bool? onlyEnabled = null);

        /// <summary>
        /// Gets the features of the app variant as they are for the signed-in user. Returns the
        /// status code and headers with the result.
        /// </summary>
        /// <exception cref="ApiException">The call failed.</exception>
        Task<ApiResponse<List<ClientFeature>>> GetFeaturesUsingGETAsyncWithHttpInfo(string appVariantIdentifier, bool? onlyEnabled = null);
    }
}
