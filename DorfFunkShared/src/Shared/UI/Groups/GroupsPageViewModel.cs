using DorfFunkShared.Services.Group;
using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.Groups
{
    /// <summary>
    /// State of the groups page: which of its tabs is shown, and where the tab indicator sits
    /// inside the tab strip's frame.
    /// </summary>
    public class GroupsPageViewModel : PropertyChangedViewModelBase
    {
        private GroupType currentViewType;

        public GroupType CurrentViewType
        {
            get => currentViewType;
            set
            {
                currentViewType = value;
                OnPropertyChanged();
            }
        }

        public Thickness IndicatorMargin { get; } = new Thickness(8);
    }
}
