/*
 * Shows a map centred on a main geo area, with nearby leaf areas as pins inside a resizable
 * circle, and hands the chosen area ids back through a callback. The static distances size the
 * slider, the circle and the fetch radius, and InitDistances can override them from a feature. The
 * constructor filters the passed areas and builds the circle and slider. OnAppearing then fetches
 * areas if none were given, places the pins and fits the circle around the preselected areas.
 * Slider moves resize the circle, zoom the camera and auto-select pins inside it. Camera zoom
 * decides whether pins can be toggled by tapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using RENLAVO.PlatformComponents.Service.Features;
using RENLAVO.PlatformComponents.Service.Features.Storage;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Service.GeoArea.Exchange.Model;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using RENLAVO.Xam.BaseUI.LoadingIndicator;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using de.bravavex.vellania.dd.SharedComponents.Util;
using de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection;
using de.bravavex.vellania.dd.SharedUI.Renderer.GeoAreaSlider;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;
using Label = Xamarin.Forms.Label;
using Map = Xamarin.Forms.GoogleMaps.Map;
using NavigationPage = Xamarin.Forms.NavigationPage;
using Position = Xamarin.Forms.GoogleMaps.Position;

namespace DorfFunkShared.Shared.UI.Groups.GroupCreation.GeoAreas
{
    /// <summary>
    /// Allows the selection/deselection of existing child geo areas of the geo area with the give id
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class GroupGeoAreaPerimeterContentPage : BaseContentPage
    {
        /// <summary>
        /// Icons for non-home pins when zoomed in past the selection level; the INACTIVE variants
        /// are used at or below it.
        /// </summary>
        private const string SELECTED_PIN_IMAGE_SOURCE_ASSET = "ic_geoarea_other_unsubscribe.png";
        private const string UNSELECTED_PIN_IMAGE_SOURCE_ASSET = "ic_geoarea_other_subscribe.png";
        private const string INACTIVE_SELECTED_PIN_IMAGE_SOURCE_ASSET = "ic_geoarea_other_selected.png";
        private const string INACTIVE_UNSELECTED_PIN_IMAGE_SOURCE_ASSET = "ic_geoarea_other_inactive.png";

        private const string HOME_PIN_IMAGE_SOURCE_ASSET = "ic_geoarea_home.png";
        /// <summary>
        /// Zoom threshold used throughout: pins are selectable only when the camera zoom is
        /// strictly greater than 10, and taps are ignored below 10.
        /// </summary>
        private const double SELCTION_ZOOM_LEVEL = 10;

        private const string GEO_AREA_SELECTION_FEATURE_IDENTIFIER = "de.welverel.vellania.dd.dorffunk.geoarea-selection";

        /// <summary>
        /// The centre area: its position centres the camera and circle, its id tags the circle and
        /// home pin, and it is excluded from the selectable areas.
        /// </summary>
        private readonly ClientGeoAreaExchangeModel mainGeoArea;
        /// <summary>
        /// Rebuilt on every PlaceGeoAreaPins call; it holds only the nearby areas, not the home
        /// pin, so the farthest-selected calculation never sees the main area.
        /// </summary>
        private List<PinData> pinList;
        /// <summary>
        /// When true, InitDistances returns at once and the distances below keep their current
        /// values.
        /// </summary>
        public static bool IgnoreDistancesFromFeature { get; set; } = false;
        /// <summary>
        /// These distances are circle diameters in meters; half of each is used as a radius, so MAX
        /// 36000 caps fetching and pin placement at 18 km.
        /// </summary>
        public static double MIN_ZOOM_DISTANCE_METERS { get; set; } = 1000;
        public static double DEFAULT_ZOOM_DISTANCE_METERS { get; set; } = 18000;
        public static double MIN_ZOOM_CHANGE_DISTANCE_METERS { get; set; } = 5000;
        public static double MAX_ZOOM_DISTANCE_METERS { get; set; } = 36000;

        /// <summary>
        /// Ids the user explicitly turned off; growing the circle auto-selects every pin inside it
        /// except these, and PlaceGeoAreaPins never marks them selected.
        /// </summary>
        private List<string> deselectedGeoAreaIds = new List<string>();
        /// <summary>
        /// One cache for both icon bitmaps ("True_False_False" style keys) and label bitmaps
        /// ("id_name" keys).
        /// </summary>
        private Dictionary<string, BitmapDescriptor> bitmaps = new Dictionary<string, BitmapDescriptor>();
        private PinData homePinData;
        /// <summary>
        /// Last applied camera zoom; OnZoomChanged compares it with the new zoom to detect crossing
        /// the selection level, and PlaceGeoAreaPins uses it for selectability.
        /// </summary>
        private double oldZoom;
        private List<ClientGeoAreaExchangeModel> availableNearGeoAreas;

        /// <summary>
        /// Ids the caller marked as selected; when non-empty they decide the initial selection
        /// instead of the circle, and they are replaced by the confirmed list on the right button.
        /// </summary>
        private List<string> selectedGeoAreaIds;
        /// <summary>
        /// Pixels taken off the shorter map side before fitting a diameter, leaving space around
        /// the circle.
        /// </summary>
        private const int CIRCLE_MARGIN = 32;
        private Action<GeoAreaSelectionResult> selectedFunction;
        /// <summary>
        /// Set while the slider is held down, so camera idle events during a drag do not
        /// re-evaluate pins.
        /// </summary>
        private bool ignoreZoomChange;

        /// <summary>
        /// Updates the static default and maximum diameters from the geo area selection feature;
        /// the constructor reads them, so this must complete before the page is created to have any
        /// effect. Values persist for all later pages.
        /// </summary>
        public static async Task InitDistances(string geoAreaId = null)
        {
            if (IgnoreDistancesFromFeature)
            {
                return;
            }

            if (FeatureManager.IsFeatureEnabled(GEO_AREA_SELECTION_FEATURE_IDENTIFIER))
            {
                try
                {
                    // Starts from the stored feature and, when an area id is given, replaces it
                    // with that area's default feature fetched without persisting; a missing match
                    // there leaves feature null.
                    StoredFeature feature = FeatureService.Instance.GetFeatureByName(GEO_AREA_SELECTION_FEATURE_IDENTIFIER);
                    if (geoAreaId != null)
                    {
                        feature = (await FeatureService.Instance.FetchDefaultFeaturesNonPersistingAsync(geoAreaId)
                            .ConfigureAwait(true))
                            .FirstOrDefault(f => f.FeatureIdentifier == GEO_AREA_SELECTION_FEATURE_IDENTIFIER);
                    }

                    if (feature == null)
                    {
                        Logger.Debug("No SelectableGeoAreaRadiusValueFeature found for geoAreaId '" + geoAreaId + "'");
                        return;
                    }

                    if (!feature.Enabled)
                    {
                        return;
                    }

                    SelectableGeoAreaRadiusValueFeature radiusFeature = new SelectableGeoAreaRadiusValueFeature(feature);
                    if (radiusFeature.DefaultRadiusMeter > 0)
                    {
                        // The feature gives radii, the page works in diameters: DefaultRadiusMeter
                        // 7500 makes the default diameter 15000. Zero or negative values leave the
                        // current value untouched.
                        DEFAULT_ZOOM_DISTANCE_METERS = radiusFeature.DefaultRadiusMeter * 2;
                    }

                    if (radiusFeature.MaxRadiusMeter > 0)
                    {
                        MAX_ZOOM_DISTANCE_METERS = radiusFeature.MaxRadiusMeter * 2;
                    }
                }
                catch (Exception e)
                {
                    // Any failure while fetching or parsing is logged and the previous distances
                    // stay in place.
                    Logger.Error(
                        "Couldn't init distances from SelectableGeoAreaRadiusValueFeature:" + e.Message, e);
                }
            }
        }

        //Allows to set custom labels next to the unselected geo areas!
        public bool CustomLabelsEnabled { get; set; }

        /// <summary>
        /// Builds the map circle and slider immediately, so the static distances must be final by
        /// now. Event handlers on the map are attached later in OnAppearing.
        /// </summary>
        public GroupGeoAreaPerimeterContentPage(Action<GeoAreaSelectionResult> selectedFunction,
            ClientGeoAreaExchangeModel mainGeoArea,
            List<string> selectedGeoAreaIds,
            List<ClientGeoAreaExchangeModel> availableNearGeoAreas)
        {
            InitializeComponent();
            this.selectedFunction = selectedFunction;
            NavigationPage.SetHasNavigationBar(this, false);
            // Keeps content inside the iOS safe area, since the navigation bar is hidden.
            On<iOS>().SetUseSafeArea(true);
            RightButton.Text = "Fertig";
            this.mainGeoArea = mainGeoArea;
            this.selectedGeoAreaIds = selectedGeoAreaIds;
            this.availableNearGeoAreas = availableNearGeoAreas;
            if (this.availableNearGeoAreas != null)
            {
                // Keeps only areas with a valid centre, whose Leaf flag is not false (null counts
                // as leaf), and that are not the main area itself; the same filter is applied to
                // fetched areas.
                this.availableNearGeoAreas = this.availableNearGeoAreas
                    .Where(ga => ga.Center?.IsValidLocation ?? false)
                    .Where(ga => ga.Leaf != false)
                    .Where(ga => ga.Id != mainGeoArea.Id).ToList();
            }

            // The timeout event comes from the indicator started in OnRightButtonTap and shows an
            // alert.
            TimeoutActivityIndicator.ActivityIndicatorTimeoutEvent += ActivityIndicatorTimeoutEventHandler;

            InitializeMap();
            InitializeSlider();
        }

        /// <summary>
        /// Order matters: areas must be loaded before pins are placed, and
        /// InitializePreviouslySelectedAreas needs the pinList built by PlaceGeoAreaPins. Handlers
        /// attached here are detached in OnDisappearing, so repeated appearances do not stack them.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await LoadAvailableNearGeoAreas();
            GeoAreaMapView.UiSettings.ZoomControlsEnabled = false;
            GeoAreaMapView.PinClicked += OnPinClicked;
            GeoAreaMapView.CameraIdled += OnCameraIdled;
            PlaceGeoAreaPins();
            // From here on the camera is set by InitializePreviouslySelectedAreas, so height
            // changes no longer reset it to the default zoom.
            GeoAreaMapView.PropertyChanged -= GeoAreaMapView_PropertyChanged;
            TimeoutActivityIndicator.StopActivityIndicator();
            InitializePreviouslySelectedAreas();
        }

        /// <summary>
        /// Fetches only when the constructor received no areas or an empty list; otherwise the
        /// supplied areas are kept.
        /// </summary>
        private async Task LoadAvailableNearGeoAreas()
        {
            if (availableNearGeoAreas?.Any() == true)
            {
                return;
            }

            // MAX/2000 turns the maximum diameter in meters into a radius in kilometres: 36000
            // gives 18.
            availableNearGeoAreas = await GeoAreaService.Instance.FetchNearestGeoAreasAsync(
                mainGeoArea.Center.Latitude.Value,
                mainGeoArea.Center.Longitude.Value,
                MAX_ZOOM_DISTANCE_METERS / 2000).ConfigureAwait(false);
            availableNearGeoAreas = availableNearGeoAreas?.Where(ga => ga.Center?.IsValidLocation ?? false)
                .Where(ga => ga.Leaf != false).Where(ga => ga.Id != mainGeoArea.Id).ToList();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            GeoAreaMapView.PinClicked -= OnPinClicked;
            GeoAreaMapView.CameraIdled -= OnCameraIdled;
        }

        /// <summary>
        /// Both the custom control and its inner slider get the same range and default; the inner
        /// slider's ValueChanged drives camera zoom and pin selection.
        /// </summary>
        private void InitializeSlider()
        {
            CircleSlider.Maximum = MAX_ZOOM_DISTANCE_METERS;
            CircleSlider.Value = DEFAULT_ZOOM_DISTANCE_METERS;
            CircleSlider.Minimum = MIN_ZOOM_DISTANCE_METERS;
            CircleSlider.Slider.Maximum = MAX_ZOOM_DISTANCE_METERS;
            CircleSlider.Slider.Value = DEFAULT_ZOOM_DISTANCE_METERS;
            CircleSlider.Slider.Minimum = MIN_ZOOM_DISTANCE_METERS;
            CircleSlider.Slider.ValueChanged += CircleSlider_OnValueChanged;

            // Touch events exist only on CustomSlider; without them ignoreZoomChange never becomes
            // true and camera idles are always processed.
            if (CircleSlider.Slider is CustomSlider customSlider)
            {
                customSlider.TouchUpInside += OnSliderTouchUp;
                customSlider.TouchUpOutside += OnSliderTouchUp;
                customSlider.TouchDown += OnSliderTouchDown;
            }
        }

        /// <summary>
        /// Fits the circle around the farthest selected area plus half the minimum diameter.
        /// Example: farthest selected at 7.2 km gives radius 7700 m and diameter 15400 m.
        /// </summary>
        private void InitializePreviouslySelectedAreas()
        {
            var radius = GetDistanceInMetersToTheFarthestSelectedGeoArea() + MIN_ZOOM_DISTANCE_METERS / 2;
            // On first fit, every pin inside the new radius that is not among the preselected ids
            // is recorded as deselected, so the auto-selection in SetZoomLevelForDiameterAsync
            // does not turn it on.
            if (deselectedGeoAreaIds == null || !deselectedGeoAreaIds.Any())
            {
                if (selectedGeoAreaIds?.Any() == true)
                {
                    deselectedGeoAreaIds =
                        pinList.Where(p =>
                                p.Distance * 1000 <= radius && !selectedGeoAreaIds.Contains(p.EntityId))
                            .Select(p => p.EntityId).ToList();
                }
            }

            SetCircleRadius(Distance.FromMeters(radius));
            InitialCameraUpdate(radius * 2);
            // Setting the slider raises ValueChanged, which moves the camera and reselects pins;
            // PlaceGeoAreaPins afterwards rebuilds the pins with the updated deselected list and
            // circle.
            CircleSlider.Slider.Value = (radius) * 2;
            PlaceGeoAreaPins();
        }

        #region ui eventbinding

        private void OnLeftButtonTap(object sender, EventArgs e)
        {
            try
            {
                Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                Logger.Warn("[Navigation] " + ex.Message, ex);
            }
        }

        private async void OnRightButtonTap(object sender, EventArgs e)
        {
            // Taps within two seconds under the same key are debounced, so the callback and modal
            // pop run once per burst.
            await Debouncer.DebounceAsync("ChangeSelectedGeoAreas", async delegate
            {
                // If this takes longer than 15 seconds, the timeout handler shows an error alert.
                TimeoutActivityIndicator.StartActivityIndicatorWithTimeout(15);
                selectedGeoAreaIds = GetCurrentlySelectedGeoAreaIds();
                selectedFunction?.Invoke(new GeoAreaSelectionResult()
                {
                    MainGeoArea = mainGeoArea,
                    GeoAreaIds = selectedGeoAreaIds
                });
                TimeoutActivityIndicator.StopActivityIndicator();
                try
                {
                    await Navigation.PopModalAsync().ConfigureAwait(true);
                }
                catch (Exception ex)
                {
                    Logger.Warn("[Navigation] " + ex.Message, ex);
                }
            }, TimeSpan.FromSeconds(2));
        }

        /// <summary>
        /// Collects the entity ids of visible image pins (empty label) whose shared PinData is
        /// selected; label pins are skipped, and Distinct removes repeats.
        /// </summary>
        private List<string> GetCurrentlySelectedGeoAreaIds()
        {
            List<string> deselectedGeoAreaIdList = GeoAreaMapView.Pins
                .Where(p => p.IsVisible && p.Label == "" && ((PinData)p.Tag).IsSelected)
                .Select(p => ((PinData)p.Tag).EntityId).Distinct().ToList();

            // With nothing selected, the main area id is returned, so the result list is never
            // empty.
            if (deselectedGeoAreaIdList == null || deselectedGeoAreaIdList.Count == 0)
            {
                //fallback if all geoareas have been deselected
                deselectedGeoAreaIdList = new List<string>() { mainGeoArea.Id };
            }

            return deselectedGeoAreaIdList;
        }

        #endregion

        #region GoogleMaps

        /// <summary>
        /// Returns without a circle when the main area has no valid centre; SetCircleRadius and
        /// GetCircleRadiusMeters then find no circle and GetCircleRadiusMeters returns 0.
        /// </summary>
        private void InitializeMap()
        {
            if (mainGeoArea?.Center?.IsValidLocation != true)
            {
                return;
            }

            Position position = new Position(mainGeoArea.Center.Latitude.Value,
                mainGeoArea.Center.Longitude.Value);

            InitializeMapCircle(position, Distance.FromMeters(DEFAULT_ZOOM_DISTANCE_METERS / 2));
            // The map size is needed to compute the zoom, so the initial camera is set once a
            // positive height is reported.
            GeoAreaMapView.PropertyChanged += GeoAreaMapView_PropertyChanged;

            if (CustomLabelsEnabled)
            {
                SetNoLabelMapStyle();
            }

            PreloadBitmaps();
        }

        /// <summary>
        /// Camera idles caused by a slider drag are skipped; OnSliderTouchUp applies the final zoom
        /// once instead.
        /// </summary>
        private void OnCameraIdled(object sender, CameraIdledEventArgs e)
        {
            if (ignoreZoomChange)
            {
                return;
            }

            OnZoomChanged(e.Position.Zoom);
        }

        /// <summary>
        /// Updates pins inside the circle when zoom changes. Example: oldZoom 10.5, newZoom 9.8
        /// crosses level 10, so every image pin inside the circle switches to an inactive icon and
        /// becomes non-selectable.
        /// </summary>
        private void OnZoomChanged(double newZoom)
        {
            var zoomChangedAcrossSelectionZoomLevel = (oldZoom > SELCTION_ZOOM_LEVEL && newZoom <= SELCTION_ZOOM_LEVEL) ||
                                                      (oldZoom <= SELCTION_ZOOM_LEVEL && newZoom > SELCTION_ZOOM_LEVEL);
            var radiusKm = GetCircleRadiusMeters() / 1000;

            //pins to update (images)
            GeoAreaMapView.Pins.Where(p => p != null && p.Label == "" && p.Tag is PinData pinData &&
                                           pinData.Distance < radiusKm)
                .ToList().ForEach(p =>
                {
                    var pinData = ((PinData)p.Tag);
                    // Besides crossing, a pin whose IsSelectable disagrees with the current zoom
                    // is also refreshed, for example after SetZoomLevelForDiameterAsync selected
                    // it with a stale flag.
                    if (zoomChangedAcrossSelectionZoomLevel || pinData.IsSelectable != newZoom > SELCTION_ZOOM_LEVEL)
                    {
                        pinData.IsSelectable = newZoom > SELCTION_ZOOM_LEVEL;
                        p.Icon = GetBitmapDescriptor(pinData.IsSelected,
                            pinData.IsSelectable,
                            pinData.EntityId == mainGeoArea.Id);
                        p.IsVisible = true;
                    }

                    SetPinAnchor(p, 0.5, 0.5);
                });

            // Stored before label handling so the next call compares against this zoom.
            oldZoom = newZoom;
            //pins to update (labels)
            GeoAreaMapView.Pins.Where(p => p != null && p.Label != "" && p.Tag is PinData).ToList().ForEach(p =>
            {
                if (!(p.Tag is PinData pinData))
                    return;

                pinData.IsSelectable = newZoom > SELCTION_ZOOM_LEVEL;
                // Visibility is flipped before the computed value is assigned, so the label is
                // shown only when inside the circle and zoomed in past level 10.
                p.IsVisible = !p.IsVisible;
                p.IsVisible = pinData.Distance < radiusKm && pinData.IsSelectable;
                SetPinAnchor(p, 0.5, 0.5);
            });
        }

        /// <summary>
        /// Fires for any property; only a positive height triggers the default camera placement.
        /// </summary>
        private void GeoAreaMapView_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Height") && GeoAreaMapView.Height > 0)
            {
                InitialCameraUpdate();
            }
        }

        /// <summary>
        /// A diameter of 0 means the default diameter. The zoom is set as the map's initial camera
        /// and remembered in oldZoom for selectability and crossing checks.
        /// </summary>
        private void InitialCameraUpdate(double diameterMeters = 0)
        {
            var shortestMapSidePixels =
                GeoAreaMapView.Height < GeoAreaMapView.Width ? GeoAreaMapView.Height : GeoAreaMapView.Width;
            double zoom;
            if (diameterMeters == 0)
            {
                zoom = GetZoomLevelForDistanceOnMap(DEFAULT_ZOOM_DISTANCE_METERS,
                    (int)shortestMapSidePixels - CIRCLE_MARGIN, mainGeoArea.Center.Latitude.Value);
            }
            else
            {
                zoom = GetZoomLevelForDistanceOnMap(diameterMeters,
                    (int)shortestMapSidePixels - CIRCLE_MARGIN, mainGeoArea.Center.Latitude.Value);
            }

            GeoAreaMapView.InitialCameraUpdate = CameraUpdateFactory.NewPositionZoom(
                new Position(mainGeoArea.Center.Latitude.Value, mainGeoArea.Center.Longitude.Value), zoom);

            oldZoom = zoom;
        }

        /// <summary>
        /// Clears and rebuilds all pins from availableNearGeoAreas; the right button is disabled
        /// meanwhile so the selection is not read from a partial set.
        /// </summary>
        private void PlaceGeoAreaPins()
        {
            RightButton.IsEnabled = false;
            GeoAreaMapView.Pins.Clear();

            pinList = new List<PinData>();
            bool hasPreselectedGeoAreas = selectedGeoAreaIds?.Any() == true;
            double radiusKm = GetCircleRadiusMeters() / 1000;
            //pins for geo areas
            availableNearGeoAreas?.ToList().ForEach(geoArea =>
            {
                if (!(geoArea?.Center?.IsValidLocation ?? false))
                {
                    //only include geo areas with a valid location
                    return;
                }

                // Distances here are in kilometres, matching radiusKm and the MAX/2000 cutoff.
                double distance = geoArea.CalculateDistanceGeoArea(mainGeoArea);
                // filter farthest areas which will not be shown
                if (distance >= MAX_ZOOM_DISTANCE_METERS / 2000)
                {
                    return;
                }

                //only these distances will be visible
                bool deselected = deselectedGeoAreaIds.Contains(geoArea.Id);
                // A pin starts selected when it is not deselected and either no preselection
                // exists and it lies inside the circle, or the area reports itself selected or is
                // in the preselected ids. Example: with preselected ids, an area 3 km away but not
                // listed stays unselected.
                PinData pinData = new PinData()
                {
                    EntityId = geoArea.Id,
                    Postion = new Position(geoArea.Center.Latitude.Value,
                        geoArea.Center.Longitude.Value),
                    PinLabel = geoArea.Name,
                    IsSelected = (!hasPreselectedGeoAreas && !deselected &&
                                  distance < radiusKm) || ((geoArea.IsSelected() ||
                                  (hasPreselectedGeoAreas && selectedGeoAreaIds.Contains(geoArea.Id))) && !deselected),
                    Distance = distance
                };
                // Selectable only when inside the circle and the last zoom exceeds 10.
                pinData.IsSelectable = pinData.Distance < radiusKm && oldZoom > SELCTION_ZOOM_LEVEL;
                pinList.Add(pinData);
            });

            // The home pin is always selected, uses the home icon and stays outside pinList;
            // OnPinClicked ignores taps on it.
            homePinData = new PinData()
            {
                IsSelected = true,
                Postion = new Position(mainGeoArea.Center.Latitude.Value,
                    mainGeoArea.Center.Longitude.Value),
                PinLabel = mainGeoArea.Name,
                EntityId = mainGeoArea.Id
            };
            pinList.ForEach(pinData =>
            {
                // Image pins have an empty label; other code tells image and label pins apart by
                // this, and both pins of one area share the same PinData object.
                var imagePin = new Pin()
                {
                    Type = Xamarin.Forms.GoogleMaps.PinType.Place,
                    Position = pinData.Postion,
                    Label = "",
                    Tag = pinData,
                    Icon = GetBitmapDescriptor(pinData.IsSelected, pinData.IsSelectable),
                    IsVisible = pinData.Distance < radiusKm
                };
                GeoAreaMapView.Pins.Add(imagePin);
                SetPinAnchor(imagePin, 0.5, 0.5);
                if (CustomLabelsEnabled)
                {
                    // Label pins show the area name as a bitmap and are visible only inside the
                    // circle while zoomed in enough to select.
                    Pin labelPin = new Pin()
                    {
                        Type = Xamarin.Forms.GoogleMaps.PinType.Place,
                        Position = pinData.Postion,
                        Label = pinData.PinLabel,
                        Tag = pinData,
                        Icon = GetBitmapDescriptorLabel(pinData.EntityId, pinData.PinLabel),
                        IsVisible = pinData.Distance < radiusKm && pinData.IsSelectable
                    };
                    GeoAreaMapView.Pins.Add(labelPin);
                    SetPinAnchor(labelPin, 0.5, 0.5);
                }
            });

            var homePin = new Pin()
            {
                Type = Xamarin.Forms.GoogleMaps.PinType.Place,
                Position = homePinData.Postion,
                Label = "",
                Tag = homePinData,
                Icon = GetBitmapDescriptor(homePinData.IsSelected, oldZoom > SELCTION_ZOOM_LEVEL, true)
            };
            GeoAreaMapView.Pins.Add(homePin);
            SetPinAnchor(homePin, 0.5, 0.5);
            if (CustomLabelsEnabled)
            {
                Pin labelHomePin = new Pin()
                {
                    Type = Xamarin.Forms.GoogleMaps.PinType.Place,
                    Position = homePinData.Postion,
                    Label = homePinData.PinLabel,
                    Tag = homePinData,
                    Icon = GetBitmapDescriptorLabel(homePinData.EntityId, homePinData.PinLabel)
                };
                GeoAreaMapView.Pins.Add(labelHomePin);
                SetPinAnchor(labelHomePin, 0.5, 0.5);
            }

            RightButton.IsEnabled = true;
        }

        /// <summary>
        /// Returns the largest distance among selected pins in meters, or 0 when none are selected;
        /// a negative distance is treated as 0.
        /// </summary>
        private double GetDistanceInMetersToTheFarthestSelectedGeoArea()
        {
            double radius = pinList.Where(p => p.IsSelected).Select(p => p.Distance).DefaultIfEmpty(0).Max();
            if (radius < 0)
            {
                radius = 0;
            }

            return radius * 1000;
        }

        /// <summary>
        /// Assigns a different anchor first, then the requested one, so the final assignment always
        /// changes the anchor from its just-set value.
        /// </summary>
        private void SetPinAnchor(Pin pin, double x, double y)
        {
            if (!x.Equals(0.0) || !y.Equals(0.0))
            {
                pin.Anchor = new Point(0, 0);
            }
            else
            {
                pin.Anchor = new Point(1, 1);
            }

            pin.Anchor = new Point(x, y);
        }

        /// <summary>
        /// Marking the click handled suppresses the map's default pin reaction. Taps below zoom 10
        /// and on the main area do nothing.
        /// </summary>
        private void OnPinClicked(object sender, PinClickedEventArgs e)
        {
            e.Handled = true;
            if (GeoAreaMapView.CameraPosition.Zoom < SELCTION_ZOOM_LEVEL)
            {
                return;
            }

            var clickedPin = e.Pin;
            var clickedPinData = (PinData)clickedPin.Tag;
            if (clickedPinData.EntityId == mainGeoArea.Id)
            {
                return;
            }

            if (clickedPin.Label == "")
            {
                //image pin
                ((PinData)clickedPin.Tag).IsSelected = !((PinData)clickedPin.Tag).IsSelected;
                clickedPin.Icon = GetBitmapDescriptor(clickedPinData.IsSelected, true);
                SetPinAnchor(clickedPin, 0.5, 0.5);
            }
            else
            {
                //label pin
                SetPinAnchor(clickedPin, 0.5, 0.5);
                //label clicked
                var imagePin = GeoAreaMapView.Pins.FirstOrDefault(p =>
                    p.Label == "" && ((PinData)p.Tag).EntityId == clickedPinData.EntityId);
                if (imagePin == null)
                {
                    Logger.Warn("No image pin found for label pin " + clickedPin.Label);
                    return;
                }

                ((PinData)imagePin.Tag).IsSelected = (((PinData)imagePin.Tag)?.IsSelected == false);
                imagePin.Icon = GetBitmapDescriptor((((PinData)imagePin.Tag)?.IsSelected == true), true);
                SetPinAnchor(imagePin, 0.5, 0.5);
            }

            // Keeps deselectedGeoAreaIds in step with the tap: selecting removes the id,
            // deselecting adds it, and no id is added twice.
            var deselected = deselectedGeoAreaIds.Contains(clickedPinData.EntityId);
            if (clickedPinData.IsSelected && deselected)
            {
                deselectedGeoAreaIds.Remove(clickedPinData.EntityId);
            }
            else if (!clickedPinData.IsSelected && !deselected)
            {
                deselectedGeoAreaIds.Add(clickedPinData.EntityId);
            }
        }

        /// <summary>
        /// Fills the cache with the six icon variants: two home combinations and the four
        /// selected/zoomed combinations of ordinary pins.
        /// </summary>
        private void PreloadBitmaps()
        {
            GetBitmapDescriptor(true, false, true);
            GetBitmapDescriptor(true, true, true);
            GetBitmapDescriptor(true, true);
            GetBitmapDescriptor(false, true);
            GetBitmapDescriptor(true, false);
            GetBitmapDescriptor(false, false);

            if (CustomLabelsEnabled)
            {
                foreach (var geoArea in availableNearGeoAreas)
                {
                    GetBitmapDescriptorLabel(geoArea.Id, geoArea.Name);
                }
            }
        }

        /// <summary>
        /// Picks an icon by zoom and selection state and caches it under a key like
        /// "True_True_False"; for the home area the asset is the same whatever the other flags are.
        /// </summary>
        private BitmapDescriptor GetBitmapDescriptor(bool isSelected, bool zoomedIn, bool homeGeoArea = false)
        {
            var key = isSelected + "_" + zoomedIn + "_" + homeGeoArea;
            if (!bitmaps.TryGetValue(key, out BitmapDescriptor bitmapDescriptor))
            {
                Logger.Trace("Bitmap for key " + key + " not found, will be created");

                if (!homeGeoArea)
                {
                    if (!zoomedIn)
                    {
                        bitmapDescriptor = BitmapDescriptorFactory.FromBundle(isSelected
                            ? INACTIVE_SELECTED_PIN_IMAGE_SOURCE_ASSET
                            : INACTIVE_UNSELECTED_PIN_IMAGE_SOURCE_ASSET);
                    }
                    else
                    {
                        bitmapDescriptor = BitmapDescriptorFactory.FromBundle(isSelected
                            ? SELECTED_PIN_IMAGE_SOURCE_ASSET
                            : UNSELECTED_PIN_IMAGE_SOURCE_ASSET);
                    }
                }
                else
                {
                    bitmapDescriptor = BitmapDescriptorFactory.FromBundle(HOME_PIN_IMAGE_SOURCE_ASSET);
                }

                // TryAdd fails only if the key already exists, so a warning here means the key was
                // added in the meantime.
                if (!bitmaps.TryAdd(key, bitmapDescriptor))
                {
                    Logger.Warn("Bitmap for key " + key + " could not be created!");
                }
            }
            else
            {
                Logger.Trace("Bitmap for key " + key + " found, will be reused");
            }

            return bitmapDescriptor;
        }

        /// <summary>
        /// Renders the area name into a bitmap once per id and name pair, so a renamed area gets a
        /// new entry.
        /// </summary>
        private BitmapDescriptor GetBitmapDescriptorLabel(string id, string label)
        {
            var key = id + "_" + label;
            if (!bitmaps.TryGetValue(key, out BitmapDescriptor bitmapDescriptor))
            {
                Logger.Trace("Bitmap for key " + key + " not found, will be created");

                var lbl = new Label()
                {
                    HeightRequest = 102,
                    WidthRequest = 100,
                    FontSize = 14,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Start,
                    Text = System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine +
                           label,
                };

                bitmapDescriptor = BitmapDescriptorFactory.FromView(lbl);

                if (!bitmaps.TryAdd(key, bitmapDescriptor))
                {
                    Logger.Warn("Bitmap for key " + key + " could not be created!");
                }
            }
            else
            {
                Logger.Trace("Bitmap for key " + key + " found, will be reused");
            }

            return bitmapDescriptor;
        }

        private void InitializeMapCircle(Position center, Distance radius)
        {
            // The circle is tagged with the main area id; SetCircleRadius and
            // GetCircleRadiusMeters find it by this tag.
            var circle = new Circle
            {
                Center = center,
                FillColor = (Color)Application.Current.Resources["ddGeoAreaMapCircleColor"],
                StrokeColor = Color.Transparent,
                IsClickable = false,
                Radius = radius,
                Tag = mainGeoArea.Id
            };
            GeoAreaMapView.Circles.Add(circle);
        }

        private void SetCircleRadius(Distance radius)
        {
            var circle = GeoAreaMapView.Circles.FirstOrDefault(c => (string)c.Tag == mainGeoArea.Id);
            if (circle != null)
            {
                circle.Radius = radius;
            }
        }

        private double GetCircleRadiusMeters()
        {
            var circle = GeoAreaMapView.Circles.FirstOrDefault(c => (string)c.Tag == mainGeoArea.Id);
            if (circle == null)
            {
                return 0;
            }

            return circle.Radius.Meters;
        }

        /// <summary>
        /// Applies the zoom reached after a drag once, then lets camera idle events through again.
        /// </summary>
        private void OnSliderTouchUp(object sender, EventArgs e)
        {
            OnZoomChanged(GeoAreaMapView.CameraPosition.Zoom);
            ignoreZoomChange = false;
        }

        private void OnSliderTouchDown(object sender, EventArgs e)
        {
            ignoreZoomChange = true;
        }

        private async void CircleSlider_OnValueChanged(object sender, ValueChangedEventArgs e)
        {
            await SetZoomLevelForDiameterAsync(e.NewValue);
        }

        /// <summary>
        /// Resizes the circle to half the slider diameter and reselects pins. Below
        /// MIN_ZOOM_CHANGE_DISTANCE_METERS (5000 m) the camera only recentres and keeps its zoom;
        /// otherwise it zooms to fit the diameter.
        /// </summary>
        private async Task SetZoomLevelForDiameterAsync(double diameterMeters)
        {
            if (mainGeoArea?.Center?.IsValidLocation != true)
            {
                return;
            }

            var shortestMapSidePixels =
                GeoAreaMapView.Height < GeoAreaMapView.Width ? GeoAreaMapView.Height : GeoAreaMapView.Width;
            double zoom = GeoAreaMapView.CameraPosition.Zoom;
            if (diameterMeters < MIN_ZOOM_CHANGE_DISTANCE_METERS)
            {
                await GeoAreaMapView.MoveCamera(CameraUpdateFactory.NewPosition(new Position(
                    mainGeoArea.Center.Latitude.Value,
                    mainGeoArea.Center.Longitude.Value)));
            }
            else
            {
                zoom = GetZoomLevelForDistanceOnMap(diameterMeters,
                    (int)shortestMapSidePixels - CIRCLE_MARGIN, mainGeoArea.Center.Latitude.Value);

                await GeoAreaMapView.MoveCamera(CameraUpdateFactory.NewPositionZoom(new Position(
                    mainGeoArea.Center.Latitude.Value,
                    mainGeoArea.Center.Longitude.Value), zoom));
            }

            SetCircleRadius(Distance.FromMeters(diameterMeters / 2));

            var count = 0;
            var radiusKm = diameterMeters / 2000; // Durch zwei für Durchmesser
            GeoAreaMapView.Pins.ForEach(p =>
            {
                if (!(p.Tag is PinData pinData)) return;
                // Image pins show when inside the circle; label pins also need the pin to be
                // selectable.
                p.IsVisible = p.Label == "" ? pinData.Distance < radiusKm : pinData.Distance < radiusKm && pinData.IsSelectable;

                // Growing the circle auto-selects every pin inside it that the user has not
                // deselected. Example: diameter 12000 gives 6 km, so a pin at 4.2 km not in the
                // deselected list is selected.
                if (!deselectedGeoAreaIds.Contains(pinData.EntityId) && pinData.Distance < radiusKm)
                {
                    if (!pinData.IsSelected)
                    {
                        ((PinData)p.Tag!)!.IsSelected = true;

                        p.Icon = GetBitmapDescriptor(true, pinData.IsSelectable,
                            pinData.EntityId == mainGeoArea.Id);
                    }
                }
                // Counts visible, selected image pins and shows the number on the slider.
                if (p.IsVisible && p.Label == "" && ((PinData)p.Tag).IsSelected)
                {
                    count++;
                }
                SetPinAnchor(p, 0.5, 0.5);
            });
            CircleSlider.GeoAreas = count;
        }

        /// <summary>
        /// Fits the distance across the given pixel count: 18000 m over 368 px is about 48.9 m per
        /// pixel.
        /// </summary>
        private static double GetZoomLevelForDistanceOnMap(double distanceMeters, int shortestMapSidePixels,
            double latitude)
        {
            return GetZoomLevelForMetersPerPixel(distanceMeters / shortestMapSidePixels, latitude);
        }

        /// <summary>
        /// Web Mercator relation: 156543.03392 meters per pixel at zoom 0 on the equator, scaled by
        /// the cosine of the latitude. Example: 48.9 m/px at latitude 51 gives log2(98512 / 48.9),
        /// roughly zoom 11.
        /// </summary>
        private static double GetZoomLevelForMetersPerPixel(double metersPerPixel, double latitude)
        {
            return Math.Log(156543.03392 * Math.Cos(latitude * Math.PI / 180) / metersPerPixel, 2);
        }

        private static double GetMetersPerPixelForZoomLevel(double zoomLevel, double latitude)
        {
            // Inverse of GetZoomLevelForMetersPerPixel for the same latitude.
            return (156543.03392 * Math.Cos(latitude * Math.PI / 180)) / Math.Pow(2, zoomLevel);
        }

        /// <summary>
        /// Map style that hides all map labels, land parcels and neighbourhoods, leaving room for
        /// the custom label pins.
        /// </summary>
        private void SetNoLabelMapStyle()
        {
            GeoAreaMapView.MapStyle = MapStyle.FromJson(
                "[{\"elementType\": \"labels\",\"stylers\": [{\"visibility\": \"off\"}]},{\"featureType\": \"administrative.land_parcel\",\"stylers\": [{\"visibility\": \"off\"}]},{\"featureType\": \"administrative.neighborhood\",\"stylers\": [{\"visibility\": \"off\"}]}]");
        }
        #endregion GoogleMaps

        #region handle error events

        /// <summary>
        /// Raised when the indicator started by the right button runs past its timeout; the alert
        /// is shown on the main thread.
        /// </summary>
        private void ActivityIndicatorTimeoutEventHandler(object sender, ActivityIndicatorTimeoutEventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await DisplayAlert("Huch! Da lief etwas schief.", "Das tut uns Leid. Versuch es bitte später nochmal.",
                    "Alles klar!");
            });
        }

        /// <summary>
        /// Every error type falls to the default branch: the message is logged and a fixed German
        /// alert is shown.
        /// </summary>
        private async Task HandleErrorAsync(ErrorResponse error)
        {
            switch (error.type)
            {
                default:
                    Logger.Error("Default Error in GeoAreaSubscriptionContentPage: " + error.message);
                    await DisplayAlert("Fehler",
                        "Es gab ein Problem beim Auswählen der Gemeinden. Versuche es bitte später noch einmal.", "OK");
                    break;
            }
        }

        #endregion
    }
}
