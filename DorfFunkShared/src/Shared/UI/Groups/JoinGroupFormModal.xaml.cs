/*
 * A popup form for a join request. The constructor sets a title bar with two enabled buttons and
 * puts the group's name into the editor placeholder. The send button passes the group id and the
 * editor text to the group service resolved from IoC, then closes the popup. Cancel only closes
 * it. Both buttons close through RemovePopupPageAsync, which logs a failure to pop instead of
 * letting it escape the async void handlers.
 */
using System;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.Group.Model;
using RENLAVO.Xam.BaseUI.BaseModal;
using RENLAVO.Xam.BaseUI.Extension;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.Shared.UI.Groups
{
    /// <summary>
    /// Asks to join a group: the person introduces themselves to the group's admins and sends the
    /// request with the right button; the left button closes the form without a request.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JoinGroupFormModal : BaseModalPage
    {
        /// <summary>
        /// Kept from construction for the Id that is sent with the request.
        /// </summary>
        private readonly GroupModel group;

        public JoinGroupFormModal(GroupModel group)
        {
            InitializeComponent();
            this.group = group;

            SetTitleBarContents(ModalType.TitleWithBothButtons, "Beitritt anfragen", "Senden", "Abbrechen");
            SetTitleBarButtonState(true, true);
            // The group is dereferenced here, so the form cannot be built without one.
            EditorView.Placeholder = "Stell dich den Admins der Gruppe \"" + group.Name + "\" kurz vor.";
        }

        protected override async void OnLeftButtonTap(object sender, EventArgs e)
        {
            base.OnLeftButtonTap(sender, e);
            await RemovePopupPageAsync();
        }

        protected override async void OnRightButtonTap(object sender, EventArgs e)
        {
            base.OnRightButtonTap(sender, e);
            // ConfigureAwait(true) resumes on the UI context before the popup is removed. The form
            // closes only after JoinGroupAsync completes; if it throws, the close is skipped.
            await IoC.Resolve<IGroupService>(true).JoinGroupAsync(group.Id, EditorView.Editor.Text).ConfigureAwait(true);
            await RemovePopupPageAsync();
        }

        private async Task RemovePopupPageAsync()
        {
            try
            {
                await Navigation.RemovePopupPageAsync(this, true);
            }
            catch (Exception ex)
            {
                // Popping errors are only logged, so a failed close leaves the form open without
                // crashing the tap handler.
                Logger.Warn($"[JoinGroupFormModal] Exception while popping popup: {ex.Message}", ex);
            }
        }
    }
}
