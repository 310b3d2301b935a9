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
        DocumentItem,

        // The names parts 007 and 008 use for these kinds. Each is the same value as the kind it
        // stands for, so ids made under one name are recognized under the other (same prefix).

        /// <summary>Checks for "is this id still a temporary one": the shared prefix.</summary>
        Local = OnlyTemporaryId,
        NormalEvents = OnlyTemporaryId,
        OFFLINE_IN_VIEW = OnlyTemporaryId,
        ModelObject = OnlyTemporaryId,

        POST = Post,
        ClientPost = Post,
        ClientPostSeeking = Post,
        Gossip = Post,
        HAPPENING = Post,
        SpecialPost = Post,

        CLIENT_COMMENT = Comment,

        MEDIA_ITEM = MediaItem,
        ClientMediaItem = MediaItem,
        ClientMediaItemId = MediaItem,
        ClientMediaItemPost = MediaItem,
        Image = MediaItem,

        DOCUMENT_ITEM = DocumentItem,
        ClientDocumentItem = DocumentItem,
        ClientDocumentItemPost = DocumentItem,
        Document = DocumentItem
    }
}
