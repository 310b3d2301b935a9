/*
 * Reads the settings of the news item post type from a stored feature record, with the same steps
 * as the happening feature but its own identifier, the NEWS_ITEM post type and a default order
 * value of 3. After copying the id and enabled flag, it deserializes the JSON value string and
 * reads channel name, item name, order value and character limit. Each read has its own try block
 * that logs the error and moves on. The defaults of 3 and 360 remain for any numeric key that is
 * missing or cannot be read.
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
    public class NewsItemValueFeature : IPostTypeValueFeature
    {
        public const string FeatureIdentifier = "de.welverel.vellania.dd.dorffunk.newsitem";

        public string Id { get; }
        public ClientPost.PostTypeEnum PostType => ClientPost.PostTypeEnum.NEWS_ITEM;
        public Dictionary<string, object> FeatureValues { get; }
        public bool Enabled { get; }

        public string ChannelName { get; }
        public string ItemName { get; }
        public long OrderValue { get; } = 3;
        public long MaxNumberCharsPerPost { get; } = 360;

        public NewsItemValueFeature(StoredFeature feature)
        {
            if (feature == null)
            {
                throw new ArgumentNullException(nameof(feature));
            }

            Id = feature.Id;
            Enabled = feature.Enabled;

            // A null value string returns early, leaving both names and FeatureValues null.
            if (feature.FeatureValues == null)
            {
                return;
            }

            FeatureValues = JsonConvert.DeserializeObject<Dictionary<string, object>>(feature.FeatureValues);
            // The JSON text "null" deserializes to a null dictionary and also exits here.
            if (FeatureValues == null)
            {
                return;
            }

            try
            {
                FeatureValues.TryGetValue("channelName", out object channelName);
                if (channelName != null)
                {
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
                    // A value that is not a string gives null instead of an exception.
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
                    // The unboxing cast needs a boxed long, which Newtonsoft produces for JSON
                    // integers, so {"maxNumberCharsPerPost": 500} gives 500. A string such as
                    // "500" makes the cast throw; the error is logged and the limit stays 360.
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
