/*
 * Shows the client's score account balance and its entries, newest first, in a pull-to-refresh
 * list. The list is always filled from local storage through the score account service, and it is
 * refilled whenever the service raises accountUpdated. A server fetch runs on appearing when
 * logged in and online, or on pull-to-refresh, and stamps the status label with the fetch time.
 * IsRefreshing is mirrored to the list's spinner through OnPropertyChanged, and setting IsBusy to
 * true starts a blocking loading indicator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using BaseComponents;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using RENLAVO.Xam.BaseUI.LoadingIndicator;
using RENLAVO.PlatformComponents.Authentication;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.Service;
using IO.Swagger.Model;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace de.bravavex.vellania.dd.SharedUI.More.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountBalance : BaseContentPage
    {
        public ListView listView;
        public List<ClientAccountEntry> cell { get; set; }
        
        private ScoreAccountService scoreAccountService;

        public AccountBalance()
        {
            InitializeComponent();
            AccountBalanceListView.RefreshCommand = RefreshCommand;

            scoreAccountService = ScoreAccountService.Instance;
            // Clearing the selection at once keeps rows from staying highlighted, so tapping the
            // same row again raises ItemSelected again.
            AccountBalanceListView.ItemSelected += (sender, e) => { ((ListView)sender).SelectedItem = null; };
            // OnDisappearing removes every delegate on this event, including this one, and
            // OnAppearing adds one back.
            scoreAccountService.accountUpdated += (sender, e) => { populateClientEntryFromDB(); };

            populateClientEntryFromDB();
        }

        private void getData()
        {
            // When logged out or offline, nothing is fetched and the page keeps the locally stored
            // data loaded in the constructor.
            if (AuthManager.Instance.IsLoggedIn && CrossConnectivity.Current.IsConnected)
            {
                requestClientAccount(true);
            }
        }

        protected override void OnAppearing()
        {
            IsBusy = true;
            base.OnAppearing();

            // Each appearance adds another handler. On the first appearance the constructor's
            // handler is still attached, so each update refills the list twice until the page
            // first disappears.
            scoreAccountService.accountUpdated += (sender, e) => { populateClientEntryFromDB(); };

            // requestClientAccount is async void and is not awaited, so IsBusy turns false before
            // the fetch finishes.
            getData();
            IsBusy = false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (scoreAccountService.accountUpdated != null)
            {
                // GetInvocationList returns a snapshot, so handlers can be removed inside the
                // loop. This removes all subscribers on the event, not just this page's.
                foreach (var d in scoreAccountService.accountUpdated.GetInvocationList())
                {
                    scoreAccountService.accountUpdated -= (EventHandler<ScoreAccountService.AccountUpdated>)d;
                }
            }
        }

        public ICommand RefreshCommand
        {
            // A new Command is built on every read. The constructor reads it only once.
            get => new Command(async () =>
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    requestClientAccount(true);
                }
                else
                {
                    await DisplayAlert("Aktualisieren nicht möglich", "Bitte prüfe deine Internetverbindung und versuche es erneut.", "Alles klar!");
                    // The pull gesture has already started the spinner, so it must be stopped here
                    // when offline.
                    IsRefreshing = false;
                }
            });
        }

        #region view model properties

        private bool _isRefreshing;
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set
            {
                _isRefreshing = value;
                OnPropertyChanged();
            }
        }

        #endregion // view model properties


        #region update data methods

        private void populateClientEntryFromDB()
        {
          // The list is rebuilt from scratch. If no account is stored, the view is left empty.
          cell = new List<ClientAccountEntry>();
          var account = scoreAccountService.fetchAccountDataFromDB();
          if (account != null)
          {
            ScoreLabel.Text = account.Balance.ToString() != null ? account.Balance.ToString() : "0";
            foreach (var entry in account.Entries)
            {
              cell.Add(entry);
            }

            Logger.Debug("[populateClientEntryFromDB] SIZE OF ACCOUNT DATA DB LIST: " + (account?.ToString() == null ? "0" : account.Entries.Count.ToString()));
          }

          // Sorting on Timestamp descending puts the newest entry first. For example, an entry at
          // 12:00 is listed above one at 10:00.
          var sortedAccount = cell.OrderByDescending(entry => entry.Timestamp).ToList() as List<ClientAccountEntry>;

            AccountBalanceListView.ItemsSource = sortedAccount;
        }

        /// <summary>
        /// fetches the current client account from the server
        /// </summary>
        /// <param name="force">only fetch the account og the current client if caching would mean we do not have any data (none at all or cache is outdated)</param>
        public async void requestClientAccount(bool force = false)
        {
            IsRefreshing = true;

            // Exceptions from the fetch are caught below, so a failed fetch only shows up through
            // IsFaulted.
            var fetchTask = Task.Run(async () =>
            {
                await scoreAccountService.fetchAccountDataAsync();
            });

            try
            {
                await fetchTask;
            }
            catch (Exception)
            {
                // The faulted state is read below.
            }

            if (!fetchTask.IsFaulted)
            {
                CurrentStatusDateLabel.Text = "Stand: " + DateTimeUtils.toDDDateLocalFormattedDateLongString(DateTime.Now);
            }
            else
            {
                // On failure the label shows the prefix with no date, so an old timestamp is not
                // left on screen.
                CurrentStatusDateLabel.Text = "Stand: ";
            }

            IsRefreshing = false;
        }

        #endregion


        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(IsRefreshing))
            {
                // Keeps the list view's own refresh spinner in step with this page's IsRefreshing.
                AccountBalanceListView.IsRefreshing = IsRefreshing;
            }
            if (propertyName == nameof(IsBusy))
            {
                // The indicator is started without being awaited, so OnPropertyChanged returns at
                // once.
                triggerLoadingIndicatorAsync().RunDetached();
            }
        }

        private async Task triggerLoadingIndicatorAsync()
        {
            if (IsBusy)
            {
                // The indicator appears only if still needed after the 10 ms delay, and only when
                // IsBusy was true at the time of the change.
                await new BaseLoadingIndicator(this,
                    delayShowMillis: 10,
                    blockInputWhenVisible: true                              //to ensure that no other element can be touched
                    )
                {
                    ActivityIndicatorBackgroundColor = (Color)Application.Current.Resources["ddActivityIndicatorBackgroundColor"],
                    ActivityIndicatorColor = (Color)Application.Current.Resources["ddWhite"]
                }.ShowAsync().ConfigureAwait(false);
            }
        }
    }
}
