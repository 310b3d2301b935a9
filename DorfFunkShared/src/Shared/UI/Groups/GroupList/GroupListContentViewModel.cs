/*
 * Content view model for the group list, built on RefreshableViewModelBase; GroupItems starts as
 * an empty collection of titled sections, and its public setter allows replacing the whole
 * collection.
 */
using DorfFunkShared.Shared.UI.Common;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Shared.UI.Groups.GroupList.GroupListCell;
using DorfFunkShared.Services.Group.Model;

namespace DorfFunkShared.Shared.UI.Groups.GroupList
{
    public class GroupListContentViewModel : RefreshableViewModelBase
    {
        public BatchObservableCollection<GroupListSectionViewModel> GroupItems { get; set; } = new BatchObservableCollection<GroupListSectionViewModel>();

        public GroupListContentViewModel()
        {
        }
    }
}
