/*
 * Renders Forms buttons on Android with their text shown exactly as typed, not forced to upper
 * case.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using de.bravavex.vellania.dd.SharedUI.Droid.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace de.bravavex.vellania.dd.SharedUI.Droid.Renderer
{
    public class FlatButtonRenderer : ButtonRenderer
    {
        public FlatButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnDraw(Canvas canvas)
        {
            ((Android.Widget.TextView)Control).SetAllCaps(false);
            // All-caps is switched off right before each draw, so the text is never drawn in upper
            // case.
            base.OnDraw(canvas);
        }
    }
}
