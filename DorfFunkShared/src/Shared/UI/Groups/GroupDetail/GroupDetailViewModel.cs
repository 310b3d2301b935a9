/*
 * Wraps one group model for a detail view and exposes its logo URL, names and description as
 * read-only bindable values. Every value is computed from Group on each read, so assigning Group
 * is the only way to change what the view shows.
 */
using RENLAVO.PlatformComponents.Service.Common.Model;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Group.Model;
using IO.Swagger.Model;

namespace DorfFunkShared.Shared.UI.Groups.GroupDetail
{
    public class GroupDetailViewModel : PropertyChangedViewModelBase
    {
        private GroupModel _group;
        public GroupModel Group
        {
            get => _group;
            set
            {
                _group = value;
                OnPropertyChanged(nameof(Group));
                // Each derived property has no backing field, so bound views only refresh if a
                // notification is raised for it here.
                OnPropertyChanged(nameof(Logo));
                OnPropertyChanged(nameof(Name));
                OnPropertyChanged(nameof(Description));
                OnPropertyChanged(nameof(ShortName));
                OnPropertyChanged(nameof(HasLogo));
                OnPropertyChanged(nameof(HasNoLogo));
            }
        }

        public GroupDetailViewModel(GroupModel group)
        {
            Group = group;
        }

        /// <summary>
        /// Yields null when there is no group or no logo; otherwise the URL the media item returns
        /// for size L.
        /// </summary>
        public string Logo => Group?.Logo?.GetLargestAvailableUrlForMediaItemSize(MediaItemSize.L);
        public bool HasLogo => Group?.Logo != null;

        public bool HasNoLogo => !HasLogo;

        public string ShortName => Group?.ShortName;

        public string Name => Group?.Name;

        /// <summary>
        /// The placeholder replaces only a null description, so an empty string is passed through
        /// unchanged.
        /// </summary>
        public string Description => Group?.Description ?? "Keine Beschreibung vorhanden.";
    }
}
