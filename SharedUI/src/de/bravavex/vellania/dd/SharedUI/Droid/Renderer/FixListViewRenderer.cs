/*
 * Keeps a Xamarin.Forms ListView usable inside an outer scrolling container on Android. Nested
 * scrolling is turned off once the native list exists, and drag movement events are swallowed
 * before they reach the list.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Content;
using Android.Views;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PlatformConfiguration;
using Android.Graphics;
using de.bravavex.vellania.dd.SharedUI.Renderer;
using de.bravavex.vellania.dd.SharedUI.Droid.Renderer;

namespace de.bravavex.vellania.dd.SharedUI.Droid.Renderer
{
    /*
     * https://github.com/xamarin/Xamarin.Forms/issues/1608
     * https://forums.xamarin.com/discussion/100752/xamarin-forms-listview-need-properly-working-listview-inside-a-scrollview
     * https://github.com/xamarin/Xamarin.Forms/issues/1910
     */
    public class FixListViewRenderer : ListViewRenderer
    {
        public FixListViewRenderer(Context context) : base(context){ }

        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);
            if (Control != null && Element != null)
            {
                // Both the native control and the Forms element must exist before the control can
                // be changed.
                Control.NestedScrollingEnabled = false;
            }
        }

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Move)
            {
                // Move events are reported as handled without reaching the list or its rows, so
                // dragging does not scroll the list. Down and up events still pass through, so
                // taps keep working.
                return true;
            }
            return base.DispatchTouchEvent(e);
        }

    }

}
