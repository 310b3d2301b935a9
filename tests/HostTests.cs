using System;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Tests
{
    [Collection("Server")]
    public class HostTests
    {
        [Fact]
        public async Task TheAppStartsWithTheVersionCheckThenTheFirstOnboardingPage()
        {
            var baseUrl = Server.BaseUrl + "/";
            Environment.SetEnvironmentVariable("DORFFUNK_BASE_URL", baseUrl);
            Environment.SetEnvironmentVariable("DORFFUNK_AUTH0_BASE_URL", Server.Configuration.Auth0BaseUrl);
            Environment.SetEnvironmentVariable("DORFFUNK_AUTH0_AUDIENCE", baseUrl);
            await Phone.StartAsync();
            var phoneApplication = await MainLoop.InvokeAsync(() => Application.Current);
            // A popup that an earlier test left open would cover the app's pages.
            await MainLoop.InvokeAsync(() => Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync());
            try
            {
                var firstScreen = await MainLoop.InvokeAsync(() =>
                {
                    Host.Program.Start();
                    return Screen.Current.Lines;
                });

                Assert.Contains("CheckVersionPage", firstScreen[0]);
                await Screen.Current.WaitFor("OnboardingContentPage");
                await Screen.Current.WaitFor("Los geht's!");
            }
            finally
            {
                await MainLoop.InvokeAsync(() => Application.Current = phoneApplication);
                new PlatformComponentsInitializer(Server.Configuration).Init();
            }
        }
    }
}
