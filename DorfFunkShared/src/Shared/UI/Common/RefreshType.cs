namespace DorfFunkShared.Shared.UI.Common {
    /// <summary>
    /// Types for refreshing feeds
    /// </summary>
    public enum RefreshType {
        /// <summary>
        /// Values are explicit, so persisted or compared numbers stay stable if members are
        /// reordered.
        /// </summary>
        Batch = 0,
        Load = 1,
        Request = 2
    }
}
