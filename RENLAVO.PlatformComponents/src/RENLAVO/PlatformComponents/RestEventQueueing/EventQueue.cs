using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.RestEventQueueing.Events.Runnables;
using RENLAVO.PlatformComponents.RestEventQueueing.Model;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;

namespace RENLAVO.PlatformComponents.RestEventQueueing
{
    /// <summary>
    /// The offline event queue. Queued events are stored in the database as <see cref="QueuedEvent"/>
    /// (numbered in the order they were queued) and sent one after the other, oldest first, while
    /// there is a connection. Before an event is sent its temporary ids are switched to the real ids
    /// (<see cref="TemporaryIdManager"/>), so an event may refer to an entity whose creating event
    /// was queued before it.
    /// <para>
    /// A failed send is sorted out by <see cref="QueuedEventRunnable"/>: when there was no connection
    /// the event keeps its place and the queue waits for the connection (or tries again after
    /// <see cref="RetryBaseDelay"/>); when the event wants a retry (<see cref="IQueueableEvent.ShouldRetry"/>)
    /// it stays at the head and is tried again after a growing delay, up to <see cref="MaxRetries"/>
    /// times; otherwise it is given up: its error handler is called, its offline data removed and it
    /// leaves the queue, and the queue goes on with the next event. A sent event's offline data is
    /// removed too: the server's data (under the real id) takes its place.
    /// </para>
    /// The queue starts sending when it starts (for events stored by an earlier run), when an
    /// event is queued, when the connection comes back (CrossConnectivity.ConnectivityChanged) and
    /// when <see cref="ProcessQueueAsync"/> is called.
    /// </summary>
    public class EventQueue : BaseService, IEventQueue
    {
        /// <summary>
        /// How often an event that wants a retry is tried again before it is given up.
        /// </summary>
        public const int MaxRetries = 5;

        private static EventQueue _instance;

        public static EventQueue Instance => _instance ?? (_instance = new EventQueue());

        /// <summary>
        /// Switches the temporary ids of an event to the real ones before it is sent.
        /// </summary>
        private static IRealIdResolver _realIdResolver = TemporaryIdManager.Instance;

        /// <summary>
        /// Sets the resolver the queue hands to every event before sending it (the app's IoC
        /// gives its IRealIdResolver); without a call, TemporaryIdManager.Instance.
        /// </summary>
        public static void Initialize(IRealIdResolver realIdResolver)
        {
            _realIdResolver = realIdResolver ?? throw new ArgumentNullException(nameof(realIdResolver));
        }

        /// <summary>
        /// The wait before the first retry; it doubles with every further retry, up to
        /// <see cref="MaxRetryDelay"/>.
        /// </summary>
        public TimeSpan RetryBaseDelay { get; set; } = TimeSpan.FromSeconds(2);

        public TimeSpan MaxRetryDelay { get; set; } = TimeSpan.FromMinutes(1);

        /// <summary>
        /// Held while an event is being sent, so sends happen one at a time and in order.
        /// </summary>
        private readonly SemaphoreSlim _sendLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Guards numbering new queued events.
        /// </summary>
        private readonly object _storeLock = new object();

        private readonly Dictionary<Type, List<IQueueStatusListener>> _listeners = new Dictionary<Type, List<IQueueStatusListener>>();

        /// <summary>
        /// 1 when a pass over the queue was asked for and has not started yet.
        /// </summary>
        private int _runRequested;

        /// <summary>
        /// 1 while a delayed retry is scheduled.
        /// </summary>
        private int _retryScheduled;

        private EventQueue()
        {
            CrossConnectivity.Current.ConnectivityChanged += OnConnectivityChanged;
            if (CrossConnectivity.Current.IsConnected)
            {
                StartProcessing();
            }
        }

        #region IEventQueue

        public int Count => BaseDBInstance.RealmInstance.All<QueuedEvent>().Count();

        public async Task<object> QueueEventAsync(IQueueableEvent queueableEvent)
        {
            if (queueableEvent == null) throw new ArgumentNullException(nameof(queueableEvent));

            await _sendLock.WaitAsync().ConfigureAwait(false);
            try
            {
                // Only when nothing is waiting may the event overtake the queue and go out at once.
                if (CrossConnectivity.Current.IsConnected && Count == 0)
                {
                    var result = await new QueuedEventRunnable(queueableEvent, _realIdResolver, MaxRetries)
                        .RunAsync().ConfigureAwait(false);
                    switch (result.Status)
                    {
                        case QueuedEventResultStatus.Sent:
                            NotifyDequeueSuccessful(queueableEvent, result.Result);
                            return result.Result;
                        case QueuedEventResultStatus.GivenUp:
                            await HandleErrorSafelyAsync(queueableEvent, result.Exception).ConfigureAwait(false);
                            NotifyDequeueFailed(queueableEvent, result.Exception);
                            // The caller sees the failure as if it had sent the request itself.
                            ExceptionDispatchInfo.Capture(result.Exception).Throw();
                            break;
                        default:
                            // Postponed or Retry: the event goes into the queue below.
                            Logger.Debug("[EventQueue.QueueEvent] " + queueableEvent.GetType().Name + " could not be sent now, queueing it");
                            break;
                    }
                }
            }
            finally
            {
                _sendLock.Release();
            }

            return await EnqueueAsync(queueableEvent).ConfigureAwait(false);
        }

        public Task<object> ForceQueueEventAsync(IQueueableEvent queueableEvent)
        {
            if (queueableEvent == null) throw new ArgumentNullException(nameof(queueableEvent));

            return EnqueueAsync(queueableEvent);
        }

        public async Task ProcessQueueAsync()
        {
            Interlocked.Exchange(ref _runRequested, 1);
            while (true)
            {
                // A pass already running takes the request over.
                if (!await _sendLock.WaitAsync(0).ConfigureAwait(false))
                {
                    return;
                }
                try
                {
                    while (Interlocked.Exchange(ref _runRequested, 0) == 1)
                    {
                        await SendWaitingEventsAsync().ConfigureAwait(false);
                    }
                }
                finally
                {
                    _sendLock.Release();
                }
                // A request that came in while the lock was being released would be lost otherwise.
                if (Volatile.Read(ref _runRequested) == 0)
                {
                    return;
                }
            }
        }

        public void RegisterQueueStatusListener(Type eventType, IQueueStatusListener listener)
        {
            if (eventType == null) throw new ArgumentNullException(nameof(eventType));
            if (listener == null) throw new ArgumentNullException(nameof(listener));

            lock (_listeners)
            {
                if (!_listeners.TryGetValue(eventType, out var list))
                {
                    _listeners[eventType] = list = new List<IQueueStatusListener>();
                }
                if (!list.Contains(listener))
                {
                    list.Add(listener);
                }
            }
        }

        public void UnregisterQueueStatusListener(Type eventType, IQueueStatusListener listener)
        {
            if (eventType == null || listener == null) return;

            lock (_listeners)
            {
                if (_listeners.TryGetValue(eventType, out var list))
                {
                    list.Remove(listener);
                    if (list.Count == 0)
                    {
                        _listeners.Remove(eventType);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// The waiting events, oldest first (without the ones that could not be read).
        /// </summary>
        public List<IQueueableEvent> GetQueuedEvents()
        {
            return BaseDBInstance.RealmInstance.All<QueuedEvent>().ToList()
                .OrderBy(q => q.ID).Select(q => q.Event).Where(e => e != null).ToList();
        }

        /// <summary>
        /// Drops every waiting event without sending it (e.g. on logout); their offline data stays.
        /// </summary>
        public void Clear()
        {
            var realm = BaseDBInstance.RealmInstance;
            lock (_storeLock)
            {
                realm.Write(() => realm.RemoveAll<QueuedEvent>());
            }
        }

        #region queueing

        /// <summary>
        /// Creates the event's offline data, stores the event behind the waiting ones and starts a
        /// pass when there is a connection. The event is stored after its offline data was created,
        /// so what that sets on the event (e.g. its temporary id) is stored with it.
        /// </summary>
        private async Task<object> EnqueueAsync(IQueueableEvent queueableEvent)
        {
            object offlineData = null;
            try
            {
                offlineData = await queueableEvent.CreateOfflineDataAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // The request itself still goes to the server; only the local preview is missing.
                Logger.Error("[EventQueue.Enqueue] creating offline data for " + queueableEvent.GetType().Name + " failed: " + e.Message, e);
            }

            var queued = Store(queueableEvent);
            Logger.Debug("[EventQueue.Enqueue] queued " + queueableEvent.GetType().Name + " as #" + queued.ID);

            if (CrossConnectivity.Current.IsConnected)
            {
                StartProcessing();
            }

            return offlineData;
        }

        private QueuedEvent Store(IQueueableEvent queueableEvent)
        {
            var realm = BaseDBInstance.RealmInstance;
            QueuedEvent queued = null;
            lock (_storeLock)
            {
                realm.Write(() =>
                {
                    var nextId = realm.All<QueuedEvent>().ToList().Select(q => q.ID).DefaultIfEmpty(0).Max() + 1;
                    queued = realm.Add(new QueuedEvent(queueableEvent) { ID = nextId });
                });
            }
            return queued;
        }

        private void Remove(QueuedEvent queued)
        {
            var realm = BaseDBInstance.RealmInstance;
            lock (_storeLock)
            {
                realm.Write(() => realm.Remove(queued));
            }
        }

        #endregion

        #region sending

        private void OnConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.IsConnected)
            {
                Logger.Debug("[EventQueue] connection is back, sending waiting events");
                StartProcessing();
            }
        }

        /// <summary>
        /// Starts a pass in the background.
        /// </summary>
        private void StartProcessing()
        {
            Task.Run(async () =>
            {
                try
                {
                    await ProcessQueueAsync().ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    Logger.Error("[EventQueue] processing the queue failed: " + e.Message, e);
                }
            });
        }

        /// <summary>
        /// Starts a pass after the given delay, unless one is scheduled already.
        /// </summary>
        private void ScheduleRetry(TimeSpan delay)
        {
            if (Interlocked.Exchange(ref _retryScheduled, 1) == 1)
            {
                return;
            }
            Task.Run(async () =>
            {
                await Task.Delay(delay).ConfigureAwait(false);
                Interlocked.Exchange(ref _retryScheduled, 0);
                StartProcessing();
            });
        }

        private TimeSpan RetryDelayFor(int retries)
        {
            var factor = Math.Pow(2, Math.Max(0, retries - 1));
            var delay = TimeSpan.FromMilliseconds(RetryBaseDelay.TotalMilliseconds * factor);
            return delay < MaxRetryDelay ? delay : MaxRetryDelay;
        }

        /// <summary>
        /// Sends the waiting events oldest first while there is a connection; called with the send
        /// lock held.
        /// </summary>
        private async Task SendWaitingEventsAsync()
        {
            while (CrossConnectivity.Current.IsConnected)
            {
                var queued = BaseDBInstance.RealmInstance.All<QueuedEvent>().ToList().OrderBy(q => q.ID).FirstOrDefault();
                if (queued == null)
                {
                    return;
                }

                var queueableEvent = queued.Event;
                var result = await new QueuedEventRunnable(queueableEvent, _realIdResolver, MaxRetries)
                    .RunAsync().ConfigureAwait(false);

                switch (result.Status)
                {
                    case QueuedEventResultStatus.Sent:
                        Remove(queued);
                        Logger.Debug("[EventQueue] sent #" + queued.ID + " " + queueableEvent.GetType().Name);
                        // The server's data has come in: the local stand-in (e.g. a post under a
                        // temporary id, now mapped to its real id) goes.
                        await RemoveOfflineDataSafelyAsync(queueableEvent).ConfigureAwait(false);
                        NotifyDequeueSuccessful(queueableEvent, result.Result);
                        break;

                    case QueuedEventResultStatus.Postponed:
                        // The connection event restarts the queue; should the device still count
                        // as connected, it is tried again later.
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            ScheduleRetry(RetryBaseDelay);
                        }
                        return;

                    case QueuedEventResultStatus.Retry:
                        // Store the raised retry count with the event; it stays at the head, so the
                        // events behind it (which may depend on it) wait too.
                        var realm = BaseDBInstance.RealmInstance;
                        realm.Write(() => queued.Event = queueableEvent);
                        ScheduleRetry(RetryDelayFor(queueableEvent.Retries));
                        return;

                    case QueuedEventResultStatus.GivenUp:
                        Remove(queued);
                        if (queueableEvent == null)
                        {
                            Logger.Error("[EventQueue] dropped #" + queued.ID + " of type " + queued.EventType + ": it could not be read");
                            break;
                        }
                        await HandleErrorSafelyAsync(queueableEvent, result.Exception).ConfigureAwait(false);
                        await RemoveOfflineDataSafelyAsync(queueableEvent).ConfigureAwait(false);
                        NotifyDequeueFailed(queueableEvent, result.Exception);
                        break;
                }
            }
        }

        private static async Task RemoveOfflineDataSafelyAsync(IQueueableEvent queueableEvent)
        {
            try
            {
                await queueableEvent.RemoveOfflineDataAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Logger.Error("[EventQueue] removing offline data of " + queueableEvent.GetType().Name + " failed: " + e.Message, e);
            }
        }

        /// <summary>
        /// Hands the server's error (decoded from the exception) to the event.
        /// </summary>
        private async Task HandleErrorSafelyAsync(IQueueableEvent queueableEvent, Exception exception)
        {
            try
            {
                ErrorResponse error = exception is DDRequestException requestException
                    ? requestException.Error
                    : decodeException(exception);
                await queueableEvent.HandleErrorAsync(error).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Logger.Error("[EventQueue] error handler of " + queueableEvent.GetType().Name + " failed: " + e.Message, e);
            }
        }

        #endregion

        #region listeners

        private List<IQueueStatusListener> ListenersFor(IQueueableEvent queueableEvent)
        {
            var type = queueableEvent.GetType();
            lock (_listeners)
            {
                return _listeners.Where(pair => pair.Key.IsAssignableFrom(type))
                    .SelectMany(pair => pair.Value).Distinct().ToList();
            }
        }

        private void NotifyDequeueSuccessful(IQueueableEvent queueableEvent, object confirmation)
        {
            foreach (var listener in ListenersFor(queueableEvent))
            {
                try
                {
                    listener.DequeueSuccessful(queueableEvent, confirmation);
                }
                catch (Exception e)
                {
                    Logger.Error("[EventQueue] listener failed on DequeueSuccessful: " + e.Message, e);
                }
            }
        }

        private void NotifyDequeueFailed(IQueueableEvent queueableEvent, Exception exception)
        {
            foreach (var listener in ListenersFor(queueableEvent))
            {
                try
                {
                    listener.DequeueFailed(queueableEvent, exception);
                }
                catch (Exception e)
                {
                    Logger.Error("[EventQueue] listener failed on DequeueFailed: " + e.Message, e);
                }
            }
        }

        #endregion
    }
}
