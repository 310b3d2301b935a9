/*
 * Keeps an event's start and a duration, derives the end from them and checks both against the
 * present. The page loads its layout from XAML and looks up its named layouts, and the view model
 * turns the two stored values into formatted date and time strings, error colors and one
 * validation message. Setters raise change notifications for every derived property, so bound
 * views refresh without extra calls. A separate argument type carries a chosen start, end,
 * duration and all-day flag as plain values.
 */
#pragma warning disable 1591
using System;

namespace DorfFunkShared.UI.Post {
    public partial class DateSelectionPage : RENLAVO.Xam.BaseUI.BaseModal.BaseModalPage {
        private void __InitComponentRuntime() {
            // The XAML must be loaded first, because the name lookups below only find elements
            // once the markup has built them.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(DateSelectionPage));
            AllDaySwitchStackLayout = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "AllDaySwitchStackLayout");
            AllDaySwitch = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Switch>(this, "AllDaySwitch");
            AllDayEventStackLayout = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "AllDayEventStackLayout");
            TimeStackLayout = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "TimeStackLayout");
            DatePickerContainer = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "DatePickerContainer");
        }
    }
}

#pragma warning restore 1591
namespace DorfFunkShared.UI.Post {
    public class DateSelectionPageViewModel : DorfFunkShared.Shared.UI.PropertyChangedViewModelBase {
        /// <summary>
        /// All-day events compare against midnight today, so an event starting today is not flagged
        /// as past, while timed events compare against the current instant.
        /// </summary>
        private System.DateTime NowOrToday
        {
            get {
                if (IsAllDayEvent)
                    return System.DateTime.Today;
                else
                    return System.DateTime.Now;
            }
        }

        /// <summary>
        /// Both colors are read when the view model is constructed, so the running application must
        /// already hold these resource keys as colors.
        /// </summary>
        private Xamarin.Forms.Color defaultColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["ddBlack"];
        private Xamarin.Forms.Color errorColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["ddRed"];

        private System.DateTime startDate = System.DateTime.Today;
        public System.DateTime StartDate {
            get {
                return this.startDate;
            }
            // The end values and the message are announced here too, because they are computed
            // from the start and are not stored.
            set {
                this.startDate = value;
                OnPropertyChanged("StartDate");
                OnPropertyChanged("StartDateString");
                OnPropertyChanged("StartTimeString");
                OnPropertyChanged("StartDateColor");
                OnPropertyChanged("EndDate");
                OnPropertyChanged("EndDateString");
                OnPropertyChanged("EndTimeString");
                OnPropertyChanged("EndDateColor");
                OnPropertyChanged("ErrorMessage");
            }
        }
        public string StartDateString {
            get {
                return StartDate.ToString("dd.MM.yyyy");
            }
        }
        public string StartTimeString {
            get {
                return StartDate.ToString("HH:mm") + " Uhr";
            }
        }
        public Xamarin.Forms.Color StartDateColor {
            get {
                if (StartDate < NowOrToday)
                    return errorColor;
                else
                    return defaultColor;
            }
        }

        /// <summary>
        /// A zero duration makes the end equal the start.
        /// </summary>
        private TimeSpan duration = TimeSpan.FromDays(0);
        public System.TimeSpan Duration {
            get {
                return this.duration;
            }
            set {
                this.duration = value;
                OnPropertyChanged("Duration");
                OnPropertyChanged("EndDate");
                OnPropertyChanged("EndDateString");
                OnPropertyChanged("EndTimeString");
                OnPropertyChanged("EndDateColor");
                OnPropertyChanged("ErrorMessage");
            }
        }

        public DateTime EndDate
        {
            get {
                // For example, a 14:00 start with a 2:30 duration ends at 16:30, and a negative
                // duration puts the end before the start.
                return StartDate + Duration;
            }
        }
        public string EndDateString {
            get {
                return EndDate.ToString("dd.MM.yyyy");
            }
        }
        public string EndTimeString {
            get {
                return EndDate.ToString("HH:mm") + " Uhr";
            }
        }
        public Xamarin.Forms.Color EndDateColor
        {
            get {
                // Equal start and end counts as an error only for timed events, so an all-day
                // event with zero duration stays valid as a single day.
                if ((EndDate < NowOrToday) ||
                (StartDate > EndDate) ||
                (!IsAllDayEvent && (StartDate == EndDate)))
                    return errorColor;
                else
                    return defaultColor;
            }
        }

        public string ErrorMessage {
            get {
                // The checks run in priority order and only the first match is returned. When the
                // start is in the future but the end is past, the end must lie before the start,
                // so that case gives the end-before-start message.
                if (StartDate < NowOrToday && EndDate < NowOrToday)
                    return "Der Beginn und das Ende des Events liegen in der Vergangenheit!";
                else if (StartDate < NowOrToday)
                    return "Der Beginn des Events liegt in der Vergangenheit!";
                else if (StartDate > EndDate)
                    return "Das Event darf nicht vor dem Beginn enden!";
                else if (!IsAllDayEvent && StartDate == EndDate)
                    return "Begin- und End-Zeit des Events dürfen nicht gleich sein!";
                // An empty string means every check passed.
                return string.Empty;
            }
        }

        private bool isAllDayEvent = true;
        public bool IsAllDayEvent {
            get {
                return this.isAllDayEvent;
            }
            set {
                this.isAllDayEvent = value;
                OnPropertyChanged("IsAllDayEvent");
            }
        }

        public bool IsTimeEnabled { get; set; }
    }
    
    /// <summary>
    /// These values are independent settable fields, so a sender must fill the end and the duration
    /// consistently itself.
    /// </summary>
    public class DateSelectedEventArgs : EventArgs
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool IsAllDayEvent { get; set; }
        public TimeSpan Duration { get; set; }
    }
}
