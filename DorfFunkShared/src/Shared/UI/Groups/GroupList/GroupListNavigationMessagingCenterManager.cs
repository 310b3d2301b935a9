/*
 * A single, lazily created instance publishes requests to open a group's detail through
 * Xamarin.Forms MessagingCenter, under the OpenGroupDetail message name with the group id as
 * payload.
 */
using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.Groups.GroupList
{
    public class GroupListNavigationMessagingCenterManager
    {
        #region singleton
        private static GroupListNavigationMessagingCenterManager _instance;
        public static GroupListNavigationMessagingCenterManager Instance
        {
            get
            {
                return _instance ?? (_instance = new GroupListNavigationMessagingCenterManager());
            }
        }

        /// <summary>
        /// Private, so the only instance comes from Instance.
        /// </summary>
        private GroupListNavigationMessagingCenterManager()
        {

        }
        #endregion

        #region Constants
        public const string OpenGroupDetail = nameof(OpenGroupDetail);
        #endregion

        #region public methods
        public void SendOpenGroupDetailMessage(string groupId)
        {
            // Subscribers receive the id only if they subscribe with this sender type, a string
            // argument and the OpenGroupDetail message name.
            MessagingCenter.Send<GroupListNavigationMessagingCenterManager, string>(this, OpenGroupDetail, groupId);
        }
        #endregion
    }
}
