/*
 * Lazily creates one shared page object that broadcasts a "refreshDetail" message carrying true
 * through MessagingCenter.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;


namespace SharedUI.More
{
    public class MoreMessagingCenterManager : ContentPage
    {
        static MoreMessagingCenterManager _instance;
        public static MoreMessagingCenterManager Instance
        {
            get
            {
                // The first read creates the instance; later reads return it.
                if (_instance == null)
                {
                    _instance = new MoreMessagingCenterManager();
                }

                return _instance;
            }
        }

        public void sendRefreshDetailMessage()
        {
            // Subscribers receive this only if they subscribe with these exact sender and argument
            // types and this message name.
            MessagingCenter.Send<MoreMessagingCenterManager, bool>(this, "refreshDetail", true);
        }
    }
}
