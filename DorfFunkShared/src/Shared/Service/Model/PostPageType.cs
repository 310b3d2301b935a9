/*
 * Post list kinds; FEED is 0, so default(PostPageType) is FEED.
 */
namespace DorfFunkShared.Shared.Service.Model
{
    public enum PostPageType
    {
        FEED = default,
        GROUP,
        OWN,
        PARTICIPATED
    }
}
