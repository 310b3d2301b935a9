// Stand-in for Firebase's instance id and messaging: the token is handed in by whoever plays
// Firebase's part (the host or a test), and a message is delivered by calling the service.
// FirebaseMessaging.Start plays Firebase on the phone for the host: it gives the device a token
// and hands the messages sent to that token (kept by the FCM stand-in in stubs/Backend) to the
// app's services, as Google Play services do.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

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

    public static class FirebaseMessaging
    {
        /// <summary>
        /// Gives the device a token (the app's instance id service hears of it) and from then on
        /// fetches the messages the FCM stand-in at <paramref name="server"/> keeps for it, each
        /// second, handing each to the app's messaging service off the main thread, as Firebase does.
        /// </summary>
        public static void Start(string server, Assembly app)
        {
            T Service<T>() => app.GetTypes().Where(t => typeof(T).IsAssignableFrom(t)).Select(t => (T)Activator.CreateInstance(t, true)).FirstOrDefault();
            var token = Iid.FirebaseInstanceId.Instance.Token = Guid.NewGuid().ToString("N");
            Service<Iid.FirebaseInstanceIdService>()?.OnTokenRefresh();
            var messaging = Service<FirebaseMessagingService>();
            if (messaging == null) return;
            Task.Run(async () =>
            {
                using var http = new HttpClient();
                while (true)
                {
                    try
                    {
                        var sent = JsonSerializer.Deserialize<List<Dictionary<string, string>>>(await http.GetStringAsync(server.TrimEnd('/') + "/fcm/" + token));
                        foreach (var data in sent) messaging.OnMessageReceived(new RemoteMessage(data));
                    }
                    // Any failed poll is tried again a second later: a server unreachable for longer than the
                    // client's timeout ends the request in a TaskCanceledException, not an HttpRequestException.
                    catch (Exception) { }
                    await Task.Delay(1000);
                }
            });
        }
    }
}
