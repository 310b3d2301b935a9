using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Tests
{
    [Collection("Server")]
    public class HostTests
    {
        /// <summary>
        /// The host runs as the start command runs it. A person with an account signs in through
        /// the hosted login in the phone's browser.
        /// </summary>
        [Fact]
        public async Task TheAppStartsWithTheVersionCheckThenOnboardingAndAfterSigningInShowsTheTabs()
        {
            using var host = new Host();
            await host.SignInAsync();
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
