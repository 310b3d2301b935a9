/*
 * Builds attachment limits from a stored feature record whose values arrive as a JSON object
 * string. The constructor deserializes that JSON into FeatureValues and then reads four optional
 * keys. Each key that is present and convertible overrides the default declared on its property. A
 * key that is missing or fails conversion leaves that default in place.
 */
using System;
using System.Collections.Generic;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service.Features;
using RENLAVO.PlatformComponents.Service.Features.Storage;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DorfFunkShared.Shared.Features
{
    public class AttachmentFeature : IValueFeature
    {
        public const string FeatureIdentifier = "de.welverel.vellania.dd.dorffunk.attachment";

        public string Id { get; }
        public Dictionary<string, object> FeatureValues { get; }
        public bool Enabled { get; }

        /// <summary>
        /// These defaults apply when FeatureValues is null, the JSON is the literal null, or a key
        /// is missing or unreadable.
        /// </summary>
        public int MaxFileSizeKb { get; } = 5000;
        /// <summary>
        /// Has no default, so it stays null unless the stored values contain a JSON array.
        /// </summary>
        public List<string> AllowedMediaTypes { get; }
        public int MaxNumberAttachmentsPerPost { get; } = 5;
        public int MaxNumberAttachmentsPerComment { get; } = 5;

        public AttachmentFeature(StoredFeature feature)
        {
            if (feature == null) throw new ArgumentNullException(nameof(feature));

            Id = feature.Id;
            Enabled = feature.Enabled;

            if (feature.FeatureValues != null)
            {
                // Json.NET stores JSON integers in an object dictionary as long and arrays as
                // JArray, which is why the reads below convert rather than cast.
                FeatureValues = JsonConvert.DeserializeObject<Dictionary<string, object>>(feature.FeatureValues);
                // A JSON literal null deserializes to a null dictionary, so construction stops and
                // every default is kept.
                if (FeatureValues == null) return;

                // Each key sits in its own try block, so one bad value is logged without stopping
                // the remaining keys from being read.
                try
                {
                    FeatureValues.TryGetValue("maxFileSizeKb", out object obj);
                    if (obj != null)
                    {
                        // Convert.ToInt32 accepts the boxed long, e.g. {"maxFileSizeKb": 2048}
                        // gives 2048; a value beyond int range throws OverflowException, which is
                        // caught and logged.
                        MaxFileSizeKb = Convert.ToInt32(obj);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Could not get maxFileSizeKb: " + ex.Message, ex);
                }

                try
                {
                    FeatureValues.TryGetValue("allowedMediaTypes", out object obj);
                    if (obj != null)
                    {
                        // A value that is not a JSON array makes the as-cast yield null, so the
                        // list becomes null without an exception.
                        AllowedMediaTypes = (obj as JArray)?.ToObject<List<string>>();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Could not get allowedMediaTypes: " + ex.Message, ex);
                }

                try
                {
                    FeatureValues.TryGetValue("maxNumberAttachmentsPerPost", out object obj);
                    if (obj != null)
                    {
                        MaxNumberAttachmentsPerPost = Convert.ToInt32(obj);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Could not get maxNumberAttachmentsPerPost: " + ex.Message, ex);
                }

                try
                {
                    FeatureValues.TryGetValue("maxNumberAttachmentsPerComment", out object obj);
                    if (obj != null)
                    {
                        MaxNumberAttachmentsPerComment = Convert.ToInt32(obj);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Could not get maxNumberAttachmentsPerComment: " + ex.Message, ex);
                }
            }
        }

    }
}
