namespace de.bravavex.vellania.dd.SharedComponents.Push
{
    /// <summary>
    /// A push message as it arrives: the event's name, its JSON payload, and the text shown in
    /// the notification (null when the message has none).
    /// </summary>
    public class PushMessage
    {
        public string EventName { get; set; }
        public string Event { get; set; }
        public string Message { get; set; }
    }
}
