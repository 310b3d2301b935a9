/*
 * Xamarin.Forms application that wraps each lifecycle callback (start, sleep, resume, app-link
 * request) in a PerformanceLogger region and forwards it unchanged to one shared DFSharedAppHelper
 * built in the constructor.
 */
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Shared;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunk
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DorfFunkApp : Application
    {
        /// <summary>
        /// Assigned only in the constructor, and every override below dereferences it.
        /// </summary>
        private DFSharedAppHelper AppHelper { get; }

        public DorfFunkApp()
        {
            using (PerformanceLogger.LogRegion(nameof(DorfFunkApp) + ".ctor"))
            {
                InitializeComponent();
                AppManager.Initialize();

                // Built last, so the helper receives an app whose XAML and AppManager setup are
                // already done.
                AppHelper = new DFSharedAppHelper(this);
            }
        }

        protected override void OnStart()
        {
            using (PerformanceLogger.LogRegion(nameof(DorfFunkApp) + "." + nameof(OnStart)))
            {
                AppHelper.OnStart();
            }
        }

        protected override void OnSleep()
        {
            using (PerformanceLogger.LogRegion(nameof(DorfFunkApp) + "." + nameof(OnSleep)))
            {
                AppHelper.OnSleep();
            }
        }

        protected override void OnResume()
        {
            using (PerformanceLogger.LogRegion(nameof(DorfFunkApp) + "." + nameof(OnResume)))
            {
                AppHelper.OnResume();
            }
        }

        protected override void OnAppLinkRequestReceived(Uri uri)
        {
            // Uses the runtime type name rather than nameof(DorfFunkApp), so a derived class
            // labels this region with its own name.
            using (PerformanceLogger.LogRegion(GetType().Name + "." + nameof(OnAppLinkRequestReceived)))
            {
                AppHelper.OnAppLinkRequestReceived(uri);
            }
        }
    }
}
