/*
 * Describes one post type as a value feature: its id, enum kind, enabled flag, channel and item
 * names, sort key and per-post character limit.
 */
using static IO.Swagger.Model.ClientPost;
using RENLAVO.PlatformComponents.Service.Features;

namespace DorfFunkShared.Shared.Features
{
    internal interface IPostTypeValueFeature : IValueFeature
    {
        string Id { get; }

        /// <summary>
        /// Links this feature to a value of the client post type enum.
        /// </summary>
        PostTypeEnum PostType { get; }

        bool Enabled { get; }

        string ChannelName { get; }

        string ItemName { get; }

        /// <summary>
        /// Sort key for ordering post types in lists.
        /// </summary>
        long OrderValue { get; }

        long MaxNumberCharsPerPost { get; }
    }
}
