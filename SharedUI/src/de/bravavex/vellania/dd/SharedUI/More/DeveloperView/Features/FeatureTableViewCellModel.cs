/*
 * Holds a named on/off flag for a table cell and tells listeners whenever the flag is assigned.
 */
using System.ComponentModel;

namespace de.bravavex.vellania.dd.SharedUI.More.DeveloperView.Features
{
    public class FeatureTableViewCellModel : INotifyPropertyChanged
    {
        public string Name { get; set; }
        bool active;
        public bool Active
        {
            get { return active; }
            set
            {
                active = value;
                // Raised on every assignment, even if the value is unchanged, so listeners may see
                // repeats.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Active"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

    }
}
