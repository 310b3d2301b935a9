/*
 * Wraps a stored feature record that limits content creation by verification status. The
 * constructor copies the record's id and enabled flag. When the record has a JSON value string, it
 * deserializes that string into FeatureValues and reads two optional status lists, under
 * allowedStatusesAnyOf and allowedStatusesAllOf. Each list is read in its own try block, so a bad
 * entry for one key is logged and the other list is still read.
 */
using RENLAVO.PlatformComponents.Service.Features;
using RENLAVO.PlatformComponents.Service.Features.Storage;
using RENLAVO.PlatformComponents.Service.Person.Model;
using DorfFunkShared.Services;
using de.bravavex.vellania.dd.BaseComponents;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorfFunkShared.Shared.Features
{
    public class ContentCreationRestrictionValueFeature : IValueFeature
    {
        public const string FeatureIdentifier = "de.welverel.vellania.dd.dorffunk.content.creation-restriction";

        public string Id { get; }
        public Dictionary<string, object> FeatureValues { get; }
        public bool Enabled { get; }

        public List<VerificationStatusEnum> AllowedVerificationStatusesAllOf { get; }
        public List<VerificationStatusEnum> AllowedVerificationStatusesAnyOf { get; }

        public ContentCreationRestrictionValueFeature(StoredFeature feature)
        {
            if (feature == null)
            {
                throw new ArgumentNullException(nameof(feature));
            }

            Id = feature.Id;
            Enabled = feature.Enabled;
            
            // A null value string ends construction here, which leaves FeatureValues and both
            // status lists null.
            if (feature.FeatureValues == null)
            {
                return;
            }
            
            // Newtonsoft stores nested JSON arrays in an object dictionary as JArray instances,
            // which is why the list values below are cast to JArray.
            FeatureValues = JsonConvert.DeserializeObject<Dictionary<string, object>>(feature.FeatureValues);
            if (FeatureValues == null)
            {
                return;
            }

            //parse allowedStatusesAnyOf
            try { 
                FeatureValues.TryGetValue("allowedStatusesAnyOf", out object statusesValue);
                if (statusesValue != null)
                {
                    // A value that is not a JArray makes the as-cast null, and the
                    // null-conditional then skips the whole chain, so the list stays null. Strings
                    // that ToNullableEnum cannot convert are dropped, so a two-entry array with
                    // one unknown name gives a one-entry list.
                    AllowedVerificationStatusesAnyOf = (statusesValue as JArray)?.ToObject<List<string>>()
                        .Select(s => s.ToNullableEnum<VerificationStatusEnum>())
                        .Where(v => v.HasValue)
                        .Select(v => v.Value)
                        .ToList();
                }
            }
            catch (Exception e)
            {
                Logger.Error("Could not get allowedStatusesAnyOf: " + e.Message, e);
            }

            // Same for allOf
            try
            {
                FeatureValues.TryGetValue("allowedStatusesAllOf", out object statusesValue);
                if (statusesValue != null)
                {
                    // Same conversion as the any-of list; an empty JSON array gives an empty list,
                    // not null.
                    AllowedVerificationStatusesAllOf = (statusesValue as JArray)?.ToObject<List<string>>()
                        .Select(s => s.ToNullableEnum<VerificationStatusEnum>())
                        .Where(v => v.HasValue)
                        .Select(v => v.Value)
                        .ToList();
                }
            }
            catch (Exception e)
            {
                Logger.Error("Could not get allowedStatusesAllOf: " + e.Message, e);
            }
        }
    }
}
