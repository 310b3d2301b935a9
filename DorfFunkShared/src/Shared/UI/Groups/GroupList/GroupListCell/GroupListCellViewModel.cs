/*
 * Wraps one group for display as a cell in the group list, or, via CreateNewGroupCell, the
 * trailing "new group" entry that has no Group at all. The constructor copies the name, joins the
 * group's geo-area names and reads the badge count once; picture, icon, width and margins are
 * computed on each read from Group and IsGroupCell. Derived getters test IsGroupCell or use
 * null-conditionals before touching Group, which keeps the new-group cell from dereferencing null.
 * Tapping info sends an open-detail message for Group.Id through a debouncer.
 */
using System;
using System.Linq;
using System.Windows.Input;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Shared.Service;
using Xamarin.Forms;
using RENLAVO.PlatformComponents.Service.Common.Model;
using RENLAVO.PlatformComponents.Service.GeoArea;
using IO.Swagger.Model;

namespace DorfFunkShared.Shared.UI.Groups.GroupList.GroupListCell
{
    public class GroupListCellViewModel
    {
        public const string NEW_GROUP_GROUP_NAME = "Neue Gruppe gründen";

        public GroupModel Group { get; set; }
        public string GroupId { get; set; }
        public string GroupName { get; set; }

        /// <summary>
        /// null if the group has no logo.
        /// </summary>
        public string GroupPicture => Group?.Logo?.GetLargestAvailableUrlForMediaItemSize(MediaItemSize.L);
        /// <summary>
        /// Both picture flags are false for the new-group cell, so neither picture variant applies
        /// there.
        /// </summary>
        public bool HasGroupPicture => GroupPicture != null && IsGroupCell;
        public bool HasNoGroupPicture => GroupPicture == null && IsGroupCell;

        public string GroupGeoAreasString { get; set; }
        public bool IsGroupCell { get; private set; } = true;

        public int ImageWidth
        {
            get
            {
                // The IsGroupCell check short-circuits before Group is read, so the new-group cell
                // gets width 8; only non-public groups get 14.
                if (IsGroupCell && !Group.IsPublicAccessible)
                {
                    return 14;
                }
                return 8;
            }
        }

        /// <summary>
        /// The image that is shown at the end of the cell
        /// </summary>
        public string ActionImage
        {
            get
            {
                // Public groups and the new-group cell get the arrow; for other groups the icon is
                // unlocked only when membership is Approved, closed for any other status.
                if (!IsGroupCell || Group.IsPublicAccessible)
                {
                    return "arrowRight.png";
                }
                else if (Group.MembershipStatus != MembershipStatus.Approved)
                {
                    return "ic_group_closed.png";
                }
                else
                {
                    return "ic_group_unlocked.png";
                }
            }
        }

        public bool IsLast { get; set; } = false;

        /// <summary>
        /// The last cell's bottom bar runs full width; every other cell's bar is indented 82 units
        /// from the left.
        /// </summary>
        public Thickness BottomBarMargin => IsLast ? new Thickness(0, 0, 0, 0) : new Thickness(82, 0, 0, 0);
        public Thickness GroupNameMargin => IsGroupCell ? new Thickness(0, 0, 0, 0) : new Thickness(12, -2, 0, 0);

        public bool HasBadgeCount => BadgeCount > 0;
        public int BadgeCount { get; } = 0;

        public GroupListCellViewModel(GroupModel group)
        {
            Group = group;
            GroupName = group.Name;

            // Each id is resolved to a name and null or blank names are dropped, e.g. names
            // "North", "" and "Mill" give "North; Mill".
            GroupGeoAreasString = string.Join("; ",
                Group.GeoAreaIds.Select((id) => GeoAreaService.Instance.GetNameOfGeoArea(id)).Where((s) => !string.IsNullOrWhiteSpace(s))
            );
            // Read once here; BadgeCount has no setter, so HasBadgeCount stays fixed for this
            // instance.
            BadgeCount = FeedBadgeService.Instance.GetGroupBadgeValue(group.Id);
        }

        public GroupListCellViewModel()
        {

        }

        /// <summary>
        /// Leaves Group null and marks itself last and not a group cell, which switches the derived
        /// getters to their non-group branches.
        /// </summary>
        public static GroupListCellViewModel CreateNewGroupCell()
        {
            return new GroupListCellViewModel
            {
                GroupName = NEW_GROUP_GROUP_NAME,
                IsLast = true,
                IsGroupCell = false,
            };
        }

        /// <summary>
        /// A new Command is built on every read of this property; all cells debounce under the same
        /// key with a one-second timeout.
        /// </summary>
        public ICommand InfoTapped => new Command(async () =>
        {
            await Debouncer.DebounceAsync("OnInfoTapped", async () =>
            {
                // Handle the error quietly since the opening of the popup shouldn't interrupt the activity of the user.
                try
                {
                    GroupListNavigationMessagingCenterManager.Instance.SendOpenGroupDetailMessage(Group.Id);
                }
                catch (Exception ex)
                {
                    Logger.Error("Open group detail page failed", ex);
                }
            }, timeout: TimeSpan.FromSeconds(1));
        });
    }
}
