/*
 * Android renderer that strips the native EditText's background and padding for BorderlessEntry
 * elements, turns off keyboard suggestions and pushes the Forms TextColor to the native control.
 * It re-applies that color whenever the enabled state changes.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Widget;
using de.bravavex.vellania.dd.SharedUI.Renderer.CustomEntry;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;


namespace de.bravavex.vellania.dd.SharedUI.Droid.Renderer
{
    public class BorderlessEntryRenderer : EntryRenderer
    {
        public BorderlessEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            // The styling only applies when the element is a BorderlessEntry; other Entry elements
            // keep the default native look.
            if (Control != null && Element is BorderlessEntry)
            {
                Control.SetBackground(null);
                Control.SetPadding(0, 0, 0, 0);
                Control.InputType = Control.InputType | InputTypes.TextFlagNoSuggestions | InputTypes.DateTimeVariationNormal;
                Control.SetTextColor(Element.TextColor.ToAndroid());
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // This check does not test the element type, so any Entry drawn by this renderer gets
            // its TextColor re-applied on enable or disable.
            if (Control != null && e.PropertyName == VisualElement.IsEnabledProperty.PropertyName)
            {
                Control.SetTextColor(Element.TextColor.ToAndroid());
            }
        }
    }
}
