/*
 * Builds, in code, the row view for one person: a round, tappable profile picture next to a name
 * line and a position line. LoadDataTemplate creates new controls on each call and binds them to
 * the row's ProfilePicture, Name and Position. FindResource supplies converters, colors and fonts,
 * looking in root's resources before the application's. A tap is sent to root's
 * ProfilePictureClicked handler, carrying the bound item.
 */
using RENLAVO.Xam.BaseUI.CustomContentPages;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using SharedUI.Util.Media;
using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.Organizations
{
    public partial class OrganizationDetailPage : BaseContentPage
    {
        private sealed partial class PersonTemplate
        {
            /// <summary>
            /// Every call returns a separate view tree, so no two rows share controls.
            /// </summary>
            internal object LoadDataTemplate()
            {
                StackLayout stackLayout = new StackLayout
                {
                    Spacing = 8d,
                    Orientation = StackOrientation.Horizontal
                };

                // Downsampling to a 48 dip height decodes the picture at about its shown size, and
                // the same icon is shown while loading and after a load failure.
                CachedImage profileImage = new CustomCachedImage
                {
                    LoadingPlaceholder = ImageSource.FromFile("icon_profile.png"),
                    ErrorPlaceholder = ImageSource.FromFile("icon_profile.png"),
                    WidthRequest = 48d,
                    HeightRequest = 48d,
                    DownsampleUseDipUnits = true,
                    DownsampleHeight = 48d,
                    DownsampleToViewSize = true,
                    Aspect = Aspect.AspectFill,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center
                };
                // The converter parameter gives the converter the same icon file name that the
                // placeholders use.
                profileImage.SetBinding(CachedImage.SourceProperty, new Binding(
                    "ProfilePicture",
                    converter: (IValueConverter)FindResource("MediaItemToSourceConverter"),
                    converterParameter: "icon_profile.png"));
                // AspectFill first fills the 48 by 48 square, then the transformation crops it to
                // a circle.
                profileImage.Transformations.Add(new CircleTransformation());

                TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += root.ProfilePictureClicked;
                // Binding to "." makes the row's whole binding context the command parameter, so
                // the tapped person travels with the gesture.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                profileImage.GestureRecognizers.Add(tapGestureRecognizer);
                stackLayout.Children.Add(profileImage);

                StackLayout textLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Spacing = 0d,
                    VerticalOptions = LayoutOptions.Center
                };

                Label nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                nameLabel.TextColor = (Color)FindResource("ddConvenienceTextColor");
                nameLabel.FontSize = 17d;
                nameLabel.FontFamily = (OnPlatform<string>)FindResource("PlatformFont");
                // One line with NoWrap keeps every row the same height; long names are cut off
                // instead of wrapping.
                nameLabel.MaxLines = 1;
                nameLabel.LineBreakMode = LineBreakMode.NoWrap;
                nameLabel.HorizontalOptions = LayoutOptions.Start;
                nameLabel.VerticalOptions = LayoutOptions.Start;
                nameLabel.VerticalTextAlignment = TextAlignment.Start;
                nameLabel.HorizontalTextAlignment = TextAlignment.Start;
                textLayout.Children.Add(nameLabel);

                Label positionLabel = new Label();
                positionLabel.SetBinding(Label.TextProperty, new Binding("Position"));
                positionLabel.TextColor = (Color)FindResource("ddConvenienceTextColor");
                // The position line is 15 against the name's 17 but otherwise styled the same.
                positionLabel.FontSize = 15d;
                positionLabel.FontFamily = (OnPlatform<string>)FindResource("PlatformFont");
                positionLabel.MaxLines = 1;
                positionLabel.LineBreakMode = LineBreakMode.NoWrap;
                positionLabel.HorizontalOptions = LayoutOptions.Start;
                positionLabel.VerticalOptions = LayoutOptions.Start;
                positionLabel.VerticalTextAlignment = TextAlignment.Start;
                positionLabel.HorizontalTextAlignment = TextAlignment.Start;
                textLayout.Children.Add(positionLabel);

                stackLayout.Children.Add(textLayout);
                return stackLayout;
            }

            private object FindResource(string key)
            {
                object value;
                // Checking root's dictionary first lets a page key hide an application key with
                // the same name; the null check covers a page without resources.
                if (root.Resources != null && root.Resources.TryGetValue(key, out value))
                {
                    return value;
                }
                // If neither dictionary has the key, this indexer throws KeyNotFoundException.
                return Application.Current.Resources[key];
            }
        }
    }
}
