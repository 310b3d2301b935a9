/*
 * Reads per-post-type settings from seven named features and spreads them into shared static
 * state: display and item names on ClientPost, maximum post text lengths on PostService, and the
 * post type order in OrderedPostTypes. Each feature is read in its own try block, so a failing one
 * is logged and is left out only of the length table and the feature-based order.
 * InitializeFeatureValuesForPostTypes must run once FeatureService can answer and before code
 * reads OrderedPostTypes or the names. Until then OrderedPostTypes holds the default order.
 */
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services;
using DorfFunkShared.Shared.Features;
using RENLAVO.PlatformComponents.Service.Features;
using IO.Swagger.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DorfFunkShared.Shared.Util
{
    public static class PostTypeValueFeatureHelper
    {
        /// <summary>
        /// Fallback order, and also the tail appended after the feature-ordered types for each type
        /// that no loaded feature supplied.
        /// </summary>
        public static readonly List<ClientPost.PostTypeEnum> DefaultOrderedPostTypes =
            new()
            {
                ClientPost.PostTypeEnum.SPECIAL_POST,
                ClientPost.PostTypeEnum.GOSSIP,
                ClientPost.PostTypeEnum.NEWS_ITEM,
                ClientPost.PostTypeEnum.OFFER,
                ClientPost.PostTypeEnum.SEEKING,
                ClientPost.PostTypeEnum.HAPPENING,
                ClientPost.PostTypeEnum.SUGGESTION
            };

        /// <summary>
        /// Starts as a copy, so changes to it leave DefaultOrderedPostTypes untouched.
        /// InitializeFeatureValuesForPostTypes replaces it as a whole.
        /// </summary>
        public static List<ClientPost.PostTypeEnum> OrderedPostTypes { get; private set; } = new List<ClientPost.PostTypeEnum>(DefaultOrderedPostTypes);

        public static void InitializeFeatureValuesForPostTypes()
        {
            // Holds only the features whose block ran without exception. This list drives both the
            // length table and the order.
            List<IPostTypeValueFeature> postTypeValueFeatures = new List<IPostTypeValueFeature>();
            
            try
            {
                // Same pattern in every block: if the constructor or a later property read throws,
                // any name already assigned stays set and the feature is not added to the list.
                var gossipValueFeature = new GossipValueFeature(FeatureService.Instance.GetFeatureByName("de.welverel.vellania.dd.dorffunk.gossip"));
                // Set the static text in the ClientPost, so that the ClientPost.PostTypeEnumToName method has the correct texts
                ClientPost.GossipName = gossipValueFeature.ChannelName;
                ClientPost.GossipItemName = gossipValueFeature.ItemName;
                postTypeValueFeatures.Add(gossipValueFeature);
            }
            catch (Exception e)
            {
                Logger.Error("Could not get the gossip feature values from the feature: " + e.Message, e);
            }
            
            try
            {
                var newsItemValueFeature = new NewsItemValueFeature(FeatureService.Instance.GetFeatureByName("de.welverel.vellania.dd.dorffunk.newsitem"));
                // Set the static text in the ClientPost, so that the ClientPost.PostTypeEnumToName method has the correct texts
                ClientPost.NewsName = newsItemValueFeature.ChannelName;
                ClientPost.NewsItemName = newsItemValueFeature.ItemName;
                postTypeValueFeatures.Add(newsItemValueFeature);
            }
            catch (Exception e)
            {
                Logger.Error("Could not get the newsitem feature values from the feature: " + e.Message, e);
            }
            
            try
            {
                var happeningValueFeature = new HappeningValueFeature(FeatureService.Instance.GetFeatureByName("de.welverel.vellania.dd.dorffunk.happening"));
                // Set the static text in the ClientPost, so that the ClientPost.PostTypeEnumToName method has the correct texts
                ClientPost.HappeningName = happeningValueFeature.ChannelName;
                ClientPost.HappeningItemName = happeningValueFeature.ItemName;
                postTypeValueFeatures.Add(happeningValueFeature);
            }
            catch (Exception e)
            {
                Logger.Error("Could not get the happening feature values from the feature: " + e.Message, e);
            }
            
            try
            {
                var offerValueFeature = new OfferValueFeature(FeatureService.Instance.GetFeatureByName("de.welverel.vellania.dd.dorffunk.offer"));
                // Set the static text in the ClientPost, so that the ClientPost.PostTypeEnumToName method has the correct texts
                ClientPost.OfferName = offerValueFeature.ChannelName;
                ClientPost.OfferItemName = offerValueFeature.ItemName;
                postTypeValueFeatures.Add(offerValueFeature);
            }
            catch (Exception e)
            {
                Logger.Error("Could not get the offer feature values from the feature: " + e.Message, e);
            }
            
            try
            {
                var seekingValueFeature = new SeekingValueFeature(FeatureService.Instance.GetFeatureByName("de.welverel.vellania.dd.dorffunk.seeking"));
                // Set the static text in the ClientPost, so that the ClientPost.PostTypeEnumToName method has the correct texts
                ClientPost.SeekingName = seekingValueFeature.ChannelName;
                ClientPost.SeekingItemName = seekingValueFeature.ItemName;
                postTypeValueFeatures.Add(seekingValueFeature);
            }
            catch (Exception e)
            {
                Logger.Error("Could not get the seeking feature values from the feature: " + e.Message, e);
            }
            
            try
            {
                var suggestionValueFeature = new SuggestionValueFeature(FeatureService.Instance.GetFeatureByName("de.welverel.vellania.dd.dorffunk.suggestion"));
                // Set the static text in the ClientPost, so that the ClientPost.PostTypeEnumToName method has the correct texts
                ClientPost.SuggestionName = suggestionValueFeature.ChannelName;
                ClientPost.SuggestionItemName = suggestionValueFeature.ItemName;
                postTypeValueFeatures.Add(suggestionValueFeature);
            }
            catch (Exception e)
            {
                Logger.Error("Could not get the suggestion feature values from the feature: " + e.Message, e);
            }
            
            try
            {
                var specialPostValueFeature = new SpecialPostValueFeature(FeatureService.Instance.GetFeatureByName("de.welverel.vellania.dd.dorffunk.specialpost"));
                // Set the static text in the ClientPost, so that the ClientPost.PostTypeEnumToName method has the correct texts
                ClientPost.SpecialPostName = specialPostValueFeature.ChannelName;
                ClientPost.SpecialPostItemName = specialPostValueFeature.ItemName;
                // Only the special post block also copies a concrete special post type onto
                // ClientPost.
                ClientPost.SpecialPostType = specialPostValueFeature.SpecialPostType;
                postTypeValueFeatures.Add(specialPostValueFeature);
            }
            catch (Exception e)
            {
                Logger.Error("Could not get the specialPost feature values from the feature: " + e.Message, e);
            }
            
            var postTypeToMaximumTextSizeDictionary = new Dictionary<ClientPost.PostTypeEnum, int>();
            
            postTypeValueFeatures.ForEach(postTypeValueFeature =>
            {
                // TryAdd keeps the first feature seen per PostType, so a duplicate type does not
                // throw. Each conversion runs inside DefaultValueOnExceptionHelper.Process with
                // 360 as the default value.
                postTypeToMaximumTextSizeDictionary.TryAdd(postTypeValueFeature.PostType,
                    DefaultValueOnExceptionHelper.Process(() => Convert.ToInt32(postTypeValueFeature.MaxNumberCharsPerPost), 360));
            });
            
            // Replaces the whole dictionary, so a type whose feature failed has no entry at all.
            PostService.Instance.PostTypeToMaximumTextSizeDictionary = postTypeToMaximumTextSizeDictionary;

            // Sort the PostTypes in the correct order
            postTypeValueFeatures.Sort((x, y) => {
                // Sorts ascending by OrderValue; ties compare as equal. For example, OrderValues
                // 2, 1, 2 sort to 1, 2, 2, and List.Sort keeps no guaranteed order between the two
                // 2s.
                if (x.OrderValue < y.OrderValue)
                {
                    return -1;
                }
                if (x.OrderValue > y.OrderValue)
                {
                    return 1;
                }
                return x.OrderValue.CompareTo(y.OrderValue);
            });

            // Example: if only features with types OFFER (OrderValue 1) and GOSSIP (OrderValue 2)
            // loaded, the result is OFFER, GOSSIP. The loop then appends SPECIAL_POST, NEWS_ITEM,
            // SEEKING, HAPPENING and SUGGESTION in default order.
            var orderedPostTypes = postTypeValueFeatures.Select(f => f.PostType).ToList();
            
            // At the end, add at least the default values not already specified by the features
            foreach (var postType in DefaultOrderedPostTypes.Where(postType => !orderedPostTypes.Contains(postType)))
            {
                orderedPostTypes.Add(postType);
            }

            // Assigned once at the end, so OrderedPostTypes switches from the old list to the
            // fully built new one in a single step.
            OrderedPostTypes = orderedPostTypes;
        }
    }
}
