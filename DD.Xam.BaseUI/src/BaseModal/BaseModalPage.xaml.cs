#pragma warning disable
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

using Rg.Plugins.Popup.Pages;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace RENLAVO.Xam.BaseUI.BaseModal
{
    public partial class BaseModalPage : PopupPage
    {
        /// <summary>
        /// Each field name must match an x:Name in the XAML. FindByName returns null when no
        /// element has that name.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Frame BaseFrameContainer;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.StackLayout BaseContainer;

        /// <summary>
        /// The constructor sets its BindingContext to the page, as it does for the title-bar
        /// container, the title label and the three button labels.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Frame TitleBarFrame;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.StackLayout TitleBarContainer;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Grid GridTitleBar;

        /// <summary>
        /// SetTitleBarButtonState enables or disables this container together with LeftButton.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.StackLayout LeftBtnContainer;

        /// <summary>
        /// This is a Label used as a button. SetTitleBarContents sets its text, and its opacity
        /// drops to 0.5 while it is disabled.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Label LeftButton;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.StackLayout TitleContainer;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Label NavBarLabel;

        /// <summary>
        /// Every call to the information overload of SetTitleBarContents sets its visibility, and
        /// it is visible only for InformationThreeButtons.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.StackLayout MiddleBtnContainer;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Label MiddleButton;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.StackLayout RightBtnContainer;

        /// <summary>
        /// In the close-button modes it shows X, bold, at size 25, and later modes keep that font.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Label RightButton;

        /// <summary>
        /// SetModalFrameConfiguration sets its corner radius and padding for each platform and
        /// idiom.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Frame FrameContent;

        /// <summary>
        /// The ChildContent property reads and replaces this view's Content.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.ContentView ChildContentContainer;

        /// <summary>
        /// Loads the XAML, then looks up every named element. It must run before any of these
        /// fields are used. A renamed element leaves its field null, and the constructor's
        /// BindingContext assignments then throw a NullReferenceException.
        /// </summary>
        private void InitializeComponent()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(BaseModalPage));
            BaseFrameContainer = this.FindByName<global::Xamarin.Forms.Frame>("BaseFrameContainer");
            BaseContainer = this.FindByName<global::Xamarin.Forms.StackLayout>("BaseContainer");
            TitleBarFrame = this.FindByName<global::Xamarin.Forms.Frame>("TitleBarFrame");
            TitleBarContainer = this.FindByName<global::Xamarin.Forms.StackLayout>("TitleBarContainer");
            GridTitleBar = this.FindByName<global::Xamarin.Forms.Grid>("GridTitleBar");
            LeftBtnContainer = this.FindByName<global::Xamarin.Forms.StackLayout>("LeftBtnContainer");
            LeftButton = this.FindByName<global::Xamarin.Forms.Label>("LeftButton");
            TitleContainer = this.FindByName<global::Xamarin.Forms.StackLayout>("TitleContainer");
            NavBarLabel = this.FindByName<global::Xamarin.Forms.Label>("NavBarLabel");
            MiddleBtnContainer = this.FindByName<global::Xamarin.Forms.StackLayout>("MiddleBtnContainer");
            MiddleButton = this.FindByName<global::Xamarin.Forms.Label>("MiddleButton");
            RightBtnContainer = this.FindByName<global::Xamarin.Forms.StackLayout>("RightBtnContainer");
            RightButton = this.FindByName<global::Xamarin.Forms.Label>("RightButton");
            FrameContent = this.FindByName<global::Xamarin.Forms.Frame>("FrameContent");
            ChildContentContainer = this.FindByName<global::Xamarin.Forms.ContentView>("ChildContentContainer");
        }
    }
}
