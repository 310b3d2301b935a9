/*
 * Event data carrying the group to open in a group feed.
 */
using System;
using DorfFunkShared.Services.Group.Model;

namespace DorfFunkShared.Shared.UI.Groups.GroupFeed
{
    public class NavigateToGroupFeedEvent : EventArgs
    {
        public GroupModel Group { get; set; }
    }
}
