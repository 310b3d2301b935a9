/*
 * Carries the ids of a reply to a comment as a push event, and turns them into the navigation data
 * used when its notification is tapped.
 */
using System;

using de.bravavex.vellania.dd.SharedComponents.Push;
using de.bravavex.vellania.dd.SharedComponents.Push.Event;


namespace DorfFunkShared.Push.Event
{
    public class ClientReplyToCommentEventArgs : EventArgs, IPushEvent
    {
        #region Data

        public string postId { get; set; }
        public string newCommentId { get; set; }
        public string referencedCommentId { get; set; }

        #endregion

        #region Push Stuff

        /// <summary>
        /// Builds a new object on each read from the current ids: the post id picks the detail page
        /// under the feed, and the new comment id picks the item within it.
        /// </summary>
        public NotificationClickedNavigationInformation NotificationClickedNavigationInformation => new NotificationClickedNavigationInformation
        {
            MainPageIdentifier = "Feed",
            DetailPageIdentifier = postId,
            DetailItem = newCommentId
        };

        public bool ShouldBeEnergySavingIfSilent { get; set; }

        public bool ShouldSkipInAppNotification { get; set; }

        #endregion
    }
}
