using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.More.Notifications
{
    /// <summary>
    /// One push category row of NotificationSetting, bound by NotificationSettingsTableViewCell
    /// (Icon, IconVisible, Title, Active, ThumbColor, Enabled). Toggling the switch sets Active,
    /// whose PropertyChanged the page sends to the server with CategoryId.
    /// </summary>
    public class NotificationSettingsTableViewCellModel : INotifyPropertyChanged
    {
        private bool active;
        private bool enabled = true;
        private string icon;

        public event PropertyChangedEventHandler PropertyChanged;

        public string CategoryId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }

        public string Icon
        {
            get => icon;
            set { icon = value; OnPropertyChanged(); OnPropertyChanged(nameof(IconVisible)); }
        }

        public bool IconVisible => !string.IsNullOrEmpty(Icon);

        public bool Active
        {
            get => active;
            set
            {
                if (active == value) return;
                active = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(ThumbColor));
            }
        }

        public bool Enabled
        {
            get => enabled;
            set { enabled = value; OnPropertyChanged(); OnPropertyChanged(nameof(ThumbColor)); }
        }

        /// <summary>
        /// The SharedResourceDictionary's ddNotificationActiveThumb, ddNotificationNotActiveThumb and
        /// ddNotificationDisabledThumb.
        /// </summary>
        public Color ThumbColor => !Enabled ? Color.FromHex("#555555") : Active ? Color.FromHex("#1F82C0") : Color.FromHex("#EFEFF4");

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
