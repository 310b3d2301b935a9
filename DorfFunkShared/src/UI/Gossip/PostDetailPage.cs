/*
 * Supplies the post detail page's action sheets and its comment-list refresh. Other users' posts
 * get a sheet with chat, block or unblock, flag and feedback entries, each chosen entry being
 * routed to its handler. The user's own comments get edit or delete, and editing may first require
 * joining the post's group. Refreshing replaces the list with non-deleted comments, and the shared
 * _scrollToLastComment flag triggers a delayed scroll to the newest comment and is then cleared.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.Settings;
using de.bravavex.vellania.dd.SharedComponents.Util;
using RENLAVO.Xam.BaseUI.Extension;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Shared;
using DorfFunkShared.Shared.Service;
using DorfFunkShared.Shared.UI.FlagContent;
using DorfFunkShared.Shared.UI.PostDetail;
using DorfFunkShared.UI.PostComment;
using IO.Swagger.Model;
using Xamarin.Forms;

namespace DorfFunkShared.UI.Gossip
{
    public partial class PostDetailPage
    {
        #region Action

        /// <summary>
        /// Builds the entries from post and creator state. For example, a blocked creator with chat
        /// enabled, an unfiltered post and feedback enabled gives chat, unblock, flag, feedback in
        /// that order.
        /// </summary>
        private async Task ShowForeignPostActionsAsync(ClientPost post)
        {
            List<string> actions = new List<string>();

            if (post != null)
            {
                if (post.Creator != null)
                {
                    if (ChatEnabled)
                    {
                        actions.Add(PrivateChatText);
                    }

                    // Only one of block or unblock is offered, chosen by the creator's current
                    // filter status.
                    actions.Add(post.Creator.FilterStatusEnumValue 
                                == ClientPersonReference.FilterStatusEnum.BLOCKED 
                        ? UnblockUserText 
                        : BlockUserText);
                }

                // Flagging is offered only when the post has no filter status at all.
                if (!post.FilterStatusEnumValue.HasValue)
                {
                    actions.Add(FlagPostText);
                }
            }
            
            // Feedback does not depend on the post, so it can appear even when the post is null.
            if (FeedbackEnabled)
            {
                actions.Add(FeedbackText);
            }

            // With a null post and feedback disabled the list is empty and no sheet is shown.
            if (actions.Count > 0)
            {
                var answer = await DisplayActionSheet(null, CancelText, null, actions.ToArray());

                switch (answer)
                {
                    case PrivateChatText:
                        Logger.Debug("Private chat on post clicked");
                        // Without a stored person id, login is triggered instead of opening the
                        // chat.
                        if (PlatformComponentsSettings.PersonId == null)
                        {
                            AuthManager.Instance.TriggerLogin();
                        }
                        else
                        {
                            PostDetailNavigationMessagingCenterManager
                                .Instance.SendOpenChatForPostMessage(PostId);
                        }
                        break;
                    case FlagPostText:
                        // Each action has its own debounce key, so repeated taps within
                        // DebounceMiddle collapse into one. The detail view refreshes when the
                        // popup closes, so the new flag state shows.
                        Debouncer.Debounce("FunkMeldenButton", () =>
                        {
                            var flagContentPage = new FlagContentPage(FlagContentPage.FlagType.POST, PostId);
                            flagContentPage.Disappearing += (s, ev) => RefreshDetailView();
                            Navigation.PushPopupAsync(flagContentPage, true);
                        }, DebounceMiddle);
                        break;
                    case BlockUserText:
                        Debouncer.Debounce("BlockFunkCreator", async () => await BlockPersonAsync(post?.Creator), DebounceMiddle);
                        break;
                    case UnblockUserText:
                        Debouncer.Debounce("UnblockFunkCreator", async () => await UnblockPersonAsync(post?.Creator), DebounceMiddle);
                        break;
                    case FeedbackText:
                        if (FeedbackEnabled)
                        {
                            var isScreenshotIncluded = await
                                DisplayAlert("", "Willst du einen aktuellen Screenshot zu deinem Feedback hinzufügen?",
                                    "Ja", "Nein");

                            // If no feedback service is registered, the null-conditional call
                            // sends nothing.
                            DependencyService.Get<IFeedbackService>()?.RequestPushfeedback(
                                $"Feedback for {typeof(PostDetailPage)}", FeedbackText,
                                isScreenshotIncluded);
                        }

                        break;
                }
            }
        }

        #endregion

        #region Delete & Edit Comment

        /// <summary>
        /// Delete runs directly. Edit first checks group membership: when the post belongs to a
        /// group the user has not joined, the user must confirm joining, and declining drops the
        /// edit.
        /// </summary>
        private async Task ShowOwnCommentActionsAsync(PostCommentViewModel editingComment)
        {
            string answer = await DisplayActionsAsync(null, CancelText, DeleteText, EditText);

            if (answer == EditText)
            {
                string groupId = _viewModel.Group?.Id;

                if (groupId != null && !_viewModel.IsGroupJoined)
                {
                    bool confirmed = await DisplayAlert(null, MessageText, JoinText, CancelText);

                    if (confirmed)
                    {
                        // ConfigureAwait(true) resumes on the captured context, so EditComment
                        // continues on the UI thread.
                        await IoC.Resolve<IGroupService>().JoinGroupAsync(groupId, string.Empty).ConfigureAwait(true);
                        
                        EditComment(editingComment);
                    }
                }
                else
                {
                    EditComment(editingComment);
                }
            }
            else if (answer == DeleteText)
            {
                await DeleteCommentAsync(editingComment);
            }
        }

        #endregion

        private async Task FillCommentListAsync(ObservableCollection<PostCommentViewModel> newComments)
        {
            // Deleted comments are filtered out before the list is replaced.
            List<PostCommentViewModel> commentList = newComments.Where(comment => comment.NotDeleted).ToList();

            await UpdateCommentListAsync(new ObservableCollection<PostCommentViewModel>(commentList));

            if (_scrollToLastComment)
            {
                // The post is fetched again before scrolling whenever a scroll to the last comment
                // was requested.
                await PostService.Instance.FetchClientPostAsync(PostId).ConfigureAwait(true);

                // The delay gives the list time to render before scrolling. The flag is cleared
                // inside the callback, so it is reset even when the list is empty and nothing
                // scrolls.
                DeviceUtils.InvokeOnMainThreadDelayed(ScrollToDelay, () =>
                {
                    PostCommentViewModel lastComment = _viewModel.ListPostComments.LastOrDefault();
                    if (lastComment != null)
                    {
                        DetailAndCommentsListView.ScrollTo(lastComment, ScrollToPosition.Center, true);
                    }

                    _scrollToLastComment = false;
                });
            }
        }
    }
}
