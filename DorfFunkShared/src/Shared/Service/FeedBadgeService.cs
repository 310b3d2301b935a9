using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service;
using static DorfFunkShared.Services.Organization.Exchange.Model.ClientOrganization;
using IO.Swagger.Model;
using Realms;
using de.bravavex.vellania.dd.BaseComponents;
using PostTypeEnum = IO.Swagger.Model.ClientPost.PostTypeEnum;

namespace DorfFunkShared.Shared.Service
{
    /// <summary>
    /// Service that handles feed badge values;
    /// 
    /// FeedBadges are used in the tab bar to display the amount of new posts for a specific category
    /// or tag groups.
    /// Since badge values have to be stored and updated globally, this service handles
    /// storing and retrieving the values.
    /// The values are also refreshed once after the App launches as well as after each login.
    /// </summary>
    public class FeedBadgeService
    {
        private static FeedBadgeService _instance;

        public static FeedBadgeService Instance => _instance ?? (_instance = new FeedBadgeService());

        /// <summary>
        /// Maps group id to badge value and mirrors the GroupBadgeCount rows. It is replaced as a
        /// whole, never mutated in place.
        /// </summary>
        private Dictionary<string, int> groupBadgeCache = new Dictionary<string, int>();
        private FeedBadgeService()
        {
        }

        public event EventHandler FeedBadgeUpdatedEvent;
        public event EventHandler GroupBadgeUpdatedEvent;

        // Due to realm restrictions, we have to store it as a string
        private string GetBadgeId(PostTypeEnum? postType, List<OrganizationTagsEnum> requiredOrganizationTags = null, List<OrganizationTagsEnum> forbiddenOrganizationTags = null)
        {
            // Example: post type T with required tags A and B and no forbidden tags gives
            // "type:T;reqOrgTags:A,B;forbOrgTags:_BadgeValue". Tag order is part of the id, so [B,
            // A] addresses a different badge. A null list and an empty list give the same id.
            string separator = ",";

            string requiredTagsString = string.Join(separator, requiredOrganizationTags?.Select(t => t.ToString()).ToList() ?? new List<string>());
            string forbiddenTagsString = string.Join(separator, forbiddenOrganizationTags?.Select(t => t.ToString()).ToList() ?? new List<string>());

            return $"type:{postType};reqOrgTags:{requiredTagsString};forbOrgTags:{forbiddenTagsString}_BadgeValue";
        }

        // Returns the feed badge value for the specific category
        public int GetFeedBadgeValue(PostTypeEnum? postType, List<OrganizationTagsEnum> requiredOrganizationTags = null, List<OrganizationTagsEnum> forbiddenOrganizationTags = null)
        {
            // A null post type never has a stored badge, so it reads as 0 and writes are ignored.
            if (postType == null)
                return 0;

            return BaseDBInstance.RealmInstance.Find<BadgeCount>(GetBadgeId(postType, requiredOrganizationTags, forbiddenOrganizationTags))?.Value ?? 0;
        }

        // Returns the sum of all feed badge values
        public int GetFeedBadgeValueSum()
        {
            var badges = BaseDBInstance.RealmInstance.All<BadgeCount>();
            if (badges == null)
            {
                return 0;
            }
            // Every stored BadgeCount row is summed. A post type stored under two tag combinations
            // therefore counts twice.
            return badges.AsEnumerable().Select(b => b?.Value ?? 0).Sum();
        }

        /// <summary>
        /// Writes the badge value to Realm, overwriting the previous value
        /// </summary>
        /// <param name="postType">the post type of the badge</param>
        /// <param name="value">the badge value to save</param>
        public async Task PersistFeedBadgeValueAsync(PostTypeEnum? postType, int value, List<OrganizationTagsEnum> requiredOrganizationTags = null, List<OrganizationTagsEnum> forbiddenOrganizationTags = null)
        {
            if (postType == null)
                return;

            try
            {
                await BaseDBInstance.RealmInstance.WriteAsync(_asyncRealm =>
                {
                    // update: true replaces the row with the same id instead of adding a second
                    // one.
                    _asyncRealm.Add(new BadgeCount(GetBadgeId(postType, requiredOrganizationTags, forbiddenOrganizationTags), value), update: true);
                    _asyncRealm.Refresh();
                }).ConfigureAwait(true);

                // The event is raised only after the write succeeded. A failed write is logged and
                // raises nothing.
                FeedBadgeUpdatedEvent.InvokeSafely(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                Logger.Error($"[FeedBadgeService.UpdateBadgeValueAsync] Exception: {e.Message}", e);
            }
        }

        /// <summary>
        /// Deletes all saved feed badges
        /// </summary>
        public async Task DeleteAllFeedBadgesAsync()
        {
            try
            {
                await BaseDBInstance.RealmInstance.WriteAsync(_asyncRealm =>
                {
                    _asyncRealm.RemoveAll<BadgeCount>();
                }).ConfigureAwait(true);

                FeedBadgeUpdatedEvent.InvokeSafely(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                Logger.Error($"[FeedBadgeService.DeleteAllBadgesAsync] Exception: {e.Message}", e);
            }
        }

        /// <summary>
        /// Refreshes all group badges from DB.
        /// </summary>
        public void RefreshGroupBadgeCache()
        {
            Dictionary<string, int> cache = new Dictionary<string, int>();

            var groupBadges = BaseDBInstance.RealmInstance.All<GroupBadgeCount>();
            groupBadges.ToList().ForEach(c =>
            {
                // Dictionary.Add throws on a duplicate GroupId, so this relies on each group
                // having a single row. The upsert in PersistGroupBadgeValueAsync keeps it that
                // way.
                cache.Add(c.GroupId, c.Value);
            });

            // The filled dictionary is swapped in at once, so readers never see a partly loaded
            // cache.
            groupBadgeCache = cache;
        }

        /// <summary>
        /// Gets the group badge for the specific group
        /// </summary>
        /// <param name="groupId">The group to get the badge for</param>
        /// <returns></returns>
        public int GetGroupBadgeValue(string groupId)
        {
            if (groupId == null)
                return 0;

            // An empty cache is reloaded from Realm on every lookup. With no group badges stored,
            // each call queries the database.
            if (groupBadgeCache == null || groupBadgeCache.Count == 0)
            {
                RefreshGroupBadgeCache();
            }

            if (groupBadgeCache.TryGetValue(groupId, out int value))
            {
                return value;
            }
            return 0;
        }

        /// <summary>
        /// Returns the sum of all group badge values
        /// </summary>
        /// <returns></returns>
        public int GetGroupBadgeValueSum()
        {
            // Reads Realm directly rather than the cache.
            var badges = BaseDBInstance.RealmInstance.All<GroupBadgeCount>();
            if (badges == null)
            {
                return 0;
            }
            return badges.AsEnumerable().Select(b => b?.Value ?? 0).Sum();
        }

        /// <summary>
        /// Writes the badge value to Realm, overwriting the previous value
        /// </summary>
        /// <param name="groupId">the group of the badge</param>
        /// <param name="value">the badge value to save</param>
        public async Task PersistGroupBadgeValueAsync(string groupId, int value)
        {
            if (groupId == null)
                return;

            try
            {
                await BaseDBInstance.RealmInstance.WriteAsync(_asyncRealm =>
                {
                    _asyncRealm.Add(new GroupBadgeCount(groupId, value), update: true);
                    _asyncRealm.Refresh();
                }).ConfigureAwait(true);

                // The cache is refreshed before the event so that handlers calling
                // GetGroupBadgeValue see the new value.
                RefreshGroupBadgeCache();
                GroupBadgeUpdatedEvent.InvokeSafely(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                Logger.Error($"[FeedBadgeService.UpdateGroupBadgeValueAsync] Exception: {e.Message}", e);
            }
        }

        /// <summary>
        /// Deletes all saved group badges
        /// </summary>
        public async Task DeleteAllGroupBadgesAsync()
        {
            try
            {
                await BaseDBInstance.RealmInstance.WriteAsync(_asyncRealm =>
                {
                    _asyncRealm.RemoveAll<GroupBadgeCount>();
                }).ConfigureAwait(true);

                groupBadgeCache = new Dictionary<string, int>();
                GroupBadgeUpdatedEvent.InvokeSafely(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                Logger.Error($"[FeedBadgeService.DeleteAllGroupBadgesAsync] Exception: {e.Message}", e);
            }
        }
    }
}
