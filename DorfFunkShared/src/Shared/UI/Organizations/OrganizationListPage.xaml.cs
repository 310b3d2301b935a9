/*
 * Shows the organizations that match the optional tags and keeps that list in step with the
 * organization service. The page listens to the service's OnOrganizationsChanged event and reloads
 * on every change. On appearing, it either asks the service to refresh or loads directly.
 * Pull-to-refresh does the same refresh when online. Loading sorts by name, wraps each entry in an
 * item view model, adds one trailing blank item and sets the empty flag, all on the main thread.
 * Tapping an item sends an open-organization message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using BaseComponents;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.Util;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using DorfFunkShared.Shared.UI.PostDetail;
using DorfFunkShared.Services.Organization;
using static DorfFunkShared.Services.Organization.Exchange.Model.ClientOrganization;
using DorfFunkShared.Services.Organization.Model;
using Plugin.Connectivity;

namespace DorfFunkShared.Shared.UI.Organizations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrganizationListPage : BaseContentPage
    {
        readonly OrganizationListPageViewModel viewModel;
        private readonly IOrganizationService _organizationService;
        /// <summary>
        /// Computed once in the constructor from the main page width and handed to every item view
        /// model built in LoadOrganizationsAsync.
        /// </summary>
        private int itemImageHeight;

        public OrganizationListPage(List<OrganizationTagsEnum> tags = null)
        {
            InitializeComponent();
            this.itemImageHeight = CalculateItemImageHeight();
            Title = "Vereine";
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = viewModel = new OrganizationListPageViewModel(tags);
            OrganizationRefreshView.Command = RefreshCommand;
            _organizationService = IoC.Resolve<IOrganizationService>();
            _organizationService.OnOrganizationsChanged += OnOrganizationsChanged;
        }
        #region Overrides

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Removing before adding leaves exactly one subscription, whether the constructor
            // already added it or the page appears again after OnDisappearing.
            _organizationService.OnOrganizationsChanged -= OnOrganizationsChanged;
            _organizationService.OnOrganizationsChanged += OnOrganizationsChanged;
            // When online with an empty list, only the refresh is started, so the list fills only
            // when the service raises OnOrganizationsChanged. Otherwise the page reads the
            // organizations right away.
            if (CrossConnectivity.Current.IsConnected &&
                viewModel.OrganizationList.Count == 0)
            {
                _organizationService.RefreshOrganizationsAsync(viewModel.Tags).RunDetached();
            }
            else
            {
                LoadOrganizationsAsync().RunDetached();
            }
            Device.BeginInvokeOnMainThread(() =>
            {
                OrganizationRefreshView.IsRefreshing = false;
            });
        }

        protected override void OnDisappearing()
        {
            // Unsubscribing here stops a hidden page from reloading its list on every service
            // change.
            _organizationService.OnOrganizationsChanged -= OnOrganizationsChanged;
            base.OnDisappearing();
        }

        #endregion

        private async void OnOrganizationsChanged(object sender, OrganizationsChangedEventArgs e)
        {
            await LoadOrganizationsAsync().ConfigureAwait(false);
        }

        private void BackButton_Tapped(object sender, EventArgs e)
        {
            SafeRemovePage(nameof(BackButton_Tapped));
        }

        private void SafeRemovePage([CallerMemberName] string callerName = "")
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await Navigation.PopAsync();
                }
                catch (Exception ex)
                {
                    Logger.Warn("[" + callerName + "] Exception while poping page: " + ex.Message, ex);
                }
            });
        }
        
        public ICommand RefreshCommand
        {
            get
            {
                // A new Command is built on each read; the constructor reads it once and hands it
                // to the refresh view.
                return new Command(async () =>
                {
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        // When offline, no refresh is attempted and the command only stops the
                        // spinner.
                        await _organizationService.RefreshOrganizationsAsync(viewModel.Tags).ConfigureAwait(true);
                    }

                    await DeviceUtils.InvokeOnMainThreadAsync(() =>
                    {
                        OrganizationRefreshView.IsRefreshing = false;
                    }).ConfigureAwait(true);
                });
            }
        }

        private async Task LoadOrganizationsAsync()
        {
            // ConfigureAwait(false) lets the fetch finish off the UI thread, so every change to
            // the bound collection is sent back to the main thread below.
            IList<OrganizationModel> organizations = await _organizationService.GetOrganizationsAsync(viewModel.Tags).ConfigureAwait(false);
            
            await DeviceUtils.InvokeOnMainThreadAsync(() =>
            {
                // Clearing first means a reload replaces the list instead of adding duplicates.
                viewModel.OrganizationList.Clear();
                viewModel.OrganizationList.AddRange(organizations
                    .OrderBy(c => c.Name)
                    .Select(c => new OrganizationContentViewModel(c, itemImageHeight)));

                if (viewModel.OrganizationList.Count > 0)
                {
                    // The trailing item has a null organization and height 0. Three organizations
                    // give four items, and IsEmpty becomes false.
                    viewModel.OrganizationList.Add(new OrganizationContentViewModel(null, 0));
                    viewModel.IsEmpty = false;
                }
                else
                {
                    viewModel.IsEmpty = true;
                }
                OrganizationRefreshView.IsRefreshing = false;
            }).ConfigureAwait(false);
        }
        
        private async void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (OrganizationCollectionView.SelectedItem is OrganizationContentViewModel viewModel)
            {
                PostDetailNavigationMessagingCenterManager.Instance.SendOpenOrganizationMessage(viewModel.Organization);
                // Resetting to null lets the same item be picked again. The SelectionChanged this
                // raises fails the type check and does nothing.
                OrganizationCollectionView.SelectedItem = null;
            }
        }

        /// <summary>
        /// The result is the size for each of two columns. For example, a width of 400 gives (400 -
        /// 18) / 2 = 191, and the int cast drops any fraction.
        /// </summary>
        private int CalculateItemImageHeight()
        {
            // n Item widths - 2 * padding of item - n-1 * horizontal ItemSpacing
            return (int) ((Application.Current.MainPage.Width - 10 - 8) / 2);
        }
    }
}
