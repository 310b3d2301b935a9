/*
 * Lets the user pick the geo area a group belongs to and then hands over to a perimeter page. The
 * constructor stores a result callback, an optional main area id and optional preselected ids.
 * OnAppearing loads the root areas in the background and, on the first appearance, preselects
 * either the area with mainGeoAreaId or the service's home area. Picking from the modal recursive
 * list replaces the selection and clears the preselected ids. Each selection starts loading nearby
 * areas and distances, and the right button pushes GroupGeoAreaPerimeterContentPage with
 * everything gathered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using BaseComponents;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using IO.Swagger.Client;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Service.GeoArea.Exchange.Model;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using RENLAVO.Xam.BaseUI.LoadingIndicator;
using DorfFunkShared.Shared;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.Util;
using de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection;

namespace DorfFunkShared.Shared.UI.Groups.GroupCreation.GeoAreas
{
    [SuppressMessage("ReSharper", "AsyncVoidLambda")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GroupGeoAreaSelectionContentPage : BaseContentPage
    {
        /// <summary>
        /// Shared binding context; its GeoAreaSelected and IsLocationRequestStackVisible flags feed
        /// CheckRightButtonEnabledCondition.
        /// </summary>
        private readonly HomeGeoAreaSelectionViewModel viewModel;
        /// <summary>
        /// Written from background threads and reloaded on every appearance and before every list
        /// opening; null or empty means the load failed.
        /// </summary>
        private List<ClientGeoAreaExchangeModel> rootGeoAreas;

        /// <summary>
        /// Set before initialization runs, so a failed initialization is not retried on later
        /// appearances.
        /// </summary>
        private bool initializedSelectedGeoAreasOnAppearing;

        //parameter
        public List<ClientGeoAreaExchangeModel> AvailableNearGeoAreas { get; private set; }
        /// <summary>
        /// When null, InitializeSelectedGeoArea falls back to GetHomeGeoArea.
        /// </summary>
        private readonly string mainGeoAreaId;
        /// <summary>
        /// Only forwarded to the perimeter page; reset to null once the user picks a different area
        /// in the list.
        /// </summary>
        private List<string> selectedGeoAreaIds;
        
        /// <summary>
        /// Never invoked here; passed unchanged to the perimeter page.
        /// </summary>
        private readonly Action<GeoAreaSelectionResult> selectedFunction;

        public ClientGeoAreaExchangeModel SelectedGroupGeoArea { get; private set; }

        public GroupGeoAreaSelectionContentPage(Action<GeoAreaSelectionResult> selectedFunction, string mainGeoAreaId = null, List<string> selectedGeoAreaIds = null)
        {
            InitializeComponent();

            this.selectedFunction = selectedFunction;

            this.mainGeoAreaId = mainGeoAreaId;
            this.selectedGeoAreaIds = selectedGeoAreaIds;

            viewModel = new HomeGeoAreaSelectionViewModel();
            BindingContext = viewModel;

            NavigationPage.SetHasNavigationBar(this, false);

            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);

            // Fires when the 15-second indicator started in OnRightButtonTap expires, and shows a
            // generic error alert.
            TimeoutActivityIndicator.ActivityIndicatorTimeoutEvent += ActivityIndicatorTimeoutEventHandler;

            // Keeps the button's opacity in step with IsEnabled, however IsEnabled gets changed.
            RightButton.PropertyChanged += OnRightButtonPropertyChanged;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Fire-and-forget, so appearing is not blocked; a failed load surfaces only as an
            // alert.
            Task.Run(async () =>
            {
                await LoadRootGeoAreasAsync().ConfigureAwait(false);
            }).RunDetached();

            viewModel.IsLocationRequestStackVisible = false;
            // The null check also skips initialization when an area already exists, for example on
            // returning from the perimeter page.
            if (SelectedGroupGeoArea == null && !initializedSelectedGeoAreasOnAppearing)
            {
                initializedSelectedGeoAreasOnAppearing = true;
                InitializeSelectedGeoArea();
            }

            // Stops an indicator left running by a previous push.
            TimeoutActivityIndicator.StopActivityIndicator();

            Device.BeginInvokeOnMainThread(() =>
            {
                // InitializeSelectedGeoArea may still be running here, so it re-evaluates the
                // button itself once it has an area.
                RightButton.IsEnabled = CheckRightButtonEnabledCondition();
            });
        }

        private async Task LoadRootGeoAreasAsync()
        {
            // No parent id is passed; the result replaces the field even when it is null.
            rootGeoAreas = await GeoAreaService.Instance.FetchGeoAreaChildrenAsync().ConfigureAwait(false);

            if (rootGeoAreas == null || !rootGeoAreas.Any())
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert("Fehler",
                        "Es gab ein Problem beim Laden der Gemeinden. Versuche es bitte später noch einmal und überprüfe deine Internetverbindung.",
                        "OK").ConfigureAwait(true);
                });
            }
        }

        private void OnRightButtonPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsEnabled")
            {
                // Enabled gives opacity 1, disabled gives 0.5.
                Device.BeginInvokeOnMainThread(() =>
                    viewModel.RightButtonOpacity = RightButton.IsEnabled ? 1 : 0.5);
            }
        }

        private async void OnRightButtonTap(object sender, EventArgs e)
        {
            // Guards against taps arriving while the button only looks disabled.
            if (!RightButton.IsEnabled)
            {
                return;
            }

            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert("Kein Internet", "Um die Gemeinde zu wählen, benötigst Du eine Internetverbindung.", "Alles klar");
                return;
            }

            // Keyed debounce with a one-second window, so rapid taps do not push several perimeter
            // pages.
            Debouncer.DebounceAsync("PushGeoAreaSubscriptionContentPage", async () =>
            {
                TimeoutActivityIndicator.StartActivityIndicatorWithTimeout(15);
                // AvailableNearGeoAreas may still be null if the nearby-area fetch has not
                // finished.
                var geoAreaPerimeterContentPage =
                    new GroupGeoAreaPerimeterContentPage(selectedFunction, SelectedGroupGeoArea, selectedGeoAreaIds, AvailableNearGeoAreas);

                await Navigation.PushAsync(geoAreaPerimeterContentPage);
                TimeoutActivityIndicator.StopActivityIndicator();
            }, TimeSpan.FromSeconds(1));
        }

        private async void SelectGroupGeoArea(object sender, EventArgs e)
        {
            await Debouncer.DebounceAsync("SelectGroupGeoArea", async () =>
            {

                // Reloading retries a failed earlier load; if it is still empty, the alert is
                // already queued and nothing opens.
                await LoadRootGeoAreasAsync();

                if (rootGeoAreas == null || !rootGeoAreas.Any())
                {
                    return;
                }

                // The current selection's id is handed to the list, which may mark it.
                var geoAreaSelectionContentPage =
                    new RecursiveGeoAreaSelectionListContentPage(rootGeoAreas, null, SelectedGroupGeoArea?.Id)
                    {
                    };

                // The handler removes itself on its first call, so each opened list reports at
                // most once.
                geoAreaSelectionContentPage.HomeGeoAreaSelectedEventHandler += HomeGeoAreaSelectedEventHandler;

                await Navigation.PushModalAsync(new NavigationPage(geoAreaSelectionContentPage)
                {
                    BarTextColor = ((Color)Application.Current.Resources["ddWhite"]),
                    BarBackgroundColor = ((Color)Application.Current.Resources["ddNavigationBarColor"]),
                });
            }, TimeSpan.FromSeconds(2)).ConfigureAwait(false);
        }

        private void HomeGeoAreaSelectedEventHandler(object sender, HomeGeoAreaSelectedEventArgs e)
        {
            ((RecursiveGeoAreaSelectionListContentPage)sender).HomeGeoAreaSelectedEventHandler -= HomeGeoAreaSelectedEventHandler;
            SelectedGroupGeoArea = e.HomeGeoArea;
            // The old ids belonged to the previous area, so they are not carried to the perimeter
            // page.
            selectedGeoAreaIds = null;
            
            // A null result leaves the label and button state as they were.
            if (SelectedGroupGeoArea != null)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    viewModel.GeoAreaSelected = true;
                    viewModel.SelectedGeoAreaLabel = SelectedGroupGeoArea.Name;
                    RightButton.IsEnabled = CheckRightButtonEnabledCondition();
                });
                
                LoadAvailableNearGeoAreasAndInitDistances().RunDetached();
            }
        }

        private async Task LoadAvailableNearGeoAreasAndInitDistances()
        {
            // Distances for the chosen area are prepared before nearby areas are fetched.
            await GroupGeoAreaPerimeterContentPage.InitDistances(SelectedGroupGeoArea.Id).ConfigureAwait(true);
            // Cleared first, so a tap during the fetch forwards null instead of the previous
            // area's list.
            AvailableNearGeoAreas = null;
            // The radius argument is MAX_ZOOM_DISTANCE_METERS divided by 2000, for example 10000
            // meters gives 5.
            AvailableNearGeoAreas = await GeoAreaService.Instance.FetchNearestGeoAreasAsync(SelectedGroupGeoArea.Center.Latitude.Value, SelectedGroupGeoArea.Center.Longitude.Value,
                                                                                            GroupGeoAreaPerimeterContentPage.MAX_ZOOM_DISTANCE_METERS/2000d).ConfigureAwait(false);
        }

        private void InitializeSelectedGeoArea()
        {
            // Runs off the main thread; any exception is only logged, which leaves the label unset
            // and the button disabled.
            Task.Run(async () =>
            {
                try
                {
                    var selectedGeoAreaModel = mainGeoAreaId == null
                        ? GeoAreaService.Instance.GetHomeGeoArea()
                        : GeoAreaService.Instance.GetGeoArea(mainGeoAreaId);

                    // The service model is converted so that it has the same type as areas picked
                    // from the list.
                    SelectedGroupGeoArea = selectedGeoAreaModel.ToClientGeoAreaExchangeModel();

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        viewModel.SelectedGeoAreaLabel = SelectedGroupGeoArea.Name;
                        viewModel.GeoAreaSelected = true;
                    });

                    LoadAvailableNearGeoAreasAndInitDistances().RunDetached();

                    // Queued after the label update, so the button check sees GeoAreaSelected
                    // already true.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        RightButton.IsEnabled = CheckRightButtonEnabledCondition();
                    });
                }
                catch (Exception e)
                {
                    Logger.Error($"Error while initializing selected group geo area: {e.Message}", e);
                }
            });
        }

        private async void OnLeftButtonTap(object sender, EventArgs e)
        {
            await ClosePage();
        }

        /// <summary>
        /// Returning true consumes the hardware back press; ClosePage is started without awaiting
        /// it.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            ClosePage();
            return true;
        }

        private async Task ClosePage()
        {
            try
            {
                // Assumes the page sits on a modal stack; a failing pop is logged as a warning
                // instead of thrown.
                await Navigation.PopModalAsync().ConfigureAwait(true);
            }
            catch (Exception e)
            {
                Logger.Warn($"[Navigation] {e.Message}", e);
            }
        }

        private void ActivityIndicatorTimeoutEventHandler(object sender, ActivityIndicatorTimeoutEventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await DisplayAlert("Huch! Da lief etwas schief.", "Das tut uns Leid. Versuch es bitte später nochmal.", "Alles klar!");
            });
        }

        private async Task HandleErrorAsync(ErrorResponse error)
        {
            // Every error type reaches the default branch, which logs the message and shows a
            // generic alert.
            switch (error?.type)
            {
                default:
                    Logger.Error($"Default Error in {nameof(GroupGeoAreaSelectionContentPage)}: {error.message}");
                    await DisplayAlert("Fehler", "Es gab ein Problem beim Ändern deiner Heimatgemeinde. Versuche es bitte später noch einmal.", "OK");
                    return;
            }
        }

        private bool CheckRightButtonEnabledCondition()
        {
            // All three must hold: the view model flag, an actual area, and a hidden location
            // stack.
            return viewModel.GeoAreaSelected && SelectedGroupGeoArea != null && !viewModel.IsLocationRequestStackVisible;
        }
    }
}
