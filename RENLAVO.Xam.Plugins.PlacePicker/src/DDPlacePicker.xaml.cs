/*
 * Shows a popup map on which the user picks a location, then reports it through the finish or
 * cancel event. The constructor sets the initial camera and queues icon caching on the main
 * thread. OnAppearing hooks the tap handlers and runs InitializeMapAsync, which finds the device
 * position (or falls back to the default), places pins, reverse-geocodes an address and moves the
 * camera. Map and point-of-interest taps replace the selection; the right button raises finish (or
 * cancel if nothing is selected), while the left and back buttons raise cancel, then the popup is
 * removed. The fields currentPosition, selectedPosition and selectedLocationDetails carry state
 * between these steps, and pin code reads icons from the bitmaps dictionary by file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.GoogleMaps;
using de.bravavex.vellania.dd.BaseComponents;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;

namespace RENLAVO.Xam.Plugins.PlacePicker
{
    public partial class DDPlacePicker : PopupPage
    {
        /// <summary>
        /// Zoom used for the initial camera, for InitializeCameraPositionAsync and for the
        /// re-center button.
        /// </summary>
        private const double ZoomLevel = 17.5;
        /// <summary>
        /// Fallback position used whenever no device location is available; the constructor may
        /// replace it because readonly fields stay assignable there.
        /// </summary>
        private readonly Position defaultPosition = new Position(51.0, 10.3);
        /// <summary>
        /// Set only by the constructor; when non-null it takes priority over the device position
        /// for the selection pin and the camera.
        /// </summary>
        private readonly Position? previouslySelectedPosition;
        /// <summary>
        /// Device location once SetPinsAsync has run, otherwise the default; used for the "Du" pin
        /// and by CenterCameraAsync.
        /// </summary>
        private Position currentPosition = new Position(51.0, 10.3);
        /// <summary>
        /// The position reported on finish; null makes the right button raise cancel instead.
        /// </summary>
        private Position? selectedPosition;
        /// <summary>
        /// Address text from the most recent lookup in SetPinsAsync, or null if reverse geocoding
        /// failed.
        /// </summary>
        private string currentLocationDetails;
        /// <summary>
        /// Address text sent with the finish event; kept in step with selectedPosition.
        /// </summary>
        private string selectedLocationDetails;

        /// <summary>
        /// Bound as BindingContext; the two label texts and the visibility of the details panel are
        /// driven through it.
        /// </summary>
        private readonly DDPlacePickerViewModel _viewModel = new DDPlacePickerViewModel();

        /// <summary>
        /// Icon cache keyed by asset file name; every pin builder looks up its icon here by the
        /// same literal key.
        /// </summary>
        private Dictionary<string, BitmapDescriptor> bitmaps = new Dictionary<string, BitmapDescriptor>();

        /// <summary>
        /// This event is invoked when a place is choosen
        /// </summary>
        public event EventHandler<FinishPickingLocationEventArgs> OnFinishPickingLocation;

        /// <summary>
        /// This event is invoked when picking a places is cancelled
        /// </summary>
        public event EventHandler<CancelPickingLocationEventArgs> OnCancelPickingLocation;

        /// <summary>
        /// Event data for a finished pick; both properties are copied from the picker fields at the
        /// moment of raising.
        /// </summary>
        public class FinishPickingLocationEventArgs : EventArgs
        {
            public Position? SelectedPosition { get; set; }
            public string SelectedLocationDetails { get; set; }
        }

        /// <summary>
        /// Carries no data; only signals that no location was chosen.
        /// </summary>
        public class CancelPickingLocationEventArgs : EventArgs
        {
        }

        /// <summary>
        ///  The place picker to select a specific location
        /// </summary>
        /// <param name="defaultPosition">Default location if the current location cannot be determined</param>
        /// <param name="selectedPosition">An already selected position for initial static placement</param>
        public DDPlacePicker(Position? defaultPosition = null, Position? selectedPosition = null)
        {
            // Must run first so that PlacePickerMapView exists before it is configured below.
            InitializeComponent();
            
            //init ViewModel
            BindingContext = _viewModel;

            // When no argument is given, the field initializer value stays in effect.
            if (defaultPosition.HasValue)
            {
                this.defaultPosition = defaultPosition.Value;
            }

            // Stored before the camera setup below, which reads it.
            previouslySelectedPosition = selectedPosition;

            // The device position is not known yet, so the first view uses the previous selection
            // if there is one, else the default.
            PlacePickerMapView.InitialCameraUpdate = CameraUpdateFactory.NewPositionZoom(previouslySelectedPosition ?? this.defaultPosition, ZoomLevel);
            PlacePickerMapView.UiSettings.ZoomControlsEnabled = false;

            // Only queued here; the descriptors are created later on the main thread.
            CacheBitmaps();
            Logger.Trace("DDPlacePicker Constructor End");
        }

        /// <summary>
        /// Load desired images from assets (iOS) or drawable (Android)
        /// </summary>
        private void CacheBitmaps()
        {
            // Bitmap descriptors are created on the UI thread; the dictionary is filled
            // asynchronously after the constructor returns.
            Device.BeginInvokeOnMainThread(() =>
            {
                Logger.Trace("DDPlacePicker CacheBitmaps Start");

                // Dictionary.Add throws on a duplicate key, so this runs once, from the
                // constructor only.
                bitmaps.Add("ic_location_pointer.png", BitmapDescriptorFactory.FromBundle("ic_location_pointer.png"));
                bitmaps.Add("ic_pin_combined.png", BitmapDescriptorFactory.FromBundle("ic_pin_combined.png"));
                bitmaps.Add("ic_currentlocationpin.png", BitmapDescriptorFactory.FromBundle("ic_currentlocationpin.png"));

                Logger.Trace("DDPlacePicker CacheBitmaps End");
            });
        }

        protected override void OnAppearing()
        {
            Logger.Trace("DDPlacePicker OnAppearing Start");
            base.OnAppearing();

            // Paired with UnregisterEvents in OnDisappearing so repeated appearances do not attach
            // the handlers more than once.
            RegisterEvents();

            // Fire-and-forget on the main thread; OnAppearing returns before the location lookup
            // and pin placement have finished.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await InitializeMapAsync().ConfigureAwait(true);
            });

            Logger.Trace("DDPlacePicker OnAppearing End");
        }

        protected override void OnDisappearing()
        {
            Logger.Trace("DDPlacePicker OnDisappearing Start");
            base.OnDisappearing();

            UnregisterEvents();

            Logger.Trace("DDPlacePicker OnDisappearing End");
        }

        private void RegisterEvents()
        {
            PlacePickerMapView.MapClicked += MapClicked_HandlerAsync;
            PlacePickerMapView.PoiClicked += MapClicked_HandlerAsync;
        }

        private void UnregisterEvents()
        {
            PlacePickerMapView.MapClicked -= MapClicked_HandlerAsync;
            PlacePickerMapView.PoiClicked -= MapClicked_HandlerAsync;
        }

        private async Task InitializeMapAsync()
        {
            Logger.Trace("DDPlacePicker InitializeMapAsync Start");

            // Removes pins left from an earlier appearance before new ones are placed.
            PlacePickerMapView.Pins.Clear();
            // Must finish before the camera step, which reads currentPosition as set by
            // SetPinsAsync.
            await SetPinsAsync().ConfigureAwait(true);
            await InitializeCameraPositionAsync().ConfigureAwait(true);

            Logger.Trace("DDPlacePicker InitializeMapAsync End");
        }

        private async Task SetPinsAsync()
        {
            Logger.Trace("DDPlacePicker SetPinsAsync Start");

            // Only checks the current status; no prompt is shown by this call.
            var hasLocationPermission = (await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>().ConfigureAwait(true)) == PermissionStatus.Granted;

            try
            {
                if (!hasLocationPermission)
                {
                    Logger.Debug("Location Permission not set, requesting permission...");
                    // The result is discarded; the call is made so Xamarin.Essentials asks for
                    // location permission, after which the status is read again.
                    await Geolocation.GetLastKnownLocationAsync().ConfigureAwait(true);

                    // Re-read so that a permission granted in the prompt is used for this run.
                    hasLocationPermission = (await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>().ConfigureAwait(true)) == PermissionStatus.Granted;
                    Logger.Debug("Location Permission: " + hasLocationPermission);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
                // If the prompt path throws, the status is still re-read rather than assumed
                // denied.
                hasLocationPermission = (await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>().ConfigureAwait(true)) == PermissionStatus.Granted;
            }

            if (hasLocationPermission)
            {
                try
                {
                    Logger.Debug("Requesting location");

                    // Medium accuracy with a three-second timeout.
                    Location location =
                        await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium,
                                new TimeSpan(0, 0, 3)))
                            .ConfigureAwait(true);

                    // A null result falls back to the default position, like a denied permission.
                    if (location != null)
                    {
                        Logger.Debug($"Location: {location.Latitude}; {location.Longitude}");
                        currentPosition = new Position(location.Latitude, location.Longitude);
                    }
                    else
                    {
                        Logger.Error("Unable to get location, position null. Using default location");
                        currentPosition = defaultPosition;
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Unable to get location, position null. Using Optional Location", e);
                    // The alert is queued and not awaited, so the method continues with the
                    // default position while it shows.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await DisplayAlert("Huch", "Wir haben Probleme deine genaue Position zu finden!", "OK");
                    });
                    currentPosition = defaultPosition;
                }
            }
            else
            {
                Logger.Debug("Using default position as current position");
                currentPosition = defaultPosition;
            }


            // With a previous selection, that position gets the pointer pin and the device
            // position gets its own pin; without one, a single combined pin marks both.
            if (previouslySelectedPosition != null)
            {
                try
                {
                    // Makes the earlier choice the active selection, so pressing select without
                    // tapping returns it unchanged.
                    selectedPosition = previouslySelectedPosition;

                    _viewModel.FirstLabelText = "Gesetzte Markierung";

                    Logger.Trace("Requesting Location details for previously selected position");
                    // Lookup runs on the previous position, not the device position; a null result
                    // shows "Unbekannte Adresse" in the label.
                    var locationDetails = await GetLocationDetailsAsync(selectedPosition.Value).ConfigureAwait(true);
                    currentLocationDetails = locationDetails;
                    Logger.Debug("Location details for previously selected position: " + currentLocationDetails);

                    _viewModel.SecondLabelText = currentLocationDetails ?? "Unbekannte Adresse";
                    selectedLocationDetails = currentLocationDetails;

                    // Add own Current Position
                    AddCurrentLocationPin();

                    // Add Selected Position
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            Logger.Trace("Creating previous selected position pin");
                            var selectedPin = new Pin
                            {
                                Position = selectedPosition.Value,
                                Label = currentLocationDetails ?? "Unbekannte Adresse",
                                Icon = bitmaps["ic_location_pointer.png"]
                            };
                            Logger.Trace("Adding previous selected position pin");
                            PlacePickerMapView.Pins.Add(selectedPin);

                            // Centers the icon on the coordinate instead of its default anchor
                            // point.
                            selectedPin.Anchor = new Point(0.5, 0.5);

                            Logger.Debug("Added previous selected position pin");
                        }
                        catch (Exception e)
                        {
                            Logger.Error("Unable to create pin: ", e);
                        }
                    });
                }
                catch (Exception e)
                {
                    Logger.Error("Unable to get location, position null. location permission is not allowed", e);
                }
            }
            else
            {
                try
                {
                    // With no earlier choice, the device (or default) position is the selection,
                    // so select can be pressed right away.
                    selectedPosition = currentPosition;

                    // Add Your Own Current Position
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            Logger.Trace("Creating combined position pin");
                            // Combined icon because the device position and the selection are the
                            // same point here.
                            var ownPin = new Pin
                            {
                                Position = currentPosition,
                                Label = "Du",
                                Icon = bitmaps["ic_pin_combined.png"]
                            };
                            Logger.Trace("Adding combined position pin");
                            PlacePickerMapView.Pins.Add(ownPin);

                            ownPin.Anchor = new Point(0.5, 0.5);
                            Logger.Debug("Added combined position pin");
                        }
                        catch (Exception e)
                        {
                            Logger.Error("Unable to create pin: ", e);
                        }
                    });

                    Logger.Trace("Requesting Location details for current position");
                    // The pin is queued before this lookup, so its label is the fixed "Du" and not
                    // the address.
                    var locationDetails = await GetLocationDetailsAsync(currentPosition).ConfigureAwait(true);
                    currentLocationDetails = locationDetails;
                    Logger.Debug("Location details for current position: " + currentLocationDetails);

                    _viewModel.SecondLabelText = currentLocationDetails ?? "Unbekannte Adresse";
                    selectedLocationDetails = currentLocationDetails;
                }
                catch (Exception e)
                {
                    Logger.Error("Unable to get location, position null. location permission is not allowed", e);
                }
            }

            Logger.Trace("DDPlacePicker SetPinsAsync End");
        }

        private async Task InitializeCameraPositionAsync()
        {
            Logger.Trace("DDPlacePicker InitializeCameraPositionAsync Start");

            // Centers on the previous selection if given, otherwise on the position SetPinsAsync
            // determined.
            if (previouslySelectedPosition != null)
            {
                await PlacePickerMapView.MoveCamera(CameraUpdateFactory.NewPositionZoom(previouslySelectedPosition.Value, ZoomLevel)).ConfigureAwait(true);
            }
            else
            {
                await PlacePickerMapView.MoveCamera(CameraUpdateFactory.NewPositionZoom(currentPosition, ZoomLevel)).ConfigureAwait(true);
            }

            Logger.Trace("DDPlacePicker InitializeCameraPositionAsync End");
        }

        /// <summary>
        /// Overloads share one name; C# picks the one matching each event's delegate type in
        /// RegisterEvents. A point-of-interest tap uses the POI's coordinate.
        /// </summary>
        private async void MapClicked_HandlerAsync(object sender, PoiClickedEventArgs e)
        {
            Logger.Trace("DDPlacePicker MapLongClicked_HandlerAsync Start");

            Position pos = e.Poi.Position;
            await HandleClickedPositionAsync(pos).ConfigureAwait(true);
        }

        /// <summary>
        /// Plain map-tap overload; the event always supplies the args, so the null default is never
        /// used by the subscription.
        /// </summary>
        private async void MapClicked_HandlerAsync(object sender, MapClickedEventArgs e = null)
        {
            Logger.Trace("DDPlacePicker MapLongClicked_HandlerAsync Start");

            Position pos = e.Point;
            await HandleClickedPositionAsync(pos).ConfigureAwait(true);
        }

        /// <summary>
        /// The address is fetched before the pins are cleared, so the old pins stay visible during
        /// the lookup. Afterwards the map holds exactly one selection pin plus the current-location
        /// pin, and a later tap replaces both.
        /// </summary>
        private async Task HandleClickedPositionAsync(Position clickedPosition)
        {
            var locationDetails = await GetLocationDetailsAsync(clickedPosition).ConfigureAwait(true);
            // Runs on the captured context because the await above keeps ConfigureAwait(true).
            PlacePickerMapView.Pins.Clear();

            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        var pin = new Pin
                        {
                            Position = clickedPosition,
                            Label = locationDetails ?? "Unbekannte Adresse",
                            Icon = bitmaps["ic_location_pointer.png"]
                        };
                        PlacePickerMapView.Pins.Add(pin);

                        pin.Anchor = new Point(0.5, 0.5);
                    }
                    catch (Exception e)
                    {
                        Logger.Error("Unable to create pin: ", e);
                    }
                });

                // Add Own Current Position
                AddCurrentLocationPin();

                // Label, panel and selection fields are updated together so that finish reports
                // what the panel shows.
                _viewModel.FirstLabelText = "Gesetzte Markierung";
                _viewModel.SecondLabelText = locationDetails ?? "Unbekannte Adresse";
                selectedLocationDetails = locationDetails;
                // Shows the details panel that OnCloseDetailButtonClicked hides again.
                _viewModel.LocationDetailsIsVisible = true;
                selectedPosition = clickedPosition;
            }
            catch (Exception e)
            {
                Logger.Error("Unable to create pin: ", e);
            }

            Logger.Trace("DDPlacePicker MapLongClicked_HandlerAsync End");
        }

        /// <summary>
        /// Debounced with a key built from the class and method name and a one-second window.
        /// </summary>
        private async void OnCurrentLocationButtonClicked(object sender, EventArgs e)
        {
            await Debouncer.DebounceAsync(nameof(DDPlacePicker) + "." + nameof(OnCurrentLocationButtonClicked), async () =>
            {
                await CenterCameraAsync().ConfigureAwait(true);
            }, TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Drops the selection: only the current-location pin remains and both selection fields
        /// become null, so the right button then raises cancel.
        /// </summary>
        private void OnCloseDetailButtonClicked(object sender, EventArgs e)
        {
            Debouncer.Debounce(nameof(DDPlacePicker) + "." + nameof(OnCloseDetailButtonClicked), () =>
            {
                Logger.Trace("DDPlacePicker OnCloseDetailButtonClicked Start");

                _viewModel.LocationDetailsIsVisible = false;

                PlacePickerMapView.Pins.Clear();
                // Add Own Current Position
                AddCurrentLocationPin();

                selectedPosition = null;
                selectedLocationDetails = null;

                Logger.Trace("DDPlacePicker OnCloseDetailButtonClicked End");
            }, TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Always returns to the device or default position, never to the selection, and animates
        /// rather than jumps.
        /// </summary>
        private async Task CenterCameraAsync()
        {
            Logger.Trace("DDPlacePicker CenterCameraAsync Start");

            await PlacePickerMapView.AnimateCamera(CameraUpdateFactory.NewPositionZoom(currentPosition, ZoomLevel)).ConfigureAwait(true);

            Logger.Trace("DDPlacePicker CenterCameraAsync End");
        }

        /// <summary>
        /// Adds the current used position to the map
        /// </summary>
        private void AddCurrentLocationPin()
        {
            // Queued on the main thread; the icon comes from the cache filled in CacheBitmaps.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    Logger.Trace("Creating current position pin");
                    var ownPin = new Pin
                    {
                        Position = currentPosition,
                        Label = "Du",
                        Icon = bitmaps["ic_currentlocationpin.png"]
                    };
                    Logger.Trace("Adding current position pin");
                    PlacePickerMapView.Pins.Add(ownPin);

                    ownPin.Anchor = new Point(0.5, 0.5);
                    Logger.Debug("Added current position pin");
                }
                catch (Exception e)
                {
                    Logger.Error("Unable to add current location pin: ", e);
                }
            });
        }

        /// <summary>
        /// Gets a plausible address for the given position via the reverse geocoding
        /// </summary>
        /// <param name="position">Position to gather location details</param>
        /// <returns></returns>
        private async Task<string> GetLocationDetailsAsync(Position position)
        {
            try
            {
                // Stays empty on platforms other than iOS and Android, so those return "" rather
                // than null.
                string result = "";

                var geocoder = new Geocoder();
                // Only the first candidate address is used; the null-conditional keeps a null
                // sequence from throwing, and an empty sequence gives null.
                var possibleAddresses = (await geocoder.GetAddressesForPositionAsync(position).ConfigureAwait(true))?.FirstOrDefault();

                // The two platforms return the address in different shapes, newline-separated on
                // iOS and comma-separated on Android, so each has its own parser.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    result = ParseGeocodingResultIOS(possibleAddresses);
                }
                else if (Device.RuntimePlatform == Device.Android)
                {
                    result = ParseGeocodingResultAndroid(possibleAddresses);
                }

                return result;
            }
            catch (Exception e)
            {
                Logger.Error(e.Message, e);
                // Any geocoding failure yields null, which callers show as "Unbekannte Adresse".
                return null;
            }
        }

        /// <summary>
        /// Parses the result of the reverse geocoding.
        /// </summary>
        /// <param name="locationDetail">String of the reverse geocoding</param>
        /// <returns></returns>
        private static string ParseGeocodingResultIOS(string locationDetail)
        {
            // A null address from the lookup is passed straight through as null.
            if (locationDetail == null)
            {
                return null;
            }

            //normalize list of addresses
            var addresses = locationDetail.Split(new[] { '\n' }).Select(s => s.Trim()).ToList();
            // Removes only the first exact "Unnamed Road" entry; for example "A\nUnnamed Road\nB"
            // becomes "A, B".
            addresses.Remove("Unnamed Road");
            var address = string.Join(", ", addresses);

            // An input that is only "Unnamed Road", or only whitespace, joins to "" and is
            // returned as null.
            if (string.IsNullOrEmpty(address))
            {
                Logger.Error("The result of the reverse geocoding from the selected location did not provide the expected data.");
                return null;
            }
            return address;
        }

        /// <summary>
        /// Parses the result of the reverse geocoding.
        /// </summary>
        /// <param name="locationDetail">String of the reverse geocoding</param>
        /// <returns></returns>
        private static string ParseGeocodingResultAndroid(string locationDetail)
        {
            // A null address from the lookup is passed straight through as null.
            if (locationDetail == null)
            {
                return null;
            }

            //normalize list of addresses
            var addresses = locationDetail.Split(new[] { ',' }).Select(s => s.Trim()).ToList();
            // Same cleanup as on iOS but on comma-split parts; for example "A, Unnamed Road, B"
            // becomes "A, B".
            addresses.Remove("Unnamed Road");
            var address = string.Join(", ", addresses);

            // An input that is only "Unnamed Road" leaves an empty list, joins to "" and returns
            // null.
            if (string.IsNullOrEmpty(address))
            {
                Logger.Error("The result of the reverse geocoding from the selected location did not provide the expected data.");
                return null;
            }
            return address;
        }

        /// <summary>
        /// Invokes the event to cancel picking a location
        /// </summary>
        private void NotifyCancelPickingLocation()
        {
            // The null-conditional skips raising when nothing is subscribed.
            OnCancelPickingLocation?.InvokeSafely(this, new CancelPickingLocationEventArgs());
        }

        /// <summary>
        /// Invokes the event to finish picking a location
        /// </summary>
        private void NotifyFinishPickingLocation()
        {
            // SelectedLocationDetails may be null or empty even when a position is set, if the
            // address lookup failed.
            OnFinishPickingLocation?.InvokeSafely(this, new FinishPickingLocationEventArgs()
            {
                SelectedPosition = selectedPosition,
                SelectedLocationDetails = selectedLocationDetails
            });
        }

        // Triggered when the select button is pressed
        private async void OnRightButtonTapAsync(object sender, EventArgs e)
        {
            // Null-conditionals keep the log line from throwing when nothing is selected.
            Logger.Info("[DDPlacePicker] Finishing picking a place: " + selectedPosition?.Latitude + ", " + selectedPosition?.Longitude);

            // No selection is reported as cancel, so subscribers receive at most one of the two
            // events per button press.
            if (selectedPosition == null)
            {
                NotifyCancelPickingLocation();
            }
            else
            {
                NotifyFinishPickingLocation();
            }

            try
            {
                // The event is raised before removal, so subscribers run while the popup is still
                // open; a failed removal is logged, not rethrown.
                await Navigation.RemovePopupPageAsync(this).ConfigureAwait(true);
            }
            catch (Exception ex)
            {
                Logger.Warn("[DDPlacePicker] Exception while poping popup in OnRightButtonTap: " + ex.Message, ex);
            }
        }

        // Triggered when canelce is pressed
        private async void OnLeftButtonTapAsync(object sender, EventArgs e)
        {
            Logger.Info("[DDPlacePicker] Cancel picking a place");
            // Cancel is raised regardless of any current selection.
            NotifyCancelPickingLocation();

            try
            {
                await Navigation.RemovePopupPageAsync(this).ConfigureAwait(true);
            }
            catch (Exception ex)
            {
                Logger.Warn("[DDPlacePicker] Exception while poping popup in OnLeftButtonTap: " + ex.Message, ex);
            }
        }

        // Whenever the back button is pressed on Android
        protected override bool OnBackButtonPressed()
        {
            Logger.Info("[DDPlacePicker] Cancel picking a place");
            // Raised synchronously before the popup removal is queued.
            NotifyCancelPickingLocation();

            // The method must return a bool synchronously, so the async removal is queued on the
            // main thread instead of awaited.
            Device.BeginInvokeOnMainThread(async() =>
            {
                try
                {
                    await Navigation.RemovePopupPageAsync(this).ConfigureAwait(true);
                }
                catch (Exception ex)
                {
                    Logger.Warn("[DDPlacePicker] Exception while poping popup in OnLeftButtonTap: " + ex.Message, ex);
                }
            });
            // Returning true marks the back press as handled, so the default back navigation does
            // not also run.
            return true;
        }
    }
}
