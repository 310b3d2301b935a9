namespace de.bravavex.vellania.dd.SharedUI
{
    /// <summary>
    /// The sender of the app's navigation messages over MessagingCenter (NavigationHelper sends
    /// "changePage", "openDetailPage_" + tab and "showDetailItem_" + detail); pages subscribe with
    /// this sender type.
    /// </summary>
    public class NavigationMessagingCenterManager
    {
        private static NavigationMessagingCenterManager _instance;

        public static NavigationMessagingCenterManager Instance
        {
            get { return _instance ?? (_instance = new NavigationMessagingCenterManager()); }
        }

        private NavigationMessagingCenterManager()
        {
        }
    }
}
