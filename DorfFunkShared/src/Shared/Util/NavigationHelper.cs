/*
 * Turns a navigation target (a tab, an optional detail page and an optional detail item) into
 * Xamarin.Forms MessagingCenter messages. On app start it also stores the target in static startup
 * properties of the tab and detail pages. The push-event overload only unpacks the notification's
 * navigation information and passes it to the string overload. Nothing happens without a tab.
 */
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.Push.Event;
using de.bravavex.vellania.dd.SharedUI;
using de.bravavex.vellania.dd.SharedUI.More;
using DorfFunkShared.UI;
using DorfFunkShared.UI.Gossip;
using DorfFunkShared.UI.Post;
using DorfFunkShared.UI.ScrollFilterBar;
using Xamarin.Forms;

namespace DorfFunkShared.Shared.Util
{
    public class NavigationHelper
    {

        /// <summary>
        /// Message keys; the two prefixed keys get the tab or detail identifier appended, giving
        /// one message name per tab or per detail.
        /// </summary>
        public const string ChangePage = "changePage";
        public const string OpenDetailPagePrefix = "openDetailPage_";
        public const string ShowDetailItemPrefix = "showDetailItem_";

        public static void NavigateInApp(bool isAppStart = false, string tab = null, string detail = null, string detailitem = null)
        {
            if (tab != null)
            {
                if (isAppStart)
                {
                    Tabs.StartupPage = tab;
                }
                MessagingCenter.Send(NavigationMessagingCenterManager.Instance, ChangePage, tab);

                if (detail != null)
                {
                    if (isAppStart)
                    {
                        // The startup detail goes to one page per tab: "My" and "More" have their
                        // own, and every other tab name goes to FilterBarPage. Only "More" also
                        // keeps the detail item.
                        if (tab == "My")
                        {
                            MyPost.StartupDetailPage = detail;
                        }
                        else if (tab == "More")
                        {
                            MoreTableViewContentPage.StartupDetailPage = detail;
                            MoreTableViewContentPage.StartupDetailItem = detailitem;
                        }
                        else
                        {
                            FilterBarPage.StartupDetailPage = detail;
                        }
                    }

                    // Example: tab "More" and detail "7" send key "openDetailPage_More" with
                    // payload "7".
                    MessagingCenter.Send(NavigationMessagingCenterManager.Instance, OpenDetailPagePrefix + tab, detail);

                    // A detail item is used only together with a detail. The focused-comment
                    // property is set whether or not this is app start.
                    if (detailitem != null)
                    {
                        PostDetailPage.StartupFocusedComment = detailitem;
                        MessagingCenter.Send(NavigationMessagingCenterManager.Instance, ShowDetailItemPrefix + detail, detailitem);
                    }
                }
            }
        }

        public static void NavigateInApp(bool isAppStart = false, IPushEvent pushEvent = null)
        {
            // A null event or null navigation information yields a null tab, so the call does
            // nothing.
            NavigateInApp(isAppStart, pushEvent?.NotificationClickedNavigationInformation?.MainPageIdentifier, pushEvent?.NotificationClickedNavigationInformation?.DetailPageIdentifier, pushEvent?.NotificationClickedNavigationInformation?.DetailItem);
        }
    }
}
