/*
 * Gives derived modal pages a popup frame that holds a child view under a title bar with left,
 * middle and right buttons, and pushes or pops itself through the Rg.Plugins.Popup navigation
 * extensions. The constructor sets frame corners and padding by platform and idiom, then makes the
 * page the binding context of the named frame, title and button elements, so their colors, font
 * and nav-bar visibility come from the page's bindable properties. On tablets and desktops, size
 * changes and keyboard-state calls recompute the outer frame margin from the main page size and
 * the current orientation, sharing the padding fields and the keyboard flag. ModalPageAnimation
 * slides the content in and out from an offset while the background fades.
 */
using RENLAVO.Xam.BaseUI.Extension;
using de.bravavex.vellania.dd.BaseComponents;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RENLAVO.Xam.BaseUI.BaseModal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseModalPage : PopupPage
    {
        /// <summary>
        /// Side and top/bottom margins in device-independent units, written by
        /// CalculateMarginBasedOnScreenDimensions and read right after by
        /// ModifyMarginBasedOnDeviceOrientation; they keep their last values when the orientation
        /// is neither portrait nor landscape.
        /// </summary>
        private double _leftRightPadding, _topBottomPadding;
        /// <summary>
        /// Orientation seen by the last margin update; it only steers the switch in
        /// ModifyMarginBasedOnDeviceOrientation.
        /// </summary>
        private DeviceOrientations currentOrientation;
        /// <summary>
        /// Changed only through SetKeyboardVisibleState; while true, the frame gets no top or
        /// bottom margin, which leaves more height for the content while the keyboard is open.
        /// </summary>
        private bool isKeyboardVisible = false;

        #region Constant Properties
        /// <summary>
        /// The named elements can bind to these properties because the constructor makes the page
        /// their binding context; the title bar color defaults to a fixed hex value and the other
        /// colors to white.
        /// </summary>
        public static readonly BindableProperty NavigationBarColorProperty =
           BindableProperty.Create(propertyName: "NavigationBarColor",
               returnType: typeof(Color),
               declaringType: typeof(BaseModalPage),
               defaultValue: Color.FromHex("#1F82C0"));

        public static readonly BindableProperty NavigationBarTextColorProperty =
           BindableProperty.Create(propertyName: "NavigationBarTextColor",
               returnType: typeof(Color),
               declaringType: typeof(BaseModalPage),
               defaultValue: Color.White);

        public static readonly BindableProperty NavigationBarRightButtonTextColorProperty =
          BindableProperty.Create(propertyName: "NavigationBarRightButtonTextColor",
              returnType: typeof(Color),
              declaringType: typeof(BaseModalPage),
              defaultValue: Color.White);

        public static readonly BindableProperty NavigationBarLeftButtonTextColorProperty =
                 BindableProperty.Create(propertyName: "NavigationBarLeftButtonTextColor",
                     returnType: typeof(Color),
                     declaringType: typeof(BaseModalPage),
                     defaultValue: Color.White);

        public static readonly BindableProperty ContentBackgroundColorProperty =
         BindableProperty.Create(propertyName: "ContentBackgroundColor",
             returnType: typeof(Color),
             declaringType: typeof(BaseModalPage),
             defaultValue: Color.White);

        /// <summary>
        /// With a null default, no font family is supplied until a page sets one.
        /// </summary>
        public static readonly BindableProperty TextFontFamilyProperty =
         BindableProperty.Create(propertyName: "TextFontFamily",
             returnType: typeof(string),
             declaringType: typeof(BaseModalPage),
             defaultValue: null);

        public static readonly BindableProperty ShowNavBarProperty =
         BindableProperty.Create(propertyName: "ShowNavBar",
             returnType: typeof(bool),
             declaringType: typeof(BaseModalPage),
             defaultValue: true);
        #endregion Constant Properties

        #region Public Properties
        /// <summary>
        /// Each wrapper here only reads or writes its bindable property, so a value set in code,
        /// XAML or a style raises the same change notification that the bindings depend on.
        /// </summary>
        public Color NavigationBarColor
        {
            get
            {
                return (Color)GetValue(NavigationBarColorProperty);
            }
            set
            {
                SetValue(NavigationBarColorProperty, value);
            }
        }

        public Color NavigationBarTextColor
        {
            get
            {
                return (Color)GetValue(NavigationBarTextColorProperty);
            }
            set
            {
                SetValue(NavigationBarTextColorProperty, value);
            }
        }

        public Color NavigationBarRightButtonTextColor
        {
            get
            {
                return (Color)GetValue(NavigationBarRightButtonTextColorProperty);
            }
            set
            {
                SetValue(NavigationBarRightButtonTextColorProperty, value);
            }
        }

        public Color NavigationBarLeftButtonTextColor
        {
            get
            {
                return (Color)GetValue(NavigationBarLeftButtonTextColorProperty);
            }
            set
            {
                SetValue(NavigationBarLeftButtonTextColorProperty, value);
            }
        }

        public Color ContentBackgroundColor
        {
            get
            {
                return (Color)GetValue(ContentBackgroundColorProperty);
            }
            set
            {
                SetValue(ContentBackgroundColorProperty, value);
            }
        }

        public string TextFontFamily
        {
            get
            {
                return (string)GetValue(TextFontFamilyProperty);
            }
            set
            {
                SetValue(TextFontFamilyProperty, value);
            }
        }

        public bool ShowNavBar
        {
            get
            {
                return (bool)GetValue(ShowNavBarProperty);
            }
            set
            {
                SetValue(ShowNavBarProperty, value);
            }
        }

        #endregion Public Properties

        #region Constructor & LifeCycle events
        /// <summary>
        /// Title bar layouts for SetTitleBarContents; each EnumMember value is the member's own
        /// name, so serialized forms match the identifiers. The four-string overload has no branch
        /// for the Information values, and the overload with a middle button tests only for
        /// InformationThreeButtons.
        /// </summary>
        public enum ModalType
        {
            [EnumMember(Value = nameof(TitleWithRightTextButton))]
            TitleWithRightTextButton,

            [EnumMember(Value = nameof(TitleWithBothButtons))]
            TitleWithBothButtons,

            [EnumMember(Value = nameof(TitleWithRightCloseButton))]
            TitleWithRightCloseButton,

            [EnumMember(Value = nameof(TitleWithLeftBackButtonImage))]
            TitleWithLeftBackButtonImage,

            [EnumMember(Value = nameof(TitleWithLeftBackButtonAndRightCloseButton))]
            TitleWithLeftBackButtonAndRightCloseButton,

            [EnumMember(Value = nameof(OnlyTitle))]
            OnlyTitle,

            [EnumMember(Value = nameof(Other))]
            Other,

            [EnumMember(Value = nameof(InformationOneButton))]
            InformationOneButton,

            [EnumMember(Value = nameof(InformationTwoButtons))]
            InformationTwoButtons,

            [EnumMember(Value = nameof(InformationThreeButtons))]
            InformationThreeButtons,
        }

        /// <summary>
        /// Frame configuration must follow InitializeComponent because it writes to the named
        /// frames, which exist only after the XAML is loaded. Each listed element then binds
        /// against the page itself, so its bindings resolve against the page's bindable properties
        /// and not against whatever binding context the page is given.
        /// </summary>
        public BaseModalPage()
        {
            InitializeComponent();
            SetModalFrameConfiguration();
            BaseFrameContainer.BindingContext = this;
            FrameContent.BindingContext = this;
            ChildContentContainer.BindingContext = this;
            TitleBarFrame.BindingContext = this;
            TitleBarContainer.BindingContext = this;
            NavBarLabel.BindingContext = this;
            LeftButton.BindingContext = this;
            RightButton.BindingContext = this;
            MiddleButton.BindingContext = this;
        }
        #endregion

        #region LifeCycle Events
        /// <summary>
        /// Appearing and disappearing only log the page's ToString, so pushes and dismissals can be
        /// traced in the log.
        /// </summary>
        protected override void OnAppearing()
        {
            Logger.AlwaysInfo("[ModalPage:" + this.ToString() + "] is pushed");
        }

        protected override void OnDisappearing()
        {
            Logger.AlwaysInfo("[ModalPage:" + this.ToString() + "] is dismissed");
        }

        /// <summary>
        /// The base layout pass and the margin update are both queued to the main thread, and the
        /// margin update is queued a second time so it runs after the base pass. The try only
        /// covers the queuing, not the queued work itself.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    base.OnSizeAllocated(width, height);
                    if (Device.Idiom == TargetIdiom.Tablet || Device.Idiom == TargetIdiom.Desktop)
                    {
                        Device.BeginInvokeOnMainThread(ModifyMarginBasedOnDeviceOrientation);
                    }
                });
            }
            catch (Exception e)
            {
                Logger.Error("OnSizeAllocated Exception:" + e.Message, e);
            }
        }

        /// <summary>
        /// Called from outside the page when the keyboard opens or closes; on tablets and desktops
        /// the margin is recomputed at once on the calling thread, which drops or restores the top
        /// and bottom margin.
        /// </summary>
        public void SetKeyboardVisibleState(bool isKBVisible)
        {
            isKeyboardVisible = isKBVisible;
            if (Device.Idiom == TargetIdiom.Tablet || Device.Idiom == TargetIdiom.Desktop)
            {
                ModifyMarginBasedOnDeviceOrientation();
            }
        }
        #endregion

        #region Modal Configuration Settings

        /// <summary>
        /// Phones on every handled platform get square, unpadded frames. Android and UWP large
        /// screens round only the outer frame, by 10. iOS tablets and UWP tablets or desktops get
        /// 10 units of bottom padding inside the content frame. Any other platform and idiom
        /// combination keeps its existing values.
        /// </summary>
        public void SetModalFrameConfiguration()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                if (Device.Idiom == TargetIdiom.Tablet)
                {
                    FrameContent.Padding = new Thickness(0, 0, 0, 10);
                }
                else if (Device.Idiom == TargetIdiom.Phone)
                {
                    BaseFrameContainer.CornerRadius = 0;
                    FrameContent.CornerRadius = 0;
                    FrameContent.Padding = new Thickness(0);
                }
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                if (Device.Idiom == TargetIdiom.Tablet)
                {
                    BaseFrameContainer.CornerRadius = 10;
                    FrameContent.CornerRadius = 0;
                    FrameContent.Padding = new Thickness(0);
                }
                else if (Device.Idiom == TargetIdiom.Phone)
                {
                    BaseFrameContainer.CornerRadius = 0;
                    FrameContent.CornerRadius = 0;
                    FrameContent.Padding = new Thickness(0);
                }
            }
            else if (Device.RuntimePlatform == Device.UWP)
            {
                if (Device.Idiom == TargetIdiom.Tablet || Device.Idiom == TargetIdiom.Desktop)
                {
                    BaseFrameContainer.CornerRadius = 10;
                    FrameContent.CornerRadius = 0;
                    FrameContent.Padding = new Thickness(0, 0, 0, 10);
                }
                else if (Device.Idiom == TargetIdiom.Phone)
                {
                    BaseFrameContainer.CornerRadius = 0;
                    FrameContent.CornerRadius = 0;
                    FrameContent.Padding = new Thickness(0);
                }
            }
        }

        /// <summary>
        /// Recomputes the padding fields first, then applies them as the outer frame margin: the
        /// sides get _leftRightPadding, and top and bottom get _topBottomPadding, or 0 while the
        /// keyboard is visible. Both orientations build the margin the same way, and only the
        /// percentages differ. Any other orientation leaves the margin unchanged, and on a phone a
        /// direct call only updates the padding fields.
        /// </summary>
        public void ModifyMarginBasedOnDeviceOrientation()
        {
            CalculateMarginBasedOnScreenDimensions();
            currentOrientation = DetectDeviceOrientationService.GetOrientation();
            if (Device.Idiom == TargetIdiom.Tablet || Device.Idiom == TargetIdiom.Desktop)
            {
                switch (currentOrientation)
                {
                    case DeviceOrientations.Landscape:
                        // For a 1200×800 landscape main page this gives 240 left and right and 80
                        // top and bottom, or 240 and 0 with the keyboard up.
                        BaseFrameContainer.Margin = isKeyboardVisible ? new Thickness(_leftRightPadding, 0) : new Thickness(_leftRightPadding, _topBottomPadding);
                        break;
                    case DeviceOrientations.Portrait:
                        BaseFrameContainer.Margin = isKeyboardVisible ? new Thickness(_leftRightPadding, 0) : new Thickness(_leftRightPadding, _topBottomPadding);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The main page's size stands in for the screen, so the margins follow the app window and
        /// not this popup. Portrait takes 15% of the width and 10% of the height, and landscape
        /// takes 20% and 10%: an 800×1200 portrait page gives 120 for the sides and 120 for top and
        /// bottom. Any other orientation leaves the fields as they were.
        /// </summary>
        public void CalculateMarginBasedOnScreenDimensions()
        {
            double screenHeight = Application.Current.MainPage.Height;
            double screenWidth = Application.Current.MainPage.Width;
            // This local queries the orientation again and does not change the currentOrientation
            // field.
            DeviceOrientations currentOrientation = DetectDeviceOrientationService.GetOrientation();
            if (currentOrientation == DeviceOrientations.Portrait)
            {
                double horizontalMarginInPercentage = 15;
                double verticalMarginInPercentage = 10;
                _leftRightPadding = (screenWidth * horizontalMarginInPercentage) / 100;
                _topBottomPadding = (screenHeight * verticalMarginInPercentage) / 100;
            }
            else if (currentOrientation == DeviceOrientations.Landscape)
            {
                double horizontalMarginInPercentage = 20;
                double verticalMarginInPercentage = 10;
                _leftRightPadding = (screenWidth * horizontalMarginInPercentage) / 100;
                _topBottomPadding = (screenHeight * verticalMarginInPercentage) / 100;
            }
        }

        /// <summary>
        /// The shorter overloads fill the missing button texts with empty strings. C# prefers a
        /// candidate that needs no default arguments, so calls with two, three or four arguments
        /// bind to these overloads, and the overload with the middle button is reached only with
        /// all five arguments or with named arguments.
        /// </summary>
        protected void SetTitleBarContents(ModalType modalType, string titleLabel)
        {
            SetTitleBarContents(modalType, titleLabel, "", "");
        }

        protected void SetTitleBarContents(ModalType modalType, string titleLabel, string txtRightBtn)
        {
            SetTitleBarContents(modalType, titleLabel, txtRightBtn, "");
        }

        /// <summary>
        /// Only the branch for the chosen layout writes to the bar. Other changes the title alone,
        /// and the Information values match no branch, so in those cases the buttons keep their
        /// earlier texts. The close-button layouts give the right button a larger bold font that no
        /// other branch resets, so that font stays after a switch to another layout.
        /// </summary>
        protected void SetTitleBarContents(ModalType modalType, string titleLabel, string txtRightBtn, string txtLeftBtn)
        {
            if (modalType == ModalType.TitleWithRightTextButton)
            {
                NavBarLabel.Text = titleLabel;
                RightButton.Text = txtRightBtn;
                LeftButton.Text = "";
            }
            else if (modalType == ModalType.TitleWithBothButtons)
            {
                NavBarLabel.Text = titleLabel;
                RightButton.Text = txtRightBtn;
                LeftButton.Text = txtLeftBtn;
            }
            else if (modalType == ModalType.TitleWithRightCloseButton)
            {
                NavBarLabel.Text = titleLabel;
                RightButton.Text = "X";
                RightButton.FontSize = 25;
                RightButton.FontAttributes = FontAttributes.Bold;
                LeftButton.Text = "";
            }
            else if (modalType == ModalType.OnlyTitle)
            {
                NavBarLabel.Text = titleLabel;
                RightButton.Text = "";
                LeftButton.Text = "";
            }
            else if (modalType == ModalType.TitleWithLeftBackButtonImage)
            {
                NavBarLabel.Text = titleLabel;
                RightButton.Text = "";
                // The left button gets a fixed text label here.
                LeftButton.Text = "Zurück";
            }
            else if (modalType == ModalType.TitleWithLeftBackButtonAndRightCloseButton)
            {
                NavBarLabel.Text = titleLabel;
                RightButton.Text = "X";
                RightButton.FontSize = 25;
                RightButton.FontAttributes = FontAttributes.Bold;
                LeftButton.Text = "Zurück";
            }
            else if (modalType == ModalType.Other)
            {
                NavBarLabel.Text = titleLabel;
            }
        }

        /// <summary>
        /// The information modes: the left and right texts fill the outer buttons, and only
        /// InformationThreeButtons shows the middle button between them, in the title's place.
        /// </summary>
        protected void SetTitleBarContents(ModalType titleBarContents, string leftButtonTitle = "", string middleButtonTitle = "", string rightButtonTitle = "", string titleLabel = "")
        {
            // Unlike the other overloads this one writes every text, so unused buttons get empty
            // strings; its argument order is left, middle, right, then title.
            NavBarLabel.Text = titleLabel;
            LeftButton.Text = leftButtonTitle;
            MiddleButton.Text = middleButtonTitle;
            RightButton.Text = rightButtonTitle;
            MiddleBtnContainer.IsVisible = titleBarContents == ModalType.InformationThreeButtons;
        }

        /// <summary>
        /// Disables both the button and its container so neither takes taps, and dims a disabled
        /// button to half opacity. Both defaults are true, so a call with no arguments re-enables
        /// the bar; the middle button is not touched.
        /// </summary>
        public void SetTitleBarButtonState(bool isLeftButtonEnabled = true, bool isRightButtonEnabled = true)
        {
            RightButton.IsEnabled = isRightButtonEnabled;
            RightBtnContainer.IsEnabled = isRightButtonEnabled;
            RightButton.Opacity = isRightButtonEnabled ? 1 : 0.5;
            LeftButton.IsEnabled = isLeftButtonEnabled;
            LeftBtnContainer.IsEnabled = isLeftButtonEnabled;
            LeftButton.Opacity = isLeftButtonEnabled ? 1 : 0.5;
        }

        /// <summary>
        /// These handlers only log; a derived page can override them to react, and calling the base
        /// keeps the log line.
        /// </summary>
        protected virtual void OnRightButtonTap(object sender, EventArgs args)
        {
            Logger.Debug("[Base Modal] Right Button clicked!");
        }

        protected virtual void OnLeftButtonTap(object sender, EventArgs e)
        {
            Logger.Debug("[Base Modal] Left Button clicked!");
        }

        protected virtual void OnMiddleButtonTap(object sender, EventArgs e)
        {
            Logger.Debug("[Base Modal] Middle Button clicked!");
        }

        /// <summary>
        /// Setting this replaces only the view in the content container, and the frame and title
        /// bar stay in place.
        /// </summary>
        public View ChildContent
        {
            get { return ChildContentContainer.Content; }
            set { ChildContentContainer.Content = value; }
        }

        /// <summary>
        /// Nothing follows the await, so ConfigureAwait(false) only skips the return to the
        /// captured context; a caller's own await still resumes on the caller's context.
        /// </summary>
        public async Task PushModalPopUpViewAsync(bool animate = true)
        {
            await Navigation.PushPopupAsync(this, animate).ConfigureAwait(false);
        }

        /// <summary>
        /// Pops the topmost popup on the stack, which may be a different page from this one.
        /// </summary>
        public async Task PopModalPopUpViewAsync(bool animate = true)
        {
            await Navigation.PopPopupAsync(animate).ConfigureAwait(false);
        }

        /// <summary>
        /// Unlike the push and the single pop, this checks Navigation for null first, and then
        /// closes every popup, not only this page.
        /// </summary>
        public async Task PopAllModalPopUpViewsAsync(bool animate = true)
        {
            if (Navigation != null)
            {
                await Navigation.PopAllPopupAsync(animate).ConfigureAwait(false);
            }
        }
        #endregion Modal Configuration Settings
    }

    #region BaseModal Animation
    public class ModalPageAnimation : Rg.Plugins.Popup.Animations.Base.FadeBackgroundAnimation
    {
        /// <summary>
        /// Resting TranslationY of the content, captured in Preparing and again at the start of
        /// Disappearing. It is the end point of the slide in and is restored in Disposing, and it
        /// is shared across every call on this instance.
        /// </summary>
        private double _defaultTranslationY;

        public ModalPageAnimation()
        {
            // Both directions run 300 milliseconds, decelerating on the way in and accelerating on
            // the way out.
            DurationIn = DurationOut = 300;
            EasingIn = Easing.CubicOut;
            EasingOut = Easing.CubicIn;
        }

        /// <summary>
        /// Relies on Preparing running before Appearing, which makes the recorded resting position
        /// ready; the page stays hidden until Appearing has moved the content to its start offset.
        /// </summary>
        public override void Preparing(View content, PopupPage page)
        {
            base.Preparing(content, page);
            page.IsVisible = false;
            if (content == null) return;
            _defaultTranslationY = content.TranslationY;
        }

        /// <summary>
        /// Undoes Preparing after the popup closes: the page is visible again and the content goes
        /// back to its recorded position, ready for the next showing.
        /// </summary>
        public override void Disposing(View content, PopupPage page)
        {
            base.Disposing(content, page);
            page.IsVisible = true;
            if (content == null) return;
            content.TranslationY = _defaultTranslationY;
        }

        /// <summary>
        /// Starts the base background fade and the content slide together and waits for both. The
        /// content jumps to the offset from GetTopOffset and slides back to its recorded resting Y,
        /// and the page is made visible only after that jump; with null content only the fade runs.
        /// </summary>
        public override async Task Appearing(View content, PopupPage page)
        {
            var taskList = new List<Task>();
            taskList.Add(base.Appearing(content, page));
            if (content != null)
            {
                var topOffset = GetTopOffset(content, page);
                content.TranslationY = topOffset;
                taskList.Add(content.TranslateTo(content.TranslationX, _defaultTranslationY, DurationIn, EasingIn));
            }
            page.IsVisible = true;
            await Task.WhenAll(taskList).ConfigureAwait(false);
        }

        /// <summary>
        /// Records the resting Y again before moving, so a position changed while the popup is
        /// shown is what Disposing restores; the content then slides to the top offset alongside
        /// the base fade-out.
        /// </summary>
        public override async Task Disappearing(View content, PopupPage page)
        {
            var taskList = new List<Task>();
            taskList.Add(base.Disappearing(content, page));
            if (content != null)
            {
                _defaultTranslationY = content.TranslationY;
                var topOffset = GetTopOffset(content, page);
                taskList.Add(content.TranslateTo(content.TranslationX, topOffset, DurationOut, EasingOut));
            }
            await Task.WhenAll(taskList).ConfigureAwait(false);
        }
    }
    #endregion BaseModal Animation
}
