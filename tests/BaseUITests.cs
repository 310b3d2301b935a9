/*
 * Drives two BaseUI popups through the simulated phone. A tap on a gallery image opens
 * GalleryPopupPage, which shows its position and closes on Back. DDPlacePicker pins the device's
 * position, takes a map tap as the chosen place and reports it to its caller through
 * OnFinishPickingLocation once "Auswählen" is tapped. UI objects are created and read only inside
 * MainLoop.InvokeAsync.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENLAVO.Xam.BaseUI;
using RENLAVO.Xam.Plugins.PlacePicker;
using Rg.Plugins.Popup.Services;
using RENLAVO.Xam.BaseUI.Extension;
using de.bravavex.vellania.dd.BaseComponents;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Platform.Android;
using Map = Xamarin.Forms.GoogleMaps.Map;
using Xunit;

namespace Tests
{
    [Collection("Device")]
    public class BaseUITests
    {
        [Fact]
        public async Task TappingAGalleryImageOpensTheGalleryPopupAndBackClosesIt()
        {
            // Debouncer state is static and outlives earlier tests, so it is cleared before any
            // tap.
            Debouncer.Reset();
            var images = new List<GalleryImage>
            {
                new GalleryImage { ImageId = "a", ImageSource = "first.png" },
                new GalleryImage { ImageId = "b", ImageSource = "second.png" }
            };
            await Phone.ShowAsync(new ContentPage { Title = "Post", Content = new GalleryView { ItemsSource = images } });

            await Phone.TapAsync("[tap] first.png");

            // "1 von 2" shows that the popup opened on the first of the two images.
            await Screen.Current.WaitFor("1 von 2");
            Assert.IsType<GalleryPopupPage>(PopupNavigation.Instance.PopupStack.Single());
            await Phone.TapAsync("[tap] Zurück");
            await Screen.Current.WaitFor("=== Post ===");
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }

        [Fact]
        public async Task APlacePickedOnTheMapComesBackToTheCaller()
        {
            Debouncer.Reset();
            // A granted permission and a set device location let the picker put the "Du" pin at
            // 51.05.
            Permissions.SetStatus(typeof(Permissions.LocationWhenInUse), PermissionStatus.Granted);
            Geolocation.DeviceLocation = new Location(51.05, 13.74);
            var caller = new ContentPage { Title = "Neuer Beitrag" };
            await Phone.ShowAsync(caller);
            DDPlacePicker.FinishPickingLocationEventArgs picked = null;
            // The picker gets a start position away from the device, so the "Du" pin check shows
            // that the device location was read.
            var picker = await MainLoop.InvokeAsync(() => new DDPlacePicker(new Position(51.0, 10.3)));
            // Subscribed before the picker is pushed, so the finishing event cannot be missed.
            picker.OnFinishPickingLocation += (s, e) => picked = e;
            await MainLoop.InvokeAsync(() => caller.Navigation.PushPopupAsync(picker));
            var map = picker.FindByName<Map>("PlacePickerMapView");
            await Screen.Current.WaitFor("Unbekannte Adresse");
            // The pins are read on the main loop, where the map's collections live.
            var pins = await MainLoop.InvokeAsync(() => map.Pins.ToList());
            Assert.Contains(pins, p => p.Label == "Du" && p.Position.Latitude == 51.05);

            // Simulates a map tap at 51.1, 13.8, which becomes the marked place.
            await MainLoop.InvokeAsync(() => map.SendMapClicked(new Position(51.1, 13.8)));
            await Screen.Current.WaitFor("Gesetzte Markierung");
            await Phone.TapAsync("[button] Auswählen");

            await Screen.Current.WaitFor("=== Neuer Beitrag ===");
            Assert.Equal(51.1, picked.SelectedPosition.Value.Latitude);
            // Only the position is reported for a tapped place; its location details stay null.
            Assert.Null(picked.SelectedLocationDetails);
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }
    }
}
