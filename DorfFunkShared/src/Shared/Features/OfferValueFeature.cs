/*
 * Describes the OFFER post type, built from a stored feature record whose values are a JSON object
 * string. The constructor deserializes that JSON and reads four optional keys, each overriding the
 * default declared on its property. A missing key or one whose value has the wrong type keeps that
 * default, and a failed read is only logged.
 */
using System;
using System.Collections.Generic;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service.Features.Storage;
using static IO.Swagger.Model.ClientPost;
using Newtonsoft.Json;

namespace DorfFunkShared.Shared.Features
{
    public class OfferValueFeature : IPostTypeValueFeature
    {
        public const string FeatureIdentifier = "de.welverel.vellania.dd.dorffunk.offer";

        public string Id { get; }
        /// <summary>
        /// Fixed by the class rather than read from the stored values.
        /// </summary>
        public PostTypeEnum PostType { get { return PostTypeEnum.OFFER; } }
        public Dictionary<string, object> FeatureValues { get; }
        public bool Enabled { get; }

        public string ChannelName { get; }
        public string ItemName { get; }
        /// <summary>
        /// Default kept unless the stored values carry an integer orderValue.
        /// </summary>
        public long OrderValue { get; } = 4;
        public long MaxNumberCharsPerPost { get; } = 360;

        public OfferValueFeature(StoredFeature feature)
        {
            if (feature == null) throw new ArgumentNullException(nameof(feature));

            Id = feature.Id;
            Enabled = feature.Enabled;

            if (feature.FeatureValues != null)
            {
                FeatureValues = JsonConvert.DeserializeObject<Dictionary<string, object>>(feature.FeatureValues);
                // A JSON literal null yields a null dictionary, so the defaults above remain.
                if (FeatureValues == null) return;

                try
                {
                    FeatureValues.TryGetValue("channelName", out object obj);
                    if (obj != null)
                    {
                        // A value that is present but not a string, such as a number, becomes null
                        // through the as-cast instead of throwing.
                        ChannelName = obj as string;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Could not get channelName: " + ex.Message, ex);
                }

                try
                {
                    FeatureValues.TryGetValue("itemName", out object obj);
                    if (obj != null)
                    {
                        ItemName = obj as string;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Could not get itemName: " + ex.Message, ex);
                }

                try
                {
                    FeatureValues.TryGetValue("orderValue", out object obj);
                    if (obj != null)
                    {
                        // The unboxing cast works only for a JSON integer, which Json.NET stores
                        // as long; a value like 4.0 is boxed as double, so the cast throws
                        // InvalidCastException and the default 4 stays.
                        OrderValue = (long)obj;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Could not get orderValue: " + ex.Message, ex);
                }

                try
                {
                    FeatureValues.TryGetValue("maxNumberCharsPerPost", out object obj);
                    if (obj != null)
                    {
                        // Same unboxing rule as orderValue: only an integer such as 280 replaces
                        // the default 360.
                        MaxNumberCharsPerPost = (long)obj;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Could not get maxNumberCharsPerPost: " + ex.Message, ex);
                }
            }
        }

    }
}
