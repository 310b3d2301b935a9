/*
 * Builds and queues requests to create or change a happening (an event post) and routes newly
 * picked files into the creation popup. Each send method first disables the title bar buttons and
 * shows a loading indicator on the main thread, removes the popup, then force-queues a request.
 * That request carries the editor text, the chosen images and documents, an optional custom
 * address, the start and end times and the all-day flag. On a DDRequestException it reports the
 * error and re-enables the buttons. Creating also records an analytics event, while editing
 * broadcasts an "Edited" message.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RENLAVO.Xam.BaseUI.BaseModal;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.Xam.BaseUI;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Settings;
using Plugin.Media.Abstractions;
using Plugin.Permissions.Abstractions;
using Plugin.Settings.Abstractions;
using Rg.Plugins.Popup.Services;
using RENLAVO.PlatformComponents.RestEventQueueing;
using DorfFunkShared.Services.Documents.Model;
using DorfFunkShared.Shared.UI.Post.Attachment;
using IO.Swagger.Model;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;

namespace DorfFunkShared.UI.Post
{
    public partial class CreateOrEditPostPage : BaseModalPage
    {
        private async void SendClientHappeningCreateRequest()
        {
            try
            {
                // The UI changes are posted to the main thread, and the method goes on without
                // waiting for them to run.
                Device.BeginInvokeOnMainThread(() =>
                {
                    SetTitleBarButtonState(false, sendButtonIsEnable);
                    ShowLoadingIndicator();
                });
                await SafeRemovePopupPageAsync(nameof(SendClientHappeningCreateRequest));
                // A custom location is sent only when city, zip and street are all non-blank. For
                // example, a filled street and zip with an empty city send a null
                // CustomLocationDefinition. The location name is optional and is passed as it is.
                bool hasCustomAddress =
                    !string.IsNullOrWhiteSpace(addressCity) && !string.IsNullOrWhiteSpace(addressZip) &&
                    !string.IsNullOrWhiteSpace(addressStreet);

                // Creating uses temporary media and document ids and the home-area visibility
                // switch. Both dates are sent as UTC milliseconds. The analytics call after this
                // line runs only if queueing returns without an exception.
                await EventQueue.Instance.ForceQueueEventAsync(
                    new ClientHappeningCreateRequest
                    {
                        Text = EditorView.Editor.Text,
                        TemporaryMediaItemIds = GetImagesForCreateRequest(),
                        TemporaryDocumentItemIds = GetAttachmentsForCreateRequest(),
                        HiddenForOtherHomeAreas = _viewModel.PostOptionHomeAreaSwitchValue,
                        CustomLocationDefinition = hasCustomAddress
                            ? new ClientLocationDefinition(LocationString: GetAddressString(addressStreet, addressZip, addressCity),
                                LocationName: addressName)
                            : null,
                        StartTime = startDate.toUtcMillis(),
                        EndTime = endDate.toUtcMillis(),
                        AllDayEvent = isAllDayEvent
                    });
                //Analytic
                Analytics.TrackEvent("Post Created", new Dictionary<string, string>
                {
                    {"PostType", _viewModel.PostType?.ToString()},
                    {"ImageCount", _images.Count.ToString()},
                    {"GeoArea", PlatformComponentsSettings.HomeGeoAreaId},
                    {"HiddenForOtherAreas", _viewModel.PostOptionHomeAreaSwitchValue.ToString()}
                });
            }
            catch (DDRequestException ex)
            {
                // The buttons are re-enabled so the user can send again after HandleError has
                // shown the failure.
                Device.BeginInvokeOnMainThread(() =>
                {
                    HandleError(ex.Error);
                    SetTitleBarButtonState(true, sendButtonIsEnable);
                });
            }
        }

        private async void SendClientHappeningChangeRequest()
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    SetTitleBarButtonState(false, sendButtonIsEnable);
                    ShowLoadingIndicator();
                });
                await SafeRemovePopupPageAsync(nameof(SendClientHappeningChangeRequest));
                bool hasCustomAddress =
                    !string.IsNullOrWhiteSpace(addressCity) && !string.IsNullOrWhiteSpace(addressZip) &&
                    !string.IsNullOrWhiteSpace(addressStreet);

                // Editing targets the existing post by FeedItem.PostId and sends placeholders for
                // media and documents instead of temporary ids. No home-area visibility value is
                // sent.
                await EventQueue.Instance.ForceQueueEventAsync(new ClientHappeningChangeRequest
                {
                    Text = EditorView.Editor.Text,
                    PostId = FeedItem.PostId,
                    MediaItemPlaceHolders = GetImagesForChangeRequest(),
                    DocumentItemPlaceHolders = GetAttachmentsForChangeRequest(),
                    CustomLocationDefinition = hasCustomAddress
                        ? new ClientLocationDefinition(LocationString: GetAddressString(addressStreet, addressZip, addressCity),
                            LocationName: addressName)
                        : null,
                    StartTime = startDate.toUtcMillis(),
                    EndTime = endDate.toUtcMillis(),
                    AllDayEvent = isAllDayEvent
                });

                // Subscribers get "Edited" only after the change request was queued without a
                // DDRequestException.
                MessagingCenter.Send(this, "Edited");
            }
            catch (DDRequestException ex)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    HandleError(ex.Error);
                    SetTitleBarButtonState(true, sendButtonIsEnable);
                });
            }
        }

        /**
         * after selecting files for selecting an image or take a photo, this method is triggered to handle the selected files
         */

        private void AttachmentsAreSelected(object sender,
            AttachmentsSelectedEventArgs e)
        {
            // Any selection turns both the document and photo switches off.
            DocumentsSwitchView.SwitchIsToggled = false;
            PhotoSwitchView.SwitchIsToggled = false;

            // An event may carry an attachment id, a media id or both, and each non-null id is
            // added to the popup separately.
            if (e.ClientAttachmentID != null) createPopup.AddNewAttachment(e.ClientAttachmentID);
            if (e.ClientMediaID != null) createPopup.AddNewImage(e.ClientMediaID);
        }
    }
}
