/*
 * Holds the group shown on a group feed page and raises property-change notifications so a bound
 * view can refresh the group and its member-count label.
 */
using DorfFunkShared.Services.Group.Model;

namespace DorfFunkShared.Shared.UI.Groups.GroupFeed
{
    public class GroupFeedPageViewModel : PropertyChangedViewModelBase
    {
        private GroupModel _group;
        public GroupModel Group
        {
            get
            {
                return _group;
            }
            set
            {
                _group = value;
                OnPropertyChanged(nameof(Group));
                // MemberCountString is computed from Group, so it must be re-announced whenever
                // Group changes.
                OnPropertyChanged(nameof(MemberCountString));
            }
        }

        public GroupFeedPageViewModel(GroupModel group)
        {
            _group = group;
        }

        public string MemberCountString
        {
            get
            {
                // A null group or a count of 0 gives "0 Mitglieder", and a count of 1 gives "1
                // Mitglied".
                return $"{Group?.MemberCount ?? 0} Mitglied{(Group?.MemberCount != 1 ? "er" : "")}";
            }
        }
    }
}
