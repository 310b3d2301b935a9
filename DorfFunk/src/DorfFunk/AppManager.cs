/*
 * Creates a single AppManager on first use. Its constructor connects the shared app manager's
 * register and unregister notification events to the notification service. It also sends
 * local-notification requests from CrossPlatformPushManager to
 * PushManager.CreateLocalNotification. The constructor runs only while instance is null, so each
 * handler is subscribed once.
 */
using DorfFunk.Push;
using DorfFunkShared.Push;
using DorfFunkShared.Shared;
using System;
using RENLAVO.PlatformComponents.Service.Push;

namespace DorfFunk
{
    public class AppManager
    {
        private static AppManager instance;
        public static AppManager Instance
        {
            get
            {
                if (instance == null)
                {
                    Initialize();
                }
                return instance;
            }
        }

        /// <summary>
        /// Can be called directly or through the Instance getter. Later calls keep the existing
        /// instance, so events are never subscribed twice.
        /// </summary>
        public static void Initialize()
        {
            if (instance == null)
            {
                instance = new AppManager();
            }
        }

        private AppManager()
        {
            DFSharedAppManager.Instance.RegisterForNotificationsEventHandler += RegisterForNotificationsEventHandler;
            DFSharedAppManager.Instance.UnregisterFromNotificationsEventHandler += UnregisterFromNotificationsEventHandler;
            CrossPlatformPushManager.Instance.CreateLocalNotificationEventHandler += PushManager.CreateLocalNotification;
        }

        private static void RegisterForNotificationsEventHandler(object sender, EventArgs e)
        {
            // Passes the current FCM token and the fixed "FCM" platform string from PushManager.
            // The returned task is not awaited, so this handler returns before the call finishes.
            NotificationService.Instance.RegisterForNotificationsAsync(PushManager.Token, PushManager.Platform);
        }

        private static void UnregisterFromNotificationsEventHandler(object sender, EventArgs e)
        {
            NotificationService.Instance.UnregisterFromNotificationsAsync(PushManager.Token, PushManager.Platform);
        }
    }
}
