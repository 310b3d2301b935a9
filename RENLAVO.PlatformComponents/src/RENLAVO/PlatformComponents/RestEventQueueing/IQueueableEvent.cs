using System;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;

namespace RENLAVO.PlatformComponents.RestEventQueueing
{
    /// <summary>
    /// A request that is put into the offline event queue: it is stored (serialized to Json in a
    /// <see cref="Events.QueuedEvent"/>), may create offline data at once, and is sent to the
    /// server when the queue processes it.
    /// </summary>
    public interface IQueueableEvent
    {
        /// <summary>
        /// Identifies the entity the event is about, or null when it has none.
        /// </summary>
        string Identifier { get; }

        /// <summary>
        /// How often processing the event has been tried again.
        /// </summary>
        int Retries { get; set; }

        /// <summary>
        /// Sends the request to the server and returns its result (of <see cref="GetReturnType"/>).
        /// </summary>
        Task<object> ProcessAsync();

        /// <summary>
        /// Creates the local data the event stands for before it has been processed, and returns it.
        /// </summary>
        Task<object> CreateOfflineDataAsync();

        /// <summary>
        /// Removes the local data created by <see cref="CreateOfflineDataAsync"/>.
        /// </summary>
        Task RemoveOfflineDataAsync();

        /// <summary>
        /// The type of the object <see cref="ProcessAsync"/> returns.
        /// </summary>
        Type GetReturnType();

        /// <summary>
        /// The event serialized to Json.
        /// </summary>
        string ToJson();

        /// <summary>
        /// Whether a failed event should be tried again.
        /// </summary>
        bool ShouldRetry();

        /// <summary>
        /// Handles the server's error response for this event.
        /// </summary>
        Task HandleErrorAsync(ErrorResponse error);

        /// <summary>
        /// Replaces temporary ids of entities this event depends on with their real ids.
        /// </summary>
        void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver);
    }
}
