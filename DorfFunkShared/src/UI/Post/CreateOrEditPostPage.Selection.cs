/*
 * Adds one uploaded document or image to the post being edited, looking it up by its temporary id
 * in the document or media service. Images also go into the reorder gallery.
 */
using de.bravavex.vellania.dd.SharedComponents.Service;
using de.bravavex.vellania.dd.SharedUI.Util.Media;
using DorfFunkShared.Services.Documents;
using DorfFunkShared.Shared.UI.Post.Attachment;
using IO.Swagger.Model;
using RENLAVO.Xam.BaseUI.BaseModal;

namespace DorfFunkShared.UI.Post
{
    /// <summary>
    /// The members AttachmentsAreSelected (CreateOrEditPostPage.HappeningRequests.cs) uses: the documents and photo
    /// switches it resets, and the create popup, which is this page, taking one uploaded document or
    /// image by its temporary id.
    /// </summary>
    public partial class CreateOrEditPostPage : BaseModalPage
    {
        private readonly SwitchView DocumentsSwitchView = new SwitchView();
        private readonly SwitchView PhotoSwitchView = new SwitchView();

        private CreateOrEditPostPage createPopup => this;

        private void AddNewAttachment(string temporaryDocumentItemId)
        {
            var document = DocumentService.Instance.GetTemporaryDocumentItem(temporaryDocumentItemId)?.DocumentItem;
            // When no document is found, the item is still added, built from a null title and
            // keyed by the temporary id.
            _viewModel.PostAttachments.Add(new AttachmentItem(document?.Title, AttachmentUtil.GetAttachmentType(document?.Title), temporaryId: temporaryDocumentItemId));
        }

        private void AddNewImage(string temporaryMediaItemId)
        {
            var mediaItem = MediaService.Instance.GetTemporaryMediaItem(temporaryMediaItemId)?.MediaItem;
            // An unknown id, or a gallery that already holds ImageLimit images, drops the image
            // without any notice.
            if (mediaItem == null || PostImages.ImageViewCount() >= ImageLimit)
            {
                return;
            }

            // Uses the media item's compact-size URL and marks the image as new.
            var reorderImage = new ReorderImage(temporaryMediaItemId, MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(mediaItem, MediaItemSize.COMPACT), ImageKind.NEW);
            // The image goes into both _images and the gallery before the image cell's visibility
            // is checked.
            _images.Add(reorderImage);
            AddImageToGallery(reorderImage);
            CheckImageCellVisibility();
        }
    }
}
