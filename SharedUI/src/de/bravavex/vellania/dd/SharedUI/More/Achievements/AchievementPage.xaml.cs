/*
 * Shows the user's achievements as a table with one section per category and one tappable cell per
 * achievement level, backed by ScoreAchievementService. Cached data is loaded from the local
 * database at construction. On appearing, a logged-in user triggers a server fetch when online or
 * a database reload when offline. The page redraws from the database whenever the service raises
 * achievementsUpdated. Pull-to-refresh and IsBusy drive the refresh spinner and a loading
 * indicator through the OnPropertyChanged override, and tapping a cell opens AchievementDetailPage
 * for its level.
 */
using System;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.SharedComponents.Service;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using RENLAVO.Xam.BaseUI.LoadingIndicator;
using IO.Swagger.Model;
using Plugin.Connectivity;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using de.bravavex.vellania.dd.BaseComponents;
using System.Linq;
using System.Windows.Input;

namespace de.bravavex.vellania.dd.SharedUI.More.Achievements
{
    public partial class AchievementPage : BaseContentPage
    {

        ScoreAchievementService scoreAchievementService;
        /// <summary>
        /// Static, so the last tapped cell is shared by all page instances and outlives this page.
        /// </summary>
        public static AchievementTableViewCell selectedCell;

        /// <summary>
        /// Set after a cell is tapped so that returning from the detail page does not fetch data
        /// again in OnAppearing.
        /// </summary>
        public bool goingBack;

        /// <summary>
        /// Setting this raises OnPropertyChanged, which the override below copies into
        /// RefreshView.IsRefreshing.
        /// </summary>
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                OnPropertyChanged();
            }
        }

        bool _isRefreshing;


        public AchievementPage()
        {
            InitializeComponent();
            goingBack = false;
            scoreAchievementService = ScoreAchievementService.Instance;
            // Fills the table from the local database straight away, before any server fetch, so
            // cached achievements show even when offline.
            LoadAchievementsFromDB();
            RefreshView.IsRefreshing = IsRefreshing;
            RefreshView.Command = RefreshCommand;

            NavigationPage.SetHasBackButton(this, true);
            NavigationPage.SetBackButtonTitle(this, "");
        }

        #region overriden methods

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (!goingBack)
            {
                getData();
            }

            // The handler is an anonymous lambda, so it cannot be removed by reference;
            // OnDisappearing therefore clears the whole invocation list. Each appearance adds a
            // new subscription.
            scoreAchievementService.achievementsUpdated += (sender, e) =>
            {
                LoadAchievementsFromDB();
            };
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (scoreAchievementService.achievementsUpdated != null)
            {
                // Removes every handler attached to the event, including any added by other
                // subscribers, not only this page's.
                foreach (var item in scoreAchievementService.achievementsUpdated.GetInvocationList())
                {
                    scoreAchievementService.achievementsUpdated -= (EventHandler<ScoreAchievementService.AchievementsUpdated>)item;
                }
            }
        }

        #endregion

        #region Refreshing

        public ICommand RefreshCommand
        {
            get
            {
                // A new Command is built on each get; the constructor reads it once and hands it
                // to RefreshView.
                return new Command(async () => 
                {
                    
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        requestClientAchievements();
                    }
                    else
                    {
                        // Offline, the spinner started by the pull gesture has to be stopped here,
                        // or it would keep spinning.
                        await DisplayAlert("Aktualisieren nicht möglich", "Bitte prüfe deine Internetverbindung und versuche es erneut.", "Alles klar!");
                        IsRefreshing = false;
                    }
                });
            }

        }

        #endregion

        #region Click

        private void getData()
        {
            // Nothing is loaded for a logged-out user; the table keeps what the constructor
            // loaded.
            if (AuthManager.Instance.IsLoggedIn) {
                IsBusy = true;
                if (CrossConnectivity.Current.IsConnected)
                {
                    requestClientAchievements();
                }
                else
                {
                    // Offline, the table is redrawn from the local database instead of asking the
                    // server.
                    LoadAchievementsFromDB();
                }
                IsBusy = false;
            }
        }

        void Cell_Tapped(object sender, EventArgs e)
        {
            selectedCell = (sender as AchievementTableViewCell);

            var navStack = Navigation.NavigationStack;
            // Skips the push when the top page is already a detail page, so a quick double tap
            // does not open two.
            if(navStack[navStack.Count-1].GetType().Equals(typeof(AchievementDetailPage)) == false)
            {
                Navigation.PushAsync(new AchievementDetailPage(selectedCell.level));
            }


            goingBack = true;
        }
       




        #endregion

        #region Data

        /// <summary>
        /// Builds one TableSection per category and one cell per level. Null achievements and null
        /// levels are dropped; achievements are ordered by category then name, and levels by
        /// OrderValue within each achievement.
        /// </summary>
        public void LoadAchievementsFromDB()
        {
            var results = scoreAchievementService.fetchAllAchievementsDataFromDB().
                Where(a => a != null).
                    OrderBy(x => x.Category).
                        ThenBy(y => y.Name).
                            ThenBy(t => t.Category);

            foreach (var categoryGroup in results.GroupBy(x => x.Category))
            {
                // Reuses a section whose title equals the category, so repeated loads refill
                // existing sections rather than adding duplicates.
                var section = TableView.Root.FirstOrDefault(s => s.Title == categoryGroup.Key);
                if (section == null)
                {
                    section = new TableSection(categoryGroup.Key);
                    // All table changes are posted to the main thread; posted actions run in the
                    // order queued, so each section is cleared before its new cells are added.
                    Device.BeginInvokeOnMainThread(() => TableView.Root.Add(section));
                }

                Device.BeginInvokeOnMainThread(() => section.Clear());

                foreach ( var item in categoryGroup)
                {
                    foreach (var itemLevel in item.AchievementLevelsList.Where(l=>l!=null).OrderBy(x=>x.OrderValue))
                    {
                        var levelCell = new AchievementTableViewCell(itemLevel);
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            section.Add(levelCell);
                            // Each new cell gets the tap handler that opens the detail page.
                            levelCell.Tapped += Cell_Tapped;
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Starts the service's server fetch on a background task without waiting for it; redrawing
        /// the table relies on the service raising achievementsUpdated, handled by the subscription
        /// made in OnAppearing.
        /// </summary>
        public void requestClientAchievements()
        {
            IsRefreshing = true;
            Task.Run(async () =>
            {
                Logger.Debug("INITIALIZE ACHIEVEMENTS", null);
                await scoreAchievementService.FetchAvailableAchievedAchievementDataAsync();
            });
            
            IsRefreshing = false;
         }

        #endregion

        #region Property Changed

        /// <summary>
        /// Mirrors IsRefreshing into the RefreshView and starts the loading indicator whenever
        /// IsBusy changes.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(IsRefreshing))
            {
                RefreshView.IsRefreshing = IsRefreshing;
            }
            if (propertyName == nameof(IsBusy))
            {
                triggerLoadingIndicatorAsync();
            }
        }

        /// <summary>
        /// Shows a BaseLoadingIndicator only while IsBusy is true; its colours are read from
        /// application resources by key.
        /// </summary>
        private async Task triggerLoadingIndicatorAsync()
        {
            if (IsBusy)
            {
                await new BaseLoadingIndicator(this, 10, true)
                {
                    ActivityIndicatorBackgroundColor = ((Color)Application.Current.Resources["ddActivityIndicatorBackgroundColor"]),
                    ActivityIndicatorColor = ((Color)Application.Current.Resources["ddWhite"])
                }.ShowAsync().ConfigureAwait(continueOnCapturedContext: false);
            }
        }
        #endregion

    }
}
