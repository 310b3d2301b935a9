using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Tests
{
    [Collection("Server")]
    public class HostTests
    {
        /// <summary>
        /// The host runs as the start command runs it, in a process of its own: the app's start
        /// sets up the platform for good, which the other tests' phone must not share.
        /// </summary>
        [Fact]
        public async Task TheAppStartsWithTheVersionCheckThenTheFirstOnboardingPage()
        {
            var baseUrl = Server.BaseUrl + "/";
            var configuration = new DirectoryInfo(Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory)).Parent.Name;
            var root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
            var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(root, "host/bin", configuration, "net10.0/host.dll")}\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.Environment["DORFFUNK_BASE_URL"] = baseUrl;
            start.Environment["DORFFUNK_AUTH0_BASE_URL"] = Server.Configuration.Auth0BaseUrl;
            start.Environment["DORFFUNK_AUTH0_AUDIENCE"] = baseUrl;
            var screen = new StringBuilder();
            var onboarding = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            using (var host = Process.Start(start))
            {
                host.OutputDataReceived += (sender, e) =>
                {
                    lock (screen) screen.AppendLine(e.Data);
                    if (e.Data?.Contains("Los geht's!") == true) onboarding.TrySetResult(true);
                };
                host.BeginOutputReadLine();
                host.BeginErrorReadLine();
                try
                {
                    await Task.WhenAny(onboarding.Task, Task.Delay(30000));
                }
                finally
                {
                    host.Kill(true);
                }
            }

            var shown = screen.ToString();
            Assert.True(onboarding.Task.IsCompleted, shown);
            Assert.True(shown.IndexOf("=== (CheckVersionPage) ===") >= 0, shown);
            Assert.True(shown.IndexOf("=== (CheckVersionPage) ===") < shown.IndexOf("=== (OnboardingContentPage) ==="), shown);
        }

        [Fact]
        public void APushMessageBecomesANotification()
        {
            new DorfFunk.Droid.Push.FcmMessagingService().OnMessageReceived(new Firebase.Messaging.RemoteMessage(new Dictionary<string, string>
            {
                ["eventName"] = "ClientScoreChangedEvent",
                ["event"] = "{}",
                ["message"] = "Du hast 10 DigiTaler bekommen"
            }));

            var notification = Android.App.NotificationManager.Current.Posted.Values.Last();
            Assert.Equal("DorfFunk", notification.Title);
            Assert.Equal("Du hast 10 DigiTaler bekommen", notification.Text);
        }
    }
}
