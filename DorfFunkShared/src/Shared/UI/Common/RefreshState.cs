/*
 * Tracks three kinds of refresh activity: nested batches, one load and one network request. From
 * them it works out whether a spinner should show and whether a caller should skip starting
 * another refresh. Callers pair BeginRefreshAsync and EndRefreshAsync with the same RefreshType,
 * and these calls and ResetAsync run one at a time under a semaphore. Loading is recorded twice: a
 * flag set at once under the lock, and the bindable IsLoading, which is set on the main thread.
 * Request changes also show or hide the network activity indicator through a messaging manager.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.Util;

using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.Common
{
    public sealed class RefreshState : PropertyChangedViewModelBase, IDisposable
    {
        /// <summary>
        /// One-slot semaphore that serializes Begin, End and Reset, so their state changes never
        /// interleave across awaits.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);
        private bool _isDisposed;
        /// <summary>
        /// Set synchronously by SetLoadingAsync, before the main-thread update of _isLoading.
        /// IsAlreadyRefreshing and the End logic therefore see the requested loading state while
        /// IsLoading may still lag.
        /// </summary>
        private bool _isAlreadyLoading;
        private bool _isLoading;
        private bool _isRequesting;
        /// <summary>
        /// Depth of currently open batches. Zero means no batch. It also sets the width of the log
        /// indentation.
        /// </summary>
        private int _batchLevel;
        private const int IndentSpaces = 2;

        #region Dispose
        /// <summary>
        /// The _isDisposed flag turns repeated calls into no-ops, so the semaphore is disposed at
        /// most once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    _lock.Dispose();
                }

                _isDisposed = true;
            }
        }

        #region Implementation of IDisposable
        public void Dispose()
        {
            Dispose(disposing: true);
        }
        #endregion
        #endregion

        #region Properties

        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }

            // Only SetLoadingAsync calls this setter, through the main thread. It also notifies
            // IsRefreshing because that value is derived from IsLoading.
            private set
            {
                if (value != _isLoading)
                {
                    Logger.Info($"{Indent}{nameof(IsLoading)} = {value}");
                    _isLoading = value;
                    OnPropertyChanged(nameof(IsLoading));
                    OnPropertyChanged(nameof(IsRefreshing));
                }
            }
        }

        public bool IsRequesting
        {
            get
            {
                return _isRequesting;
            }

            private set
            {
                if (value != _isRequesting)
                {
                    Logger.Info($"{Indent}{nameof(IsRequesting)} = {value}");
                    _isRequesting = value;
                    OnPropertyChanged(nameof(IsRequesting));
                    OnPropertyChanged(nameof(IsRefreshing));
                }
            }
        }

        private int BatchLevel
        {
            get
            {
                return _batchLevel;
            }

            // Raises IsRefreshing only when the level crosses between zero and positive. For
            // example, going from 1 to 2 logs but notifies nothing, while going from 1 to 0
            // notifies.
            set
            {
                if (value != _batchLevel)
                {
                    Logger.Info($"{Indent}{nameof(BatchLevel)} = {value}");
                    bool oldInBatch = InBatch(_batchLevel);
                    bool newInBatch = InBatch(value);
                    _batchLevel = value;
                    if (oldInBatch != newInBatch)
                    {
                        OnPropertyChanged(nameof(IsRefreshing));
                    }
                }
            }
        }

        private bool IsInBatch => InBatch(BatchLevel);

        /// <summary>
        /// Lets callers decide whether to start a new refresh. Unlike IsRefreshing, it includes the
        /// early loading flag and does not depend on the platform.
        /// </summary>
        public bool IsAlreadyRefreshing => IsLoading || _isAlreadyLoading || IsRequesting || IsInBatch;

        public bool IsRefreshing
        {
            get
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    // On iOS, no spinner
                    return false;
                }

                return IsLoading || IsRequesting || IsInBatch;
            }
        }

        /// <summary>
        /// For example, batch level 2 gives a four-space prefix in log lines.
        /// </summary>
        private string Indent => new string(' ', BatchLevel * IndentSpaces);
        #endregion

        private static bool InBatch(int batchLevel)
        {
            return batchLevel > 0;
        }

        /// <summary>
        /// The flag changes on the calling thread right away, while the bindable property changes
        /// later on the main thread. The returned task completes after that main-thread update.
        /// </summary>
        private Task SetLoadingAsync(bool loading)
        {
            _isAlreadyLoading = loading;

            return DeviceUtils.InvokeOnMainThreadAsync(() =>
            {
                this.IsLoading = loading;
            });
        }

        /// <summary>
        /// Unlike loading, this updates IsRequesting directly on the calling thread and raises the
        /// indicator message each time it is called.
        /// </summary>
        private void SetRequesting(bool requesting)
        {
            IsRequesting = requesting;
            if (requesting)
            {
                NetworkActivityMessagingCenterManager.Instance.SendShowNetworkActivityIndicatorMessage();
            }
            else
            {
                NetworkActivityMessagingCenterManager.Instance.SendHideNetworkActivityIndicatorMessage();
            }
        }

        /// <summary>
        /// Batch increments the depth on every call, so batches nest. Load and Request are single
        /// flags: a second Begin while one is set only logs a warning, and one End will clear it.
        /// </summary>
        public async Task BeginRefreshAsync(RefreshType type, [CallerMemberName] string callerName = null)
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                Logger.Debug($"{Indent}Begin {type} ({callerName})");
                Task loadingTask = null;

                if (type == RefreshType.Batch)
                {
                    BatchLevel++;
                    Logger.Info($"{Indent}Begin batch {BatchLevel}");
                }
                else if (type == RefreshType.Load)
                {
                    if (!_isAlreadyLoading)
                    {
                        loadingTask = SetLoadingAsync(loading: true);
                    }
                    else
                    {
                        Logger.Warn(Indent + "Already loading");
                    }
                }
                else if (type == RefreshType.Request)
                {
                    if (!IsRequesting)
                    {
                        SetRequesting(requesting: true);
                    }
                    else
                    {
                        Logger.Warn(Indent + "Already requesting");
                    }
                }

                // Awaiting inside the try keeps the lock held until IsLoading is set on the main
                // thread, so the next Begin or End sees settled state.
                if (loadingTask != null)
                {
                    await loadingTask.ConfigureAwait(false);
                }
            }
            finally
            {
                _lock.Release();
            }
        }

        public async Task EndRefreshAsync(RefreshType type, [CallerMemberName] string callerName = null)
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            try
            {
                Logger.Debug($"{Indent}End {type} ({callerName})");
                Task loadingTask = null;

                if (type == RefreshType.Batch)
                {
                    if (IsInBatch)
                    {
                        Logger.Info($"{Indent}End batch {BatchLevel}");

                        BatchLevel--;

                        // When the outermost batch closes, any load or request that is still
                        // active is shut down here.
                        if (!IsInBatch)
                        {
                            if (_isAlreadyLoading)
                            {
                                Logger.Warn(Indent + "Last refresh batch ended but still loading");
                                loadingTask = SetLoadingAsync(loading: false);
                            }

                            // IsInBatch is now false, so this is true only for an active load or
                            // request. It is always false on iOS, where this request cleanup is
                            // skipped.
                            if (IsRefreshing)
                            {
                                Logger.Warn(Indent + "Last refresh batch ended but still refreshing");
                                SetRequesting(requesting: false);
                            }
                        }
                    }
                    else
                    {
                        // An unmatched End leaves the level at zero, so it never goes negative.
                        Logger.Warn(Indent + "More refresh batches ended than opened");
                    }
                }
                else if (type == RefreshType.Load)
                {
                    if (_isAlreadyLoading)
                    {
                        // Inside a batch, ending a load keeps loading on; the outermost batch end
                        // turns it off.
                        if (!IsInBatch)
                        {
                            loadingTask = SetLoadingAsync(loading: false);
                        }
                    }
                    else
                    {
                        Logger.Warn(Indent + "Currently not loading");
                    }
                }
                else if (type == RefreshType.Request)
                {
                    if (IsRequesting)
                    {
                        SetRequesting(requesting: false);
                    }
                    else
                    {
                        Logger.Warn(Indent + "Currently not requesting");
                    }
                }

                if (loadingTask != null)
                {
                    await loadingTask.ConfigureAwait(false);
                }
            }
            finally
            {
                _lock.Release();
            }
        }

        /// <summary>
        /// Clears every state in one step regardless of nesting depth, for example after an error.
        /// </summary>
        public async Task ResetAsync()
        {
            await _lock.WaitAsync().ConfigureAwait(false);
            Logger.Debug(Indent + "Reset");
            try
            {
                // Going from a positive level straight to zero raises a single IsRefreshing
                // notification.
                BatchLevel = 0;
                SetRequesting(requesting: false);
                await SetLoadingAsync(loading: false).ConfigureAwait(false);
            }
            finally
            {
                _lock.Release();
            }
        }
    }
}
