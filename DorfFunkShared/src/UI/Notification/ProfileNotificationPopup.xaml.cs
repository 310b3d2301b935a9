/*
 * Shows a notification popup for a ProfileNotificationPopupData object, which also becomes the
 * binding context. The popup slides in and out from the top or bottom edge and passes taps on to
 * the data's commands. The data constructor sets the layout and animation direction. OnAppearing
 * then starts an optional timer that removes the popup on the main thread once the timeout passes.
 * The parameterless constructor leaves data null, so no timer starts and both click handlers just
 * close the popup.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.Xam.BaseUI.Extension;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.UI.Notification
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileNotificationPopup
    {
        #region Types
        
        public class ProfileNotificationPopupData
        {
            
            public string Title { get; set; }
            public string Text { get; set; }
            public string ProfileImage { get; set; }
            public string ActionIcon { get; set; }
            public Color BackgroundColor { get; set; }
            public bool CloseOnAction { get; set; }
            public Command ActionButtonCommand { get; set; }
            public Command NotificationClickedCommand { get; set; }
            
            /// <summary>
            /// Zero means the popup stays until closed by a click; any other value, such as 5,
            /// removes it about 5 seconds after it appears.
            /// </summary>
            public int TimeoutSeconds { get; set; }

            public ProfileNotificationPopupData()
            {
            }
        }
        
        #endregion
        
        /// <summary>
        /// Compared against the int TimeoutSeconds in OnAppearing, where the int is widened to
        /// long.
        /// </summary>
        private const long UnlimitedTimeout = 0; // currently the user has to click on the go to details/ ok buttons
        
        private readonly ProfileNotificationPopupData data;
        private readonly bool displayAtTop;

        public ProfileNotificationPopup()
        {
            InitializeComponent();
        }
        
        public ProfileNotificationPopup(ProfileNotificationPopupData data, bool displayAtTop = true)
        {
            InitializeComponent();
            
            // Null data is rejected here, so the null checks further down only apply to popups
            // built with the parameterless constructor.
            this.data = data ?? throw new ArgumentNullException(nameof(data));
            this.displayAtTop = displayAtTop;
            
            // Layout alignment and both animation directions must agree, so the popup enters and
            // leaves from the edge it sits on.
            if (displayAtTop)
            {
                notificationAbsoluteLayout.VerticalOptions = LayoutOptions.Start;
                notificationAnimation.PositionIn = MoveAnimationOptions.Top;
                notificationAnimation.PositionOut = MoveAnimationOptions.Top;
            }
            else
            {
                notificationAbsoluteLayout.VerticalOptions = LayoutOptions.End;
                notificationAnimation.PositionIn = MoveAnimationOptions.Bottom;
                notificationAnimation.PositionOut = MoveAnimationOptions.Bottom;
            }

            BindingContext = data;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (data != null && data.TimeoutSeconds != UnlimitedTimeout)
            {
                // Each appearance schedules its own timer; the stack check in AutoHidePopupAfter
                // stops a late timer from removing a popup that is already gone.
                AutoHidePopupAfter(data.TimeoutSeconds);
            }
        }

        public void NotificationClicked(object sender, EventArgs e)
        {
            if (data == null)
            {
                Navigation.RemovePopupPageAsync(this);
                return;
            }

            // primary click action is notificationClickedCommand. Only if it is null the secondary action is executed
            if (data.NotificationClickedCommand != null)
            {
                data.NotificationClickedCommand.Execute(null);
            }
            else if (data.ActionButtonCommand != null)
            {
                data.ActionButtonCommand.Execute(null);
            }
            else if (data.CloseOnAction)
            {
                // The body tap closes the popup only when neither command is set; if a command
                // ran, closing is left to that command.
                Navigation.RemovePopupPageAsync(this);
            }
        }

        /// <summary>
        /// Unlike the body tap, this runs ActionButtonCommand and then still closes when
        /// CloseOnAction is set.
        /// </summary>
        public void ActionButtonClicked(object sender, EventArgs e)
        {
            if (data == null)
            {
                Navigation.RemovePopupPageAsync(this);
                return;
            }
            
            if (data.ActionButtonCommand != null)
            {
                data.ActionButtonCommand.Execute(null);
            }
            if (data.CloseOnAction)
            {
                Navigation.RemovePopupPageAsync(this);
            }
        }

        private void AutoHidePopupAfter(int seconds)
        {
            de.bravavex.vellania.dd.SharedComponents.Util.DeviceUtils.InvokeOnMainThreadDelayed(
                TimeSpan.FromSeconds(seconds),
                async () =>
                {
                    try
                    {
                        // Skips removal if the popup was already closed by a click before the
                        // delay ended.
                        if (Navigation.PopupStack().Contains(this))
                        {
                            await Navigation.RemovePopupPageAsync(this).ConfigureAwait(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The delayed callback has no caller to return to, so failures are logged
                        // here and not rethrown.
                        Logger.Error("AutoHidePopup failed", ex);
                    }
                });
        }
    }
}
