namespace DorfFunkShared.UI.Chat
{
    /// <summary>
    /// Enum for the different Message Types that are differently handled
    /// </summary>
    public enum MessageType
    {
        INCOMING, //the message came from a chat contact
        OUTGOING, // the message was sent from me
        BANNER, // this is the info banner for a private chat
        SYSTEM, // for error messages
        /// <summary>
        /// DATE entries are separators between days, not real messages.
        /// </summary>
        DATE // To mark a new day on each chat day
    }
}
