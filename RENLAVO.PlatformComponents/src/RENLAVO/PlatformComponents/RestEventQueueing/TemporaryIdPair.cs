using Realms;

namespace RENLAVO.PlatformComponents.RestEventQueueing
{
    /// <summary>
    /// Stored pair of a temporary id handed out for an offline-created entity and the real id the
    /// server returned for it, so queued events (also after a restart) can switch to the real id.
    /// </summary>
    public class TemporaryIdPair : RealmObject
    {
        [PrimaryKey]
        public string TemporaryId { get; set; }

        public string RealId { get; set; }
    }
}
