// Stand-in for Xamarin.CommunityToolkit's TabView: a strip of tab items (each drawn through its
// ControlTemplate, by default a label of its Text) above the content of the selected item. A tap
// on an item selects it and raises SelectionChanged; setting SelectedIndex shows that item's
// content. Swiping between tabs is the renderer's part.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public enum TabStripPlacement
    {
        /// <summary>
        /// Xamarin.CommunityToolkit also offers Bottom, but this stub has Top alone, and its
        /// TabView lays the strip on top whatever TabStripPlacement holds.
        /// </summary>
        Top,
    }

    public class TabSelectionChangedEventArgs : EventArgs
    {
        public int NewPosition { get; set; }

        public int OldPosition { get; set; }
    }

    [ContentProperty(nameof(Content))]
    public class TabViewItem : TemplatedView
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(TabViewItem), null);

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TabViewItem), Color.Default,
                propertyChanged: (b, o, n) => ((TabViewItem)b).OnPropertyChanged(nameof(CurrentTextColor)));

        public static readonly BindableProperty TextColorSelectedProperty =
            BindableProperty.Create(nameof(TextColorSelected), typeof(Color), typeof(TabViewItem), Color.Default,
                propertyChanged: (b, o, n) => ((TabViewItem)b).OnPropertyChanged(nameof(CurrentTextColor)));

        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(TabViewItem), -1d,
                propertyChanged: (b, o, n) => ((TabViewItem)b).OnPropertyChanged(nameof(CurrentFontSize)));

        public static readonly BindableProperty FontSizeSelectedProperty =
            BindableProperty.Create(nameof(FontSizeSelected), typeof(double), typeof(TabViewItem), -1d,
                propertyChanged: (b, o, n) => ((TabViewItem)b).OnPropertyChanged(nameof(CurrentFontSize)));

        public static readonly BindableProperty FontAttributesProperty =
            BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(TabViewItem), FontAttributes.None,
                propertyChanged: (b, o, n) => ((TabViewItem)b).OnPropertyChanged(nameof(CurrentFontAttributes)));

        public static readonly BindableProperty FontAttributesSelectedProperty =
            BindableProperty.Create(nameof(FontAttributesSelected), typeof(FontAttributes), typeof(TabViewItem), FontAttributes.None,
                propertyChanged: (b, o, n) => ((TabViewItem)b).OnPropertyChanged(nameof(CurrentFontAttributes)));

        public static readonly BindableProperty ContentProperty =
            BindableProperty.Create(nameof(Content), typeof(View), typeof(TabViewItem), null,
                propertyChanged: (b, o, n) => ((TabViewItem)b).ContentChanged?.Invoke(b, EventArgs.Empty));

        public static readonly BindableProperty IsSelectedProperty =
            BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(TabViewItem), false,
                propertyChanged: (b, o, n) => ((TabViewItem)b).OnSelectionChanged());

        public TabViewItem()
        {
            // Without a ControlTemplate of the page's own, the item shows its text.
            ControlTemplate = new ControlTemplate(() =>
            {
                var label = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                };
                label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: RelativeBindingSource.TemplatedParent));
                label.SetBinding(Label.TextColorProperty, new Binding(nameof(CurrentTextColor), source: RelativeBindingSource.TemplatedParent));
                label.SetBinding(Label.FontSizeProperty, new Binding(nameof(CurrentFontSize), source: RelativeBindingSource.TemplatedParent));
                label.SetBinding(Label.FontAttributesProperty, new Binding(nameof(CurrentFontAttributes), source: RelativeBindingSource.TemplatedParent));
                return label;
            });

            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => Tapped?.Invoke(this, EventArgs.Empty);
            GestureRecognizers.Add(tap);
        }

        /// <summary>A person tapped the item in the tab strip.</summary>
        internal event EventHandler Tapped;

        internal event EventHandler ContentChanged;

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public Color TextColorSelected
        {
            get => (Color)GetValue(TextColorSelectedProperty);
            set => SetValue(TextColorSelectedProperty, value);
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public double FontSizeSelected
        {
            get => (double)GetValue(FontSizeSelectedProperty);
            set => SetValue(FontSizeSelectedProperty, value);
        }

        public FontAttributes FontAttributes
        {
            get => (FontAttributes)GetValue(FontAttributesProperty);
            set => SetValue(FontAttributesProperty, value);
        }

        public FontAttributes FontAttributesSelected
        {
            get => (FontAttributes)GetValue(FontAttributesSelectedProperty);
            set => SetValue(FontAttributesSelectedProperty, value);
        }

        /// <summary>What the tab view shows below the strip while this item is selected.</summary>
        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        public Color CurrentTextColor => IsSelected ? TextColorSelected : TextColor;

        public double CurrentFontSize => IsSelected ? FontSizeSelected : FontSize;

        public FontAttributes CurrentFontAttributes => IsSelected ? FontAttributesSelected : FontAttributes;

        private void OnSelectionChanged()
        {
            OnPropertyChanged(nameof(CurrentTextColor));
            OnPropertyChanged(nameof(CurrentFontSize));
            OnPropertyChanged(nameof(CurrentFontAttributes));
        }
    }

    [ContentProperty(nameof(TabItems))]
    public class TabView : ContentView
    {
        public static readonly BindableProperty TabStripPlacementProperty =
            BindableProperty.Create(nameof(TabStripPlacement), typeof(TabStripPlacement), typeof(TabView), TabStripPlacement.Top);

        public static readonly BindableProperty TabStripBackgroundColorProperty =
            BindableProperty.Create(nameof(TabStripBackgroundColor), typeof(Color), typeof(TabView), Color.Default,
                propertyChanged: (b, o, n) => ((TabView)b)._tabStrip.BackgroundColor = (Color)n);

        public static readonly BindableProperty TabStripHeightProperty =
            BindableProperty.Create(nameof(TabStripHeight), typeof(double), typeof(TabView), 48d,
                propertyChanged: (b, o, n) => ((TabView)b)._layout.RowDefinitions[0].Height = (double)n);

        public static readonly BindableProperty TabIndicatorHeightProperty =
            BindableProperty.Create(nameof(TabIndicatorHeight), typeof(double), typeof(TabView), 3d,
                propertyChanged: (b, o, n) => ((TabView)b).UpdateStrip());

        /// <summary>
        /// Setting this changes nothing in this stub, because it has no propertyChanged handler and
        /// no swiping; in Xamarin.CommunityToolkit it turns swiping between tabs on or off.
        /// </summary>
        public static readonly BindableProperty IsSwipeEnabledProperty =
            BindableProperty.Create(nameof(IsSwipeEnabled), typeof(bool), typeof(TabView), true);

        public static readonly BindableProperty TabStripBackgroundViewProperty =
            BindableProperty.Create(nameof(TabStripBackgroundView), typeof(View), typeof(TabView), null,
                propertyChanged: (b, o, n) => ((TabView)b).UpdateStrip());

        public static readonly BindableProperty TabIndicatorViewProperty =
            BindableProperty.Create(nameof(TabIndicatorView), typeof(View), typeof(TabView), null,
                propertyChanged: (b, o, n) => ((TabView)b).UpdateStrip());

        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(TabView), 0, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((TabView)b).UpdateSelection());

        private readonly Grid _layout;
        private readonly Grid _tabStrip;
        private readonly ContentView _tabContent;

        public TabView()
        {
            _tabStrip = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
            _tabContent = new ContentView();
            _layout = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = TabStripHeight },
                    new RowDefinition { Height = GridLength.Star },
                },
            };
            _layout.Children.Add(_tabStrip, 0, 0);
            _layout.Children.Add(_tabContent, 0, 1);
            Content = _layout;

            TabItems.CollectionChanged += OnTabItemsChanged;
        }

        /// <summary>Raised when a person taps another tab than the selected one.</summary>
        public event EventHandler<TabSelectionChangedEventArgs> SelectionChanged;

        public ObservableCollection<TabViewItem> TabItems { get; } = new ObservableCollection<TabViewItem>();

        /// <summary>Where the strip stands; it stands on top.</summary>
        public TabStripPlacement TabStripPlacement
        {
            get => (TabStripPlacement)GetValue(TabStripPlacementProperty);
            set => SetValue(TabStripPlacementProperty, value);
        }

        public Color TabStripBackgroundColor
        {
            get => (Color)GetValue(TabStripBackgroundColorProperty);
            set => SetValue(TabStripBackgroundColorProperty, value);
        }

        public double TabStripHeight
        {
            get => (double)GetValue(TabStripHeightProperty);
            set => SetValue(TabStripHeightProperty, value);
        }

        public double TabIndicatorHeight
        {
            get => (double)GetValue(TabIndicatorHeightProperty);
            set => SetValue(TabIndicatorHeightProperty, value);
        }

        public bool IsSwipeEnabled
        {
            get => (bool)GetValue(IsSwipeEnabledProperty);
            set => SetValue(IsSwipeEnabledProperty, value);
        }

        /// <summary>Drawn behind the whole strip.</summary>
        public View TabStripBackgroundView
        {
            get => (View)GetValue(TabStripBackgroundViewProperty);
            set => SetValue(TabStripBackgroundViewProperty, value);
        }

        /// <summary>Drawn behind the selected item, TabIndicatorHeight high.</summary>
        public View TabIndicatorView
        {
            get => (View)GetValue(TabIndicatorViewProperty);
            set => SetValue(TabIndicatorViewProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        private void OnTabItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (TabViewItem item in e.OldItems ?? new TabViewItem[0])
            {
                item.Tapped -= OnTabItemTapped;
                item.ContentChanged -= OnTabItemContentChanged;
            }

            foreach (TabViewItem item in e.NewItems ?? new TabViewItem[0])
            {
                item.Tapped += OnTabItemTapped;
                item.ContentChanged += OnTabItemContentChanged;
            }

            UpdateStrip();
        }

        private void OnTabItemTapped(object sender, EventArgs e)
        {
            int oldPosition = SelectedIndex;
            int newPosition = TabItems.IndexOf((TabViewItem)sender);
            if (newPosition < 0 || newPosition == oldPosition)
            {
                return;
            }

            SelectedIndex = newPosition;
            SelectionChanged?.Invoke(this, new TabSelectionChangedEventArgs { OldPosition = oldPosition, NewPosition = newPosition });
        }

        private void OnTabItemContentChanged(object sender, EventArgs e)
        {
            if (TabItems.IndexOf((TabViewItem)sender) == SelectedIndex)
            {
                UpdateSelection();
            }
        }

        /// <summary>Lays out the strip: the background view over all columns, the indicator, then one column per item.</summary>
        private void UpdateStrip()
        {
            _tabStrip.Children.Clear();
            _tabStrip.ColumnDefinitions.Clear();
            for (int i = 0; i < TabItems.Count; i++)
            {
                _tabStrip.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            }

            int columns = Math.Max(1, TabItems.Count);
            if (TabStripBackgroundView != null)
            {
                _tabStrip.Children.Add(TabStripBackgroundView, 0, columns, 0, 1);
            }

            if (TabIndicatorView != null)
            {
                TabIndicatorView.HeightRequest = TabIndicatorHeight;
                _tabStrip.Children.Add(TabIndicatorView, 0, 0);
            }

            for (int i = 0; i < TabItems.Count; i++)
            {
                _tabStrip.Children.Add(TabItems[i], i, 0);
            }

            UpdateSelection();
        }

        /// <summary>Marks the selected item, puts the indicator under it and shows its content.</summary>
        private void UpdateSelection()
        {
            int selected = SelectedIndex;
            for (int i = 0; i < TabItems.Count; i++)
            {
                TabItems[i].IsSelected = i == selected;
            }

            bool hasSelection = selected >= 0 && selected < TabItems.Count;
            if (TabIndicatorView != null)
            {
                TabIndicatorView.IsVisible = hasSelection;
                Grid.SetColumn(TabIndicatorView, hasSelection ? selected : 0);
            }

            _tabContent.Content = hasSelection ? TabItems[selected].Content : null;
        }
    }
}
