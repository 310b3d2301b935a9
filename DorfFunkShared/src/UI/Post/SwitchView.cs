using Xamarin.Forms;

namespace DorfFunkShared.UI.Post
{
    /// <summary>
    /// A switch whose toggled state is set and read as SwitchIsToggled.
    /// </summary>
    public class SwitchView : Switch
    {
        public bool SwitchIsToggled
        {
            get => IsToggled;
            set => IsToggled = value;
        }
    }
}
