using System;

namespace de.bravavex.vellania.dd.SharedUI
{
    /// <summary>
    /// What an alert asked for from anywhere in the app shows: its title, text and the accept
    /// button's text.
    /// </summary>
    public class DisplayAlertEvent : EventArgs
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string AcceptText { get; set; }
    }

    /// <summary>
    /// Lets code that has no page at hand ask for an alert; the page that shows the app (Tabs)
    /// subscribes to DisplayAlertEventHandler and displays it.
    /// </summary>
    public class DisplayAlertManager
    {
        private static DisplayAlertManager _instance;

        public static DisplayAlertManager Instance
        {
            get { return _instance ?? (_instance = new DisplayAlertManager()); }
        }

        public event EventHandler<DisplayAlertEvent> DisplayAlertEventHandler;

        private DisplayAlertManager()
        {
        }

        public void ShowDisplayAlert(string title, string text, string acceptText)
        {
            DisplayAlertEventHandler?.Invoke(this, new DisplayAlertEvent { Title = title, Text = text, AcceptText = acceptText });
        }
    }
}
