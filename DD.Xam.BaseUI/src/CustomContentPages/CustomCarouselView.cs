/*
 * Builds a Xamarin.Forms carousel control as an AbsoluteLayout that holds a CarouselView, a linked
 * IndicatorView and two arrow ImageButtons, and passes the carousel and indicator settings through
 * as its own properties. ItemsSource is a bindable property that flows into the carousel through a
 * binding. When the source raises PropertyChanged, Position is clamped to the last item. Arrow
 * clicks scroll one step forward or back, and every position change, scroll request or source
 * change ends in UpdateArrowVisibility. That method posts its visibility changes to the main
 * thread.
 */
using System;
using System.Collections;
using System.ComponentModel;
using de.bravavex.vellania.dd.BaseComponents;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RENLAVO.Xam.BaseUI.CustomContentPages
{
    using CarouselView = Xamarin.Forms.CarouselView;

    public class CustomCarouselView : AbsoluteLayout
    {
        public static readonly BindableProperty ShowIndicatorProperty =
            BindableProperty.Create(nameof(ShowIndicator), typeof(bool), typeof(CustomCarouselView), true);

        public static readonly BindableProperty SelectedIndicatorColorProperty =
            BindableProperty.Create(nameof(SelectedIndicatorColor), typeof(Color), typeof(CustomCarouselView), Color.DarkGray);

        public static readonly BindableProperty UnselectedIndicatorColorProperty =
            BindableProperty.Create(nameof(UnselectedIndicatorColor), typeof(Color), typeof(CustomCarouselView), Color.LightGray);

        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CustomCarouselView), null, propertyChanged: OnItemsSourceObjectChanged);

        public static readonly BindableProperty ArrowsBackgroundColorProperty =
            BindableProperty.Create(nameof(ArrowsBackgroundColor), typeof(Color), typeof(CustomCarouselView), null);



        private float _ArrowsSize;
        private bool _ShowArrows;

        /// <summary>
        /// Hides the inherited Children and returns null, so callers cannot add views; the
        /// control's own code always adds its parts through base.Children.
        /// </summary>
        new public AbsoluteLayout.IAbsoluteList<View> Children { get { return null; } }

        private IndicatorView Indicator { get; set; }
        private CarouselView Carousel { get; set; }
        private ImageButton RightArrow { get; set; }
        private ImageButton LeftArrow { get; set; }

        public CustomCarouselView()
        {

            Carousel = new CarouselView();
            Indicator = new IndicatorView();
            // Linking the indicator to the carousel lets it follow the carousel's item count and
            // position; CountItemsSource relies on this link.
            Carousel.IndicatorView = Indicator;
            base.Children.Add(Carousel);
            base.Children.Add(Indicator);
            ArrowsBackgroundColor = Color.Black;
            RightArrow = new ImageButton
            {
                Source = "arrowRight",
                Padding = new Thickness(5),
                Opacity = 0.7
            };
            RightArrow.Clicked += (a, b) =>
            {
                // Both arrows pass the same key "CarouselClick" to Debouncer.Debounce with a 0.3
                // second interval, so their clicks share one debounce. Position + 1 is not bounded
                // here; the right arrow is hidden on the last item instead.
                Debouncer.Debounce("CarouselClick", () => Carousel.ScrollTo(Position + 1, -1, ScrollToPosition.MakeVisible, true), TimeSpan.FromSeconds(0.3));
            };

            LeftArrow = new ImageButton
            {
                Source = "arrowBack",
                Padding = new Thickness(5),
                Opacity = 0.7
            };
            LeftArrow.Clicked += (a, b) =>
            {
                Debouncer.Debounce("CarouselClick", () => Carousel.ScrollTo(Position - 1, -1, ScrollToPosition.MakeVisible, true), TimeSpan.FromSeconds(0.3));
            };
            // Must run after both arrows exist, because the setter sizes and places them. A value
            // of 2.8 gives each arrow 22.4 by 36.4 units.
            ArrowsSize = 2.8f;
            base.Children.Add(RightArrow);
            // PositionProportional makes the X and Y of the layout bounds proportions of the
            // layout, while width and height stay absolute.
            AbsoluteLayout.SetLayoutFlags(RightArrow, AbsoluteLayoutFlags.PositionProportional);
            base.Children.Add(LeftArrow);
            AbsoluteLayout.SetLayoutFlags(LeftArrow, AbsoluteLayoutFlags.PositionProportional);

            RightArrow.SetBinding(VisualElement.BackgroundColorProperty, new Binding(nameof(ArrowsBackgroundColor) ,source:this));
            LeftArrow.SetBinding(VisualElement.BackgroundColorProperty, new Binding(nameof(ArrowsBackgroundColor), source:this));

            // ShowArrows is still false at this point, so this call queues hiding of both arrows.
            UpdateArrowVisibility();

            // Fires when the binding below pushes a new ItemsSource into the carousel. It reuses
            // the clamp-and-refresh logic with null sender and arguments, which that method
            // ignores.
            Carousel.PropertyChanged += async (a, b) =>
            {
                if (b.PropertyName == nameof(Carousel.ItemsSource))
                {
                    ItemsSourceChangedAction(null, null);
                }
            };

            // Re-raises the carousel's event to this control's subscribers with the carousel as
            // sender, then refreshes the arrows for the new position.
            Carousel.PositionChanged += async (a, b) =>
            {
                PositionChanged?.Invoke(a, b);
                UpdateArrowVisibility();
            };

            Carousel.ScrollToRequested += (a, b) =>
            {
                UpdateArrowVisibility();
            };

            // This binding is the only path from the control's ItemsSource to the carousel, so it
            // also drives the PropertyChanged handler above.
            Carousel.SetBinding(CarouselView.ItemsSourceProperty, new Binding(nameof(ItemsSource), source: this));

            AbsoluteLayout.SetLayoutFlags(Carousel, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(Carousel, new Rectangle(0, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            // Indicator colours and visibility follow the control's bindable properties. Because
            // of TwoWay, changes made on the indicator are written back to them.
            Indicator.SetBinding(IndicatorView.IndicatorColorProperty, new Binding(nameof(UnselectedIndicatorColor), BindingMode.TwoWay, null, null, null, this));
            Indicator.SetBinding(IndicatorView.SelectedIndicatorColorProperty, new Binding(nameof(SelectedIndicatorColor), BindingMode.TwoWay, null, null, null, this));
            Indicator.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(ShowIndicator), BindingMode.TwoWay, null, null, null, this));

            AbsoluteLayout.SetLayoutFlags(Indicator, AbsoluteLayoutFlags.PositionProportional);
            IndicatorPosition = IndicatorPositionFlag.Bottom;

            // Replaces the carousel's default item template through the ItemTemplate pass-through.
            ItemTemplate = new TemplateSelector();
        }

        public enum IndicatorPositionFlag
        {
            Top,
            Bottom,
        }

        /// <summary>
        /// Reads the linked indicator's count instead of enumerating ItemsSource.
        /// </summary>
        public int CountItemsSource()
        {
            return Indicator.Count;
        }

        /// <summary>
        /// Write-only. The layout is applied later on the main thread. Bottom anchors a 300 by 20
        /// box at the horizontal centre of the bottom edge and lifts it 7.5 units; Top anchors it
        /// at the top edge and lowers it 7.5 units.
        /// </summary>
        public IndicatorPositionFlag IndicatorPosition
        {
            set => Device.BeginInvokeOnMainThread(() =>
            {
                var point = new Point();
                if (value == IndicatorPositionFlag.Bottom)
                {
                    point = new Point(0.5, 1);
                    Indicator.TranslationY = -7.5;
                }
                else if (value == IndicatorPositionFlag.Top)
                {
                    point = new Point(0.5, 0);
                    Indicator.TranslationY = 7.5;
                }
                AbsoluteLayout.SetLayoutBounds(Indicator, new Rectangle(point, new Size(300, 20)));
            });
        }

        public bool ShowIndicator
        {
            get => (bool) GetValue(ShowIndicatorProperty);
            set => SetValue(ShowIndicatorProperty, value);
        }

        public Color SelectedIndicatorColor
        {
            get => (Color) GetValue(SelectedIndicatorColorProperty);
            set => SetValue(SelectedIndicatorColorProperty, value);
        }

        public Color UnselectedIndicatorColor
        {
            get => (Color) GetValue(UnselectedIndicatorColorProperty);
            set => SetValue(UnselectedIndicatorColorProperty, value);
        }

        public IndicatorShape IndicatorShape
        {
            get => Indicator.IndicatorsShape;
            set => Indicator.IndicatorsShape = value;
        }

        public bool HideIndicatorOnOneItem
        {
            get => Indicator.HideSingle;
            set => Indicator.HideSingle = value;
        }

        public event EventHandler<PositionChangedEventArgs> PositionChanged;

        public DataTemplate ItemTemplate
        {
            get => Carousel.ItemTemplate;
            set => Carousel.ItemTemplate = value;
        }

        /// <summary>
        /// Reading gives the carousel's current position. Setting scrolls there without animation,
        /// unlike the animated arrow scrolls.
        /// </summary>
        public int Position
        {
            get => Carousel.Position;
            set => Carousel.ScrollTo(value, -1, ScrollToPosition.MakeVisible, false);
        }

        public bool IsSwipeEnabled
        {
            get => Carousel.IsSwipeEnabled;
            set => Carousel.IsSwipeEnabled = value;
        }

        public bool IsLoopEnabled
        {
            get => Carousel.Loop;
            set => Carousel.Loop = value;
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable) GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// Moves the PropertyChanged subscription from the old source to the new one, so only one
        /// source at a time can trigger ItemsSourceChangedAction. Sources that do not implement
        /// INotifyPropertyChanged are not observed.
        /// </summary>
        public static void OnItemsSourceObjectChanged(BindableObject sender, object oldValue, object newValue)
        {
            if (sender is CustomCarouselView customCarousel)
            {
                if (oldValue is INotifyPropertyChanged oldNotifyItemSource)
                {
                    oldNotifyItemSource.PropertyChanged -= customCarousel.ItemsSourceChangedAction;
                }

                if (newValue is INotifyPropertyChanged newNotifyItemSource)
                {
                    newNotifyItemSource.PropertyChanged += customCarousel.ItemsSourceChangedAction;
                }
            }
        }

        /// <summary>
        /// Counts the items by enumerating the carousel's source and pulls Position back to the
        /// last index if it now points past the end. For example, at position 4 of 5 items, a
        /// source that shrinks to 3 items moves Position to 2.
        /// </summary>
        private void ItemsSourceChangedAction(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            // No source means nothing to count or clamp against.
            if (Carousel.ItemsSource == null)
            {
                return;
            }

            int count = 0;
            foreach (var _ in Carousel.ItemsSource)
            {
                count++;
            }

            if (Position > count - 1)
            {
                Position = count - 1;
            }

            UpdateArrowVisibility();
        }

        public Color ArrowsBackgroundColor
        {
            get => (Color) GetValue(ArrowsBackgroundColorProperty);
            set => SetValue(ArrowsBackgroundColorProperty, value);
        }

        /// <summary>
        /// Keeps an 8:13 width-to-height ratio scaled by the value. Each arrow is re-placed with
        /// proportional X of 0 (left edge) or 1 (right edge) and Y of 0.5 (vertical centre).
        /// </summary>
        public float ArrowsSize
        {
            get => _ArrowsSize;
            set
            {
                _ArrowsSize = value;
                RightArrow.WidthRequest = 8f * value;
                RightArrow.HeightRequest = 13f * value;
                LeftArrow.WidthRequest = 8f * value;
                LeftArrow.HeightRequest = 13f * value;
                AbsoluteLayout.SetLayoutBounds(
                    LeftArrow,
                    new Rectangle(0, 0.5, LeftArrow.WidthRequest, LeftArrow.HeightRequest));
                AbsoluteLayout.SetLayoutBounds(
                    RightArrow,
                    new Rectangle(1, 0.5, RightArrow.WidthRequest, RightArrow.HeightRequest));
            }
        }

        /// <summary>
        /// Stored in a plain field rather than a bindable property, so setting it refreshes the
        /// arrows immediately.
        /// </summary>
        public bool ShowArrows
        {
            get => _ShowArrows;
            set
            {
                _ShowArrows = value;
                UpdateArrowVisibility();
            }
        }

        /// <summary>
        /// Counts the items, then shows the right arrow only while another item follows and the
        /// left arrow only past the first item. For example, with 3 items at position 2, the right
        /// arrow is hidden and the left arrow is shown.
        /// </summary>
        private void UpdateArrowVisibility()
        {
            if (ShowArrows)
            {
                // With arrows enabled but no source, the current visibility is left as it is.
                if (Carousel.ItemsSource == null)
                {
                    return;
                }

                var temp = 0;
                foreach (var _ in Carousel.ItemsSource)
                {
                    temp++;
                }

                // The count is taken on the calling thread, but Carousel.Position is read only
                // when the posted action runs on the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    RightArrow.IsVisible = Carousel.Position + 1 < temp;
                    LeftArrow.IsVisible = Carousel.Position > 0;
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    RightArrow.IsVisible = false;
                    LeftArrow.IsVisible = false;
                });
            }
        }
    }
}
