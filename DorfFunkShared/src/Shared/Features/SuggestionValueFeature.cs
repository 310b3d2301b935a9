/*
 * Describes the SUGGESTION post type from a stored feature record whose values are a JSON object
 * string. The constructor deserializes the JSON and reads channelName, itemName,
 * publicCommentCreation, orderValue and maxNumberCharsPerPost. A key present with the expected
 * type overrides its property's default. Missing keys are skipped silently, and wrongly typed ones
 * are logged and skipped.
 */
using System;
using System.Collections.Generic;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service.Features.Storage;
using static IO.Swagger.Model.ClientPost;
using Newtonsoft.Json;

namespace DorfFunkShared.Shared.Features
{
    public class SuggestionValueFeature : IPostTypeValueFeature
    {
        public const string FeatureIdentifier = "de.welverel.vellania.dd.dorffunk.suggestion";

        public string Id { get; }
        /// <summary>
        /// Fixed by this class, not taken from the stored values.
        /// </summary>
        public PostTypeEnum PostType { get { return PostTypeEnum.SUGGESTION; } }
        public Dictionary<string, object> FeatureValues { get; }
        public bool Enabled { get; }

        public string ChannelName { get; }
        public string ItemName { get; }
        /// <summary>
        /// Stays true unless the stored values contain a JSON boolean under publicCommentCreation.
        /// </summary>
        public bool PublicCommentCreation { get; } = true;
        /// <summary>
        /// Default kept unless an integer orderValue is stored.
        /// </summary>
        public long OrderValue { get; } = 7;
        public long MaxNumberCharsPerPost { get; } = 360;

        public SuggestionValueFeature(StoredFeature feature)
        {
            if (feature == null) throw new ArgumentNullException(nameof(feature));

            Id = feature.Id;
            Enabled = feature.Enabled;

            if (feature.FeatureValues != null)
            {
                FeatureValues = JsonConvert.DeserializeObject<Dictionary<string, object>>(feature.FeatureValues);
                // A JSON literal null yields no dictionary, leaving every default in place.
                if (FeatureValues == null) return;

                try
                {
                    FeatureValues.TryGetValue("channelName", out object obj);
                    if (obj != null)
                    {
                        // A value that is present but not a string becomes null without an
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
                    FeatureValues.TryGetValue("publicCommentCreation", out object obj);
                    if (obj != null)
                    {
                        // Unboxing works only for a JSON true or false; a quoted "false" is a
                        // string, so the cast throws, is logged, and the default true remains.
                        PublicCommentCreation = (bool)obj;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Could not get publicCommentCreation: " + ex.Message, ex);
                }

                try
                {
                    FeatureValues.TryGetValue("orderValue", out object obj);
                    if (obj != null)
                    {
                        // Succeeds only when Json.NET stored a long; e.g. 3 gives 3, while 3.0
                        // fails and the default 7 stays.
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
                        // An integer such as 1000 replaces the default 360; other value types fail
                        // the cast and keep 360.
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
