// Stand-in for CarouselView.FormsPlugin: the control shows the view made from the item at
// Position with ItemTemplate (or a DataTemplateSelector); swiping is the renderer's part.
using System;
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace CarouselView.FormsPlugin.Abstractions
{
    public class PositionSelectedEventArgs : EventArgs
    {
        public int NewValue { get; set; }
    }

    public static class IEnumerableExtensions
    {
        public static int GetCount(this IEnumerable source)
        {
            return source?.Cast<object>().Count() ?? 0;
        }

        public static object GetItem(this IEnumerable source, int index)
        {
            return source?.Cast<object>().ElementAtOrDefault(index);
        }
    }

    public class CarouselViewControl : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselViewControl),
                propertyChanged: (b, o, n) => ((CarouselViewControl)b).ShowItem());

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CarouselViewControl),
                propertyChanged: (b, o, n) => ((CarouselViewControl)b).ShowItem());

        public static readonly BindableProperty PositionProperty =
            BindableProperty.Create(nameof(Position), typeof(int), typeof(CarouselViewControl), 0, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((CarouselViewControl)b).OnPositionChanged((int)n));

        /// <summary>
        /// ShowIndicators and IsSwipeEnabled are only stored in this stub and nothing reads them,
        /// whereas in the plugin its renderers use them to show page indicator dots and to allow or
        /// stop swiping.
        /// </summary>
        public static readonly BindableProperty ShowIndicatorsProperty =
            BindableProperty.Create(nameof(ShowIndicators), typeof(bool), typeof(CarouselViewControl), false);

        public static readonly BindableProperty IsSwipeEnabledProperty =
            BindableProperty.Create(nameof(IsSwipeEnabled), typeof(bool), typeof(CarouselViewControl), true);

        public event EventHandler<PositionSelectedEventArgs> PositionSelected;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public int Position
        {
            get => (int)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        public bool ShowIndicators
        {
            get => (bool)GetValue(ShowIndicatorsProperty);
            set => SetValue(ShowIndicatorsProperty, value);
        }

        public bool IsSwipeEnabled
        {
            get => (bool)GetValue(IsSwipeEnabledProperty);
            set => SetValue(IsSwipeEnabledProperty, value);
        }

        private void OnPositionChanged(int position)
        {
            ShowItem();
            PositionSelected?.Invoke(this, new PositionSelectedEventArgs { NewValue = position });
        }

        /// <summary>
        /// This stub makes only the item at Position into Content, building the view again on every
        /// change, whereas the plugin's renderers lay out the items as pages to swipe between.
        /// </summary>
        private void ShowItem()
        {
            var item = ItemsSource.GetItem(Position);
            var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
            if (item == null || template == null)
            {
                Content = null;
                return;
            }

            var view = (View)template.CreateContent();
            view.BindingContext = item;
            Content = view;
        }
    }
}
