// Stand-in for the Plugin.Connectivity package (not served here). Off a phone there is no network
// state to watch: the stand-in reports connected until a test sets IsConnected, and setting it to
// a new value raises ConnectivityChanged as the phone would: Android reports the change on the
// app's main thread, so a handler added there (on a thread with a synchronization context, the
// main loop's) is called there; others are called at once.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Plugin.Connectivity.Abstractions
{
    /// <summary>
    /// Sent when the connection comes or goes.
    /// </summary>
    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }

    public delegate void ConnectivityChangedEventHandler(object sender, ConnectivityChangedEventArgs e);

    public interface IConnectivity : IDisposable
    {
        bool IsConnected { get; }

        event ConnectivityChangedEventHandler ConnectivityChanged;
    }
}

namespace Plugin.Connectivity
{
    using Plugin.Connectivity.Abstractions;

    /// <summary>
    /// Entry point, as in the package.
    /// </summary>
    public static class CrossConnectivity
    {
        private static readonly Lazy<ConnectivityImplementation> implementation =
            new Lazy<ConnectivityImplementation>(() => new ConnectivityImplementation());

        public static bool IsSupported => true;

        public static ConnectivityImplementation Current => implementation.Value;
    }

    /// <summary>
    /// The connection state; settable so a test can take the app offline and back.
    /// </summary>
    public class ConnectivityImplementation : IConnectivity
    {
        private volatile bool isConnected = true;
        private readonly List<(ConnectivityChangedEventHandler Handler, SynchronizationContext Context)> handlers =
            new List<(ConnectivityChangedEventHandler, SynchronizationContext)>();

        public event ConnectivityChangedEventHandler ConnectivityChanged
        {
            add { lock (handlers) handlers.Add((value, SynchronizationContext.Current)); }
            remove
            {
                lock (handlers)
                {
                    var index = handlers.FindLastIndex(h => h.Handler == value);
                    if (index >= 0) handlers.RemoveAt(index);
                }
            }
        }

        public bool IsConnected
        {
            get => isConnected;
            set
            {
                if (isConnected == value)
                {
                    return;
                }
                isConnected = value;
                var args = new ConnectivityChangedEventArgs { IsConnected = value };
                List<(ConnectivityChangedEventHandler Handler, SynchronizationContext Context)> now;
                lock (handlers) now = handlers.ToList();
                foreach (var (handler, context) in now)
                {
                    if (context != null) context.Post(_ => handler(this, args), null);
                    else handler(this, args);
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
