namespace DorfFunkShared.Shared.UI.Post {
    /// <summary>
    /// Identifies the subpages of the mypost page
    /// </summary>
    public enum MyPostSubPage {
        /// <summary>
        /// Implicit values follow declaration order, so reordering changes the numeric value of
        /// each sub page.
        /// </summary>
        MYPOST,
        PRIVATEMESSAGE,
        PARTICIPATED
    }
}
