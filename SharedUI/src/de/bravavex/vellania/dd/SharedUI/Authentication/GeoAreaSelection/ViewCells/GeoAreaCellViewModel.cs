/*
 * Wraps one geo area for a list cell, turning it and the list-set state (cell type, selection,
 * last position) into bindable display values: name, parent-path detail, arrow or radio image, and
 * separator margin. Derived properties are computed on each read, so the setters raise change
 * notifications for the properties that depend on them to make bound views re-read them. Leaf
 * areas show a radio image that tracks IsSelected, and non-leaf areas show an arrow.
 */
namespace de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection.ViewCells
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using RENLAVO.PlatformComponents.Service.GeoArea.Exchange.Model;
    using IO.Swagger.Model;
    using Xamarin.Forms;

    public class GeoAreaCellViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Optional; when it is null, GeoAreaDetail is null.
        /// </summary>
        private readonly SearchCellHelper searchCellHelper;
        private GeoAreaCellType _cellType;
        private bool _isSelected;
        private bool _isLast;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public GeoAreaCellViewModel(ClientGeoAreaExchangeModel geoArea, GeoAreaCellType cellType,
            bool isRoot, SearchCellHelper searchCellHelper = null)
        {
            GeoArea = geoArea;
            // Fixed at construction; a null area or null child list yields 0.
            GeoAreaChildrenCount = GeoArea?.ChildGeoAreas?.Count ?? 0;
            GeoAreaIsRoot = isRoot;
            this._cellType = cellType;
            this.searchCellHelper = searchCellHelper;
        }

        public GeoAreaCellType CellType
        {
            get => _cellType;
            set
            {
                // Notifies every dependent display property so bindings refresh after a cell type
                // change.
                _cellType = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(CheckBoxImage));
                OnPropertyChanged(nameof(GeoAreaName));
                OnPropertyChanged(nameof(GeoAreaDetail));
                OnPropertyChanged(nameof(RightArrowImage));
                OnPropertyChanged(nameof(BottomBarMargin));
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public ClientGeoAreaExchangeModel GeoArea { get; }
        public int GeoAreaChildrenCount { get; }

        /// <summary>
        /// A null Leaf counts as non-leaf, so the cell shows the arrow.
        /// </summary>
        public bool GeoAreaIsLeaf => GeoArea.Leaf ?? false;
        public bool GeoAreaIsRoot { get; }

        public string GeoAreaId => GeoArea.Id;
        public string GeoAreaName => GeoArea.Name;

        public string RightArrowImage
        {
            get
            {
                if (GeoAreaIsLeaf)
                {
                    return null;
                }
                return "ic_arrow_right_colored";
            }
        }

        public string CheckBoxImage
        {
            get
            {
                if (GeoAreaIsLeaf)
                {
                    return IsSelected ? "ic_radio_selected" : "ic_radio_unselected";
                }
                return null;
            }
        }

        /// <summary>
        /// Both flags follow from null images, so a leaf shows only the radio and a non-leaf only
        /// the arrow.
        /// </summary>
        public bool RightArrowIsVisible => RightArrowImage != null;
        public bool CheckBoxIsVisible => CheckBoxImage != null;

        public Thickness BottomBarMargin
        {
            get
            {
                // Non-last cells indent the bottom bar 16 units on the left; the last cell's bar
                // spans the full width.
                if (!IsLast)
                {
                    return new Thickness(16f, 0f, 0f, 0f);
                }
                return new Thickness(0f);
            }
        }

        /// <summary>
        /// Looked up by id on each read.
        /// </summary>
        public string GeoAreaDetail { get => searchCellHelper?.GetParentNames(GeoAreaId); }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                // The radio image depends on the selection, so bindings must re-read it.
                OnPropertyChanged(nameof(CheckBoxImage));
                OnPropertyChanged(nameof(CheckBoxIsVisible));
            }
        }

        public bool IsLast
        {
            get => _isLast;
            set
            {
                _isLast = value;
                OnPropertyChanged(nameof(IsLast));
                // BottomBarMargin depends on IsLast.
                OnPropertyChanged(nameof(BottomBarMargin));
            }
        }

        public ClientGeoArea.GeoAreaTypeEnum? GeoAreaType => GeoArea.GeoAreaType;
    }
}
