using System.Collections.Generic;
using System.Threading.Tasks;

namespace RENLAVO.PlatformComponents.Service.Features.Exchange
{
    /// <summary>
    /// Fetches the client features (feature switches and their configuration) from the server.
    /// </summary>
    public interface IFeatureExchange
    {
        /// <summary>
        /// The signed-in user's features, or the defaults when nobody is signed in; null when the
        /// request failed.
        /// </summary>
        Task<List<ClientFeature>> FetchClientFeaturesAsync();

        /// <summary>
        /// The default features, for the given geo area when one is given; null when the request
        /// failed.
        /// </summary>
        Task<List<ClientFeature>> FetchDefaultClientFeaturesAsync(string geoAreaId = null);
    }
}
