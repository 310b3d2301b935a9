/*
 * Builds a settings-style menu page as a table of sections whose cells are each bound to a
 * MorePageItem, and hides any section that ends up with no cells. The constructor fills the
 * sections once: fixed items first, then caller-supplied app-specific items whose section name
 * matches, and any identifier listed as deactivated yields no cell. Tapping a cell is debounced
 * per identifier and then either runs the item's action or builds its page, which is pushed on
 * phones and only stored in SelectedItem on other idioms. Login and logout events swap the profile
 * cells and re-add or remove the account section. Legal texts are fetched in the background on
 * each appearance, and the About section is rebuilt when the fetched event arrives.
 */
using BaseComponents;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using de.bravavex.vellania.dd.SharedComponents;
using de.bravavex.vellania.dd.SharedComponents.Push;
using de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection;
using de.bravavex.vellania.dd.SharedUI.Notification;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Legal;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using Microsoft.AppCenter.Analytics;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using SharedUI.More;
using SharedUI.More.Legal;
using SharedUI.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.More
{

    public partial class MoreTableViewContentPage : BaseContentPage
    {
        #region Enumdeclaration

        /// <summary>
        /// Each member's ToString value is the string identifier given to a MorePageItem and is the
        /// value matched against the deactivated-entries list.
        /// </summary>
        public enum MorePageTableEntryIdentifier
        {
            LOGIN,
            MYPROFILE,
            HELP,
            SUPPORT,
            NOTIFICATION,
            OPENSOURCELICENCE,
            DEVELOPERVIEW,
            LEGALTEXT,
            PASSWORD,
            DATAREPORT,
            DELETEACCOUNT,
            LOGOUTALL,
            LOGOUT,
            GEOAREASELECTION,
            SHARE
        }

        /// <summary>
        /// Member names match the section field names, and their string values are compared with
        /// MorePageItem.SectionIdentifier; CreateAppSpecificCells receives the same names as string
        /// literals.
        /// </summary>
        public enum MorePageTableSectionIdentifier
        {
            ProfilSection,
            AppSection,
            HelpSection,
            SettingsSection,
            AboutSection,
            AccountSection
        }

        #endregion
        #region Properties

        /// <summary>
        /// Detail page for the current selection. OpenSettingsDetailPageAsync sets it, and so do
        /// the tablet start-up and logout paths; on non-phone idioms, setting it and sending the
        /// refresh message is all a tap does here.
        /// </summary>
        public ContentPage SelectedItem { get; private set; }

        /// <summary>
        /// Static, so it is shared by every instance. OnAppearing reads it once and then clears it;
        /// only the value "NotificationPopup" produces an alert.
        /// </summary>
        public static string StartupDetailPage;
        /// <summary>
        /// Alert text shown together with StartupDetailPage; it is cleared at the same moment.
        /// </summary>
        public static string StartupDetailItem;

        /// <summary>
        /// Last cell passed to Cell_Tapped; it holds null when the sender was not a
        /// MoreTableViewCell.
        /// </summary>
        private MoreTableViewCell selectedCell;

        #endregion
        #region Fields

        /// <summary>
        /// Appended to the share text; a null link adds nothing, because string concatenation
        /// treats null as empty.
        /// </summary>
        private String appDownloadLink;

        /// <summary>
        /// Identifier strings whose cells are not created; the check is an exact, case-sensitive
        /// Contains on the list.
        /// </summary>
        private readonly List<string> deactivatedEntries;
        /// <summary>
        /// Extra items, each placed into the section whose name equals its SectionIdentifier; an
        /// entry naming any other section is never shown.
        /// </summary>
        private readonly List<MorePageItem> appSpecificEntries;

        #endregion
        #region Constructors

        public MoreTableViewContentPage(string appDownloadLink = null, List<string> deactivatedEntries = null,
            string appSpecificSectionName = null, List<MorePageItem> appSpecificEntries = null) : base()
        {
            // Must run first, because the sections, TableView and VersionLabel used below come
            // from the XAML.
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, true);
            NavigationPage.SetBackButtonTitle(this, "");

            // With no section name given, the app name is used as the title.
            AppSection.Title = appSpecificSectionName ?? AppInfo.Name;

            // The fields are assigned before InitializeCells, which reads all three; null lists
            // become empty lists, so later Contains and Where calls need no null checks.
            this.appDownloadLink = appDownloadLink;
            this.deactivatedEntries = deactivatedEntries ?? new List<string>();
            this.appSpecificEntries = appSpecificEntries ?? new List<MorePageItem>();

            // Only tablets get an initial detail page; on phones SelectedItem stays null until a
            // tap.
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                InitializeTabletSelectedDetailView();
            }

            // Subscriptions are made before the cells are built, so a login event raised
            // afterwards rebuilds the profile section.
            SubscribeEvents();
            InitializeCells();
        }

        #endregion
        #region Lifecycle

        /// <summary>
        /// async void lifecycle override: nothing awaits it, and the legal fetch below is started
        /// rather than awaited.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // One-shot start-up request: both statics are cleared whatever page name they held, so
            // an unknown name is dropped silently.
            if (StartupDetailPage != null)
            {
                if (StartupDetailPage == "NotificationPopup")
                {
                    DisplayAlertManager.Instance.ShowDisplayAlert("Wichtige Nachricht", StartupDetailItem, "OK");
                }

                StartupDetailPage = null;
                StartupDetailItem = null;
            }

            // Raises PropertyChanged with the name "OnAppearing" so that bound listeners can react
            // to each appearance.
            this.OnPropertyChanged("OnAppearing");

            // Runs on a worker thread and is detached, so appearing never waits for the network;
            // the About section is rebuilt only through LegalTextsFetchedEventHandler.
            Task.Run(async () =>
            {
                await LegalService.Instance.FetchLegalTextsAsync().ConfigureAwait(false);
            }).RunDetached();
        }

        #endregion
        #region Init

        /// <summary>
        /// Chooses the tablet's initial detail pane from the login state at construction time.
        /// </summary>
        private void InitializeTabletSelectedDetailView()
        {
            using (PerformanceLogger.LogRegion("MoreTableViewContentPage.InitializeTabletSelectedDetailView"))
            {
                if (AuthManager.Instance.IsLoggedIn)
                {
                    this.SelectedItem = new Profile.MyProfile();
                }
                else
                {
                    // Logged-out placeholder: an empty centred layout over the resource colour, so
                    // the detail pane is not blank-coloured.
                    this.SelectedItem = new ContentPage()
                    {
                        BackgroundColor = (Color)Application.Current.Resources["ddPageBackgroundColorMediumLight"],
                        Content = new StackLayout
                        {
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                            VerticalOptions = LayoutOptions.CenterAndExpand
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Fills the sections in table order. Every fixed item goes through
        /// CreateMoreTableViewCell, which returns null for deactivated entries, so every list is
        /// filtered for nulls before it is added.
        /// </summary>
        private void InitializeCells()
        {
            using (PerformanceLogger.LogRegion("MoreTableViewContentPage.InitializeCells"))
            {
                // Logging out also removes AccountSection; logging in re-adds it.
                if (!AuthManager.Instance.IsLoggedIn)
                {
                    ShowLoginCell();
                }
                else
                {
                    ShowProfileCell();
                }

                // App-specific profile entries come after the login/profile and developer cells.
                ProfilSection.AddRange(
                    CreateAppSpecificCells("ProfilSection").Where(c => c != null)
                );

                List<MoreTableViewCell> appSpecificCells = CreateAppSpecificCells("AppSection");
                AppSection.AddRange(
                    appSpecificCells.Where(c => c != null));

                // remove app section if completely empty
                if (AppSection.Count == 0)
                {
                    // A section removed here is never added back by this class; AccountSection is
                    // the exception, because ShowProfileCell re-adds it.
                    TableView.Root.Remove(AppSection);
                }

                List<MoreTableViewCell> helpCells = new List<MoreTableViewCell>();

                // The help action prefers the external support link when it is non-blank and the
                // launcher can open it; otherwise it opens the contact page as a detail page.
                helpCells.Add(
                    (CreateMoreTableViewCell(
                        new MorePageItem(MorePageTableEntryIdentifier.HELP.ToString(), MorePageTableSectionIdentifier.HelpSection.ToString(),
                            "Hilfe erhalten",
                            () =>
                            {
                                // Marshalled to the main thread because it may navigate or open
                                // UI.
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    if (!string.IsNullOrWhiteSpace(SharedSettings.SupportLink) && await Launcher.CanOpenAsync(SharedSettings.SupportLink).ConfigureAwait(true))
                                    {
                                        await Launcher.OpenAsync(SharedSettings.SupportLink).ConfigureAwait(true);
                                    }
                                    else
                                    {
                                        await OpenSettingsDetailPageAsync(new Information.Contact()).ConfigureAwait(true);
                                    }
                                });
                            },
                            icon: "icon_help.png",
                            newWindow: true),
                        !this.deactivatedEntries.Contains(MorePageTableEntryIdentifier.HELP.ToString())))
                );
                // App-specific help items follow the built-in help entry.
                helpCells.AddRange(CreateAppSpecificCells("HelpSection"));

                HelpSection.AddRange(
                    helpCells.Where(c => c != null));

                // remove help section if completely empty
                if (HelpSection.Count == 0)
                {
                    TableView.Root.Remove(HelpSection);
                }

                // Same pattern as help: one built-in entry plus app-specific entries, then removal
                // if empty.
                List<MoreTableViewCell> settingCells = new List<MoreTableViewCell>();

                settingCells.Add(
                    (CreateMoreTableViewCell(
                        new MorePageItem(MorePageTableEntryIdentifier.NOTIFICATION.ToString(), MorePageTableSectionIdentifier.SettingsSection.ToString(),
                            "Benachrichtigungen",
                            () => new Notifications.NotificationSetting(),
                            newWindow: true),
                        !this.deactivatedEntries.Contains(MorePageTableEntryIdentifier.NOTIFICATION.ToString())))
                );
                settingCells.AddRange(CreateAppSpecificCells("SettingsSection"));

                SettingsSection.AddRange(
                    settingCells.Where(c => c != null));

                // remove settings section if completely empty
                if (SettingsSection.Count == 0)
                {
                    TableView.Root.Remove(SettingsSection);
                }

                // Built by a separate method so the legal-texts event can rebuild just this
                // section; it is never removed, even when empty.
                InitializeAboutSection();

                List<MoreTableViewCell> accountCells = new List<MoreTableViewCell>();
                // The method group is used as the item's action; ChangePassword does its own
                // connectivity and account checks.
                accountCells.Add(
                    (CreateMoreTableViewCell(
                        new MorePageItem(MorePageTableEntryIdentifier.PASSWORD.ToString(), MorePageTableSectionIdentifier.AccountSection.ToString(),
                        "Passwort ändern",
                            ChangePassword
                        ),
                        !this.deactivatedEntries.Contains(MorePageTableEntryIdentifier.PASSWORD.ToString())))
                );
                accountCells.Add(
                    CreateMoreTableViewCell(
                        new MorePageItem(MorePageTableEntryIdentifier.DATAREPORT.ToString(), MorePageTableSectionIdentifier.AccountSection.ToString(),
                            "Daten anfordern",
                            () => new DataReportPage(),
                            newWindow: true),
                        !this.deactivatedEntries.Contains(MorePageTableEntryIdentifier.DATAREPORT.ToString())
                    )
                );
                accountCells.Add(
                    CreateMoreTableViewCell(
                        new MorePageItem(MorePageTableEntryIdentifier.DELETEACCOUNT.ToString(), MorePageTableSectionIdentifier.AccountSection.ToString(),
                            "Konto löschen",
                            () => new DeleteAccountPage(),
                            newWindow: true),
                        !this.deactivatedEntries.Contains(MorePageTableEntryIdentifier.DELETEACCOUNT.ToString())
                    )
                );
                // Server-side logout from all devices is awaited first; only then is the refresh
                // message sent and the analytics event tracked.
                accountCells.Add(
                    CreateMoreTableViewCell(
                        new MorePageItem(MorePageTableEntryIdentifier.LOGOUTALL.ToString(), MorePageTableSectionIdentifier.AccountSection.ToString(),
                            "Von allen Geräten abmelden",
                            async () =>
                            {
                                await PersonService.Instance.LogoutFromAllAsync();
                                MoreMessagingCenterManager.Instance.sendRefreshDetailMessage();
                                Analytics.TrackEvent("Log out from all devices");
                            }),
                        !this.deactivatedEntries.Contains(MorePageTableEntryIdentifier.LOGOUTALL.ToString())
                    )
                );
                // Local logout, then the detail refresh and the analytics event; the cells are
                // swapped by the LoggedOut handler in SubscribeEvents.
                accountCells.Add(
                    CreateMoreTableViewCell(
                        new MorePageItem(MorePageTableEntryIdentifier.LOGOUT.ToString(), MorePageTableSectionIdentifier.AccountSection.ToString(),
                            "Abmelden",
                            () =>
                            {
                            AuthManager.Instance.Logout();
                            MoreMessagingCenterManager.Instance.sendRefreshDetailMessage();
                            Analytics.TrackEvent("Log out actively");
                            }),
                        !this.deactivatedEntries.Contains(MorePageTableEntryIdentifier.LOGOUT.ToString())
                    )
                );
                // App-specific account entries go last in the account section.
                accountCells.AddRange(CreateAppSpecificCells("AccountSection"));

                AccountSection.AddRange(
                    accountCells.Where(c => c != null));

                // remove account section if completely empty
                if (AccountSection.Count == 0)
                {
                    // If ShowLoginCell already removed the section, Remove simply returns false
                    // and changes nothing.
                    TableView.Root.Remove(AccountSection);
                }

                // Version text is set once at construction.
                UpdateVersionString();
            }
        }

        /// <summary>
        /// Replaces the profile section's content with a login cell that cannot be deactivated,
        /// plus the developer cell when it applies.
        /// </summary>
        private void ShowLoginCell()
        {
            // Guards against the XAML section not existing yet.
            if (ProfilSection == null) return;

            // Clearing first also drops any app-specific profile cells added earlier, so repeated
            // calls do not stack cells.
            ProfilSection.Clear();
            MoreTableViewCell loginCell = CreateMoreTableViewCell(
                new MorePageItem(MorePageTableEntryIdentifier.LOGIN.ToString(), MorePageTableSectionIdentifier.ProfilSection.ToString(),
                    "Anmelden", () => AuthManager.Instance.TriggerLogin(), icon: "icon_signin.png"),
                true
            );
            ProfilSection.Add(loginCell);
            AddDeveloperCell();
            // Account actions make no sense while logged out, so that section is taken out of the
            // table.
            TableView.Root.Remove(AccountSection);
        }

        /// <summary>
        /// Rebuilds the profile section for a logged-in user: profile cell, optional home-area
        /// cell, and developer cell, in that order.
        /// </summary>
        private void ShowProfileCell()
        {
            if (ProfilSection == null) return;

            ProfilSection.Clear();
            MoreTableViewCell profileCell = CreateMoreTableViewCell(
                new MorePageItem(MorePageTableEntryIdentifier.MYPROFILE.ToString(), MorePageTableSectionIdentifier.ProfilSection.ToString(),
                    "Mein Profil",
                    () => new Profile.MyProfile(),
                    icon: "icon_list_3.png",
                    newWindow: true),
                true
            );
            ProfilSection.Add(profileCell);

            // Unlike the profile cell, this entry can be deactivated through deactivatedEntries,
            // in which case the method returns null.
            MoreTableViewCell geoAreaSelectionCell = CreateMoreTableViewCell(
                   new MorePageItem(MorePageTableEntryIdentifier.GEOAREASELECTION.ToString(), MorePageTableSectionIdentifier.ProfilSection.ToString(),
                       "Heimatgemeinde & Empfang",
                       () =>
                           this.ShowHomeGeoAreaSelection(),
                       "icon_geoarea.png",
                       newWindow: true),
                   !deactivatedEntries.Contains(MorePageTableEntryIdentifier.GEOAREASELECTION.ToString())
               );
            if (geoAreaSelectionCell != null)
            {
                ProfilSection.Add(geoAreaSelectionCell);
            }

            AddDeveloperCell();

            // When the account section was removed, it is added again at the end, and
            // VersionSection is removed and re-added so the version row stays last.
            if (!TableView.Root.Contains(AccountSection))
            {
                TableView.Root.Add(AccountSection);
                TableView.Root.Remove(VersionSection);
                TableView.Root.Add(VersionSection);
            }
        }

        /// <summary>
        /// Adds a developer entry only when the API base URL contains "dev" or "stage"
        /// (case-sensitive substring test); for example, a URL with "stage" in its host qualifies,
        /// while one with neither returns early.
        /// </summary>
        private void AddDeveloperCell()
        {
            if (!IO.Swagger.Client.ApiClient.BaseUrl.Contains("dev") &&
                !IO.Swagger.Client.ApiClient.BaseUrl.Contains("stage"))
            {
                return;
            }

            // Passed true, so this cell ignores deactivatedEntries; nameof gives the same string
            // as ToString on the enum member.
            MoreTableViewCell developerCell = CreateMoreTableViewCell(
                new MorePageItem(MorePageTableEntryIdentifier.DEVELOPERVIEW.ToString(), nameof(MorePageTableSectionIdentifier.ProfilSection),
                    "Developer View",
                    () => new DeveloperView.DeveloperViewPage(),
                    newWindow: true),
                true
            );
            ProfilSection.Add(developerCell);
        }

        /// <summary>
        /// Rebuilds the About section from scratch. Clearing first keeps repeated calls from the
        /// legal-texts event from duplicating cells. Order: share entry, legal texts in service
        /// order, open-source licences, then app-specific about items.
        /// </summary>
        private void InitializeAboutSection()
        {
            AboutSection.Clear();
            List<MoreTableViewCell> aboutSectionCells = new List<MoreTableViewCell>();
            // The share text and title are built when the cell is created, so they use the app
            // name at that moment and the download link given to the constructor.
            aboutSectionCells.Add(
               (CreateMoreTableViewCell(
                   new MorePageItem(MorePageTableEntryIdentifier.SHARE.ToString(), MorePageTableSectionIdentifier.SettingsSection.ToString(),
                    "Freunde zu " + AppInfo.Name + " einladen",
                    async () => await Share.RequestAsync(new ShareTextRequest
                    {
                        Text = "Bereit zu funken? Lade dir " + AppInfo.Name + " herunter und trete in Kontakt mit deiner Umgebung: " + appDownloadLink,
                        Title = "Freunde zu " + AppInfo.Name + " einladen"
                    }).ConfigureAwait(true),
                    newWindow: true),
                   !deactivatedEntries.Contains(MorePageTableEntryIdentifier.SHARE.ToString())))
               );
            // Legal entries come straight from the service's current cache; before the first fetch
            // completes, this can be empty.
            aboutSectionCells.AddRange(CreateLegalTextEntries());
            aboutSectionCells.Add(
               (CreateMoreTableViewCell(
                   new MorePageItem(MorePageTableEntryIdentifier.OPENSOURCELICENCE.ToString(), MorePageTableSectionIdentifier.SettingsSection.ToString(),
                    "Open-Source-Lizenzen",
                    () => new Information.About(
                        SettingsMenuIdentifier.OPENSOURCELICENCE
                    ),
                    newWindow: true),
                   !deactivatedEntries.Contains(MorePageTableEntryIdentifier.OPENSOURCELICENCE.ToString())))
                );
            aboutSectionCells.AddRange(CreateAppSpecificCells("AboutSection"));

            AboutSection.AddRange(
                aboutSectionCells.Where(c => c != null));
        }

        /// <summary>
        /// Creates one cell per legal text known to the service, each opening a LegalContentPage
        /// for that text's id and name.
        /// </summary>
        private List<MoreTableViewCell> CreateLegalTextEntries()
        {
            using (PerformanceLogger.LogRegion("MoreTableViewContentPage.CreateLegalTextEntries"))
            {
                var legalCells = new List<MoreTableViewCell>();

                var allLegalTexts = LegalService.Instance.GetAllLegalTexts();
                // No texts means an empty list, which adds nothing to the About section.
                if (allLegalTexts.Count == 0)
                {
                    return legalCells;
                }

                allLegalTexts.ForEach(text =>
                {
                    // Copied into locals so each page factory captures its own text's values.
                    string id = text.Id;
                    string title = text.Name;
                    // No condition is passed, so legal entries cannot be deactivated; each item's
                    // identifier is the legal text's Id.
                    legalCells.Add(
                        CreateMoreTableViewCell(
                            new MorePageItem(text.Id, MorePageTableSectionIdentifier.AboutSection.ToString(),
                                text.Name,
                                () => new LegalContentPage(id, title),
                                newWindow: true)));
                });

                return legalCells;
            }
        }

        /// <summary>
        /// Returns a cell for each app-specific entry whose SectionIdentifier exactly equals the
        /// given name, in list order. Deactivated entries yield null elements, which every caller
        /// filters out.
        /// </summary>
        private List<MoreTableViewCell> CreateAppSpecificCells(string sectionIdentifier)
        {
            List<MoreTableViewCell> cells = new List<MoreTableViewCell>();
            this.appSpecificEntries.Where(
                i => i.SectionIdentifier == sectionIdentifier).ForEach(i =>
                {
                    cells.Add(
                        CreateMoreTableViewCell(i,
                        !this.deactivatedEntries.Contains(i.Identifier))
                    );
                }
            );
            return cells;
        }

        /// <summary>
        /// Returns null instead of a cell when condition is false; callers either filter nulls or
        /// check for null before adding.
        /// </summary>
        private MoreTableViewCell CreateMoreTableViewCell(MorePageItem morePageItem, bool condition = true)
        {
            if (!condition)
            {
                return null;
            }

            var cell = new MoreTableViewCell
            {
                BindingContext = morePageItem,
            };
            // Every cell shares one handler, which reads the tapped item from the cell's
            // BindingContext.
            cell.Tapped += Cell_Tapped;
            return cell;
        }

        /// <summary>
        /// Ignores taps whose sender is not a cell bound to a MorePageItem. Otherwise it debounces
        /// by the item's Identifier over two seconds, so different items are debounced
        /// independently, and then runs the work on the main thread.
        /// </summary>
        private void Cell_Tapped(object sender, EventArgs e)
        {
            selectedCell = sender as MoreTableViewCell;
            if (!(selectedCell?.BindingContext is MorePageItem selectedCellContext))
                return;

            Debouncer.Debounce(selectedCellContext.Identifier, () => Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Execute action dependent on the button that was pressed
                    if (selectedCellContext.Action != null)
                    {
                        selectedCellContext.Action.Invoke();
                    }
                    else if (selectedCellContext.ContentPageProvider != null)
                    {
                        var page = selectedCellContext.ContentPageProvider.Invoke();
                        await OpenSettingsDetailPageAsync(page).ConfigureAwait(true);
                    }
                }
                catch (Exception exception)
                {
                    // Exceptions thrown while running the action or opening the page are logged
                    // rather than propagated.
                    Logger.Error("Error while tapping cell: " + exception.Message, exception);
                }
            }), TimeSpan.FromSeconds(2));
        }

        /// <summary>
        /// Hooks login/logout, the notification-popup message, push information messages and
        /// legal-text updates; every UI change is marshalled to the main thread.
        /// </summary>
        private void SubscribeEvents()
        {

            AuthManager.Instance.LoggedIn += (o, e) =>
            {
                // Login state is checked again inside the handler, and the cells are only rebuilt
                // if it is still true.
                if (AuthManager.Instance.IsLoggedIn)
                {
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                    {
                        // As in InitializeCells, the app-specific profile entries follow the profile cells.
                        ShowProfileCell();
                        // ShowProfileCell cleared the section, so the app-specific profile entries
                        // are added again, as in InitializeCells.
                        ProfilSection.AddRange(CreateAppSpecificCells("ProfilSection").Where(c => c != null));
                    });
                }
            };

            AuthManager.Instance.LoggedOut += (o, e) =>
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    // Resets the detail page to an empty placeholder, without the background
                    // colour used at tablet start-up.
                    this.SelectedItem = new ContentPage()
                    {
                        Content = new StackLayout
                        {
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                            VerticalOptions = LayoutOptions.CenterAndExpand
                        }
                    };
                    ShowLoginCell();
                });
            };

            // Subscribed with this page as the subscriber key; the payload string is shown as the
            // alert text.
            MessagingCenter.Subscribe<NavigationMessagingCenterManager, string>(this, "showDetailItem_NotificationPopup", (sender, openDetail) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Clearing the start-up statics here stops OnAppearing from showing the same
                    // message a second time.
                    StartupDetailPage = null;
                    StartupDetailItem = null;
                    DisplayAlertManager.Instance.ShowDisplayAlert("Wichtige Nachricht", openDetail, "OK");
                });

            });

            SharedCrossPlatformPushManager.Instance.informationMessageEvent += OnInformationMessageEvent;

            LegalService.Instance.LegalTextsFetchedEventHandler += LegalTextsFetchedEventHandler;
        }

        /// <summary>
        /// Rebuilds the About section on the main thread, because the event may arrive from the
        /// background fetch started in OnAppearing.
        /// </summary>
        private void LegalTextsFetchedEventHandler(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(InitializeAboutSection);
        }

        /// <summary>
        /// Shows push information messages as a popup. All of them share the one debounce key
        /// "InformationMessage" with a two-second window, so messages in quick succession are
        /// debounced together rather than per message.
        /// </summary>
        private void OnInformationMessageEvent(object sender, SharedComponents.Push.Event.ClientInformationMessageEvent e)
        {
            Debouncer.Debounce(
                "InformationMessage",
                    () => Device.BeginInvokeOnMainThread(
                        async () =>
                        {
                            // The popup closes after ten seconds or when its action is used; the
                            // action repeats the same text in a full alert.
                            await Navigation.PushPopupAsync(
                                new BaseNotificationPopup(
                                    new NotificationPopupData
                                    {
                                        Title = "Wichtige Nachricht",
                                        Text = e.message,
                                        Action = new Command(() =>
                                                DisplayAlertManager.Instance.ShowDisplayAlert(
                                                    "Wichtige Nachricht",
                                                    e.message, "OK")),
                                        TimeoutSeconds = 10,
                                        CloseOnAction = true,
                                        ActionIcon = "arrowRight.png",
                                        BackgroundColor =
                                            (Color)Application.Current.Resources
                                                ["ddNotificationWarning"],
                                        Icon = "ic_data_request.png"
                                    },
                                    true));

                        }),
                    TimeSpan.FromSeconds(2));
        }

        /// <summary>
        /// Opens home-area selection modally inside its own NavigationPage; continuing pushes the
        /// subscription page onto that inner stack.
        /// </summary>
        private void ShowHomeGeoAreaSelection()
        {
            Action actionBack = null;
            Action actionClose = null;

            // The first callback pops the whole modal and logs navigation failures as warnings;
            // the second callback does nothing.
            var homeGeoAreaSelectionPage = new HomeGeoAreaSelectionContentPage(
                async () =>
                {
                    try
                    {
                        await Navigation.PopModalAsync(true);
                    }
                    catch (Exception e)
                    {
                        Logger.Warn("[Navigation] " + e.Message, e);
                    }
                },
                () => { });
            var navPage = new NavigationPage(homeGeoAreaSelectionPage);
            // The back and close actions are created on the first continue and reused by later
            // ones, thanks to the null-coalescing assignments.
            homeGeoAreaSelectionPage.ContinueAction = async () =>
            {
                var firstRegPage = new GeoAreaSubscriptionContentPage(
                    actionBack ?? (actionBack = async () =>
                        {
                            try
                            {
                                // Back pops only within the inner navigation page, returning to
                                // home-area selection.
                                await navPage.Navigation.PopAsync(true);
                            }
                            catch (Exception e)
                            {
                                Logger.Warn("[Navigation] " + e.Message, e);
                            }
                        }),
                    actionClose ?? (actionClose = async () =>
                        {
                            try
                            {
                                // Close pops the modal from this page's navigation, dismissing the
                                // whole flow.
                                await Navigation.PopModalAsync();
                            }
                            catch (Exception e)
                            {
                                Logger.Warn("[Navigation] " + e.Message, e);
                            }
                        }),
                    homeGeoAreaSelectionPage.HomeGeoAreaChanged,
                    homeGeoAreaSelectionPage.SelectedHomeGeoArea,
                    homeGeoAreaSelectionPage.AvailableNearGeoAreas,
                    "Speichern");
                await navPage.Navigation.PushAsync(firstRegPage, true);
            };

            // The modal push is started and detached, so this method returns before the page is
            // shown.
            Navigation.PushModalAsync(navPage).RunDetached();
        }

        /// <summary>
        /// Checks run in this order: connectivity, whether the account supports a password change,
        /// user confirmation, then the request; each failed check ends the flow with its own alert.
        /// </summary>
        private void ChangePassword()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (!CrossConnectivity.Current.IsConnected)
                {
                    await DisplayAlert("Keine Internetverbindung", "Bitte prüfe deine Internetverbindung und versuche nochmal.", "Alles klar!");
                    return;
                }

                // When a password change is not possible, the user is told to change it with their
                // social-login provider instead.
                if (AuthManager.Instance.CanChangePassword())
                {
                    var confirm = await DisplayAlert("Passwort ändern?", "Wähle \"Bestätigen\" und wir senden dir eine Anleitung zum Ändern per E-Mail.",
                        "Bestätigen", "Abbrechen");

                    if (!confirm)
                    {
                        return;
                    }

                    try
                    {
                        // The email address comes from the locally stored own person. Any failure
                        // is decoded into an ErrorResponse and passed to HandleError.
                        await AuthManager.Instance.ChangePasswordAsync(PersonService.Instance.GetOwnPersonFromDB().Email);
                        await DisplayAlert("Passwort ändern", "Dir wurde eine E-Mail mit Anweisungen zur Passwortänderung zugeschickt.",
                            "OK");
                    }
                    catch (Exception e)
                    {
                        HandleError(new Utils().decodeException(e));
                    }
                }
                else
                {
                    await DisplayAlert("Passwort ändern",
                        "Du bist mit einem Social Media Account (Google oder Facebook) angemeldet. Um dein Passwort zu ändern musst du dies bei dem jeweiligen Anbieter machen.",
                        "OK");
                }
            });
        }

        /// <summary>
        /// Only the type "Unknown Error" gets its own message; every other type is logged with its
        /// type and gets one generic message. The alerts are not awaited.
        /// </summary>
        private void HandleError(RENLAVO.PlatformComponents.Service.Common.Exchange.Model.ErrorResponse error)
        {
            if (error.type == "Unknown Error")
            {
                Logger.Error($"[MoreTableViewContentPage] Unknown Error");
                DisplayAlert("Huch! Da lief etwas schief.", "Das tut uns Leid. Versuche es bitte später noch einmal.", "Alles klar!");
            }
            else
            {
                Logger.Error($"[MoreTableViewContentPage] Default Error: " + error.type);
                DisplayAlert("Fehler", "Leider ist hier irgendetwas schiefgegangen. Versuche es bitte später noch einmal.", "Alles klar!");
            }
        }

        /// <summary>
        /// On phones the page is pushed onto the navigation stack; on every other idiom it only
        /// becomes SelectedItem. In both cases the refresh message is sent afterwards, following
        /// the completed push on phones.
        /// </summary>
        private async Task OpenSettingsDetailPageAsync(ContentPage page)
        {
            if (Device.Idiom == TargetIdiom.Phone)
            {
                this.SelectedItem = page;
                await Navigation.PushAsync(this.SelectedItem).ConfigureAwait(true);
            }
            else
            {
                this.SelectedItem = page;
            }

            MoreMessagingCenterManager.Instance.sendRefreshDetailMessage();
        }

        /// <summary>
        /// Builds the version label from AppInfo. For example, version "1.2" with build "34" gives
        /// "Version: 1.2 (Buildnummer: 34)"; an empty build drops the parenthesis, and an empty
        /// version becomes "Unbekannt".
        /// </summary>
        private void UpdateVersionString()
        {
            try
            {
                string version = AppInfo.VersionString;
                string versionString = "Version: " + (string.IsNullOrEmpty(version) ? "Unbekannt" : version);

                string build = AppInfo.BuildString;
                string buildString = string.IsNullOrEmpty(build) ? "" : " (Buildnummer: " + build + ")";

                VersionLabel.Text = versionString + buildString;
            }
            catch (Exception exception)
            {
                // On any exception the label falls back to the unknown-version text, so it is
                // never left unset.
                Logger.Error("Error UpdateVersionString: " + exception.Message, exception);
                VersionLabel.Text = "Version: Unbekannt";
            }
        }

        #endregion
    }
}
