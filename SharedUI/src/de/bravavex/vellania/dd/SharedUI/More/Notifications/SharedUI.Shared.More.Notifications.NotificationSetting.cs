/*
 * Declares the page's named XAML elements and loads the page's XAML markup, then binds each field
 * to the element with the same name. The constructor in the other part of the class calls
 * InitializeComponent first, before any of these fields is used.
 */
namespace de.bravavex.vellania.dd.SharedUI.More.Notifications {
    using Xamarin.Forms;
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("More/Notifications/NotificationSetting.xaml")]
    public partial class NotificationSetting : RENLAVO.Xam.BaseUI.CustomContentPages.BaseContentPage {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.StackLayout Placeholder;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.TableView NotificationTableView;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.TableSection PostSection;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.TableSection DefaultSection;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private RENLAVO.Xam.BaseUI.LoadingIndicator.TimeoutActivityIndicator TimeoutActivityIndicator;
        
        /// <summary>
        /// The markup is loaded before the lookups because FindByName can find names only once the
        /// element tree exists.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(NotificationSetting));
            Placeholder = global::Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.StackLayout>(this, "Placeholder");
            NotificationTableView = global::Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.TableView>(this, "NotificationTableView");
            PostSection = global::Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.TableSection>(this, "PostSection");
            DefaultSection = global::Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.TableSection>(this, "DefaultSection");
            TimeoutActivityIndicator = global::Xamarin.Forms.NameScopeExtensions.FindByName<RENLAVO.Xam.BaseUI.LoadingIndicator.TimeoutActivityIndicator>(this, "TimeoutActivityIndicator");
        }
    }
}
