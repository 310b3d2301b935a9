/*
 * Builds the post editor's views in code as a scroll view over a six-row grid: type selector,
 * separator, editor, images, options and category list. Most values are bound by property name.
 */
using RENLAVO.Xam.BaseUI.BaseModal;
using DorfFunkShared.Util;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace DorfFunkShared.UI.Post
{
    public partial class CreateOrEditPostPage : BaseModalPage
    {
        private void InitializeComponent()
        {
            NavigationBarColor = GetStaticResource<Color>("ddNavigationBarColor");
            NavigationBarTextColor = GetStaticResource<Color>("ddNavigationBarButtonTextColor");
            NavigationBarLeftButtonTextColor = GetStaticResource<Color>("ddNavigationBarButtonTextColor");
            NavigationBarRightButtonTextColor = GetStaticResource<Color>("ddNavigationBarButtonTextColor");
            ContentBackgroundColor = GetStaticResource<Color>("ddWhite");
            TextFontFamily = GetStaticResource<OnPlatform<string>>("PlatformFont");
            SetValue(PopupPage.AnimationProperty, new ModalPageAnimation());

            OverallScrollView = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            OverallScrollView.SetBinding(VisualElement.BackgroundColorProperty, "PageBackgroundColor");
            OverallScrollView.SetBinding(VisualElement.HeightRequestProperty, "OverallScrollViewHeight");

            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 0d,
                RowSpacing = 0d
            };
            for (int row = 0; row < 6; row++)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            // Post type selection row
            var selectionCell = new StackLayout
            {
                HeightRequest = 44d,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(selectionCell, 0);
            selectionCell.SetBinding(VisualElement.IsEnabledProperty, "Selectable");
            selectionCell.SetBinding(VisualElement.BackgroundColorProperty, "ContentColor");
            var selectionTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            selectionTap.Tapped += PostSelectionTapped;
            selectionCell.GestureRecognizers.Add(selectionTap);

            var categoryNameLabel = new CustomLabel
            {
                Margin = new Thickness(16d, 0d),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                FontSize = 17d
            };
            categoryNameLabel.SetBinding(Label.TextProperty, "CategoryName");
            categoryNameLabel.SetBinding(Label.TextColorProperty, "TextColor");
            selectionCell.Children.Add(categoryNameLabel);

            ArrowIcon = new Image
            {
                AutomationId = "ArrowIconId",
                Margin = new Thickness(16d, 0d),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                WidthRequest = 14d,
                HeightRequest = 14d
            };
            ArrowIcon.SetBinding(Image.SourceProperty, "arrowIconSource");
            ArrowIcon.SetBinding(VisualElement.IsVisibleProperty, "Selectable");
            selectionCell.Children.Add(ArrowIcon);
            grid.Children.Add(selectionCell);

            var separator = new BoxView
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 0.5
            };
            Grid.SetRow(separator, 1);
            separator.SetBinding(VisualElement.BackgroundColorProperty, "TextColor");
            grid.Children.Add(separator);

            // Text content
            ContentCell = new StackLayout
            {
                Spacing = 16d,
                Padding = new Thickness(16d, 16d, 16d, 12d),
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(ContentCell, 2);
            ContentCell.SetBinding(VisualElement.IsVisibleProperty, "ContentCellVisible");
            ContentCell.SetBinding(VisualElement.BackgroundColorProperty, "ContentColor");

            EditorView = new ExtendedEditorView();
            Grid.SetRow(EditorView, 0);
            EditorView.EditorType = EditorType.Post;
            EditorView.MaxHeight = 4000d;
            EditorView.TextChanged += HandlePostTextChanged;
            ContentCell.Children.Add(EditorView);

            var editorFooter = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetRow(editorFooter, 1);

            TextCountLabel = new CustomLabel
            {
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                WidthRequest = 100d,
                HeightRequest = 22d,
                Text = "0 / 200"
            };
            TextCountLabel.SetValue(CustomLabel.TextTypeProperty, CustomLabel.Type.FOOTER0);
            editorFooter.Children.Add(TextCountLabel);

            AddImageButton = new Button
            {
                AutomationId = "AddImageToPostButtonID",
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                ImageSource = "ic_addimage.png",
                Margin = new Thickness(0d, 0d, 0d, 4d),
                HeightRequest = 45d,
                WidthRequest = 45d
            };
            AddImageButton.Clicked += CameraClicked;
            editorFooter.Children.Add(AddImageButton);
            ContentCell.Children.Add(editorFooter);
            grid.Children.Add(ContentCell);

            // Images
            this.ReorderGrid = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(this.ReorderGrid, 3);
            this.ReorderGrid.SetBinding(VisualElement.HeightRequestProperty, "ReorderGridHeight");
            this.ReorderGrid.SetBinding(VisualElement.IsVisibleProperty, "ReorderGridVisible");
            this.ReorderGrid.SetBinding(VisualElement.BackgroundColorProperty, "ImageCellColor");
            var reorderTap = new TapGestureRecognizer();
            reorderTap.Tapped += ReorderGridTapped;
            this.ReorderGrid.GestureRecognizers.Add(reorderTap);

            PostImages = new ReorderGrid
            {
                BackgroundColor = GetStaticResource<Color>("ddPostEditorImageReorderGridBackgroundColor"),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Padding = new Thickness(16d, 5d)
            };
            this.ReorderGrid.Children.Add(PostImages);
            grid.Children.Add(this.ReorderGrid);

            // Post options
            PostOptions = new StackLayout
            {
                Spacing = 0d,
                AutomationId = "PostOptionID",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(PostOptions, 4);

            PostHomeAreaCell = new PostOptionStackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            PostHomeAreaCell.SetBinding(VisualElement.IsEnabledProperty, "PostOptionHomeAreaEnabled");
            PostHomeAreaCell.SetBinding(VisualElement.IsVisibleProperty, "PostOptionHomeAreaVisible");
            PostHomeAreaCell.SetBinding(PostOptionStackLayout.PicBackgroundColorProperty, "ContentColor");
            PostHomeAreaCell.SetValue(PostOptionStackLayout.ImageProperty, "ic_meta_input_exclusive.png");
            PostHomeAreaCell.SetBinding(PostOptionStackLayout.TitleTextProperty, "PostOptionHomeAreaText");
            PostHomeAreaCell.SetBinding(PostOptionStackLayout.SwitchValueProperty, "PostOptionHomeAreaSwitchValue");
            PostHomeAreaCell.SetBinding(PostOptionStackLayout.IsLastProperty, "PostOptionIsLast");
            PostOptions.Children.Add(PostHomeAreaCell);

            PostDateCell = new PostOptionStackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            PostDateCell.SetBinding(VisualElement.IsVisibleProperty, "PostOptionDateVisible");
            PostDateCell.SetBinding(PostOptionStackLayout.PicBackgroundColorProperty, "ContentColor");
            PostDateCell.SetValue(PostOptionStackLayout.ImageProperty, "ic_meta_input_date.png");
            PostDateCell.SetValue(PostOptionStackLayout.TitleTextProperty, "Datum");
            PostDateCell.SetBinding(PostOptionStackLayout.DetailTextProperty, "PostOptionDateDetailText");
            PostOptions.Children.Add(PostDateCell);

            PostLocationCell = new PostOptionStackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            PostLocationCell.SetBinding(VisualElement.IsEnabledProperty, "PostLocationCellIsEnable");
            PostLocationCell.SetBinding(VisualElement.IsVisibleProperty, "PostOptionLocationVisible");
            PostLocationCell.SetBinding(PostOptionStackLayout.PicBackgroundColorProperty, "LocationCellColor");
            PostLocationCell.SetBinding(PostOptionStackLayout.ImageProperty, "LocationCategoryImage");
            PostLocationCell.SetValue(PostOptionStackLayout.TitleTextProperty, "Ort");
            PostLocationCell.SetBinding(PostOptionStackLayout.DetailTextProperty, "PostOptionLocationDetailText");
            PostLocationCell.SetBinding(PostOptionStackLayout.AccessoryImageProperty, "PostOptionLocationAccessoryImage");
            PostOptions.Children.Add(PostLocationCell);

            PostCategoryCell = new PostOptionStackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            PostCategoryCell.SetBinding(PostOptionStackLayout.PicBackgroundColorProperty, "ContentColor");
            PostCategoryCell.SetBinding(PostOptionStackLayout.ImageProperty, "PostOptionImage");
            PostCategoryCell.SetBinding(VisualElement.IsVisibleProperty, "PostOptionCategoryVisible");
            PostCategoryCell.SetBinding(PostOptionStackLayout.TitleTextProperty, "PostOptionTitle");
            PostCategoryCell.SetBinding(PostOptionStackLayout.DetailTextProperty, "PostOptionCategoryDetailText");
            PostOptions.Children.Add(PostCategoryCell);

            PostAttachemntCell = new PostOptionStackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            PostAttachemntCell.SetBinding(VisualElement.IsVisibleProperty, "PostOptionAttachmentVisible");
            PostAttachemntCell.SetBinding(PostOptionStackLayout.PicBackgroundColorProperty, "ContentColor");
            PostAttachemntCell.SetValue(PostOptionStackLayout.ImageProperty, "ic_meta_attachment.png");
            PostAttachemntCell.SetValue(PostOptionStackLayout.TitleTextProperty, "Dateianhänge");
            PostAttachemntCell.SetBinding(PostOptionStackLayout.DetailTextProperty, "PostOptionAttachmentDetailText");
            PostAttachemntCell.SetValue(PostOptionStackLayout.IsLastProperty, true);
            PostOptions.Children.Add(PostAttachemntCell);
            grid.Children.Add(PostOptions);

            // Post type selection list
            Categories = new CategoriesView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(Categories, 5);
            Categories.SetBinding(VisualElement.IsVisibleProperty, "PostTypeSelectionCellVisible");
            Categories.CategoryActivated += ChoosePostType;
            grid.Children.Add(Categories);

            OverallScrollView.Content = grid;
            ChildContent = OverallScrollView;
        }

        /// <summary>
        /// Looks up a resource on the page first, then falls back to the application dictionary.
        /// </summary>
        private T GetStaticResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                // The cast throws when the stored value is not a T.
                return (T)value;
            }
            // Throws if the key exists in neither dictionary.
            return (T)Application.Current.Resources[key];
        }
    }
}
