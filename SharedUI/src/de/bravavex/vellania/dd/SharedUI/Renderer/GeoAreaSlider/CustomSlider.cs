using System;
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.Renderer.GeoAreaSlider
{
    /// <summary>
    /// Support custom events when a finger touches the screen or when it is pulled up again
    /// </summary>
    public class CustomSlider : Slider
    {
        /// <summary>
        /// Raised by CustomSliderRenderer on Android Down, Up and Outside touch actions.
        /// </summary>
        public event EventHandler TouchDown;
        public event EventHandler TouchUpInside;
        public event EventHandler TouchUpOutside;

        public void OnTouchDown(EventArgs e)
        {
            TouchDown?.Invoke(this, e);
        }

        public void OnTouchUpInside(EventArgs e)
        {
            TouchUpInside?.Invoke(this, e);
        }

        public void OnTouchUpOutside(EventArgs e)
        {
            TouchUpOutside?.Invoke(this, e);
        }
    }
}
