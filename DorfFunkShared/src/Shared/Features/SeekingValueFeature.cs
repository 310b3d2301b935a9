/*
 * Describes the SEEKING post type, built from a stored feature record holding a JSON object string
 * of values. The constructor deserializes the JSON and reads channelName, itemName, orderValue and
 * maxNumberCharsPerPost in turn. Each key present with the expected type replaces the default on
 * its property, and any failed read is logged and skipped.
 */
using System;
using System.Collections.Generic;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service.Features.Storage;
using static IO.Swagger.Model.ClientPost;
using Newtonsoft.Json;

namespace DorfFunkShared.Shared.Features
{
    public class SeekingValueFeature : IPostTypeValueFeature
    {
        public const string FeatureIdentifier = "de.welverel.vellania.dd.dorffunk.seeking";

        public string Id { get; }
        /// <summary>
        /// Constant for this class; the stored values cannot change it.
        /// </summary>
        public PostTypeEnum PostType { get { return PostTypeEnum.SEEKING; } }
        public Dictionary<string, object> FeatureValues { get; }
        public bool Enabled { get; }

        public string ChannelName { get; }
        public string ItemName { get; }
        /// <summary>
        /// Default kept unless an integer orderValue is present in the stored values.
        /// </summary>
        public long OrderValue { get; } = 5;
        public long MaxNumberCharsPerPost { get; } = 360;

        public SeekingValueFeature(StoredFeature feature)
        {
            if (feature == null) throw new ArgumentNullException(nameof(feature));

            Id = feature.Id;
            Enabled = feature.Enabled;

            if (feature.FeatureValues != null)
            {
                FeatureValues = JsonConvert.DeserializeObject<Dictionary<string, object>>(feature.FeatureValues);
                // A null dictionary, from a JSON literal null, ends construction with every
                // default still set.
                if (FeatureValues == null) return;

                try
                {
                    FeatureValues.TryGetValue("channelName", out object obj);
                    if (obj != null)
                    {
                        // The as-cast turns a non-string value into null rather than raising an
                        // exception.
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
                        // Unboxing to long succeeds only for JSON integers; a decimal or quoted
                        // number throws, is caught and logged, and the default 5 remains.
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
                        // A JSON integer such as 500 replaces the default 360; any other value
                        // type fails the cast and keeps 360.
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
