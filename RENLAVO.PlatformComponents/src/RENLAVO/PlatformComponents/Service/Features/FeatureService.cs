using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service.Features.Exchange;
using RENLAVO.PlatformComponents.Service.Features.Storage;

namespace RENLAVO.PlatformComponents.Service.Features
{
    /// <summary>
    /// Keeps the features (feature switches and their settings) the platform configures for the app
    /// variant or the user. The onboarding status hands them in (<see cref="HandleFetchedFeaturesAsync"/>);
    /// they are stored locally as <see cref="StoredFeature"/>, one per feature identifier, and read by
    /// name.
    /// </summary>
    public class FeatureService
    {
        private static FeatureService _instance;

        public static FeatureService Instance => _instance ?? (_instance = new FeatureService());

        private readonly IFeatureExchange _featureExchange;

        private FeatureService() : this(FeatureExchange.Instance)
        {
        }

        internal FeatureService(IFeatureExchange featureExchange)
        {
            _featureExchange = featureExchange;
        }

        /// <summary>
        /// The stored feature with the given identifier, or null when none is stored (or the name is
        /// null).
        /// </summary>
        public StoredFeature GetFeatureByName(string featureIdentifier)
        {
            if (featureIdentifier == null) return null;

            return BaseDBInstance.RealmInstance.Find<StoredFeature>(featureIdentifier);
        }

        /// <summary>
        /// Stores the fetched features (replacing stored ones of the same identifier) and deletes the
        /// stored features that are no longer in the list, so the store holds exactly what the
        /// platform sent last. Entries without an identifier are skipped. A null list changes nothing.
        /// </summary>
        public async Task HandleFetchedFeaturesAsync(List<ClientFeature> features)
        {
            if (features == null)
            {
                Logger.Warn("[FeatureService.HandleFetchedFeatures] no features given, nothing stored");
                return;
            }

            using (PerformanceLogger.LogRegion("HandleFetchedFeaturesAsync"))
            {
                var toStore = features.Where(f => f?.FeatureIdentifier != null)
                    .GroupBy(f => f.FeatureIdentifier)
                    .Select(g => ToStoredFeature(g.Last()))
                    .ToList();

                await BaseDBInstance.RealmInstance.WriteAsync(realm =>
                {
                    var keep = new HashSet<string>(toStore.Select(f => f.Id));
                    foreach (var outdated in realm.All<StoredFeature>().ToList().Where(f => !keep.Contains(f.Id)))
                    {
                        Logger.Debug("[FeatureService.HandleFetchedFeatures] removing " + outdated.FeatureIdentifier);
                        realm.Remove(outdated);
                    }

                    foreach (var feature in toStore)
                    {
                        realm.Add(feature, update: true);
                    }
                }).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Fetches the default features (for the given geo area when one is given) without storing
        /// them. Returns an empty list when the request failed.
        /// </summary>
        public async Task<List<StoredFeature>> FetchDefaultFeaturesNonPersistingAsync(string geoAreaId = null)
        {
            var features = await _featureExchange.FetchDefaultClientFeaturesAsync(geoAreaId).ConfigureAwait(false);
            if (features == null)
            {
                return new List<StoredFeature>();
            }

            return features.Where(f => f?.FeatureIdentifier != null).Select(ToStoredFeature).ToList();
        }

        /// <summary>
        /// The identifier is the primary key; the settings are kept as Json (null when there are
        /// none); a missing Enabled counts as off.
        /// </summary>
        private static StoredFeature ToStoredFeature(ClientFeature feature)
        {
            return new StoredFeature
            {
                Id = feature.FeatureIdentifier,
                FeatureIdentifier = feature.FeatureIdentifier,
                Enabled = feature.Enabled ?? false,
                FeatureValues = feature.FeatureValues == null ? null : JsonConvert.SerializeObject(feature.FeatureValues)
            };
        }
    }
}
