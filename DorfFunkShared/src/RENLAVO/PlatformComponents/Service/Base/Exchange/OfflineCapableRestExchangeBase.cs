using System;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.Service.Base.Util;

namespace RENLAVO.PlatformComponents.Service.Base.Exchange
{
    /// <summary>
    /// An exchange whose requests may go through the event queue: SendRequestAsync queues the
    /// request (it is sent when the phone is online), and the queue reports each delivered or
    /// failed request of a registered type to DequeueSuccessful / DequeueFailed.
    /// </summary>
    public abstract class OfflineCapableRestExchangeBase : RestExchangeBase, IQueueStatusListener
    {
        protected OfflineCapableRestExchangeBase(IRestExchangeContext context, IEventQueue eventQueue)
            : base(context)
        {
            Check.ArgumentIsNotNull(eventQueue, nameof(eventQueue));
            EventQueue = eventQueue;
        }

        protected IEventQueue EventQueue { get; }

        /// <summary>
        /// Queues the request; the result arrives later through DequeueSuccessful or DequeueFailed.
        /// </summary>
        protected async Task SendRequestAsync(IQueueableEvent request)
        {
            Check.ArgumentIsNotNull(request, nameof(request));
            await EventQueue.QueueEventAsync(request).ConfigureAwait(false);
        }

        protected void RegisterQueueStatusListener(Type eventType)
        {
            EventQueue.RegisterQueueStatusListener(eventType, this);
        }

        protected void UnregisterQueueStatusListener(Type eventType)
        {
            EventQueue.UnregisterQueueStatusListener(eventType, this);
        }

        /// <summary>
        /// A delivered request that the exchange does not handle itself: logged.
        /// </summary>
        public virtual void DequeueSuccessful(IQueueableEvent requestObject, object confirmationObject)
        {
            Logger.Debug($"[{GetType().Name}] delivered: {requestObject?.GetType().Name}");
        }

        /// <summary>
        /// A failed request that the exchange does not handle itself: logged.
        /// </summary>
        public virtual void DequeueFailed(IQueueableEvent requestObject, Exception exception)
        {
            Logger.Error($"[{GetType().Name}] failed: {requestObject?.GetType().Name}: {exception?.Message}", exception);
        }
    }
}
