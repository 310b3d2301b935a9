namespace de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection
{
    /// <summary>
    /// View model of the home area selection: the chosen area's name on the selection button,
    /// dimmed until an area is chosen, and the look of the right button.
    /// </summary>
    public class HomeGeoAreaSelectionViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        private bool geoAreaSelected;
        private string selectedGeoAreaLabel = "Bitte wählen";
        private bool isLocationRequestStackVisible;
        private double rightButtonOpacity = 0.5;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public string GeoAreaHeaderImage => "ic_geoarea_home.png";

        public bool GeoAreaSelected
        {
            get => geoAreaSelected;
            set
            {
                geoAreaSelected = value;
                OnPropertyChanged(nameof(GeoAreaSelected));
                OnPropertyChanged(nameof(GeoAreaLabelOpacity));
            }
        }

        /// <summary>The placeholder text is dimmed until an area is chosen.</summary>
        public double GeoAreaLabelOpacity => GeoAreaSelected ? 1 : 0.5;

        public string SelectedGeoAreaLabel
        {
            get => selectedGeoAreaLabel;
            set
            {
                selectedGeoAreaLabel = value;
                OnPropertyChanged(nameof(SelectedGeoAreaLabel));
            }
        }

        /// <summary>While the request for the phone's location shows, no area can be confirmed.</summary>
        public bool IsLocationRequestStackVisible
        {
            get => isLocationRequestStackVisible;
            set
            {
                isLocationRequestStackVisible = value;
                OnPropertyChanged(nameof(IsLocationRequestStackVisible));
            }
        }

        public double RightButtonOpacity
        {
            get => rightButtonOpacity;
            set
            {
                rightButtonOpacity = value;
                OnPropertyChanged(nameof(RightButtonOpacity));
            }
        }
    }
}
