namespace DorfFunkShared.Util {
    /// <summary>
    /// Represents an editor type in the keyboard extension. It is not Platform dependent!
    /// </summary>
    public enum EditorType {
        Post,
        Comment,
        Chat,
        Flag,
        /// <summary>
        /// Standard is the fallback for editors that are none of the other kinds.
        /// </summary>
        Standard
    }
}
