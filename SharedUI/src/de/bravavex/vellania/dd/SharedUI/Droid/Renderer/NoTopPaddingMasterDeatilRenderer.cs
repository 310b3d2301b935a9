/*
 * Removes the top padding from both panes of a master-detail page through reflection each time the
 * element changes.
 */
using de.bravavex.vellania.dd.SharedUI.Droid.Renderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.AppCompat;

namespace de.bravavex.vellania.dd.SharedUI.Droid.Renderer
{
    public class NoTopPaddingMasterDeatilRenderer : MasterDetailPageRenderer
    {
        public NoTopPaddingMasterDeatilRenderer(Android.Content.Context context) : base(context) { }

        protected override void OnElementChanged(VisualElement oldElement, VisualElement newElement)
        {
            base.OnElementChanged(oldElement, newElement);
            var masterView = GetChildAt(0);
            var detailView = GetChildAt(1);
            // The property is looked up on the runtime type of the first child. The same
            // PropertyInfo is then used on the second child, so both children must be of that
            // type.
            var masterPropInfo = masterView.GetType().GetProperty("TopPadding");
            masterPropInfo.SetValue(masterView, 0);
            masterPropInfo.SetValue(detailView, 0);
        }
    }
}
