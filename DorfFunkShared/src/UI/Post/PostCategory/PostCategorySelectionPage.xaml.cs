/*
 * A modal page lets the user pick one category for a post: suggestion categories from
 * SuggestionService, or helper types when the post is a special post of the helper kind. The
 * constructor builds the list at once from the data available at that time. On appearing, the page
 * subscribes to the service's retrieval event, sets the title bar and starts a background fetch,
 * and each retrieval event rebuilds the list. Tapping an item stores its id and rebuilds the list.
 * The right button raises PostCategorySelected and closes the popup, and the left button only
 * closes it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.Xam.BaseUI.Extension;
using DorfFunkShared.Environment;
using DorfFunkShared.Services;
using IO.Swagger.Model;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.UI.Post.PostCategory
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PostCategorySelectionPage
    {
        public event EventHandler<PostCategorySelectedEventArgs> PostCategorySelected;
        
        /// <summary>
        /// Stays null until a rebuild finds an item whose Id matches SelectedCategoryId;
        /// OnRightButtonTap reads its Id and DisplayName.
        /// </summary>
        private PostCategoryItemViewModel SelectedCategory;
        private PostCategorySelectionPageViewModel viewModel;
        private ClientPost.PostTypeEnum? PostType;
        /// <summary>
        /// Holds the selection by id because each rebuild creates new item view models, so the
        /// selected flag is set again on the new matching item.
        /// </summary>
        private string SelectedCategoryId;

        public PostCategorySelectionPage(ClientPost.PostTypeEnum? postType, string selectedCategoryId = null) {
            InitializeComponent();
            SelectedCategoryId = selectedCategoryId;
            PostType = postType;
            ChildContent.BindingContext = viewModel = new PostCategorySelectionPageViewModel();
            GetCategories();
        }


        protected override void OnAppearing() {
            base.OnAppearing();

            // PostType is nullable, and Equals on a null value returns false, so a null type
            // matches neither branch and the title bar is not set here.
            if(PostType.Equals(ClientPost.PostTypeEnum.SUGGESTION)){
                SuggestionService.Instance.SuggestionCategoriesRetrieved += OnSuggestionCategoriesRetrieved;
                SetTitleBarContents(RENLAVO.Xam.BaseUI.BaseModal.BaseModalPage.ModalType.TitleWithBothButtons, "Kategorie", "Fertig", "Abbrechen");
            }if(PostType.Equals(ClientPost.PostTypeEnum.SPECIAL_POST) && ClientPost.SpecialPostType == SharedEnvironmentConstants.SpecialPostTypeDorfHelfer){
                SetTitleBarContents(RENLAVO.Xam.BaseUI.BaseModal.BaseModalPage.ModalType.TitleWithBothButtons, "Art", "Fertig", "Abbrechen");
            }
            
            // Sets the second button state to false on each appearance; GetCategories sets it to
            // true only when the current list contains the selected id.
            SetTitleBarButtonState(true, false);
            // Fire-and-forget: FetchCategoriesAsync fetches only for suggestions and only while a
            // connection is reported.
            _ = Task.Run(async () =>
            {
                await FetchCategoriesAsync();
            });
        }

        protected override void OnDisappearing(){
            base.OnDisappearing();
            if(PostType.Equals(ClientPost.PostTypeEnum.SUGGESTION)){
                // Unsubscribing pairs with OnAppearing so the singleton service stops calling back
                // into a page that is no longer shown.
                SuggestionService.Instance.SuggestionCategoriesRetrieved -= OnSuggestionCategoriesRetrieved;
            }
        }

        private void OnSuggestionCategoriesRetrieved(object sender, EventArgs e)
        {
            GetCategories();
        }

        private void GetCategories()
        {
            // When neither type condition matches, this empty collection is published, so the page
            // shows no items and nothing is selected.
            var categories = new ObservableCollection<PostCategoryItemViewModel>();
            if (PostType.Equals(ClientPost.PostTypeEnum.SUGGESTION))
            {
                                               categories = new ObservableCollection<PostCategoryItemViewModel>(
                    SuggestionService.Instance.GetSuggestionCategories()
                        .OrderBy(c => c.OrderValue)
                        .Select(c => new PostCategoryItemViewModel(c.Id, c.DisplayName))
                        .ToList());

                                               // Only the final item is flagged; for three
                                               // categories with OrderValue 1, 2 and 3, just the
                                               // item with 3 gets IsLast. An empty list is skipped.
                                               if (categories.LastOrDefault() != null) categories.LastOrDefault().IsLast = true;
            }

            if (PostType.Equals(ClientPost.PostTypeEnum.SPECIAL_POST) && ClientPost.SpecialPostType == SharedEnvironmentConstants.SpecialPostTypeDorfHelfer)
            {
                                               categories = new ObservableCollection<PostCategoryItemViewModel>(
                    SpecialPostHelper.GetDorfHelferTypes()
                        .Select(c => new PostCategoryItemViewModel(c.Id, c.DisplayName))
                        .ToList());

                                               if (categories.LastOrDefault() != null) categories.LastOrDefault().IsLast = true;
            }
            
            // The bound collection and the selection are updated on the main thread, because this
            // method also runs from the retrieval event.
            Device.BeginInvokeOnMainThread(() =>
            {
                var selectedCategory = categories.FirstOrDefault(c => c.Id == SelectedCategoryId);
                if (selectedCategory != null)
                {
                    SetTitleBarButtonState(true, true);
                    SelectedCategory = selectedCategory;
                    SelectedCategory.IsSelected = true; 
                }

                viewModel.CategoryItems = categories;
            });
        }

        private async Task FetchCategoriesAsync() {
            if (CrossConnectivity.Current.IsConnected && PostType.Equals(ClientPost.PostTypeEnum.SUGGESTION)){
                await SuggestionService.Instance.FetchSuggestionCategoriesAsync();
            }            
        }

        private async void OnCategoryListViewItemTapped(object sender, ItemTappedEventArgs e){
            // The tap only records the id, and the rebuild then marks the match. No previous item
            // has to be cleared, because the old items are replaced.
            SelectedCategoryId = (e.Item as PostCategoryItemViewModel).Id;
            GetCategories();

        }
        protected override async void OnLeftButtonTap(object sender, EventArgs e) {
            base.OnLeftButtonTap(sender, e);
            
            await PopAsync();
        }

        protected override async void OnRightButtonTap(object sender, EventArgs args) {
            base.OnRightButtonTap(sender, args);

            // Uses the item found by the last rebuild.
            PostCategorySelected?.InvokeSafely(this, new PostCategorySelectedEventArgs(SelectedCategory.Id, SelectedCategory.DisplayName));
            
            await PopAsync();
        }
        
        private async Task PopAsync() {
            try
            {
                // Pops only when a popup is open, and any exception is logged rather than
                // rethrown, because both button handlers are async void.
                if (Navigation.PopupStack().Count > 0)
                {
                    await Navigation.PopPopupAsync(true);
                }
            }
            catch (Exception e)
            {
                Logger.Warn("[PostCategorySelectionPage] Exception while poping popup: " + e.Message, e);
            }
        }
    }
}
