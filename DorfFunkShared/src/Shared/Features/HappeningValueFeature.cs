/*
 * Reads the settings of the happening post type from a stored feature record. The constructor
 * copies the id and enabled flag and deserializes the JSON value string into FeatureValues. It
 * then reads channel name, item name, order value and character limit, each in its own try block,
 * so one bad entry is logged without losing the others. Order value and character limit start at 6
 * and 360 and keep those defaults when a key is missing or cannot be read.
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
    public class HappeningValueFeature : IPostTypeValueFeature
    {
        public const string FeatureIdentifier = "de.welverel.vellania.dd.dorffunk.happening";

        public string Id { get; }
        public ClientPost.PostTypeEnum PostType => ClientPost.PostTypeEnum.HAPPENING;
        public Dictionary<string, object> FeatureValues { get; }
        public bool Enabled { get; }

        public string ChannelName { get; }
        public string ItemName { get; }
        public long OrderValue { get; } = 6;
        public long MaxNumberCharsPerPost { get; } = 360;

        public HappeningValueFeature(StoredFeature feature)
        {
            if (feature == null)
            {
                throw new ArgumentNullException(nameof(feature));
            }

            Id = feature.Id;
            Enabled = feature.Enabled;

            // With no value string, construction stops here: ChannelName, ItemName and
            // FeatureValues stay null and the two numeric defaults remain.
            if (feature.FeatureValues == null)
            {
                return;
            }

            FeatureValues = JsonConvert.DeserializeObject<Dictionary<string, object>>(feature.FeatureValues);
            if (FeatureValues == null)
            {
                return;
            }

            try
            {
                FeatureValues.TryGetValue("channelName", out object channelName);
                if (channelName != null)
                {
                    // A value that is not a string, such as a JSON number, becomes null through
                    // the as-cast instead of throwing.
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
                    // Newtonsoft stores JSON integers in an object dictionary as boxed long, so
                    // {"orderValue": 2} unboxes to 2. A value like 2.5 is boxed as double, so the
                    // cast throws and the default 6 is kept.
                    OrderValue = (long)orderValue;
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
                    MaxNumberCharsPerPost = (long)maxChars;
                }
            }
            catch (Exception e)
            {
                Logger.Error("Could not get maxNumberCharsPerPost: " + e.Message, e);
            }
        }
    }
}
