/*
 * TabbedPage with bindable IsHidden and HideLabel flags that places tabs at the bottom without
 * swipe paging on Android. It listens for BorderlessEntry focus messages and copies the focus
 * state into IsHidden. It raises TabClicked with the class name of the page that became current.
 */
using de.bravavex.vellania.dd.SharedUI.Renderer.CustomEntry;
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace de.bravavex.vellania.dd.SharedUI.Renderer
{
    public class ExtendedTabbedPage: Xamarin.Forms.TabbedPage
    {
        public event EventHandler<TabClickedEventArgs> TabClicked;

        public static readonly BindableProperty IsHiddenProperty = BindableProperty.Create(nameof(IsHidden), typeof(bool), typeof(ExtendedTabbedPage), false, BindingMode.OneWay);
        public static readonly BindableProperty HideLabelProperty = BindableProperty.Create(nameof(HideLabel), typeof(bool), typeof(ExtendedTabbedPage), false, BindingMode.OneWay);

        public bool IsHidden
        {
            get { return (bool)GetValue(IsHiddenProperty); }
            set { SetValue(IsHiddenProperty, value); }
        }

        public bool HideLabel
        {
            get { return (bool)GetValue(HideLabelProperty); }
            set { SetValue(HideLabelProperty, value); }
        }

        public ExtendedTabbedPage()
        {
            // These platform-specific settings only take effect on Android.
            On<Xamarin.Forms.PlatformConfiguration.Android>().SetToolbarPlacement(ToolbarPlacement.Bottom).SetIsSwipePagingEnabled(false);

            // Any BorderlessEntry gaining focus sets IsHidden to true, and losing focus sets it
            // back to false.
            MessagingCenter.Subscribe<BorderlessEntry, bool>(this, "EntryFocusChanged", (sender, isFocused) =>
            {
                IsHidden = isFocused;
            });
        }

        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();

            // The value is the runtime type name; for example, a tab page of class SettingsPage
            // gives "SettingsPage".
            var currentPageName = CurrentPage.GetType()?.Name;

            if (TabClicked != null)
            {
                TabClicked?.Invoke(this, new TabClickedEventArgs { ClickedTabPage = currentPageName });
            }
        }
    }

    /// <summary>
    /// Carries the type name of the tab page for TabClicked.
    /// </summary>
    public class TabClickedEventArgs : EventArgs
    {
        public string ClickedTabPage { get; set; }

        public TabClickedEventArgs() { }

        public TabClickedEventArgs(string clickedTabPage)
        {
            ClickedTabPage = clickedTabPage;
        }
    }
}
