using de.bravavex.vellania.dd.SharedUI.Renderer.GeoAreaSlider;
using Xamarin.Forms;

namespace de.bravavex.vellania.dd.SharedUI.GeoAreaSlider
{
    /// <summary>
    /// The range slider under the geo area maps: a CustomSlider over the circle's diameter in
    /// metres, and a line telling how many areas the circle holds and its radius.
    /// </summary>
    public class GeoSlider : ContentView
    {
        private readonly Label geoAreasLabel;
        private int geoAreas;
        private bool geoAreasCounted;

        public GeoSlider()
        {
            Color sliderColor = (Color)Application.Current.Resources["ddGeoAreaSliderTextColor"];
            geoAreasLabel = new Label
            {
                TextColor = sliderColor,
                FontFamily = (OnPlatform<string>)Application.Current.Resources["PlatformFont"],
                FontSize = 15,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Slider = new CustomSlider
            {
                MinimumTrackColor = sliderColor,
                ThumbColor = sliderColor
            };
            Slider.ValueChanged += (sender, e) => UpdateGeoAreasLabel();

            Content = new StackLayout
            {
                Spacing = 0,
                Children = { geoAreasLabel, Slider }
            };
        }

        public Slider Slider { get; }

        public double Minimum
        {
            get => Slider.Minimum;
            set => Slider.Minimum = value;
        }

        public double Maximum
        {
            get => Slider.Maximum;
            set => Slider.Maximum = value;
        }

        /// <summary>The circle's diameter in metres.</summary>
        public double Value
        {
            get => Slider.Value;
            set => Slider.Value = value;
        }

        /// <summary>How many areas lie in the circle.</summary>
        public int GeoAreas
        {
            get => geoAreas;
            set
            {
                geoAreas = value;
                geoAreasCounted = true;
                UpdateGeoAreasLabel();
            }
        }

        private void UpdateGeoAreasLabel()
        {
            // The value is a diameter in metres, the label names the radius in kilometres; the
            // number of areas shows once the page has counted them.
            string radius = "Umkreis von " + (Value / 2000).ToString("0.#") + " km";
            geoAreasLabel.Text = geoAreasCounted
                ? geoAreas + (geoAreas == 1 ? " Gemeinde" : " Gemeinden") + " im " + radius
                : radius;
        }
    }
}
