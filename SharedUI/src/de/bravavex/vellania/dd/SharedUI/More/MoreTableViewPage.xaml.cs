/*
 * Builds and runs the "more" settings menu. It is a table of sections whose cells are filled in
 * code, laid out differently for logged-in and logged-out users. Each tapped cell leads to a
 * detail page, a popup, an external link or an account action. Each cell carries a
 * MoreTableViewCellModel, and Cell_Tapped and OpenSettingsDetail switch on its Identifier. Static
 * fields let other code preselect a detail before the page appears and hide menu entries for every
 * instance. Legal-text cells are rebuilt on a worker thread and swapped into AboutSection on the
 * main thread; on phones detail pages are pushed, on tablets only SelectedItem changes.
 */
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using RENLAVO.PlatformComponents.Service.Person;
using BaseComponents;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using de.bravavex.vellania.dd.SharedComponents;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using de.bravavex.vellania.dd.SharedComponents.Push;
using de.bravavex.vellania.dd.SharedComponents.Push.Event;
using de.bravavex.vellania.dd.SharedUI.More.Achievements;
using de.bravavex.vellania.dd.SharedUI.More.Information;
using de.bravavex.vellania.dd.SharedUI.Notification;
using de.bravavex.vellania.dd.SharedUI.Util;
using de.bravavex.vellania.dd.SharedUI.Util.Media;
using Microsoft.AppCenter.Analytics;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using SharedUI.More.Legal;
using SharedUI.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using de.bravavex.vellania.dd.SharedUI.More.Notifications;
using de.bravavex.vellania.dd.SharedUI.More.DeveloperView;
using IO.Swagger.Client;
using IO.Swagger.Model;
using SharedUI.More;
using RENLAVO.PlatformComponents.Service.Legal;
using de.bravavex.vellania.dd.SharedUI.More.Profile;
using de.bravavex.vellania.dd.SharedUI.More.Account;
using de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection;

namespace de.bravavex.vellania.dd.SharedUI.More
{
    [Obsolete("Use MoreTableViewContentPage instead")]
    public partial class MoreTableViewPage : BaseContentPage
    {
        /// <summary>
        /// The detail page chosen last. On phones it is also pushed onto the navigation stack. On
        /// tablets, assigning it is the only effect of opening a detail, so a tablet layout sees
        /// the choice only through this property.
        /// </summary>
        public ContentPage SelectedItem { get; private set; }

        /// <summary>
        /// Link appended to the share text. When it is empty, ShareCell is left out of AboutSection
        /// and CreateLegalTextEntries expects one non-legal cell instead of two.
        /// </summary>
        private string AppDownloadLink;

        /// <summary>
        /// Name of a SettingsMenuIdentifier member, or the value "NotificationPopup", to open on
        /// the next OnAppearing. It is static so it can be set before any instance exists, and it
        /// is cleared once used.
        /// </summary>
        public static string StartupDetailPage;

        /// <summary>
        /// Message text shown as an alert when StartupDetailPage is "NotificationPopup". It is
        /// cleared together with StartupDetailPage.
        /// </summary>
        public static string StartupDetailItem;

        /// <summary>
        /// Entries to hide, shared by every instance. They are applied through deleteCells during
        /// construction and checked again each time ShowProfileCell rebuilds the profile cells.
        /// </summary>
        public static List<SettingsMenuIdentifier> DeactivatedSettingMenuEntries { get; set; } = new List<SettingsMenuIdentifier>();

        /// <summary>
        /// While true, OnAppearing removes AppSection from the table. SetAppspecificCells and the
        /// app-specific constructor set it to false so the supplied items stay visible.
        /// </summary>
        public bool deleteAppSection = true;

        /// <summary>
        /// Last cell tapped. Cell_Tapped sets it, and it is shared across instances.
        /// </summary>
        public static MoreTableViewCell selectedCell;
        /// <summary>
        /// Pages supplied with the app-specific items, one per slot. OpenSettingsDetail pushes the
        /// stored instance itself, so repeated taps reuse one page object rather than creating a
        /// new one as the other entries do.
        /// </summary>
        private ContentPage AppSpecificPage1 { get; set; }
        private ContentPage AppSpecificPage2 { get; set; }
        private ContentPage AppSpecificPage3 { get; set; }
        private ContentPage AppSpecificPage4 { get; set; }
        private ContentPage AppSpecificPage5 { get; set; }

        /// <summary>
        /// An empty link means no share entry. The order matters: InitializeComponent creates the
        /// XAML sections and cells that every later step touches, and the tablet detail is chosen
        /// before the cells are built.
        /// </summary>
        public MoreTableViewPage(string appDownloadLink = "")
        {
            InitializeComponent();

            NavigationPage.SetHasBackButton(this, true);
            NavigationPage.SetBackButtonTitle(this, "");

            AppDownloadLink = appDownloadLink;

            if (Device.Idiom == TargetIdiom.Tablet)
            {
                // Only tablets get a SelectedItem at start-up; phones have none until a cell is
                // tapped.
                InitializeTabletSelectedDetailView();
            }

            InitializeCells();

            SubscribeEvents();
        }

        /// <summary>
        /// Gives tablets a detail to show from the start. When logged in it is the profile page;
        /// otherwise it is an empty centred page using the ddPageBackgroundColorMediumLight
        /// resource colour.
        /// </summary>
        private void InitializeTabletSelectedDetailView()
        {
            using (PerformanceLogger.LogRegion("MoreTableViewPage.InitializeTabletSelectedDetailView"))
            {
                if (AuthManager.Instance.IsLoggedIn)
                {
                    SelectedItem = new MyProfile();
                }
                else
                {
                    SelectedItem = new ContentPage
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
        /// Gives the XAML-declared cells their models, starts the first legal-text build, hides
        /// deactivated entries and writes the version label. The profile section is filled first
        /// because deleteCells, called near the end, looks up profile cells that must already be
        /// there.
        /// </summary>
        private void InitializeCells()
        {
            using (PerformanceLogger.LogRegion("MoreTableViewPage.InitializeCells"))
            {

                // Profil cell
                // anzeigen je nachdem ob User eingeloggt ist

                if (!AuthManager.Instance.IsLoggedIn)
                {
                    // Login versus profile is decided once here. Later changes arrive through the
                    // LoggedIn and LoggedOut handlers added in SubscribeEvents.
                    ShowLoginCell();
                }
                else
                {
                    ShowProfileCell();
                }

                // Setting cells
                HelpCell.BindingContext = new MoreTableViewCellModel()
                {
                    HasIcon = true,
                    IconSource = "icon_help.png",
                    CellLabel = "Hilfe erhalten",
                    Identifier = SettingsMenuIdentifier.HELP
                };

                SupportCell.BindingContext = new MoreTableViewCellModel()
                {
                    HasIcon = true,
                    IconSource = "icon_faq.png",
                    CellLabel = "Häufige Fragen & Antworten",
                    Identifier = SettingsMenuIdentifier.SUPPORT
                };

                // ShareCell is not placed by this method. CreateLegalTextEntries puts it at the
                // top of AboutSection only when a download link is set, and re-adds
                // OpenSourceLicenceCell last on every rebuild.
                ShareCell.BindingContext = new MoreTableViewCellModel()
                {
                    CellLabel = "Freunde zu " + AppInfo.Name + " einladen",
                    Identifier = SettingsMenuIdentifier.SHARE
                };

                OpenSourceLicenceCell.BindingContext = new MoreTableViewCellModel()
                {
                    CellLabel = $"Open-Source-Lizenzen",
                    Identifier = SettingsMenuIdentifier.OPENSOURCELICENCE
                };

                NotificationCell.BindingContext = new MoreTableViewCellModel()
                {
                    CellLabel = "Benachrichtigungen",
                    Identifier = SettingsMenuIdentifier.NOTIFICATION
                };

                // ArrowVisible false, here and on the two logout cells, marks entries that run an
                // action in OpenSettingsDetail rather than opening a detail page.
                PasswordChangeCell.BindingContext = new MoreTableViewCellModel()
                {
                    CellLabel = "Passwort ändern",
                    Identifier = SettingsMenuIdentifier.PASSWORD,
                    ArrowVisible = false
                };

                DataReportCell.BindingContext = new MoreTableViewCellModel()
                {
                    CellLabel = "Daten anfordern",
                    Identifier = SettingsMenuIdentifier.DataReport
                };

                DeleteAccountCell.BindingContext = new MoreTableViewCellModel()
                {
                    CellLabel = "Konto löschen",
                    Identifier = SettingsMenuIdentifier.DeleteAccount
                };

                LogoutAllCell.BindingContext = new MoreTableViewCellModel()
                {
                    CellLabel = "Von allen Geräten abmelden",
                    Identifier = SettingsMenuIdentifier.LogoutAll,
                    ArrowVisible = false
                };

                LogoutCell.BindingContext = new MoreTableViewCellModel()
                {
                    CellLabel = "Abmelden",
                    Identifier = SettingsMenuIdentifier.LOGOUT,
                    ArrowVisible = false
                };

                // The first build runs off the main thread with whatever texts LegalService
                // already holds. Subscribing afterwards makes each later fetched event rebuild the
                // section the same way.
                Task.Run(CreateLegalTextEntries).RunDetached();
                LegalService.Instance.LegalTextsFetchedEventHandler += LegalTextsFetchedEventHandler;

                //DeleteCells
                if (DeactivatedSettingMenuEntries?.Count > 0)
                {
                    // Runs with the static list. ProfilSection is already filled above, so profile
                    // entries can be found and removed. APPSPECIFIC entries are matched again by
                    // the app-specific constructor once AppSection has cells.
                    deleteCells(DeactivatedSettingMenuEntries);
                }

                SetVersionString();
            }
        }

        /// <summary>
        /// Hooks up login state, two MessagingCenter messages and two push events. The handlers
        /// change the table, the detail or navigation, so their UI work is posted to the main
        /// thread.
        /// </summary>
        private void SubscribeEvents()
        {
            AuthManager.Instance.LoggedIn += (o, e) =>
            {
                // IsLoggedIn is checked again inside the handler. Profile cells are built only
                // while the state still reports a login.
                if (AuthManager.Instance.IsLoggedIn)
                {
                    Device.BeginInvokeOnMainThread(ShowProfileCell);
                }
            };

            AuthManager.Instance.LoggedOut += (o, e) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Resets the detail to a blank page so no profile page stays selected after
                    // logout. Unlike the tablet start-up page, this one sets no background colour.
                    SelectedItem = new ContentPage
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

            //messages via MessagingCenter
            MessagingCenter.Subscribe(this, "openDetailPage_More", (NavigationMessagingCenterManager sender, string openDetail) =>
            {
                // The string must be a SettingsMenuIdentifier name; for example "NOTIFICATION"
                // opens NotificationSetting, and names that do not parse are ignored.
                // StartupDetailPage is cleared first so the next OnAppearing does not open a page
                // as well.
                Device.BeginInvokeOnMainThread(() =>
                {
                    StartupDetailPage = null;
                    if (Enum.TryParse(openDetail, out SettingsMenuIdentifier Identifier))
                    {
                        OpenSettingsDetail(Identifier);
                    }

                });
            });

            //messages via MessagingCenter
            MessagingCenter.Subscribe(this, "showDetailItem_NotificationPopup", (NavigationMessagingCenterManager sender, string openDetail) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    StartupDetailPage = null;
                    StartupDetailItem = null;
                    // Shows the message as a plain alert. Both start-up fields are cleared
                    // beforehand so OnAppearing does not show it a second time.
                    DisplayAlertManager.Instance.ShowDisplayAlert("Wichtige Nachricht", openDetail, "OK");
                });
            });

            // The feature flag is read once, when the subscription is made. Enabling it later does
            // not add the handler for this instance.
            if (FeatureManager.IsFeatureEnabled("Achievements"))
            {
                SharedCrossPlatformPushManager.Instance.achievementAchieved += AchievementNotification;
            }

            // Information messages are subscribed regardless of any feature flag and handled by
            // OnInformationMessageEvent.
            SharedCrossPlatformPushManager.Instance.informationMessageEvent += OnInformationMessageEvent;
        }

        /// <summary>
        /// Rebuilds on a worker thread, the same way as the initial build in InitializeCells.
        /// </summary>
        private void LegalTextsFetchedEventHandler(object sender, EventArgs e)
        {
            Task.Run(CreateLegalTextEntries).RunDetached();
        }

        /// <summary>
        /// Rebuilds AboutSection from the current legal texts. When texts exist, the section is
        /// replaced only if its size differs from the text count plus bonus cells, or if the
        /// LEGALTEXT references differ from the text IDs in value or order; otherwise it is left
        /// untouched. When there are no texts, three fixed legal cells are rebuilt every time.
        /// Cells are created on the calling thread, and the section changes only inside
        /// BeginInvokeOnMainThread.
        /// </summary>
        private void CreateLegalTextEntries()
        {
            using (PerformanceLogger.LogRegion("MoreTableViewPage.CreateLegalTextEntries"))
            {
                // The first bonus cell is OpenSourceLicenceCell; the second is ShareCell when a
                // link exists. For example, three legal texts and a download link give an expected
                // section size of 3 + 2 = 5.
                int bonusSections = string.IsNullOrEmpty(AppDownloadLink) ? 1 : 2;
                List<ClientLegalText> legalTexts = LegalService.Instance.GetAllLegalTexts();
                if (legalTexts.Count > 0)
                {
                    List<string> legalTextIds = legalTexts.Select(t => t.Id).ToList();
                    // Example: the section holds ShareCell, legal cells "a" and "b", and the
                    // licence cell, which is 4 cells. If the service now returns IDs "a" and "c",
                    // the count matches but the reference sequence differs, so the section is
                    // rebuilt. Cells without a MoreTableViewCellModel have no LEGALTEXT identifier
                    // and are filtered out by the Where.
                    if (AboutSection.Count != legalTexts.Count + bonusSections || !AboutSection.Where(c => (c.BindingContext as MoreTableViewCellModel)?.Identifier == SettingsMenuIdentifier.LEGALTEXT).Select(c => (c.BindingContext as MoreTableViewCellModel)?.Reference).SequenceEqual(legalTextIds))
                    {
                        List<MoreTableViewCell> legalCells = new List<MoreTableViewCell>();
                        foreach (ClientLegalText legalText in legalTexts)
                        {
                            MoreTableViewCell legalTextCell = new MoreTableViewCell
                            {
                                BindingContext = new MoreTableViewCellModel
                                {
                                    CellLabel = legalText.Name,
                                    Identifier = SettingsMenuIdentifier.LEGALTEXT,
                                    Reference = legalText.Id,
                                }
                            };
                            // Each new cell is wired to Cell_Tapped. Its model's Reference carries
                            // the legal text ID on to LegalContentPage.
                            legalTextCell.Tapped += Cell_Tapped;
                            legalCells.Add(legalTextCell);
                        }
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // Final order: the optional ShareCell, then the legal cells in service
                            // order, then the licence cell last.
                            AboutSection.Clear();
                            if (!string.IsNullOrEmpty(AppDownloadLink))
                            {
                                AboutSection.Add(ShareCell);
                            }
                            AboutSection.AddRange(legalCells);
                            AboutSection.Add(OpenSourceLicenceCell);
                        });
                    }
                }
                else
                {
                    // Fallback when the service returns no texts: three fixed entries, each
                    // opening About with its own identifier.
                    MoreTableViewCell registerTermsOfUseCell = new MoreTableViewCell
                    {
                        BindingContext = new MoreTableViewCellModel
                        {
                            CellLabel = "Registrierungsbedingungen",
                            Identifier = SettingsMenuIdentifier.REGISTERTERMSOFUSE
                        }
                    };
                    registerTermsOfUseCell.Tapped += Cell_Tapped;
                    MoreTableViewCell termsOfUseCell = new MoreTableViewCell
                    {
                        BindingContext = new MoreTableViewCellModel
                        {
                            CellLabel = "Nutzungsbedingungen",
                            Identifier = SettingsMenuIdentifier.TERMOFUSE
                        }
                    };
                    termsOfUseCell.Tapped += Cell_Tapped;
                    MoreTableViewCell dataPrivacyCell = new MoreTableViewCell
                    {
                        BindingContext = new MoreTableViewCellModel
                        {
                            CellLabel = "Datenschutzrichtlinie",
                            Identifier = SettingsMenuIdentifier.PRIVACYPOLICY
                        }
                    };
                    dataPrivacyCell.Tapped += Cell_Tapped;
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        AboutSection.Clear();
                        if (!string.IsNullOrEmpty(AppDownloadLink))
                        {
                            AboutSection.Add(ShareCell);
                        }
                        AboutSection.Add(registerTermsOfUseCell);
                        AboutSection.Add(termsOfUseCell);
                        AboutSection.Add(dataPrivacyCell);
                        AboutSection.Add(OpenSourceLicenceCell);
                    });
                }
            }
        }

        /// <summary>
        /// Runs on every appearance. It removes AppSection unless app items were supplied, handles
        /// any preselected detail, and then starts a legal-text fetch without waiting for it. The
        /// section changes only when LegalService raises the event subscribed in InitializeCells.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Runs on every appearance. After the first removal, AppSection is no longer part of
            // Root.
            if (deleteAppSection)
                TableView.Root.Remove(AppSection);

            //navigate to page
            if (StartupDetailPage != null)
            {
                // "NotificationPopup" is a fixed value that shows StartupDetailItem as an alert.
                // Any other value is parsed as a SettingsMenuIdentifier name, and a value that
                // does not parse is dropped.
                if (StartupDetailPage == "NotificationPopup")
                {
                    DisplayAlertManager.Instance.ShowDisplayAlert("Wichtige Nachricht", StartupDetailItem, "OK");
                }
                else
                {
                    if (Enum.TryParse(StartupDetailPage, out SettingsMenuIdentifier Identifier))
                    {
                        OpenSettingsDetail(Identifier);
                    }
                }

                // Cleared after use so that returning to this page later does not repeat the
                // navigation.
                StartupDetailPage = null;
                StartupDetailItem = null;
            }

            // Raises PropertyChanged with the name "OnAppearing" for any listener that watches
            // that name.
            OnPropertyChanged(nameof(OnAppearing));

            Task.Run(async () => await LegalService.Instance.FetchLegalTextsAsync().ConfigureAwait(false)).RunDetached();
        }

        /// <summary>
        /// Logged-out layout. ProfilSection holds only the login cell, plus the developer cell on
        /// matching backends, and AccountSection is taken out of the table. The method does nothing
        /// when ProfilSection is null.
        /// </summary>
        private void ShowLoginCell()
        {
            if (ProfilSection == null)
                return;

            ProfilSection.Clear();
            MoreTableViewCell loginCell = new MoreTableViewCell
            {
                BindingContext = new MoreTableViewCellModel
                {
                    HasIcon = true,
                    IconSource = "icon_signin.png",
                    CellLabel = "Anmelden",
                    ArrowVisible = false,
                    Identifier = SettingsMenuIdentifier.LOGIN
                }
            };
            loginCell.Tapped += Cell_Tapped;
            ProfilSection.Add(loginCell);

            AddDeveloperCell();
            // ShowProfileCell adds AccountSection back when a profile is shown.
            TableView.Root.Remove(AccountSection);
        }

        /// <summary>
        /// Adds a Developer View cell only when ApiClient.BaseUrl contains "dev" or "stage". The
        /// pattern is unanchored, so the text may appear anywhere in the URL. Both the login and
        /// profile layouts call this right after clearing ProfilSection, so the cell appears once
        /// per rebuild.
        /// </summary>
        private void AddDeveloperCell()
        {
            if (!Regex.Match(ApiClient.BaseUrl, "(dev)|(stage)").Success)
            {
                return;
            }
            MoreTableViewCell developerViewCell = new MoreTableViewCell();
            developerViewCell.Tapped += Cell_Tapped;
            ProfilSection.Add(developerViewCell);
            developerViewCell.BindingContext = new MoreTableViewCellModel
            {
                CellLabel = "Developer View",
                Identifier = SettingsMenuIdentifier.DEVELOPERVIEW
            };
        }

        /// <summary>
        /// Logged-in layout. ProfilSection gets the profile cell, then the geo-area, balance and
        /// achievement cells unless DeactivatedSettingMenuEntries lists them, then the developer
        /// cell. Achievements also need the feature flag. Because the list is checked here, hidden
        /// entries stay hidden after a later login even though deleteCells does not run again.
        /// </summary>
        private void ShowProfileCell()
        {
            if (ProfilSection == null)
                return;

            ProfilSection.Clear();
            MoreTableViewCell myProfileCell = new MoreTableViewCell
            {
                AutomationId = "MyProfileCell",
                BindingContext = new MoreTableViewCellModel
                {
                    HasIcon = true,
                    IconSource = "icon_list_3.png",
                    CellLabel = "Mein Profil",
                    Identifier = SettingsMenuIdentifier.MYPROFILE
                }
            };
            myProfileCell.Tapped += Cell_Tapped;
            ProfilSection.Add(myProfileCell);

            if (!DeactivatedSettingMenuEntries.Contains(SettingsMenuIdentifier.GeoAreaSelection))
            {
                MoreTableViewCell geoAreaSelectionCell = new MoreTableViewCell
                {
                    BindingContext = new MoreTableViewCellModel
                    {
                        HasIcon = true,
                        IconSource = "icon_geoarea.png",
                        CellLabel = "Heimatgemeinde & Empfang",
                        Identifier = SettingsMenuIdentifier.GeoAreaSelection
                    }
                };
                geoAreaSelectionCell.Tapped += Cell_Tapped;
                ProfilSection.Add(geoAreaSelectionCell);
            }

            if (!DeactivatedSettingMenuEntries.Contains(SettingsMenuIdentifier.ACCOUNTBALANCE))
            {
                MoreTableViewCell accountBalance = new MoreTableViewCell
                {
                    BindingContext = new MoreTableViewCellModel
                    {
                        HasIcon = true,
                        IconSource = "icon_list_4.png",
                        CellLabel = "Kontostand",
                        Identifier = SettingsMenuIdentifier.ACCOUNTBALANCE
                    }
                };
                accountBalance.Tapped += Cell_Tapped;
                ProfilSection.Add(accountBalance);
            }

            if (!DeactivatedSettingMenuEntries.Contains(SettingsMenuIdentifier.ACHIEVEMENT) && FeatureManager.IsFeatureEnabled("Achievements"))
            {
                MoreTableViewCell achievementCell = new MoreTableViewCell
                {
                    BindingContext = new MoreTableViewCellModel
                    {
                        HasIcon = true,
                        IconSource = "icon_list_5.png",
                        CellLabel = "Auszeichnungen",
                        Identifier = SettingsMenuIdentifier.ACHIEVEMENT
                    }
                };
                achievementCell.Tapped += Cell_Tapped;
                ProfilSection.Add(achievementCell);
            }

            AddDeveloperCell();

            // The guard avoids adding AccountSection twice. Add appends, so a restored
            // AccountSection ends up last in Root.
            if (!TableView.Root.Contains(AccountSection))
            {
                TableView.Root.Add(AccountSection);
            }
        }

        /// <summary>
        /// App-specific constructor. It first runs the basic constructor, which already applied
        /// deleteCells once before the app items existed. It then fills AppSection and applies
        /// deleteCells again so hidden APPSPECIFIC entries are matched against the cells just
        /// added.
        /// </summary>
        public MoreTableViewPage(string sectionTitle, MoreItem[] appspecificItems, string appDownloadLink = "") : this(appDownloadLink)
        {
            deleteAppSection = false;

            SetAppspecificCells(sectionTitle, appspecificItems);

            // OnPropertyChanged without an argument raises PropertyChanged with the caller name
            // filled in by CallerMemberName.
            OnPropertyChanged();


            if (DeactivatedSettingMenuEntries != null && DeactivatedSettingMenuEntries.Count > 0)
            {
                deleteCells(DeactivatedSettingMenuEntries);
            }

        }

        /// <summary>
        /// Fills AppSection from up to five items. Index i maps to identifier APPSPECIFIC(i+1) and
        /// field AppSpecificPage(i+1); items past the fifth are ignored. A null slot is skipped
        /// without shifting later ones, so items [A, null, C] give cells APPSPECIFIC1 and
        /// APPSPECIFIC3. An empty or null array, or a null first item, takes AppSection out of the
        /// table, though the section is still cleared and titled.
        /// </summary>
        public void SetAppspecificCells(string sectionTitle, MoreItem[] appspecificItems)
        {
            deleteAppSection = false;

            if (appspecificItems == null || appspecificItems.Length == 0 || appspecificItems[0] == null)
                TableView.Root.Remove(AppSection);

            if (AppSection == null)
                return;

            AppSection.Clear();
            AppSection.Title = sectionTitle;
            if (appspecificItems != null && appspecificItems.Length >= 1 && appspecificItems[0] != null)
            {
                MoreTableViewCell cell1 = new MoreTableViewCell
                {
                    BindingContext = new MoreTableViewCellModel
                    {
                        HasIcon = appspecificItems[0].hasIcon,
                        IconSource = appspecificItems[0].imgSource,
                        CellLabel = appspecificItems[0].title,
                        Identifier = SettingsMenuIdentifier.APPSPECIFIC1
                    }
                };
                // The page is stored for OpenSettingsDetail. If a later call leaves out this slot,
                // the earlier page stays in the field.
                AppSpecificPage1 = appspecificItems[0].content;
                cell1.Tapped += Cell_Tapped;
                AppSection.Add(cell1);
            }

            if (appspecificItems != null && appspecificItems.Length >= 2 && appspecificItems[1] != null)
            {
                MoreTableViewCell cell2 = new MoreTableViewCell
                {
                    BindingContext = new MoreTableViewCellModel
                    {
                        HasIcon = appspecificItems[1].hasIcon,
                        IconSource = appspecificItems[1].imgSource,
                        CellLabel = appspecificItems[1].title,
                        Identifier = SettingsMenuIdentifier.APPSPECIFIC2

                    }
                };
                AppSpecificPage2 = appspecificItems[1].content;
                cell2.Tapped += Cell_Tapped;
                AppSection.Add(cell2);
            }

            if (appspecificItems != null && appspecificItems.Length >= 3 && appspecificItems[2] != null)
            {
                MoreTableViewCell cell3 = new MoreTableViewCell
                {
                    BindingContext = new MoreTableViewCellModel
                    {
                        HasIcon = appspecificItems[2].hasIcon,
                        IconSource = appspecificItems[2].imgSource,
                        CellLabel = appspecificItems[2].title,
                        Identifier = SettingsMenuIdentifier.APPSPECIFIC3
                    }
                };
                AppSpecificPage3 = appspecificItems[2].content;
                cell3.Tapped += Cell_Tapped;
                AppSection.Add(cell3);
            }

            if (appspecificItems != null && appspecificItems.Length >= 4 && appspecificItems[3] != null)
            {
                MoreTableViewCell cell4 = new MoreTableViewCell
                {
                    BindingContext = new MoreTableViewCellModel
                    {
                        HasIcon = appspecificItems[3].hasIcon,
                        IconSource = appspecificItems[3].imgSource,
                        CellLabel = appspecificItems[3].title,
                        Identifier = SettingsMenuIdentifier.APPSPECIFIC4
                    }
                };
                AppSpecificPage4 = appspecificItems[3].content;
                cell4.Tapped += Cell_Tapped;
                AppSection.Add(cell4);
            }

            if (appspecificItems != null && appspecificItems.Length >= 5 && appspecificItems[4] != null)
            {
                MoreTableViewCell cell5 = new MoreTableViewCell
                {
                    BindingContext = new MoreTableViewCellModel
                    {
                        HasIcon = appspecificItems[4].hasIcon,
                        IconSource = appspecificItems[4].imgSource,
                        CellLabel = appspecificItems[4].title,
                        Identifier = SettingsMenuIdentifier.APPSPECIFIC5
                    }
                };
                AppSpecificPage5 = appspecificItems[4].content;
                cell5.Tapped += Cell_Tapped;
                AppSection.Add(cell5);
            }

            OnPropertyChanged();
        }

        /// <summary>
        /// Turns a tap into an OpenSettingsDetail call. The model's Reference is passed as the
        /// reference, and the first space-separated word of the label becomes the title. For
        /// example, the label "Datenschutz Hinweise" passes "Datenschutz", and an empty label
        /// passes "". Taps on cells without a MoreTableViewCellModel do nothing.
        /// </summary>
        private void Cell_Tapped(object sender, EventArgs e)
        {
            selectedCell = sender as MoreTableViewCell;
            if (selectedCell != null)
            {
                if (!(selectedCell.BindingContext is MoreTableViewCellModel model)) return;

                string reference = "";
                if (!string.IsNullOrEmpty(model.CellLabel))
                {
                    reference = model.CellLabel.Split(" ")[0];
                }

                OpenSettingsDetail(model.Identifier, model.Reference, reference);
            }
        }

        /// <summary>
        /// Central dispatcher, used by taps, the openDetailPage_More message and OnAppearing. Page
        /// identifiers go through OpenSettingsDetailPage, while LOGIN, PASSWORD and the logout
        /// entries run actions. GeoAreaSelection and SHARE go through Debouncer for 2 seconds under
        /// their own keys. After the switch, every identifier, including ones without a case, sends
        /// the refresh detail message.
        /// </summary>
        private void OpenSettingsDetail(SettingsMenuIdentifier Identifier, string reference = null, string title = null)
        {
            switch (Identifier)
            {
                case SettingsMenuIdentifier.LOGIN:
                    AuthManager.Instance.TriggerLogin();
                    break;
                case SettingsMenuIdentifier.MYPROFILE:
                    OpenSettingsDetailPage(new MyProfile());
                    break;
                case SettingsMenuIdentifier.ACCOUNTBALANCE:
                    OpenSettingsDetailPage(new AccountBalance());
                    break;
                case SettingsMenuIdentifier.ACHIEVEMENT:
                    OpenSettingsDetailPage(new AchievementPage());
                    break;
                case SettingsMenuIdentifier.HELP:
                    // Tries the configured support link first. The in-app Contact page opens only
                    // when the link is blank or the launcher reports it cannot be opened.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        //Fallback to in-App
                        bool openHelpPage = !string.IsNullOrWhiteSpace(SharedSettings.SupportLink) && await Launcher.CanOpenAsync(SharedSettings.SupportLink);
                        if (openHelpPage)
                        {
                            await Launcher.OpenAsync(SharedSettings.SupportLink);
                        }
                        else
                        {
                            OpenSettingsDetailPage(new Contact());
                        }
                    });
                    break;
                case SettingsMenuIdentifier.NOTIFICATION:
                    OpenSettingsDetailPage(new NotificationSetting());
                    break;
                case SettingsMenuIdentifier.OPENSOURCELICENCE:
                    OpenSettingsDetailPage(new About(SettingsMenuIdentifier.OPENSOURCELICENCE));
                    break;
                case SettingsMenuIdentifier.DEVELOPERVIEW:
                    OpenSettingsDetailPage(new DeveloperViewPage());
                    break;
                case SettingsMenuIdentifier.APPSPECIFIC1:
                    OpenSettingsDetailPage(AppSpecificPage1);
                    break;
                case SettingsMenuIdentifier.APPSPECIFIC2:
                    OpenSettingsDetailPage(AppSpecificPage2);
                    break;
                case SettingsMenuIdentifier.APPSPECIFIC3:
                    OpenSettingsDetailPage(AppSpecificPage3);
                    break;
                case SettingsMenuIdentifier.APPSPECIFIC4:
                    OpenSettingsDetailPage(AppSpecificPage4);
                    break;
                case SettingsMenuIdentifier.APPSPECIFIC5:
                    OpenSettingsDetailPage(AppSpecificPage5);
                    break;
                case SettingsMenuIdentifier.LEGALTEXT:
                    // reference is the legal text ID from the cell's model. title is the first
                    // label word from Cell_Tapped; on the message and start-up paths, both are
                    // null.
                    OpenSettingsDetailPage(new LegalContentPage(reference, title));
                    break;
                case SettingsMenuIdentifier.PASSWORD:
                    ChangePassword();
                    break;
                case SettingsMenuIdentifier.DataReport:
                    OpenSettingsDetailPage(new DataReportPage());
                    break;
                case SettingsMenuIdentifier.DeleteAccount:
                    OpenSettingsDetailPage(new DeleteAccountPage());
                    break;
                case SettingsMenuIdentifier.LogoutAll:
                    // The refresh and analytics event run only after the server logout completes.
                    // Failures are shown to the user as an alert.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            await PersonService.Instance.LogoutFromAllAsync();
                            MoreMessagingCenterManager.Instance.sendRefreshDetailMessage();
                            Analytics.TrackEvent("Log out from all devices");
                        }
                        catch (Exception e)
                        {
                            HandleError(new Utils().decodeException(e));
                        }
                    });
                    break;
                case SettingsMenuIdentifier.LOGOUT:
                    // Unlike LogoutAll, this logout is not awaited, so the refresh message and
                    // analytics event follow immediately.
                    AuthManager.Instance.Logout();
                    MoreMessagingCenterManager.Instance.sendRefreshDetailMessage();
                    Analytics.TrackEvent("Log out actively");
                    break;
                case SettingsMenuIdentifier.REGISTERTERMSOFUSE:
                    OpenSettingsDetailPage(new About(SettingsMenuIdentifier.REGISTERTERMSOFUSE));
                    break;
                case SettingsMenuIdentifier.TERMOFUSE:
                    OpenSettingsDetailPage(new About(SettingsMenuIdentifier.TERMOFUSE));
                    break;
                case SettingsMenuIdentifier.PRIVACYPOLICY:
                    OpenSettingsDetailPage(new About(SettingsMenuIdentifier.PRIVACYPOLICY));
                    break;
                case SettingsMenuIdentifier.GeoAreaSelection:
                    // Routed through Debouncer for 2 seconds under its own key, separate from the
                    // detail-page key.
                    Debouncer.Debounce("PushHomeGeoAreaSelectionContentPage",
                    ShowHomeGeoAreaSelection,
                    TimeSpan.FromSeconds(2));
                    break;
                case SettingsMenuIdentifier.SHARE:
                    Debouncer.Debounce("ShareApp", OnShareCellTapped, TimeSpan.FromSeconds(2));
                    break;
                default:
                    break;
            }
            // Sent for every identifier after the switch. For LogoutAll it therefore fires before
            // the awaited server logout finishes, and that case sends another one once the logout
            // completes.
            MoreMessagingCenterManager.Instance.sendRefreshDetailMessage();
        }

        /// <summary>
        /// Shows home geo-area selection as a modal NavigationPage. Closing the selection page pops
        /// the modal. Continuing pushes a GeoAreaSubscriptionContentPage onto the same navigation
        /// page; its back action pops just that page, and its completion closes the whole modal. A
        /// failed pop is logged as a warning instead of being thrown.
        /// </summary>
        private void ShowHomeGeoAreaSelection()
        {
            Action modalCloseAction = async () =>
            {
                try
                {
                    await Navigation.PopModalAsync();
                }
                catch (Exception e)
                {
                    Logger.Warn("[Navigation] " + e.Message, e);
                }
            };
            // Passed as a no-op, so cancelling adds no work in this page.
            Action additionalCancelAction = () =>
            {
            };
            HomeGeoAreaSelectionContentPage homeGeoAreaSelectionPage =
                new HomeGeoAreaSelectionContentPage(
                    modalCloseAction,
                    additionalCancelAction
                );

            // create a navigation page that contains the current HomeGeoAreaSelectionContentPage so that
            // a GeoAreaSubscriptionContentPage we might create can be pushed on it, if necessary
            NavigationPage navPage = new NavigationPage(homeGeoAreaSelectionPage);

            homeGeoAreaSelectionPage.ContinueAction = async () =>
            {
                // always pop the GeoAreaSubscriptionContentPage, everytime we push a new one
                Action popGeoAreaSelectionPage = async () =>
                {
                    try
                    {
                        await navPage.Navigation.PopAsync();
                    }
                    catch (Exception e)
                    {
                        Logger.Warn("[Navigation] " + e.Message, e);
                    }
                };
                // when the GeoAreaSubscriptionContentPage is confirmed, dismiss the modal with the registration steps, go back to where we came from
                Action completedAction = modalCloseAction ??= async () =>
                {
                    try
                    {
                        await Navigation.PopModalAsync();
                    }
                    catch (Exception e)
                    {
                        Logger.Warn("[Navigation] " + e.Message, e);
                    }
                };
                // completedAction is modalCloseAction itself, because ??= keeps a value that is
                // already assigned. The selection page's current state is handed over: the changed
                // flag, the chosen home area and the nearby areas, along with the string
                // "Speichern".
                GeoAreaSubscriptionContentPage homeGeoAreaSubscriptionPage = new GeoAreaSubscriptionContentPage(
                        popGeoAreaSelectionPage,
                        completedAction,
                        homeGeoAreaSelectionPage.HomeGeoAreaChanged,
                        homeGeoAreaSelectionPage.SelectedHomeGeoArea,
                        homeGeoAreaSelectionPage.AvailableNearGeoAreas,
                        "Speichern"
                    );
                // Pushed inside navPage, not onto this page's stack, so popGeoAreaSelectionPage
                // returns to the selection page within the modal.
                await navPage.Navigation.PushAsync(homeGeoAreaSubscriptionPage);
            };

            // Not awaited, so the method returns before the modal is shown.
            Navigation.PushModalAsync(navPage).RunDetached();
        }

        /// <summary>
        /// Password change by e-mail. Without a connection, a notice is shown. When
        /// CanChangePassword is false, a message about the external login provider is shown
        /// instead. Otherwise, after confirmation, ChangePasswordAsync is called with the own
        /// person's e-mail from the local database, and any exception goes through HandleError.
        /// </summary>
        private void ChangePassword()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (!CrossConnectivity.Current.IsConnected)
                {
                    await DisplayAlert("Keine Internetverbindung", "Bitte prüfe deine Internetverbindung und versuche nochmal.", "Alles klar!");
                }
                else
                {
                    if (AuthManager.Instance.CanChangePassword())
                    {
                        bool doAction = await DisplayAlert("Passwort ändern?", "Wähle \"Bestätigen\" und wir senden dir eine Anleitung zum Ändern per E-Mail.", "Bestätigen", "Abbrechen");
                        if (doAction)
                        {
                            try
                            {
                                await AuthManager.Instance.ChangePasswordAsync(PersonService.Instance.GetOwnPersonFromDB().Email);
                                await DisplayAlert("Passwort ändern", "Dir wurde eine E-Mail mit Anweisungen zur Passwortänderung zugeschickt.", "OK");
                            }
                            catch (Exception e)
                            {
                                HandleError(new Utils().decodeException(e));
                            }
                        }
                    }
                    else
                    {
                        await DisplayAlert("Passwort ändern", "Du bist mit einem Social Media Account (Google oder Facebook) angemeldet. Um dein Passwort zu ändern musst du dies bei dem jeweiligen Anbieter machen.", "OK");
                    }
                }
            });
        }

        /// <summary>
        /// Maps a decoded error to one of two alerts. Type "Unknown Error" gets the generic
        /// apology; any other type is logged with its type name. The alert tasks are not awaited.
        /// </summary>
        private void HandleError(ErrorResponse error)
        {
            if (error.type == "Unknown Error")
            {
                Logger.Error("[MoreTableViewPage] Unknown Error");
                DisplayAlert("Huch! Da lief etwas schief.", "Das tut uns Leid. Versuche es bitte später noch einmal.", "Alles klar!");
            }
            else
            {
                Logger.Error("[MoreTableViewPage] Default Error: " + error.type);
                DisplayAlert("Fehler", "Leider ist hier irgendetwas schiefgegangen. Versuche es bitte später noch einmal.", "Alles klar!");
            }
        }

        /// <summary>
        /// Opens a detail page through Debouncer with 0.3 seconds under the key "MoreDetailPage",
        /// one key shared by every detail page. On phones the page is pushed only when the top of
        /// the navigation stack is none of the listed detail types or app-specific page types. On
        /// tablets only SelectedItem changes.
        /// </summary>
        private void OpenSettingsDetailPage(ContentPage page)
        {
            Debouncer.Debounce("MoreDetailPage",
                () =>
                {
                    IReadOnlyList<Page> navStackCheck = Navigation.NavigationStack;
                    // Example: with MyProfile on top, tapping the balance entry pushes nothing;
                    // with this page on top, AccountBalance is pushed. App-specific types are
                    // compared only for slots that hold a page.
                    if (Device.Idiom == TargetIdiom.Phone)
                    {
                        if (navStackCheck[navStackCheck.Count - 1].GetType() != typeof(MyProfile) &&
                            navStackCheck[navStackCheck.Count - 1].GetType() != typeof(AccountBalance) &&
                            navStackCheck[navStackCheck.Count - 1].GetType() != typeof(AchievementPage) &&
                            navStackCheck[navStackCheck.Count - 1].GetType() != typeof(Contact) &&
                            navStackCheck[navStackCheck.Count - 1].GetType() != typeof(NotificationSetting) &&
                            navStackCheck[navStackCheck.Count - 1].GetType() != typeof(LegalContentPage) &&
                            navStackCheck[navStackCheck.Count - 1].GetType() != typeof(About) &&
                            navStackCheck[navStackCheck.Count - 1].GetType() != typeof(Contact) &&
                            navStackCheck[navStackCheck.Count - 1].GetType() != typeof(DeveloperViewPage) &&
                            navStackCheck[navStackCheck.Count - 1].GetType() != typeof(HomeGeoAreaSelectionContentPage) &&
                            navStackCheck[navStackCheck.Count - 1].GetType() != typeof(GeoAreaSubscriptionContentPage) &&
                            (AppSpecificPage1 == null || navStackCheck[navStackCheck.Count - 1].GetType() != AppSpecificPage1.GetType()) &&
                            (AppSpecificPage2 == null || navStackCheck[navStackCheck.Count - 1].GetType() != AppSpecificPage2.GetType()) &&
                            (AppSpecificPage3 == null || navStackCheck[navStackCheck.Count - 1].GetType() != AppSpecificPage3.GetType()) &&
                            (AppSpecificPage4 == null || navStackCheck[navStackCheck.Count - 1].GetType() != AppSpecificPage4.GetType()) &&
                            (AppSpecificPage5 == null || navStackCheck[navStackCheck.Count - 1].GetType() != AppSpecificPage5.GetType()))
                        {
                            SelectedItem = page;
                            _ = Navigation.PushAsync(SelectedItem);
                        }
                    }
                    else
                    {
                        SelectedItem = page;
                    }
                   
                },TimeSpan.FromSeconds(0.3));
        }

        /// <summary>
        /// Removes menu entries by identifier, in list order. LOGIN removes the whole
        /// ProfilSection. MYPROFILE, ACCOUNTBALANCE and ACHIEVEMENT remove their cell only while
        /// that section has more than one cell, whereas GeoAreaSelection removes its cell at any
        /// count. NOTIFICATION is ignored, and any identifier without a case removes the whole
        /// AboutSection.
        /// </summary>
        public void deleteCells(List<SettingsMenuIdentifier> cells)
        {
            using (PerformanceLogger.LogRegion("MoreTableViewPage.deleteCells"))
            {
                foreach (SettingsMenuIdentifier cell in cells)
                {
                    switch (cell)
                    {
                        case SettingsMenuIdentifier.LOGIN:
                            TableView.Root.Remove(ProfilSection);
                            break;
                        case SettingsMenuIdentifier.MYPROFILE:
                        case SettingsMenuIdentifier.ACCOUNTBALANCE:
                        case SettingsMenuIdentifier.ACHIEVEMENT:
                            if (ProfilSection.Count > 1)
                            {
                                try
                                {
                                    Cell removeCell = ProfilSection.FirstOrDefault(c =>
                                    {
                                        if (c is MoreTableViewCell cellTemp)
                                        {
                                            if (cellTemp.BindingContext is MoreTableViewCellModel model)
                                            {
                                                return model.Identifier.Equals(cell);
                                            }
                                        }
                                        return false;
                                    });
                                    if (removeCell != null) //Code needed because iOS crashes otherwise...
                                    {
                                        ProfilSection.Remove(removeCell);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Logger.Error("[MoreTableViewPage.deleteCells] Exception: " + e.Message, e);
                                }
                            }
                            break;
                        case SettingsMenuIdentifier.HELP:
                            // Example: HelpSection holds HelpCell and SupportCell. HELP removes
                            // HelpCell; a later SUPPORT then finds one cell, which is SupportCell,
                            // and removes the whole section.
                            if (HelpSection.Count > 1)
                            {
                                HelpSection.Remove(HelpCell);
                            } else if (HelpSection.Count == 1 && HelpSection.Contains(HelpCell))
                            {
                                TableView.Root.Remove(HelpSection);
                            }
                            break;
                        case SettingsMenuIdentifier.SUPPORT:
                            if (HelpSection.Count > 1)
                            {
                                HelpSection.Remove(SupportCell);
                            } else if (HelpSection.Count == 1 && HelpSection.Contains(SupportCell))
                            {
                                TableView.Root.Remove(HelpSection);
                            }
                            break;
                        case SettingsMenuIdentifier.APPSPECIFIC1:
                        case SettingsMenuIdentifier.APPSPECIFIC2:
                        case SettingsMenuIdentifier.APPSPECIFIC3:
                        case SettingsMenuIdentifier.APPSPECIFIC4:
                        case SettingsMenuIdentifier.APPSPECIFIC5:
                            // With several app cells, only the matching one is removed. With
                            // exactly one, the whole AppSection is removed, whichever APPSPECIFIC
                            // identifier was passed.
                            if (AppSection.Count > 1)
                            {
                                try
                                {
                                    Cell removeCell = AppSection.FirstOrDefault(c =>
                                    {
                                        if (c is MoreTableViewCell cellTemp)
                                        {
                                            if (cellTemp.BindingContext is MoreTableViewCellModel model)
                                            {
                                                return model.Identifier.Equals(cell);
                                            }
                                        }
                                        return false;
                                    });
                                    if (removeCell != null) //Code needed because iOS crashes otherwise...
                                    {
                                        AppSection.Remove(removeCell);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Logger.Error("[MoreTableViewPage.deleteCells] Exception: " + e.Message, e);
                                }
                            }
                            else if (AppSection.Count == 1)
                            {
                                TableView.Root.Remove(AppSection);
                            }
                            break;
                        case SettingsMenuIdentifier.GeoAreaSelection:
                            try
                            {
                                Cell removeCell = ProfilSection.FirstOrDefault(c =>
                                {
                                    if (c is MoreTableViewCell cellTemp)
                                    {
                                        if (cellTemp.BindingContext is MoreTableViewCellModel model)
                                        {
                                            return model.Identifier.Equals(cell);
                                        }
                                    }
                                    return false;
                                });
                                if (removeCell != null) //Code needed because iOS crashes otherwise...
                                {
                                    ProfilSection.Remove(removeCell);
                                }
                            }
                            catch (Exception e)
                            {
                                Logger.Error("[MoreTableViewPage.deleteCells] Exception: " + e.Message, e);
                            }
                            break;
                        case SettingsMenuIdentifier.NOTIFICATION:
                            break;
                        default:
                            // Reached by every identifier not listed above, for example SHARE or
                            // LOGOUT, each of which removes the whole AboutSection.
                            TableView.Root.Remove(AboutSection);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Coarser form of deleteCells. HELP or SUPPORT removes HelpSection, any APPSPECIFIC
        /// identifier removes AppSection, and other identifiers are ignored.
        /// </summary>
        public void deleteSections(List<SettingsMenuIdentifier> cells)
        {
            foreach (var cell in cells)
            {
                switch (cell)
                {
                    case SettingsMenuIdentifier.HELP:
                    case SettingsMenuIdentifier.SUPPORT:
                        TableView.Root.Remove(HelpSection);
                        break;
                    case SettingsMenuIdentifier.APPSPECIFIC1:
                    case SettingsMenuIdentifier.APPSPECIFIC2:
                    case SettingsMenuIdentifier.APPSPECIFIC3:
                    case SettingsMenuIdentifier.APPSPECIFIC4:
                    case SettingsMenuIdentifier.APPSPECIFIC5:
                        TableView.Root.Remove(AppSection);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the version text to VersionLabel. For example, version "1.4.0" with an empty
        /// build string gives "Version: 1.4.0". An empty version, or any exception after logging,
        /// gives "Version: Unbekannt".
        /// </summary>
        public void SetVersionString()
        {
            try
            {
                string versionNumber = AppInfo.VersionString;
                string appVersion = "Version: " + (string.IsNullOrEmpty(versionNumber)? "Unbekannt" : versionNumber);
                string buildNumber = AppInfo.BuildString;
                string buildString = string.IsNullOrEmpty(buildNumber) ? "" : " (Buildnummer: " + buildNumber + ")";
                VersionLabel.Text = appVersion + buildString;
            }
            catch (Exception e)
            {
                Logger.Error("Error SetVersionString in DeveloperViewPage  : ", e);
                VersionLabel.Text = "Version: Unbekannt";
            }
        }

        /// <summary>
        /// Only stores the link. AboutSection gains or loses ShareCell the next time
        /// CreateLegalTextEntries runs, because the expected cell count changes with the link.
        /// </summary>
        public void SetAppDownloadLink(string appDownloadLink)
        {
            AppDownloadLink = appDownloadLink;
        }

        /// <summary>
        /// Opens the system share sheet with a text containing the app name and AppDownloadLink.
        /// OpenSettingsDetail reaches it through a 2-second Debouncer call.
        /// </summary>
        private async void OnShareCellTapped()
        {
            ShareTextRequest request = new ShareTextRequest
            {
                Text = "Bereit zu funken? Lade dir " + AppInfo.Name + " herunter und trete in Kontakt mit deiner Umgebung: " + AppDownloadLink,
                Title = "Freunde zu " + AppInfo.Name + " einladen"
            };
            await Share.RequestAsync(request).ConfigureAwait(true);
        }

        /// <summary>
        /// Shows a popup for an achieved achievement level, built on the main thread and routed
        /// through Debouncer for 0.3 seconds under "AchievementNotification". MediaUtil picks the
        /// icon URL for small size. The date is null when the level has no achieved timestamp.
        /// </summary>
        private void AchievementNotification(object sender, ClientAchievementAchievedEvent e)
        {
            Debouncer.Debounce("AchievementNotification", () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    ClientAchievementLevel achievedLevel = e.achievedAchievementLevel;
                    AchievementNotificationModelView notificationModel = new AchievementNotificationModelView
                    {
                        Title = achievedLevel.Name,
                        Detail = achievedLevel.DescriptionText,
                        IconSource = MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(achievedLevel.Icon, MediaItemSize.Small),
                        AchievedDate = achievedLevel?.AchievedTimestamp?.toDDDateLocalFormattedDayAndMonthFullAndYearString()
                    };
                    Navigation.PushPopupAsync(new AchievementNotification(notificationModel)).RunDetached();
                });
            }, TimeSpan.FromSeconds(0.3));
        }

        /// <summary>
        /// Shows an information message as a warning-coloured popup with a 10-second timeout. This
        /// happens only while DevicesNavigationPage.AppSelected is true; otherwise the message is
        /// dropped. The popup's action closes it and shows the full text in an alert. The handler
        /// is routed through Debouncer for 2 seconds under "InformationMessage".
        /// </summary>
        private void OnInformationMessageEvent(object sender, ClientInformationMessageEvent e)
        {
            Debouncer.Debounce("InformationMessage",() =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (DevicesNavigationPage.AppSelected == true)
                    {
                        Action detailsAction = () =>
                        {
                            DisplayAlertManager.Instance.ShowDisplayAlert("Wichtige Nachricht", e.message, "OK");
                        };
                        NotificationPopupData notificationData = new NotificationPopupData
                        {
                            Title = "Wichtige Nachricht",
                            Text = e.message,
                            Action = new Command(detailsAction),
                            TimeoutSeconds = 10,
                            CloseOnAction = true,
                            ActionIcon = ImgSourcesUtil.NavigationArrowRight,
                            BackgroundColor = (Color)Application.Current.Resources["ddNotificationWarning"],
                            Icon = "ic_data_request.png"
                        };
                        await Navigation.PushPopupAsync(new BaseNotificationPopup(notificationData, true), true);
                    }
                });
            }, TimeSpan.FromSeconds(2));
        }
    }
}
