/*
 * Holds the category rows for a selection page. Replacing the whole collection raises a change
 * notice, while ObservableCollection reports edits made inside it on its own.
 */
using System.Collections.ObjectModel;
using DorfFunkShared.Shared.UI;

namespace DorfFunkShared.UI.Post.PostCategory
{
    public class PostCategorySelectionPageViewModel : PropertyChangedViewModelBase
    {
        private ObservableCollection<PostCategoryItemViewModel> _categoryItems;

        public ObservableCollection<PostCategoryItemViewModel> CategoryItems
        {
            get => _categoryItems;
            set
            {
                _categoryItems = value;
                OnPropertyChanged(nameof(CategoryItems));
            }
        }

        public PostCategorySelectionPageViewModel()
        {
        }
    }
}
