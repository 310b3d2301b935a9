using System;

namespace RENLAVO.PlatformComponents.RestEventQueueing
{
    /// <summary>
    /// Told by the <see cref="IEventQueue"/> what became of the queued events of the types it
    /// registered for.
    /// </summary>
    public interface IQueueStatusListener
    {
        /// <summary>
        /// The event was sent; <paramref name="confirmationObject"/> is what its ProcessAsync returned.
        /// </summary>
        void DequeueSuccessful(IQueueableEvent requestObject, object confirmationObject);

        /// <summary>
        /// The event failed and was given up (not retried any more).
        /// </summary>
        void DequeueFailed(IQueueableEvent requestObject, Exception exception);
    }
}
