/*
 * Builds a fresh vertical stack of two labels, a large bound Value above a smaller bound Name, for
 * one fact on the organization detail page. Both labels take text color and font from dynamic
 * resources, so they follow later resource changes.
 */
using RENLAVO.Xam.BaseUI.CustomContentPages;
using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.Organizations {
    public partial class OrganizationDetailPage : BaseContentPage {
        /// <summary>
        /// Each call creates new views, so separate facts never share label instances.
        /// </summary>
        private static object LoadFactTemplate() {
            var factLayout = new StackLayout {
                Padding = new Thickness(16, 4, 16, 4),
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
            };

            // At size 36 the value stays on one unwrapped line, so long values are cut off rather
            // than pushing the name down.
            var valueLabel = new Label {
                FontSize = 36,
                MaxLines = 1,
                LineBreakMode = LineBreakMode.NoWrap,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start,
            };
            // The path "Value" is resolved against whatever BindingContext the layout receives.
            valueLabel.SetBinding(Label.TextProperty, "Value");
            valueLabel.SetDynamicResource(Label.TextColorProperty, "ddConvenienceTextColor");
            valueLabel.SetDynamicResource(Label.FontFamilyProperty, "PlatformFont");
            factLayout.Children.Add(valueLabel);

            // The name can wrap by word onto at most two lines.
            var nameLabel = new Label {
                FontSize = 17,
                MaxLines = 2,
                LineBreakMode = LineBreakMode.WordWrap,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.Start,
            };
            nameLabel.SetBinding(Label.TextProperty, "Name");
            nameLabel.SetDynamicResource(Label.TextColorProperty, "ddConvenienceTextColor");
            nameLabel.SetDynamicResource(Label.FontFamilyProperty, "PlatformFont");
            factLayout.Children.Add(nameLabel);

            return factLayout;
        }
    }
}
