// Stand-in for Android's activity and bundle: the host calls the Perform* methods where the
// Android framework would call the lifecycle methods.
namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }
}

namespace Android.App
{
    public partial class Activity : Android.Content.ContextWrapper
    {
        public Android.Views.Window Window { get; } = new Android.Views.Window();

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }

        /// <summary>Without a handler, back leaves the activity.</summary>
        public virtual void OnBackPressed() => Finish();
        public virtual void Finish() { }

        public void PerformCreate(Android.OS.Bundle savedInstanceState) => OnCreate(savedInstanceState);
        public void PerformStart() => OnStart();
        public void PerformResume() => OnResume();
        public void PerformPause() => OnPause();
        public void PerformStop() => OnStop();
        public void PerformDestroy() => OnDestroy();
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity
    {
    }
}
