/*
 * Shows one achievement level by binding its name, texts, achieved date and largest icon to the
 * page through a new AchievementDetailPageModel, and picks a colored or gray placeholder icon from
 * the achieved flag. While the page is visible it listens for connectivity changes and rebuilds
 * the binding context from the same stored level on each reconnect.
 */
using System;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using IO.Swagger.Model;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using de.bravavex.vellania.dd.SharedUI.Util.Media;
using de.bravavex.vellania.dd.BaseComponents;

namespace de.bravavex.vellania.dd.SharedUI.More.Achievements
{
    public partial class AchievementDetailPage : BaseContentPage
    {
        /// <summary>
        /// Set once in the constructor; setData reads it again on every rebuild.
        /// </summary>
        public ClientAchievementLevel level;

        public AchievementDetailPage(ClientAchievementLevel level)
        {
            InitializeComponent();

            this.level = level;

            setData();

            // Only an Achieved value of true picks the colored placeholder; false and null both
            // give the gray one.
            AchievmentIcon.LoadingPlaceholder = level.Achieved.HasValue && level.Achieved.Value ? "badge_dummy_thumb.png" : "badge_dummy_gray.png";
            
            NavigationPage.SetHasBackButton(this, true);
            NavigationPage.SetBackButtonTitle(this, "");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Every reconnect while the page is shown rebuilds the binding context from the same
            // level object, so nothing new is fetched here.
            CrossConnectivity.Current.ConnectivityChanged -= OnConnectivityChanged;
            // Removing the handler first keeps a single subscription if OnAppearing runs again
            // without OnDisappearing in between.
            CrossConnectivity.Current.ConnectivityChanged += OnConnectivityChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Detaching here stops reconnect events from rebuilding a page that is no longer
            // shown.
            CrossConnectivity.Current.ConnectivityChanged -= OnConnectivityChanged;
        }

        private void OnConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // A change to disconnected leaves the current binding as it is.
            if (CrossConnectivity.Current.IsConnected)
                setData();
        }

        /// <summary>
        /// A level not yet reached has no AchievedTimestamp, and so no date.
        /// </summary>
        private void setData()
        {
            this.BindingContext = new AchievementDetailPageModel()
            {
                Title = level.Name,
                Text = level.DescriptionText,
                Achieved = level.Achieved,
                AchievedDate = level.AchievedTimestamp?.toDDDateLocalFormattedDayAndMonthFullAndYearString(),
                IconSource = MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(this.level.Icon,
                    MediaItemSize.Maximum),
                ChallengeDescription = level.ChallengeDescriptionText,
            };
        }
    }
}
