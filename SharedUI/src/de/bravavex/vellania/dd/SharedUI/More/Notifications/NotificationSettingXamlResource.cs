// NotificationSetting's InitializeComponent is written out in
// SharedUI.Shared.More.Notifications.NotificationSetting.cs, so its XAML carries no x:Class; this
// names the XAML that InitializeComponent loads for the page.
[assembly: Xamarin.Forms.Xaml.XamlResourceId("de.bravavex.vellania.dd.SharedUI.src.de.bravavex.vellania.dd.SharedUI.More.Notifications.NotificationSetting.xaml", "src/de/bravavex/vellania/dd/SharedUI/More/Notifications/NotificationSetting.xaml", typeof(de.bravavex.vellania.dd.SharedUI.More.Notifications.NotificationSetting))]
