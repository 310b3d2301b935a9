using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DorfFunkShared.Shared.UI
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged for the named property, or for the calling
    /// property when no name is given.
    /// </summary>
    public abstract class PropertyChangedViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
