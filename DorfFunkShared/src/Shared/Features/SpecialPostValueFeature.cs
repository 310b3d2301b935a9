/*
 * Describes the SPECIAL_POST post type from a stored feature record whose values are a JSON object
 * string. The constructor deserializes that JSON and reads five optional keys: the channel and
 * item names, the special post type, the order value and the character limit. Every key is read in
 * its own try block, so a wrongly typed value only logs an error and leaves the matching property
 * at its default.
 */
using System;
using System.Collections.Generic;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service.Features.Storage;
using static IO.Swagger.Model.ClientPost;
using Newtonsoft.Json;

namespace DorfFunkShared.Shared.Features
{
    public class SpecialPostValueFeature : IPostTypeValueFeature
    {
        public const string FeatureIdentifier = "de.welverel.vellania.dd.dorffunk.specialpost";

        public string Id { get; }
        /// <summary>
        /// Fixed per class and independent of the stored values.
        /// </summary>
        public PostTypeEnum PostType { get { return PostTypeEnum.SPECIAL_POST; } }
        public Dictionary<string, object> FeatureValues { get; }
        public bool Enabled { get; }

        public string ChannelName { get; }
        public string ItemName { get; }
        /// <summary>
        /// No default is declared, so it stays null unless the stored values hold a string under
        /// specialPostType.
        /// </summary>
        public string SpecialPostType { get; }
        /// <summary>
        /// Default kept unless the stored values supply an integer orderValue.
        /// </summary>
        public long OrderValue { get; } = 1;
        public long MaxNumberCharsPerPost { get; } = 360;

        public SpecialPostValueFeature(StoredFeature feature)
        {
            if (feature == null) throw new ArgumentNullException(nameof(feature));

            Id = feature.Id;
            Enabled = feature.Enabled;

            if (feature.FeatureValues != null)
            {
                FeatureValues = JsonConvert.DeserializeObject<Dictionary<string, object>>(feature.FeatureValues);
                // A JSON literal null gives a null dictionary; returning here keeps all defaults.
                if (FeatureValues == null) return;

                try
                {
                    FeatureValues.TryGetValue("channelName", out object obj);
                    if (obj != null)
                    {
                        // Non-string values become null through the as-cast, with nothing logged.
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
                    FeatureValues.TryGetValue("specialPostType", out object obj);
                    if (obj != null)
                    {
                        // A number or object stored under this key produces null here rather than
                        // an error.
                        SpecialPostType = obj as string;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Could not get specialPostType: " + ex.Message, ex);
                }

                try
                {
                    FeatureValues.TryGetValue("orderValue", out object obj);
                    if (obj != null)
                    {
                        // Json.NET boxes JSON integers as long, so only those unbox; e.g. 2 gives
                        // 2, while 2.5 throws InvalidCastException and the default 1 stays.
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
                        // Only an integer value replaces the default 360; other types fail the
                        // cast and are logged.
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
