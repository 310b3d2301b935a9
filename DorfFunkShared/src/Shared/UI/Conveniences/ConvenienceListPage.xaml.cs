/*
 * Shows the conveniences from IConvenienceService as a name-sorted list with pull-to-refresh. The
 * page listens to the service's change event while visible, and every change reloads the list on
 * the main thread. On appearing it either starts a service refresh (online with an empty list) or
 * loads what the service already holds. Tapping an entry sends an open message for that
 * convenience and clears the selection.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BaseComponents;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using de.bravavex.vellania.dd.SharedComponents.Util;
using DorfFunkShared.Services.Convenience;
using DorfFunkShared.Services.Convenience.Model;
using DorfFunkShared.Shared.UI.PostDetail;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CallerMemberNameAttribute = System.Runtime.CompilerServices.CallerMemberNameAttribute;

namespace DorfFunkShared.Shared.UI.Conveniences
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class ConvenienceListPage : BaseContentPage
	{
		private readonly ConvenienceListPageViewModel viewModel;
        private readonly IConvenienceService _convenienceService;
        /// <summary>
        /// Computed once in the constructor and passed to every row view model built later.
        /// </summary>
        private int itemImageHeight;

		public ConvenienceListPage(bool hasBackButton = false)
		{
			InitializeComponent ();
            // Example: a main page 400 wide gives (400 - 10 - 8) / 2 = 191. This needs
            // Application.Current.MainPage to exist here.
            itemImageHeight = CalculateItemImageHeight();

            NavigationPage.SetHasNavigationBar(this, false);
            CustomNavBar.HasBackButton = hasBackButton;

            BindingContext = viewModel = new ConvenienceListPageViewModel();

            ConvenienceRefreshView.Command = RefreshCommand;

            _convenienceService = IoC.Resolve<IConvenienceService>(true);
            _convenienceService.OnConveniencesChanged += OnConveniencesChanged;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
            // Removing before adding keeps the handler attached once, since the constructor has
            // already subscribed before the first OnAppearing.
            _convenienceService.OnConveniencesChanged -= OnConveniencesChanged;
            _convenienceService.OnConveniencesChanged += OnConveniencesChanged;

            // On the refresh path the page does not load the list itself; it relies on
            // OnConveniencesChanged to fill it.
            if (CrossConnectivity.Current.IsConnected && viewModel.ConvenienceList.Count == 0)
            {
                _convenienceService.RefreshConveniencesAsync().RunDetached();
            }
            else
            {
                LoadConveniencesAsync().RunDetached();
            }            

            Device.BeginInvokeOnMainThread(()
				=> ConvenienceRefreshView.IsRefreshing = false);
		}

        protected override void OnDisappearing()
        {
            // Unsubscribing stops a hidden page from rebuilding its list on service changes.
            _convenienceService.OnConveniencesChanged -= OnConveniencesChanged;
            base.OnDisappearing();
        }

        /// <summary>
        /// Being async void, any exception from the load is not caught here.
        /// </summary>
        private async void OnConveniencesChanged(object sender, ConveniencesChangedEventArgs e)
        {
            await LoadConveniencesAsync().ConfigureAwait(false);
        }

        private void BackButton_Tapped(object sender, EventArgs e)
        {
            SafeRemovePage();
        }

        /// <summary>
        /// CallerMemberName tags the log entry with the calling member, e.g. BackButton_Tapped; a
        /// failed pop is only logged, not rethrown.
        /// </summary>
        private void SafeRemovePage([CallerMemberName] string callerName = "")
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await Navigation.PopAsync();
                }
                catch (Exception exception)
                {
                    Logger.Warn($"[{callerName}] Exception while poping page: {exception.Message}", exception);
                }
            });
        }

        /// <summary>
        /// A new Command is built on each get; the constructor reads it once for the refresh view.
        /// When offline, it only stops the spinner.
        /// </summary>
        public System.Windows.Input.ICommand RefreshCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        await _convenienceService.RefreshConveniencesAsync().ConfigureAwait(true);
                    }

                    await DeviceUtils.InvokeOnMainThreadAsync(
                        () =>
                        {
                            ConvenienceRefreshView.IsRefreshing = false;
                        }).ConfigureAwait(true);
                });
            }
        }

        private async Task LoadConveniencesAsync()
        {
            var conveniences = await _convenienceService.GetConveniencesAsync().ConfigureAwait(false);
            await DeviceUtils.InvokeOnMainThreadAsync(
                () =>
                {
                    // The bound collection is cleared and refilled on the main thread because the
                    // UI observes it.
                    viewModel.ConvenienceList.Clear();
                    viewModel.ConvenienceList.AddRange(conveniences.OrderBy(c => c.Name).Select(c => new ConvenienceContentViewModel(c, itemImageHeight)));

                    if (viewModel.ConvenienceList.Count > 0)
                    {
                        // A non-empty list always ends with one extra entry holding a null
                        // convenience and height 0, so 3 conveniences give 4 entries; IsEmpty is
                        // true only when the service returned none.
                        viewModel.ConvenienceList.Add(new ConvenienceContentViewModel(null, 0));
                        viewModel.IsEmpty = false;
                    }
                    else
                    {
                        viewModel.IsEmpty = true;
                    }

                    ConvenienceRefreshView.IsRefreshing = false;
                }).ConfigureAwait(false);
        }

        private async void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Catches the null selection set below, which raises this event again.
            if(!(ConvenienceCollectionView.SelectedItem is ConvenienceContentViewModel))
            {
                return;
            }

            PostDetailNavigationMessagingCenterManager.Instance.SendOpenConvenienceMessage((ConvenienceCollectionView.SelectedItem as ConvenienceContentViewModel).Convenience);

            // Clearing the selection lets the same entry be tapped again.
            ConvenienceCollectionView.SelectedItem = null;
        }

        private int CalculateItemImageHeight()
        {
            return (int)(((Application.Current.MainPage.Width - 10 - 8) / 2) );
        }
    }
}
