/*
 * Holds a bindable list of convenience items and an IsEmpty flag. The flag starts true and raises
 * a change notification on every assignment, even when the value does not change.
 */
using System.Collections.ObjectModel;

namespace DorfFunkShared.Shared.UI.Conveniences
{
    public class ConvenienceListPageViewModel : PropertyChangedViewModelBase
    {
        public bool IsEmpty
        {
            get
            {
                return isEmpty;
            }

            set
            {
                isEmpty = value;
                OnPropertyChanged(nameof(IsEmpty));
            }
        }

        public ObservableCollection<ConvenienceContentViewModel> ConvenienceList { get; set; } = new ObservableCollection<ConvenienceContentViewModel>();

        private bool isEmpty = true;
    }
}
