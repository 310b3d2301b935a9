/*
 * Drives the SharedUI "More" pages on the simulated phone and checks them as text lines on
 * `Screen.Current`. Each test first loads the shared resources, then signs up, then shows a page
 * built on the main loop, and finally taps, types and waits for particular lines.
 * `OpenMyProfileAsync` switches on the address section. Each test that calls it switches the
 * section off again in `finally`, because the flag is a shared singleton.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using de.bravavex.vellania.dd.SharedUI;
using de.bravavex.vellania.dd.SharedUI.More.Account;
using de.bravavex.vellania.dd.SharedUI.More.Achievements;
using de.bravavex.vellania.dd.SharedUI.More.Profile;
using IO.Swagger.Model;
using Plugin.Media;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Person;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The "More" pages of SharedUI for a signed-up person: profile, account balance, achievements.
    /// </summary>
    [Collection("Server")]
    public class SharedUIProfileTests
    {
        /// <summary>The phone with the app's shared resources (colours the pages look up).</summary>
        private static async Task StartAsync()
        {
            await Phone.StartAsync();
            // The dictionary is added only when none is merged yet, so later tests in the same
            // process do not add it twice. The change runs on the main loop.
            await MainLoop.InvokeAsync(() =>
            {
                if (Application.Current.Resources.MergedDictionaries.Count == 0)
                    Application.Current.Resources.MergedDictionaries.Add(new SharedResourceDictionary());
            });
        }

        /// <summary>
        /// Opens MyProfile with the address section on; it shows the stored person at once and the
        /// server's copy when the fetch it starts on appearing is back, which a person waits for
        /// before editing.
        /// </summary>
        private static async Task<MyProfile> OpenMyProfileAsync()
        {
            // Shows the street, PLZ and Ort entries; callers switch this off again.
            LocalFeatureManager.Instance.SetFeatureEnabled(SharedFeature.ShowAddressInProfile);
            var fetched = new TaskCompletionSource<bool>();
            // Heard from before the page appears, so a quick answer is not missed; the page's own
            // handler, heard after this one, hands the filling of the fields to the main loop, so
            // the test goes on two turns of the loop later, once the fields are filled.
            EventHandler<PersonService.PersonFetchedEventArgs> onFetched = (sender, e) => MainLoop.Post(() => MainLoop.Post(() => fetched.TrySetResult(true)));
            PersonService.Instance.PersonFetched += onFetched;
            var page = await MainLoop.InvokeAsync(() => new MyProfile());
            await Phone.ShowAsync(page);
            // `WaitAsync` throws a `TimeoutException` if no fetch arrives within 10 s.
            await fetched.Task.WaitAsync(TimeSpan.FromSeconds(10));
            PersonService.Instance.PersonFetched -= onFetched;
            // The first name is shown in a disabled entry, which means the page is read-only until
            // edited.
            await Screen.Current.WaitFor("[entry Vorname] Anna (disabled)");
            return page;
        }

        /// <summary>A person who signed up and accepted the legal texts: 20 points on the account.</summary>
        private static async Task SignUpWithTwentyPointsAsync()
        {
            await Server.SignUpAsync();
            await Server.AcceptLegalTextsAsync();
        }

        [Fact]
        public async Task TheProfileIsChangedWithANewPhotoAndReachesTheServer()
        {
            await StartAsync();
            await Server.SignUpAsync();
            var photo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".jpg");
            // A 64×48 orange JPEG at quality 90 becomes the photo the camera hands back.
            using (var bitmap = new SKBitmap(64, 48))
            {
                bitmap.Erase(SKColors.Orange);
                using var image = SKImage.FromBitmap(bitmap);
                File.WriteAllBytes(photo, image.Encode(SKEncodedImageFormat.Jpeg, 90).ToArray());
            }
            try
            {
                var page = await OpenMyProfileAsync();
                await Phone.TapAsync("[toolbar] Bearbeiten");
                await Phone.TypeAsync("[entry Vorname]", "Berta");
                await Phone.TypeAsync("[entry Straße]", "Hauptstraße 1");
                await Phone.TypeAsync("[entry PLZ]", "66957");
                await Phone.TypeAsync("[entry Ort]", "Eppenbrunn");
                // The next photo capture returns this file.
                CrossMedia.NextPhotoPath = photo;
                await Phone.TapAsync("[tap] ProfilePicture");
                // The line offering "Foto aufnehmen" is awaited, and its text is typed back to
                // choose it.
                await Screen.Current.Type((await Screen.Current.WaitFor("Foto aufnehmen")).ToString());
                // Polls for the page's file up to 100 × 50 ms, about 5 s. The bytes compared with
                // the server copy later are the page's file, not the JPEG written above.
                for (var i = 0; i < 100 && page.File == null; i++) await Task.Delay(50);
                var taken = File.ReadAllBytes(page.File.Path);
                // The camera opened once more and left without a photo keeps the one taken.
                await Phone.TapAsync("[tap] ProfilePicture");
                await Screen.Current.Type((await Screen.Current.WaitFor("Foto aufnehmen")).ToString());
                // `page.File` is already set, so there is nothing to poll for a capture that
                // returns nothing; a fixed pause lets it finish.
                await Task.Delay(500);
                await Phone.TapAsync("[toolbar] Fertig");

                // After saving, the entries are disabled again and the toolbar is back to
                // "Bearbeiten".
                await Screen.Current.WaitFor("[entry Vorname] Berta (disabled)");
                await Screen.Current.WaitFor("[toolbar] Bearbeiten");
                await Screen.Current.WaitFor("[entry Straße] Hauptstraße 1 (disabled)");
                using var http = new HttpClient();
                // The server's person is read directly with the bearer token, so the checks do not
                // depend on the local store.
                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", AuthManager.AccessToken);
                var person = JsonDocument.Parse(await http.GetStringAsync(Server.BaseUrl + "/person")).RootElement;
                Assert.Equal("Berta", person.GetProperty("firstName").GetString());
                Assert.Equal("66957", person.GetProperty("address").GetProperty("zip").GetString());
                var pictureUrl = person.GetProperty("profilePicture").GetProperty("urls").GetProperty("medium").GetString();
                // The stored picture's medium URL serves exactly the bytes the page took.
                Assert.Equal(taken, await http.GetByteArrayAsync(pictureUrl));
            }
            finally
            {
                LocalFeatureManager.Instance.SetFeatureEnabled(SharedFeature.ShowAddressInProfile, false);
                File.Delete(photo);
            }
        }

        [Fact]
        public async Task APartialAddressIsRefusedAndTheProfileStaysInEditing()
        {
            await StartAsync();
            await Server.SignUpAsync();
            try
            {
                await OpenMyProfileAsync();
                await Phone.TapAsync("[toolbar] Bearbeiten");
                // Only the street is filled; PLZ and Ort stay empty, which triggers the address
                // check.
                await Phone.TypeAsync("[entry Straße]", "Hauptstraße 1");
                await Phone.TapAsync("[toolbar] Fertig");

                await Screen.Current.WaitFor("=== alert: Wohnort überprüfen ===");
                await Screen.Current.Type("1");
                // After the alert is answered, the page is still in editing ("Fertig" is shown),
                // and no address has been saved locally.
                await Screen.Current.WaitFor("[toolbar] Fertig");
                Assert.Null(PersonService.Instance.GetOwnPersonFromDB().Address);
            }
            finally
            {
                LocalFeatureManager.Instance.SetFeatureEnabled(SharedFeature.ShowAddressInProfile, false);
            }
        }

        [Fact]
        public async Task TheAccountBalanceShowsThePersonsScore()
        {
            await StartAsync();
            await SignUpWithTwentyPointsAsync();

            await Phone.ShowAsync(() => new AccountBalance());

            // The sign-up bonus entry of +10 is listed; a line ending in ". 20" carries the total.
            await Screen.Current.WaitFor("Willkommen bei DorfFunk | +10 DT");
            Assert.Contains(Screen.Current.Lines, line => line.EndsWith(". 20"));
        }

        [Fact]
        public async Task AchievementsAreListedAndAnAchievedOneIsDetailed()
        {
            await StartAsync();
            await SignUpWithTwentyPointsAsync();

            await Phone.ShowAsync(() => new AchievementPage());

            // "Dorfkenner" shows its goal; tapping the "Angekommen" row opens its detail, titled
            // with the name and showing the goal of 20 points.
            await Screen.Current.WaitFor("[row] Dorfkenner | Sammle 100 Punkte");
            await Phone.TapAsync("[row] Angekommen | 20 Punkte");
            await Screen.Current.WaitFor("=== Angekommen ===");
            await Screen.Current.WaitFor("Sammle 20 Punkte");
        }
    }
}
