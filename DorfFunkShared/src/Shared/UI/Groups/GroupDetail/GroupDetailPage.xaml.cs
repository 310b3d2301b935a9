/*
 * Shows one group's details in a popup modal and lets the user close it, edit the group or flag
 * it. The constructor loads the group once through the resolved group service and binds a view
 * model to it. Each time the page appears, the title bar is rebuilt with an edit button only for
 * group admins when the group creation feature is on.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.Service.Person.Model;
using RENLAVO.PlatformComponents.Settings;
using RENLAVO.Xam.BaseUI.BaseModal;
using RENLAVO.Xam.BaseUI.Extension;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Shared.UI.FlagContent;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.Shared.UI.Groups.GroupDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GroupDetailPage : BaseModalPage
    {
        /// <summary>
        /// Raised from the middle button only while the group creation feature is enabled, after
        /// the popup has been asked to close.
        /// </summary>
        public event EventHandler OnEditGroup;
        private readonly string GroupId;
        private readonly IGroupService _groupService;
        private readonly GroupDetailViewModel viewModel;
        public GroupDetailPage(string groupId)
        {
            InitializeComponent();
            // Starting layout; OnAppearing replaces it once admin status is known.
            SetTitleBarContents(titleBarContents:ModalType.InformationTwoButtons, leftButtonTitle: "Infos", rightButtonTitle: "Schließen");
            GroupId = groupId;
            _groupService = IoC.Resolve<IGroupService>();
            var group = _groupService.GetGroup(GroupId);
            // The group is fetched here only, so the bound view model keeps this snapshot while
            // the page is open.
            this.ChildContent.BindingContext = viewModel = new GroupDetailViewModel(group);
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Both the admin check and the feature flag must hold for the three-button layout with
            // "Bearbeiten"; otherwise one button is shown.
            if (await IsCurrentUserAdminOfGroup() && FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.group.creation"))
            {
                SetTitleBarContents(titleBarContents:ModalType.InformationThreeButtons, leftButtonTitle: "Infos", middleButtonTitle:"Bearbeiten", rightButtonTitle: "Schließen");
            }
            else
            {
                SetTitleBarContents(titleBarContents:ModalType.InformationOneButton, leftButtonTitle: "Infos", rightButtonTitle: "Schließen");
            }
        }
        private async Task<bool> IsCurrentUserAdminOfGroup()
        {
            var groupAdmins = await _groupService.GetGroupAdminsAsync(GroupId).ConfigureAwait(false);
            // A null response, null admin list or null entry gives false instead of throwing; `is
            // true` turns a null result into false.
            return groupAdmins?.Admins?.Any(p => p?.PersonId == PlatformComponentsSettings.PersonId) is true;
        }


        /// <summary>
        /// Invoke the right button action
        /// </summary>
        protected override void OnMiddleButtonTap(object sender, EventArgs e)
        {
            base.OnLeftButtonTap(sender, e);
            // Taps are routed through the debouncer under a fixed key with a two-second window.
            Debouncer.Debounce("GroupCreationPage", () =>
            {
                CloseGroupDetailAsync();
                // The feature flag is checked again when the tap is handled.
                if(FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.group.creation"))
                {
                    OnEditGroup?.InvokeSafely(this, EventArgs.Empty);
                }
            }, TimeSpan.FromSeconds(2));
        }
        protected override async void OnRightButtonTap(object sender, EventArgs e)
        {
            base.OnLeftButtonTap(sender, e);
            CloseGroupDetailAsync();
        }
        
        public async Task CloseGroupDetailAsync()
        {
            try
            {
                await Navigation.PopPopupAsync().ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                // Pop failures are logged and not rethrown, so callers need no handling.
                Logger.Error($"Exception while popping GroupDetail: {exception.Message}", exception);
            }
        }
        public void OnFlagGroupTapped(object sender, EventArgs e)
        {
            Debouncer.Debounce("FlagGroup", () =>
            {
                // Opens the flag dialog for this group, passing the group type and its id.
                Navigation.PushPopupAsync(new FlagContentPage(FlagContentPage.FlagType.GROUP, GroupId));
            }, TimeSpan.FromSeconds(2));
        }

    }
}
