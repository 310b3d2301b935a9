/*
 * Passes error reports from any part of the app to a single shared handler delegate, through one
 * lazily created instance. Callers fill an ErrorEventArgs and send it with SendErrorEvent. The
 * handler then uses DecideAction to pick which callback to run for the chosen button.
 */
namespace DorfFunkShared.Services
{
    using System;
    using System.Runtime.CompilerServices;
    using de.bravavex.vellania.dd.BaseComponents;
    using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;

    public class ErrorService
    {
        private static ErrorService instance;

        public static ErrorService Instance => instance ?? (instance = new ErrorService());

        /// <summary>
        /// This is a public field, so subscribers assign to it directly. While it is null,
        /// SendErrorEvent raises nothing.
        /// </summary>
        public EventHandler<ErrorEventArgs> ErrorEventHandler;

        private ErrorService()
        {
        }

        public void SendErrorEvent(object sender, ErrorEventArgs errorEvent, [CallerMemberName] string memberName = "")
        {
            if (errorEvent == null) return;
            // An explicitly set SenderType is kept. Otherwise it is taken from the sender, and it
            // stays null when the sender is null.
            if (errorEvent.SenderType == null) errorEvent.SenderType = sender?.GetType();
            errorEvent.CallerMemberName = memberName;
            ErrorEventHandler?.InvokeSafely(sender, errorEvent);
        }

        public Action DecideAction(ErrorEventArgs errorEvent, bool isOk)
        {
            // With isOk true, OkAction is returned, falling back to CancelAction when OkAction is
            // null. With isOk false, only CancelAction counts. A null errorEvent yields null.
            return isOk ? (errorEvent?.OkAction ?? errorEvent?.CancelAction) : errorEvent?.CancelAction;
        }

        public class ErrorEventArgs : EventArgs
        {
            public Type SenderType { get; set; }
            public string CallerMemberName { get; set; }

            public string RelatedId { get; set; }
            public string ErrorId { get; set; }
            public ErrorResponse ErrorResponse { get; set; }
            public bool ShowMessage { get; set; }
            public string Message { get; set; }
            public string Title { get; set; }
            public string OkText { get; set; }
            public Action CancelAction { get; set; }
            public Action OkAction { get; set; }
            public string CancelText { get; set; } = "Schließen";
        }
    }
}
