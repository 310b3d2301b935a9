/*
 * Holds the two label texts and the visibility flag that the place picker's detail box binds to,
 * and raises PropertyChanged so the bound view refreshes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace RENLAVO.Xam.Plugins.PlacePicker
{
    /// <summary>
    /// What DDPlacePicker's detail box shows: a heading and the address of the marked place.
    /// </summary>
    public class DDPlacePickerViewModel : INotifyPropertyChanged
    {
        private string _firstLabelText = "Dein Standort";
        private string _secondLabelText;
        /// <summary>
        /// The details start out visible, with the fixed first heading above, until a setter
        /// changes them.
        /// </summary>
        private bool _locationDetailsIsVisible = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public string FirstLabelText
        {
            get => _firstLabelText;
            set => SetProperty(ref _firstLabelText, value);
        }

        public string SecondLabelText
        {
            get => _secondLabelText;
            set => SetProperty(ref _secondLabelText, value);
        }

        public bool LocationDetailsIsVisible
        {
            get => _locationDetailsIsVisible;
            set => SetProperty(ref _locationDetailsIsVisible, value);
        }

        /// <summary>
        /// CallerMemberName supplies the calling property's name. The event is raised on every set,
        /// even when the new value equals the old one.
        /// </summary>
        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
