using Realms;

namespace DorfFunkShared.Shared.Service
{
    /// <summary>
    /// Stored badge value of one feed, keyed by the post type and organization tags it counts.
    /// </summary>
    public class BadgeCount : RealmObject
    {
        [PrimaryKey]
        public string Id { get; set; }

        public int Value { get; set; }

        public BadgeCount()
        {
        }

        public BadgeCount(string id, int value)
        {
            Id = id;
            Value = value;
        }
    }
}
