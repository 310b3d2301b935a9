using System;

namespace RENLAVO.Xam.BaseUI.LoadingIndicator
{
    /// <summary>
    /// Raised by TimeoutActivityIndicator when its timeout ran out before it was stopped.
    /// </summary>
    public class ActivityIndicatorTimeoutEventArgs : EventArgs
    {
    }
}
