namespace DorfFunkShared.UI.Chat;

using RENLAVO.Xam.BaseUI.CustomContentPages;
using Xamarin.Forms;

/// <summary>
/// Provides the data template for annotation lines shown between the chat messages.
/// </summary>
public sealed partial class ChatPage : KeyboardAwareContentPage
{
    #region template methods

    /// <summary>
    /// Loads the data template
    /// </summary>
    private DataTemplate LoadDataTemplate()
    {
        // The factory runs for each created cell, so rows never share a label or layout.
        return new DataTemplate(() =>
        {
            var annotationLabel = new Label
            {
                TextColor = this.FindColorResource("ddChatMessageAnnotationTextColor"),
                FontSize = 16,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            // The path is resolved against each cell's binding context, which is the ChatMessage
            // item of that row.
            annotationLabel.SetBinding(Label.TextProperty, nameof(ChatMessage.Text));

            return new ViewCell
            {
                View = new StackLayout
                {
                    // The view is the message box with the header on the top and corresponding text below.
                    Spacing = 0,
                    BackgroundColor = this.FindColorResource("ddWhite"),
                    HeightRequest = 56,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Children =
                            {
                                annotationLabel
                            }
                }
            };
        });
    }

    /// <summary>
    /// Looks up a color resource on the page first and then on the application
    /// </summary>
    private Color FindColorResource(string key)
    {
        // A key defined on the page overrides the application's. The null check covers a page
        // without its own dictionary.
        if (this.Resources != null && this.Resources.TryGetValue(key, out var value))
        {
            return (Color)value;
        }

        // The indexer throws if the key is absent, and the cast throws if the value is not a
        // Color.
        return (Color)Application.Current.Resources[key];
    }

    #endregion template methods
}
