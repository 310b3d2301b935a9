/*
 * Handlers and helpers for the post detail page: they show an alert when the post is deleted,
 * remove the input blocker from the content grid, close the gallery popup, and open an attachment
 * picker popup that reports its choice through OnAttachmentsSelected.
 */
using System;
using System.Collections.ObjectModel;
using DorfFunkShared.Shared.UI.Post.Attachment;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using RENLAVO.Xam.BaseUI.Extension;
using Xamarin.Forms;

#nullable disable
namespace DorfFunkShared.UI.Gossip
{
    public sealed partial class PostDetailPage : KeyboardAwareContentPage
    {
        private static readonly TimeSpan ScrollToDelay = TimeSpan.FromMilliseconds(1000d);
        private static readonly TimeSpan DebounceMiddle = TimeSpan.FromSeconds(2d);
        private static readonly TimeSpan DebounceLong = TimeSpan.FromSeconds(3d);

        /// <summary>
        /// Setting true gives the comment editor the focus, false takes it away.
        /// </summary>
        private bool PostCommentEditorFocus
        {
            get => Editor.IsFocused;
            set
            {
                if (value)
                {
                    Editor.Focus();
                }
                else
                {
                    Editor.Unfocus();
                }
            }
        }

        /// <summary>
        /// Being async void, callers cannot await this; control returns to them at the first await,
        /// while the alert is still open.
        /// </summary>
        private async void OnPostDeletedEvent()
        {
            await DisplayAlert("Beitrag gelöscht", "Dieser Beitrag wurde gelöscht.", OkText);
        }

        private void OnHideInputBlocker()
        {
            // If the blocker is not in the grid's children, Remove does nothing, so calling this
            // twice has no further effect.
            ContentGrid.Children.Remove(_inputBlocker);
        }

        private void OnClosePostingImagePopup()
        {
            _galleryPage.CloseGalleryPopupPage();
        }

        private async void OnAttachmentButtonClicked()
        {
            // The picker starts from the comment's current attachments.
            AttachmentSelectionPage attachmentSelectionPage = new AttachmentSelectionPage(CommentAttachments, AttachmentViewType.COMMENT);
            attachmentSelectionPage.AttachmentsSelected += OnAttachmentsSelected;
            await Navigation.PushPopupAsync(attachmentSelectionPage, true);
        }
    }
}
