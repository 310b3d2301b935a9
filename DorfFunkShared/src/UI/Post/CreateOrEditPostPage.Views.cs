using BaseComponents;
using RENLAVO.Xam.BaseUI.BaseModal;
using RENLAVO.Xam.BaseUI.LoadingIndicator;
using DorfFunkShared.Util;
using Xamarin.Forms;

namespace DorfFunkShared.UI.Post
{
    /// <summary>
    /// The named views of the page. CreateOrEditPostPage.Layout.cs's InitializeComponent builds them in
    /// code and assigns them here.
    /// </summary>
    public partial class CreateOrEditPostPage : BaseModalPage
    {
        private ScrollView OverallScrollView;
        private Image ArrowIcon;
        private StackLayout ContentCell;
        private ExtendedEditorView EditorView;
        private CustomLabel TextCountLabel;
        private Button AddImageButton;
        private StackLayout ReorderGrid;
        private ReorderGrid PostImages;
        private StackLayout PostOptions;
        private PostOptionStackLayout PostHomeAreaCell;
        private PostOptionStackLayout PostDateCell;
        private PostOptionStackLayout PostLocationCell;
        private PostOptionStackLayout PostCategoryCell;
        private PostOptionStackLayout PostAttachemntCell;
        private CategoriesView Categories;

        /// <summary>
        /// Shows the loading indicator over the page while a send runs. It goes when the page
        /// disappears, or after ten seconds if the page was closed before it showed.
        /// </summary>
        private void ShowLoadingIndicator()
        {
            new BaseLoadingIndicator(this, 10, true)
            {
                ActivityIndicatorBackgroundColor = (Color) Application.Current.Resources["ddActivityIndicatorBackgroundColor"],
                ActivityIndicatorColor = (Color) Application.Current.Resources["ddWhite"]
            }.ShowAsync().RunDetached();
        }
    }
}
