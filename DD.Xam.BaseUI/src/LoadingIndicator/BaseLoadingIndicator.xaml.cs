using BaseComponents;
using RENLAVO.Xam.BaseUI.Extension;
using de.bravavex.vellania.dd.BaseComponents;
using Rg.Plugins.Popup.Animations;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RENLAVO.Xam.BaseUI.LoadingIndicator
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseLoadingIndicator : Rg.Plugins.Popup.Pages.PopupPage
    {
        private readonly Page currentPage;
        private readonly int timeoutSeconds;
        private readonly int delayShowMillis;

        public static readonly BindableProperty ActivityIndicatorColorProperty = BindableProperty.Create(
            "ActivityIndicatorColor", typeof(Color), typeof(TimeoutActivityIndicator), Color.White, BindingMode.TwoWay);

        public static readonly BindableProperty ActivityIndicatorBackgroundColorProperty = BindableProperty.Create(
            "ActivityIndicatorBackgroundColor", typeof(Color), typeof(TimeoutActivityIndicator), Color.FromHex("#CC000000"), BindingMode.TwoWay);


        /// <param name="inputTransparent">
        ///     Passing true in this parameter, means, that elements behind this pop up can react on touch events, 
        ///     like button presses. So you can show this pop up without the need to set the IsEnabled property 
        ///     to false.
        /// </param>
        /// <param name="delayShowMillis">
        ///     ShowAsync shows the indicator only after this many milliseconds, and not at all when the
        ///     page is no longer busy by then, so short work does not flash it.
        /// </param>
        /// <param name="blockInputWhenVisible">
        ///     true keeps elements behind the indicator from being touched while it shows (the opposite
        ///     of inputTransparent).
        /// </param>
        public BaseLoadingIndicator(Page currentPage, int timeoutSeconds = 0, bool inputTransparent = true,
            int delayShowMillis = 0, bool blockInputWhenVisible = false)
        {
            this.InitializeComponent();
            this.timeoutSeconds = timeoutSeconds;
            this.currentPage = currentPage;
            this.BindingContext = currentPage;

            currentPage.PropertyChanged += async (sender, e) => await this.HandlePropertyChangedAsync(e).ConfigureAwait(true);
            currentPage.Disappearing += async (sender, e) => await this.RemovePageFromStackAsync().ConfigureAwait(true);
            // Overrides the InputTransparent value set in the XAML.
            this.InputTransparent = inputTransparent && !blockInputWhenVisible;
            this.delayShowMillis = delayShowMillis;
            this.Indicator.BindingContext = this;
            this.LoadingIndicatorView.BindingContext = this;
        }

        public Color ActivityIndicatorColor
        {
            get => (Color)GetValue(ActivityIndicatorColorProperty);
            set => SetValue(ActivityIndicatorColorProperty, value);
        }

        public Color ActivityIndicatorBackgroundColor
        {
            get => (Color)GetValue(ActivityIndicatorBackgroundColorProperty);
            set => SetValue(ActivityIndicatorBackgroundColorProperty, value);
        }

        /// <summary>
        ///     Shows the loading indicator and prevents access of the current page.
        /// </summary>
        public async Task ShowAsync()
        {
            if (this.delayShowMillis > 0)
            {
                await Task.Delay(this.delayShowMillis).ConfigureAwait(true);
                if (!this.currentPage.IsBusy)
                {
                    return;
                }
            }
            await this.Navigation.PushPopupAsync(this).ConfigureAwait(true);
        }
        
        private async Task HandlePropertyChangedAsync(PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsBusy")
            {
                if (this.currentPage.IsBusy)
                {
                    // The page is disabled only when IsBusy turns true, not when the popup is
                    // shown.
                    this.currentPage.IsEnabled = false;
                }
                else
                {
                    await this.RemovePageFromStackAsync().ConfigureAwait(true);
                }
            }
        }
        
        private async Task RemovePageFromStackAsync()
        {
            try
            {
                // Removal can be asked for more than once, from IsBusy turning false, from
                // Disappearing and from the timeout. A failure here is logged and not rethrown.
                await this.Navigation.RemovePopupPageAsync(this).ConfigureAwait(true);
            }
            catch (Exception e)
            {
                Logger.Error("[BaseLoadingIndicator] exception on removing page: " + e.Message, e);
            }
            // Runs even when removal throws, so the page is re-enabled whether or not the popup
            // could be removed.
            this.currentPage.IsEnabled = true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            if(Xamarin.Forms.Device.Idiom == TargetIdiom.Phone)
            {
                // The frame is centred horizontally and its top edge sits at the page's vertical
                // centre. For a page 400 wide, Center.X is 200, so the 100-wide frame spans 150 to
                // 250.
                AbsoluteLayout.SetLayoutBounds(this.LoadingIndicatorView, new Rectangle(
                    this.currentPage.Bounds.Center.X - 50,
                    this.currentPage.Bounds.Center.Y,
                    100, 100));
            }
            else
            {
                AbsoluteLayout.SetLayoutBounds(this.LoadingIndicatorView, new Rectangle(
                    this.currentPage.Bounds.Center.X - 100,
                    this.currentPage.Bounds.Center.Y,
                    200, 200));
            }

            // With a non-null page and a timeout of zero, no timer starts. The popup then stays
            // until IsBusy turns false or the page disappears.
            if (this.currentPage == null || this.timeoutSeconds != 0)
            {
                this.HideLoadingIndicatorAsync().RunDetached();
            }
        }

        private async Task HideLoadingIndicatorAsync()
        {
            // The timeout is given in seconds, so 5 waits 5000 ms. A negative timeout makes
            // Task.Delay throw.
            await Task.Delay(this.timeoutSeconds*1000).ConfigureAwait(true);
            await this.RemovePageFromStackAsync().ConfigureAwait(true);
        }
    }
}
