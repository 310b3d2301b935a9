using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Shared.Service;
using Xamarin.Forms;

[assembly: Dependency(typeof(DorfFunkShared.Droid.FeedbackServiceAndroid))]

namespace DorfFunkShared.Droid
{
    /// <summary>
    /// Android's IFeedbackService, which PostDetailPage resolves through DependencyService. A plain
    /// stand-in for the feedback hub, which is not here: it asks for the feedback on the page shown
    /// and writes what was given, with its reference, to the log.
    /// </summary>
    public class FeedbackServiceAndroid : IFeedbackService
    {
        public void RequestPullFeedback(string title, string reference, int delay, int timeoutSeconds = 10, string detailedFeedbackTitle = "Feedback geben", string detailedFeedbackRequest = "Möchtest du uns mehr darüber mitteilen?")
        {
            Device.StartTimer(System.TimeSpan.FromSeconds(delay), () =>
            {
                AskAsync(reference, title, detailedFeedbackRequest, false);
                return false;
            });
        }

        public void RequestPushfeedback(string reference, string title = "Feedback geben", bool includeScreenshot = false)
        {
            AskAsync(reference, title, null, includeScreenshot);
        }

        private static async void AskAsync(string reference, string title, string message, bool includeScreenshot)
        {
            string feedback = await Application.Current.MainPage.DisplayPromptAsync(title, message, "Senden", "Abbrechen");
            if (!string.IsNullOrWhiteSpace(feedback))
            {
                Logger.AlwaysInfo($"[FeedbackServiceAndroid] {reference} (screenshot: {includeScreenshot}): {feedback}", null);
            }
        }
    }
}
