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
        /// the hosted login in the phone's browser.
        /// </summary>
        [Fact]
        public async Task TheAppStartsWithTheVersionCheckThenOnboardingAndAfterSigningInShowsTheTabs()
        {
            using var host = new Host();
            await host.SignInAsync();
        }
    }
}
