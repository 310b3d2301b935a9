/*
 * Android service that Firebase starts through its instance-ID event filter when the device's push
 * token is refreshed; it logs the refresh and registers the device for notifications again with
 * the shared notification service.
 */
using Android.App;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service.Push;
using DorfFunk.Push;
using Firebase.Iid;

namespace DorfFunk.Droid.Push
{
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    [Service(Exported = true)]
    class FcmInstanceIdService : FirebaseInstanceIdService
    {
        const string TAG = "FCMInstanceIdService";

        public override void OnTokenRefresh()
        {
            var refreshedToken = FirebaseInstanceId.Instance.Token;
            Logger.Trace("[FCMInstanceIdService] Refreshed token received");
            SendRegistrationToServer(refreshedToken);
        }

        private void SendRegistrationToServer(string token)
        {
            // Registration takes its token and platform from PushManager.
            NotificationService.Instance.RegisterForNotificationsAsync(PushManager.Token, PushManager.Platform);
        }
    }
}
