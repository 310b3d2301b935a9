/*
 * Part of the post detail page that handles comment deletion, the media, attachments and location
 * options of the comment editor, happening participants and navigation to profiles. Picked photos
 * are uploaded through the event queue for a temporary id before they join both the `_images` list
 * and the `CommentImages` gallery view, and `_intermediateCommentImageCount` tracks the slots in
 * use so the add button can be turned on or off. The create-request and change-request helpers
 * later turn `_images` and `CommentAttachments` into the id lists a comment request needs. Failed
 * uploads come back through `OnErrorEvent` and remove the matching image again. Participant
 * pictures are laid out in a grid sized to the width left beside the participant count label.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using RENLAVO.Xam.BaseUI;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using RENLAVO.Xam.Plugins.PlacePicker;
using DorfFunkShared.Services;
using DorfFunkShared.Shared.UI.Post.Attachment;
using DorfFunkShared.UI.Post;
using DorfFunkShared.Util;
using FFImageLoading.Forms;
using IO.Swagger.Model;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;
#region Includes for Demo
using RENLAVO.PlatformComponents;
using RENLAVO.PlatformComponents.Settings;
using RENLAVO.PlatformComponents.RestEventQueueing;
using Microsoft.AppCenter.Analytics;
using DorfFunkShared.Shared.UI.Post;
using DorfFunkShared.Shared.Util;
using RENLAVO.PlatformComponents.Authentication;
using DorfFunkShared.UI.PostComment;
using RENLAVO.PlatformComponents.Service.Person;
using DorfFunkShared.UI.Gossip;
using DorfFunkShared.Services.Group;
using DorfFunkShared.Services.HappeningParticipation;
using static DorfFunkShared.Services.ErrorService;
using DorfFunkShared.Services.HappeningParticipation.Model;
using DorfFunkShared.Shared.UI;
using DorfFunkShared.Shared.UI.PostDetail;
using DorfFunkShared.Services.Organization.Model;
using RENLAVO.Xam.BaseUI.Extension;
using DorfFunkShared.Shared.UI.PagedPersonList;
using BaseComponents;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.Service.Base.Util;
using System.Net.Http;
using DorfFunkShared.Services.Post;
using DorfFunkShared.Shared.Service.EventQueue.Event;
using DorfFunkShared.Shared;
using DorfFunkShared.Shared.Service;
using Newtonsoft.Json;
using Xam.Plugin.TabView;
using ClientDocumentItemPlaceHolder = DorfFunkShared.Services.Documents.Model.ClientDocumentItemPlaceHolder;
using Microsoft.AppCenter.Crashes;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.BaseComponents.Extensions;
using RENLAVO.AppComponents.Utils;
using Plugin.Connectivity;
using SharedUI.Util.Media;
#endregion

namespace DorfFunkShared.UI.Gossip
{
    public sealed partial class PostDetailPage : KeyboardAwareContentPage
    {
        #region Events

        /// <summary>
        /// Asks for confirmation, then queues a delete request for the comment. On a
        /// `DDRequestException` it hands the server error to `HandleError`. Choosing cancel leaves
        /// everything unchanged.
        /// </summary>
        private async Task DeleteCommentAsync(PostCommentViewModel commentToDelete)
        {
            bool delete = await DisplayAlert("Kommentar löschen?", "Dein Kommentar wird unwiderruflich gelöscht.", DeleteText, CancelText);
            if (delete)
            {
                try
                {
                    // Shows a pending label in the comment's timestamp slot so the user sees the
                    // deletion is under way before the server answers.
                    commentToDelete.CreatedLastModifiedTimeString = "wird gelöscht...";

                    //if comment currently beeing edited, clear the comment
                    if (_isEditingComment && _editingCommentID == commentToDelete.CommentID)
                    {
                        // The editor would otherwise still hold the text and id of a comment that
                        // no longer exists, and a later save would target it.
                        ClearCommentElements();
                    }

                    await EventQueue.Instance.QueueEventAsync(new ClientCommentDeleteRequest
                    {
                        CommentId = commentToDelete.CommentID,
                    });

                    // When offline, only the queued request and the pending label remain; the list
                    // is not refreshed here.
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        // no local deletion, wait for server confirmation
                        // because DF comments are not featuring deletion status in their responses
                        TriggerDataRequestAsync();
                    }
                }
                catch (RENLAVO.PlatformComponents.Service.DDRequestException exception)
                {
                    HandleError(exception.Error);
                }
            }
        }

        /// <summary>
        /// Logs every server error. An "Unauthorized" type starts the login flow, and any other
        /// type shows a generic alert.
        /// </summary>
        private void HandleError(RENLAVO.PlatformComponents.Service.Common.Exchange.Model.ErrorResponse error)
        {
            ServiceLogger.Error(error);
            if (error.type == "Unauthorized")
            {
                AuthManager.Instance.TriggerLogin();
            }
            else
            {
                // Marshalled to the main thread because callers may be on a background
                // continuation. The alert is not awaited, so the caller returns at once.
                Device.BeginInvokeOnMainThread(() =>
                {
                    DisplayAlert("Fehler", "Leider ist hier irgendetwas schiefgegangen. Versuche es bitte später noch einmal.", "Alles klar!");
                });
            }
        }

        #endregion

        #region Attachment/Image Events

        /// <summary>
        /// Stores the slot count and enables the add button if any add option is still open.
        /// Example: with ImageLimit 5 and 5 images, the button stays on only if location is enabled
        /// or attachments are enabled and below AttachmentsLimit.
        /// </summary>
        private void UpdateCommentImageCount(int newImageCount)
        {
            _intermediateCommentImageCount = newImageCount;
            CommentAddButton.IsEnabled = (_intermediateCommentImageCount < ImageLimit && CommentImagesEnabled) || CommentPositionEnabled ||
                                         (CommentAttachments.Count < AttachmentsLimit && AttachmentsEnabled);
        }

        /// <summary>
        /// Debounced under a fixed key so quick repeated taps open a single action sheet. Users who
        /// fail the content-creation verification check get no sheet. Exceptions are logged and not
        /// shown.
        /// </summary>
        private async void CommentAddButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                await Debouncer.DebounceAsync("CommentEditorAddButtonClicked", async () =>
                {
                    if (!await ContentCreationRestrictionService.Instance.CheckVerificationAsync(Navigation).ConfigureAwait(true))
                    {
                        return;
                    }

                    // Passes the number of image views in the gallery, not
                    // `_intermediateCommentImageCount`, so the limit check reflects images already
                    // shown.
                    await AddImageToCommentAsync(CommentImages.ImageViewCount());
                }, DebounceMiddle);
            }
            catch (Exception exception)
            {
                Logger.Error("Add comment failed", exception);
            }

        }

        /// <summary>
        /// Builds the action sheet from whatever the limits still allow. Camera and file entries
        /// appear only below ImageLimit, and attachments only below AttachmentsLimit when enabled.
        /// A null PersonId means no logged-in user, so login is started instead of showing the
        /// sheet.
        /// </summary>
        private async Task AddImageToCommentAsync(int currentImageCount)
        {
            Logger.Debug("Send comment button clicked");
            List<string> actionSheetItems = new List<string>();
            if (currentImageCount < ImageLimit)
            {
                actionSheetItems.Add(FromCameraText);
                actionSheetItems.Add(FromFileText);
            }

            if (CommentAttachments.Count < AttachmentsLimit && AttachmentsEnabled)
            {
                actionSheetItems.Add(FromAttachmentsText);
            }

            if (CommentPositionEnabled)
            {
                actionSheetItems.Add(LocationText);
            }

            if (PlatformComponentsSettings.PersonId == null)
            {
                AuthManager.Instance.TriggerLogin();
            }
            else
            {
                // Cancel or dismissal returns a value that matches no case, so nothing happens.
                string actionSheetChoice = await DisplayActionSheet(null, CancelText, null, actionSheetItems.ToArray());

                switch (actionSheetChoice)
                {
                    case FromCameraText:
                        await TakePhotoAsync();
                        break;
                    case FromFileText:
                        await PickPhotoAsync();
                        break;
                    case FromAttachmentsText:
                        await PickAttachmentsAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// Reserves a slot before the camera opens, so the add button state counts the pending
        /// photo. A null file, meaning the capture was cancelled, releases the slot again.
        /// </summary>
        private async Task TakePhotoAsync()
        {
            UpdateCommentImageCount(_intermediateCommentImageCount + 1);
            try
            {
                Analytics.TrackEvent("Taking photo for comment");

                MediaFile file = await de.bravavex.vellania.dd.SharedUI.Util.Media.MediaUtil.TakePhotoAsync(this);
                // The limit is checked against `_images`, the images actually added, because the
                // reserved count already includes this pending photo.
                if (_images.Count < ImageLimit)
                {
                    if (file == null)
                    {
                        UpdateCommentImageCount(_intermediateCommentImageCount - 1);
                    }
                    else
                    {
                        await AddReorderImageFromFileAsync(file);
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Error($"Take photo failed: {exception.Message}", exception);
            }

            MemoryLogger.LogMemoryStats();
        }

        /// <summary>
        /// Works the same way as `TakePhotoAsync`, but takes the image from the device gallery
        /// picker.
        /// </summary>
        private async Task PickPhotoAsync()
        {
            UpdateCommentImageCount(_intermediateCommentImageCount + 1);
            try
            {
                Analytics.TrackEvent("Picking photo for comment");

                MediaFile file = await de.bravavex.vellania.dd.SharedUI.Util.Media.MediaUtil.PickPhotoAsync(this);
                if (_images.Count < ImageLimit)
                {
                    if (file == null)
                    {
                        UpdateCommentImageCount(_intermediateCommentImageCount - 1);
                    }
                    else
                    {
                        await AddReorderImageFromFileAsync(file);
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Error($"Pick photo failed: {exception.Message}", exception);
            }

            MemoryLogger.LogMemoryStats();
        }


        /// <summary>
        /// Opens the attachment selection popup on a copy of the current attachments. Edits in the
        /// popup therefore leave `CommentAttachments` unchanged until `OnAttachmentsSelected`
        /// copies the result back.
        /// </summary>
        private async Task PickAttachmentsAsync()
        {
            ObservableCollection<AttachmentItem> attachmentSelection = new ObservableCollection<AttachmentItem>(
                CommentAttachments.ToList());
            AttachmentSelectionPage attachmentSelectionPage = new AttachmentSelectionPage(attachmentSelection, AttachmentViewType.COMMENT);

            attachmentSelectionPage.AttachmentsSelected += OnAttachmentsSelected;

            await NavigationExtension.PushPopupAsync(Navigation, attachmentSelectionPage);
        }

        /// <summary>
        /// Event-handler entry point. The popup is started without awaiting it.
        /// </summary>
        private void OpenAttachmentsSelection(object sender, EventArgs e)
        {
            PickAttachmentsAsync();
        }

        /// <summary>
        /// Unsubscribes first so each popup delivers its selection once and is not kept alive by
        /// this page. Then it replaces the whole attachment list with the selection instead of
        /// merging the two.
        /// </summary>
        private void OnAttachmentsSelected(object sender, AttachmentsSelectedEventArgs e)
        {
            if (sender is AttachmentSelectionPage attachmentSelectionPage)
            {
                attachmentSelectionPage.AttachmentsSelected -= OnAttachmentsSelected;
            }

            // Have to use begin invoke because in Android the element has to be focused
            Device.BeginInvokeOnMainThread(async () =>
            {
                CommentAttachments.Clear();
                foreach (AttachmentItem attachmentItem in e.Attachments)
                {
                    CommentAttachments.Add(attachmentItem);
                }
            });
        }

        /// <summary>
        /// Collects only temporary document ids, which a new comment needs. Attachments without a
        /// TemporaryId are skipped, and a null collection gives an empty list.
        /// </summary>
        private List<string> GetAttachmentsForCreateRequest()
        {
            List<string> temporaryDocumentItemIds = new List<string>();
            CommentAttachments?.ForEach(d =>
            {
                if (d.TemporaryId != null)
                {
                    temporaryDocumentItemIds.Add(d.TemporaryId);
                }
            });
            return temporaryDocumentItemIds;
        }

        /// <summary>
        /// For an edited comment, an attachment with a server Id is sent as an existing document
        /// and is preferred over a TemporaryId. Attachments that have neither id are left out.
        /// </summary>
        private List<ClientDocumentItemPlaceHolder> GetAttachmentsForChangeRequest()
        {
            List<ClientDocumentItemPlaceHolder> placeHolders = new List<ClientDocumentItemPlaceHolder>();
            CommentAttachments?.ForEach(d =>
            {
                if (d.Id != null)
                {
                    placeHolders.Add(new ClientDocumentItemPlaceHolder {DocumentItemId = d.Id});
                }
                else if (d.TemporaryId != null)
                {
                    placeHolders.Add(new ClientDocumentItemPlaceHolder {TemporaryDocumentItemId = d.TemporaryId});
                }
            });

            return placeHolders;
        }

        /// <summary>
        /// Uploads the file through the event queue and uses the returned temporary id as the
        /// image's identity. A null id stops here, and the image is never shown.
        /// </summary>
        private async Task AddReorderImageFromFileAsync(MediaFile file)
        {
            string temporaryImageItemId = (string) await EventQueue.Instance.ForceQueueEventAsync(new DFTemporaryMediaItemUploadRequest()
            {
                LocalPath = file.Path
            });
            if (temporaryImageItemId == null)
            {
                return;
            }

            // Marked NEW so `GetImagesForChangeRequest` sends this id as a temporary media item
            // id.
            ReorderImage newReorderImage = new ReorderImage(temporaryImageItemId, ImageSource.FromFile(file.Path), ImageKind.NEW, file);
            _images.Add(newReorderImage);
            AddImageToGallery(newReorderImage);
            // Makes the image cell visible and sizes it to the gallery, because
            // `RemoveImageFromCommentGallery` collapses it to zero when empty.
            _postImageCell.ParentView.IsVisible = true;
            _postImageCell.ParentView.HeightRequest = CommentImages.HeightRequest;
            // Resets the slot count to the real image count, which drops the slot reserved before
            // the picker opened.
            UpdateCommentImageCount(_images.Count);
        }

        #endregion

        #region ReorderGrid

        /// <summary>
        /// Tapping the image grid removes focus from the comment editor.
        /// </summary>
        private void ReorderGridTapped(object sender, EventArgs e)
        {
            if (Editor.IsFocused)
            {
                Editor.Unfocus();
            }
        }

        /// <summary>
        /// Gives each gallery image a single-tap handler that offers deletion.
        /// </summary>
        private void AddImageToGallery(ReorderImage img)
        {
            var tapGestureRecognizer = new TapGestureRecognizer()
            {
                TappedCallback = CommentImage_Tapped,
                NumberOfTapsRequired = 1
            };
            img.GestureRecognizers.Add(tapGestureRecognizer);
            CommentImages.AddImage(img);
        }

        /// <summary>
        /// Looks up the list entry by Id instead of using the tapped view directly, so removal acts
        /// on the instance held in `_images`.
        /// </summary>
        private async void CommentImage_Tapped(View sender, object o)
        {
            string deletePhotoText = EnumToString(PhotoOption.DELETEPHOTO);

            string result = await DisplayActionsAsync(null, PostDetailPage.CancelText, deletePhotoText);
            if (result?.Equals(deletePhotoText) == true)
            {
                ReorderImage originalImage = _images.Find(x => x.Id.Equals(((ReorderImage) sender).Id));
                RemoveImageFromCommentGallery(originalImage);
            }
        }

        /// <summary>
        /// Decrements the slot count only if the image was in `_images`, but removes the view by Id
        /// in all cases. When no image views remain, the cell is hidden and given zero height.
        /// </summary>
        private void RemoveImageFromCommentGallery(ReorderImage originalImage)
        {
            if (_images.Contains(originalImage))
            {
                _images.Remove(originalImage);
                UpdateCommentImageCount(_intermediateCommentImageCount - 1);
            }
            CommentImages.RemoveImage(originalImage.Id);
                
            VisualElement v = _postImageCell.ParentView;
            v.HeightRequest = CommentImages.HeightRequest;
            if (CommentImages.ImageViewCount() == 0)
            {
                v.HeightRequest = 0;
                v.IsVisible = false;
            }
        }

        /// <summary>
        /// Maps each photo option to its German label. Any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string EnumToString(PhotoOption profileEditOption)
        {
            switch (profileEditOption)
            {
                case PhotoOption.DELETEPHOTO:
                    return "Foto entfernen";
                case PhotoOption.TAKEAPHOTO:
                    return "Foto aufnehmen";
                case PhotoOption.PHOTOGALLERY:
                    return "Foto auswählen";
                default:
                    throw new ArgumentOutOfRangeException(nameof(profileEditOption));
            }
        }

        /// <summary>
        /// Every image id is sent as a temporary media item id, which fits a new comment where all
        /// images came from uploads.
        /// </summary>
        private List<string> GetImagesForCreateRequest()
        {
            List<string> temporaryMediaItemIds = new List<string>();
            _images?.ForEach(i =>
            {
                temporaryMediaItemIds.Add(i.Id);
            });
            return temporaryMediaItemIds;
        }

        /// <summary>
        /// NEW images go out as temporary media item ids, and all others keep their server media
        /// item id.
        /// </summary>
        private List<ClientMediaItemPlaceHolder> GetImagesForChangeRequest()
        {
            List<ClientMediaItemPlaceHolder> placeHolders = new List<ClientMediaItemPlaceHolder>();
            _images?.ForEach(i =>
            {
                if (i.Kind == ImageKind.NEW)
                {
                    placeHolders.Add(new ClientMediaItemPlaceHolder {TemporaryMediaItemId = i.Id});
                }
                else
                {
                    placeHolders.Add(new ClientMediaItemPlaceHolder {MediaItemId = i.Id});
                }
            });

            return placeHolders;
        }

        #endregion

        /// <summary>
        /// Skips null and the default profile icon, since there is no real picture to enlarge.
        /// Otherwise it opens a zoomable one-image gallery starting at index 0 that closes when
        /// navigation happens.
        /// </summary>
        private static void OpenProfilePicture(string imageUrl)
        {
            if (imageUrl == null || imageUrl == "icon_profile.png")
            {
                return;
            }

            GalleryPopupPage popupPage = new GalleryPopupPage(
                new List<GalleryImage>
                {
                    new GalleryImage
                    {
                        ImageSource = imageUrl,
                        PlaceholderSource = "placeholder_inverted",
                        ErrorPlaceholderSource = "placeholder_error_inverted",
                        IsZoomable = true,
                    }
                },
                0);
            popupPage.EnableAutocloseOnNavigation();
            popupPage.OpenGalleryPopupPage();
        }

        /// <summary>
        /// If the post was opened with a temporary id that now has a server id, it switches to the
        /// real id and reloads the detail view and the comments. The comment reload runs detached.
        /// With no mapping yet, nothing changes.
        /// </summary>
        private void UpdateTemporaryPostId()
        {
            string realId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(PostId);
            if (!string.IsNullOrEmpty(realId))
            {
                PostId = realId;

                RefreshDetailView();
                PopulateCommentListAsync().RunDetached();
            }
        }

        /// <summary>
        /// Debounced join request for the post's group with an empty string as second argument.
        /// Membership updates arrive through `Handle_OnGroupMembershipChanged`.
        /// </summary>
        private async void OnJoinGroup(object sender, EventArgs e)
        {
            await Debouncer.DebounceAsync("EnterGroupButtonClicked", 
                () => IoC.Resolve<IGroupService>().JoinGroupAsync(_viewModel.Group.Id, string.Empty), 
                DebounceMiddle).ConfigureAwait(true);
        }

        /// <summary>
        /// Only changes for the group of this post replace the view model's group; events for other
        /// groups are ignored.
        /// </summary>
        private void Handle_OnGroupMembershipChanged(object sender, GroupMembershipChangedEventArgs e)
        {
            if (e.Group.EqualsIdentifiable(_viewModel.Group))
            {
                _viewModel.Group = e.Group;
            }
        }

        #region Happening Participation

        /// <summary>
        /// Resolves the service once and keeps it. The paging delegates use the field directly, so
        /// this must run before they are called.
        /// </summary>
        private void InitHappeningParticipationService()
        {
            if (_happeningParticipationService == null)
            {
                _happeningParticipationService = IoC.Resolve<IHappeningParticipationService>();
            }
        }

        /// <summary>
        /// Returns early unless participation and its list are enabled and the post is a happening.
        /// The popup receives two page loaders, one reading without fetching and one fetching.
        /// </summary>
        private async Task OpenHappeningParticipantsPageAsync()
        {
            // no participant list available
            if (!_viewModel.HappeningParticipationEnabled || !_viewModel.HappeningParticipationListEnabled ||
                _viewModel.ItemType != ClientPost.PostTypeEnum.HAPPENING)
            {
                return;
            }

            InitHappeningParticipationService();

            PagedPersonListPopupPage participantsPage = new PagedPersonListPopupPage(HappeningParticipantsPage_GetPageForNumberAsync, HappeningParticipantsPage_FetchPageForNumberAsync);
            await NavigationExtension.PushPopupAsync(Navigation, participantsPage);
        }

        /// <summary>
        /// Fetches one participant page with the picture border size. A null page gives a null view
        /// model.
        /// </summary>
        private async Task<IPersonReferencePage> HappeningParticipantsPage_FetchPageForNumberAsync(int pageNumber)
        {
            HappeningParticipantsPageModel page = await _happeningParticipationService.FetchHappeningParticipantsPageAsync(PostId, pageNumber, HappeningParticipantProfilePictureBorderSize).ConfigureAwait(false);
            return page != null ? new HappeningParticipantsPageViewModel(page) : null;
        }

        /// <summary>
        /// Reads a page without the fetch call. `SetHappeningParticipantsList` uses this path when
        /// there is no connection.
        /// </summary>
        private async Task<IPersonReferencePage> HappeningParticipantsPage_GetPageForNumberAsync(int pageNumber)
        {
            HappeningParticipantsPageModel page = await _happeningParticipationService.GetHappeningParticipantsPageAsync(PostId, pageNumber).ConfigureAwait(false);
            return page != null ? new HappeningParticipantsPageViewModel(page) : null;
        }

        /// <summary>
        /// Decides whether pictures fit, loads the first participant page (fetched when online,
        /// read otherwise) and rebuilds the grid. Stops without changing the grid if no page comes
        /// back.
        /// </summary>
        private async void SetHappeningParticipantsList()
        {
            // Width measured before any await, so it reflects the layout at call time.
            double availableWidth = ParticipantsStackLayout.Width - ParticipantCountLabel.Width;

            Device.BeginInvokeOnMainThread(() =>
            {
                if (availableWidth < HappeningParticipantProfilePictureSize)
                {
                    _viewModel.IsThereEnoughSpaceForParticipantPictures = false;
                }
                else
                {
                    _viewModel.IsThereEnoughSpaceForParticipantPictures = true;
                }
            });

            InitHappeningParticipationService();

            HappeningParticipantsPageModel participantsResponse = null;
            if (CrossConnectivity.Current.IsConnected)
            {
                participantsResponse = await _happeningParticipationService.FetchHappeningParticipantsPageAsync(PostId, 0, HappeningParticipantProfilePictureBorderSize)
                    .ConfigureAwait(true);
            }
            else
            {
                participantsResponse = await _happeningParticipationService.GetHappeningParticipantsPageAsync(PostId, 0)
                    .ConfigureAwait(true);
            }

            if (participantsResponse == null)
            {
                return;
            }

            List<string> participantProfilePictureList = participantsResponse.Participants.Select(participant => de.bravavex.vellania.dd.SharedUI.Util.Media.MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(participant.ProfilePicture, default)).ToList();

            // Counts how many more grid columns fit after the first full picture. Example: width
            // 130, picture size 40, column width 30 gives floor(90/30) = 3.
            int numberOfPicturesThatCanFitIntoAvailableSpace = Convert.ToInt32(Math.Floor((availableWidth - HappeningParticipantProfilePictureSize) / HappeningParticipantProfilePictureGridWidth));

            // With 3 extra columns and 6 participants: 3 + 1 < 6, so a "more" picture is shown,
            // and pictureIndex becomes min(4, 6) = 4.
            bool isMoreParticipantsPictureVisible = numberOfPicturesThatCanFitIntoAvailableSpace + 1 < participantProfilePictureList.Count;
            int pictureIndex = Math.Min(numberOfPicturesThatCanFitIntoAvailableSpace + 1, participantProfilePictureList.Count);

            Device.BeginInvokeOnMainThread(() =>
            {
                ParticipantsListGrid.Children.Clear();
                ParticipantsListGrid.ColumnDefinitions.Clear();
                // One column per slot. Each image then spans two columns, so a picture can extend
                // past its own column width.
                for (int i = 0; i < pictureIndex; i++)
                {
                    ParticipantsListGrid.ColumnDefinitions.Add(new ColumnDefinition {Width = HappeningParticipantProfilePictureGridWidth});
                }

                // Adding placeholder image with ∙∙∙ overlay
                if (isMoreParticipantsPictureVisible)
                {
                    CustomCachedImage moreParticipantsImage = new CustomCachedImage()
                    {
                        HeightRequest = HappeningParticipantProfilePictureSize,
                        WidthRequest = HappeningParticipantProfilePictureSize,
                        Aspect = Aspect.AspectFit,
                        DownsampleToViewSize = true,
                        Source = "ic_more_participants.png",
                        HorizontalOptions = LayoutOptions.Start,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Transformations = new List<FFImageLoading.Work.ITransformation> {new FFImageLoading.Transformations.CircleTransformation()}
                    };

                    // The "more" image takes the last slot (column 3 in the example), and the
                    // remaining index counts down from there.
                    ParticipantsListGrid.Children.Add(moreParticipantsImage, Math.Max(0, pictureIndex - 1), 0);
                    Grid.SetColumnSpan(moreParticipantsImage, 2);
                    pictureIndex--;
                }

                // Fills slots from the right towards column 0, using participant pictureIndex-1
                // for column pictureIndex-1. Continuing the example: participants 2, 1 and 0 go to
                // columns 2, 1 and 0. A null URL falls back to the default profile icon.
                while (pictureIndex > 0)
                {
                    CustomCachedImage profileImage = new CustomCachedImage()
                    {
                        HeightRequest = HappeningParticipantProfilePictureSize,
                        WidthRequest = HappeningParticipantProfilePictureSize,
                        Aspect = Aspect.AspectFit,
                        DownsampleToViewSize = true,
                        Source = participantProfilePictureList[pictureIndex - 1] ?? "icon_profile.png",
                        HorizontalOptions = LayoutOptions.Start,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Transformations = new List<FFImageLoading.Work.ITransformation> {new FFImageLoading.Transformations.CircleTransformation()
                        {
                            BorderHexColor = HappeningParticipantProfilePictureBorderColor,
                            BorderSize = HappeningParticipantProfilePictureBorderSize
                        }}
                    };

                    ParticipantsListGrid.Children.Add(profileImage, Math.Max(0, pictureIndex - 1), 0);
                    Grid.SetColumnSpan(profileImage, 2);
                    pictureIndex--;
                }
            });
        }

        #endregion

        /// <summary>
        /// Reacts only to failed temporary media uploads. RelatedId is matched to
        /// `ReorderImage.Id`, which holds the temporary id returned by the upload, and the image is
        /// removed on the main thread.
        /// </summary>
        private void OnErrorEvent(object sender, ErrorEventArgs e)
        {
            if (e?.ErrorId == "DFTemporaryMediaItemUploadRequestFailed")
            {
                if (e?.RelatedId != null)
                {
                    Logger.Error("Image upload failed for id " + e.RelatedId);

                    ReorderImage image = _images.Find(i => i.Id == e.RelatedId);
                    if (image != null)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            RemoveImageFromCommentGallery(image);
                        });
                    }
                }
            }
        }
        /// <summary>
        /// The title opens the organization profile only when the post belongs to an organization.
        /// </summary>
        private void ExtendedNavBar_TitleTapped(object sender, EventArgs e)
        {
            if (_viewModel.OrganizationModel != null)
            {
                OpenOrganizationProfile(_viewModel.OrganizationModel);
            }
        }

        /// <summary>
        /// The bar image prefers the organization profile and otherwise enlarges the author's
        /// profile picture.
        /// </summary>
        private void ExtendedNavBar_BarImageTapped(object sender, EventArgs e)
        {
            if (_viewModel.OrganizationModel != null)
            {
                OpenOrganizationProfile(_viewModel.OrganizationModel);
            }
            else
            {
                OpenProfilePicture(_viewModel.PersonBigImageUrl);
            }
        }

        /// <summary>
        /// Sends the organization through the post detail messaging center instead of navigating
        /// directly.
        /// </summary>
        private void OpenOrganizationProfile(OrganizationModel organizationModel)
        {
            PostDetailNavigationMessagingCenterManager.Instance.SendOpenOrganizationMessage(organizationModel);
        }


    }
}
