/*
 * Defines argument types for push events about posts, comments, chat reads and chat messages. Each
 * one pairs event data with two settable flags and the navigation target that IPushEvent requires.
 * The target is built fresh on every read from the current id properties, so an id set later
 * changes what the next read returns. Events that return null carry no target. The group
 * membership type stands apart and implements neither EventArgs nor IPushEvent.
 */
using System;
using de.bravavex.vellania.dd.SharedComponents.Push;
using de.bravavex.vellania.dd.SharedComponents.Push.Event;
using IO.Swagger.Model;

namespace DorfFunkShared.Push.Event
{
    public class ClientCommentOnPostEventArgs : EventArgs, IPushEvent
    {
        public string postId { get; set; }
        public string commentId { get; set; }

        public NotificationClickedNavigationInformation NotificationClickedNavigationInformation
        {
            get
            {
                // Maps a comment to the Feed page: the post id picks the detail page and the
                // comment id the item within it, e.g. postId "p1" and commentId "c7" give Feed /
                // p1 / c7.
                return new NotificationClickedNavigationInformation
                {
                    MainPageIdentifier = "Feed",
                    DetailPageIdentifier = postId,
                    DetailItem = commentId
                };
            }
        }

        /// <summary>
        /// Plain flags that default to false; none of the types here read them, so their effect
        /// lies with the IPushEvent consumer.
        /// </summary>
        public bool ShouldBeEnergySavingIfSilent { get; set; }
        public bool ShouldSkipInAppNotification { get; set; }
    }

    public class ClientCommentCreateConfirmationEventArgs : EventArgs, IPushEvent
    {
        public string commentId { get; set; }
        public ClientComment comment { get; set; }

        public NotificationClickedNavigationInformation NotificationClickedNavigationInformation
        {
            get
            {
                // A comment create confirmation offers no click target, so the navigation value is
                // always null.
                return null;
            }
        }

        public bool ShouldBeEnergySavingIfSilent { get; set; }
        public bool ShouldSkipInAppNotification { get; set; }
    }

    public class ClientCommentChangeConfirmationEventArgs : EventArgs, IPushEvent
    {
        public string commentId { get; set; }
        public ClientComment comment { get; set; }

        public NotificationClickedNavigationInformation NotificationClickedNavigationInformation
        {
            get
            {
                return null;
            }
        }

        public bool ShouldBeEnergySavingIfSilent { get; set; }
        public bool ShouldSkipInAppNotification { get; set; }
    }

    public class ClientCommentDeleteConfirmationEventArgs : EventArgs, IPushEvent
    {
        public string commentId { get; set; }

        public NotificationClickedNavigationInformation NotificationClickedNavigationInformation
        {
            get
            {
                return null;
            }
        }
        
        public bool ShouldBeEnergySavingIfSilent { get; set; }
        public bool ShouldSkipInAppNotification { get; set; }
    }

    public class ClientPostChangeConfirmationEventArgs : EventArgs, IPushEvent
    {
        public string postId { get; set; }
        public ClientPost post { get; set; }
        /// <summary>
        /// Message holds free text alongside the post; it does not feed into the navigation target.
        /// </summary>
        public string Message { get; set; }

        public NotificationClickedNavigationInformation NotificationClickedNavigationInformation
        {
            get
            {
                // Points only at the post in the Feed; DetailItem is left unset, unlike the
                // comment event.
                return new NotificationClickedNavigationInformation
                {
                    MainPageIdentifier = "Feed",
                    DetailPageIdentifier = postId,
                };
            }
        }

        public bool ShouldBeEnergySavingIfSilent { get; set; }
        public bool ShouldSkipInAppNotification { get; set; }
    }

    public class ClientPostCreateConfirmationEventArgs : EventArgs, IPushEvent
    {
        public string postId { get; set; }
        public ClientPost post { get; set; }

        public NotificationClickedNavigationInformation NotificationClickedNavigationInformation
        {
            get
            {
                // Same Feed target as a post change, built from postId alone; a null postId yields
                // a target with a null detail page.
                return new NotificationClickedNavigationInformation
                {
                    MainPageIdentifier = "Feed",
                    DetailPageIdentifier = postId
                };
            }
        }

        public bool ShouldBeEnergySavingIfSilent { get; set; }
        public bool ShouldSkipInAppNotification { get; set; }
    }

    public class ClientPostDeleteConfirmationEventArgs : EventArgs, IPushEvent
    {
        public string postId { get; set; }

        public NotificationClickedNavigationInformation NotificationClickedNavigationInformation
        {
            get
            {
                return null;
            }
        }

        public bool ShouldBeEnergySavingIfSilent { get; set; }
        public bool ShouldSkipInAppNotification { get; set; }
    }

    public class ClientChatReadEventArgs : EventArgs, IPushEvent
    {
        public string participantId { get; set; }
        /// <summary>
        /// Passed through as received; nothing here converts or checks it.
        /// </summary>
        public long readTime { get; set; }

        public NotificationClickedNavigationInformation NotificationClickedNavigationInformation
        {
            get
            {
                return null;
            }
        }

        public bool ShouldBeEnergySavingIfSilent { get; set; }
        public bool ShouldSkipInAppNotification { get; set; }
    }

    /// <summary>
    /// Holds only a group id and its new membership status; lacking EventArgs and IPushEvent, it
    /// cannot be used where an IPushEvent is required.
    /// </summary>
    public class ClientGroupMembershipStatusChangedEvent
    {
        public string groupId { get; set; }
        public ClientGroup.MembershipStatusEnum groupMembershipStatus { get; set; }
    }

    public class ClientChatMessageReceivedEventArgs : EventArgs, IPushEvent
    {
        /// <summary>
        /// chatId and messageId select the chat and message for navigation; the sender ids and
        /// NotificationMessage are plain data that the target does not use.
        /// </summary>
        public string chatId { get; set; }
        public string messageId { get; set; }
        public string senderParticipantId { get; set; }
        public string senderPersonId { get; set; }
        public string NotificationMessage { get; set; }

        public NotificationClickedNavigationInformation NotificationClickedNavigationInformation
        {
            get
            {
                // Unlike the other events, this routes to the My page, e.g. chatId "c1" and
                // messageId "m2" give My / c1 / m2.
                return new NotificationClickedNavigationInformation
                {
                    MainPageIdentifier = "My",
                    DetailPageIdentifier = chatId,
                    DetailItem = messageId
                };
            }
        }

        public bool ShouldBeEnergySavingIfSilent { get; set; }
        public bool ShouldSkipInAppNotification { get; set; }
    }
}
