/*
 * Builds the list-cell template for banner-style chat messages: a white-backed row holding a
 * colored, fixed-height strip with a bold title and up to two truncated lines of text. The factory
 * lambda runs for each cell the list creates, so every cell gets its own labels and layouts, each
 * bound to the item's ChatMessage properties.
 */
using RENLAVO.Xam.BaseUI.CustomContentPages;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Application = Xamarin.Forms.Application;
using VisualElement = Xamarin.Forms.VisualElement;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.UI.Chat
{
    public sealed partial class ChatPage : KeyboardAwareContentPage
    {
        private static DataTemplate CreateBannerTemplate()
        {
            return new DataTemplate(() =>
            {
                // Looked up when each cell is created, not once; the cast needs the resource to be
                // a Color.
                var white = (Color)Application.Current.Resources["ddWhite"];

                var titleLabel = new Label
                {
                    TextColor = white,
                    FontSize = 16,
                    FontAttributes = FontAttributes.Bold
                };
                titleLabel.SetBinding(Label.TextProperty, nameof(ChatMessage.Title));

                var textLabel = new Label
                {
                    MaxLines = 2,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    TextColor = white,
                    FontSize = 16
                };
                textLabel.SetBinding(Label.TextProperty, nameof(ChatMessage.Text));

                var contentLayout = new StackLayout
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Spacing = 5,
                    Padding = new Thickness(15, 0, 15, 0)
                };
                contentLayout.Children.Add(titleLabel);
                contentLayout.Children.Add(textLabel);

                // A height of 96 plus margins of 4 and 12 gives a 112-unit row, with the gaps
                // above and below showing the root's white background.
                var bannerLayout = new StackLayout
                {
                    Margin = new Thickness(0, 4, 0, 12),
                    HeightRequest = 96
                };
                bannerLayout.SetBinding(VisualElement.BackgroundColorProperty, nameof(ChatMessage.BannerColor));
                bannerLayout.Children.Add(contentLayout);

                var rootLayout = new StackLayout
                {
                    Spacing = 0,
                    BackgroundColor = white
                };
                // Visibility is bound on the root so the whole row, margins included, hides
                // together.
                rootLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(ChatMessage.IsVisible));
                rootLayout.Children.Add(bannerLayout);

                return new ViewCell { View = rootLayout };
            });
        }
    }
}
