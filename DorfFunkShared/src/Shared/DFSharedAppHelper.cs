using System;
using System.Collections.Generic;
using BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using de.bravavex.vellania.dd.SharedUI.Authentication;
using de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection;
using de.bravavex.vellania.dd.SharedUI.More;
using de.bravavex.vellania.dd.SharedUI.More.Account;
using de.bravavex.vellania.dd.SharedUI.More.Achievements;
using de.bravavex.vellania.dd.SharedUI.More.Notifications;
using DorfFunkShared.Environment;
using DorfFunkShared.Shared.UI.CheckVersion;
using DorfFunkShared.Shared.UI.Conveniences;
using DorfFunkShared.Shared.UI.Groups;
using DorfFunkShared.Shared.UI.Onboarding;
using DorfFunkShared.Shared.UI.Organizations;
using DorfFunkShared.UI;
using DorfFunkShared.UI.Post;
using DorfFunkShared.UI.ScrollFilterBar;
using RENLAVO.PlatformComponents.Service.Legal;
using RENLAVO.PlatformComponents.Service.Onboarding.Exchange.Model;
using Xamarin.Forms;

namespace DorfFunkShared.Shared
{
    /// <summary>
    /// The app's start and lifecycle helper: the app forwards its lifecycle to it. At start it
    /// shows the version check, then onboarding and sign-in, or the tabs for a person whose
    /// onboarding is done.
    /// </summary>
    public class DFSharedAppHelper
    {
        /// <summary>
        /// The onboarding status that the version check at start fetched.
        /// </summary>
        public static IOnboardingStatus OnboardingStatusOnStart { get; set; }

        /// <summary>
        /// True from the app's sleep until it resumes.
        /// </summary>
        public static bool AppInBackground { get; private set; }

        private readonly Application application;

        public DFSharedAppHelper(Application application)
        {
            this.application = application;
            IoC.Setup();
            // The notification settings show no category icons in this app.
            NotificationSetting.Icons = new Dictionary<string, string>();
        }

        public void OnStart()
        {
            IoC.Startup();
            Services.PostService.Init(IoC.Resolve<Services.Group.IGroupService>());
            // Old posts and comments of others, and what only they referenced, leave the store once a day.
            if (LocalSettings.LastContentDeletionDay != DateTime.Today.DayOfYear)
            {
                LocalSettings.LastContentDeletionDay = DateTime.Today.DayOfYear;
                IoC.Resolve<Services.IOldContentDeletionHelper>().DeleteOldContentAsync().RunDetached();
            }
            application.MainPage = new CheckVersionPage(ContinueAfterVersionCheck);
        }

        public void OnSleep()
        {
            AppInBackground = true;
        }

        public void OnResume()
        {
            AppInBackground = false;
        }

        /// <summary>
        /// An app link names its target as a notification's intent does: tab, detail and
        /// detailitem.
        /// </summary>
        public void OnAppLinkRequestReceived(Uri uri)
        {
            var query = System.Web.HttpUtility.ParseQueryString(uri?.Query ?? string.Empty);
            Util.NavigationHelper.NavigateInApp(false, query["tab"], query["detail"], query["detailitem"]);
        }

        /// <summary>
        /// A signed-in person whose onboarding is done goes to the tabs (once told of the areas
        /// around the home, if they signed in before them); anyone else (the status before
        /// sign-in, or onboarding still required) through onboarding and sign-in.
        /// </summary>
        private void ContinueAfterVersionCheck()
        {
            if (OnboardingStatusOnStart is ClientOnboardingStatus status && status.OnboardingRequired == false)
            {
                if (LocalSettings.IsUpdatedToTenantConcept)
                {
                    ShowTabs();
                }
                else
                {
                    ShowTenantConceptOnboarding();
                }
                return;
            }

            // Once signed in (or registered), the version check runs again: the status it fetches
            // stores the person's home and selected areas, which the tabs' pages read. Signing in
            // through this version chooses or reads the areas around the home.
            NavigationPage navigationPage = null;
            Action signIn = async () => await navigationPage.PushAsync(new LoginContentPage(() =>
            {
                LocalSettings.IsUpdatedToTenantConcept = true;
                application.MainPage = new CheckVersionPage(ShowTabs);
            }));
            // A signed-in person whose home area the server no longer serves as it was (its areas
            // were arranged anew) is told so on the tenant error page before signing in and
            // choosing the areas again.
            var homeStatus = (OnboardingStatusOnStart as ClientOnboardingStatus)?.HomeGeoAreaSelectionStatus;
            navigationPage = new NavigationPage(
                homeStatus == ClientOnboardingStatus.HomeGeoAreaSelectionStatusEnum.INVALIDNOTAVAILABLE ||
                homeStatus == ClientOnboardingStatus.HomeGeoAreaSelectionStatusEnum.INVALIDNOTLEAF
                    ? new TenantErrorPage(signIn)
                    : (Page)new OnboardingContentPage(new Command(signIn)));
            application.MainPage = navigationPage;
        }

        /// <summary>
        /// "Mehr Empfang!": a person who signed in before the areas around the home came chooses
        /// their home and the areas around it, as at sign-in, and then sees the tabs.
        /// </summary>
        private void ShowTenantConceptOnboarding()
        {
            NavigationPage navigationPage = null;
            navigationPage = new NavigationPage(new TenantConceptOnboardingContentPage(async () =>
            {
                var homeGeoAreaSelectionPage = new HomeGeoAreaSelectionContentPage((Action)null, null);
                homeGeoAreaSelectionPage.ContinueAction = async () => await navigationPage.PushAsync(new GeoAreaSubscriptionContentPage(
                    async () => await navigationPage.PopAsync(true),
                    () =>
                    {
                        LocalSettings.IsUpdatedToTenantConcept = true;
                        ShowTabs();
                    },
                    homeGeoAreaSelectionPage.HomeGeoAreaChanged,
                    homeGeoAreaSelectionPage.SelectedHomeGeoArea,
                    homeGeoAreaSelectionPage.AvailableNearGeoAreas,
                    "Los geht's"));
                await navigationPage.PushAsync(homeGeoAreaSelectionPage);
            }));
            application.MainPage = navigationPage;
        }

        private void ShowTabs()
        {
            // The post types' names, text limits and order come from the features the version check
            // stored; the feed's filter bar reads them.
            Util.PostTypeValueFeatureHelper.InitializeFeatureValuesForPostTypes();

            // The More page's app entries: the account balance and achievements beside the profile,
            // and the organisations and conveniences, whose details Tabs opens.
            var moreEntries = new List<MorePageItem>
            {
                new MorePageItem("ACCOUNTBALANCE", "ProfilSection", "Kontostand", () => new AccountBalance(), "icon_list_4.png"),
                new MorePageItem("ORGANIZATIONS", "AppSection", "Vereine", () => new OrganizationListPage()),
                new MorePageItem("CONVENIENCES", "AppSection", "Dienste in deiner Umgebung", () => new ConvenienceListPage(true))
            };
            if (FeatureManager.IsFeatureEnabled("Achievements"))
            {
                moreEntries.Insert(1, new MorePageItem("ACHIEVEMENT", "ProfilSection", "Auszeichnungen", () => new AchievementPage(), "icon_list_5.png"));
            }

            // Tabs hides the bar of the navigation page it sits in and pushes post details and
            // chats on it.
            application.MainPage = new NavigationPage(new Tabs(new List<Page>
            {
                Tab(new FilterBarPage()),
                Tab(new MyPost()),
                Tab(new GroupsPage(), "Gruppen"),
                Tab(new MoreTableViewContentPage(SharedEnvironmentConstants.AppDownloadLink, appSpecificEntries: moreEntries), "Mehr")
            }));

            // The version check's legal-text status came before Tabs listened for it: texts still to
            // be accepted are fetched again, so that Tabs asks for them.
            if ((OnboardingStatusOnStart as ClientOnboardingStatus)?.LegalTextStatus?.AllRequiredAccepted == false)
            {
                LegalService.Instance.FetchLegalTextsAsync().RunDetached();
            }
        }

        /// <summary>A tab carries its root page's title, or the one its title bar shows (Tabs names
        /// it "FeedBottomBarID" and so on).</summary>
        private static NavigationPage Tab(Page root, string title = null) => new NavigationPage(root) { Title = title ?? root.Title };
    }
}
