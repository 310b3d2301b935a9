namespace RENLAVO.PlatformComponents.RestEventQueueing
{
    /// <summary>
    /// The kinds of entities that get a temporary id while their creating event waits in the queue.
    /// Each kind has its own id prefix (<see cref="TemporaryIdManager.GetPrefixForTemporaryIdType"/>);
    /// <see cref="Default"/> and <see cref="OnlyTemporaryId"/> stand for the prefix all temporary
    /// ids share.
    /// </summary>
    public enum TemporaryIdType
    {
        Default,
        OnlyTemporaryId,
        Post,
        Comment,
        MediaItem,
        DocumentItem
    }
}
