using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.More
{
    /// <summary>
    /// A row of the "More" table: optional icon, label and a forward arrow. Its BindingContext is
    /// a MoreTableViewCellModel or a MorePageItem; both give CellLabel, IconSource, HasIcon and
    /// ArrowVisible. The pages subscribe to Tapped.
    /// </summary>
    public class MoreTableViewCell : ViewCell
    {
        public MoreTableViewCell()
        {
            var icon = new Image { WidthRequest = 37, HeightRequest = 37, Margin = new Thickness(16, 0, 0, 0), VerticalOptions = LayoutOptions.Center };
            icon.SetBinding(Image.SourceProperty, "IconSource");
            icon.SetBinding(VisualElement.IsVisibleProperty, "HasIcon");

            var label = new Label { FontSize = 17, Margin = new Thickness(16, 0, 0, 0), HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.Center };
            label.SetBinding(Label.TextProperty, "CellLabel");

            var arrow = new Label { Text = ">", FontSize = 17, Margin = new Thickness(4, 0, 16, 0), HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Center };
            arrow.SetBinding(VisualElement.IsVisibleProperty, "ArrowVisible");

            View = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HeightRequest = 44,
                Children = { icon, label, arrow },
            };
        }
    }
}
