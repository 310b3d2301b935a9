using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;

namespace RENLAVO.PlatformComponents.Service.Base
{
    /// <summary>
    /// Base of the services of the service architecture. Every public operation runs through
    /// RunAsync or RunRefreshAsync: these raise OnActivity at its begin and end, and turn an
    /// exception into OnError (with the details the context's extractor finds) instead of letting
    /// it reach the page; a read then answers with its fallback value.
    /// </summary>
    public abstract class ServiceBase : IService
    {
        public event EventHandler<ActivityEventArgs> OnActivity;

        public event EventHandler<ErrorEventArgs> OnError;

        /// <summary>
        /// Finds the details of an error; set by services that have a context.
        /// </summary>
        protected IExceptionDetailsExtractor ExceptionDetailsExtractor { get; set; } = new SpringExceptionDetailsExtractor();

        /// <summary>
        /// Runs the operation; an exception is reported through OnError and swallowed.
        /// </summary>
        protected async Task RunAsync(Func<Task> operation, ActivityType activityType = ActivityType.Unspecified,
            [CallerMemberName] string methodName = null)
        {
            NotifyActivity(activityType, methodName, true);
            try
            {
                await operation().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                NotifyError(activityType, methodName, e);
            }
            finally
            {
                NotifyActivity(activityType, methodName, false);
            }
        }

        /// <summary>
        /// Runs the operation and returns its result; on an exception, reported through OnError,
        /// the fallback's value.
        /// </summary>
        protected async Task<T> RunAsync<T>(Func<Task<T>> operation, Func<T> fallback,
            ActivityType activityType = ActivityType.Unspecified, [CallerMemberName] string methodName = null)
        {
            NotifyActivity(activityType, methodName, true);
            try
            {
                return await operation().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                NotifyError(activityType, methodName, e);
                return fallback != null ? fallback() : default(T);
            }
            finally
            {
                NotifyActivity(activityType, methodName, false);
            }
        }

        /// <summary>
        /// The synchronous RunAsync: runs the operation and returns its result; on an exception,
        /// reported through OnError, the fallback's value.
        /// </summary>
        protected T Run<T>(Func<T> operation, Func<T> fallback, ActivityType activityType = ActivityType.Unspecified,
            [CallerMemberName] string methodName = null)
        {
            NotifyActivity(activityType, methodName, true);
            try
            {
                return operation();
            }
            catch (Exception e)
            {
                NotifyError(activityType, methodName, e);
                return fallback != null ? fallback() : default(T);
            }
            finally
            {
                NotifyActivity(activityType, methodName, false);
            }
        }

        /// <summary>
        /// Reports an exception that reached the service outside RunAsync (for example a failed
        /// queued request) through OnError.
        /// </summary>
        protected void HandleException(Exception exception, ActivityType activityType = ActivityType.Unspecified,
            [CallerMemberName] string methodName = null)
        {
            NotifyError(activityType, methodName, exception);
        }

        /// <summary>
        /// Runs a refresh under the lock of the name: while a refresh of the same name runs, a
        /// second one is skipped. Errors go to OnError.
        /// </summary>
        protected async Task RunRefreshAsync(Func<Task> refresh, Locks locks, string lockName = "",
            [CallerMemberName] string methodName = null)
        {
            if (locks != null && !locks.Lock(lockName))
            {
                Logger.Debug($"[{GetType().Name}.{methodName}] already running, skipped");
                return;
            }

            try
            {
                await RunAsync(refresh, ActivityType.Refreshing, methodName).ConfigureAwait(false);
            }
            finally
            {
                locks?.Unlock(lockName);
            }
        }

        /// <summary>
        /// Raises the event when it has listeners, building the arguments only then; an exception
        /// of a listener is logged, not passed on.
        /// </summary>
        protected void InvokeEventFailsafe<T>(EventHandler<T> handler, Func<T> createArgs)
        {
            if (handler == null)
            {
                return;
            }

            try
            {
                handler(this, createArgs());
            }
            catch (Exception e)
            {
                Logger.Error($"[{GetType().Name}] an event listener failed: {e.Message}", e);
            }
        }

        private void NotifyActivity(ActivityType activityType, string methodName, bool isBegin)
        {
            InvokeEventFailsafe(OnActivity, () => new ActivityEventArgs(activityType, methodName ?? "Unknown", isBegin));
        }

        private void NotifyError(ActivityType activityType, string methodName, Exception exception)
        {
            Logger.Error($"[{GetType().Name}.{methodName}] {exception.Message}", exception);
            object details = null;
            ExceptionDetailsExtractor?.TryExtractDetails(exception, out details);
            InvokeEventFailsafe(OnError, () => new ErrorEventArgs(activityType, methodName ?? "Unknown", exception, details));
        }
    }
}
