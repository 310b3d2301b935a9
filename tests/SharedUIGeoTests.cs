/*
 * Drives the home-area and area-subscription pages through the text screen against the backend
 * stub, then checks what the server stored. Each test first signs up or registers a person. It
 * then calls StartAsync, shows a page and acts on its labelled lines through Phone and Screen.
 * Finally it awaits a TaskCompletionSource that the page's save or finish callback completes. The
 * server is asked again for the person and the selected areas, and SelectedOnServerAsync sorts the
 * ids so the expected arrays don't depend on the order the server uses. The "Server" collection
 * keeps these tests from running in parallel with the other classes that share the same server.
 */
using System;
using DorfFunkShared.Droid;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedUI;
using de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection;
using de.bravavex.vellania.dd.SharedUI.Authentication.Registration;
using de.bravavex.vellania.dd.SharedUI.GeoAreaSlider;
using de.bravavex.vellania.dd.SharedUI.More.Information;
using Plugin.Media.Abstractions;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.PlatformComponents.Settings;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Tests
{
    /// <summary>
    /// SharedUI's geo area pages on the text screen against stubs/Backend: choosing the home
    /// area from the area tree or by search, and the areas around it on the map.
    /// </summary>
    [Collection("Server")]
    public class SharedUIGeoTests
    {
        /// <summary>
        /// Area ids as the server returns them. They serve as the sign-up home, the expected
        /// HomeAreaId and members of the expected subscription sets. Their last digits keep the
        /// sorted order that the expected arrays are written in.
        /// </summary>
        private const string Eppenbrunn = "c0a80001-0000-4000-8000-000000000011";
        private const string Trulben = "c0a80001-0000-4000-8000-000000000012";
        private const string Hilst = "c0a80001-0000-4000-8000-000000000013";
        private const string Otterberg = "c0a80001-0000-4000-8000-000000000021";
        private const string Trippstadt = "c0a80001-0000-4000-8000-000000000022";

        /// <summary>
        /// Debouncer.Reset comes first so that a debounced step left over from an earlier test is
        /// not skipped here. The resource dictionary is added only when none is merged yet, so
        /// repeated starts never stack copies, and it is touched on the main loop.
        /// </summary>
        private static async Task StartAsync()
        {
            Debouncer.Reset();
            await Phone.StartAsync();
            await MainLoop.InvokeAsync(() =>
            {
                if (Application.Current.Resources.MergedDictionaries.Count == 0)
                    Application.Current.Resources.MergedDictionaries.Add(new SharedResourceDictionary());
            });
        }

        /// <summary>The button that names the chosen home area (or asks for one).</summary>
        private static async Task TapHomeAreaButtonAsync()
        {
            // Waiting for the heading makes sure the lines belong to this page. The home button is
            // the only tappable line that is neither cancel nor continue, and its text changes
            // with the choice, so it is found by exclusion rather than by its label.
            await Screen.Current.WaitFor("Deine Heimatgemeinde");
            var line = Screen.Current.Lines.First(l => l.Contains("[tap]") && !l.Contains("Abbrechen") && !l.Contains("Weiter"));
            // The text before the first dot is the line's index on the text screen, so a line "4.
            // [tap] Bitte wählen" becomes the command "tap 4".
            await Screen.Current.Type("tap " + line.Split('.')[0]);
        }

        /// <summary>The map of the page on top, once its pins are placed, as the person sees them.</summary>
        private static async Task MapPinsPlacedAsync()
        {
            // Polls up to 200 times at 50 ms, about 10 seconds in all. The pins are read on the
            // main loop because they are UI state. A page without that map yields null, and null >
            // 0 is false, so it counts as not placed yet.
            for (var i = 0; i < 200; i++)
            {
                if (await MainLoop.InvokeAsync(() =>
                        ((NavigationPage)Application.Current.MainPage).CurrentPage.FindByName<Map>("GeoAreaMapView")?.Pins.Count > 0))
                    return;
                await Task.Delay(50);
            }
            throw new TimeoutException("No pins on the map");
        }

        private static async Task<string[]> SelectedOnServerAsync()
        {
            // Refetching makes the settings hold the server's selection rather than one left on
            // the device.
            await GeoAreaService.Instance.FetchSelectedGeoAreasAsync();
            return PlatformComponentsSettings.SelectedGeoAreaIds.OrderBy(id => id).ToArray();
        }

        [Fact]
        public async Task APersonMovesHomeThroughTheAreaTreeAndTheServerKeepsTheNewHome()
        {
            // The person starts with Eppenbrunn as home, and the available areas are fetched
            // before the page opens so the area tree has data to show.
            await Server.SignUpAsync(Eppenbrunn);
            await GeoAreaService.Instance.FetchAvailableGeoAreasAsync();
            await StartAsync();
            var saved = new TaskCompletionSource<bool>();
            // The cast picks the constructor overload that takes an action rather than
            // registration information, and both arguments are null.
            var home = await MainLoop.InvokeAsync(() => new HomeGeoAreaSelectionContentPage((Action)null, null));
            // As the login and the More pages continue: the chosen home goes to the subscription page.
            home.ContinueAction = () => home.Navigation.PushAsync(new GeoAreaSubscriptionContentPage(() => { }, () => saved.TrySetResult(true),
                home.HomeGeoAreaChanged, home.SelectedHomeGeoArea, home.AvailableNearGeoAreas, "Speichern"));
            await Phone.ShowAsync(home);

            // Tapping the current home, named on the button, opens the region tree.
            await Phone.TapAsync("[tap] Eppenbrunn");
            await Screen.Current.WaitFor("REGIONEN:");
            await Phone.TapAsync("[row] Landkreis Kaiserslautern");
            await Screen.Current.WaitFor("LANDKREIS KAISERSLAUTERN:");
            // ChooseAsync marks the row and then confirms it with the select button; the page
            // afterwards shows Otterberg as the new home.
            await Phone.ChooseAsync("[row] Otterberg", "[tap] Auswählen");
            await Screen.Current.WaitFor("[tap] Otterberg");
            await Phone.TapAsync("[tap] Weiter");
            await Screen.Current.WaitFor("Empfangsstärke");
            // Saving waits until the map has pins, so the page has finished laying out the areas
            // around the new home.
            await MapPinsPlacedAsync();
            await Phone.TapAsync("[tap] Speichern");

            // WaitAsync throws a TimeoutException after 10 seconds instead of letting the test
            // hang if the save callback never runs.
            Assert.True(await saved.Task.WaitAsync(TimeSpan.FromSeconds(10)));
            Assert.True(home.HomeGeoAreaChanged);
            await PersonService.Instance.FetchOwnPersonDataAsync();
            // The person is fetched again before reading the local database, so the home id comes
            // from the server.
            Assert.Equal(Otterberg, PersonService.Instance.GetOwnPersonFromDB().HomeAreaId);
            // The area feature's default radius of 18 km takes in Trippstadt, 16 km away.
            Assert.Equal(new[] { Otterberg, Trippstadt }, await SelectedOnServerAsync());
        }

        [Fact]
        public async Task WideningTheCircleSubscribesTheAreasInsideButNotATappedOne()
        {
            // Awaited only for its side effect: the settings then hold the selection made at
            // sign-up before the page opens.
            await Server.SignUpAsync(Eppenbrunn);
            await SelectedOnServerAsync();
            // The home area model the subscription page needs as its home parameter.
            var home = await GeoAreaService.Instance.FetchClientGeoAreaExchangeModelAsync(Eppenbrunn);
            await StartAsync();
            var saved = new TaskCompletionSource<bool>();
            // false marks the home as unchanged, and null gives the page no near areas in advance,
            // so it works them out itself.
            var page = await MainLoop.InvokeAsync(() => new GeoAreaSubscriptionContentPage(() => { }, () => saved.TrySetResult(true),
                false, home, null, "Speichern"));
            await Phone.ShowAsync(page);
            // Before any drag, only the home itself lies inside the circle.
            await Screen.Current.WaitFor("1 Gemeinde im Umkreis");

            // The slider and the map draw through the renderer, which hands on the drag and the pin tap.
            await MainLoop.InvokeAsync(() => page.FindByName<GeoSlider>("CircleSlider").Slider.Value = 12000);
            // The slider value is shown halved and in kilometres, so 12000 appears as "6 km",
            // which takes in three areas.
            await Screen.Current.WaitFor("3 Gemeinden im Umkreis von 6 km");
            var map = page.FindByName<Map>("GeoAreaMapView");
            // The pin's Tag carries the area id. Tapping the Hilst pin takes it out of the
            // selection even though it lies inside the circle.
            await MainLoop.InvokeAsync(() => map.SendPinClicked(map.Pins.First(p => ((PinData)p.Tag).EntityId == Hilst)));
            await Phone.TapAsync("[tap] Speichern");

            Assert.True(await saved.Task.WaitAsync(TimeSpan.FromSeconds(10)));
            // Inside the circle minus the tapped area leaves Eppenbrunn and Trulben.
            Assert.Equal(new[] { Eppenbrunn, Trulben }, await SelectedOnServerAsync());
        }

        [Fact]
        public async Task ARegistrationFindsTheHomeBySearchAndAcceptingTheTermsCreatesThePerson()
        {
            // The value is discarded; only the evaluation of the getter matters before AuthManager
            // is used.
            _ = Server.BaseUrl;
            // A fresh Guid in "N" format gives a new address on every run, so the registration
            // never meets an existing account.
            Assert.True(AuthManager.Instance.RegisterAndLoginEmailPassword("p" + Guid.NewGuid().ToString("N") + "@example.org", Server.Password, null));
            await StartAsync();
            // The registration pages resolve IBaseUrl through the DependencyService.
            DependencyService.Register<IBaseUrl, BaseUrlAndroid>();
            var finished = new TaskCompletionSource<bool>();
            // A temporary file serves as the profile picture. MediaFile opens it only when its
            // stream is requested, so the file must still exist at upload time.
            var photo = Path.GetTempFileName();
            File.WriteAllBytes(photo, new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
            var regInfo = new RegistrationInformation { FirstName = "Berta", LastName = "Muster", Picture = new MediaFile(photo, () => File.OpenRead(photo)) };
            // The page is passed as a factory, so ShowAsync builds it after StartAsync has merged
            // the resources.
            await Phone.ShowAsync(() => new HomeGeoAreaSelectionContentPage(regInfo, () => finished.TrySetResult(true)));

            await TapHomeAreaButtonAsync();
            // Search finds the home by name; the result row also names its district.
            await Phone.TypeAsync("[search Heimatgemeinde suchen...]", "Hilst");
            await Phone.ChooseAsync("[row] Hilst | Landkreis Südwestpfalz", "[tap] Auswählen");
            await Screen.Current.WaitFor("[tap] Hilst");
            await Phone.TapAsync("[tap] Weiter");
            await Screen.Current.WaitFor("Empfangsstärke");
            await MapPinsPlacedAsync();
            await Phone.TapAsync("[tap] Weiter");
            // Accepting the terms creates the person and calls the page's finish action.
            await Phone.TapAsync("[button] Zustimmen und registrieren");
            Assert.True(await finished.Task.WaitAsync(TimeSpan.FromSeconds(10)));

            await PersonService.Instance.FetchOwnPersonDataAsync();
            var person = PersonService.Instance.GetOwnPersonFromDB();
            Assert.Equal(("Berta", Hilst), (person.FirstName, person.HomeAreaId));
            // The uploaded picture came back with an id, so the upload reached the server.
            Assert.NotNull(person.ProfilePicture?.Id);
            // The home Hilst together with the areas the subscription page selected around it, in
            // sorted order.
            Assert.Equal(new[] { Eppenbrunn, Trulben, Hilst }, await SelectedOnServerAsync());
        }
    }
}
