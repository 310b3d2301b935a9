namespace DorfFunkShared
{
    /// <summary>
    /// The sender of NavigationHelper's messages (change of tab, open a detail page, show an item
    /// in it), so pages subscribe to them by this type.
    /// </summary>
    public class NavigationMessagingCenterManager
    {
        private static NavigationMessagingCenterManager _instance;

        public static NavigationMessagingCenterManager Instance => _instance ?? (_instance = new NavigationMessagingCenterManager());

        private NavigationMessagingCenterManager()
        {
        }
    }
}
