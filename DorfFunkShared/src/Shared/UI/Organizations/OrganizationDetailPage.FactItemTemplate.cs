/*
 * Builds a display template that shows each organization fact as its name stacked above its value.
 */
using RENLAVO.Xam.BaseUI.CustomContentPages;
using DorfFunkShared.Services.Organization.Model;
using DorfFunkShared.Shared.UI.Chat;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.Shared.UI.Organizations
{
    public partial class OrganizationDetailPage : BaseContentPage
    {
        private static DataTemplate CreateFactItemTemplate()
        {
            // The factory runs once per displayed item, so every item gets fresh labels whose
            // bindings resolve against that item's fact.
            return new DataTemplate(() =>
            {
                var nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, nameof(OrganizationFact.Name));

                var valueLabel = new Label();
                valueLabel.SetBinding(Label.TextProperty, nameof(OrganizationFact.Value));

                // The default vertical orientation places the name above the value.
                return new StackLayout
                {
                    Children = { nameLabel, valueLabel }
                };
            });
        }
    }
}
