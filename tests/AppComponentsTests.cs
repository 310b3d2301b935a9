/*
 * Checks LocationService against the permission and geolocation test doubles. A granted prompt
 * leads to a read position, which becomes LastKnownLocation and feeds the distance helpers. A
 * refused prompt gives no position and leaves the last known one as it was.
 */
using System.Threading.Tasks;
using RENLAVO.AppComponents.Service;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace Tests
{
    [Collection("Device")]
    public class LocationServiceTests
    {
        [Fact]
        public async Task AsksForThePermissionThenReadsThePhonesPosition()
        {
            Permissions.SetStatus(typeof(Permissions.LocationWhenInUse), PermissionStatus.Unknown);
            Permissions.PromptAnswer = PermissionStatus.Granted;
            // This point lies about 1.47 degrees of latitude and 0.34 of longitude from the target
            // used below, roughly 163 km north and 23 km west, so the distance comes out near 165
            // km.
            Geolocation.DeviceLocation = new Location(51.05, 13.74);

            var position = await LocationService.LoadCurrentPositionAsync();

            Assert.Equal(51.05, position.Latitude);
            Assert.Same(position, LocationService.LastKnownLocation);
            var distance = await LocationService.CurrentDistanceToAsync(new Location(52.52, 13.40));
            Assert.InRange(distance, 163, 166);
            // A null end point yields 0 rather than an exception.
            Assert.Equal(0, LocationService.GetDistance(null, position));
        }

        [Fact]
        public async Task ARefusedPermissionGivesNoPosition()
        {
            Permissions.SetStatus(typeof(Permissions.LocationWhenInUse), PermissionStatus.Unknown);
            Permissions.PromptAnswer = PermissionStatus.Denied;
            Geolocation.DeviceLocation = new Location(51.05, 13.74);
            var before = LocationService.LastKnownLocation;
            await Phone.ShowAsync(new ContentPage { Title = "Karte" });

            // The request runs on the main loop while the test answers the dialog it raises
            // through the screen, then awaits the pending task.
            var asked = MainLoop.InvokeAsync(LocationService.CheckAndRequestLocationPermissionAsync);
            await Screen.Current.WaitFor("Standortzugriff erlauben");
            await Screen.Current.Type("Später");
            Assert.False(await asked);
            Assert.Null(await LocationService.TryLoadCurrentPositionAsync());
            Assert.Same(before, LocationService.LastKnownLocation);
            // Puts the granted answer back for later tests in the Device collection.
            Permissions.PromptAnswer = PermissionStatus.Granted;
        }
    }
}
