/*
 * Handles the post editor's option rows and image area: it queues edit requests for offers and
 * special posts, limits the text length, and opens popup pickers for date, category or web entry,
 * location or address, and attachments. The results are written into page fields and the view
 * model. Most picker openers run through Debouncer under their own key and push the page with
 * Navigation.PushPopupAsync. Most result handlers detach themselves from the sending page and set
 * view-model values inside Device.BeginInvokeOnMainThread. Images are uploaded as temporary media
 * items before they join the reorder grid, and removed images are collected for cleanup. The
 * add-image button is disabled once the grid holds ImageLimit images and is enabled again only by
 * a removal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using CarouselView.FormsPlugin.Abstractions;
using RENLAVO.AppComponents.Utils;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.GeoArea;
using RENLAVO.Xam.BaseUI.BaseModal;
using RENLAVO.Xam.BaseUI.Extension;
using RENLAVO.Xam.Plugins.PlacePicker;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using de.bravavex.vellania.dd.SharedUI.Util.Media;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Documents.Model;
using DorfFunkShared.Shared.Service.EventQueue.Event;
using DorfFunkShared.Shared.UI.Post.Attachment;
using DorfFunkShared.Shared.Util;
using DorfFunkShared.UI.Post.PostCategory;
using FFImageLoading.Forms;
using IO.Swagger.Model;
using Newtonsoft.Json;
using Plugin.Media.Abstractions;
using Plugin.Settings;
using Rg.Plugins.Popup.Pages;
using SegmentedControl.FormsPlugin.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Xamarin.Forms.GoogleMaps;
using PostTypeEnum = IO.Swagger.Model.ClientPost.PostTypeEnum;

namespace DorfFunkShared.UI.Post
{
    public partial class CreateOrEditPostPage : BaseModalPage
    {
        /// <summary>
        /// Queues a ClientOfferChangeRequest carrying the editor text, the post id and placeholder
        /// lists for images and attachments, then sends the "Edited" message. It uses the same
        /// debounce key, "CreateOrEditPostRequest", as SendClientSpecialPostChangeRequest, so both
        /// send paths are debounced together. The title bar send button is disabled first. On a
        /// DDRequestException the error is shown and the button goes back to sendButtonIsEnable.
        /// </summary>
        private void SendClientOfferChangeRequest()
        {
            Debouncer.Debounce("CreateOrEditPostRequest", async () =>
            {
                try
                {
                    Device.BeginInvokeOnMainThread(() => { SetTitleBarButtonState(true, false); });
                    // The popup removal is awaited before the request is built, so the text and
                    // lists are read after it has finished.
                    await SafeRemovePopupPageAsync("SendClientOfferChangeRequest");
                    var request = new ClientOfferChangeRequest
                    {
                        Text = EditorView.Editor.Text,
                        PostId = FeedItem.PostId,
                        MediaItemPlaceHolders = GetImagesForChangeRequest(),
                        DocumentItemPlaceHolders = GetAttachmentsForChangeRequest()
                    };
                    // If queueing throws a DDRequestException, the "Edited" message is skipped and
                    // the catch block restores the send button.
                    await EventQueue.Instance.ForceQueueEventAsync(request);
                    MessagingCenter.Send(this, "Edited");
                }
                catch (DDRequestException drException)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        HandleError(drException.Error);
                        SetTitleBarButtonState(true, sendButtonIsEnable);
                    });
                }
            }, TimeSpan.FromSeconds(3));
        }

        /// <summary>
        /// Same flow as SendClientOfferChangeRequest, but CustomAttributes are also built from the
        /// category id chosen in OnPostCategorySelected. The null-forgiving operator on that call
        /// only silences the compiler; nothing is checked at runtime.
        /// </summary>
        private void SendClientSpecialPostChangeRequest()
        {
            Debouncer.Debounce("CreateOrEditPostRequest", async () =>
            {
                try
                {
                    Device.BeginInvokeOnMainThread(() => { SetTitleBarButtonState(true, false); });
                    await SafeRemovePopupPageAsync("SendClientSpecialPostChangeRequest");
                    var request = new ClientSpecialPostChangeRequest
                    {
                        Text = EditorView.Editor.Text,
                        PostId = FeedItem.PostId,
                        CustomAttributes = SpecialPostHelper.GetDorfHelferAttributesFromString(_viewModel.PostOptionCategoryId)!,
                        MediaItemPlaceHolders = GetImagesForChangeRequest(),
                        DocumentItemPlaceHolders = GetAttachmentsForChangeRequest()
                    };
                    await EventQueue.Instance.ForceQueueEventAsync(request);
                    MessagingCenter.Send(this, "Edited");
                }
                catch (DDRequestException drException)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        HandleError(drException.Error);
                        SetTitleBarButtonState(true, sendButtonIsEnable);
                    });
                }
            }, TimeSpan.FromSeconds(3));
        }

        /// <summary>
        /// Refreshes the counter, then sets the send button from the new text. Any character,
        /// including whitespace only, enables sending, and an empty editor disables it. When
        /// UpdateTextCounter resets an over-long text, TextChanged fires again and this handler
        /// runs a second time with the reverted value.
        /// </summary>
        private void HandlePostTextChanged(object sender, TextChangedEventArgs e)
        {
            // The previous value is passed on so that UpdateTextCounter can revert an insertion
            // that goes past the limit.
            UpdateTextCounter(e.OldTextValue);
            if (e.NewTextValue.Length > 0)
            {
                sendButtonIsEnable = true;
                SetTitleBarButtonState(true, sendButtonIsEnable);
            }
            else
            {
                sendButtonIsEnable = false;
                SetTitleBarButtonState(true, sendButtonIsEnable);
            }
        }

        /// <summary>
        /// Shows "current / maximum" in TextCountLabel. For example, 480 characters against a limit
        /// of 500 reads "480 / 500". Count() counts UTF-16 chars, so a character made of a
        /// surrogate pair counts as two toward both the label and the limit.
        /// </summary>
        private void UpdateTextCounter(string OldTextValue = null)
        {
            // With no post type set yet, the GOSSIP limit is used.
            var maximumTextSize = PostService.Instance.GetMaximumTextSize(_viewModel.PostType ?? PostTypeEnum.GOSSIP);
            TextCountLabel.Text =
                $"{(EditorView.Editor.Text == null ? "0" : EditorView.Editor.Text.Count().ToString() ?? "")} / {maximumTextSize.ToString()}";
            if (EditorView.Editor.Text != null && EditorView.Editor.Text.Count() > maximumTextSize)
            {
                // An over-long edit gives way to the text as it was before this change, so an
                // insertion that pushes past the limit is dropped as a whole, wherever it was made.
                // Without a previous value within the limit it is cut to the limit. Setting Text
                // here raises TextChanged again, which then finds the text within bounds.
                EditorView.Editor.Text = OldTextValue?.Length <= maximumTextSize ? OldTextValue : EditorView.Editor.Text.Remove(maximumTextSize);
            }
        }

        private void PostTextLabelTapped(object sender, EventArgs e)
        {
            EditorView.Editor.Focus();
        }

        #region Error handling

        /// <summary>
        /// Defines user-friendly HandleError() for this page.
        /// </summary>
        /// <param name="error">ErrorResponse.</param>
        private void HandleError(RENLAVO.PlatformComponents.Service.Common.Exchange.Model.ErrorResponse error)
        {
            // Logs every error, then picks a reaction by type. "Unauthorized" starts a login and
            // shows no alert. Every other type, whether named or not, shows the same alert, and
            // only unmatched types also write the default-handling log line. DisplayAlert is not
            // awaited, so this returns before the alert is dismissed.
            ServiceLogger.Error(error, "HandleError");
            switch (error.type)
            {
                case "EVENT_ATTRIBUTE_INVALID":
                    DisplayAlert("Fehler", "Leider ist hier irgendetwas schiefgegangen. Versuche es bitte später noch einmal.",
                        "Alles klar!");
                    break;
                case "POST_INVALID":
                    DisplayAlert("Fehler", "Leider ist hier irgendetwas schiefgegangen. Versuche es bitte später noch einmal.",
                        "Alles klar!");
                    break;
                case "Unknown Error":
                    DisplayAlert("Fehler", "Leider ist hier irgendetwas schiefgegangen. Versuche es bitte später noch einmal.",
                        "Alles klar!");
                    break;
                case "Unauthorized":
                    AuthManager.Instance.TriggerLogin();
                    break;
                default:
                    Logger.Error("[CreateOrEditPostPage] Default Error handling");
                    DisplayAlert("Fehler", "Leider ist hier irgendetwas schiefgegangen. Versuche es bitte später noch einmal.",
                        "Alles klar!");
                    break;
            }
        }

        #endregion

        #region Date Selection

        /// <summary>
        /// Opens DateSelectionPage seeded with the current startDate, endDate and isAllDayEvent,
        /// plus a feature-flag value passed as its fourth argument. Repeated taps within two
        /// seconds share the "DateSelectionClicked" key.
        /// </summary>
        private void DateSelection(object sender, EventArgs e)
        {
            Debouncer.Debounce("DateSelectionClicked", async () =>
            {
                var page = new DateSelectionPage(startDate, endDate, isAllDayEvent, FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.happening.creation.time"));
                // The handler detaches itself on the first event, so pages opened again do not
                // stack up old subscriptions.
                page.OnDateSelected += DateSelectionPage_OnDateSelected;

                await Navigation.PushPopupAsync(page).ConfigureAwait(true);
            }, TimeSpan.FromSeconds(2));
        }

        private void DateSelectionPage_OnDateSelected(object sender, DateSelectedEventArgs e)
        {
            // The handler detaches before the null check, so the picker is released even when it
            // reports null arguments; in that case the fields and label stay as they were.
            if (sender is DateSelectionPage picker) picker.OnDateSelected -= DateSelectionPage_OnDateSelected;
            if (e == null) return;
            startDate = e.StartDate;
            endDate = e.EndDate;
            isAllDayEvent = e.IsAllDayEvent;
            // Only the view-model write is sent to the main thread; the fields and the string are
            // set on whatever thread raised the event.
            var dateString = GetDateString(startDate, endDate, isAllDayEvent);
            Device.BeginInvokeOnMainThread(() =>
            {
                _viewModel.PostOptionDateDetailText = dateString;
            });
        }

        /// <summary>
        /// Formats the date row. MMM gives the current culture's abbreviated month name and d the
        /// day without a leading zero. All-day events show a range only when the end date is later
        /// than the start date, otherwise just the start day. Timed events on the same day repeat
        /// only the end time: a start on the 3rd at 10:00 and an end on the 3rd at 12:30 give "3.
        /// &lt;month&gt;. 10:00 Uhr - 12:30 Uhr". An end on the 4th also repeats the day and month.
        /// </summary>
        private string GetDateString(DateTime startDateTime, DateTime endDateTime, bool isAllDayEvent)
        {
            string dateString;
            if (isAllDayEvent)
            {
                // Ganztags
                if (endDateTime.Date > startDateTime.Date)
                {
                    dateString = $"{startDateTime:d. MMM.} - {endDateTime:d. MMM.}";
                }
                else
                {
                    dateString = $"{startDateTime:d. MMM.}";
                }
            }
            else
            {
                // Nicht ganztags
                if (endDateTime > startDateTime)
                {
                    if (endDateTime.Date == startDateTime.Date)
                    {
                        // Start- und Enddatum sind gleich
                        dateString = $"{startDateTime:d. MMM. HH:mm} Uhr - {endDateTime:HH:mm} Uhr";
                    }
                    else
                    {
                        // Start- und Enddatum unterscheiden sich
                        dateString = $"{startDateTime:d. MMM. HH:mm} Uhr - {endDateTime:d. MMM. HH:mm} Uhr";
                    }
                }
                else
                {
                    dateString = $"{startDateTime:d. MMM. HH:mm} Uhr";
                }
            }

            return dateString;
        }

        #endregion

        #region Category / Web Page Link Selection

        /// <summary>
        /// The same option row does two things. For every post type except HAPPENING it opens the
        /// category picker. For HAPPENING it opens WebEntryPage, and this page subscribes to no
        /// result from it.
        /// </summary>
        private void PostOptionCategoryOrWeb(object sender, EventArgs e)
        {
            Debouncer.Debounce("CategoryClicked", async () =>
            {
                if (_viewModel.PostType != PostTypeEnum.HAPPENING)
                {
                    // The picker receives the post type and the current category id.
                    var page = new PostCategorySelectionPage(_viewModel.PostType, _viewModel.PostOptionCategoryId);
                    page.PostCategorySelected += OnPostCategorySelected;

                    await Navigation.PushPopupAsync(page).ConfigureAwait(true);
                }
                else
                {
                    await Navigation.PushPopupAsync(new WebEntryPage()).ConfigureAwait(true);
                }
            }, TimeSpan.FromSeconds(2));
        }

        /// <summary>
        /// Stores the category id and display name on the main thread.
        /// SendClientSpecialPostChangeRequest later reads the id to build its custom attributes.
        /// </summary>
        private void OnPostCategorySelected(object sender, PostCategorySelectedEventArgs e)
        {
            if (sender is PostCategorySelectionPage picker) picker.PostCategorySelected -= OnPostCategorySelected;
            Device.BeginInvokeOnMainThread(() =>
            {
                _viewModel.PostOptionCategoryId = e.Id;
                _viewModel.PostOptionCategoryDetailText = e.DisplayName;
            });
        }

        #endregion

        #region Location Selection

        /// <summary>
        /// Opens one of two pickers. When happeningCreationEnabled is set and the post is a
        /// HAPPENING, it opens an address form seeded with the stored address parts. Otherwise it
        /// opens DDPlacePicker, seeded with the home area's center and the current selected
        /// position. The whole body runs on the main thread, and exceptions from building the map
        /// picker are caught and shown as an alert.
        /// </summary>
        private void LocationSelection(object sender, EventArgs e)
        {
            Debouncer.Debounce("LocationSelectionClicked", () =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (happeningCreationEnabled && _viewModel.PostType == PostTypeEnum.HAPPENING)
                    {
                        var page = new AddressInputPage(addressStreet, addressZip, addressCity, addressName);
                        page.OnAddressSelected += AddressInputPage_OnAddressSelected;
                        await Navigation.PushPopupAsync(page).ConfigureAwait(true);
                    }
                    else
                    {
                        try
                        {
                            // Latitude and Longitude are unwrapped with .Value. If either is null
                            // this throws, and the catch below shows the location alert.
                            var homeArea = GeoAreaService.Instance.GetHomeGeoArea()?.Center;
                            Position? homeAreaPosition = null;
                            if (homeArea?.IsValidLocation == true)
                            {
                                homeAreaPosition = new Position(homeArea.Latitude!.Value, homeArea.Longitude!.Value);
                            }

                            // When the home area is missing or not valid, homeAreaPosition stays
                            // null and the picker gets no home position.
                            var page = new DDPlacePicker(homeAreaPosition, selectedPosition);
                            page.OnFinishPickingLocation += OnFinishPickingLocationHandler;
                            page.Animation = new ModalPageAnimation();
                            await Navigation.PushPopupAsync(page).ConfigureAwait(true);
                        }
                        catch (Exception exception)
                        {
                            Logger.Error("PlacePicker resulted in an exception: " + exception.Message, exception);
                            await DisplayAlert("Fehler", "Dieser Ort wurde nicht erkannt. Bitte versuche es noch einmal.", "OK")
                                .ConfigureAwait(true);
                        }
                    }
                });
            }, TimeSpan.FromSeconds(2));
        }

        /// <summary>
        /// Stores all four address parts, blank ones included. The location label is updated only
        /// when the composed street/zip/city string is not blank, so an all-empty result clears the
        /// fields but leaves the previous label. The name is stored but not shown.
        /// </summary>
        private void AddressInputPage_OnAddressSelected(object sender, AddressChangedEventArgs e)
        {
            if (sender is AddressInputPage picker) picker.OnAddressSelected -= AddressInputPage_OnAddressSelected;

            if (e == null) return;
            addressCity = e.City;
            addressStreet = e.Street;
            addressZip = e.Zip;
            addressName = e.Name;
            var addressString = GetAddressString(addressStreet, addressZip, addressCity);
            if (!string.IsNullOrWhiteSpace(addressString))
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _viewModel.PostOptionLocationDetailText = addressString;
                });
            }
        }

        /// <summary>
        /// Joins the parts as "street, zip city" and leaves out blank parts and their separators.
        /// With street S, zip Z and city C the result is "S, Z C". With only city C it is "C". With
        /// street S and zip Z it is "S, Z". If all three are blank it is "".
        /// </summary>
        private string GetAddressString(string street, string zip, string city)
        {
            var addressString = "";
            if (!string.IsNullOrWhiteSpace(zip))
            {
                addressString += zip;
            }

            if (!string.IsNullOrWhiteSpace(addressString) && !string.IsNullOrWhiteSpace(city))
            {
                addressString += " ";
            }

            if (!string.IsNullOrWhiteSpace(city))
            {
                addressString += city;
            }

            var completeString = "";
            if (!string.IsNullOrWhiteSpace(street))
            {
                completeString += street;
            }

            if (!string.IsNullOrWhiteSpace(completeString) && !string.IsNullOrWhiteSpace(addressString))
            {
                completeString += ", ";
            }

            if (!string.IsNullOrWhiteSpace(addressString))
            {
                completeString += addressString;
            }

            return completeString;
        }

        /// <summary>
        /// Stores the picked position and its description text, and shows that text as the location
        /// label.
        /// </summary>
        private void OnFinishPickingLocationHandler(object sender, DDPlacePicker.FinishPickingLocationEventArgs e)
        {
            selectedPosition = e.SelectedPosition;
            selectedPositionAddressString = e.SelectedLocationDetails;
            Device.BeginInvokeOnMainThread(() =>
            {
                _viewModel.PostOptionLocationDetailText = e.SelectedLocationDetails;
            });
        }

        /// <summary>
        /// Works as a clear-or-pick toggle. For GOSSIP posts it clears the selected position if
        /// there is one, otherwise it opens the location picker. For HAPPENING posts it clears the
        /// address if city, zip or street is set, with a name alone not counting, otherwise it
        /// opens the picker. Other post types do nothing.
        /// </summary>
        private void LocationAccessoryClicked(object sender, EventArgs e)
        {
            Debouncer.Debounce("LocationAccessoryButtonClicked", () =>
            {
                if (_viewModel.PostType == PostTypeEnum.GOSSIP)
                {
                    if (selectedPosition != null)
                    {
                        selectedPosition = null;
                        selectedPositionAddressString = null;
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            _viewModel.PostOptionLocationDetailText = null;
                        });
                    }
                    else
                    {
                        // LocationSelection debounces under its own key, so this nested call is
                        // not held back by the accessory key.
                        LocationSelection(sender, e);
                    }
                }
                else if (_viewModel.PostType == PostTypeEnum.HAPPENING)
                {
                    if (!string.IsNullOrWhiteSpace(addressCity) || !string.IsNullOrWhiteSpace(addressZip) ||
                        !string.IsNullOrWhiteSpace(addressStreet))
                    {
                        addressCity = null;
                        addressStreet = null;
                        addressZip = null;
                        addressName = null;
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            _viewModel.PostOptionLocationDetailText = null;
                        });
                    }
                    else
                    {
                        LocationSelection(sender, e);
                    }
                }
            }, TimeSpan.FromSeconds(2));
        }

        #endregion

        #region HomeArea Switch

        private void HomeAreaSwitchToggled(object sender, ToggledEventArgs e)
        {
            _viewModel.PostOptionHomeAreaSwitchValue = e.Value;
        }

        #endregion

        #region Attachments

        /// <summary>
        /// The selection page receives the view model's current attachment list and the POST view
        /// type. Its result is merged back in OnAttachmentsSelected.
        /// </summary>
        private void OpenAttachmentsSelection(object sender, EventArgs e)
        {
            Debouncer.Debounce("AttachmentsSelectionClicked", async () =>
            {
                var page = new AttachmentSelectionPage(_viewModel.PostAttachments, AttachmentViewType.POST);
                page.AttachmentsSelected += OnAttachmentsSelected;
                await Navigation.PushPopupAsync(page);
            }, TimeSpan.FromSeconds(2));
        }

        private void OnAttachmentsSelected(object sender, AttachmentsSelectedEventArgs e)
        {
            if (sender is AttachmentSelectionPage picker) picker.AttachmentsSelected -= OnAttachmentsSelected;
            Device.BeginInvokeOnMainThread(() =>
            {
                // The added attachments are inserted only if not already present, so repeated
                // events do not duplicate them.
                foreach (var attachmentAdded in e.Attachments)
                {
                    if (!_viewModel.PostAttachments.Contains(attachmentAdded))
                    {
                        _viewModel.PostAttachments.Add(attachmentAdded);
                    }
                }

                foreach (var attachmentRemoved in e.DeletedAttachments)
                {
                    // Removal matches the first attachment with the recorded id or temporary id,
                    // not the same instance.
                    var itemToRemove = _viewModel.PostAttachments.FirstOrDefault(item => item.Id == attachmentRemoved || item.TemporaryId == attachmentRemoved);
                    _viewModel.PostAttachments.Remove(itemToRemove);
                }
            });
        }

        /// <summary>
        /// Collects only temporary document ids. Attachments that have just a permanent Id are left
        /// out, and a null list gives an empty result.
        /// </summary>
        private List<string> GetAttachmentsForCreateRequest()
        {
            var temporaryDocumentItemIds = new List<string>();
            _viewModel.PostAttachments?.ForEach(d =>
            {
                if (d.TemporaryId != null) temporaryDocumentItemIds.Add(d.TemporaryId);
            });
            return temporaryDocumentItemIds;
        }

        /// <summary>
        /// Builds one placeholder per attachment, and the permanent Id wins over the temporary one.
        /// For example, three attachments, one with Id "a", one with only TemporaryId "t" and one
        /// with neither, give two placeholders, one with DocumentItemId "a" and one with
        /// TemporaryDocumentItemId "t".
        /// </summary>
        private List<ClientDocumentItemPlaceHolder> GetAttachmentsForChangeRequest()
        {
            var placeHolders = new List<ClientDocumentItemPlaceHolder>();
            _viewModel.PostAttachments?.ForEach(d =>
            {
                if (d.Id != null)
                {
                    placeHolders.Add(new ClientDocumentItemPlaceHolder
                    {
                        DocumentItemId = d.Id
                    });
                }
                else if (d.TemporaryId != null)
                {
                    placeHolders.Add(new ClientDocumentItemPlaceHolder
                    {
                        TemporaryDocumentItemId = d.TemporaryId
                    });
                }
            });
            return placeHolders;
        }

        #endregion

        #region Media Selection

        /// <summary>
        /// Sets the grid height to 0 when no image is shown, otherwise to the grid's HeightRequest.
        /// It also disables the add button at the limit, but it never enables it again; that
        /// happens only in RemoveImageFromGallery.
        /// </summary>
        private void CheckImageCellVisibility()
        {
            // reset ReorderGridHeight to initial value
            if (PostImages.ImageViewCount() == 0)
            {
                _viewModel.ReorderGridHeight = 0;
            }
            else
            {
                _viewModel.ReorderGridHeight = PostImages.HeightRequest;
            }

            if (PostImages.ImageViewCount() >= ImageLimit)
            {
                AddImageButton.IsEnabled = false;
                AddImageButton.Opacity = 0.5;
            }
        }

        /// <summary>
        /// The limit is checked again on each tap, so the photo source sheet opens only while fewer
        /// than ImageLimit images are shown.
        /// </summary>
        private void CameraClicked(object sender, EventArgs e)
        {
            // reset ReorderGridHeight to initial value
            CheckImageCellVisibility();

            if (PostImages.ImageViewCount() >= ImageLimit)
            {
                AddImageButton.IsEnabled = false;
                AddImageButton.Opacity = 0.5;
            }
            else
            {
                AddPicture(sender, e);
            }
        }

        /// <summary>
        /// The sheet's button labels and the comparisons below both come from PhotoOptionToString,
        /// so they stay in step. A dismissed sheet (null) or Cancel does nothing.
        /// </summary>
        private async void AddPicture(object sender, EventArgs e)
        {
            string result = null;
            result = await DisplayActionSheet(null, TextCancel, null, PhotoOptionToString(PhotoOption.TAKEAPHOTO),
                PhotoOptionToString(PhotoOption.PHOTOGALLERY));

            if (result == null || result.Equals(TextCancel))
            {
                return;
            }

            if (result.Equals(PhotoOptionToString(PhotoOption.TAKEAPHOTO)))
            {
                TakePhoto();
            }

            if (result.Equals(PhotoOptionToString(PhotoOption.PHOTOGALLERY)))
            {
                PickPhoto();
            }
        }
        /// <summary>
        /// DELETEPHOTO serves as the title text of the remove-image sheet in AddImageToGallery.
        /// </summary>
        public enum PhotoOption
        {
            DELETEPHOTO,
            TAKEAPHOTO,
            PHOTOGALLERY,
        }
        /// <summary>
        /// Values outside the three cases map to an empty string.
        /// </summary>
        public string PhotoOptionToString(PhotoOption photoOption)
        {
            switch (photoOption)
            {
                case PhotoOption.DELETEPHOTO:
                    return "Foto entfernen?";
                case PhotoOption.TAKEAPHOTO:
                    return "Kamera";
                case PhotoOption.PHOTOGALLERY:
                    return "Foto auswählen";
            }

            return "";
        }

        /// <summary>
        /// Runs as async void, so AddPicture does not wait for it. A null media file adds nothing.
        /// Memory stats are logged before and after the capture and upload.
        /// </summary>
        private async void TakePhoto()
        {
            MemoryLogger.LogMemoryStats();
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Taking photo on CreateOrEditPostPage");
            var mediaFile = await MediaUtil.TakePhotoAsync(this);
            if (mediaFile != null)
            {
                await AddReorderImageFromFile(mediaFile);
            }
            MemoryLogger.LogMemoryStats();
        }

        private async void AddPhoto()
        {
            var webClient = new System.Net.WebClient();
            string url = "https://upload.wikimedia.org/wikipedia/commons/thumb/6/6a/Bravavex-VELLANIA_logo.svg/320px-Bravavex-VELLANIA_logo.svg.png";
            var file = "/storage/emulated/0/Download/Bravavex-VELLANIA_logo.svg.png";
            if (!System.IO.File.Exists(file))
            {
                webClient.DownloadFile(url, file);
            }
            Func<System.IO.Stream> stream = () =>
            {
                return System.IO.File.OpenRead(file);
            };
            var mediaFile = new MediaFile(file, stream);
            await AddReorderImageFromFile(mediaFile);
            MemoryLogger.LogMemoryStats();
        }

        /// <summary>
        /// Same flow as TakePhoto, but the image comes from the gallery.
        /// </summary>
        private async void PickPhoto()
        {
            MemoryLogger.LogMemoryStats();
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Picking photo on CreateOrEditPostPage");
            var mediaFile = await MediaUtil.PickPhotoAsync(this);
            if (mediaFile != null)
            {
                await AddReorderImageFromFile(mediaFile);
            }
            MemoryLogger.LogMemoryStats();
        }

        /// <summary>
        /// Uploads the file through the event queue first and casts the result to the temporary
        /// media item id. A null id drops the image without any message. The image enters both
        /// _images and the grid only while the grid is below ImageLimit. A DDRequestException from
        /// the upload is shown through HandleError on the main thread.
        /// </summary>
        private async Task AddReorderImageFromFile(MediaFile file)
        {
            try
            {
                var temporaryMediaItemId = (string) await EventQueue.Instance.ForceQueueEventAsync(new DFTemporaryMediaItemUploadRequest()
                {
                    LocalPath = file.Path
                });

                if (temporaryMediaItemId == null)
                {
                    return;
                }
                
                var reorderImage = new ReorderImage(temporaryMediaItemId, ImageSource.FromFile(file.Path), ImageKind.NEW, file);

                // Add Image to ReorderGrid unless it is already as full as possible
                if (PostImages.ImageViewCount() < ImageLimit)
                {
                    _images.Add(reorderImage);
                    AddImageToGallery(reorderImage);
                }

                CheckImageCellVisibility();

                if (PostImages.ImageViewCount() >= ImageLimit)
                {
                    // Hide AddImage button if ReorderGrid is full
                    AddImageButton.IsEnabled = false;
                    AddImageButton.Opacity = 0.5;
                }
            }
            catch (DDRequestException drException)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    HandleError(drException.Error);
                });
            }
        }

        /// <summary>
        /// Attaches a tap recognizer that offers removal, then adds the image to the grid. Because
        /// CommandParameter is the image itself, the shared command lambda receives the tapped
        /// image as its argument and knows which one to remove.
        /// </summary>
        private void AddImageToGallery(ReorderImage img)
        {
            var recognizer = new TapGestureRecognizer()
            {
                Command = new Command(async (object sender) =>
                {
                    string result = null;
                    result = await DisplayActionSheet(PhotoOptionToString(PhotoOption.DELETEPHOTO), TextCancel, "Entfernen");

                    Console.WriteLine("Action: " + result);
                    if (result == null || result.Equals(TextCancel))
                    {
                        return;
                    }
                    if (result.Equals("Entfernen"))
                    {
                        var tappedImage = sender as ReorderImage;
                        RemoveImageFromGallery(tappedImage);
                    }
                }),
                NumberOfTapsRequired = 1,
                CommandParameter = img
            };

            img.GestureRecognizers.Add(recognizer);
            PostImages.AddImage(img);

            if (PostImages.ImageViewCount() >= ImageLimit)
            {
                AddImageButton.IsEnabled = false;
                AddImageButton.Opacity = 0.5;
            }
        }

        /// <summary>
        /// Removes the image from _images and from the grid by its Id, then enables the add button
        /// again when the grid is below the limit. Each removed image, whatever its kind, is
        /// appended to _temporaryMediaItemsToBeDeleted.
        /// </summary>
        private void RemoveImageFromGallery(ReorderImage originalImage)
        {
            if (_images.Contains(originalImage))
            {
                _images.Remove(originalImage);
            }

            PostImages.RemoveImage(originalImage.Id);

            // The height is set from the grid first. CheckImageCellVisibility below then sets it
            // to 0 if this was the last image, so the two steps must stay in this order.
            _viewModel.ReorderGridHeight = PostImages.HeightRequest;

            if (PostImages.ImageViewCount() < ImageLimit)
            {
                AddImageButton.IsEnabled = true;
                AddImageButton.Opacity = 1.0;
            }

            CheckImageCellVisibility();

            // clean up the image if it is a temporary image upload
            _temporaryMediaItemsToBeDeleted.Add(originalImage);
        }

        private void ReorderGridTapped(object sender, EventArgs e)
        {
            //hides the keyboard, if it was showing.
            if (EditorView.Editor.IsFocused)
                EditorView.Editor.Unfocus();
        }

        // HotFix for Image exchange gesture/scrolling issue (by disabling scrolling while exchanging images)
        private void OnStoppedDraggingImage(object sender, EventArgs e)
        {
            OverallScrollView.InputTransparent = false;
        }
        private void OnStartedDraggingImage(object sender, EventArgs e)
        {
            // While a drag runs, the scroll view ignores input. OnStoppedDraggingImage must
            // follow, or the page stays unscrollable.
            OverallScrollView.InputTransparent = true;
        }

        #endregion
    }
}
