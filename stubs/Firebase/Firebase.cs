// Stand-in for Firebase's instance id and messaging: the token is handed in by whoever plays
// Firebase's part (the host or a test), and a message is delivered by calling the service.
using System.Collections.Generic;

namespace Firebase.Iid
{
    public class FirebaseInstanceId
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        /// <summary>The device's push token; null until one is handed in.</summary>
        public string Token { get; set; }
    }

    public class FirebaseInstanceIdService : Android.App.Service
    {
        public virtual void OnTokenRefresh() { }
    }
}

namespace Firebase.Messaging
{
    public class RemoteMessage
    {
        public RemoteMessage(IDictionary<string, string> data)
        {
            Data = data;
        }

        public IDictionary<string, string> Data { get; }
    }

    public class FirebaseMessagingService : Android.App.Service
    {
        public virtual void OnMessageReceived(RemoteMessage message) { }
    }
}
