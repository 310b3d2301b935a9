using Xamarin.Forms;

namespace DorfFunkShared.Shared
{
    /// <summary>
    /// The sender of the network activity messages over MessagingCenter; Tabs subscribes with this
    /// sender type and shows its busy indicator while a show has no matching hide yet.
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
