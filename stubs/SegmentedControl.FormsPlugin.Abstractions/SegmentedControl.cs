// Stand-in for SegmentedControl.FormsPlugin: the control shows its options side by side as
// tappable labels; the selected one stands on the tint colour in SelectedTextColor, the others are
// drawn in the tint colour. A tap selects that segment.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace SegmentedControl.FormsPlugin.Abstractions
{
    public class SegmentedControlOption : View
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(SegmentedControlOption), null);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
    }

    /// <summary>
    /// Each change to Children clears the Grid and builds it again, with one star-width column and
    /// one label per option. The plugin itself draws the segments with each platform's native
    /// segmented control through its renderers.
    /// </summary>
    [ContentProperty(nameof(Children))]
    public class SegmentedControl : ContentView
    {
        public static readonly BindableProperty TintColorProperty =
            BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(SegmentedControl), Color.Blue,
                propertyChanged: (b, o, n) => ((SegmentedControl)b).ShowSelection());

        public static readonly BindableProperty SelectedTextColorProperty =
            BindableProperty.Create(nameof(SelectedTextColor), typeof(Color), typeof(SegmentedControl), Color.White,
                propertyChanged: (b, o, n) => ((SegmentedControl)b).ShowSelection());

        public static readonly BindableProperty SelectedSegmentProperty =
            BindableProperty.Create(nameof(SelectedSegment), typeof(int), typeof(SegmentedControl), 0, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((SegmentedControl)b).ShowSelection());

        private readonly Grid _segments = new Grid { ColumnSpacing = 0 };

        public SegmentedControl()
        {
            Content = _segments;
            var options = new ObservableCollection<SegmentedControlOption>();
            options.CollectionChanged += OnChildrenChanged;
            Children = options;
        }

        public ObservableCollection<SegmentedControlOption> Children { get; }

        public Color TintColor
        {
            get => (Color)GetValue(TintColorProperty);
            set => SetValue(TintColorProperty, value);
        }

        public Color SelectedTextColor
        {
            get => (Color)GetValue(SelectedTextColorProperty);
            set => SetValue(SelectedTextColorProperty, value);
        }

        public int SelectedSegment
        {
            get => (int)GetValue(SelectedSegmentProperty);
            set => SetValue(SelectedSegmentProperty, value);
        }

        private void OnChildrenChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            _segments.Children.Clear();
            _segments.ColumnDefinitions.Clear();
            for (int i = 0; i < Children.Count; i++)
            {
                int segment = i;
                _segments.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                var label = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                };
                label.SetBinding(Label.TextProperty, new Binding(nameof(SegmentedControlOption.Text), source: Children[i]));
                var tap = new TapGestureRecognizer();
                tap.Tapped += (s, args) => SelectedSegment = segment;
                label.GestureRecognizers.Add(tap);
                _segments.Children.Add(label, i, 0);
            }

            ShowSelection();
        }

        private void ShowSelection()
        {
            for (int i = 0; i < _segments.Children.Count; i++)
            {
                var label = (Label)_segments.Children[i];
                bool selected = i == SelectedSegment;
                label.BackgroundColor = selected ? TintColor : Color.Transparent;
                label.TextColor = selected ? SelectedTextColor : TintColor;
            }
        }
    }
}
