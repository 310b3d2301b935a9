using System;
using System.Threading.Tasks;
using Xunit;

namespace Tests
{
    [Collection("Server")]
    public class HostTests
    {
        /// <summary>
        /// The host runs as the start command runs it. A person with an account signs in through
        /// the hosted login in the phone's browser. Left before agreeing to the legal texts, the app
        /// shows the tabs at the next start, which ask for them.
        /// </summary>
        [Fact]
        public async Task TheAppStartsWithTheVersionCheckThenOnboardingAndAfterSigningInShowsTheTabs()
        {
            var data = Host.NewDataFolder();
            using (var host = new Host(data: data)) await host.SignInAsync(agree: false);
            using var again = new Host(data: data);
            await again.Line("=== (CheckVersionPage) ===");
            await again.Line("[tab] Feed *");
            await again.AgreeToLegalTextsAsync();
        }
    }
}
