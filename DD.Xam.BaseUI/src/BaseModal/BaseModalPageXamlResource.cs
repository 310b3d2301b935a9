// BaseModalPage.xaml.cs holds the page's InitializeComponent itself, so its XAML carries no
// x:Class; this names the XAML that InitializeComponent loads for the page.
[assembly: Xamarin.Forms.Xaml.XamlResourceId("RENLAVO.Xam.BaseUI.src.BaseModal.BaseModalPage.xaml", "src/BaseModal/BaseModalPage.xaml", typeof(RENLAVO.Xam.BaseUI.BaseModal.BaseModalPage))]
