/*
 * Builds the gossip post type settings from a stored feature whose values arrive as a JSON string.
 * The constructor copies the id and enabled flag, parses the JSON into a dictionary, and then
 * reads four keys. Each key is read in its own try block, so one bad value is logged and keeps its
 * default while the others still load. A null string or a JSON null leaves FeatureValues null and
 * every setting at its default.
 */
using RENLAVO.PlatformComponents.Service.Features;
using RENLAVO.PlatformComponents.Service.Features.Storage;
using IO.Swagger.Model;
using de.bravavex.vellania.dd.BaseComponents;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DorfFunkShared.Shared.Features
{
    /// <summary>
    /// Gossip post type settings. Defaults apply when the server sends no value: order 2, 360
    /// characters per post.
    /// </summary>
    public class GossipValueFeature : IPostTypeValueFeature
    {
        public const string FeatureIdentifier = "de.welverel.vellania.dd.dorffunk.gossip";

        public string Id { get; }
        public ClientPost.PostTypeEnum PostType => ClientPost.PostTypeEnum.GOSSIP;
        public Dictionary<string, object> FeatureValues { get; }
        public bool Enabled { get; }

        public string ChannelName { get; }
        public string ItemName { get; }
        /// <summary>
        /// Property initializers run before the constructor body, so each early return still leaves
        /// these defaults in place.
        /// </summary>
        public long OrderValue { get; } = 2;
        public long MaxNumberCharsPerPost { get; } = 360;

        public GossipValueFeature(StoredFeature feature)
        {
            if (feature == null)
            {
                throw new ArgumentNullException(nameof(feature));
            }

            Id = feature.Id;
            Enabled = feature.Enabled;

            if (feature.FeatureValues == null)
            {
                return;
            }

            // Malformed JSON throws out of the constructor here, because only the per-key reads
            // below are guarded.
            FeatureValues = JsonConvert.DeserializeObject<Dictionary<string, object>>(feature.FeatureValues);
            if (FeatureValues == null)
            {
                return;
            }

            try
            {
                // A missing key and an explicit JSON null both give null here, so ChannelName
                // stays null.
                FeatureValues.TryGetValue("channelName", out object channelName);
                if (channelName != null)
                {
                    // A value that is not a string gives null, which overwrites nothing only
                    // because ChannelName starts as null.
                    ChannelName = channelName as string;
                }
            }
            catch (Exception e)
            {
                Logger.Error("Could not get channelName: " + e.Message, e);
            }

            try
            {
                FeatureValues.TryGetValue("itemName", out object itemName);
                if (itemName != null)
                {
                    ItemName = itemName as string;
                }
            }
            catch (Exception e)
            {
                Logger.Error("Could not get itemName: " + e.Message, e);
            }

            try
            {
                FeatureValues.TryGetValue("orderValue", out object orderValue);
                if (orderValue != null)
                {
                    // Json.NET yields whole numbers as Int64, so this unboxing works; a decimal
                    // such as 2.5 unboxes as double, throws, and the default stays.
                    OrderValue = (long) orderValue;
                }
            }
            catch (Exception e)
            {
                Logger.Error("Could not get orderValue: " + e.Message, e);
            }

            try
            {
                FeatureValues.TryGetValue("maxNumberCharsPerPost", out object maxChars);
                if (maxChars != null)
                {
                    // This uses the same unboxing rule as OrderValue. For example, 500 in the JSON
                    // gives 500, while 500.0 or "500" throws, is logged, and keeps the limit at
                    // 360.
                    MaxNumberCharsPerPost = (long) maxChars;
                }
            }
            catch (Exception e)
            {
                Logger.Error("Could not get maxNumberCharsPerPost: " + e.Message, e);
            }
        }
    }
}
