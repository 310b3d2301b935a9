/*
 * Builds the image lists sent when a post is created or changed, both read from the shared _images
 * field, and removes an image from the gallery when its temporary upload fails. Create requests
 * take plain ids, while change requests wrap each id as either a temporary or an existing media
 * item, depending on its kind.
 */
using System.Collections.Generic;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.Xam.BaseUI.BaseModal;
using DorfFunkShared.Services;
using static DorfFunkShared.Services.ErrorService;
using IO.Swagger.Model;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorfFunkShared.UI.Post
{
    public partial class CreateOrEditPostPage
    {
        private List<string> GetImagesForCreateRequest()
        {
            List<string> temporaryMediaItemIds = new List<string>();
            // A null _images yields an empty list, never null, so the request always gets a list.
            _images?.ForEach(i => { temporaryMediaItemIds.Add(i.Id); });

            return temporaryMediaItemIds;
        }

        private List<ClientMediaItemPlaceHolder> GetImagesForChangeRequest()
        {
            List<ClientMediaItemPlaceHolder> placeHolders = new List<ClientMediaItemPlaceHolder>();
            _images?.ForEach(i =>
            {
                // NEW images only have a temporary upload id; every other kind is treated as an
                // already stored media item.
                if (i.Kind == ImageKind.NEW)
                {
                    placeHolders.Add(new ClientMediaItemPlaceHolder(null, null)
                        {TemporaryMediaItemId = i.Id});
                }
                else
                {
                    placeHolders.Add(new ClientMediaItemPlaceHolder(null, null)
                        {MediaItemId = i.Id});
                }
            });

            return placeHolders;
        }

        private void OnErrorEvent(object sender, ErrorService.ErrorEventArgs e)
        {
            // Only upload failures that name a specific image are handled here; all other errors
            // pass through untouched.
            if (e?.ErrorId == "DFTemporaryMediaItemUploadRequestFailed" &&
                e?.RelatedId != null)
            {
                Logger.Error("Image upload failed for id " + e.RelatedId, null);
                ReorderImage image = _images.Find(i => i.Id == e.RelatedId);
                if (image != null)
                {
                    //For some reason sometimes runs on background thread, so update UI on main thread manually.
                    Device.BeginInvokeOnMainThread(() => { RemoveImageFromGallery(image); });
                }
            }
        }
    }
}
