/*
 * Trigger action that, when fired on a BorderlessEntry, reports the entry's current focus state
 * through one static handler shared by all trigger instances.
 */
using System;
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.Renderer.CustomEntry
{
    public class BorderlessEntryFocusTrigger : TriggerAction<BorderlessEntry>
    {

        public static EventHandler<EntryFocus> entryFocussed;

        public BorderlessEntryFocusTrigger()
        {

        }

        protected override void Invoke(BorderlessEntry sender)
        {

            entryFocussed?.Invoke(this, new EntryFocus(sender.IsFocused));

        }
    }
}
