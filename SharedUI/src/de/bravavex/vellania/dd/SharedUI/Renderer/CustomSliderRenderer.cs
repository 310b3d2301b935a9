/*
 * Android slider renderer that tints the progress bar and thumb with one fixed color. It forwards
 * down, up and outside touches to the touch events of CustomSlider.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using de.bravavex.vellania.dd.SharedUI.Renderer.GeoAreaSlider;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace de.bravavex.vellania.dd.SharedUI.Renderer
{
    public class CustomSliderRenderer : SliderRenderer
    {
        public CustomSliderRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Slider> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                string progressColor = "#DD3C5D";
                // SrcIn keeps each drawable's shape but replaces its pixels with the given color.
                Control.ProgressDrawable.SetColorFilter(Xamarin.Forms.Color.FromHex(progressColor).ToAndroid(), PorterDuff.Mode.SrcIn);
                Control.Thumb.SetColorFilter(Xamarin.Forms.Color.FromHex("#DD3C5D").ToAndroid(), PorterDuff.Mode.SrcIn);

                Control.Touch += Control_Touch;
            }
        }

        void Control_Touch(object sender, Android.Views.View.TouchEventArgs e)
        {
            // For a plain Slider the cast yields null, and no event is forwarded.
            var slider = Element as CustomSlider;
            if (e.Event.Action == MotionEventActions.Up)
                slider?.OnTouchUpInside(e);
            else if (e.Event.Action == MotionEventActions.Outside)
                slider?.OnTouchUpOutside(e);
            else if (e.Event.Action == MotionEventActions.Down)
                slider?.OnTouchDown(e);
            // Leaving the event unhandled lets the SeekBar process it as usual, so dragging still
            // moves the value.
            e.Handled = false;
        }
    }
}
