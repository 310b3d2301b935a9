// Stand-in for Xam.Plugin.Badge's TabBadge: the badge text, colours and position of a tab, kept
// as attached properties on the tab's page, where the renderer reads them.
using Xamarin.Forms;

namespace Plugin.Badge.Abstractions
{
    /// <summary>
    /// Where the badge sits on its tab.
    /// </summary>
    public enum BadgePosition
    {
        Left
    }

    /// <summary>
    /// Attached badge properties of a tab's page. An empty text shows no badge.
    /// </summary>
    public static class TabBadge
    {
        public static readonly BindableProperty BadgeTextProperty =
            BindableProperty.CreateAttached("BadgeText", typeof(string), typeof(TabBadge), string.Empty);

        public static readonly BindableProperty BadgeColorProperty =
            BindableProperty.CreateAttached("BadgeColor", typeof(Color), typeof(TabBadge), Color.Default);

        public static readonly BindableProperty BadgeTextColorProperty =
            BindableProperty.CreateAttached("BadgeTextColor", typeof(Color), typeof(TabBadge), Color.Default);

        public static readonly BindableProperty BadgePositionProperty =
            BindableProperty.CreateAttached("BadgePosition", typeof(BadgePosition), typeof(TabBadge), BadgePosition.Left);

        public static void SetBadgeText(BindableObject view, string value)
        {
            view.SetValue(BadgeTextProperty, value);
        }

        public static void SetBadgeColor(BindableObject view, Color value)
        {
            view.SetValue(BadgeColorProperty, value);
        }

        public static void SetBadgeTextColor(BindableObject view, Color value)
        {
            view.SetValue(BadgeTextColorProperty, value);
        }

        public static void SetBadgePosition(BindableObject view, BadgePosition value)
        {
            view.SetValue(BadgePositionProperty, value);
        }
    }
}
