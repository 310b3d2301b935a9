/*
 * Holds one selectable category row with its id and display name. Its checkmark image follows the
 * selection, and its separator margin depends on whether it is the last row.
 */
using DorfFunkShared.Shared.UI;
using Xamarin.Forms;

namespace DorfFunkShared.UI.Post.PostCategory
{
    public class PostCategoryItemViewModel : PropertyChangedViewModelBase
    {
        private bool _isSelected;
        private bool _isLast;

        public string Id { get; set; }
        public string DisplayName { get; set; }

        public PostCategoryItemViewModel(string id, string displayName)
        {
            Id = id;
            DisplayName = displayName;
            IsSelected = false;
        }

        public string CellImage => IsSelected ? "checkmark_blue" : "";

        /// <summary>
        /// The last row's bottom bar spans the full width, while other rows indent it 16 units from
        /// the left.
        /// </summary>
        public Thickness BottomBarMargin => IsLast ? new Thickness(0) : new Thickness(16, 0, 0, 0);

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged(nameof(CellImage));
            }
        }

        public bool IsLast
        {
            get => _isLast;
            set
            {
                _isLast = value;
                OnPropertyChanged(nameof(IsLast));
                // BottomBarMargin is computed from IsLast, so a change to it must also be raised
                // for bindings to update.
                OnPropertyChanged(nameof(BottomBarMargin));
            }
        }
    }
}
