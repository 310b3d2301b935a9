/*
 * Shows a full-screen start page that checks the app and Android versions before handing control
 * to a continuation supplied by the caller. On each appearance, and again whenever the app
 * resumes, it starts an OS version reminder on the main thread. If a network connection exists, it
 * fetches the onboarding status in the background and passes its version result to the version
 * service; without a connection it continues at once. The status bar is hidden when the page is
 * built and restored, along with the resume subscription, when it disappears.
 */
using System;
using System.Threading.Tasks;

using de.bravavex.vellania.dd.BaseComponents;

using DorfFunkShared.Droid;
using DorfFunkShared.Services.Onboarding;
using DorfFunkShared.Shared.Service;

using Plugin.Connectivity;
using Plugin.CurrentActivity;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RENLAVO.PlatformComponents.Service.Onboarding.Exchange.Model;

using Android.Views;
using Android.OS;

namespace DorfFunkShared.Shared.UI.CheckVersion
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckVersionPage : ContentPage
    {
        public static CheckVersionPageViewModel ViewModel { get; set; } = new CheckVersionPageViewModel();
        private readonly Action continueAction;
        /// <summary>
        /// Stops overlapping checks when OnAppearing fires repeatedly, for example on resume; it is
        /// cleared again only after the user confirms the update alert.
        /// </summary>
        private bool isAlreadyCheckingOrShowingDialog;
        /// <summary>
        /// Minimum gap between two OS version reminders.
        /// </summary>
        TimeSpan osCheckTimeSpan = TimeSpan.FromDays(14);

        public CheckVersionPage(Action continueAction)
        {
            using (PerformanceLogger.LogRegion("CheckVersionPage.ctor"))
            {
                if (continueAction == null)
                {
                    throw new ArgumentNullException(nameof(continueAction));
                }

                InitializeComponent();
                BindingContext = ViewModel;

                HideStatusBar();

                // Resume events rerun the checks through OnAppearing; the handler is removed again
                // in OnDisappearing.
                SharedAndroidAppStateHandler.Instance.AppResumedEvent += OnAppResume;

                this.continueAction = continueAction;
            }
        }

        void OnAppResume(object sender, EventArgs e)
        {
            OnAppearing();
        }

        protected override void OnAppearing()
        {
            using (PerformanceLogger.LogRegion("CheckVersionPage.OnAppearing"))
            {
                base.OnAppearing();

                // Neither check is awaited, so this method returns at once. The OS reminder runs
                // on the main thread because it may show an alert, while the network check runs on
                // a thread-pool task.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await CheckOsVersionAsync();
                });

                if (CrossConnectivity.Current.IsConnected)
                {
                    Task.Run(async () =>
                    {
                        await CheckVersionAsync();
                    });
                }
                else
                {
                    InvokeContinueAction();
                }
            }
        }

        protected override void OnDisappearing()
        {
            using (PerformanceLogger.LogRegion("CheckVersionPage.OnDisappearing"))
            {
                base.OnDisappearing();

                ShowStatusBar();

                SharedAndroidAppStateHandler.Instance.AppResumedEvent -= OnAppResume;
            }
        }

        private async Task CheckVersionAsync()
        {
            using (PerformanceLogger.LogRegion("CheckVersionPage.CheckVersionAsync"))
            {
                if (isAlreadyCheckingOrShowingDialog)
                {
                    return;
                }

                isAlreadyCheckingOrShowingDialog = true;

                try
                {
                    IOnboardingStatus status = await GrapevineOnboardingService.Instance.FetchOnboardingStatus();
                    DFSharedAppHelper.OnboardingStatusOnStart = status;
                    // NotSupportedVersionAlert is handed over as a callback that takes a text and
                    // a link.
                    await DFCheckVersionService.Instance.CheckVersionAsync(NotSupportedVersionAlert, status.VersionCheckResult).ConfigureAwait(false);
                }
                catch (Exception exception)
                {
                    Logger.Error("Error in checkVersion: " + exception.Message, exception);
                }
                // Reached after success and failure alike, so a failing check never blocks
                // start-up.
                InvokeContinueAction();
            }
        }

        void NotSupportedVersionAlert(string text, string link)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // The browser opens only after the user dismisses the alert. The flag is
                    // cleared first so that the next appearance, such as coming back to the app,
                    // runs the check again.
                    await DisplayAlert("Bitte aktualisiere die App", text, "Herunterladen");
                    isAlreadyCheckingOrShowingDialog = false; // retry after user said ok
                    await Browser.OpenAsync(link, BrowserLaunchMode.External);
                }
                catch (Exception e)
                {
                    Logger.Error("Error in checkversion: NotSupportedVersionAlert: " + e.Message, e);
                }
            });
        }

        private async Task CheckOsVersionAsync()
        {
            // For example, with a last run 10 days ago the stored time is later than now minus 14
            // days, so nothing happens; after 20 days the check goes ahead.
            if (DateTimeUtils.toDateTimeUtc(LocalSettings.OSVersionCheckLastRunTime) > DateTime.UtcNow.Subtract(osCheckTimeSpan))
            {
                // do not check too often to prevent nagging the user
                return;
            }

            // The run time is saved before any alert, so the reminder appears at most once per 14
            // days whether or not the device needs an update.
            LocalSettings.OSVersionCheckLastRunTime = DateTimeUtils.toUtcMillis(DateTime.UtcNow);

            string currentVersion = string.Empty;
            string platform = string.Empty;

            bool needsToUpdate = false;
            // API level 26 is Android 8.0, the minimum named in the message; devices at level 26
            // or higher get no alert.
            if ((int)Build.VERSION.SdkInt < 26)
            {
                platform = "Android";
                currentVersion = $"Android 8.0 (Oreo)";
                needsToUpdate = true;
            }

            if (needsToUpdate)
            {
                await DisplayAlert($"Neuere {platform}-Version bald benötigt",
                    $"Aus technischen Gründen benötigt die " +
                    $"nächste Version der App mindestens {currentVersion}. Bitte aktualisiere das Betriebssystem deines Gerätes. Falls dies nicht möglich ist, kannst du weiterhin die aktuelle Version verwenden.",
                    "Alles klar");
            }
        }

        private void InvokeContinueAction()
        {
            if (continueAction != null)
            {
                // The continuation is always queued on the main thread, because it is reached from
                // the background version task as well.
                Device.BeginInvokeOnMainThread(() =>
                {
                    using (PerformanceLogger.LogRegion("CheckVersionPage.InvokeContinueAction"))
                    {
                        continueAction?.Invoke();
                    }
                });
            }
        }

        public void HideStatusBar()
        {
            var activity = CrossCurrentActivity.Current.Activity;

            var window = activity.Window;
            var attributes = window.Attributes;
            attributes.Flags |= WindowManagerFlags.Fullscreen;
            window.Attributes = attributes;

            // Fullscreen is set both through the window attributes and through the window flags,
            // and ForceNotFullscreen is cleared so that it cannot override it.
            window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
            window.AddFlags(WindowManagerFlags.Fullscreen);

            var decorView = window.DecorView;

            var uiOptions = (int)SystemUiFlags.HideNavigation
                | (int)SystemUiFlags.Fullscreen
                | (int)SystemUiFlags.LayoutStable
                | (int)SystemUiFlags.LayoutHideNavigation
                | (int)SystemUiFlags.LayoutFullscreen
                | (int)SystemUiFlags.Immersive;

            decorView.SystemUiVisibility = (StatusBarVisibility)uiOptions;

            window.DecorView.SystemUiVisibility = StatusBarVisibility.Hidden;
        }

        public void ShowStatusBar()
        {
            var activity = CrossCurrentActivity.Current.Activity;

            var window = activity.Window;
            var attributes = window.Attributes;
            // Undoes HideStatusBar by removing the fullscreen flag and resetting the system UI
            // visibility to zero.
            attributes.Flags &= ~WindowManagerFlags.Fullscreen;
            window.Attributes = attributes;

            window.ClearFlags(WindowManagerFlags.Fullscreen);
            var decorView = window.DecorView;

            window.DecorView.SystemUiVisibility = (StatusBarVisibility)0;
        }
    }
}
