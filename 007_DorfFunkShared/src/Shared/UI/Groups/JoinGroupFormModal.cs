using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Group.Model;
using RENLAVO.Xam.BaseUI.BaseModal;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace DorfFunkShared.Shared.UI.Groups
{
    /// <summary>
    /// Asks to join a group that needs the admins' approval, with an optional introduction text
    /// for them.
    /// </summary>
    public class JoinGroupFormModal : BaseModalPage
    {
        private readonly GroupModel group;
        private readonly Editor introductionEditor;

        public JoinGroupFormModal(GroupModel group)
        {
            this.group = group;

            SetTitleBarContents(ModalType.TitleWithBothButtons, "Zugang anfragen", "Senden", "Abbrechen");
            introductionEditor = new Editor
            {
                Placeholder = "Optional: Stelle dich den Gruppenadmins kurz vor.",
                AutoSize = EditorAutoSizeOption.TextChanges
            };
            ChildContent = new StackLayout
            {
                Padding = new Thickness(16, 11, 16, 12),
                Children = { introductionEditor }
            };
        }

        protected override async void OnLeftButtonTap(object sender, EventArgs e)
        {
            base.OnLeftButtonTap(sender, e);
            await SafeRemovePopupPageAsync();
        }

        protected override async void OnRightButtonTap(object sender, EventArgs args)
        {
            base.OnRightButtonTap(sender, args);
            try
            {
                await IoC.Resolve<IGroupService>(true).JoinGroupAsync(group.Id, introductionEditor.Text).ConfigureAwait(true);
                await SafeRemovePopupPageAsync();
            }
            catch (Exception ex)
            {
                Logger.Error("Could not join group:" + ex.Message, ex);
                await DisplayAlert("Fehler", "Es gab ein Problem beim Anfragen. Versuche es bitte später noch einmal.", "OK").ConfigureAwait(true);
            }
        }

        private async Task SafeRemovePopupPageAsync([CallerMemberName] string callerName = "")
        {
            try
            {
                await Navigation.RemovePopupPageAsync(this, true);
            }
            catch (Exception ex)
            {
                Logger.Warn($"[{callerName}] Exception while popping popup: {ex.Message}", ex);
            }
        }
    }
}
