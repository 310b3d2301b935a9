using Realms;

namespace DorfFunkShared.Shared.Service
{
    /// <summary>
    /// Stored badge value of one group's feed, keyed by the group id.
    /// </summary>
    public class GroupBadgeCount : RealmObject
    {
        [PrimaryKey]
        public string GroupId { get; set; }

        public int Value { get; set; }

        public GroupBadgeCount()
        {
        }

        public GroupBadgeCount(string groupId, int value)
        {
            GroupId = groupId;
            Value = value;
        }
    }
}
