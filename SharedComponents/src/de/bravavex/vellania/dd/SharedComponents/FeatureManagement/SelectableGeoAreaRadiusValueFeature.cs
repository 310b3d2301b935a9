/*
 * Builds the geo-area radius feature from a stored feature record. It copies Id and Enabled, then
 * parses the stored JSON into FeatureValues and lets the optional keys maxRadiusMeter and
 * defaultRadiusMeter override the built-in 36000 and 18000 metre defaults.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using RENLAVO.PlatformComponents.Service.Features;
using RENLAVO.PlatformComponents.Service.Features.Storage;
using de.bravavex.vellania.dd.BaseComponents;

namespace de.bravavex.vellania.dd.SharedComponents.FeatureManagement
{
    public class SelectableGeoAreaRadiusValueFeature : IValueFeature
    {
        public const string FeatureIdentifier = "de.welverel.vellania.dd.dorffunk.geoarea-selection";

        public string Id { get; }
        public Dictionary<string, Object> FeatureValues { get; }

        public bool Enabled { get; }

        public long MaxRadiusMeter { get; } = 36000;
        public long DefaultRadiusMeter { get; } = 18000;

        /// <summary>
        /// Throws ArgumentNullException for a null record. If the stored JSON is null, or parses to
        /// null, FeatureValues stays null and both defaults remain.
        /// </summary>
        public SelectableGeoAreaRadiusValueFeature(StoredFeature feature)
        {
            if (feature == null)
            {
                throw new ArgumentNullException(nameof(feature));
            }

            Id = feature.Id;
            Enabled = feature.Enabled;
            if (feature.FeatureValues != null)
            {
                FeatureValues = JsonConvert.DeserializeObject<Dictionary<string, Object>>(feature.FeatureValues);

                if (FeatureValues != null)
                {
                    // Each key has its own try block, so a bad value for one key does not stop the
                    // other from being read.
                    try
                    {
                        FeatureValues.TryGetValue("maxRadiusMeter", out var newRadiusMeter);
                        if (newRadiusMeter != null)
                        {
                            // Newtonsoft reads JSON integers as long, so {"maxRadiusMeter": 20000}
                            // gives 20000. A value such as 20000.5 arrives as a double, the
                            // unboxing cast throws, the error is logged, and 36000 is kept.
                            MaxRadiusMeter = (long)newRadiusMeter;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Could not get maxRadiusMeter: {ex.Message}", ex);
                    }

                    try
                    {
                        FeatureValues.TryGetValue("defaultRadiusMeter", out var newDefaultRadiusMeter);
                        if (newDefaultRadiusMeter != null)
                        {
                            DefaultRadiusMeter = (long)newDefaultRadiusMeter;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error($"Could not get defaultRadiusMeter: {ex.Message}", ex);
                    }
                }
            }
        }
    }
}
