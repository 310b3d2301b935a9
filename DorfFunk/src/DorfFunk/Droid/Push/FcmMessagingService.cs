/*
 * Receives Firebase push messages and turns each data payload into a PushMessage. That message is
 * first shown as a local Android notification and then handed to the cross-platform push manager
 * for in-app handling. Any exception, such as one from a missing "event" or "eventName" key, is
 * caught and logged, so a malformed message does not escape the service.
 */
using Android.App;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunk.Push;
using DorfFunkShared.Push;
using Firebase.Messaging;
using System;
using de.bravavex.vellania.dd.SharedComponents.Push;

namespace DorfFunk.Droid.Push
{
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    [Service(Exported = true)]
    class FcmMessagingService : FirebaseMessagingService
    {
        const string TAG = "DDFCMMessagingService";

        public override void OnMessageReceived(RemoteMessage message)
        {
            try
            {
                Logger.Debug("[DDFCMMessagingService] eventName: " + message.Data["eventName"]);
                Logger.Trace("[DDFCMMessagingService] event: " + message.Data["event"]);

                // The "event" and "eventName" keys are required here, while "message" is optional
                // and is null when absent.
                PushMessage pushMessage = new PushMessage
                {
                    Event = message.Data["event"],
                    EventName = message.Data["eventName"],
                    Message = message.Data.ContainsKey("message") ? message.Data["message"] : null,
                };

                PushManager.CreateNotification(pushMessage, ApplicationContext);

                CrossPlatformPushManager.Instance.HandlePushMessage(
                    pushMessage, shouldSkipInAppNotification: false);
            }
            catch (Exception e)
            {
                Logger.Error("[DDFCMMessagingService]Invalid Push Message: " + message.ToString() + " caused exception " + e.GetType() + ": " + e.Message, e);
            }
        }
    }
}
