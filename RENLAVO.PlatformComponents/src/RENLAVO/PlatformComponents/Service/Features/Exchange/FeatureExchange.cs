/*
 * Fetches the list of client features from the shared feature API, choosing between the signed-in
 * user's features and the default ones. A lazily created singleton exposes the entry point, which
 * branches on the authentication manager's login state. Both fetch paths build a new API object
 * per call and wrap the request in performance-log regions. They turn an ApiException into a
 * logged error and a null result, so callers must handle null as well as a list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Authentication;
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using de.bravavex.vellania.dd.BaseComponents;

namespace RENLAVO.PlatformComponents.Service.Features.Exchange
{
    internal class FeatureExchange : IFeatureExchange
    {
        private static FeatureExchange _instance;

        /// <summary>
        /// Created on first access and reused afterwards; the private constructor keeps other code
        /// from making more instances.
        /// </summary>
        public static FeatureExchange Instance => _instance ?? (_instance = new FeatureExchange());

        private FeatureExchange()
        {
        }
        
        public async Task<List<ClientFeature>> FetchClientFeaturesAsync()
        {
            // The logged-out branch calls the default fetch without a geo area id.
            if (AuthManager.Instance.IsLoggedIn)
            {
                return await FetchUsersClientFeaturesAsync().ConfigureAwait(false);
            }
            return await FetchDefaultClientFeaturesAsync().ConfigureAwait(false);
        }

        public async Task<List<ClientFeature>> FetchDefaultClientFeaturesAsync(string geoAreaId = null)
        {
            using (PerformanceLogger.LogRegion("FetchDefaultClientFeaturesAsync"))
            {
                ISharedFeatureApi api = new SharedFeatureApi();
                
                try
                {
                    // The null-conditional ?.Data gives null when the response object itself is
                    // null, the same result the catch block returns on failure.
                    return (await api.GetDefaultFeaturesUsingGETAsyncWithHttpInfo(
                        ApiClient.AppVariantId, geoAreaId, false
                        ).ConfigureAwait(false))?.Data;
                }
                catch (ApiException e)
                {
                    Logger.Error("Could not fetch default features: " + e.Message, e);
                    return null;
                }
            }
        }
        
        private async Task<List<ClientFeature>> FetchUsersClientFeaturesAsync()
        {
            using (PerformanceLogger.LogRegion("FetchUsersClientFeaturesAsync"))
            {
                ISharedFeatureApi api = new SharedFeatureApi();
                
                try
                {
                    using (PerformanceLogger.LogRegion("GetFeaturesUsingGETAsyncWithHttpInfo"))
                    {
                        return (await api.GetFeaturesUsingGETAsyncWithHttpInfo(
                            ApiClient.AppVariantId, false).ConfigureAwait(false))?.Data;
                    }
                }
                catch (ApiException e)
                {
                    Logger.Error("Could not fetch users features: " + e.Message, e);
                    return null;
                }
            }
        }

    }
}
