/*
 * Simple carrier for a focus flag, used as the argument of BorderlessEntryFocusTrigger's
 * notification.
 */
namespace de.bravavex.vellania.dd.SharedUI.Renderer.CustomEntry
{
    public class EntryFocus
    {
        public EntryFocus()
        {

        }
        public EntryFocus(bool status)
        {
            this.FocusStatus = status;
        }

        public bool FocusStatus { get; set; }

    }
}
