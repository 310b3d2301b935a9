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

        private DFSharedAppManager()
        {
        }

        public event EventHandler RegisterForNotificationsEventHandler;

        public event EventHandler UnregisterFromNotificationsEventHandler;
    }
}
