/*
 * Disables nested scrolling on the native Android list behind a Forms ListView, so that it can sit
 * inside an outer scroll view. Unlike FixListViewRenderer, it leaves touch event dispatch
 * unchanged.
 */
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
     */
    public class WorkaroundListViewRenderer : ListViewRenderer
    {
        public WorkaroundListViewRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);
            // The change is applied only once the native control and the Forms element are both
            // present, because either can be null during attach or detach.
            if (Control != null && Element != null)
            {
                Control.NestedScrollingEnabled = false;
            }
        }

    }

}
