/*
 * Base view model that owns a RefreshState and releases it through the dispose pattern, guarded so
 * repeated Dispose calls do nothing.
 */
using System;

namespace DorfFunkShared.Shared.UI.Common
{
  public abstract class RefreshableViewModelBase : PropertyChangedViewModelBase, IDisposable
  {
    #region Private memebers

    private bool _isDisposed;

    #endregion

    #region Dispose pattern

    protected virtual void Dispose(bool disposing)
    {
      if (!_isDisposed)
      {
        if (disposing)
          RefreshState.Dispose();

        // After disposal RefreshState reads null, so callers must not use it afterwards.
        RefreshState = null;

        _isDisposed = true;
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion

    public RefreshState RefreshState { get; private set; } = new RefreshState();
  }
}
