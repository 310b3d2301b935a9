/*
 * Error page that returns control to its creator: the action passed to the constructor runs each
 * time Button_Clicked fires.
 */
using System;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.Shared.UI.Onboarding
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TenantErrorPage : BaseContentPage
    {
        private readonly Action endAction;
        public TenantErrorPage(Action endAction)
        {
            InitializeComponent();
            this.endAction = endAction;
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // Nothing guards against repeats, so every tap runs the action again.
            endAction.Invoke();
        }
    }
}
