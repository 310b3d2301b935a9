/*
 * Entry subclass with preset styling and bindable properties for validator behaviors, font,
 * alignment, border, placeholder color and maximum length. The constructor reads colors from
 * application resources, so the keys it reads must exist when an instance is created. Focus
 * changes are broadcast through MessagingCenter under "EntryFocusChanged", and ExtendedTabbedPage
 * uses them to set its IsHidden flag. Swipe notifications come in through OnLeftSwipe and
 * OnRightSwipe and are passed on to the LeftSwipe and RightSwipe handlers.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.Renderer.CustomEntry
{
    public class BorderlessEntry : Entry
    {
        /// <summary>
        /// These are plain public delegate fields rather than events, so any holder can assign or
        /// invoke them directly; OnLeftSwipe and OnRightSwipe raise them.
        /// </summary>
        public EventHandler LeftSwipe;
        public EventHandler RightSwipe;
        public BorderlessEntry()
        {
            FontSize = 17;
            // Overrides the HasBorderProperty default of true, so every new instance starts
            // without a border.
            HasBorder = false;
            TextColor = (Color)Application.Current.Resources["ddTextColor1"];
            // Device.OnPlatform takes its values in iOS, Android, Windows order: SF UI Text on
            // iOS, Roboto on Android and the Frutiger font file on the third platform.
            FontFamily = Device.OnPlatform("SF UI Text", "Roboto", "FrutigerLTStd-Light.otf#Frutiger LT Std");
            PlaceholderColor = (Color)Application.Current.Resources["ddEntryPlaceholderTextColor"];
            VerticalOptions = LayoutOptions.Center;
            Margin = new Thickness(0);
            // Same order: 28 on iOS, 38 on Android and 28 on the third platform.
            HeightRequest = Device.OnPlatform<int>(
                28,
                38,
                28);
        }

        /// <summary>
        /// The default is one validator instance created when the class is initialised, and as a
        /// bindable property default it is shared by every BorderlessEntry that does not set its
        /// own. Storing a behavior here does not attach it, because nothing in this class adds it
        /// to Behaviors.
        /// </summary>
        public static readonly BindableProperty EmailBehaviorProperty = BindableProperty.Create(
            nameof(EmailBehavior),
            typeof(Behavior),
            typeof(BorderlessEntry),
            new EmailValidator(), BindingMode.OneWay);
        /// <summary>
        /// The default is NumberValidator, which accepts any text that parses as a double rather
        /// than checking a telephone pattern.
        /// </summary>
        public static readonly BindableProperty NumberBehaviorProperty = BindableProperty.Create(
            nameof(NumberBehavior),
            typeof(Behavior),
            typeof(BorderlessEntry),
            new NumberValidator(), BindingMode.OneWay);

        public static readonly BindableProperty NameBehaviorProperty = BindableProperty.Create(
            nameof(NameBehavior),
            typeof(Behavior),
            typeof(BorderlessEntry),
            new NameValidator(), BindingMode.OneWay);

        public static readonly BindableProperty FontProperty = BindableProperty.Create(
            nameof(Font),
            typeof(Font),
            typeof(BorderlessEntry),
            default(Font), BindingMode.OneWay);

        public static readonly BindableProperty XAlignProperty = BindableProperty.Create(
            nameof(XAlign),
            typeof(TextAlignment),
            typeof(BorderlessEntry),
            TextAlignment.Start, BindingMode.OneWay);

        public static readonly BindableProperty HasBorderProperty = BindableProperty.Create(
           nameof(HasBorder),
           typeof(bool),
           typeof(BorderlessEntry),
           true, BindingMode.OneWay);

        public static readonly BindableProperty PlaceholderTextColorProperty = BindableProperty.Create(
           nameof(PlaceholderTextColor),
           typeof(Color),
           typeof(BorderlessEntry),
           Color.Default, BindingMode.OneWay);

        /// <summary>
        /// int.MaxValue means there is no practical limit until a caller sets a smaller value.
        /// </summary>
        public static readonly BindableProperty MaxLengthProperty = BindableProperty.Create(
            nameof(MaxLength),
            typeof(int),
            typeof(BorderlessEntry),
            int.MaxValue, BindingMode.OneWay);

        /// <summary>
        /// Email Validator
        /// </summary>
        public Behavior EmailBehavior
        {
            get { return (Behavior)GetValue(EmailBehaviorProperty); }
            set { SetValue(EmailBehaviorProperty, value); }
        }

        /// <summary>
        /// Telephone number validator
        /// </summary>
        public Behavior NumberBehavior
        {
            get { return (Behavior)GetValue(NumberBehaviorProperty); }
            set { SetValue(NumberBehaviorProperty, value); }
        }

        /// <summary>
        /// Name validator
        /// </summary>
        public Behavior NameBehavior
        {
            get { return (Behavior)GetValue(NameBehaviorProperty); }
            set { SetValue(NameBehaviorProperty, value); }
        }

        /// <summary>
        /// Maximum characters allowed in the entry
        /// </summary>
        public int MaxLength
        {
            get
            {
                return (int)GetValue(MaxLengthProperty);
            }
            set
            {
                SetValue(MaxLengthProperty, value);
            }
        }

        /// <summary>
        /// Font attribute for entry
        /// </summary>
        public Font Font
        {
            get
            {
                return (Font)GetValue(FontProperty);
            }
            set
            {
                SetValue(FontProperty, value);
            }
        }

        /// <summary>
        /// Alignment of the text inside the text box
        /// </summary>
        public TextAlignment XAlign
        {
            get
            {
                return (TextAlignment)GetValue(XAlignProperty);
            }
            set
            {
                SetValue(XAlignProperty, value);
            }
        }

        /// <summary>
        /// Shows border of the TEXT box is enabled
        /// </summary>
        public bool HasBorder
        {
            get { return (bool)GetValue(HasBorderProperty); }
            set { SetValue(HasBorderProperty, value); }
        }
        /// <summary>
        /// Display color of Place Holder Attribute
        /// </summary>
        public Color PlaceholderTextColor
        {
            get { return (Color)GetValue(PlaceholderTextColorProperty); }
            set { SetValue(PlaceholderTextColorProperty, value); }
        }

        /// <summary>
        /// The sender argument is ignored, and handlers always receive this entry as sender.
        /// </summary>
        internal void OnLeftSwipe(object sender, EventArgs e)
        {
            if (this.LeftSwipe != null)
                this.LeftSwipe(this, e);
        }

        internal void OnRightSwipe(object sender, EventArgs e)
        {
            if (this.RightSwipe != null)
                this.RightSwipe(this, e);
        }

        /// <summary>
        /// For entry try to give info about it is focused or not focused
        /// </summary>
        /// <param name="propertyName"></param>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Every IsFocused change publishes the new focus state with this entry as sender. Any
            // subscriber for BorderlessEntry and bool under this message name receives it; for
            // example, ExtendedTabbedPage hides its tabs on true.
            if (propertyName == IsFocusedProperty.PropertyName)
            {
                MessagingCenter.Send(this, "EntryFocusChanged", IsFocused);
            }

        }
    }
}
