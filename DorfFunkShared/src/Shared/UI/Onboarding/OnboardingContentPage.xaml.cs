/*
 * Shows the onboarding page and, when its button is clicked, runs the caller's command, so the
 * caller decides how onboarding ends.
 */
using System;

using RENLAVO.Xam.BaseUI.CustomContentPages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace DorfFunkShared.Shared.UI.Onboarding
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OnboardingContentPage : BaseContentPage
	{
		Command endAction;

		public OnboardingContentPage(Command endAction)
		{
			InitializeComponent();
			this.endAction = endAction;
		}


		/// <summary>
		/// Executes the stored command with a null parameter and does not call CanExecute first.
		/// </summary>
		void Button_Clicked(System.Object sender, System.EventArgs e)
		{
			endAction.Execute(null);
		}
	}
}
