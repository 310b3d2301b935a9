/*
 * Builds the whole popup in the constructor from a view model: four views stacked on a white card,
 * with every colour except the card's read from the application's resource dictionary. The popup
 * closes in one of two ways: a tap on the background (CloseWhenBackgroundIsClicked) or a tap on
 * the card, which removes this page from the popup navigation stack.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.More.Achievements
{
    /// <summary>
    /// A popup in the middle of the dimmed screen announcing an achievement the person has just
    /// reached: its icon, name, description and the day it was reached. A tap anywhere closes it.
    /// </summary>
    public class AchievementNotification : PopupPage
    {
        public AchievementNotification(AchievementNotificationModelView model)
        {
            // A null model throws here at once, before any of its properties are read.
            if (model == null) throw new ArgumentNullException(nameof(model));
            // Each resource is read by key and cast to Color, so Application.Current must be set
            // and every key must exist and hold a Color, or construction throws.
            BackgroundColor = (Color)Application.Current.Resources["ddAchievementNotificationBackgroundColor"];
            CloseWhenBackgroundIsClicked = true;

            var icon = new Image { Source = model.IconSource, WidthRequest = 100, HeightRequest = 100, HorizontalOptions = LayoutOptions.Center };
            var title = new Label { Text = model.Title, FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center, TextColor = (Color)Application.Current.Resources["ddAchievementNotificationTitleColor"] };
            var detail = new Label { Text = model.Detail, HorizontalTextAlignment = TextAlignment.Center, TextColor = (Color)Application.Current.Resources["ddAchievementNotificationTextColor"] };
            // The date line is hidden when AchievedDate is null or empty, so the card then ends
            // with the detail text.
            var achievedDate = new Label { Text = model.AchievedDate, HorizontalTextAlignment = TextAlignment.Center, TextColor = (Color)Application.Current.Resources["ddAchievementDateTextColor"], IsVisible = !string.IsNullOrEmpty(model.AchievedDate) };
            var notification = new StackLayout
            {
                BackgroundColor = Color.White,
                Margin = new Thickness(30),
                Padding = new Thickness(20),
                VerticalOptions = LayoutOptions.Center,
                Children = { icon, title, detail, achievedDate }
            };
            // The command does not await the task from RemovePopupPageAsync, so the tap handler
            // returns before the popup has closed.
            notification.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Navigation.RemovePopupPageAsync(this)) });
            Content = notification;
        }
    }
}
