/*
 * View model for one level of a drill-down geo area picker, which switches between a list mode
 * showing the given areas and a search mode showing service results. The constructor fixes the
 * list-mode header once, from the parent name or from the first area's type. Setting
 * IsSearchBarActive raises change notifications for every header and button property derived from
 * it. SearchCommand queries the service off the UI thread, keeps only leaf results, and applies
 * them on the main thread only if no newer search has started, as tracked by _searchVersion.
 */
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.PlatformComponents.Service.GeoArea.Exchange.Model;
using de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection.ViewCells;
using IO.Swagger.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection
{
    public class RecursiveGeoAreaSelectionListViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        private ObservableCollection<GeoAreaCellViewModel> geoAreaSource;

        private string _listModeHeader;
        private bool _isSearchbarActive;
        private bool _hasCellSelected;

        private ICommand _searchCommand;
        /// <summary>
        /// Increased once for each accepted search text. Each background search keeps its own copy
        /// and discards its result if the counter has moved on, so a slow older response cannot
        /// overwrite a newer one.
        /// </summary>
        private int _searchVersion;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Starts true, so the placeholder initially uses the keyboard layout: a right margin of 56
        /// and Start alignment.
        /// </summary>
        private bool _isKeyboardActive = true;

        public RecursiveGeoAreaSelectionListViewModel(ObservableCollection<GeoAreaCellViewModel> geoAreaSource, string parentGeoAreaName, bool isRoot)
        {
            this.geoAreaSource = geoAreaSource;
            IsRoot = isRoot;
            SearchBarHeigth = 48;
            SearchBarFrameBackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["ddNavigationBarColor"];

            // The parent name is used only on a non-root level that has at least one area and a
            // non-empty name; for example, "Bayern" gives "BAYERN:". Otherwise the header comes
            // from the first area's type. An empty list yields a null type, which falls to the
            // default case.
            if (!IsRoot && this.geoAreaSource.Any() && !string.IsNullOrEmpty(parentGeoAreaName))
            {
                _listModeHeader = parentGeoAreaName.ToUpper() + ":";
            }
            else
            {
                var type = this.geoAreaSource.FirstOrDefault()?.GeoAreaType;
                switch (type)
                {
                    case ClientGeoArea.GeoAreaTypeEnum.NATION:
                        _listModeHeader = "LÄNDER:";
                        break;
                    case ClientGeoArea.GeoAreaTypeEnum.FEDERAL_STATE:
                        _listModeHeader = "BUNDESLÄNDER:";
                        break;
                    default:
                        _listModeHeader = "REGIONEN:";
                        break;
                }
            }
        }

        public ObservableCollection<GeoAreaCellViewModel> GeoAreaSource
        {
            get { return geoAreaSource; }
            set
            {
                geoAreaSource = value;
                OnPropertyChanged(nameof(GeoAreaSource));
            }
        }

        /// <summary>
        /// Has no setter of its own; bound views learn of changes through the notification raised
        /// in the IsSearchBarActive setter.
        /// </summary>
        public string HeaderText
        {
            get
            {
                if (IsSearchBarActive)
                {
                    return "SUCHERGEBNISSE:";
                }

                return _listModeHeader;
            }
        }

        public RecursiveGeoAreaSelectionListViewMode ListViewMode
        {
            get
            {
                if (IsSearchBarActive)
                {
                    return RecursiveGeoAreaSelectionListViewMode.SearchMode;
                }

                return RecursiveGeoAreaSelectionListViewMode.ListMode;
            }
        }

        /// <summary>
        /// Raises notifications on every set, even when the value is unchanged. It must also notify
        /// the header, mode and button properties, because they are computed from this flag and
        /// raise nothing themselves.
        /// </summary>
        public bool IsSearchBarActive
        {
            get => _isSearchbarActive;
            set {
                _isSearchbarActive = value;
                OnPropertyChanged(nameof(HeaderText));
                OnPropertyChanged(nameof(IsSearchBarActive));
                OnPropertyChanged(nameof(ListViewMode));
                OnPropertyChanged(nameof(IsBackButtonVisible));
                OnPropertyChanged(nameof(IsAbortButtonVisible)); 
                OnPropertyChanged(nameof(LeftButtonText));
                OnPropertyChanged(nameof(LeftButtonImage));
            }
        }

        public bool IsRoot { get; }
        public int SearchBarHeigth { get; }
        public Color SearchBarFrameBackgroundColor { get; }
        /// <summary>
        /// Setting this raises no notification, so SearchCommand raises it explicitly after
        /// assigning it.
        /// </summary>
        public bool IsPlaceholderVisible { get; set; }
        public string ListTitle { get; }
        /// <summary>
        /// The back and abort flags are exact complements. On the root level, abort is always
        /// shown. On other levels, back is shown in list mode and abort in search mode.
        /// </summary>
        public bool IsBackButtonVisible { get => !IsRoot && !_isSearchbarActive; }
        public bool IsAbortButtonVisible { get => IsRoot || _isSearchbarActive; }
        /// <summary>
        /// The abort state shows the text "Abbrechen" with no image, and the back state shows the
        /// image with no text.
        /// </summary>
        public string LeftButtonImage => IsAbortButtonVisible ? "" : "btn_back";
        public string LeftButtonText => IsAbortButtonVisible ? "Abbrechen" : "";
        public bool HasCellSelected
        {
            get => _hasCellSelected;
            set
            {
                _hasCellSelected = value;
                OnPropertyChanged(nameof(HasCellSelected));
                OnPropertyChanged(nameof(RightButtonOpacity));
            }
        }
        /// <summary>
        /// Drawn at half opacity until a cell is selected; the HasCellSelected setter notifies this
        /// property.
        /// </summary>
        public double RightButtonOpacity => HasCellSelected ? 1 : 0.5;

        public bool IsKeyboardActive
        {
            get
            {
                return _isKeyboardActive;
            }

            set
            {
                _isKeyboardActive = value;
                OnPropertyChanged(nameof(IsKeyboardActive));
                OnPropertyChanged(nameof(PlaceholderMargin));
                OnPropertyChanged(nameof(PlaceholderVerticalOptions));
            }
        }

        /// <summary>
        /// While the keyboard is up, the placeholder keeps 56 units free on the right and sits at
        /// the top instead of being centred.
        /// </summary>
        public Thickness PlaceholderMargin
        {
            get
            {
                if (!_isKeyboardActive)
                {
                    return new Thickness(0);
                }

                return new Thickness(0, 0, 56, 0);
            }
        }

        public LayoutOptions PlaceholderVerticalOptions
        {
            get
            {
                if (!_isKeyboardActive)
                {
                    return LayoutOptions.CenterAndExpand;
                }

                return LayoutOptions.Start;
            }
        }

        public string SelectedHomeGeoAreaId { get; set; }

        /// <summary>
        /// The button a person taps to tell that their area is missing, as the alerts name it.
        /// </summary>
        public string IndicateGeoAreaName => "\"Deine Gemeinde fehlt?\"";

        public ICommand SearchCommand =>
            _searchCommand ??= new Command<string>((text) =>
            {
               // Texts that are null or shorter than three characters are ignored completely.
               // Search mode is not entered and the version is not bumped, so a search already
               // running for a longer text can still apply its result.
               if (text != null && !text.Equals("") && text.Length >= 3)
               {
                   
                    if (!IsSearchBarActive)
                    {
                        IsSearchBarActive = true;
                    }

                   // The version is taken on the UI thread before the work starts, so the order of
                   // versions matches the order of keystrokes.
                   var searchVersion = ++_searchVersion;
                   Task.Run(async () =>
                    {
                        try
                        {
                            // ConfigureAwait(false) lets the rest run on a pool thread; all view
                            // model updates are therefore sent back through
                            // BeginInvokeOnMainThread.
                            var result = await GeoAreaService.Instance.SearchGeoAreasAsync(text).ConfigureAwait(false);
                            SearchCellHelper searchCellHelper = new SearchCellHelper(result);
                            // Only leaf areas become cells, while the helper receives the full
                            // result including non-leaf areas. A null result gives a null list, an
                            // empty source and a visible placeholder.
                            List<ClientGeoAreaExchangeModel> leafGeoAreas = result?.Where(ga => ga.Leaf == true).ToList();
                            ObservableCollection<GeoAreaCellViewModel> newSource = new ObservableCollection<GeoAreaCellViewModel>();
                            leafGeoAreas?.ForEach(found =>
                            {
                                // A cell starts selected when its id equals SelectedHomeGeoAreaId,
                                // so a previously chosen area stays marked in the results.
                                newSource.Add(
                                    new GeoAreaCellViewModel(found, GeoAreaCellType.SearchCell, false, searchCellHelper)
                                    {
                                        IsSelected = found.Id.Equals(SelectedHomeGeoAreaId)
                                    });
                            });

                            Device.BeginInvokeOnMainThread(() =>
                            {
                                // Drops the result if another accepted search started after this
                                // one.
                                if (searchVersion != _searchVersion)
                                {
                                    return;
                                }
                                // The placeholder is shown when no leaf areas were found.
                                IsPlaceholderVisible = leafGeoAreas == null || !leafGeoAreas.Any();
                                GeoAreaSource = newSource;
                                OnPropertyChanged(nameof(IsPlaceholderVisible));
                            });
                        }
                        catch (Exception exception)
                        {
                            // On failure, the error is logged and, unless a newer search has
                            // started, an empty list with the placeholder replaces the results.
                            BaseComponents.Logger.Error("[NewCommunitySelectionListModelView.SearchCommand]" + exception.Message, exception);
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                if (searchVersion != _searchVersion)
                                {
                                    return;
                                }
                                IsPlaceholderVisible = true;
                                GeoAreaSource = new ObservableCollection<GeoAreaCellViewModel>();
                                OnPropertyChanged(nameof(IsPlaceholderVisible));
                            });
                        }
                    });
               }
            });

    }
}
