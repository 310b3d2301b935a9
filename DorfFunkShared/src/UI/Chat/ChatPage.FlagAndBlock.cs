/*
 * Offers the user flag, block or unblock actions for the open chat, post or comment in an action
 * sheet, then carries out the one chosen. The blocked state is read from the local chat if one
 * exists, otherwise from the creator of the comment or post. Flagging opens a popup whose closing
 * triggers a chat refresh; blocking and unblocking go through the partner person and then refresh
 * directly.
 */
using System;
using System.Collections.Generic;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using DorfFunkShared.Shared.UI.FlagContent;
using DorfFunkShared.Util;
using IO.Swagger.Model;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DorfFunkShared.Services;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.Xam.BaseUI.Extension;
using RENLAVO.PlatformComponents.Service.Base;

namespace DorfFunkShared.UI.Chat
{
    /// <summary>
    /// Page for group and direct chats
    /// </summary>
    public sealed partial class ChatPage : KeyboardAwareContentPage
    {
        public async void Flag(object sender, EventArgs e)
        {
            List<string> actionList = new List<string>();
            bool isBlocked = false;

            // If there already is a local chat
            if (_viewModel.Chat != null)
            {
                isBlocked = _viewModel.Chat.IsBlocked;
            }
            else if (CommentId != null)
            {
                // A missing creator makes the comparison false, so the content counts as not
                // blocked; the comment is checked before the post here.
                isBlocked = CommentService.Instance.GetClientComment(CommentId).Creator?.FilterStatusEnumValue == ClientPersonReference.FilterStatusEnum.BLOCKED;
            }
            else
            {
                isBlocked = PostService.Instance.GetClientPost(PostId).Creator?.FilterStatusEnumValue == ClientPersonReference.FilterStatusEnum.BLOCKED;
            }
            
            // Blocked content cannot be flagged, so for a blocked creator with no partner the
            // sheet holds only the cancel button.
            if (!isBlocked)
            {
                actionList.Add(ActionFlag);
            }

            if (HasPartner)
            {
                // The block option toggles with the state, e.g. an unblocked partner gives the
                // actions flag and block.
                actionList.Add(isBlocked ? ActionUnblock : ActionBlock);
            }

            string action = await DisplayActionSheet (null, ActionCancel, null, actionList.ToArray());

            // Any result that matches no case, such as the cancel text, leaves the page unchanged.
            switch (action)
            {
                case ActionFlag:
                    // This default stays in place for the last branch, so a partner id without
                    // chat, post or comment is flagged with the chat type.
                    FlagContentPage.FlagType flagType = FlagContentPage.FlagType.CHAT;
                    string contentId = null;

                    if (_viewModel.Chat != null)
                    {
                        flagType = FlagContentPage.FlagType.CHAT;
                        contentId = _viewModel.Chat.Id;
                    }
                    else if (PostId != null)
                    {
                        flagType = FlagContentPage.FlagType.POST;
                        contentId = PostId;
                    }
                    else if (CommentId != null)
                    {
                        flagType = FlagContentPage.FlagType.COMMENT;
                        contentId = CommentId;
                    }
                    else
                    {
                        contentId = _viewModel.PartnerPerson.Id;
                    }
                    FlagContentPage flagPage = new FlagContentPage(flagType, contentId);
                    // The handler removes itself on first call, so each popup triggers one
                    // refresh.
                    flagPage.Disappearing += OnDisappearingCatchingChatChanges;
                    // Not awaited; the refresh waits for the popup to disappear instead.
                    Navigation.PushPopupAsync(flagPage, true);
                    break;

                // The chat's blocked state comes from the server with the chat, as after a flag.
                case ActionBlock:
                    await BlockPersonAsync(_viewModel.PartnerPerson).ConfigureAwait(false);
                    await RefreshChatDataAsync().ConfigureAwait(false);
                    break;

                case ActionUnblock:
                    await UnblockPersonAsync(_viewModel.PartnerPerson).ConfigureAwait(false);
                    await RefreshChatDataAsync().ConfigureAwait(false);
                    break;
            }
        }

        /// <summary>
        /// Refreshes the chat from the server once the flag popup has closed, so the changes the
        /// flag brought arrive through OnChatsChanged and OnMessagesChanged.
        /// </summary>
        private async void OnDisappearingCatchingChatChanges(object sender, EventArgs e)
        {
            ((Page)sender).Disappearing -= OnDisappearingCatchingChatChanges;
            await RefreshChatDataAsync().ConfigureAwait(false);
        }
    }
}
