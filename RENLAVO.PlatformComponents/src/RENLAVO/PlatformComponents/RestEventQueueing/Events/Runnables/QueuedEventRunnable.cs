using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using IO.Swagger.Client;
using Plugin.Connectivity;
using RENLAVO.PlatformComponents.RestEventQueueing.Model;

namespace RENLAVO.PlatformComponents.RestEventQueueing.Events.Runnables
{
    /// <summary>
    /// One attempt to send one queued event: its temporary ids are switched to the real ones, it is
    /// processed, and a failure is sorted into "wait for the connection", "try again" or "give up".
    /// </summary>
    public class QueuedEventRunnable
    {
        private readonly IQueueableEvent _event;
        private readonly IRealIdResolver _realIdResolver;
        private readonly int _maxRetries;

        public QueuedEventRunnable(IQueueableEvent queueableEvent, IRealIdResolver realIdResolver, int maxRetries)
        {
            _event = queueableEvent;
            _realIdResolver = realIdResolver;
            _maxRetries = maxRetries;
        }

        public async Task<QueuedEventResult> RunAsync()
        {
            if (_event == null)
            {
                return new QueuedEventResult(QueuedEventResultStatus.GivenUp,
                    exception: new InvalidOperationException("The queued event could not be read"));
            }

            try
            {
                _event.UpdateIdsForDependingEntities(_realIdResolver);
                var result = await _event.ProcessAsync().ConfigureAwait(false);
                return new QueuedEventResult(QueuedEventResultStatus.Sent, result);
            }
            catch (Exception e)
            {
                if (IsConnectionFailure(e))
                {
                    // Nothing reached the server: the event keeps its place and its retries.
                    Logger.Info("[QueuedEventRunnable] no connection while sending " + _event.GetType().Name + ": " + e.Message);
                    return new QueuedEventResult(QueuedEventResultStatus.Postponed, exception: e);
                }

                if (_event.ShouldRetry() && _event.Retries < _maxRetries)
                {
                    _event.Retries++;
                    Logger.Warn("[QueuedEventRunnable] sending " + _event.GetType().Name + " failed, retry " + _event.Retries + " of " + _maxRetries + ": " + e.Message, e);
                    return new QueuedEventResult(QueuedEventResultStatus.Retry, exception: e);
                }

                Logger.Error("[QueuedEventRunnable] sending " + _event.GetType().Name + " failed, giving up: " + e.Message, e);
                return new QueuedEventResult(QueuedEventResultStatus.GivenUp, exception: e);
            }
        }

        /// <summary>
        /// The device went offline, or the request got no answer at all (status 0 from the client,
        /// a network exception without a response, a timeout).
        /// </summary>
        private static bool IsConnectionFailure(Exception e)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                return true;
            }

            for (var inner = e; inner != null; inner = inner.InnerException)
            {
                if (inner is ApiException apiException && apiException.ErrorCode == 0) return true;
                // An exception that carries the server's answer (a status code) is not one.
                if (inner is HttpRequestException httpException && httpException.StatusCode == null) return true;
                if (inner is WebException webException && webException.Response == null) return true;
                if (inner is TimeoutException || inner is TaskCanceledException || inner is IOException) return true;
            }
            return false;
        }
    }
}
