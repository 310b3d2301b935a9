/*
 * One titled section of group cells: an observable batch collection of cell view models plus a
 * title given at construction.
 */
using de.bravavex.vellania.dd.BaseComponents;

namespace DorfFunkShared.Shared.UI.Groups.GroupList.GroupListCell
{
    public class GroupListSectionViewModel : BatchObservableCollection<GroupListCellViewModel>
    {
        public string GroupedListTitle { get; set; }

        public GroupListSectionViewModel(string groupedListTitle)
        {
            GroupedListTitle = groupedListTitle;
        }
    }
}
