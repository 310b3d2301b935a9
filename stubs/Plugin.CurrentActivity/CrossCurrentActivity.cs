// Stand-in for the Plugin.CurrentActivity package (not served here): the current activity is the
// one the app last set (MainApplication sets it from its activity lifecycle callbacks).
using System;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Android.App.Activity Activity { get; set; }
    }

    public static class CrossCurrentActivity
    {
        private static readonly Lazy<ICurrentActivity> implementation = new Lazy<ICurrentActivity>(() => new CurrentActivityImplementation());

        public static ICurrentActivity Current => implementation.Value;

        private class CurrentActivityImplementation : ICurrentActivity
        {
            public Android.App.Activity Activity { get; set; }
        }
    }
}
