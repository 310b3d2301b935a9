// Stand-in for Xamarin.Forms' Android platform: the activity that hosts a Forms application.
// LoadApplication makes it current and starts it; pause and resume send sleep and resume; the
// hardware back button goes to the pages.
using System;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::AndroidX.AppCompat.App.AppCompatActivity
    {
        private Application _application;
        private bool _asleep;

        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        public void LoadApplication(Application application)
        {
            _application = application ?? throw new ArgumentNullException(nameof(application));
            Application.Current = application;
            Screen.BackButton = OnBackPressed;
            application.SendStart();
        }

        protected override void OnPause()
        {
            base.OnPause();
            if (_application == null || _asleep) return;
            _asleep = true;
            _application.SendSleep();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_application == null || !_asleep) return;
            _asleep = false;
            _application.SendResume();
        }

        public override void OnBackPressed()
        {
            if (Screen.Current.SendBackButtonPressed()) return;
            base.OnBackPressed();
        }
    }
}
