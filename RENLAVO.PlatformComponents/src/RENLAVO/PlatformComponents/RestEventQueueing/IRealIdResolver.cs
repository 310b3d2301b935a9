namespace RENLAVO.PlatformComponents.RestEventQueueing
{
    /// <summary>
    /// Resolves the temporary ids handed out for offline-created entities to the real ids the
    /// server returned once the creating event was processed. The event queue passes it to every
    /// queued event, so an event that refers to such an entity can switch to the real id before it
    /// is sent.
    /// </summary>
    public interface IRealIdResolver
    {
        /// <summary>
        /// The real id recorded for the given temporary id, or null when there is none (yet).
        /// </summary>
        string GetRealIdForTemporaryId(string temporaryId);
    }
}
