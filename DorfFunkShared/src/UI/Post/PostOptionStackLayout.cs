/*
 * Each bindable property's change callback pushes the new value straight into a private child
 * view, so the row is built once in the constructor and only updated after that. SwitchValue and
 * the switch control stay in step both ways. Writes to the property reach the control through
 * UpdateSwitch, and user toggles write back through OnSwitchToggled, which stops the echo between
 * them.
 */
using System;
using Xamarin.Forms;

namespace DorfFunkShared.UI.Post
{
    /// <summary>
    /// One option row under a post's text: an icon, a title with a detail text below it, and on the
    /// right either an accessory image or a switch. The switch shows only on rows that set a switch
    /// value. Tapping the row raises Tapped; tapping the accessory image raises AccessoryClicked.
    /// </summary>
    public class PostOptionStackLayout : StackLayout
    {
        /// <summary>
        /// Each callback copies the new value into one child view. Callbacks fire only on a change,
        /// so a property left at its default never touches the child, which keeps its own initial
        /// state.
        /// </summary>
        public static readonly BindableProperty PicBackgroundColorProperty = BindableProperty.Create(nameof(PicBackgroundColor), typeof(Color), typeof(PostOptionStackLayout), Color.Transparent,
            propertyChanged: (bindable, oldValue, newValue) => ((PostOptionStackLayout) bindable).icon.BackgroundColor = (Color) newValue);
        public static readonly BindableProperty ImageProperty = BindableProperty.Create(nameof(Image), typeof(string), typeof(PostOptionStackLayout), null,
            propertyChanged: (bindable, oldValue, newValue) => ((PostOptionStackLayout) bindable).icon.Source = (string) newValue);
        public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(nameof(TitleText), typeof(string), typeof(PostOptionStackLayout), null,
            propertyChanged: (bindable, oldValue, newValue) => ((PostOptionStackLayout) bindable).titleLabel.Text = (string) newValue);
        /// <summary>
        /// Detail and accessory go through helpers because their value also decides whether the
        /// view shows.
        /// </summary>
        public static readonly BindableProperty DetailTextProperty = BindableProperty.Create(nameof(DetailText), typeof(string), typeof(PostOptionStackLayout), null,
            propertyChanged: (bindable, oldValue, newValue) => ((PostOptionStackLayout) bindable).UpdateDetailText());
        public static readonly BindableProperty AccessoryImageProperty = BindableProperty.Create(nameof(AccessoryImage), typeof(string), typeof(PostOptionStackLayout), null,
            propertyChanged: (bindable, oldValue, newValue) => ((PostOptionStackLayout) bindable).UpdateAccessoryImage());
        /// <summary>
        /// Two-way, so a toggle by the user writes back to the bound source, such as the page's
        /// home-area switch value.
        /// </summary>
        public static readonly BindableProperty SwitchValueProperty = BindableProperty.Create(nameof(SwitchValue), typeof(bool), typeof(PostOptionStackLayout), false, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((PostOptionStackLayout) bindable).UpdateSwitch());
        /// <summary>
        /// Setting IsLast to true hides the separator under the row, so a group of rows ends
        /// without a trailing line.
        /// </summary>
        public static readonly BindableProperty IsLastProperty = BindableProperty.Create(nameof(IsLast), typeof(bool), typeof(PostOptionStackLayout), false,
            propertyChanged: (bindable, oldValue, newValue) => ((PostOptionStackLayout) bindable).separator.IsVisible = !(bool) newValue);

        private readonly Image icon = new Image { WidthRequest = 28d, HeightRequest = 28d, VerticalOptions = LayoutOptions.Center };
        private readonly Label titleLabel = new Label { FontSize = 17d };
        private readonly Label detailLabel = new Label { FontSize = 13d, IsVisible = false };
        private readonly Image accessoryImage = new Image { WidthRequest = 16d, HeightRequest = 16d, VerticalOptions = LayoutOptions.Center, IsVisible = false };
        /// <summary>
        /// Starts hidden; UpdateSwitch is the only place that makes it visible.
        /// </summary>
        private readonly Switch optionSwitch = new Switch { VerticalOptions = LayoutOptions.Center, IsVisible = false };
        private readonly BoxView separator = new BoxView { HeightRequest = 0.5, HorizontalOptions = LayoutOptions.FillAndExpand };

        public event EventHandler Tapped;
        public event EventHandler AccessoryClicked;
        /// <summary>
        /// Raised only for toggles that change SwitchValue, after the new value has been stored.
        /// </summary>
        public event EventHandler<ToggledEventArgs> SwitchToggled;

        public PostOptionStackLayout()
        {
            Spacing = 0d;
            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(16d, 8d),
                Spacing = 12d
            };
            row.Children.Add(icon);
            var texts = new StackLayout { Spacing = 0d, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand };
            texts.Children.Add(titleLabel);
            texts.Children.Add(detailLabel);
            row.Children.Add(texts);
            row.Children.Add(accessoryImage);
            row.Children.Add(optionSwitch);
            Children.Add(row);
            Children.Add(separator);

            var rowTap = new TapGestureRecognizer();
            rowTap.Tapped += (sender, e) => Tapped?.Invoke(this, e);
            GestureRecognizers.Add(rowTap);
            var accessoryTap = new TapGestureRecognizer();
            accessoryTap.Tapped += (sender, e) => AccessoryClicked?.Invoke(this, e);
            accessoryImage.GestureRecognizers.Add(accessoryTap);
            // Toggled also fires when IsToggled is set in code, which is why OnSwitchToggled
            // compares against SwitchValue first.
            optionSwitch.Toggled += OnSwitchToggled;
        }

        public Color PicBackgroundColor
        {
            get => (Color) GetValue(PicBackgroundColorProperty);
            set => SetValue(PicBackgroundColorProperty, value);
        }

        public string Image
        {
            get => (string) GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }

        public string TitleText
        {
            get => (string) GetValue(TitleTextProperty);
            set => SetValue(TitleTextProperty, value);
        }

        public string DetailText
        {
            get => (string) GetValue(DetailTextProperty);
            set => SetValue(DetailTextProperty, value);
        }

        public string AccessoryImage
        {
            get => (string) GetValue(AccessoryImageProperty);
            set => SetValue(AccessoryImageProperty, value);
        }

        public bool SwitchValue
        {
            get => (bool) GetValue(SwitchValueProperty);
            set => SetValue(SwitchValueProperty, value);
        }

        public bool IsLast
        {
            get => (bool) GetValue(IsLastProperty);
            set => SetValue(IsLastProperty, value);
        }

        /// <summary>
        /// A bound switch value counts as set once its binding has been applied, even when it is
        /// false, so the switch row shows then.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // This call is needed because a bound value equal to the default false raises no
            // property change. Without it, UpdateSwitch would never run for such a row.
            UpdateSwitch();
        }

        private void UpdateDetailText()
        {
            detailLabel.Text = DetailText;
            // Null and empty both hide the label, so clearing the detail collapses the texts back
            // to the title alone.
            detailLabel.IsVisible = !string.IsNullOrEmpty(DetailText);
        }

        private void UpdateAccessoryImage()
        {
            accessoryImage.Source = AccessoryImage;
            // Same rule as the detail: an empty name hides the image and, with it, the tap target
            // for AccessoryClicked.
            accessoryImage.IsVisible = !string.IsNullOrEmpty(AccessoryImage);
        }

        private void UpdateSwitch()
        {
            // Visibility follows IsSet rather than the value, so a switch that shows as off
            // differs from having no switch at all.
            optionSwitch.IsVisible = IsSet(SwitchValueProperty);
            // Setting IsToggled here raises Toggled when it changes, and OnSwitchToggled then
            // finds SwitchValue already equal and returns.
            optionSwitch.IsToggled = SwitchValue;
        }

        private void OnSwitchToggled(object sender, ToggledEventArgs e)
        {
            // Equal values mean the change came from UpdateSwitch, not from the user. Returning
            // here stops a feedback loop and a duplicate event.
            if (SwitchValue == e.Value)
            {
                return;
            }

            // Stored first so that two-way bindings and SwitchToggled handlers see the new value.
            // This set calls UpdateSwitch, which finds the switch already toggled.
            SwitchValue = e.Value;
            SwitchToggled?.Invoke(this, e);
        }
    }
}
