using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using de.bravavex.vellania.dd.SharedUI.More.DeveloperView.Features;
using de.bravavex.vellania.dd.SharedUI.More.Notifications;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.PlatformComponents.Service.Push;
using SharedUI.More.Legal;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedUI;
using de.bravavex.vellania.dd.SharedUI.More;
using de.bravavex.vellania.dd.SharedUI.More.Information;
using DorfFunkShared.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Part 010's "More" pages on the text screen: the information pages, notification settings,
    /// features, data report, deleting the account and logging out.
    /// </summary>
    [Collection("Server")]
    public class SharedUIMoreTests
    {
        /// <summary>What the app's start gives the pages: SharedUI's resources and Android's IBaseUrl.</summary>
        private static async Task StartAsync()
        {
            await Phone.StartAsync();
            Debouncer.Reset();
            await MainLoop.InvokeAsync(() =>
            {
                if (Application.Current.Resources.MergedDictionaries.Count == 0)
                    Application.Current.Resources.MergedDictionaries.Add(new SharedResourceDictionary());
            });
            DependencyService.Register<IBaseUrl, BaseUrlAndroid>();
            About.AboutPageResourcePaths.PrivacyPolicy = "df_daten.html";
            NotificationSetting.Icons = new Dictionary<string, string>();
        }

        private static async Task ShowAsync(Func<Page> page) => await Phone.ShowAsync(await MainLoop.InvokeAsync(page));

        /// <summary>Taps the switch that follows the row holding <paramref name="row"/>.</summary>
        private static async Task ToggleAsync(string row) =>
            await Screen.Current.Type("tap " + (await Screen.Current.WaitFor("[row] " + row) + 1));

        private static async Task AnswerAsync(string alert, string answer)
        {
            await Screen.Current.WaitFor("=== alert: " + alert);
            await Screen.Current.Type(answer);
        }

        private static async Task<T> EventuallyAsync<T>(Func<Task<T>> read, Func<T, bool> done)
        {
            var value = await read();
            for (var i = 0; i < 100 && !done(value); i++)
            {
                await Task.Delay(100);
                value = await read();
            }
            return value;
        }

        [Fact]
        public async Task ThePrivacyPolicyShowsItsDocument()
        {
            await StartAsync();
            await ShowAsync(() => new About(SettingsMenuIdentifier.PRIVACYPOLICY));

            await Screen.Current.WaitFor("=== Datenschutzrichtlinie ===");
            Assert.Contains("1. [web] Datenschutzrichtlinie", Screen.Current.Lines);
        }
    
        [Fact]
        public async Task TurningOffANotificationReachesTheServer()
        {
            await StartAsync();
            await Server.SignUpAsync();
            var more = await MainLoop.InvokeAsync(() => new ContentPage { Title = "Mehr" });
            await Phone.ShowAsync(more);
            await MainLoop.InvokeAsync(() => more.Navigation.PushAsync(new NotificationSetting()));

            await Screen.Current.WaitFor("[row] Veranstaltungen");
            await ToggleAsync("Kommentare");

            var comments = await EventuallyAsync(
                async () => (await NotificationService.Instance.LoadPushSettingsAsync()).Single(c => c.Name == "Kommentare"),
                c => c.LoudPushEnabled == false);
            Assert.False(comments.LoudPushEnabled);
            await Screen.Current.Type("back");
            await Screen.Current.WaitFor("=== Mehr ===");
        }

        [Fact]
        public async Task TurningOnAFeatureOverridesItLocally()
        {
            await StartAsync();
            await ShowAsync(() => new FeatureManagementPage());
            try
            {
                Assert.False(FeatureManager.IsFeatureEnabled(SharedFeature.LieferBar));
                await ToggleAsync("LieferBar");

                Assert.True(await EventuallyAsync(() => Task.FromResult(FeatureManager.IsFeatureEnabled(SharedFeature.LieferBar)), on => on));
            }
            finally
            {
                LocalFeatureManager.Instance.SetFeatureEnabled(SharedFeature.LieferBar, false);
            }
        }

        [Fact]
        public async Task TheDataReportIsRequested()
        {
            await StartAsync();
            await Server.SignUpAsync();
            var personId = PersonService.Instance.GetOwnPersonFromDB().Id;
            await ShowAsync(() => new DataReportPage());

            await Phone.TapAsync("[button] Daten anfordern");
            await AnswerAsync("Daten angefordert", "Alles klar");

            using var http = new HttpClient();
            Assert.Contains(personId, await http.GetStringAsync(Server.BaseUrl + "/dataprivacy/report/mail"));
        }

        [Fact]
        public async Task DeletingTheAccountDeletesThePersonAndLogsOut()
        {
            await StartAsync();
            await Server.SignUpAsync();
            var token = AuthManager.AccessToken;
            await ShowAsync(() => new DeleteAccountPage());

            await Phone.TapAsync("[button] Konto löschen");
            await AnswerAsync("Konto unwiderruflich löschen?", "Konto löschen");
            await AnswerAsync("Konto erfolgreich gelöscht", "Alles klar");

            Assert.False(AuthManager.Instance.IsLoggedIn);
            using var http = new HttpClient();
            http.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
            Assert.NotEqual(HttpStatusCode.OK, (await http.GetAsync(Server.BaseUrl + "/person")).StatusCode);
        }

        [Fact]
        public async Task HelpShowsTheSupportContact()
        {
            await StartAsync();
            await Server.SignUpAsync();
            await ShowAsync(() => new Contact());

            await Screen.Current.WaitFor("Sabine Hilfreich");
        }
    }
}
