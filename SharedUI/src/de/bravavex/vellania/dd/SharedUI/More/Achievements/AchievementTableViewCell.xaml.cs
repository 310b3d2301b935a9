/*
 * Displays one achievement level as a table cell whose BindingContext is an
 * AchievementTableViewCellModel. The model is built at construction and rebuilt whenever
 * connectivity returns, so the icon URL can be resolved again once the device is online.
 */
using System.Runtime.CompilerServices;
using de.bravavex.vellania.dd.SharedUI.Util.Media;
using IO.Swagger.Model;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace de.bravavex.vellania.dd.SharedUI.More.Achievements
{
    public partial class AchievementTableViewCell : ViewCell
    {
        /// <summary>
        /// Public so AchievementPage can pass the tapped cell's level to the detail page.
        /// </summary>
        public ClientAchievementLevel level;

        public AchievementTableViewCell(ClientAchievementLevel level)
        {
            InitializeComponent();
            this.level = level;
            // Rebuilds the model only on changes that leave the device connected.
            CrossConnectivity.Current.ConnectivityChanged += (object sender, ConnectivityChangedEventArgs e) =>
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    setData();
                }
            };
          
            setData();
            // A null Achieved counts as not achieved and gets the gray badge; only true gets the
            // thumb badge.
            CellIcon.LoadingPlaceholder = (level.Achieved == null || level.Achieved==false)? "badge_dummy_gray.png": "badge_dummy_thumb.png" ;
        }

        void setData()
        {

            // Text shows the description only when Achieved is true, else the challenge text;
            // IconSource falls back to the same badge images as the placeholder when MediaUtil
            // returns null.
            AchievementTableViewCellModel model =
                new AchievementTableViewCellModel() {
                    Title = level.Name,
                    Text = (level.Achieved == true) ? level.DescriptionText : level.ChallengeDescriptionText,
                    IconSource = MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(level?.Icon) ?? ((level.Achieved == null || level.Achieved == false) ? "badge_dummy_gray.png" : "badge_dummy_thumb.png"),
                };
            BindingContext = model;
        }


       
    }

    
}
