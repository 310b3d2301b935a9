/*
 * Shows one level of a geo area hierarchy as a searchable list in which the user picks a home geo
 * area. The constructor shows the given areas at once, then fetches the parent's children in the
 * background and redraws on the main thread when exactly one parent with children comes back.
 * Tapping an area with children pushes a new instance of this page for that level, and each child
 * page forwards its selection event through its parent, so a subscriber on the first page gets a
 * choice made at any depth. Leaf areas toggle a single selection, and the right button raises the
 * event for it and closes the modal.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BaseComponents;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection.ViewCells;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Service.GeoArea.Exchange.Model;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using NavigationPage = Xamarin.Forms.NavigationPage;

namespace de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecursiveGeoAreaSelectionListContentPage : BaseContentPage
    {
        /// <summary>
        /// Rebuilt on each PopulateGeoAreas call and set as BindingContext; its ListViewMode from
        /// the previous build decides the cell type of the next build.
        /// </summary>
        private RecursiveGeoAreaSelectionListViewModel viewModel;
        /// <summary>
        /// The cell the right button commits. PopulateGeoAreas overwrites it only when a rebuilt
        /// cell matches selectedGeoAreaId.
        /// </summary>
        private GeoAreaCellViewModel selectedCell;
        /// <summary>
        /// Raised with the chosen area; pages pushed for deeper levels forward their events through
        /// this handler.
        /// </summary>
        public EventHandler<HomeGeoAreaSelectedEventArgs> HomeGeoAreaSelectedEventHandler;
        /// <summary>
        /// Passed down to every nested page so an area chosen earlier shows as selected at any
        /// level.
        /// </summary>
        private string selectedGeoAreaId;
        /// <summary>
        /// Replaced by the background fetch when it returns a usable child list.
        /// </summary>
        private List<ClientGeoAreaExchangeModel> geoAreas;
        /// <summary>
        /// Null marks the root level: the fetch then sends null ids, and cells are built as root
        /// cells.
        /// </summary>
        private ClientGeoAreaExchangeModel parentGeoArea;

        /// <summary>
        /// PopulateGeoAreas runs before the fetch starts, so the passed areas show at once; the
        /// detached fetch may replace them later.
        /// </summary>
        public RecursiveGeoAreaSelectionListContentPage(List<ClientGeoAreaExchangeModel> geoAreas, ClientGeoAreaExchangeModel parentGeoArea,  string selectedGeoAreaId = null)
        {
            InitializeComponent();

            On<iOS>().SetUseSafeArea(true);

            NavigationPage.SetHasNavigationBar(this, false);

            this.selectedGeoAreaId = selectedGeoAreaId;

            this.geoAreas = geoAreas;
            this.parentGeoArea = parentGeoArea;
            Title = "";

            PopulateGeoAreas();

            //fetch geo areas lazily
            Task.Run(async () => { await FetchGeoAreas().ConfigureAwait(false); }).RunDetached();
        }

        private async Task FetchGeoAreas()
        {
            // Stays null on the root page, so the service gets null ids rather than an empty list.
            List<string> parentGeoAreaIds = null;
            if (parentGeoArea != null)
            {
                parentGeoAreaIds = new List<string> { parentGeoArea.Id };
            }

            // ConfigureAwait(false) lets the rest continue off the main thread, which is why the
            // redraw below goes through BeginInvokeOnMainThread.
            List<ClientGeoAreaExchangeModel> parentGeoAreaChildren = await GeoAreaService.Instance
                .FetchGeoAreaChildrenAsync(parentGeoAreaIds, 2)
                .ConfigureAwait(false);

            //fetch a second level of children for each child when the list fetching was succesfull
            if (parentGeoAreaChildren?.Count == 1 && (parentGeoAreaChildren[0].ChildGeoAreas?.Any() ?? false))
            {
                // Only one returned parent with at least one child replaces the list; a null,
                // empty or multi-item result, or one with no children, keeps the list from the
                // constructor.
                geoAreas = parentGeoAreaChildren[0].ChildGeoAreas;
                Device.BeginInvokeOnMainThread(PopulateGeoAreas);
            }
        }

        /// <summary>
        /// Rebuilds the cells from geoAreas sorted by Name and binds a fresh view model; returns
        /// without touching the bound list when geoAreas is null or empty.
        /// </summary>
        private void PopulateGeoAreas()
        {
            if (geoAreas == null || !geoAreas.Any())
            {
                return;
            }

            var isRootGeoArea = parentGeoArea == null;

            var viewModels = new ObservableCollection<GeoAreaCellViewModel>();
            var cellType = GeoAreaCellType.GeoAreaCell;

            // On the first call viewModel is still null, so cells start as GeoAreaCell; later
            // rebuilds use SearchCell if the previous view model was in search mode.
            if (viewModel?.ListViewMode == RecursiveGeoAreaSelectionListViewMode.SearchMode)
            {
                cellType = GeoAreaCellType.SearchCell;
            }

            foreach (var geoArea in geoAreas.OrderBy(a => a.Name))
            {
                var newGeoAreaViewModel = new GeoAreaCellViewModel(geoArea, cellType, isRootGeoArea, null);
                // Matching by id keeps an earlier choice marked: with selectedGeoAreaId "b" and
                // areas a, b, c, only b gets IsSelected and becomes selectedCell.
                newGeoAreaViewModel.IsSelected = selectedGeoAreaId == geoArea.Id;
                viewModels.Add(newGeoAreaViewModel);
                if (geoArea.Id == selectedGeoAreaId)
                {
                    selectedCell = newGeoAreaViewModel;
                }
            }

            if (viewModels.Count > 0)
            {
                // After sorting, only the cell with the last name in order gets IsLast set.
                viewModels.Last().IsLast = true;
            }

            viewModel = new RecursiveGeoAreaSelectionListViewModel(viewModels, parentGeoArea?.Name, isRootGeoArea)
            {
                SelectedHomeGeoAreaId = selectedGeoAreaId
            };

            BindingContext = viewModel;
            OnBindingContextChanged();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Drops search bar focus when the page goes away.
            SearchBar.Unfocus();
        }

        private void Handle_SearchButtonPressed(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // The search command gets the raw bar text; the null check skips the call when no
                // command is set.
                viewModel.SearchCommand?.Execute(SearchBar.Text);
            });
        }

        private void Handle_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Text of three or more characters leaves the list to the search command; shorter
            // text, and null text since a null length is not >= 3, rebuilds the full list.
            if (e.NewTextValue?.Length >= 3)
            {
                return;
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                //search query too short, display all geoAreas again
                viewModel.IsSearchBarActive = false;
                PopulateGeoAreas();
            });
        }

        private async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (!(e.Item is GeoAreaCellViewModel geoAreaViewModel))
            {
                return;
            }

            if (geoAreaViewModel.CellType.Equals(GeoAreaCellType.GeoAreaCell) && geoAreaViewModel.GeoAreaChildrenCount > 0)
            {
                // geoarea has child geoareas and should open contentPage with child geoareas on geoarea cell selected
                var geoArea = geoAreaViewModel.GeoArea;
                // The new page gets this area's children as its list and this area as its parent,
                // so its background fetch asks for this area's children.
                var recursiveGeoAreaSelectionListContentPage = new RecursiveGeoAreaSelectionListContentPage(geoArea.ChildGeoAreas, geoArea, selectedGeoAreaId);
                // Forwarding the child page's event through this page's handler lets the selection
                // bubble up to the first page's subscriber.
                recursiveGeoAreaSelectionListContentPage.HomeGeoAreaSelectedEventHandler += OnHomeGeoAreaSelectedEvent;
                await Navigation.PushAsync(recursiveGeoAreaSelectionListContentPage);
            }
            else if (geoAreaViewModel.GeoAreaIsLeaf)
            {
                //geoarea is leaf and gets selected, unselect previous cell
                if (selectedCell != null && selectedCell.GeoAreaId != geoAreaViewModel.GeoAreaId)
                {
                    selectedCell.IsSelected = false;
                }

                // Toggles, so tapping the selected leaf again clears it and HasCellSelected
                // becomes false.
                geoAreaViewModel.IsSelected = !geoAreaViewModel.IsSelected;
                viewModel.HasCellSelected = geoAreaViewModel.IsSelected;
                selectedCell = geoAreaViewModel;
            }
            else
            {
                // Reached for non-leaf areas that have no children or are shown as search cells;
                // the message includes the view model's IndicateGeoAreaName.
                Device.BeginInvokeOnMainThread(async () => await DisplayAlert($"Noch kein DorfFunk verfügbar", $"Mmh, hier gibt es noch kein DorfFunk, bitte wähle [Deine eigene Gemeinde] aus. Fehlt Deine Gemeinde oder Deine Stadt ganz? Dann klicke {viewModel.IndicateGeoAreaName}, um für Deine Region mehr Infos zu erhalten und um ggf. DorfFunk vorzuschlagen. Vielen Dank!", "OK, alles klar."));
            }
        }

        private async void OnRightButtonTap(object sender, EventArgs e)
        {
            try
            {
                // With a committed cell the choice is raised and the modal is closed; without one
                // the modal just closes.
                if (selectedCell != null)
                {
                    await SetHomeGeoAreaAsync(selectedCell.GeoArea);
                }
                else
                {
                    await Navigation.PopModalAsync();
                }
            }
            catch (Exception exc)
            {
                // Failures are logged and not rethrown, because an exception escaping an async
                // void handler is not caught by any caller.
                Logger.Error("[RecursiveGeoAreaSelectionListContentPage.OnRightButtonTap]" + exc.Message, exc);
            }
        }

        private async void OnLeftButtonTap(object sender, EventArgs e)
        {
            // A page with a back button pops one level off the navigation stack; otherwise the
            // whole modal is closed.
            if (viewModel.IsBackButtonVisible)
            {
                await Navigation.PopAsync();
            }
            else
            {
                await Navigation.PopModalAsync();
            }
        }

        private async void OnFocused(object sender, EventArgs e)
        {
            // Kept in the view model so bound views can read the keyboard state.
            viewModel.IsKeyboardActive = true;
        }

        private async void OnUnfocused(object sender, EventArgs e)
        {
            viewModel.IsKeyboardActive = false;
        }

        private async void Handle_MissingGeoAreaClicked(object sender, EventArgs args)
        {
            // DisplayAlert returns true only for the accept button, so the launcher runs only
            // after "Kontakt aufnehmen".
            if (await DisplayAlert(
                    "Das tut uns leid!",
                    "Unsere Funkgemeinde befindet sich noch im Aufbau. Nimm mit uns Kontakt auf und wir besprechen, wie man DorfFunk in deine Region bringt.",
                    "Kontakt aufnehmen",
                    "Abbrechen"))
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // CanOpenAsync is checked first, so OpenAsync is tried only when the platform
                    // reports it can open ContactUrl.
                    if (await Launcher.CanOpenAsync(ContactUrl).ConfigureAwait(true))
                    {
                        await Launcher.OpenAsync(ContactUrl).ConfigureAwait(true);
                    }
                });
            }
        }

        private async Task SetHomeGeoAreaAsync(ClientGeoAreaExchangeModel homeGeoArea)
        {
            // On a nested page this calls the parent's OnHomeGeoAreaSelectedEvent, which raises
            // the event again one level up the chain.
            HomeGeoAreaSelectedEventHandler?.InvokeSafely(this, new HomeGeoAreaSelectedEventArgs
            {
                HomeGeoArea = homeGeoArea
            });

            //try popping modal page
            try
            {
                // A failed pop is only logged; the event has already been delivered by then.
                await Navigation.PopModalAsync();
            }
            catch (Exception exc)
            {
                Logger.Error("[RecursiveGeoAreaSelectionListContentPage.SetHomeGeoArea]" + exc.Message, exc);
            }
        }

        /// <summary>
        /// Raises again with this page as sender and the original args, so each level passes the
        /// same HomeGeoArea upward.
        /// </summary>
        private void OnHomeGeoAreaSelectedEvent(object sender, HomeGeoAreaSelectedEventArgs e)
        {
            HomeGeoAreaSelectedEventHandler?.InvokeSafely(this, e);
        }
    }
}
