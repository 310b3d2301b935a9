/*
 * Builds a custom navigation bar as a five-column grid laid out in code, holding an ImageButton
 * for back, a cached bar image, a stacked title and subtitle, and two right-hand ImageButtons.
 * Every visual setting lives in a bindable property on the bar, and the child views bind to those
 * properties with the bar itself as source, so values flow one way from the bar to the children.
 * Properties that decide whether a part appears call UpdateVisibility when they change, and the
 * constructor calls it once at the end to apply the defaults. Taps and clicks on the parts are
 * raised as the bar's five events.
 */
using System;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace RENLAVO.Xam.BaseUI
{
    /// <summary>
    /// A navigation bar drawn inside the page: an optional back button, an optional bar image, a
    /// title with an optional subtitle below it, and up to two image buttons on the right (the
    /// first one outermost). The bar's own BackgroundColor colors it.
    /// </summary>
    public class ExtendedNavBar : ContentView
    {
        #region Bindable Properties
        /// <summary>
        /// Look properties like this one have no change callback; they reach the child views only
        /// through the bindings made in the constructor.
        /// </summary>
        public static readonly BindableProperty TitleTextProperty =
            BindableProperty.Create(nameof(TitleText), typeof(string), typeof(ExtendedNavBar), null, BindingMode.OneWay);

        public static readonly BindableProperty TitleTextColorProperty =
            BindableProperty.Create(nameof(TitleTextColor), typeof(Color), typeof(ExtendedNavBar), Color.White, BindingMode.OneWay);

        public static readonly BindableProperty TitleTextFontSizeProperty =
            BindableProperty.Create(nameof(TitleTextFontSize), typeof(double), typeof(ExtendedNavBar), 17d, BindingMode.OneWay);

        /// <summary>
        /// Only the title label binds this; the subtitle always uses the label's default font
        /// attributes.
        /// </summary>
        public static readonly BindableProperty TitleTextFontAttributesProperty =
            BindableProperty.Create(nameof(TitleTextFontAttributes), typeof(FontAttributes), typeof(ExtendedNavBar), FontAttributes.None, BindingMode.OneWay);

        /// <summary>
        /// The subtitle follows this as well, because the constructor binds both labels' alignment
        /// to it.
        /// </summary>
        public static readonly BindableProperty TitleHorizontalTextAlignmentProperty =
            BindableProperty.Create(nameof(TitleHorizontalTextAlignment), typeof(TextAlignment), typeof(ExtendedNavBar), TextAlignment.Start, BindingMode.OneWay);

        /// <summary>
        /// The subtitle line is shown only while this holds text.
        /// </summary>
        public static readonly BindableProperty SubTitleTextProperty =
            BindableProperty.Create(nameof(SubTitleText), typeof(string), typeof(ExtendedNavBar), null, BindingMode.OneWay,
                propertyChanged: (bindable, oldValue, newValue) => ((ExtendedNavBar) bindable).UpdateVisibility());

        public static readonly BindableProperty SubTitleTextColorProperty =
            BindableProperty.Create(nameof(SubTitleTextColor), typeof(Color), typeof(ExtendedNavBar), Color.White, BindingMode.OneWay);

        public static readonly BindableProperty SubTitleTextFontSizeProperty =
            BindableProperty.Create(nameof(SubTitleTextFontSize), typeof(double), typeof(ExtendedNavBar), 14d, BindingMode.OneWay);

        /// <summary>
        /// Defaults to true, and the back button's visibility rests on this flag alone, so the
        /// button shows with the default image even when no source is set.
        /// </summary>
        public static readonly BindableProperty HasBackButtonProperty =
            BindableProperty.Create(nameof(HasBackButton), typeof(bool), typeof(ExtendedNavBar), true, BindingMode.OneWay,
                propertyChanged: (bindable, oldValue, newValue) => ((ExtendedNavBar) bindable).UpdateVisibility());

        /// <summary>
        /// The default ImageSource is created once when the type initializes, and every bar that
        /// sets no image of its own shares that one instance.
        /// </summary>
        public static readonly BindableProperty BackButtonImageSourceProperty =
            BindableProperty.Create(nameof(BackButtonImageSource), typeof(ImageSource), typeof(ExtendedNavBar), ImageSource.FromFile("btn_back"), BindingMode.OneWay);

        /// <summary>
        /// An AutomationId can be given only once, so each of these may be set once per bar.
        /// </summary>
        public static readonly BindableProperty BackButtonAutomationIdProperty =
            BindableProperty.Create(nameof(BackButtonAutomationId), typeof(string), typeof(ExtendedNavBar), null, BindingMode.OneWay,
                propertyChanged: (bindable, oldValue, newValue) => ((ExtendedNavBar) bindable).backButton.AutomationId = (string) newValue);

        /// <summary>
        /// The bar image is shown while HasBarImage is true and a BarImageSource is given.
        /// </summary>
        public static readonly BindableProperty HasBarImageProperty =
            BindableProperty.Create(nameof(HasBarImage), typeof(bool), typeof(ExtendedNavBar), true, BindingMode.OneWay,
                propertyChanged: (bindable, oldValue, newValue) => ((ExtendedNavBar) bindable).UpdateVisibility());

        /// <summary>
        /// Setting or clearing the source re-runs UpdateVisibility, so a null source hides the
        /// image even while HasBarImage is true.
        /// </summary>
        public static readonly BindableProperty BarImageSourceProperty =
            BindableProperty.Create(nameof(BarImageSource), typeof(ImageSource), typeof(ExtendedNavBar), null, BindingMode.OneWay,
                propertyChanged: (bindable, oldValue, newValue) => ((ExtendedNavBar) bindable).UpdateVisibility());

        /// <summary>
        /// This and BarErrorPlaceholder only feed the CachedImage's placeholders through bindings;
        /// neither one decides whether the image is shown, which rests on HasBarImage and
        /// BarImageSource.
        /// </summary>
        public static readonly BindableProperty BarLoadingPlaceholderProperty =
            BindableProperty.Create(nameof(BarLoadingPlaceholder), typeof(ImageSource), typeof(ExtendedNavBar), null, BindingMode.OneWay);

        public static readonly BindableProperty BarErrorPlaceholderProperty =
            BindableProperty.Create(nameof(BarErrorPlaceholder), typeof(ImageSource), typeof(ExtendedNavBar), null, BindingMode.OneWay);

        /// <summary>
        /// Each right-hand button is shown while its Has...Button is true and its source is given.
        /// </summary>
        public static readonly BindableProperty HasFirstButtonProperty =
            BindableProperty.Create(nameof(HasFirstButton), typeof(bool), typeof(ExtendedNavBar), true, BindingMode.OneWay,
                propertyChanged: (bindable, oldValue, newValue) => ((ExtendedNavBar) bindable).UpdateVisibility());

        /// <summary>
        /// The first button sits in the last grid column, at the right edge of the bar; while this
        /// is null it stays hidden.
        /// </summary>
        public static readonly BindableProperty FirstButtonSourceProperty =
            BindableProperty.Create(nameof(FirstButtonSource), typeof(ImageSource), typeof(ExtendedNavBar), null, BindingMode.OneWay,
                propertyChanged: (bindable, oldValue, newValue) => ((ExtendedNavBar) bindable).UpdateVisibility());

        /// <summary>
        /// Bound to the button's HeightRequest while its width stays fixed at 36, so with AspectFit
        /// a request of 36 gives a square box and the default 24 gives a 36x24 box.
        /// </summary>
        public static readonly BindableProperty FirstButtonHeightRequestProperty =
            BindableProperty.Create(nameof(FirstButtonHeightRequest), typeof(double), typeof(ExtendedNavBar), 24d, BindingMode.OneWay);

        /// <summary>
        /// The callback writes straight to the firstButton field; the constructor has assigned that
        /// field before any property on the bar can change.
        /// </summary>
        public static readonly BindableProperty FirstButtonAutomationIdProperty =
            BindableProperty.Create(nameof(FirstButtonAutomationId), typeof(string), typeof(ExtendedNavBar), null, BindingMode.OneWay,
                propertyChanged: (bindable, oldValue, newValue) => ((ExtendedNavBar) bindable).firstButton.AutomationId = (string) newValue);

        /// <summary>
        /// Defaults to true, so the second button appears as soon as SecondButtonSource is set;
        /// setting this to false hides the button and keeps the source.
        /// </summary>
        public static readonly BindableProperty HasSecondButtonProperty =
            BindableProperty.Create(nameof(HasSecondButton), typeof(bool), typeof(ExtendedNavBar), true, BindingMode.OneWay,
                propertyChanged: (bindable, oldValue, newValue) => ((ExtendedNavBar) bindable).UpdateVisibility());

        public static readonly BindableProperty SecondButtonSourceProperty =
            BindableProperty.Create(nameof(SecondButtonSource), typeof(ImageSource), typeof(ExtendedNavBar), null, BindingMode.OneWay,
                propertyChanged: (bindable, oldValue, newValue) => ((ExtendedNavBar) bindable).UpdateVisibility());

        /// <summary>
        /// Same role as FirstButtonHeightRequest, for the inner right-hand button in column 3.
        /// </summary>
        public static readonly BindableProperty SecondButtonHeightRequestProperty =
            BindableProperty.Create(nameof(SecondButtonHeightRequest), typeof(double), typeof(ExtendedNavBar), 24d, BindingMode.OneWay);

        public static readonly BindableProperty SecondButtonAutomationIdProperty =
            BindableProperty.Create(nameof(SecondButtonAutomationId), typeof(string), typeof(ExtendedNavBar), null, BindingMode.OneWay,
                propertyChanged: (bindable, oldValue, newValue) => ((ExtendedNavBar) bindable).secondButton.AutomationId = (string) newValue);
        #endregion Bindable Properties

        #region Public Properties
        /// <summary>
        /// The wrappers only forward to GetValue and SetValue, so XAML, bindings and code all reach
        /// the same change callbacks.
        /// </summary>
        public string TitleText
        {
            get => (string) GetValue(TitleTextProperty);
            set => SetValue(TitleTextProperty, value);
        }

        public Color TitleTextColor
        {
            get => (Color) GetValue(TitleTextColorProperty);
            set => SetValue(TitleTextColorProperty, value);
        }

        public double TitleTextFontSize
        {
            get => (double) GetValue(TitleTextFontSizeProperty);
            set => SetValue(TitleTextFontSizeProperty, value);
        }

        public FontAttributes TitleTextFontAttributes
        {
            get => (FontAttributes) GetValue(TitleTextFontAttributesProperty);
            set => SetValue(TitleTextFontAttributesProperty, value);
        }

        public TextAlignment TitleHorizontalTextAlignment
        {
            get => (TextAlignment) GetValue(TitleHorizontalTextAlignmentProperty);
            set => SetValue(TitleHorizontalTextAlignmentProperty, value);
        }

        public string SubTitleText
        {
            get => (string) GetValue(SubTitleTextProperty);
            set => SetValue(SubTitleTextProperty, value);
        }

        public Color SubTitleTextColor
        {
            get => (Color) GetValue(SubTitleTextColorProperty);
            set => SetValue(SubTitleTextColorProperty, value);
        }

        public double SubTitleTextFontSize
        {
            get => (double) GetValue(SubTitleTextFontSizeProperty);
            set => SetValue(SubTitleTextFontSizeProperty, value);
        }

        public bool HasBackButton
        {
            get => (bool) GetValue(HasBackButtonProperty);
            set => SetValue(HasBackButtonProperty, value);
        }

        public ImageSource BackButtonImageSource
        {
            get => (ImageSource) GetValue(BackButtonImageSourceProperty);
            set => SetValue(BackButtonImageSourceProperty, value);
        }

        public string BackButtonAutomationId
        {
            get => (string) GetValue(BackButtonAutomationIdProperty);
            set => SetValue(BackButtonAutomationIdProperty, value);
        }

        public bool HasBarImage
        {
            get => (bool) GetValue(HasBarImageProperty);
            set => SetValue(HasBarImageProperty, value);
        }

        public ImageSource BarImageSource
        {
            get => (ImageSource) GetValue(BarImageSourceProperty);
            set => SetValue(BarImageSourceProperty, value);
        }

        public ImageSource BarLoadingPlaceholder
        {
            get => (ImageSource) GetValue(BarLoadingPlaceholderProperty);
            set => SetValue(BarLoadingPlaceholderProperty, value);
        }

        public ImageSource BarErrorPlaceholder
        {
            get => (ImageSource) GetValue(BarErrorPlaceholderProperty);
            set => SetValue(BarErrorPlaceholderProperty, value);
        }

        public bool HasFirstButton
        {
            get => (bool) GetValue(HasFirstButtonProperty);
            set => SetValue(HasFirstButtonProperty, value);
        }

        public ImageSource FirstButtonSource
        {
            get => (ImageSource) GetValue(FirstButtonSourceProperty);
            set => SetValue(FirstButtonSourceProperty, value);
        }

        public double FirstButtonHeightRequest
        {
            get => (double) GetValue(FirstButtonHeightRequestProperty);
            set => SetValue(FirstButtonHeightRequestProperty, value);
        }

        public string FirstButtonAutomationId
        {
            get => (string) GetValue(FirstButtonAutomationIdProperty);
            set => SetValue(FirstButtonAutomationIdProperty, value);
        }

        public bool HasSecondButton
        {
            get => (bool) GetValue(HasSecondButtonProperty);
            set => SetValue(HasSecondButtonProperty, value);
        }

        public ImageSource SecondButtonSource
        {
            get => (ImageSource) GetValue(SecondButtonSourceProperty);
            set => SetValue(SecondButtonSourceProperty, value);
        }

        public double SecondButtonHeightRequest
        {
            get => (double) GetValue(SecondButtonHeightRequestProperty);
            set => SetValue(SecondButtonHeightRequestProperty, value);
        }

        public string SecondButtonAutomationId
        {
            get => (string) GetValue(SecondButtonAutomationIdProperty);
            set => SetValue(SecondButtonAutomationIdProperty, value);
        }
        #endregion Public Properties

        #region Events
        /// <summary>
        /// Each event is raised with the bar as sender and EventArgs.Empty; the null-conditional
        /// invoke means a tap with no subscribers does nothing.
        /// </summary>
        public event EventHandler BackButtonTapped;
        public event EventHandler BarImageTapped;
        /// <summary>
        /// Fires for a tap anywhere on the title and subtitle stack, not for each label separately.
        /// </summary>
        public event EventHandler TitleTapped;
        public event EventHandler FirstButtonTapped;
        public event EventHandler SecondButtonTapped;
        #endregion Events

        /// <summary>
        /// The child views are created once in the constructor and kept in fields so that
        /// UpdateVisibility and the AutomationId callbacks can reach them.
        /// </summary>
        private readonly ImageButton backButton;
        private readonly CachedImage barImage;
        private readonly Label titleLabel;
        private readonly Label subTitleLabel;
        /// <summary>
        /// Declared in reverse order; in the grid the second button takes column 3 and the first
        /// takes column 4, the outermost.
        /// </summary>
        private readonly ImageButton secondButton;
        private readonly ImageButton firstButton;

        public ExtendedNavBar()
        {
            // Passing null for the height property keeps the back button at the fixed 36x24 size
            // set in CreateImageButton.
            backButton = CreateImageButton(BackButtonImageSourceProperty, null, () => BackButtonTapped?.Invoke(this, EventArgs.Empty));

            // A 36x36 square; AspectFill crops a non-square image to fill it instead of
            // letterboxing it.
            barImage = new CachedImage
            {
                WidthRequest = 36,
                HeightRequest = 36,
                Aspect = Aspect.AspectFill,
                VerticalOptions = LayoutOptions.Center
            };
            // Each binding names the bar as its source, so it reads the bar's own properties
            // whatever BindingContext the bar inherits from its page.
            barImage.SetBinding(Image.SourceProperty, new Binding(nameof(BarImageSource), source: this));
            barImage.SetBinding(CachedImage.LoadingPlaceholderProperty, new Binding(nameof(BarLoadingPlaceholder), source: this));
            barImage.SetBinding(CachedImage.ErrorPlaceholderProperty, new Binding(nameof(BarErrorPlaceholder), source: this));
            AddTap(barImage, () => BarImageTapped?.Invoke(this, EventArgs.Empty));

            // One line with tail truncation, so a long title ends in an ellipsis inside the star
            // column.
            titleLabel = new Label { LineBreakMode = LineBreakMode.TailTruncation, MaxLines = 1 };
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(TitleText), source: this));
            titleLabel.SetBinding(Label.TextColorProperty, new Binding(nameof(TitleTextColor), source: this));
            titleLabel.SetBinding(Label.FontSizeProperty, new Binding(nameof(TitleTextFontSize), source: this));
            titleLabel.SetBinding(Label.FontAttributesProperty, new Binding(nameof(TitleTextFontAttributes), source: this));
            titleLabel.SetBinding(Label.HorizontalTextAlignmentProperty, new Binding(nameof(TitleHorizontalTextAlignment), source: this));

            subTitleLabel = new Label { LineBreakMode = LineBreakMode.TailTruncation, MaxLines = 1 };
            subTitleLabel.SetBinding(Label.TextProperty, new Binding(nameof(SubTitleText), source: this));
            subTitleLabel.SetBinding(Label.TextColorProperty, new Binding(nameof(SubTitleTextColor), source: this));
            subTitleLabel.SetBinding(Label.FontSizeProperty, new Binding(nameof(SubTitleTextFontSize), source: this));
            subTitleLabel.SetBinding(Label.HorizontalTextAlignmentProperty, new Binding(nameof(TitleHorizontalTextAlignment), source: this));

            // Title and subtitle form one tap area.
            var titleContainer = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { titleLabel, subTitleLabel }
            };
            AddTap(titleContainer, () => TitleTapped?.Invoke(this, EventArgs.Empty));

            // The column passed to Children.Add decides where each button sits, not the order in
            // which they are built.
            secondButton = CreateImageButton(SecondButtonSourceProperty, SecondButtonHeightRequestProperty, () => SecondButtonTapped?.Invoke(this, EventArgs.Empty));
            firstButton = CreateImageButton(FirstButtonSourceProperty, FirstButtonHeightRequestProperty, () => FirstButtonTapped?.Invoke(this, EventArgs.Empty));

            // Two Auto columns on the left and two on the right size to their content, and the
            // Star column in the middle takes the remaining width for the title; the height is
            // fixed at 56, with 8 of padding at each side.
            var barGrid = new Grid
            {
                ColumnSpacing = 8,
                Padding = new Thickness(8, 0),
                HeightRequest = 56,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            // Children.Add(view, column, row) puts each part in its own column of the single row.
            barGrid.Children.Add(backButton, 0, 0);
            barGrid.Children.Add(barImage, 1, 0);
            barGrid.Children.Add(titleContainer, 2, 0);
            barGrid.Children.Add(secondButton, 3, 0);
            barGrid.Children.Add(firstButton, 4, 0);
            Content = barGrid;

            // Change callbacks don't run for default values, so this call sets the starting state:
            // with all defaults the back button shows, while the bar image, the subtitle and both
            // right buttons stay hidden because their sources and text are null.
            UpdateVisibility();
        }

        /// <summary>
        /// Makes a transparent ImageButton whose Source follows a bar property by name; the name
        /// comes from sourceProperty.PropertyName, so only properties declared on this bar resolve
        /// against the source.
        /// </summary>
        private ImageButton CreateImageButton(BindableProperty sourceProperty, BindableProperty heightRequestProperty, Action tapped)
        {
            var button = new ImageButton
            {
                BackgroundColor = Color.Transparent,
                Aspect = Aspect.AspectFit,
                WidthRequest = 36,
                HeightRequest = 24,
                VerticalOptions = LayoutOptions.Center
            };
            button.SetBinding(ImageButton.SourceProperty, new Binding(sourceProperty.PropertyName, source: this));
            // When a height property is given, its binding replaces the 24 set in the initializer;
            // the back button passes null and keeps it.
            if (heightRequestProperty != null)
            {
                // HeightRequestProperty here is the inherited VisualElement property, so this
                // binds the button's own height request to the chosen bar property.
                button.SetBinding(HeightRequestProperty, new Binding(heightRequestProperty.PropertyName, source: this));
            }
            // Clicked runs the supplied action, which raises the matching event on the bar.
            button.Clicked += (sender, e) => tapped();
            return button;
        }

        /// <summary>
        /// Each call adds a new recognizer, so calling it twice for the same view would raise the
        /// event twice per tap.
        /// </summary>
        private static void AddTap(View view, Action tapped)
        {
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (sender, e) => tapped();
            view.GestureRecognizers.Add(tapGestureRecognizer);
        }

        /// <summary>
        /// Shows the parts that are switched on and have something to show.
        /// </summary>
        private void UpdateVisibility()
        {
            // Recomputes all five parts on every call, whichever property changed.
            backButton.IsVisible = HasBackButton;
            barImage.IsVisible = HasBarImage && BarImageSource != null;
            // Both null and an empty string hide the subtitle, but a single space still shows it.
            subTitleLabel.IsVisible = !string.IsNullOrEmpty(SubTitleText);
            secondButton.IsVisible = HasSecondButton && SecondButtonSource != null;
            // For example, with FirstButtonSource set and HasFirstButton left at true the button
            // shows; setting HasFirstButton to false then hides it while the source stays bound.
            firstButton.IsVisible = HasFirstButton && FirstButtonSource != null;
        }
    }
}
