using System;
using System.Threading.Tasks;

namespace RENLAVO.PlatformComponents.RestEventQueueing
{
    /// <summary>
    /// The offline event queue: requests (<see cref="IQueueableEvent"/>) are stored and sent to the
    /// server in the order they were queued, as soon as there is a connection.
    /// </summary>
    public interface IEventQueue
    {
        /// <summary>
        /// Sends the event at once when there is a connection and nothing is waiting in the queue,
        /// and returns the server's result. Otherwise (offline, events waiting, or a failed send the
        /// event wants to retry) the event is queued and the offline data it creates is returned.
        /// </summary>
        Task<object> QueueEventAsync(IQueueableEvent queueableEvent);

        /// <summary>
        /// Always queues the event: creates its offline data, stores it behind the waiting events and
        /// returns the offline data; the event is sent in the background when its turn comes.
        /// </summary>
        Task<object> ForceQueueEventAsync(IQueueableEvent queueableEvent);

        /// <summary>
        /// Sends the waiting events in order while there is a connection.
        /// </summary>
        Task ProcessQueueAsync();

        /// <summary>
        /// The number of events waiting in the queue.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Registers a listener told about every event of the given type (or a subtype) that the
        /// queue sent or gave up.
        /// </summary>
        void RegisterQueueStatusListener(Type eventType, IQueueStatusListener listener);

        /// <summary>
        /// Removes a listener registered with <see cref="RegisterQueueStatusListener"/>.
        /// </summary>
        void UnregisterQueueStatusListener(Type eventType, IQueueStatusListener listener);
    }
}
