/*
 * Shows a modal popup with a street map centred on one coordinate and marked by a single pin,
 * labelled with the given name and drawn with a view-based icon. The constructor builds the map,
 * pin and camera in code and adds the map to MapGrid, so InitializeComponent must run first. Each
 * time the page appears, the location-permission status decides whether the user's own position is
 * shown. A click handler passes the coordinate to the platform map app, and the right title-bar
 * button closes the popup.
 */
using System;
using System.Globalization;
using RENLAVO.Xam.BaseUI.BaseModal;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using de.bravavex.vellania.dd.BaseComponents;
using Map = Xamarin.Forms.GoogleMaps.Map;
using PermissionStatus = Plugin.Permissions.Abstractions.PermissionStatus;

namespace DorfFunkShared.Shared.UI
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationPopUp : BaseModalPage
    {
        private Map map;
        public String location { get; set; }
        public Pin pin { get; set; }
        public Xamarin.Forms.GoogleMaps.Position position { get; set; }

        public LocationPopUp(String name,Xamarin.Essentials.Location pos)
        {
            InitializeComponent();
            // Converts the Essentials location into the GoogleMaps position that the pin, the
            // camera and the directions link all share.
            position = new Xamarin.Forms.GoogleMaps.Position(pos.Latitude, pos.Longitude);
            SetTitleBarContents(ModalType.TitleWithRightTextButton, "", "Fertig");
            location = name;
            map = new Map
            {
                MapType = MapType.Street,
                MyLocationEnabled = false,
            };
            MapGrid.Children.Add(map);
            map.PinClicked += (object sender, PinClickedEventArgs args) =>
            {
                // Marking the click handled suppresses the map's default reaction to tapping the
                // pin.
                args.Handled = true;
            };

            pin = new Pin
            {
                
                Type = PinType.Place,
                Position = position,
                Label = location,
                Icon = Marker.getMarker(location)
            };
            map.Pins.Add(pin);

            // Starts the camera on the pin at zoom 12 rather than on the map's default view.
            map.InitialCameraUpdate = CameraUpdateFactory.NewPositionZoom(position, 12);
            map.UiSettings.ZoomControlsEnabled = false;
            this.EnableAutocloseOnNavigation(true,true);
        }

        void Handle_Clicked(object sender, System.EventArgs e)
        {
            LaunchMapApp();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Re-checked on every appearance, so a permission granted while the popup was hidden
            // takes effect when it reappears.
            PermissionStatus permissionStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);

            if (permissionStatus == PermissionStatus.Granted)
            {
                map.MyLocationEnabled = true;
            }
            else
            {
                // Any status other than Granted hides the user's own location.
                map.MyLocationEnabled = false;
            }

         }

        public void LaunchMapApp()
        {
            // Invariant culture keeps a dot as the decimal separator, so a German device writes
            // 51.5 and not "51,5", which would break the comma-joined pair.
            var lat = position.Latitude.ToString(CultureInfo.InvariantCulture).Replace(',', '.');
            var lon = position.Longitude.ToString(CultureInfo.InvariantCulture).Replace(',', '.');
            var latLonString = lat + "," + lon;

            // iOS gets an Apple Maps directions link, and every other platform gets a Google Maps
            // directions URL; both take "lat,lon".
            if (Device.RuntimePlatform == "iOS")
            {
                Device.OpenUri(new Uri($"http://maps.apple.com/?daddr=" +
                                       latLonString));
            }
            else
            {
                Device.OpenUri(new Uri($"https://www.google.com/maps/dir/?api=1&destination=" +
                                       latLonString));
            }
        }

        protected override async void OnRightButtonTap(object sender, EventArgs e)
        {
            base.OnRightButtonTap(sender, e);
            // A failed pop is logged rather than left to escape this async void handler.
            try
            {
                await Navigation.PopPopupAsync();
            }
            catch (Exception ex)
            {
                Logger.Warn("Navigation exception: " + ex.Message, ex);
            }
        }

    }
}
