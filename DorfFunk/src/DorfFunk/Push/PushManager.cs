/*
 * Turns incoming push messages and local-notification requests into Android notifications that
 * open MainActivity. Both entry points pick icons from the event name and pass on to the
 * string-based CreateNotification. That method writes navigation extras into an intent and wraps
 * it in a PendingIntent. It then makes sure the general channel exists on Android 8 and later, and
 * posts the notification. Token and Platform provide the registration data that AppManager sends
 * to the notification service.
 */
using System;
using Android.App;
using Android.Content;
using AndroidX.Core.App;
using de.bravavex.vellania.dd.SharedComponents.Push;
using DorfFunkShared.Push;
using NotificationCompat = AndroidX.Core.App.NotificationCompat;
using Application = Android.App.Application;
using DorfFunk.Droid;
using Firebase.Iid;
using Intent = Android.Content.Intent;
using ActivityFlags = Android.Content.ActivityFlags;
using PendingIntentFlags = Android.App.PendingIntentFlags;

namespace DorfFunk.Push
{
    public class PushManager
    {
        /// <summary>
        /// Read again from FirebaseInstanceId each time it is accessed; no value is cached here.
        /// </summary>
        public static string Token => 
            FirebaseInstanceId.Instance.Token;
        public static string Platform => 
            "FCM";

        public static void CreateNotification(PushMessage pushMessage, Context context)
        {
            // A message with no text or no event is dropped without showing anything.
            if (string.IsNullOrEmpty(pushMessage?.Message))
            {
                return;
            }

            if (pushMessage?.Event == null)
            {
                return;
            }

            // Title for notification, use the App's name
            string title = "DorfFunk";

            // Small Notification Icon
            int smallIconId = Resource.Drawable.ic_notification_logo_2;

            // Big Notification Icon (the smaller picture seen in the notification)
            int bigIconId = Resource.Drawable.ic_notification_logo_2;

            // The event's hash becomes the key string. The overload uses it as the intent extra,
            // the intent action and, hashed again, the PendingIntent request code.
            string id = pushMessage.Event.GetHashCode().ToString();

            // Based on the event's name we choose a different big icon
            switch (pushMessage.EventName)
            {
                case "ClientAchievementAchievedEvent":
                case "ClientMultiAchievementAchievedEvent":
                    bigIconId = Resource.Drawable.ic_icon_achievement;
                    break;
                case "ClientScoreChangedEvent":
                    bigIconId = Resource.Drawable.icon_levelup;
                    break;
            }

            // The cross-platform manager works out the target pages from the message. They end up
            // as the tab, detail and detailitem extras.
            var navigationInformation = CrossPlatformPushManager.Instance.GetNotificationClickedNavigationInformation(pushMessage);

            // Send to the actual Notification generation function with title, message and appIcon-ID given
            CreateNotification(title, pushMessage.Message, id, navigationInformation, smallIconId, bigIconId);
        }

        /// <summary>
		/// This Notification workaround makes a popup and an entry in the notification tab, where the user 
		/// gets redirected into the app with a click on the popup. 
		/// </summary>
		public static void CreateNotification(string title, string message, string id, NotificationClickedNavigationInformation navigationInformation = null, int? smallIconId = null, int? bigIconId = null)
        {
            // Load default values for small and big icon, if necessary ressource IDs are not provided
            smallIconId = smallIconId ?? Resource.Drawable.ic_notification_logo_2;
            // After these defaults both values are non-null, so the .Value reads below cannot
            // throw.
            bigIconId = bigIconId ?? Resource.Drawable.ic_notification_logo_2;

            // Set intent to lead to the MainActivity
            Intent intent = new Intent(Application.Context, typeof(MainActivity));

            // If the flags are set to SingleTop, the App opens a new instance of the MainActivity.class. 
            // On creation of the new instance the new instance is created with the Intent-Parameters. 
            // Check MainActivity for further information.
            intent.SetFlags(ActivityFlags.SingleTop);

            // Set 'id' value for identification of individual notifications in MainActivity
            var id_key = id;
            intent.PutExtra("x_id", id_key);

            // Set notification id as the intent's action. Important for creating NEW Intent with extras (this is needed, so that multiple notifications are possible at the same time!)
            intent.SetAction(id_key);

            // If necessary set navigation information
            String navigationInformationJoint = null;
            if (navigationInformation != null)
            {
                if (navigationInformation.MainPageIdentifier != null)
                {
                    intent.PutExtra("tab", navigationInformation.MainPageIdentifier);
                    // Only non-null identifiers are joined, and += on a null string treats it as
                    // empty. For example, MainPageIdentifier "A" with DetailItem "B" gives "AB".
                    // The joint stays null when all three are null or no navigation information is
                    // passed.
                    navigationInformationJoint += navigationInformation.MainPageIdentifier;
                }
                if (navigationInformation.DetailPageIdentifier != null)
                {
                    intent.PutExtra("detail", navigationInformation.DetailPageIdentifier);
                    navigationInformationJoint += navigationInformation.DetailPageIdentifier;
                }
                if (navigationInformation.DetailItem != null)
                {
                    intent.PutExtra("detailitem", navigationInformation.DetailItem);
                    navigationInformationJoint += navigationInformation.DetailItem;
                }
            }

            // Make PendingIntent to get into intent created beforehand with the id's hash as request-code and flag UpdateCurrent. MUTABLE IS NEEDED FOR RESPONSES (https://developer.android.com/reference/android/app/PendingIntent#FLAG_MUTABLE)
            int intentId = id.GetHashCode();
            // From API 31, Android requires an explicit mutability flag. UpdateCurrent replaces
            // the extras of an existing PendingIntent with the same request code and equal intent,
            // so a tap uses the newest navigation data.
            PendingIntentFlags pendingIntentFlags = (int) Android.OS.Build.VERSION.SdkInt >= 31 ? PendingIntentFlags.Mutable | PendingIntentFlags.UpdateCurrent : PendingIntentFlags.UpdateCurrent;
            PendingIntent pendingIntent = PendingIntent.GetActivity(Application.Context, intentId, intent, pendingIntentFlags);
            
            // Build Notification with necessary attributes.
            NotificationCompat.Builder builder = new NotificationCompat.Builder(Application.Context)
                .SetContentIntent(pendingIntent)
                .SetAutoCancel(true)
                .SetContentTitle(title)
                .SetContentText(message)
                .SetSmallIcon(smallIconId.Value)
                .SetStyle(new NotificationCompat.BigTextStyle())
                .SetChannelId(PUSH_CHANNEL_GENERAL_ID)
                .SetDefaults((int)NotificationDefaults.All);

            // Add LargeIcon
            if (bigIconId != smallIconId)
            {
                // Decoded to a bitmap only when the icons differ, as they do for achievement and
                // score events.
                builder.SetLargeIcon(Android.Graphics.BitmapFactory.DecodeResource(Application.Context.Resources, bigIconId.Value));
            }
            
            Android.App.Notification notification = builder.Build();

            // Show Notification instantly on Device and in Tab
            var notificationManager = Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;
            // If no NotificationManager is returned, the notification that was built is discarded
            // and nothing is shown.
            if (notificationManager == null)
            {
                return;
            }

            // Channels exist from API 26. The general channel is created once with default
            // importance. If creation fails, the error is logged and the notification is still
            // posted.
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.O)
            {
                try
                {
                    var channel = notificationManager.GetNotificationChannel(PUSH_CHANNEL_GENERAL_ID);
                    if (channel == null)
                    {
                        notificationManager.CreateNotificationChannel(new NotificationChannel(PUSH_CHANNEL_GENERAL_ID, PUSH_CHANNEL_GENERAL_NAME, NotificationImportance.Default));
                    }
                }
                catch (Exception e)
                {
                    de.bravavex.vellania.dd.BaseComponents.Logger.Error("Notification Channel Error: " + e.Message, e);
                }
            }

            // Notifications with the same joined navigation target share an ID, so a later one
            // replaces the earlier one in the tray. For example, two messages both leading to
            // detail "X" reuse one slot. Without navigation data, the hash of the id string is
            // used.
            int notificationId = navigationInformationJoint != null ? navigationInformationJoint.GetHashCode() : id.GetHashCode();

            notificationManager.Notify(notificationId, notification);
        }
        /// <summary>
        /// The same channel ID is set on the builder above. The name is the label shown in the
        /// system's notification settings.
        /// </summary>
        const string PUSH_CHANNEL_GENERAL_ID = "de.welverel.vellania.dd.dorffunk.android.GENERAL_PUSH";
        const string PUSH_CHANNEL_GENERAL_NAME = "DorfFunk Push Allgemein";

        /// <summary>
        /// Subscribed in AppManager's constructor to CrossPlatformPushManager. Requests that fail
        /// IsValid are ignored, and the event arguments already carry the title, message, id and
        /// navigation data.
        /// </summary>
        public static void CreateLocalNotification(object sender, CreateLocalNotificationEventArgs e)
        {
            // specific client code
            if (!e.IsValid())
            {
                return;
            }

            // Small Notification Icon
            int smallIconId = Resource.Drawable.ic_notification_logo_2;

            // Big Notification Icon (the smaller picture seen in the notification)
            int bigIconId = Resource.Drawable.ic_notification_logo_2;

            // Based on the event's name we choose a different big icon
            switch (e.EventName)
            {
                case "ClientAchievementAchievedEvent":
                case "ClientMultiAchievementAchievedEvent":
                    bigIconId = Resource.Drawable.ic_icon_achievement;
                    break;
                case "ClientScoreChangedEvent":
                    bigIconId = Resource.Drawable.icon_levelup;
                    break;
            }

            CreateNotification(e.Title, e.Message, e.Id, e.NavigationInformation, smallIconId, bigIconId);
        }
    }
}
