/*
 * Shows the logged-in user's communities and lets one be chosen as the profile's community. On
 * construction it may start a background refresh from the service, then fills the list from the
 * local database. Each community is wrapped with a flag marking the one that matches
 * MyProfile.community. Tapping an item moves the flag to it and writes its community into
 * MyProfile. Leaving the page drops the wrapped list, so the next appearance rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using de.bravavex.vellania.dd.SharedComponents.LieferBar;
using RENLAVO.PlatformComponents.Authentication;
using Plugin.Connectivity;

namespace de.bravavex.vellania.dd.SharedUI.More.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunitySelectionListView : BaseContentPage
    {
        private bool isSelected;
        List<Community> communities = new List<Community>();
        private List<CommunityPageModelView> _communities = new List<CommunityPageModelView>();
        private CommunityService communityService = CommunityService.Instance;

        public CommunitySelectionListView()
        {
            InitializeComponent();
            if (AuthManager.Instance.IsLoggedIn)
            {
                if (CrossConnectivity.Current.IsConnected)
                    requestCommunityData();
                populateCommunityFromDB();
            }
            CommunityListView.ItemSelected += (sender, e) =>
            {
                //deselect the list item
                ((ListView)sender).SelectedItem = null;
            };
        }

        public CommunitySelectionListView(string personId)
        {
            InitializeComponent();
        }

        private void populateCommunityFromDB()
        {
            communities = communityService.fetchCommunitiesDataFromDB();

            if (communities != null)
            {
                foreach(var c in communities)
                {
                    _communities.Add(new CommunityPageModelView {Community = c, IsSelected = c.Id == MyProfile.community?.Id});
                }
                CommunityListView.ItemsSource = _communities;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The list is empty here after OnDisappearing has replaced it, so returning to the
            // page reloads from the database.
            if (_communities.Count == 0 && AuthManager.Instance.IsLoggedIn)
                populateCommunityFromDB();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // A new list is assigned rather than cleared, so the ListView keeps showing its old
            // ItemsSource until populateCommunityFromDB sets the new one.
            _communities = new List<CommunityPageModelView>();
        }

        private void requestCommunityData()
        {
            //Fetch Communities
            Task.Run(async () => { await communityService.fetchAllCommunityData(); });
        }

        void Community_Tapped(object sender, ItemTappedEventArgs e)
        {
            foreach (var c in _communities)
            {
                if (e.Item as CommunityPageModelView == c)
                {
                    c.IsSelected = true;
                    MyProfile.community = c.Community;
                }
                else
                {
                    c.IsSelected = false;
                }

                // Setting ItemsSource to null and back makes the ListView redraw the changed
                // IsSelected flags.
                CommunityListView.ItemsSource = null;
                CommunityListView.ItemsSource = _communities;
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            isSelected = false;
        }
    }
}
