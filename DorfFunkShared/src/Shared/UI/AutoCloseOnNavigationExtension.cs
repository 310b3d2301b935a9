/*
 * Lets a page close itself when a "changePage" message arrives from
 * NavigationMessagingCenterManager. Enabling subscribes the page under its own identity, and
 * disabling removes that subscription.
 */
using System.Collections.Generic;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

using de.bravavex.vellania.dd.SharedUI;

namespace DorfFunkShared.Shared.UI {
    public static class AutocloseOnNavigationExtension {
        public const bool AutocloseAllPopups = true;

        public static void EnableAutocloseOnNavigation(this PopupPage popup, bool automaticUnsubscribe = true, bool animate = true) {
        }

        public static void DisableAutocloseOnNavigation(this PopupPage popup) {
        }

        public static void EnableAutocloseOnNavigation(this Page page, bool automaticUnsubscribe = true, bool animate = true) {
            // The page is the subscriber key, so unsubscribing with the same page removes only
            // this handler.
            MessagingCenter.Subscribe<NavigationMessagingCenterManager, string>(page, "changePage", (msgSender, msgType) => {
                var list = new List<Page>(page.Navigation.NavigationStack);

                // A page still on its navigation stack is removed and stays subscribed for later
                // messages; otherwise, when automaticUnsubscribe is true, its subscription is
                // dropped.
                if (list.Contains(page)) {
                    page.Navigation.RemovePage(page);
                }
                else if (automaticUnsubscribe) {
                    page.DisableAutocloseOnNavigation();
                }
            });
        }

        public static void DisableAutocloseOnNavigation(this Page page) {
            MessagingCenter.Unsubscribe<NavigationMessagingCenterManager, string>(page, "changePage");
        }
    }
}
