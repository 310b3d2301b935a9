using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.More.Notifications
{
    public partial class NotificationSettingsTableViewCell : ViewCell
    {
    }
}
