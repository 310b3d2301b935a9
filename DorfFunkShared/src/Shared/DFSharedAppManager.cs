using System;

namespace DorfFunkShared.Shared
{
    /// <summary>
    /// The shared part's link to the app: the app's name for the notifications the shared part
    /// creates, and the requests to register for or unregister from push notifications, which the
    /// app (AppManager) handles with its push token.
    /// </summary>
    public class DFSharedAppManager
    {
        /// <summary>
        /// The title of the local notifications, the app's name as its launcher shows it.
        /// </summary>
        public const string AppDisplayName = "DorfFunk";

        private static DFSharedAppManager _instance;

        public static DFSharedAppManager Instance
        {
            get { return _instance ?? (_instance = new DFSharedAppManager()); }
        }

        /// <summary>
        /// A person who logs in is registered for push notifications, and unregistered before
        /// logging out, while the sign-in still names them; once logged out, their person, account,
        /// achievements, areas and stored posts leave the phone.
        /// </summary>
        private DFSharedAppManager()
        {
            RENLAVO.PlatformComponents.Authentication.AuthManager.Instance.LoggedIn += (sender, e) => RegisterForNotificationsEventHandler?.Invoke(this, EventArgs.Empty);
            RENLAVO.PlatformComponents.Authentication.AuthManager.Instance.BeforeLogout += (sender, e) => UnregisterFromNotificationsEventHandler?.Invoke(this, EventArgs.Empty);
            RENLAVO.PlatformComponents.Authentication.AuthManager.Instance.LoggedOut += (sender, e) =>
            {
                de.bravavex.vellania.dd.SharedComponents.Service.GeneralService.Instance.deleteDataOnLogout();
                RENLAVO.PlatformComponents.Service.GeoArea.GeoAreaService.Instance.DeleteSelectedAndHomeGeoAreasOnLogout();
                Services.PostService.Instance.DeleteAllClientPosts();
            };
        }

        public event EventHandler RegisterForNotificationsEventHandler;

        public event EventHandler UnregisterFromNotificationsEventHandler;
    }
}
