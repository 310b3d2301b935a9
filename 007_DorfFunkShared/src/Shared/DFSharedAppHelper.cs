using System;
using System.Collections.Generic;
using de.bravavex.vellania.dd.SharedUI.Authentication;
using de.bravavex.vellania.dd.SharedUI.More;
using DorfFunkShared.Shared.UI.CheckVersion;
using DorfFunkShared.Shared.UI.Groups;
using DorfFunkShared.Shared.UI.Onboarding;
using DorfFunkShared.UI;
using DorfFunkShared.UI.Post;
using DorfFunkShared.UI.ScrollFilterBar;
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
        }

        public void OnStart()
        {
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
        /// A signed-in person whose onboarding is done goes to the tabs; anyone else (the status
        /// before sign-in, or onboarding still required) through onboarding and sign-in.
        /// </summary>
        private void ContinueAfterVersionCheck()
        {
            if (OnboardingStatusOnStart is ClientOnboardingStatus status && status.OnboardingRequired == false)
            {
                ShowTabs();
                return;
            }

            NavigationPage navigationPage = null;
            navigationPage = new NavigationPage(new OnboardingContentPage(new Command(async () =>
                await navigationPage.PushAsync(new LoginContentPage(ShowTabs)))));
            application.MainPage = navigationPage;
        }

        private void ShowTabs()
        {
            application.MainPage = new NavigationPage(new Tabs(new List<Page>
            {
                new NavigationPage(new FilterBarPage()),
                new NavigationPage(new MyPost()),
                new NavigationPage(new GroupsPage()),
                new NavigationPage(new MoreTableViewContentPage())
            }));
        }
    }
}
