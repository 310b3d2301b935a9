/*
 * Builds the image strip of a comment cell in a list and opens popups for taps. Whenever the
 * binding context becomes a comment view model that has images, the code rebuilds a one-row grid
 * of 81-wide thumbnail slots sized to a width shared by every cell. Tapping a thumbnail sends its
 * index to the view model's tap command. If there are more images than slots, the last slot is
 * covered by a translucent frame and a "+N" label. Tapping the profile picture opens a zoomable
 * one-image gallery popup of the author's large picture.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RENLAVO.Xam.BaseUI;
using Rg.Plugins.Popup.Extensions;
using DorfFunkShared.Shared.UI;
using SharedUI.Util.Media;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.UI.PostComment {

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PostCommentCell : ViewCell
    {
        /// <summary>
        /// Static, so every cell shares it. It holds -1 until the first cell is constructed, and
        /// each new cell then overwrites it.
        /// </summary>
        public static int GridWidth = -1;
        PostCommentViewModel viewModel;
            
        /// <summary>
        /// List of images of comment.
        /// </summary>
        public ObservableCollection<GalleryImage> CommentImageList { get; private set; }

        public PostCommentCell ()
		{
            // Main page width minus 88: a width of 400 gives 312. The main page must already exist
            // and have a width when a cell is created.
            GridWidth = (int)Application.Current.MainPage.Width - 88;

			InitializeComponent ();
		}

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // A context of any other type leaves viewModel and CommentImageList null, and the grid
            // is then not rebuilt.
            viewModel = BindingContext as PostCommentViewModel;

            CommentImageList = viewModel?.CommentImageList;            

            // A null view model counts as having no images.
            if (viewModel?.HasImages ?? false)
            {
                LoadImages();
            }
        }
                

        /// <summary>
        /// Rebuilds the grid from scratch. It needs a non-null viewModel and CommentImageList,
        /// which OnBindingContextChanged supplies before calling it.
        /// </summary>
        public void LoadImages()
        {
            // Remove all images.
            ImageGrid.ColumnDefinitions.Clear();
            ImageGrid.Children.Clear();
            
            // Each slot is treated as 81 wide plus 8 spacing, and the extra 8 removes the trailing
            // gap. With a GridWidth of 312, (312 + 8) / 89 gives 3 slots.
            var maximumNumberOfImages = (GridWidth + 8) / (81 + 8);

            if (maximumNumberOfImages > 0)
            {                
                // The right margin takes up the leftover width. For 312 and 3 slots it is 312 -
                // 267 + 8 = 53.
                ImageGrid.Margin = new Thickness(0, 14, GridWidth - (maximumNumberOfImages * (81 + 8)) + 8 , 0);
                
                for(var i = 0; i < maximumNumberOfImages; i++)
                {
                    // Empty slots get filler columns below, so every cell has the same number of
                    // columns.
                    if (i < CommentImageList.Count)
                    {
                        var image = new CustomCachedImage
                        {
                            LoadingPlaceholder = "placeholder_thumbnails_on_white",
                            ErrorPlaceholder = "placeholder_thumbnails_error_on_white",
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,                            
                            DownsampleToViewSize = true,
                            Source = CommentImageList[i].ImageThumbnailSource,
                            Transformations = new List<FFImageLoading.Work.ITransformation>
                            {
                                new FFImageLoading.Transformations.RoundedTransformation(30, 81, 54)
                            }
                        };
                        // The tap parameter is the image's index in CommentImageList.
                        image.GestureRecognizers.Add(new TapGestureRecognizer
                        {
                            Command = viewModel.CommentImageTapped,
                            CommandParameter = i
                        });

                        var columnDefiniton = new ColumnDefinition
                        {
                            Width = 81
                        };

                        ImageGrid.ColumnDefinitions.Add(columnDefiniton);
                        ImageGrid.Children.Add(image, i, 0);
                    }
                    else
                    { 
                        // if there are not so many images for fill whole comment width, let the comment look like this.
                        // otherwise, the comment would be overfilled in the comment list as every comment in list has the same width.                        
                        var columnDefiniton = new ColumnDefinition
                        {
                            Width = 81
                        };
                        ImageGrid.ColumnDefinitions.Add(columnDefiniton);
                        ImageGrid.Children.Add(new StackLayout(), i, 0);
                    }
                }

                // N counts the hidden images plus the covered last slot. With 5 images and 3 slots
                // the label reads "+3".
                if (maximumNumberOfImages < CommentImageList.Count)
                {
                    // Show last visible image with a blue background for indicating that further images do exist.
                    var opacityLabel = new Label()
                    {
                        Text = "+" + (CommentImageList.Count - maximumNumberOfImages + 1).ToString(),
                        FontSize = 24,
                        FontAttributes = FontAttributes.Bold,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        TextColor = (Color)Application.Current.Resources["ddWhite"],
                    };

                    opacityLabel.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = viewModel.CommentImageTapped,
                        CommandParameter = maximumNumberOfImages - 1 // Open gallery with the last photo.
                    });

                    // The frame and label go into the same cell as the last thumbnail. Because
                    // they are added after it, they are drawn on top of it.
                    ImageGrid.Children.Add(
                        new Frame()
                        {
                            BackgroundColor = (Color)Application.Current.Resources["ddBlue"],
                            Opacity = 0.5,
                            CornerRadius = 5,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Padding = 0,
                            HasShadow = false
                        },
                        maximumNumberOfImages - 1, 0);
                    ImageGrid.Children.Add(opacityLabel, maximumNumberOfImages - 1, 0);                 
                }
            }
            else
            {
                // A GridWidth under 81 gives zero slots, so no images are shown and the margin is
                // reset.
                ImageGrid.Margin = new Thickness(0);
            }
        }
        
        void ProfilePictureClicked(object sender, System.EventArgs e)
        {
            // Nothing opens when there is no large picture URL or when it is the default profile
            // icon.
            if (viewModel.CommentAuthorBigImageUrl == null || viewModel.CommentAuthorBigImageUrl == "icon_profile.png") return;
            
            var popup = new GalleryPopupPage(new List<GalleryImage>(){ new GalleryImage()
            {
                ImageSource = viewModel.CommentAuthorBigImageUrl, 
                PlaceholderSource = "placeholder_inverted",
                ErrorPlaceholderSource = "placeholder_error_inverted",
                IsZoomable = true
            } }, 0);

            // Lets the popup close on its own when the app navigates away.
            popup.EnableAutocloseOnNavigation(true, true);
            popup.OpenGalleryPopupPage();
        }
	}
}
