using Xamarin.Forms;

namespace DorfFunkShared.Shared
{
    /// <summary>
    /// Tells the tab page that a network request starts or ends, so it can show its network
    /// activity indicator while any request runs. Listeners subscribe with this class as sender
    /// type and without an argument type.
    /// </summary>
    public class NetworkActivityMessagingCenterManager
    {
        static NetworkActivityMessagingCenterManager _instance;

        public const string ShowNetworkActivityIndicator = nameof(ShowNetworkActivityIndicator);
        public const string HideNetworkActivityIndicator = nameof(HideNetworkActivityIndicator);

        public static NetworkActivityMessagingCenterManager Instance => _instance ?? (_instance = new NetworkActivityMessagingCenterManager());

        NetworkActivityMessagingCenterManager()
        {
        }

        public void SendShowNetworkActivityIndicatorMessage()
        {
            MessagingCenter.Send(this, ShowNetworkActivityIndicator);
        }

        public void SendHideNetworkActivityIndicatorMessage()
        {
            MessagingCenter.Send(this, HideNetworkActivityIndicator);
        }
    }
}
