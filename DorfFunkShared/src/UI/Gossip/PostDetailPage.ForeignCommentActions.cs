/*
 * Builds and handles the action sheet for another user's comment on a post's detail page. The
 * sheet offers reply, private chat, block or unblock, and flag, depending on group membership,
 * commenting restrictions, chat availability and the comment's cached state. The chosen label is
 * matched against the same text constants that filled the sheet, so a case can only run if its
 * option was offered. Replying prepares the comment editor and records the answered comment in two
 * page fields. Flagging, blocking and unblocking each run through the debouncer under their own
 * key. Choosing attachments for a comment shows the attachment selection view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Internals;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using DorfFunkShared.Services.Group.Model;
using DorfFunkShared.Shared.Service;
using DorfFunkShared.Shared.UI.FlagContent;
using RENLAVO.Xam.BaseUI.Extension;
using DorfFunkShared.Shared.UI.Post.Attachment;
using DorfFunkShared.UI.PostComment;
using IO.Swagger.Model;
using Xamarin.Forms.Xaml;
using PostDetailNavigationMessagingCenterManager = DorfFunkShared.Shared.UI.PostDetail.PostDetailNavigationMessagingCenterManager;
using RENLAVO.PlatformComponents.Settings;
using Microsoft.AppCenter.Analytics;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using RENLAVO.AppComponents.Utils;

namespace DorfFunkShared.UI.Gossip
{
    public sealed partial class PostDetailPage : KeyboardAwareContentPage
    {
        public enum PhotoOption
        {
            DELETEPHOTO,
            PHOTOGALLERY,
            TAKEAPHOTO
        }

        private async Task ShowForeignCommentActionsAsync(PostCommentViewModel editingComment)
        {
            var actionsList = new List<string>();


            // Reply is offered when the post has no group or the membership allows posting, and
            // only if commenting is not restricted.
            if (_viewModel.Group is null || _viewModel.Group.MembershipStatus.CanPost())
            {
                if (!_viewModel.IsCommentingRestricted)
                {
                    actionsList.Add(ReplyText);
                }
            }

            if (ChatEnabled)
            {
                actionsList.Add(PrivateChatText);
            }

            // The comment is looked up by ID in the client-side cache. If the lookup gives null,
            // neither block/unblock nor flag is offered.
            var comment = CommentService.Instance.GetClientComment(editingComment.CommentID);
            if (comment != null)
            {
                // A creator whose filter status is BLOCKED gets the unblock option. A creator that
                // is null or has any other status gets the block option.
                actionsList.Add(comment.Creator is { FilterStatusEnumValue: ClientPersonReference.FilterStatusEnum.BLOCKED } ? UnblockUserText : BlockUserText);
                // Flagging is only offered while the comment itself has no filter status.
                if (comment.FilterStatusEnumValue is null)
                {
                    actionsList.Add(FlagPostText);
                }
            }
            // With no option collected, no sheet is shown at all.
            if (actionsList.Count > 0)
            {
                // The result is the tapped button's text. Cancel or dismissing the sheet matches
                // no case below, so nothing happens.
                var action = await DisplayActionSheet(null, CancelText, null, actionsList.ToArray());
                switch (action)
                {
                    case PrivateChatText:
                        Logger.Debug("Private chat on comment clicked");
                        // Without a logged-in person ID, login is started instead; this code does
                        // not open the chat afterwards.
                        if (PlatformComponentsSettings.PersonId == null)
                        {
                            AuthManager.Instance.TriggerLogin();
                        }
                        else
                        {
                            PostDetailNavigationMessagingCenterManager.Instance.SendOpenChatForCommentMessage(editingComment.CommentID);
                        }

                        break;
                    case ReplyText:
                        //Users need to verify before replying
                        if (await ContentCreationRestrictionService.Instance.CheckVerificationAsync(Navigation).ConfigureAwait(true))
                        {
                            // Clearing comes first, so the reply state set after it is not reset
                            // by it.
                            ClearCommentElements();
                            // Focus is queued on the main thread rather than set directly inside
                            // this awaited handler.
                            Device.BeginInvokeOnMainThread(
                                () => { PostCommentEditorFocus = true; });
                            // The answering row is shown on a later pass too, after the clearing
                            // above has hidden it.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                _viewModel.AnsweringTo = editingComment.PersonName;
                                _viewModel.IsAnsweringRowVisible = true;
                            });
                            // These fields are set right away, before the queued UI updates above
                            // have run.
                            _editingCommentID = editingComment.CommentID;
                            _isReplyingComment = true;
                        }

                        break;
                    case FlagPostText:
                        // Each action has its own debounce key with the DebounceMiddle interval,
                        // so debouncing one action does not affect another.
                        Debouncer.Debounce("ReportCommentButton", () =>
                        {
                            Navigation.PushPopupAsync(new FlagContentPage(FlagContentPage.FlagType.COMMENT, editingComment.CommentID), true);
                        }, DebounceMiddle);
                        break;
                    case BlockUserText:
                        Debouncer.Debounce("BlockFunkCreator", async () =>
                        {
                            // comment is non-null here, because the block and unblock options are
                            // only added when the lookup succeeded.
                            await BlockPersonAsync(comment.Creator);
                        }, DebounceMiddle);
                        break;
                    case UnblockUserText:
                        Debouncer.Debounce("UnblockFunkCreator", async () =>
                        {
                            await UnblockPersonAsync(comment.Creator);
                        }, DebounceMiddle);
                        break;
                }
            }
        }

        /// <summary>
        /// Makes the attachment selection view visible through the debouncer. A failure is logged
        /// and not rethrown.
        /// </summary>
        private async Task ChooseAttachmentsClicked(object sender, EventArgs eventArgs)
        {
            try
            {
                Analytics.TrackEvent("Picking attachemnts for comment");

                Debouncer.Debounce("AttachmentsSelectionClicked", () =>
                {
                    AttachmentsSelection.IsVisible = true;
                }, DebounceMiddle);
            }
            catch (Exception exception)
            {
                Logger.Error("Opening modal for picking attachments failed: " + exception.Message, exception);
            }

            // Memory stats are logged whether or not the try block failed.
            MemoryLogger.LogMemoryStats();
        }
    }
}
