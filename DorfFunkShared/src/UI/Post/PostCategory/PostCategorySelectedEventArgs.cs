/*
 * Carries the id and display name of a chosen post category to event handlers.
 */
using System;

namespace DorfFunkShared.UI.Post.PostCategory
{
    public class PostCategorySelectedEventArgs : EventArgs
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }

        public PostCategorySelectedEventArgs(string id, string displayName)
        {
            Id = id;
            DisplayName = displayName;
        }
    }
}
