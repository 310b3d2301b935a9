/*
 * Push event payload that names, through groupId, the group whose pending join request was denied;
 * otherwise it matches the accept confirmation.
 */
using System;
using RENLAVO.PlatformComponents.Service.Group.Exchange.Event;
using DorfFunkShared.Services;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.Push;
using de.bravavex.vellania.dd.SharedComponents.Push.Event;

namespace DorfFunkShared.Shared.Push.Event
{
    public class ClientGroupPendingJoinDenyConfirmation : EventArgs, IPushEvent
    {
        public string groupId { get; set; }

        /// <summary>
        /// Returns null, so a click on this notification carries no navigation target.
        /// </summary>
        public NotificationClickedNavigationInformation NotificationClickedNavigationInformation => null;

        public bool ShouldBeEnergySavingIfSilent { get; set; }
        public bool ShouldSkipInAppNotification { get; set; }
    }
}
