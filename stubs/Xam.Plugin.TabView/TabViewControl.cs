// Stand-in for Xam.Plugin.TabView: TabViewControl shows a header with one tappable title per tab,
// the selected one underlined, above the selected tab's content. A tap on a title or SetPosition
// raises PositionChanging and then shows that tab.
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Xam.Plugin.TabView
{
    public class TabItem
    {
        public TabItem(string headerText, View content)
        {
            HeaderText = headerText;
            Content = content;
        }

        public string HeaderText { get; }

        public View Content { get; }
    }

    /// <summary>
    /// These arguments carry only the new position, so a handler cannot stop the change. In the
    /// library, the arguments also have a Canceled flag that stops it.
    /// </summary>
    public class PositionChangingEventArgs : EventArgs
    {
        public int NewPosition { get; set; }
    }

    public class TabViewControl : ContentView
    {
        public static readonly BindableProperty HeaderBackgroundColorProperty =
            BindableProperty.Create(nameof(HeaderBackgroundColor), typeof(Color), typeof(TabViewControl), Color.Default,
                propertyChanged: (b, o, n) => ((TabViewControl)b)._header.BackgroundColor = (Color)n);

        public static readonly BindableProperty HeaderTabTextColorProperty =
            BindableProperty.Create(nameof(HeaderTabTextColor), typeof(Color), typeof(TabViewControl), Color.Default,
                propertyChanged: (b, o, n) => ((TabViewControl)b).UpdateHeader());

        public static readonly BindableProperty HeaderSelectionUnderlineThicknessProperty =
            BindableProperty.Create(nameof(HeaderSelectionUnderlineThickness), typeof(double), typeof(TabViewControl), 2d,
                propertyChanged: (b, o, n) => ((TabViewControl)b).UpdateHeader());

        public static readonly BindableProperty HeaderSelectionUnderlineWidthProperty =
            BindableProperty.Create(nameof(HeaderSelectionUnderlineWidth), typeof(double), typeof(TabViewControl), -1d,
                propertyChanged: (b, o, n) => ((TabViewControl)b).UpdateHeader());

        public static readonly BindableProperty ContentHeightProperty =
            BindableProperty.Create(nameof(ContentHeight), typeof(double), typeof(TabViewControl), -1d,
                propertyChanged: (b, o, n) => ((TabViewControl)b)._tabContent.HeightRequest = (double)n);

        private readonly List<TabItem> _tabs;
        private readonly Grid _header;
        private readonly ContentView _tabContent;
        private readonly BoxView _underline;
        private int _position;

        public TabViewControl(IList<TabItem> tabItems)
        {
            _tabs = new List<TabItem>(tabItems);
            _header = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
            _underline = new BoxView { VerticalOptions = LayoutOptions.End };
            _tabContent = new ContentView();
            Content = new StackLayout { Spacing = 0, Children = { _header, _tabContent } };

            for (int i = 0; i < _tabs.Count; i++)
            {
                int position = i;
                _header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                var title = new Label
                {
                    Text = _tabs[i].HeaderText,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                };
                var tap = new TapGestureRecognizer();
                tap.Tapped += (sender, e) => SetPosition(position);
                title.GestureRecognizers.Add(tap);
                _header.Children.Add(title, i, 0);
            }

            _header.Children.Add(_underline, 0, 0);
            UpdateHeader();
            ShowTab();
        }

        /// <summary>Raised before another tab is shown, with the position it goes to.</summary>
        public event EventHandler<PositionChangingEventArgs> PositionChanging;

        public Color HeaderBackgroundColor
        {
            get => (Color)GetValue(HeaderBackgroundColorProperty);
            set => SetValue(HeaderBackgroundColorProperty, value);
        }

        public Color HeaderTabTextColor
        {
            get => (Color)GetValue(HeaderTabTextColorProperty);
            set => SetValue(HeaderTabTextColorProperty, value);
        }

        public double HeaderSelectionUnderlineThickness
        {
            get => (double)GetValue(HeaderSelectionUnderlineThicknessProperty);
            set => SetValue(HeaderSelectionUnderlineThicknessProperty, value);
        }

        public double HeaderSelectionUnderlineWidth
        {
            get => (double)GetValue(HeaderSelectionUnderlineWidthProperty);
            set => SetValue(HeaderSelectionUnderlineWidthProperty, value);
        }

        /// <summary>The height of the tab content below the header (-1: as high as the content).</summary>
        public double ContentHeight
        {
            get => (double)GetValue(ContentHeightProperty);
            set => SetValue(ContentHeightProperty, value);
        }

        /// <summary>Shows the tab at the position; a position outside the tabs is ignored.</summary>
        public void SetPosition(int position)
        {
            if (position < 0 || position >= _tabs.Count || position == _position)
            {
                return;
            }

            PositionChanging?.Invoke(this, new PositionChangingEventArgs { NewPosition = position });
            _position = position;
            UpdateHeader();
            ShowTab();
        }

        private void UpdateHeader()
        {
            foreach (var child in _header.Children)
            {
                if (child is Label title)
                {
                    title.TextColor = HeaderTabTextColor;
                }
            }

            // Every title and the underline take the same HeaderTabTextColor, whichever tab is
            // selected. Only the underline's column shows the selection. This stub has no separate
            // underline colour, unlike the library's HeaderSelectionUnderlineColor.
            _underline.Color = HeaderTabTextColor;
            _underline.HeightRequest = HeaderSelectionUnderlineThickness;
            _underline.WidthRequest = HeaderSelectionUnderlineWidth;
            _underline.HorizontalOptions = HeaderSelectionUnderlineWidth < 0 ? LayoutOptions.Fill : LayoutOptions.Center;
            Grid.SetColumn(_underline, _position);
        }

        private void ShowTab()
        {
            // Only the selected tab's view is placed under the header, so tabs change only through
            // a title tap or SetPosition. Swiping between them does nothing here.
            _tabContent.Content = _tabs.Count > 0 ? _tabs[_position].Content : null;
        }
    }
}
