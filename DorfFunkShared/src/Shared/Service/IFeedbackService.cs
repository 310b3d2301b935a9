namespace DorfFunkShared.Shared.Service {
    /// <summary>
    /// Requests feedback from the user
    /// </summary>
    public interface IFeedbackService {
        /// <summary>
        /// Requests feedback from the user
        /// </summary>
        /// <param name="title">Message which is displayed</param>
        /// <param name="reference">
        /// Message which has to be forwarded to the hub 
        /// </param>
        /// <param name="delay">Delay in seconds Until to input dialog is displayed</param>
        /// <param name="timeoutSeconds">
        /// Time until the feedback action is not be performed anymore
        /// -1 is infinity
        /// </param>
        /// <param name="detailedFeedbackTitle">
        /// Text displayed to ask if the user wants to leave additional feedback
        /// </param>
        /// <param name="detailedFeedbackRequest">
        /// Text which is displayed before the additional feedback input is performed
        /// </param>
        void RequestPullFeedback(string title, string reference, int delay, int timeoutSeconds = 10, string detailedFeedbackTitle = "Feedback geben", string detailedFeedbackRequest = "Möchtest du uns mehr darüber mitteilen?" );
        /// <summary>
        /// Request Feedback from the user
        /// </summary>
        void RequestPushfeedback(string reference, string title = "Feedback geben", bool includeScreenshot = false);
    }
}
