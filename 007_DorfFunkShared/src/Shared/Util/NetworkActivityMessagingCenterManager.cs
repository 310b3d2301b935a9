using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedComponents.Util
{
    /// <summary>
    /// Tells the tab page, through the MessagingCenter, when a network request starts or ends so it
    /// can count them and show the network activity indicator.
    /// </summary>
    public class NetworkActivityMessagingCenterManager
    {
        #region singleton
        private static NetworkActivityMessagingCenterManager _instance;
        public static NetworkActivityMessagingCenterManager Instance
        {
            get
            {
                return _instance ?? (_instance = new NetworkActivityMessagingCenterManager());
            }
        }

        private NetworkActivityMessagingCenterManager()
        {

        }
        #endregion

        #region Constants
        public const string ShowNetworkActivityIndicator = nameof(ShowNetworkActivityIndicator);
        public const string HideNetworkActivityIndicator = nameof(HideNetworkActivityIndicator);
        #endregion

        #region public methods
        public void SendShowNetworkActivityIndicatorMessage()
        {
            MessagingCenter.Send(this, ShowNetworkActivityIndicator);
        }

        public void SendHideNetworkActivityIndicatorMessage()
        {
            MessagingCenter.Send(this, HideNetworkActivityIndicator);
        }
        #endregion
    }
}
