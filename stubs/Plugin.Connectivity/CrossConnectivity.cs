// Stand-in for the Plugin.Connectivity package (not served here). Off a phone there is no network
// state to watch: the stand-in reports connected until a test sets IsConnected, and setting it to
// a new value raises ConnectivityChanged as the phone would.
using System;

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

        public event ConnectivityChangedEventHandler ConnectivityChanged;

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
                ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = value });
            }
        }

        public void Dispose()
        {
        }
    }
}
