using System;
using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.Shared.Service
{
    /// <summary>
    /// Hands alerts raised away from a page (services, list views) to the page that shows them.
    /// </summary>
    public class DisplayAlertEventManager
    {
        public static DisplayAlertEventManager Instance { get; } = new DisplayAlertEventManager();

        public event EventHandler<DisplayAlertEventArgs> DisplayAlertEvent;

        public void TriggerDisplayAlertEvent(DisplayAlertEventArgs args)
        {
            DisplayAlertEvent.InvokeSafely(this, args);
        }

        public class DisplayAlertEventArgs : EventArgs
        {
            public string Title { get; set; }
            public string Text { get; set; }
            public string OkText { get; set; }
            public string CancelText { get; set; }
            public Action OkAction { get; set; }
            public Action CancelAction { get; set; }
        }
    }
}
