namespace RENLAVO.PlatformComponents.RestEventQueueing.Model
{
    /// <summary>
    /// What became of one attempt to send a queued event.
    /// </summary>
    public enum QueuedEventResultStatus
    {
        /// <summary>The server accepted the event; it leaves the queue.</summary>
        Sent,

        /// <summary>Sending failed and the event wants another try; it stays at the head of the queue.</summary>
        Retry,

        /// <summary>The connection went away while sending; the event stays and waits for it.</summary>
        Postponed,

        /// <summary>Sending failed for good (or the stored event could not be read); it leaves the queue.</summary>
        GivenUp
    }

    /// <summary>
    /// The outcome of sending one queued event: its status, the server's result when it was sent,
    /// and the exception when it failed.
    /// </summary>
    public class QueuedEventResult
    {
        public QueuedEventResultStatus Status { get; }

        public object Result { get; }

        public System.Exception Exception { get; }

        public QueuedEventResult(QueuedEventResultStatus status, object result = null, System.Exception exception = null)
        {
            Status = status;
            Result = result;
            Exception = exception;
        }
    }
}
