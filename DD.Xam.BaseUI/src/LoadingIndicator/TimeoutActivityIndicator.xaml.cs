/*
 * Shows and hides an overlay activity indicator, and can hide it on its own after a timeout.
 * Starting with a timeout shows the layout, clears the timeout flag and schedules a one-shot
 * TimerTask through Device.StartTimer. When that task fires, it sets the flag, raises the timeout
 * event and hides the layout. Stopping marks each pending task as stopped so that later firings do
 * nothing, then hides the layout. Visibility changes are queued to the main thread, so
 * IsTimeoutActivityIndicatorVisible may not yet show a start or stop that was just requested.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using de.bravavex.vellania.dd.BaseComponents;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RENLAVO.Xam.BaseUI.LoadingIndicator
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeoutActivityIndicator : ContentView
    {
        public static readonly BindableProperty ActivityIndicatorColorProperty =
            BindableProperty.Create(nameof(ActivityIndicatorColor), typeof(Color),
                typeof(TimeoutActivityIndicator), Color.White, BindingMode.OneWay);

        public static readonly BindableProperty ActivityIndicatorBackgroundColorProperty =
            BindableProperty.Create(nameof(ActivityIndicatorBackgroundColor), typeof(Color),
                typeof(TimeoutActivityIndicator), Color.FromHex("#CC1F82C0"), BindingMode.OneWay);

        public Color ActivityIndicatorColor
        {
            get => (Color) GetValue(ActivityIndicatorColorProperty);
            set => SetValue(ActivityIndicatorColorProperty, value);
        }

        public Color ActivityIndicatorBackgroundColor
        {
            get => (Color) GetValue(ActivityIndicatorBackgroundColorProperty);
            set => SetValue(ActivityIndicatorBackgroundColorProperty, value);
        }

        /// <summary>
        /// Holds the scheduled timeout tasks so StopActivityIndicator can cancel them, because
        /// Device.StartTimer returns no handle to stop a timer.
        /// </summary>
        private readonly List<TimerTask> tasks = new List<TimerTask>();
        private bool timeoutReached;

        public event EventHandler<ActivityIndicatorTimeoutEventArgs> ActivityIndicatorTimeoutEvent;

        public TimeoutActivityIndicator()
        {
            InitializeComponent();

            Indicator.BindingContext = this;
            BackgroundLayout.BindingContext = this;
        }

        public void StartActivityIndicatorWithoutTimeout()
        {
            Device.BeginInvokeOnMainThread(() => { ActivityIndicatorLayout.IsVisible = true; });
        }

        public void StopActivityIndicator()
        {
            foreach (var t in tasks)
            {
                t.StopTask();
            }

            // Clearing after stopping drops the cancelled tasks, so a later stop does not walk
            // over them again.
            tasks.Clear();
            Device.BeginInvokeOnMainThread(() => { ActivityIndicatorLayout.IsVisible = false; });
        }
        
        public void StartActivityIndicatorWithTimeout(int timeout = 15)
        {
            Device.BeginInvokeOnMainThread(() => { ActivityIndicatorLayout.IsVisible = true; });

            // The flag is reset for each run, but a task from an earlier start that was never
            // stopped stays in the list and can still fire.
            timeoutReached = false;

            var timerTask = new TimerTask(() =>
            {
                timeoutReached = true;
                ActivityIndicatorTimeoutEvent?.InvokeSafely(this, new ActivityIndicatorTimeoutEventArgs());

                Device.BeginInvokeOnMainThread(() => { ActivityIndicatorLayout.IsVisible = false; });
            });

            // The timeout is in seconds; with the default of 15 the callback runs about 15 seconds
            // later.
            Device.StartTimer(TimeSpan.FromSeconds(timeout), timerTask.RunTask);

            tasks.Add(timerTask);
        }

        public bool IsTimeoutReached()
        {
            return timeoutReached;
        }
        public bool IsTimeoutActivityIndicatorVisible()
        {
            return ActivityIndicatorLayout.IsVisible;
        }

        private class TimerTask
        {
            private bool isTaskStopped;
            private readonly Action task;

            public TimerTask(Action task)
            {
                this.task = task;
            }

            /// <summary>
            /// Both paths return false, so Device.StartTimer runs this at most once, and a stopped
            /// task skips its action.
            /// </summary>
            public bool RunTask()
            {
                if (isTaskStopped) return false;
                task();
                return false;
            }

            public void StopTask()
            {
                isTaskStopped = true;
            }
        }
    }
}
