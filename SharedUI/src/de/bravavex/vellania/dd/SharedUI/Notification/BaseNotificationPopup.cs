/*
 * Builds a slide-in notice from a NotificationPopupData. The constructor lays out the icon, title,
 * text and an optional action button in one coloured bar, placed at the top or bottom of the
 * screen. Tapping the bar and tapping the action button both lead to RunAction, which runs the
 * command and may close the popup. When TimeoutSeconds is positive, OnAppearing also schedules a
 * removal on the main thread, which checks the popup stack before removing.
 */
using System;
using System.Linq;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.Util;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.Notification
{
    /// <summary>
    /// What a notification popup shows and does: its icon, title and text on the background
    /// colour, and the action run by tapping it or its action icon.
    /// </summary>
    public class NotificationPopupData
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Icon { get; set; }
        public string ActionIcon { get; set; }
        public Color BackgroundColor { get; set; }
        public Command Action { get; set; }
        /// <summary>
        /// Only read when Action is set; without an Action, every tap closes the popup whatever
        /// this flag says.
        /// </summary>
        public bool CloseOnAction { get; set; }

        /// <summary>
        /// Seconds until the popup closes by itself; 0 keeps it open until it is tapped.
        /// </summary>
        public int TimeoutSeconds { get; set; }
    }

    /// <summary>
    /// A notification that slides in at the top (or bottom) of the screen over the page.
    /// </summary>
    public class BaseNotificationPopup : PopupPage
    {
        private readonly NotificationPopupData data;

        /// <summary>
        /// displayAtTop only picks the bar's VerticalOptions; the page itself fills the screen with
        /// a transparent background.
        /// </summary>
        public BaseNotificationPopup(NotificationPopupData data, bool displayAtTop = true)
        {
            this.data = data ?? throw new ArgumentNullException(nameof(data));
            BackgroundColor = Color.Transparent;
            // Tapping beside the bar leaves the popup open, so within this class it closes only
            // through RunAction or the timeout.
            CloseWhenBackgroundIsClicked = false;

            var icon = new Image { Source = data.Icon, WidthRequest = 50, HeightRequest = 50, IsVisible = !string.IsNullOrEmpty(data.Icon) };
            var title = new Label { Text = data.Title, FontAttributes = FontAttributes.Bold, TextColor = Color.White };
            var text = new Label { Text = data.Text, TextColor = Color.White };
            // Hidden when there is no Action, so an ActionIcon given on its own shows nothing.
            var action = new ImageButton { Source = data.ActionIcon, WidthRequest = 40, HeightRequest = 40, BackgroundColor = Color.Transparent, IsVisible = data.Action != null };
            action.Clicked += (sender, e) => RunAction();
            var notification = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = data.BackgroundColor,
                Margin = new Thickness(16, 14),
                Padding = new Thickness(10),
                VerticalOptions = displayAtTop ? LayoutOptions.Start : LayoutOptions.End,
                Children = { icon, new StackLayout { Spacing = 0, HorizontalOptions = LayoutOptions.FillAndExpand, Children = { title, text } }, action }
            };
            notification.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(RunAction) });
            Content = notification;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // With zero or a negative value no timer is scheduled, and the popup stays until it is
            // tapped.
            if (data.TimeoutSeconds > 0)
            {
                DeviceUtils.InvokeOnMainThreadDelayed(TimeSpan.FromSeconds(data.TimeoutSeconds), async () =>
                {
                    try
                    {
                        // A tap may have closed it already.
                        if (PopupNavigation.Instance.PopupStack.Contains(this))
                        {
                            await Navigation.RemovePopupPageAsync(this).ConfigureAwait(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("[BaseNotificationPopup] auto hide failed", ex);
                    }
                });
            }
        }

        private void RunAction()
        {
            data.Action?.Execute(null);
            // For example, with Action set and CloseOnAction false, the command runs and the popup
            // stays open; with Action null, the tap just closes the popup.
            if (data.CloseOnAction || data.Action == null)
            {
                Navigation.RemovePopupPageAsync(this);
            }
        }
    }
}
