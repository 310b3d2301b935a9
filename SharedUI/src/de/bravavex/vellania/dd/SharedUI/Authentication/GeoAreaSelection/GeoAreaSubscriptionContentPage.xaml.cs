/*
 * Shows a map centred on the home geo area and lets the user choose nearby areas to subscribe to,
 * then either sends the choice to the server or stores it in registration data. The constructor
 * filters the nearby areas and sets up the circle and the slider. OnAppearing loads areas if none
 * were passed, places an image pin per area (plus a label pin when custom labels are on) and
 * restores earlier selections. Moving the slider resizes the circle, moves the camera and selects
 * every area inside the circle that is not listed in deselectedGeoAreaIds, while pin taps toggle
 * selection and the zoom decides whether pins are selectable. The static distances are circle
 * diameters in meters, shared by all instances, and are read when a page is built.
 */
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using de.bravavex.vellania.dd.SharedComponents.Util;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.Features;
using RENLAVO.PlatformComponents.Service.Features.Storage;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Service.GeoArea.Exchange.Model;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using Microsoft.AppCenter.Analytics;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using de.bravavex.vellania.dd.SharedUI.Authentication.Registration;
using de.bravavex.vellania.dd.SharedUI.GeoAreaSlider;
using de.bravavex.vellania.dd.SharedUI.Renderer.GeoAreaSlider;
using RENLAVO.PlatformComponents.Settings;
using RENLAVO.Xam.BaseUI.LoadingIndicator;
using Application = Xamarin.Forms.Application;
using NavigationPage = Xamarin.Forms.NavigationPage;

namespace de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeoAreaSubscriptionContentPage : BaseContentPage
    {
        /// <summary>
        /// When true, InitDistances leaves the static distances untouched, so values assigned
        /// directly to these properties stay in effect.
        /// </summary>
        public static bool IgnoreDistancesFromFeature { set; get; } = false;
        /// <summary>
        /// All four values are circle diameters in meters: the circle radius is half of a value,
        /// and the kilometre radius used for pin filtering is the value divided by 2000, so 36000
        /// gives 18 km. The constructor reads them, so later changes only affect pages created
        /// afterwards.
        /// </summary>
        public static double MIN_ZOOM_DISTANCE_METERS { get; set; } = 1000;
        public static double DEFAULT_ZOOM_DISTANCE_METERS { get; set; } = 18000;
        /// <summary>
        /// Below this diameter the slider no longer changes the camera zoom and only recentres the
        /// map.
        /// </summary>
        public static double MIN_ZOOM_CHANGE_DISTANCE_METERS { get; set; } = 5000;
        public static double MAX_ZOOM_DISTANCE_METERS { get; set; } = 36000;
        
        /// <summary>
        /// Overrides the default and maximum distances from the geo-area selection feature,
        /// doubling the configured radii into diameters; for example, a default radius of 5000 m
        /// sets DEFAULT_ZOOM_DISTANCE_METERS to 10000. Nothing changes when the feature is ignored,
        /// disabled, missing or has non-positive radii, and any exception is logged rather than
        /// thrown. The minimum distances are never set here.
        /// </summary>
        public static async Task InitDistances(string geoAreaId = null)
        {
            if (IgnoreDistancesFromFeature)
            {
                return;
            }

            // The global feature flag gates every change, including an area-specific override.
            if (!FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.geoarea-selection"))
            {
                return;
            }

            try
            {
                //Set distances from SelectableGeoAreaRadiusValueFeature
                StoredFeature storedFeature = FeatureService.Instance.GetFeatureByName("de.welverel.vellania.dd.dorffunk.geoarea-selection");
                //Check if area specific feature
                if (geoAreaId != null)
                {
                    // With an area id, that area's default features are fetched without being
                    // persisted and replace the global one. If there is no matching entry,
                    // storedFeature becomes null and the return below keeps the current distances.
                    storedFeature = (await FeatureService.Instance.FetchDefaultFeaturesNonPersistingAsync(geoAreaId)
                        .ConfigureAwait(true)).FirstOrDefault(f => f.FeatureIdentifier == "de.welverel.vellania.dd.dorffunk.geoarea-selection");
                }

                if (storedFeature == null)
                {
                    Logger.Debug("No SelectableGeoAreaRadiusValueFeature found for geoAreaId '" + geoAreaId + "'", null);
                    return;
                }

                // A feature that exists but is disabled also keeps the current distances.
                if (!storedFeature.Enabled) return;
                SelectableGeoAreaRadiusValueFeature radiusFeature = new SelectableGeoAreaRadiusValueFeature(storedFeature);

                // Each radius is applied on its own, so a zero or negative value keeps the
                // previous value of only that distance.
                if (radiusFeature.DefaultRadiusMeter > 0)
                {
                    DEFAULT_ZOOM_DISTANCE_METERS = radiusFeature.DefaultRadiusMeter * 2;
                }

                if (radiusFeature.MaxRadiusMeter > 0)
                {
                    MAX_ZOOM_DISTANCE_METERS = radiusFeature.MaxRadiusMeter * 2;
                }
            }
            catch (Exception e)
            {
                Logger.Error("Couldn't init distances from SelectableGeoAreaRadiusValueFeature:" +e.Message,e);
            }


        }

        /// <summary>
        /// Turns on label pins drawn as bitmaps and a map style without built-in labels.
        /// InitializeMap, PreloadBitmaps and PlaceGeoAreaPins read it when they run.
        /// </summary>
        public bool CustomLabelsEnabled { get; set; }

        /// <summary>
        /// The first two assets are used when the zoom is above SELCTION_ZOOM_LEVEL, the inactive
        /// ones when it is not, and the home asset is used for the home area in every state.
        /// </summary>
        private const string SELECTED_PIN_IMAGE_SOURCE_ASSET = "ic_geoarea_other_unsubscribe.png";
        private const string UNSELECTED_PIN_IMAGE_SOURCE_ASSET = "ic_geoarea_other_subscribe.png";
        private const string INACTIVE_SELECTED_PIN_IMAGE_SOURCE_ASSET = "ic_geoarea_other_selected.png";
        private const string INACTIVE_UNSELECTED_PIN_IMAGE_SOURCE_ASSET = "ic_geoarea_other_inactive.png";
        private const string HOME_PIN_IMAGE_SOURCE_ASSET = "ic_geoarea_home.png";
        /// <summary>
        /// Pins become selectable when the camera zoom is above this level. OnPinClicked accepts
        /// taps from this level on.
        /// </summary>
        private const double SELCTION_ZOOM_LEVEL = 10;
        /// <summary>
        /// Pixels taken off the shorter map side before a circle diameter is fitted into the view.
        /// </summary>
        private const int CIRCLE_MARGIN = 32;

        /// <summary>
        /// Used only when regInfo is null, the settings flow. One closes the page from the left
        /// button; the other continues once the server has accepted the selection.
        /// </summary>
        private readonly Action closeAction;
        private readonly Action continueAction;
        /// <summary>
        /// Handed on to the terms page in the registration flow.
        /// </summary>
        private readonly Action authenticationFlowFinishedAction;
        /// <summary>
        /// Non-null means the page runs inside registration, where selections are written into this
        /// object instead of being sent to the server.
        /// </summary>
        private readonly RegistrationInformation regInfo;

        private readonly ClientGeoAreaExchangeModel homeGeoArea;

        /// <summary>
        /// Ids the user turned off by tapping, plus those excluded when earlier selections are
        /// restored. They survive pin rebuilds and stop slider growth and PlaceGeoAreaPins from
        /// selecting those areas again.
        /// </summary>
        private List<string> deselectedGeoAreaIds = new List<string>();
        /// <summary>
        /// PinData of the non-home areas inside the maximum radius, replaced by every
        /// PlaceGeoAreaPins call.
        /// </summary>
        private List<PinData> pinList;
        private PinData homePinData;
        /// <summary>
        /// When true, areas inside the circle start selected, and InitializePreviouslySelectedAreas
        /// does nothing.
        /// </summary>
        private bool homeGeoAreaChanged;
        /// <summary>
        /// The last zoom level seen. It is used to detect a crossing of SELCTION_ZOOM_LEVEL and to
        /// decide selectability when pins are built.
        /// </summary>
        private double oldZoom;
        private List<ClientGeoAreaExchangeModel> availableNearGeoAreas;
        /// <summary>
        /// Cache of pin icons keyed by state flags or by id and label, so each bitmap is created
        /// once per page.
        /// </summary>
        private Dictionary<string, BitmapDescriptor> bitmaps = new Dictionary<string, BitmapDescriptor>();
        /// <summary>
        /// Set while the slider is touched, so camera idles caused by slider moves do not run
        /// OnZoomChanged.
        /// </summary>
        private bool ignoreZoomChange;

        /// <summary>
        /// Settings-flow constructor. It keeps only nearby areas that have a valid center, are
        /// leaves or have no leaf flag, and are not the home area. Because the filter reads
        /// homeGeoArea.Id, homeGeoArea must be non-null whenever a list is passed.
        /// </summary>
        public GeoAreaSubscriptionContentPage(Action closeAction, Action continueAction, bool homeGeoAreaChanged,
            ClientGeoAreaExchangeModel homeGeoArea, List<ClientGeoAreaExchangeModel> availableNearGeoAreas, string continueButtonName = "Weiter")
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            On<iOS>().SetUseSafeArea(true);

            this.closeAction = closeAction;
            this.continueAction = continueAction;
            this.homeGeoAreaChanged = homeGeoAreaChanged;
            RightButton.Text = continueButtonName;
            this.homeGeoArea = homeGeoArea;
            this.availableNearGeoAreas = availableNearGeoAreas;
            this.availableNearGeoAreas = this.availableNearGeoAreas?.Where(ga => ga.Center?.IsValidLocation ?? false)
                .Where(ga => ga.Leaf ?? true)
                .Where(ga => ga.Id != homeGeoArea.Id).ToList();
            // When the indicator's timeout passes, ActivityIndicatorTimeoutEventHandler shows a
            // generic error alert.
            TimeoutActivityIndicator.ActivityIndicatorTimeoutEvent += ActivityIndicatorTimeoutEventHandler;
            InitializeMap();
            InitializeSlider();
        }

        /// <summary>
        /// Registration-flow constructor. The home area comes from regInfo, and the close and
        /// continue actions stay null, so both buttons work through regInfo and navigation instead.
        /// </summary>
        public GeoAreaSubscriptionContentPage(RegistrationInformation regInfo, Action authenticationFlowFinishedAction, List<ClientGeoAreaExchangeModel> availableNearGeoAreas)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            On<iOS>().SetUseSafeArea(true);
            this.regInfo = regInfo;
            homeGeoArea = regInfo?.HomeGeoArea;
            this.authenticationFlowFinishedAction = authenticationFlowFinishedAction;
            this.availableNearGeoAreas = availableNearGeoAreas;
            this.availableNearGeoAreas = this.availableNearGeoAreas?.Where(ga => ga.Center?.IsValidLocation ?? false)
                .Where(ga => ga.Leaf ?? true)
                .Where(ga => ga.Id != homeGeoArea.Id).ToList();
            TimeoutActivityIndicator.ActivityIndicatorTimeoutEvent += ActivityIndicatorTimeoutEventHandler;
            InitializeMap();
            InitializeSlider();
        }


        /// <summary>
        /// Order matters here. Areas must be loaded before pins are placed, and pins must exist
        /// before InitializePreviouslySelectedAreas reads pinList. The Height listener is removed
        /// once pins are placed, so later resizes no longer reset the initial camera.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await LoadAvailableNearGeoAreas().ConfigureAwait(true);
            GeoAreaMapView.UiSettings.ZoomControlsEnabled = false;
            // Subscribed on each appearance and removed in OnDisappearing, so each handler stays
            // attached only once.
            GeoAreaMapView.PinClicked += OnPinClicked;
            GeoAreaMapView.CameraIdled += OnCameraIdled;

            PlaceGeoAreaPins();
            GeoAreaMapView.PropertyChanged -= GeoAreaMapView_PropertyChanged;

            TimeoutActivityIndicator.StopActivityIndicator();
            InitializePreviouslySelectedAreas();
        }

        /// <summary>
        /// Fetches nearby areas only when none were passed or the filtered list is empty. The
        /// search passes MAX_ZOOM_DISTANCE_METERS / 2000, the same value PlaceGeoAreaPins compares
        /// kilometre distances against, and the result goes through the constructor's filter again.
        /// </summary>
        private async Task LoadAvailableNearGeoAreas()
        {
            if (availableNearGeoAreas?.Any() == true)
            {
                return;
            }

            List<ClientGeoAreaExchangeModel> fetchedNearGeoAreas = await GeoAreaService.Instance.FetchNearestGeoAreasAsync(
                    homeGeoArea.Center.Latitude.Value,
                    homeGeoArea.Center.Longitude.Value, (MAX_ZOOM_DISTANCE_METERS / 2000))
                .ConfigureAwait(false);

            availableNearGeoAreas = fetchedNearGeoAreas;
            
            this.availableNearGeoAreas = availableNearGeoAreas?.Where(ga => ga.Center?.IsValidLocation ?? false)
                .Where(ga => ga.Leaf ?? true)
                .Where(ga => ga.Id != homeGeoArea.Id).ToList();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            GeoAreaMapView.PinClicked -= OnPinClicked;
            GeoAreaMapView.CameraIdled -= OnCameraIdled;
        }

        /// <summary>
        /// The wrapper control and its inner slider both get the same range and start at the
        /// default diameter. Touch events exist only on CustomSlider, so with any other slider type
        /// ignoreZoomChange is never set.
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
            if (CircleSlider.Slider is CustomSlider customSlider)
            {
                customSlider.TouchUpInside += OnSliderTouchUp;
                customSlider.TouchUpOutside += OnSliderTouchUp;
                customSlider.TouchDown += OnSliderTouchDown;
            }
        }

        /// <summary>
        /// In the settings flow with an unchanged home area, sizes the circle to reach the farthest
        /// selected area plus half the minimum distance. A farthest selected area at 7 km gives a
        /// radius of 7000 + 500 = 7500 m and a slider value of 15000. It relies on pinList from the
        /// PlaceGeoAreaPins call that runs just before it.
        /// </summary>
        private void InitializePreviouslySelectedAreas()
        {
            if (regInfo == null && !homeGeoAreaChanged)
            {
                double radius = GetDistanceInMetersToTheFarthestSelectedGeoArea() + (MIN_ZOOM_DISTANCE_METERS/2);
                // Runs only when nothing is deselected yet and stored selections exist. Every area
                // inside the radius that is not in the stored selection is marked deselected, so
                // the slider's auto-selection and the following rebuild keep it unselected.
                if (deselectedGeoAreaIds?.Any() != true && PlatformComponentsSettings.SelectedGeoAreaIds?.Any() == true)
                {
                    deselectedGeoAreaIds = pinList.Where(p => p.Distance*1000 <= radius 
                                                               && !PlatformComponentsSettings.SelectedGeoAreaIds.Contains(p.EntityId))
                        .Select(p => p.EntityId).ToList();
                }
                SetCircleRadius(Distance.FromMeters(radius));
                InitialCameraUpdate(radius*2);
                // Setting the value raises ValueChanged, which moves the camera and selects areas
                // inside the circle that are not in deselectedGeoAreaIds.
                CircleSlider.Slider.Value = radius*2;
                // Rebuilds the pins so that their selection reflects the updated deselected list
                // and circle radius.
                PlaceGeoAreaPins();
            }
        }

        /// <summary>
        /// In the settings flow, hands over to the close action without saving anything. In the
        /// registration flow, stores the current selection in regInfo and goes back.
        /// </summary>
        private void OnLeftButtonTap(object sender, EventArgs e)
        {
            if (regInfo == null)
            {
                //Use the close action
                closeAction?.Invoke();
                return;
            }

            regInfo.SelectedGeoAreaIds = GetCurrentlySelectedGeoAreaIds();
            try
            {
                Navigation.PopAsync(true);
            }
            catch (Exception ex)
            {
                Logger.Warn("[Navigation] " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Debounced under one key for two seconds, so repeated taps start a single submission. The
        /// indicator has a 15-second timeout with its own alert, and every later alert here is
        /// skipped once that timeout has passed, so the user sees only one message.
        /// </summary>
        private async void OnRightButtonTap(object sender, EventArgs e)
        {

            await Debouncer.DebounceAsync("ChangeSelectedGeoAreas", async () =>
           {
               TimeoutActivityIndicator.StartActivityIndicatorWithTimeout(15);
               if (regInfo == null)
               {
                   // Without a connection nothing is sent, and the user stays on the page.
                   if (!CrossConnectivity.Current.IsConnected)
                   {
                       if (!TimeoutActivityIndicator.IsTimeoutReached())
                       {
                           TimeoutActivityIndicator.StopActivityIndicator();
                           await DisplayAlert("Kein Internet",
                               "Um Gemeinden zu abonnieren benötigst Du eine Internetverbindung.",
                               "Alles klar");
                       }
                       return;
                   }

                   try
                   {
                       // The home area is sent before the selected areas. A DDRequestException
                       // from either call stops the flow before analytics and continueAction run.
                       await GeoAreaService.Instance.SendChangeHomeAreaEventAsync(homeGeoArea.Id);

                       List<string> geoAreaIds = GetCurrentlySelectedGeoAreaIds();
                       await GeoAreaService.Instance.SendChangeSelectedAreasEventAsync(geoAreaIds);
                       Analytics.TrackEvent("GeoArea selected",
                           new Dictionary<string, string>
                           {
                               {"HomeGeoArea", homeGeoArea.Id},
                               {"SubscriptionCount", geoAreaIds.Count.ToString()}
                           });
                   }
                   catch (DDRequestException ex)
                   {
                       if (!TimeoutActivityIndicator.IsTimeoutReached())
                       {
                           TimeoutActivityIndicator.StopActivityIndicator();
                           await HandleErrorAsync(ex.Error);
                       }

                       return;
                   }

                   // Continuing and stopping the indicator are posted to the main thread.
                   Device.BeginInvokeOnMainThread(() =>
                   {
                       continueAction?.Invoke();
                       TimeoutActivityIndicator.StopActivityIndicator();
                   });
               }
               else
               {
                   // The registration flow stores the selection and moves on to the terms page
                   // without contacting the server.
                   regInfo.SelectedGeoAreaIds = GetCurrentlySelectedGeoAreaIds();
                   RegistrationTermsContentPage termsPage =
                       new RegistrationTermsContentPage(regInfo, authenticationFlowFinishedAction);
                   await Navigation.PushAsync(termsPage, true);
                   TimeoutActivityIndicator.StopActivityIndicator();
               }
           }, TimeSpan.FromSeconds(2));
        }

        /// <summary>
        /// Collects ids from visible image pins (those with an empty label) whose PinData is
        /// selected. Label pins are skipped so each area counts once, and Distinct removes repeats.
        /// The home pin is created selected, so its id is included while that pin is visible; if
        /// nothing qualifies, the result is just the home area.
        /// </summary>
        private List<string> GetCurrentlySelectedGeoAreaIds()
        {
            List<string> geoAreaIds = GeoAreaMapView.Pins.Where(p => p.IsVisible && p.Label == "" && ((PinData)p.Tag).IsSelected)
                .Select(p => ((PinData)p.Tag).EntityId).Distinct().ToList();
            if (geoAreaIds == null || geoAreaIds.Count == 0)
            {
                geoAreaIds = new List<string> { homeGeoArea.Id };
            }

            return geoAreaIds;
        }

        /// <summary>
        /// Skips circle, style and bitmap setup when the home area has no valid center, and
        /// GetCircleRadiusMeters then returns 0. The circle starts at half the default diameter.
        /// The camera is set up only once the map reports a height, in
        /// GeoAreaMapView_PropertyChanged.
        /// </summary>
        private void InitializeMap()
        {
            if (homeGeoArea?.Center?.IsValidLocation != true)
            {
                //We only need to display the GeoAreaMap if the user has a home area.
                return;
            }

            Position latLon =
                new Position((double)homeGeoArea.Center.Latitude, (double)homeGeoArea.Center.Longitude);

            InitializeMapCircle(latLon, Distance.FromMeters(DEFAULT_ZOOM_DISTANCE_METERS / 2));
            GeoAreaMapView.PropertyChanged += GeoAreaMapView_PropertyChanged;

            if (CustomLabelsEnabled)
            {
                SetNoLabelMapStyle();
            }

            PreloadBitmaps();
        }

        /// <summary>
        /// While the slider is held, zoom changes are ignored; OnSliderTouchUp applies the final
        /// zoom once.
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
        /// Image pins inside the circle get a new icon and are shown when the zoom crossed
        /// SELCTION_ZOOM_LEVEL or when their selectable flag disagrees with the new zoom. For
        /// example, going from 11 to 9.5 makes them inactive. Label pins are shown only inside the
        /// circle and above the threshold.
        /// </summary>
        private void OnZoomChanged(double newZoom)
        {
            bool zoomChangedAcrossSelectionZoomLevel = (oldZoom > SELCTION_ZOOM_LEVEL && newZoom <= SELCTION_ZOOM_LEVEL)
                                                       || (oldZoom <= SELCTION_ZOOM_LEVEL && newZoom > SELCTION_ZOOM_LEVEL);

            // PinData distances are in kilometres, so the radius is converted before comparing.
            double radiusKm = GetCircleRadiusMeters() / 1000;

            GeoAreaMapView.Pins.Where(p =>
                    p != null && p.Label == "" && p.Tag != null && p.Tag is PinData pinData
                              && pinData.Distance < radiusKm)
                .ForEach(p =>
                {
                    PinData data = (PinData)p.Tag;
                    if (zoomChangedAcrossSelectionZoomLevel || (data.IsSelectable != newZoom > SELCTION_ZOOM_LEVEL))
                    {
                        data.IsSelectable = newZoom > SELCTION_ZOOM_LEVEL;
                        p.Icon = GetBitmapDescriptor(data.IsSelected, data.IsSelectable, data.EntityId == homeGeoArea.Id);
                        p.IsVisible = true;
                    }
                    
                    SetPinAnchor(p, 0.5, 0.5);
                });

            // Stored so that the next call can detect a crossing of the threshold.
            oldZoom = newZoom;

            GeoAreaMapView.Pins.Where(p =>
                    p != null && p.Label != "" && p.Tag is PinData)
                .ForEach(p =>
                {
                    PinData data = p.Tag as PinData;
                    if (data == null)
                    {
                        return;
                    }

                    data.IsSelectable = newZoom > SELCTION_ZOOM_LEVEL;
                    // Flipping the value first means at least one visibility change happens even
                    // when the final value equals the old one.
                    p.IsVisible = !p.IsVisible;
                    p.IsVisible = data.Distance < radiusKm && data.IsSelectable;
                    SetPinAnchor(p, 0.5, 0.5);
                });
        }

        /// <summary>
        /// Each time the map reports a positive Height, the initial camera is recomputed from the
        /// default diameter. OnAppearing removes this handler after the pins are placed.
        /// </summary>
        private void GeoAreaMapView_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Height") && GeoAreaMapView.Height > 0)
            {
                InitialCameraUpdate();
            }
        }

        /// <summary>
        /// Fits the given diameter, or DEFAULT_ZOOM_DISTANCE_METERS when 0 is passed, into the
        /// shorter map side minus CIRCLE_MARGIN pixels around the home center. It records that zoom
        /// in oldZoom and sets InitialCameraUpdate rather than moving the camera.
        /// </summary>
        private void InitialCameraUpdate(double diameterMeters = 0)
        {
            double shortestMapSidePixels = GeoAreaMapView.Height < GeoAreaMapView.Width ? GeoAreaMapView.Height : GeoAreaMapView.Width;
            double zoomLevel;
            if (diameterMeters == 0)
            {
                zoomLevel = GetZoomLevelForDistanceOnMap(DEFAULT_ZOOM_DISTANCE_METERS, (int) shortestMapSidePixels - CIRCLE_MARGIN,
                    (double) homeGeoArea.Center.Latitude);
            }
            else
            {
                zoomLevel = GetZoomLevelForDistanceOnMap(diameterMeters, (int) shortestMapSidePixels - CIRCLE_MARGIN,
                    (double) homeGeoArea.Center.Latitude);
            }
            GeoAreaMapView.InitialCameraUpdate = CameraUpdateFactory.NewPositionZoom(
                new Position((double)homeGeoArea.Center.Latitude, (double)homeGeoArea.Center.Longitude),
                zoomLevel);
            oldZoom = zoomLevel;
        }

        /// <summary>
        /// Rebuilds all pins from availableNearGeoAreas. The continue button is disabled meanwhile,
        /// so a tap cannot read a half-built pin set. Only areas closer than the maximum radius get
        /// a PinData, and of those only the ones inside the current circle are visible.
        /// </summary>
        private void PlaceGeoAreaPins()
        {
            RightButton.IsEnabled = false;
            GeoAreaMapView.Pins.Clear();
            pinList = new List<PinData>();
            double radiusKm = GetCircleRadiusMeters() / 1000;
            availableNearGeoAreas?.ForEach(geoArea =>
            {
                if (geoArea?.Center?.IsValidLocation != true)
                {
                    return;
                }

                double distanceKm = geoArea.CalculateDistanceGeoArea(homeGeoArea);
                if (distanceKm < (MAX_ZOOM_DISTANCE_METERS / 2000))
                {
                    bool deselected = deselectedGeoAreaIds.Contains(geoArea.Id);
                    // An area starts selected if regInfo already lists it; or, in a registration
                    // with no stored selection, it lies inside the circle and is not deselected;
                    // or the home area changed and it lies inside the circle and is not
                    // deselected; or the area reports IsSelected and was not deselected. With
                    // regInfo null, an unchanged home, and an area at 3 km that reports not
                    // selected, it starts unselected even inside a 9 km circle.
                    PinData pin = new PinData()
                    {
                        EntityId = geoArea.Id,
                        Postion = new Position((double) geoArea.Center.Latitude, (double) geoArea.Center.Longitude),
                        PinLabel = geoArea.Name,
                        IsSelected = regInfo?.SelectedGeoAreaIds?.Contains(geoArea.Id) == true ||
                                     (regInfo != null && regInfo.SelectedGeoAreaIds?.Any() != true && !deselected &&
                                      distanceKm < radiusKm) || (homeGeoAreaChanged && !deselected && distanceKm < radiusKm)
                                     || (geoArea.IsSelected() && !deselected)
                    };
                    pin.Distance = distanceKm;
                    // Being selectable needs both a position inside the circle and a zoom above
                    // the threshold.
                    pin.IsSelectable = pin.Distance < radiusKm && oldZoom > SELCTION_ZOOM_LEVEL;
                    pinList.Add(pin);
                }
            });

            // The home area has no entry in pinList. Its PinData is always selected and its
            // Distance is never set.
            homePinData = new PinData()
            {
                IsSelected = true,
                Postion = new Position((double) homeGeoArea.Center.Latitude, (double) homeGeoArea.Center.Longitude),
                PinLabel = homeGeoArea.Name,
                EntityId = homeGeoArea.Id
            };

            // Each area gets an image pin with an empty label and, with custom labels, a label pin
            // that shares the same PinData object, so a selection change made through either pin
            // is seen by both. The rest of the page tells image pins from label pins by the empty
            // Label.
            pinList.ForEach(pinData =>
            {
                Pin pin = new Pin
                {
                    Type = PinType.Place,
                    Position = pinData.Postion,
                    Label = "",
                    Tag = pinData,
                    Icon = GetBitmapDescriptor(pinData.IsSelected, pinData.IsSelectable),
                    IsVisible = pinData.Distance < radiusKm
                };
                GeoAreaMapView.Pins.Add(pin);
                SetPinAnchor(pin, 0.5, 0.5);
                if (CustomLabelsEnabled)
                {
                    Pin labelPin = new Pin
                    {
                        Type = PinType.Place,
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

            // The home pin sets no visibility and uses the home icon, whose image ignores the
            // selection and zoom flags.
            Pin homePin = new Pin
            { Type = PinType.Place,
                Position = homePinData.Postion,
                Label = "",
                Tag = homePinData,
                Icon = GetBitmapDescriptor(homePinData.IsSelected, oldZoom > SELCTION_ZOOM_LEVEL, true)
            };

            GeoAreaMapView.Pins.Add(homePin);
            SetPinAnchor(homePin,0.5,0.5);
            if (CustomLabelsEnabled)
            {
                Pin labelHomePin = new Pin
                {
                    Type = PinType.Place,
                    Position = homePinData.Postion,
                    Label = homePinData.PinLabel,
                    Tag = homePinData,
                    Icon = GetBitmapDescriptorLabel(homePinData.EntityId, homePinData.PinLabel)
                };
                GeoAreaMapView.Pins.Add(labelHomePin);
                SetPinAnchor(labelHomePin,0.5,0.5);
            }
            
            RightButton.IsEnabled = true;
        }

        /// <summary>
        /// Returns the largest kilometre distance among selected pins, or 0 when none is selected,
        /// converted to meters; a farthest selected pin at 6.2 km gives 6200.
        /// </summary>
        private double GetDistanceInMetersToTheFarthestSelectedGeoArea()
        {
            double result = pinList.Where(p => p.IsSelected).Select(p => p.Distance).DefaultIfEmpty(0).Max();
            if (result < 0) result = 0;
            return result * 1000;
        }

        /// <summary>
        /// Setting a different corner first means the final assignment always changes the value.
        /// Every call here passes 0.5, 0.5, so pins end up centred.
        /// </summary>
        private void SetPinAnchor(Pin pin, double x, double y)  // anchors are in percentages
        {
            if (x != 0 || y != 0)
            {
                //Workaround as on iOS setting the anchor in PinRenderer does not work
                //Sets the anchor to the top left corner
                pin.Anchor = new Point(0.0, 0.0);
            }
            else
            {
                //Workaround as on iOS setting the anchor in PinRenderer does not work
                //Sets the anchor to the bottom right corner
                pin.Anchor = new Point(1.0, 1.0);
            }
            //Sets center anchor
            pin.Anchor = new Point(x, y);
        }

        /// <summary>
        /// Every click is marked handled. Taps count only at SELCTION_ZOOM_LEVEL or closer, and the
        /// home area cannot be toggled. A label pin forwards the toggle to the image pin with the
        /// same id.
        /// </summary>
        private void OnPinClicked(object sender, PinClickedEventArgs e)
        {
            e.Handled = true;
            if (GeoAreaMapView.CameraPosition.Zoom >= SELCTION_ZOOM_LEVEL)
            {
                Pin pin = e.Pin;
                PinData pinData = (PinData)pin.Tag;

                if (pinData.EntityId == homeGeoArea.Id)
                {
                    return;
                }

                if (pin.Label == "")
                {
                    //Image Pin
                    ((PinData)pin.Tag).IsSelected = !((PinData)pin.Tag).IsSelected;
                    pin.Icon = GetBitmapDescriptor(pinData.IsSelected, true);
                    SetPinAnchor(pin, 0.5, 0.5);
                }
                else
                {
                    //If a label pin is clicked get the corresponding image pin and perform an update on it
                    SetPinAnchor(pin, 0.5, 0.5);
                    Pin imagePin = GeoAreaMapView.Pins.FirstOrDefault(p =>
                        p.Label == "" && ((PinData)p.Tag).EntityId == pinData.EntityId);
                    if (imagePin == null)
                    {
                        Logger.Warn("No image pin found for label pin " + pin.Label, null);
                        return;
                    }
                    ((PinData)imagePin.Tag).IsSelected = ((PinData)imagePin.Tag)?.IsSelected == false;
                    imagePin.Icon = GetBitmapDescriptor(((PinData)imagePin.Tag)?.IsSelected == true, true);
                    SetPinAnchor(imagePin, 0.5, 0.5);
                }

                // Because label and image pins share PinData, pinData.IsSelected already holds the
                // new state here. The deselected list mirrors it: reselecting removes the id, and
                // deselecting adds it once, so later slider moves do not select the area again.
                bool deselected = deselectedGeoAreaIds.Contains(pinData.EntityId);
                if (pinData.IsSelected && deselected)
                {
                    deselectedGeoAreaIds.Remove(pinData.EntityId);
                }
                else if (!pinData.IsSelected && !deselected)
                {
                    deselectedGeoAreaIds.Add(pinData.EntityId);
                }
            }
        }

        /// <summary>
        /// Creates six image icons up front: two home variants and the four selected/zoom
        /// combinations for other areas. When custom labels are on, it also creates one label
        /// bitmap per nearby area.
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
                foreach (ClientGeoAreaExchangeModel geoArea in availableNearGeoAreas)
                {
                    GetBitmapDescriptorLabel(geoArea.Id, geoArea.Name);
                }
            }
        }
        
        /// <summary>
        /// Looks up or creates an icon under a key built from the three flags. For example,
        /// True_False_False is a selected area while zoomed out and uses the inactive selected
        /// asset. The home image ignores the first two flags, but each flag combination still gets
        /// its own cache entry.
        /// </summary>
        private BitmapDescriptor GetBitmapDescriptor(bool isSelected, bool zoomedIn, bool homeGeoArea = false)
        {
            string key = isSelected + "_" + zoomedIn + "_" + homeGeoArea;
            if (!bitmaps.TryGetValue(key, out BitmapDescriptor bitmapDescriptor))
            {
                Logger.Trace("Bitmap for key " + key + " not found, will be created", null);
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

                // TryAdd fails only for an existing key, which the lookup above has already ruled
                // out within this call.
                if (!bitmaps.TryAdd(key, bitmapDescriptor))
                {
                    Logger.Warn("Bitmap for key " + key + " could not be created!", null);
                }
            }
            else
            {
                Logger.Trace("Bitmap for key " + key + " found, will be reused", null);
            }

            return bitmapDescriptor;
        }

        /// <summary>
        /// Renders the area name into a fixed 100 by 102 view and caches it by id and name, so a
        /// renamed area gets a new bitmap. The four leading line breaks push the name below the
        /// middle of the view, and the center anchor places that middle on the pin position.
        /// </summary>
        private BitmapDescriptor GetBitmapDescriptorLabel(string id, string label)
        {
            string key = id + "_" + label;
            if (!bitmaps.TryGetValue(key, out BitmapDescriptor bitmapDescriptor))
            {
                Logger.Trace("Bitmap for key " + key + " not found, will be created", null);

                Label pinLabel = new Label();
                pinLabel.HeightRequest = 102;
                pinLabel.WidthRequest = 100;
                pinLabel.FontSize = 14;
                pinLabel.HorizontalTextAlignment = TextAlignment.Center;
                pinLabel.VerticalTextAlignment = TextAlignment.Start;
                pinLabel.Text = Environment.NewLine + Environment.NewLine + Environment.NewLine +
                                Environment.NewLine + label;
                bitmapDescriptor = BitmapDescriptorFactory.FromView(pinLabel);

                if (!bitmaps.TryAdd(key, bitmapDescriptor))
                {
                    Logger.Warn("Bitmap for key " + key + " could not be created!", null);
                }
            }
            else
            {
                Logger.Trace("Bitmap for key " + key + " found, will be reused", null);
            }

            return bitmapDescriptor;
        }

        /// <summary>
        /// The circle is tagged with the home id, which SetCircleRadius and GetCircleRadiusMeters
        /// use to find it. Its fill color comes from the application resource
        /// ddGeoAreaMapCircleColor.
        /// </summary>
        private void InitializeMapCircle(Position center, Distance radius)
        {
            Circle mapCircle = new Circle
            {
                Center = center,
                FillColor = (Color) Application.Current.Resources["ddGeoAreaMapCircleColor"],
                StrokeColor = Color.Transparent,
                IsClickable = false,
                Radius = radius,
                Tag = homeGeoArea.Id
            };

            GeoAreaMapView.Circles.Add(mapCircle);
        }

        /// <summary>
        /// Does nothing when no circle exists, for example when InitializeMap returned early.
        /// </summary>
        private void SetCircleRadius(Distance radius)
        {
            Circle mapCircle = GeoAreaMapView.Circles.FirstOrDefault(c => (string)c.Tag == homeGeoArea.Id);

            if (mapCircle != null)
            {
                mapCircle.Radius = radius;
            }
        }

        /// <summary>
        /// Returns 0 meters when no circle exists, so no area counts as inside the circle by
        /// distance.
        /// </summary>
        private double GetCircleRadiusMeters()
        {
            Circle mapCircle = GeoAreaMapView.Circles.FirstOrDefault(c => (string)c.Tag == homeGeoArea.Id);

            if (mapCircle == null)
            {
                return 0;
            }

            return mapCircle.Radius.Meters;
        }

        #region CustomSlider

        /// <summary>
        /// On release, applies the zoom the slider produced once and re-enables OnCameraIdled
        /// handling.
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

        /// <summary>
        /// Runs for every value change, including programmatic ones such as in
        /// InitializePreviouslySelectedAreas.
        /// </summary>
        private async void CircleSlider_OnValueChanged(object sender, ValueChangedEventArgs e)
        {
            await SetZoomLevelForDiameterAsync(e.NewValue).ConfigureAwait(true);
        }

        /// <summary>
        /// Moves the camera to fit the diameter, resizes the circle, then updates every pin.
        /// Visibility follows the circle, and any area inside it that is neither selected nor in
        /// deselectedGeoAreaIds becomes selected. The slider then shows the number of visible
        /// selected image pins; a 12000 m diameter gives a 6 km cut-off.
        /// </summary>
        private async Task SetZoomLevelForDiameterAsync(double diameterMeters)
        {
            if (homeGeoArea?.Center?.IsValidLocation != true)
            {
                return;
            }

            double shortestMapSidePixels = GeoAreaMapView.Height < GeoAreaMapView.Width ? GeoAreaMapView.Height : GeoAreaMapView.Width;
            double zoomLevel = GeoAreaMapView.CameraPosition.Zoom;
            if (diameterMeters < MIN_ZOOM_CHANGE_DISTANCE_METERS)
            {
                //On very small distances where the zoom level is constant, there is a rendering problem and we have to 
                //update the camera to force a redraw.
                await GeoAreaMapView.MoveCamera(CameraUpdateFactory.NewPosition(new Position(
                        (double)homeGeoArea.Center.Latitude,
                        (double)homeGeoArea.Center.Longitude))).ConfigureAwait(true);
            }
            else
            {
                zoomLevel = GetZoomLevelForDistanceOnMap(diameterMeters, (int)shortestMapSidePixels - CIRCLE_MARGIN,
                    (double)homeGeoArea.Center.Latitude);
                await GeoAreaMapView.MoveCamera(CameraUpdateFactory.NewPositionZoom(new Position(
                        (double)homeGeoArea.Center.Latitude,
                        (double)homeGeoArea.Center.Longitude), zoomLevel)).ConfigureAwait(true);
            }

            SetCircleRadius(Distance.FromMeters(diameterMeters / 2));
            int count = 0;

            // Converts the diameter in meters to a radius in kilometres, matching PinData
            // distances.
            double radiusKm = diameterMeters / 2000;
            GeoAreaMapView.Pins.ForEach(p =>
            {
                if (p.Tag is PinData pinData)
                {
                    //Adapt visibility
                    p.IsVisible = p.Label == "" ? pinData.Distance < radiusKm : pinData.Distance < radiusKm && pinData.IsSelectable;
                    if (!deselectedGeoAreaIds.Contains(pinData.EntityId) && pinData.Distance < radiusKm &&
                        !pinData.IsSelected)
                    {
                        ((PinData)p.Tag).IsSelected = true;
                        // Uses the stored selectable flag, so the icon keeps its zoomed-in or
                        // inactive look.
                        p.Icon = GetBitmapDescriptor(true, pinData.IsSelectable, pinData.EntityId == homeGeoArea.Id);
                    }

                    if (p.IsVisible && p.Label == "" && ((PinData)p.Tag).IsSelected)
                    {
                        ++count;
                    }
                    SetPinAnchor(p, 0.5, 0.5);
                }
            });
            // The count includes the home pin while it is visible, since its PinData is selected.
            CircleSlider.GeoAreas = count;
        }

        /// <summary>
        /// Turns a distance that must span a number of pixels into meters per pixel, then into a
        /// zoom level. 18000 m over 368 px is about 48.9 m per pixel, which at the equator gives a
        /// zoom near 11.6.
        /// </summary>
        private static double GetZoomLevelForDistanceOnMap(double distanceMeters, int shortestMapSidePixels,
            double latitude)
        {
            return GetZoomLevelForMetersPerPixel(distanceMeters / shortestMapSidePixels, latitude);
        }

        /// <summary>
        /// Each zoom step halves the meters per pixel. The cosine gives a lower zoom for the same
        /// distance at higher latitudes.
        /// </summary>
        private static double GetZoomLevelForMetersPerPixel(double metersPerPixel, double latitude)
        {
            return Math.Log(156543.03392 * Math.Cos(latitude * Math.PI / 180) / metersPerPixel, 2);
        }

        /// <summary>
        /// Inverse of GetZoomLevelForMetersPerPixel.
        /// </summary>
        private static double GetMetersPerPixelForZoomLevel(double zoomLevel, double latitude)
        {
            return 156543.03392 * Math.Cos(latitude * Math.PI / 180) / Math.Pow(2, zoomLevel);
        }

        #endregion

        /// <summary>
        /// Hides all built-in map labels, land parcels and neighbourhoods, leaving the custom label
        /// pins as the only place names.
        /// </summary>
        private void SetNoLabelMapStyle()
        {
            string mapStyle = "[" +
                              "{\"elementType\": \"labels\",\"stylers\": [{\"visibility\": \"off\"}]}," +
                              "{\"featureType\": \"administrative.land_parcel\",\"stylers\": [{\"visibility\": \"off\"}]}," +
                              "{\"featureType\": \"administrative.neighborhood\",\"stylers\": [{\"visibility\": \"off\"}]}" +
                              "]";
            GeoAreaMapView.MapStyle = MapStyle.FromJson(mapStyle);
        }

        /// <summary>
        /// Raised once the indicator's timeout passes, and the alert is posted to the main thread.
        /// Other handlers check IsTimeoutReached before showing their own alert, so only one
        /// appears.
        /// </summary>
        private void ActivityIndicatorTimeoutEventHandler(object sender, ActivityIndicatorTimeoutEventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await DisplayAlert("Huch! Da lief etwas schief.",
                    "Das tut uns Leid. Versuch es bitte später nochmal.",
                    "Alles klar!");
            });
        }

        /// <summary>
        /// Both branches show the same alert and differ only in the log prefix, which separates an
        /// unknown error from a server error response.
        /// </summary>
        private async Task HandleErrorAsync(RENLAVO.PlatformComponents.Service.Common.Exchange.Model.ErrorResponse error)
        {

            if (error.type == "Unknown Error")
            {
                //Happens when response ist not a DD Server' ErrorResponse
                Logger.Error("Unknown Error in GeoAreaSubscriptionContentPage: " + error.message, null);
                await DisplayAlert("Fehler",
                    "Es gab ein Problem beim Ändern deiner abonnierten Gemeinden. Versuche es bitte später noch einmal.",
                    "OK");
            }
            else
            {
                Logger.Error("Default Error in GeoAreaSubscriptionContentPage: " + error.message, null);
                await DisplayAlert("Fehler",
                    "Es gab ein Problem beim Ändern deiner abonnierten Gemeinden. Versuche es bitte später noch einmal.",
                    "OK");
            }
        }
    }
}
