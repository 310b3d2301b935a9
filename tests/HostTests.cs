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
        /// sets up the platform for good, which the other tests' phone must not share. A person
        /// with an account signs in through the hosted login in the phone's browser.
        /// </summary>
        [Fact]
        public async Task TheAppStartsWithTheVersionCheckThenOnboardingAndAfterSigningInShowsTheTabs()
        {
            var email = await Server.SignUpAsync();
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
            using var host = Process.Start(start);
            host.OutputDataReceived += (sender, e) => { lock (screen) screen.AppendLine(e.Data); };
            host.BeginOutputReadLine();
            host.BeginErrorReadLine();
            var seen = 0;
            // The number of the line holding the text, once it is printed after what was seen before.
            async Task<string> Line(string text)
            {
                for (var i = 0; i < 300; i++)
                {
                    lock (screen)
                    {
                        var at = screen.ToString().IndexOf(text, seen, StringComparison.Ordinal);
                        if (at >= 0)
                        {
                            var shown = screen.ToString();
                            var lineStart = shown.LastIndexOf('\n', at) + 1;
                            seen = at;
                            return shown.Substring(lineStart, shown.IndexOf('.', lineStart) - lineStart);
                        }
                    }
                    await Task.Delay(100);
                }
                lock (screen) throw new Xunit.Sdk.XunitException($"'{text}' is not on the screen:\n{screen}");
            }
            try
            {
                await Line("=== (CheckVersionPage) ===");
                await Line("=== (OnboardingContentPage) ===");
                host.StandardInput.WriteLine("tap " + await Line("[button] Los geht's!"));
                host.StandardInput.WriteLine("tap " + await Line("[button] Anmelden / Registrieren"));
                host.StandardInput.WriteLine("type " + await Line("[entry email]") + " " + email);
                host.StandardInput.WriteLine("type " + await Line("[entry password]") + " " + Server.Password);
                host.StandardInput.WriteLine("tap " + await Line("[button] Log in"));
                // The home area and the areas around it, as the person chose them before.
                await Line("=== Heimatgemeinde ===");
                host.StandardInput.WriteLine("tap " + await Line("[tap] Weiter"));
                host.StandardInput.WriteLine("tap " + await Line("[tap] Los geht's"));
                await Line("[tab] Feed *");
            }
            finally
            {
                host.Kill(true);
            }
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
