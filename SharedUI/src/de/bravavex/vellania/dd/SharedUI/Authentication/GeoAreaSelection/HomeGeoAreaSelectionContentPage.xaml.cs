/*
 * Drives the home-area step. On each appearance it loads the top-level areas in the background,
 * and on the first appearance it preselects an area that is already known. Tapping the area opens
 * a modal tree picker that receives the current choice. The picker's event sets
 * SelectedHomeGeoArea, works out HomeGeoAreaChanged and starts loading the nearby areas. The
 * constructor that was used decides both exits: with RegistrationInformation, continue stores the
 * choice and pushes the subscription page; cancel calls closeAction when one was given and pops
 * the page otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BaseComponents;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.Util;
using de.bravavex.vellania.dd.SharedUI.Authentication.Registration;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Service.GeoArea.Exchange.Model;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using RENLAVO.Xam.BaseUI.LoadingIndicator;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;
using NavigationPage = Xamarin.Forms.NavigationPage;

namespace de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection
{
    /// <summary>
    /// The page where a person picks their home area from the area tree
    /// (RecursiveGeoAreaSelectionListContentPage). During registration it hands the choice on
    /// to GeoAreaSubscriptionContentPage; otherwise the caller's ContinueAction reads
    /// SelectedHomeGeoArea, HomeGeoAreaChanged and AvailableNearGeoAreas.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeGeoAreaSelectionContentPage : BaseContentPage
    {
        /// <summary>
        /// Set as BindingContext in InitializePage. The label text, the selected flag and the
        /// right-button opacity are changed through it.
        /// </summary>
        private readonly HomeGeoAreaSelectionViewModel viewModel = new HomeGeoAreaSelectionViewModel();
        private readonly RegistrationInformation regInfo;
        private readonly Action authenticationFlowFinishedAction;
        private readonly Action closeAction;
        private readonly Action additionalCancelAction;
        /// <summary>
        /// Overwritten by every load, including the reload on each tap. Null or empty means the
        /// last load failed.
        /// </summary>
        private List<ClientGeoAreaExchangeModel> rootGeoAreas;
        /// <summary>
        /// Set on the first appearance even when no home area is found, so the preselection is
        /// tried only once. Later appearances, such as the return from the modal picker, keep
        /// whatever the person chose.
        /// </summary>
        private bool initializedSelectedGeoAreaOnAppearing;

        /// <summary>Runs when the person continues with a chosen area outside the registration.</summary>
        public Action ContinueAction { get; set; }

        /// <summary>True when the chosen area is not the home area stored for the person.</summary>
        public bool HomeGeoAreaChanged { get; private set; }

        /// <summary>
        /// Null until the preselection or the picker supplies an area. The continue button does
        /// nothing while it is null.
        /// </summary>
        public ClientGeoAreaExchangeModel SelectedHomeGeoArea { get; private set; }

        /// <summary>
        /// Null while the nearby areas load, when the chosen area has no valid centre, and before
        /// any area has been chosen.
        /// </summary>
        public List<ClientGeoAreaExchangeModel> AvailableNearGeoAreas { get; private set; }

        /// <summary>
        /// Registration entry point. closeAction stays null, so cancel pops the page, and regInfo
        /// is set, so continue pushes the subscription page.
        /// </summary>
        public HomeGeoAreaSelectionContentPage(RegistrationInformation regInfo, Action authenticationFlowFinishedAction)
        {
            InitializePage();
            this.regInfo = regInfo;
            this.authenticationFlowFinishedAction = authenticationFlowFinishedAction;
        }

        /// <param name="closeAction">Closes the page on cancel; without one the page is popped.</param>
        /// <param name="additionalCancelAction">Runs on cancel before closeAction.</param>
        public HomeGeoAreaSelectionContentPage(Action closeAction, Action additionalCancelAction)
        {
            InitializePage();
            this.closeAction = closeAction;
            this.additionalCancelAction = additionalCancelAction;
        }

        private void InitializePage()
        {
            InitializeComponent();
            BindingContext = viewModel;
            NavigationPage.SetHasNavigationBar(this, false);
            On<iOS>().SetUseSafeArea(true);
            TimeoutActivityIndicator.ActivityIndicatorTimeoutEvent += ActivityIndicatorTimeoutEventHandler;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs off the UI thread and is not awaited, so the preselection below happens before
            // the areas arrive. A failed load only shows an alert.
            Task.Run(async () => { await LoadRootGeoAreasAsync().ConfigureAwait(false); }).RunDetached();

            // The area chosen earlier in the registration, else the stored home, is shown first.
            if (SelectedHomeGeoArea == null && !initializedSelectedGeoAreaOnAppearing)
            {
                initializedSelectedGeoAreaOnAppearing = true;
                // An area already held by the registration wins; otherwise the stored home is
                // converted. A person with neither gets no preselection.
                ClientGeoAreaExchangeModel homeGeoArea = regInfo?.HomeGeoArea
                                                         ?? GeoAreaService.Instance.GetHomeGeoArea()?.ToClientGeoAreaExchangeModel();
                if (homeGeoArea != null)
                {
                    SetSelectedHomeGeoArea(homeGeoArea);
                }
            }
        }

        private async Task LoadRootGeoAreasAsync()
        {
            // ConfigureAwait(false) lets the rest of the method run on any thread, which is why
            // the alert below is posted to the main thread.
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

        private async void SelectHomeGeoArea(object sender, EventArgs e)
        {
            // Debounced under its own key with a two-second window, separate from the continue
            // button's key.
            await Debouncer.DebounceAsync("SelectHomeGeoArea", async () =>
            {
                // Fetched again on each tap, so a failed load on appearing is recovered.
                await LoadRootGeoAreasAsync().ConfigureAwait(true);
                if (rootGeoAreas == null || !rootGeoAreas.Any())
                {
                    // The failed load has already posted its alert, so nothing more is shown here.
                    return;
                }

                RecursiveGeoAreaSelectionListContentPage geoAreaSelectionContentPage =
                    new RecursiveGeoAreaSelectionListContentPage(rootGeoAreas, null, SelectedHomeGeoArea?.Id);
                geoAreaSelectionContentPage.HomeGeoAreaSelectedEventHandler += OnHomeGeoAreaSelected;

                await Navigation.PushModalAsync(new NavigationPage(geoAreaSelectionContentPage)
                {
                    BarTextColor = (Color)Application.Current.Resources["ddWhite"],
                    BarBackgroundColor = (Color)Application.Current.Resources["ddNavigationBarColor"]
                }).ConfigureAwait(true);
            }, TimeSpan.FromSeconds(2)).ConfigureAwait(true);
        }

        /// <summary>
        /// The handler removes itself first, so a picker page that raises the event again is
        /// ignored.
        /// </summary>
        private void OnHomeGeoAreaSelected(object sender, HomeGeoAreaSelectedEventArgs e)
        {
            ((RecursiveGeoAreaSelectionListContentPage)sender).HomeGeoAreaSelectedEventHandler -= OnHomeGeoAreaSelected;
            if (e.HomeGeoArea == null)
            {
                // A null area leaves the previous selection and HomeGeoAreaChanged unchanged.
                return;
            }

            // Compared with the stored home, not with the previous choice. For example, stored
            // home "a" and pick "a" gives false; with no stored home, every pick gives true.
            HomeGeoAreaChanged = e.HomeGeoArea.Id != GeoAreaService.Instance.GetHomeGeoArea()?.Id;
            // Posted to the main thread because it changes the right button and the view model.
            Device.BeginInvokeOnMainThread(() => SetSelectedHomeGeoArea(e.HomeGeoArea));
        }

        private void SetSelectedHomeGeoArea(ClientGeoAreaExchangeModel homeGeoArea)
        {
            SelectedHomeGeoArea = homeGeoArea;
            viewModel.SelectedGeoAreaLabel = homeGeoArea.Name;
            viewModel.GeoAreaSelected = true;
            RightButton.IsEnabled = true;
            viewModel.RightButtonOpacity = 1;
            // Not awaited, so continue can run before the nearby areas are known and pass null on
            // to the subscription page.
            LoadAvailableNearGeoAreasAndInitDistances(homeGeoArea).RunDetached();
        }

        private async Task LoadAvailableNearGeoAreasAndInitDistances(ClientGeoAreaExchangeModel homeGeoArea)
        {
            await GeoAreaSubscriptionContentPage.InitDistances(homeGeoArea.Id).ConfigureAwait(true);
            // Cleared first, so no one reads the areas near the previous choice meanwhile.
            AvailableNearGeoAreas = null;
            // Without a valid centre there is nothing to search around, so the list stays null.
            if (homeGeoArea.Center?.IsValidLocation != true)
            {
                return;
            }

            // The radius passed is MAX_ZOOM_DISTANCE_METERS divided by 2000; for example, 10000
            // gives 5. Because of ConfigureAwait(false), the result is assigned off the UI thread.
            AvailableNearGeoAreas = await GeoAreaService.Instance.FetchNearestGeoAreasAsync(homeGeoArea.Center.Latitude.Value,
                homeGeoArea.Center.Longitude.Value, GeoAreaSubscriptionContentPage.MAX_ZOOM_DISTANCE_METERS / 2000d).ConfigureAwait(false);
        }

        private async void OnRightButtonTap(object sender, EventArgs e)
        {
            // The tap gesture fires on a disabled label too.
            if (!RightButton.IsEnabled || SelectedHomeGeoArea == null)
            {
                return;
            }

            await Debouncer.DebounceAsync("PushGeoAreaSubscriptionContentPage", async () =>
            {
                // Outside the registration the caller decides what comes next, reading the public
                // properties from ContinueAction.
                if (regInfo == null)
                {
                    ContinueAction?.Invoke();
                    return;
                }

                TimeoutActivityIndicator.StartActivityIndicatorWithTimeout(15);
                // Stored in the RegistrationInformation shared with the later pages.
                // RegistrationTermsContentPage reads its Id when it creates the person.
                regInfo.HomeGeoArea = SelectedHomeGeoArea;
                GeoAreaSubscriptionContentPage geoAreaSubscriptionContentPage =
                    new GeoAreaSubscriptionContentPage(regInfo, authenticationFlowFinishedAction, AvailableNearGeoAreas);
                await Navigation.PushAsync(geoAreaSubscriptionContentPage, true).ConfigureAwait(true);
                TimeoutActivityIndicator.StopActivityIndicator();
            }, TimeSpan.FromSeconds(1)).ConfigureAwait(true);
        }

        private void OnLeftButtonTap(object sender, EventArgs e)
        {
            Cancel();
        }

        protected override bool OnBackButtonPressed()
        {
            Cancel();
            // Returning true consumes the hardware back press, so the platform does not pop the
            // page in addition to what Cancel does.
            return true;
        }

        private async void Cancel()
        {
            // Here the page does no navigation of its own: the caller's closeAction closes it,
            // after additionalCancelAction has run.
            if (closeAction != null)
            {
                additionalCancelAction?.Invoke();
                closeAction();
                return;
            }

            try
            {
                await Navigation.PopAsync(true).ConfigureAwait(true);
            }
            catch (Exception ex)
            {
                // Cancel is async void, so an exception would otherwise escape to the
                // synchronization context. A failed pop is logged as a warning instead.
                Logger.Warn("[Navigation] " + ex.Message, ex);
            }
        }

        private void ActivityIndicatorTimeoutEventHandler(object sender, ActivityIndicatorTimeoutEventArgs e)
        {
            // The alert is posted to the main thread, whichever thread raised the timeout.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await DisplayAlert("Huch! Da lief etwas schief.",
                    "Das tut uns Leid. Versuch es bitte später nochmal.",
                    "Alles klar!");
            });
        }
    }
}
