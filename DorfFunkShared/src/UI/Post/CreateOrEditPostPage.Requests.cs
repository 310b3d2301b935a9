/*
 * Validates the post editor and turns a send into a create or change request for the post being
 * written. SendPostAsync checks the text and the category, then picks a sender by page mode, by
 * whether a group is set, and by post type; after that it deletes temporary media items the user
 * discarded. Each sender reads text, images, attachments and options from the page and view model
 * when its debounced action runs, builds a client request, and queues it or calls the post
 * service. Creates then track an analytics event, and edits send an "Edited" message. All senders
 * share one debounce key; the non-group senders run through a void Debounce call with their own
 * error handling, while the group senders return a task built on SendRequestAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CarouselView.FormsPlugin.Abstractions;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.Xam.BaseUI.BaseModal;
using RENLAVO.Xam.Plugins.PlacePicker;
using DorfFunkShared.Services;
using DorfFunkShared.Util;
using FFImageLoading;
using IO.Swagger.Model;
using Microsoft.AppCenter.Analytics;
using Plugin.Media;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Plugin.Connectivity;

using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using de.bravavex.vellania.dd.SharedComponents.Service;
using SegmentedControl.FormsPlugin.Abstractions;
using RENLAVO.PlatformComponents.Service.Base.Model;
using DorfFunkShared.Services.Group.Model;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Settings;
using Nito.AsyncEx;
using Plugin.CurrentActivity;
using Microsoft.AppCenter.Crashes;
using DorfFunkShared.Shared.Service.Model;

using View = Xamarin.Forms.View;
using PostTypeEnum = IO.Swagger.Model.ClientPost.PostTypeEnum;


namespace DorfFunkShared.UI.Post
{
    public partial class CreateOrEditPostPage : BaseModalPage
    {
        /// <summary>
        /// Entry point for a send. It returns early, after an alert, on blank text or on a special
        /// post without a category; then nothing is scheduled and no temporary media is deleted.
        /// The non-group senders are not awaited, so their requests may still be pending when the
        /// media cleanup below starts. Only the two group paths are awaited before cleanup.
        /// </summary>
        private async Task SendPostAsync()
        {
            // IsNullOrWhiteSpace rejects null and text made only of spaces or line breaks, so an
            // editor holding "   " shows this alert just like an empty one.
            if (string.IsNullOrWhiteSpace(EditorView.Editor.Text))
            {
                await DisplayAlert("Fehler", "Der Text darf nicht leer sein!", "OK");
                return;
            }

            // Special posts need a category because it is turned into their custom attributes when
            // the create request is built.
            if (_viewModel.PostType == PostTypeEnum.SPECIAL_POST && _viewModel.PostOptionCategoryId == null)
            {
                await DisplayAlert("Fehler", "Die Art darf nicht leer sein!", "OK");
                return;
            }

            // Both values are read once here to choose the branch. The non-group senders read
            // _viewModel again later, when their debounced action runs, so a change made in
            // between reaches the request but not this choice.
            PostTypeEnum? postType = _viewModel.PostType;
            GroupModel? group = _viewModel.Group;
            // New posts inside a group are always created as gossip, whatever post type is
            // selected.
            if (_postPageMode == PostPageMode.NEW)
            {
                if (group == null)
                {
                    // A null PostType matches no case and falls to the default branch, which
                    // throws before any request is scheduled or message sent.
                    switch (_viewModel.PostType)
                    {
                        case PostTypeEnum.GOSSIP:
                            SendClientGossipCreateRequest();
                            break;
                        case PostTypeEnum.OFFER:
                            SendClientOfferCreateRequest();
                            break;
                        case PostTypeEnum.HAPPENING:
                            SendClientHappeningCreateRequest();
                            break;
                        case PostTypeEnum.SEEKING:
                            SendClientSeekingCreateRequest();
                            break;
                        case PostTypeEnum.SUGGESTION:
                            SendClientSuggestionCreateRequest();
                            break;
                        case PostTypeEnum.SPECIAL_POST:
                            SendClientSpecialPostCreateRequest();
                            break;
                        default:
                            // postType is the same value as _viewModel.PostType, read before the
                            // branch so the message shows the type that was switched on.
                            throw new ApplicationException("Unknown postType: " + postType.ToString());
                    }
                    // The "NewPostCreated" message is sent only for posts outside a group and only
                    // with this feature enabled; it is sent right away, before the debounced
                    // request is queued.
                    if (FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.new-post-tab"))
                    {
                        MessagingCenter.Send(this, "NewPostCreated");
                    }
                }
                else
                {
                    // Awaiting here means the media cleanup below starts only after the debounced
                    // group create has finished. If the returned task faults with anything other
                    // than the DDRequestException handled inside SendRequestAsync, the exception
                    // leaves this method and the cleanup is skipped.
                    await SendClientGossipCreateInGroupRequestAsync().ConfigureAwait(true);
                }
            }
            else
            {
                // Edits require a connection and stop here without touching discarded images,
                // whereas new posts are queued even while offline.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    await DisplayAlert("Kein Internet",
                        "Du hast leider aktuell kein Internet. Du kannst deine Beiträge nur mit Internet bearbeiten.",
                        "Alles klar!").ConfigureAwait(true);
                    return;
                }

                // Same split as for new posts: without a group the post type decides the sender,
                // and with a group the gossip path is used.
                if (group == null)
                {
                    // This switch uses the local postType, which holds the same value the create
                    // switch read from _viewModel.
                    switch (postType)
                    {
                        case PostTypeEnum.GOSSIP:
                            SendClientGossipChangeRequest();
                            break;
                        case PostTypeEnum.OFFER:
                            SendClientOfferChangeRequest();
                            break;
                        case PostTypeEnum.HAPPENING:
                            SendClientHappeningChangeRequest();
                            break;
                        case PostTypeEnum.SEEKING:
                            SendClientSeekingChangeRequest();
                            break;
                        case PostTypeEnum.SUGGESTION:
                            SendClientSuggestionChangeRequest();
                            break;
                        case PostTypeEnum.SPECIAL_POST:
                            SendClientSpecialPostChangeRequest();
                            break;
                        default:
                            throw new ApplicationException("Unknown postType: " + postType.ToString());
                    }
                }
                else
                {
                    // Group posts are always edited as gossip, matching how they are created.
                    await SendClientGossipChangeRequestAsync().ConfigureAwait(true);
                }
            }

            //Removing all images which are deleted by user
            await RemoveTemporaryMediaItemsDeletedByUserAsync().ConfigureAwait(true);
        }

        #region Rest Requests 

        /// <summary>
        /// Removes all temporary media items, which where created but never used to create a new post.
        /// </summary>
        private Task RemoveTemporaryMediaItemsDeletedByUserAsync()
        {
            // Collects one delete task per qualifying item. Each DeleteTemporaryMediaItemAsync
            // call starts inside the loop, so the deletes run together and are not performed one
            // after another.
            var removeRequestTasks = new List<Task>();

            // Only ids carrying the media-item temporary prefix are deleted; items without it were
            // never temporary uploads and must not be removed here.
            foreach (var item in _temporaryMediaItemsToBeDeleted)
            {
                //only delete images not uploaded with post.
                if (item.Id.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.MediaItem)))
                {
                    // Maps the temporary id back to its real media item id. A null result means no
                    // real id is known for it, and the item is skipped below.
                    var realMediaItemId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(item.Id);
                    // An id with no known real id, or no connection, is skipped silently; the item
                    // is then never cleaned up by this pass.
                    if (realMediaItemId != null && CrossConnectivity.Current.IsConnected)
                    {
                        // Connectivity is checked for each item, so if the connection drops
                        // partway through the loop, the remaining items are skipped while deletes
                        // already started keep running.
                        removeRequestTasks.Add(MediaService.Instance.DeleteTemporaryMediaItemAsync(realMediaItemId));
                    }
                }
            }

            // With an empty list this completes at once, so SendPostAsync always reaches its end
            // even when nothing was discarded.
            return Task.WhenAll(removeRequestTasks);
        }

        /// <summary>
        /// Unlike the fire-and-forget senders, the returned task lets callers await the debounced
        /// action; exceptions from the action surface through this task.
        /// </summary>
        private Task SendRequestAsync(Func<Task> action)
        {
            // The null check runs before anything is debounced, so a null action throws straight
            // to the caller rather than through the returned task.
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            // All senders share the key "CreateOrEditPostRequest", so repeated taps within three
            // seconds collapse into a single request whichever post type is sent.
            return Debouncer.DebounceAsync("CreateOrEditPostRequest", async delegate
            {
                // The try block covers the main-thread dispatch, the popup removal and the action.
                // A DDRequestException from any of them lands in the catch below.
                try
                {
                    // The button is disabled and the loading indicator shown before anything is
                    // awaited, so a second tap cannot start a duplicate request.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SetTitleBarButtonState(false, sendButtonIsEnable);
                        ShowLoadingIndicator();
                    });
                    // Closes any open popup before the request runs, so the request never starts while
                    // a popup is still shown on top of the page.
                    await SafeRemovePopupPageAsync(nameof(SendRequestAsync)).ConfigureAwait(true);
                    // Only DDRequestException is caught here. Any other exception thrown by the action
                    // passes through, and the send button stays disabled.
                    await action().ConfigureAwait(true);
                }
                catch (DDRequestException ex)
                {
                    // On a request failure the error is shown and the send button is enabled again, so
                    // the user can retry. This runs on the main thread because the await above may
                    // resume elsewhere.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // HandleError receives the error object carried by the exception, not the
                        // exception itself.
                        HandleError(ex.Error);
                        SetTitleBarButtonState(true, sendButtonIsEnable);
                    });
                }
            }, TimeSpan.FromSeconds(3));
        }

        /// <summary>
        /// Tracks "Post Created" only after createRequestAction finished without throwing, and
        /// includes the group id, which the non-group senders leave out.
        /// </summary>
        private Task SendCreateRequestAsync(Func<Task> createRequestAction)
        {
            // Like SendRequestAsync, a null argument throws synchronously here and is not reported
            // through the task.
            if (createRequestAction == null)
            {
                throw new ArgumentNullException(nameof(createRequestAction));
            }

            // The create action and the tracking run in one debounced delegate. A
            // DDRequestException from the create is caught by SendRequestAsync before TrackEvent
            // runs, so a failed create records no event.
            return SendRequestAsync(async () =>
            {
                await createRequestAction();

                // The values are read after the create finished, so they reflect the view model
                // and the image list at that time. With no group, Group?.Id?.ToString() yields
                // null for the "Group" key. With three images, ImageCount is "3".
                var parameters = new Dictionary<string, string>()
                {
                    {"PostType", _viewModel.PostType?.ToString() },
                    {"Group", _viewModel.Group?.Id?.ToString() },
                    {"ImageCount", _images.Count.ToString()},
                    {"GeoArea", PlatformComponentsSettings.HomeGeoAreaId},
                    {"HiddenForOtherAreas", _viewModel.PostOptionHomeAreaSwitchValue.ToString()},
                };
                // The event name matches the one the non-group senders use, so all creates are
                // counted under "Post Created" and told apart by these parameters.
                Analytics.TrackEvent("Post Created", parameters);
            });
        }

        /// <summary>
        /// Sends "Edited" only after the change request has been queued successfully.
        /// </summary>
        private Task SendChangeRequestAsync(Func<Task> changeRequestAction)
        {
            // A null change action throws synchronously, before any debounce takes place.
            if (changeRequestAction == null)
            {
                throw new ArgumentNullException(nameof(changeRequestAction));
            }

            // The change action and the "Edited" message share one debounced delegate, so the
            // message depends on the action finishing without throwing.
            return SendRequestAsync(async () =>
            {
                await changeRequestAction();

                // Sent from this page after the change request has been handed over, so listeners
                // hear of the edit before the request itself is processed.
                MessagingCenter.Send(this, "Edited");
            });
        }

        #region SendClientGossipCreateInGroupRequestAsync

        /// <summary>
        /// Reads the group when the debounced action runs, not when the send is triggered, so the
        /// group in effect at that moment is used.
        /// </summary>
        private Task SendClientGossipCreateInGroupRequestAsync()
        {
            // The lambda is only invoked inside the debounced action, so nothing here runs when
            // this method returns its task.
            return SendCreateRequestAsync(() =>
            {
                var group = _viewModel.Group;
                return PostService.Instance.CreateGossipInGroupAsync(group.Id, EditorView.Editor.Text, GetImagesForCreateRequest(), GetAttachmentsForCreateRequest(), _viewModel.PostOptionHomeAreaSwitchValue);
            });
        }

        #endregion SendClientGossipCreateInGroupRequestAsync

        #region SendClientGossipCreateRequest

        /// <summary>
        /// Builds a gossip create request from the editor text, the temporary image and attachment
        /// ids and the home-area option, then queues it and tracks "Post Created". Unlike
        /// SendCreateRequestAsync, this event has no Group parameter. The tracking follows the
        /// queue call in the same try block, so a DDRequestException from queueing skips it.
        /// </summary>
        private void SendClientGossipCreateRequest()
        {
            // Debounce returns at once; the queueing, analytics and error handling below run
            // later, so SendPostAsync cannot observe their outcome or exceptions.
            Debouncer.Debounce("CreateOrEditPostRequest", async () =>
            {
                try
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Disables the send button before the popup is removed and the request
                        // queued, so a second tap cannot start another send while this one is in
                        // progress.
                        SetTitleBarButtonState(true, false);
                    });
                    // Passes this method's name as the string argument, as SendRequestAsync does
                    // with nameof.
                    await SafeRemovePopupPageAsync("SendClientGossipCreateRequest");

                    // Text is read when the debounced action runs. SendPostAsync only checked that
                    // it was non-blank at the moment of the tap.
                    ClientGossipCreateRequest request = new ClientGossipCreateRequest()
                    {
                        Text = EditorView.Editor.Text,
                        TemporaryMediaItemIds = GetImagesForCreateRequest(),
                        TemporaryDocumentItemIds = GetAttachmentsForCreateRequest(),
                        HiddenForOtherHomeAreas = _viewModel.PostOptionHomeAreaSwitchValue,
                    };

                    // ForceQueueEventAsync hands the request to the event queue; the post is
                    // created when the queue sends it, which is why creation can be tracked
                    // independently of this page.
                    await EventQueue.Instance.ForceQueueEventAsync(request);

                    var parameters = new Dictionary<string, string>()
                    {
                        {"PostType", _viewModel.PostType?.ToString() },
                        {"ImageCount", _images.Count.ToString()},
                        {"GeoArea", PlatformComponentsSettings.HomeGeoAreaId},
                        {"HiddenForOtherAreas", _viewModel.PostOptionHomeAreaSwitchValue.ToString()},
                    };
                    // Tracking runs only when ForceQueueEventAsync returned without throwing.
                    Analytics.TrackEvent("Post Created", parameters);
                }
                catch (DDRequestException ddException)
                {
                    // The catch dispatches to the main thread because the await above is not
                    // configured and the UI calls must run on the main thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        HandleError(ddException.Error);
                        SetTitleBarButtonState(true, sendButtonIsEnable);
                    });
                }
            }, TimeSpan.FromSeconds(3));
        }

        #endregion SendClientGossipCreateRequest

        #region SendClientOfferCreateRequest

        /// <summary>
        /// Same flow as the gossip create, but it queues a ClientOfferCreateRequest. The fields
        /// sent and the analytics parameters are identical.
        /// </summary>
        private void SendClientOfferCreateRequest()
        {
            Debouncer.Debounce("CreateOrEditPostRequest", async () =>
            {
                try
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SetTitleBarButtonState(true, false);
                    });
                    await SafeRemovePopupPageAsync("SendClientOfferCreateRequest");

                    // Offers carry no category or location, only text, temporary ids and the
                    // home-area option.
                    ClientOfferCreateRequest request = new ClientOfferCreateRequest()
                    {
                        Text = EditorView.Editor.Text,
                        TemporaryMediaItemIds = GetImagesForCreateRequest(),
                        TemporaryDocumentItemIds = GetAttachmentsForCreateRequest(),
                        HiddenForOtherHomeAreas = _viewModel.PostOptionHomeAreaSwitchValue,
                    };

                    await EventQueue.Instance.ForceQueueEventAsync(request);

                    var parameters = new Dictionary<string, string>()
                    {
                        {"PostType", _viewModel.PostType?.ToString() },
                        {"ImageCount", _images.Count.ToString()},
                        {"GeoArea", PlatformComponentsSettings.HomeGeoAreaId},
                        {"HiddenForOtherAreas", _viewModel.PostOptionHomeAreaSwitchValue.ToString()},
                    };
                    // Tracked under the same event name as every other create. The PostType
                    // parameter separates offers from other post types.
                    Analytics.TrackEvent("Post Created", parameters);
                }
                catch (DDRequestException ddException)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        HandleError(ddException.Error);
                        SetTitleBarButtonState(true, sendButtonIsEnable);
                    });
                }
            }, TimeSpan.FromSeconds(3));
        }

        #endregion SendClientOfferCreateRequest

        #region SendClientSeekingCreateRequest

        /// <summary>
        /// Same flow as the gossip create, but it builds a ClientSeekingCreateRequest with the same
        /// fields.
        /// </summary>
        private void SendClientSeekingCreateRequest()
        {
            Debouncer.Debounce("CreateOrEditPostRequest", async () =>
            {
                try
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SetTitleBarButtonState(true, false);
                    });
                    await SafeRemovePopupPageAsync("SendClientSeekingCreateRequest");

                    ClientSeekingCreateRequest request = new ClientSeekingCreateRequest
                    {
                        Text = EditorView.Editor.Text,
                        TemporaryMediaItemIds = GetImagesForCreateRequest(),
                        TemporaryDocumentItemIds = GetAttachmentsForCreateRequest(),
                        HiddenForOtherHomeAreas = _viewModel.PostOptionHomeAreaSwitchValue,
                    };

                    // Queue failures of type DDRequestException go to the catch below. Other
                    // exceptions escape the debounced delegate unhandled here.
                    await EventQueue.Instance.ForceQueueEventAsync(request);

                    var parameters = new Dictionary<string, string>()
                    {
                        {"PostType", _viewModel.PostType?.ToString() },
                        {"ImageCount", _images.Count.ToString()},
                        {"GeoArea", PlatformComponentsSettings.HomeGeoAreaId},
                        {"HiddenForOtherAreas", _viewModel.PostOptionHomeAreaSwitchValue.ToString()},
                    };
                    Analytics.TrackEvent("Post Created", parameters);
                }
                catch (DDRequestException ddException)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        HandleError(ddException.Error);
                        SetTitleBarButtonState(true, sendButtonIsEnable);
                    });
                }
            }, TimeSpan.FromSeconds(3));
        }

        #endregion SendClientSeekingCreateRequest

        #region SendClientSuggestionCreateRequest

        /// <summary>
        /// Same flow as the other creates, plus the suggestion category and an optional location
        /// taken from the position the user picked.
        /// </summary>
        private void SendClientSuggestionCreateRequest()
        {
            Debouncer.Debounce("CreateOrEditPostRequest", async () =>
            {
                try
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SetTitleBarButtonState(true, false);
                    });
                    await SafeRemovePopupPageAsync("SendClientSuggestionCreateRequest");
                    // Without a selected position the suggestion carries no location at all rather
                    // than an empty one.
                    ClientLocationDefinition locationDefinition = null;
                    // Example: a selected position with latitude 52.5 and longitude 13.4 gives a
                    // GPSLocation built from those two values, along with the stored address text.
                    if (selectedPosition.HasValue)
                    {
                        locationDefinition = new ClientLocationDefinition();
                        locationDefinition.GpsLocation = new GPSLocation(selectedPosition.Value.Latitude,
                            selectedPosition.Value.Longitude);
                        // The same address text fills both the location string and the location
                        // name.
                        locationDefinition.LocationString = selectedPositionAddressString;
                        locationDefinition.LocationName = selectedPositionAddressString;
                    }

                    // SuggestionCategoryId may be null. SendPostAsync requires a category only for
                    // special posts, not for suggestions.
                    ClientSuggestionCreateRequest request = new ClientSuggestionCreateRequest
                    {
                        Text = EditorView.Editor.Text,
                        TemporaryMediaItemIds = GetImagesForCreateRequest(),
                        TemporaryDocumentItemIds = GetAttachmentsForCreateRequest(),
                        SuggestionCategoryId = _viewModel.PostOptionCategoryId,
                        LocationDefinition = locationDefinition,
                        HiddenForOtherHomeAreas = _viewModel.PostOptionHomeAreaSwitchValue,
                    };

                    // The location is part of the queued request, so a position changed after this
                    // point does not alter it.
                    await EventQueue.Instance.ForceQueueEventAsync(request);

                    var parameters = new Dictionary<string, string>()
                    {
                        {"PostType", _viewModel.PostType?.ToString() },
                        {"ImageCount", _images.Count.ToString()},
                        {"GeoArea", PlatformComponentsSettings.HomeGeoAreaId},
                        {"HiddenForOtherAreas", _viewModel.PostOptionHomeAreaSwitchValue.ToString()},
                    };
                    Analytics.TrackEvent("Post Created", parameters);
                }
                catch (DDRequestException ddException)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        HandleError(ddException.Error);
                        SetTitleBarButtonState(true, sendButtonIsEnable);
                    });
                }
            }, TimeSpan.FromSeconds(3));
        }

        #endregion SendClientSuggestionCreateRequest

        #region SendClientSpecialPostCreateRequest
        /// <summary>
        /// Same flow as the other creates, but the category id becomes custom attributes instead of
        /// being sent as a category.
        /// </summary>
        private void SendClientSpecialPostCreateRequest()
        {
            Debouncer.Debounce("CreateOrEditPostRequest", async () =>
            {
                try
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SetTitleBarButtonState(true, false);
                    });
                    await SafeRemovePopupPageAsync("SendClientSpecialPostCreateRequest");

                    // SendPostAsync rejects a special post whose category id is null before this
                    // sender is scheduled, so GetDorfHelferAttributesFromString receives the id
                    // checked at tap time. The value is read again here, when the debounced action
                    // runs.
                    ClientSpecialPostCreateRequest request = new ClientSpecialPostCreateRequest
                    {
                        Text = EditorView.Editor.Text,
                        TemporaryMediaItemIds = GetImagesForCreateRequest(),
                        TemporaryDocumentItemIds = GetAttachmentsForCreateRequest(),
                        CustomAttributes = SpecialPostHelper.GetDorfHelferAttributesFromString(_viewModel.PostOptionCategoryId),
                        HiddenForOtherHomeAreas = _viewModel.PostOptionHomeAreaSwitchValue,
                    };

                    // The request is only queued here, so the category-derived attributes are
                    // fixed from this point on.
                    await EventQueue.Instance.ForceQueueEventAsync(request);

                    var parameters = new Dictionary<string, string>()
                    {
                        {"PostType", _viewModel.PostType?.ToString() },
                        {"ImageCount", _images.Count.ToString()},
                        {"GeoArea", PlatformComponentsSettings.HomeGeoAreaId},
                        {"HiddenForOtherAreas", _viewModel.PostOptionHomeAreaSwitchValue.ToString()},
                    };
                    Analytics.TrackEvent("Post Created", parameters);
                }
                catch (DDRequestException ddException)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        HandleError(ddException.Error);
                        SetTitleBarButtonState(true, sendButtonIsEnable);
                    });
                }
            }, TimeSpan.FromSeconds(3));
        }
        #endregion SendClientSpecialPostCreateRequest

        #region SendClientGossipChangeRequestAsync

        /// <summary>
        /// Group edits take this path. The request matches the one built by
        /// SendClientGossipChangeRequest, but errors, button state and the "Edited" message are
        /// handled by SendChangeRequestAsync and SendRequestAsync.
        /// </summary>
        private Task SendClientGossipChangeRequestAsync()
        {
            return SendChangeRequestAsync(async () =>
            {
                // PostId comes from FeedItem, the post being edited. Change requests send image
                // and attachment placeholders rather than temporary ids and carry no home-area
                // option.
                ClientGossipChangeRequest request = new ClientGossipChangeRequest
                {
                    Text = EditorView.Editor.Text,
                    PostId = FeedItem.PostId,
                    MediaItemPlaceHolders = GetImagesForChangeRequest(),
                    DocumentItemPlaceHolders = GetAttachmentsForChangeRequest()
                };

                await EventQueue.Instance.ForceQueueEventAsync(request);
            });
        }

        #endregion SendClientGossipChangeRequestAsync

        #region SendClientGossipChangeRequest

        /// <summary>
        /// Gossip edit outside a group. It builds the same request as
        /// SendClientGossipChangeRequestAsync, but runs through a void Debounce call, so
        /// SendPostAsync continues without waiting for it.
        /// </summary>
        private void SendClientGossipChangeRequest()
        {
            Debouncer.Debounce("CreateOrEditPostRequest", async () =>
            {
                try
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SetTitleBarButtonState(true, false);
                    });
                    await SafeRemovePopupPageAsync("SendClientGossipChangeRequest");

                    // GetImagesForChangeRequest and GetAttachmentsForChangeRequest run when the
                    // debounced action fires, so images removed or added before then are included.
                    ClientGossipChangeRequest request = new ClientGossipChangeRequest
                    {
                        Text = EditorView.Editor.Text,
                        PostId = FeedItem.PostId,
                        MediaItemPlaceHolders = GetImagesForChangeRequest(),
                        DocumentItemPlaceHolders = GetAttachmentsForChangeRequest()
                    };

                    await EventQueue.Instance.ForceQueueEventAsync(request);
                    // Sent only after queueing succeeded; a DDRequestException skips it so
                    // listeners do not refresh for a failed edit.
                    MessagingCenter.Send(this, "Edited");
                }
                catch (DDRequestException ddException)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        HandleError(ddException.Error);
                        SetTitleBarButtonState(true, sendButtonIsEnable);
                    });
                }
            }, TimeSpan.FromSeconds(3));
        }

        #endregion SendClientGossipChangeRequest

        #region SendClientSuggestionChangeRequest

        /// <summary>
        /// Edit counterpart of the suggestion create. It sends the category and location with the
        /// placeholders and tells the server whether to drop the custom address.
        /// </summary>
        private void SendClientSuggestionChangeRequest()
        {
            Debouncer.Debounce("CreateOrEditPostRequest", async () =>
            {
                try
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SetTitleBarButtonState(true, false);
                    });
                    await SafeRemovePopupPageAsync("SendClientSuggestionChangeRequest");
                    // The location is built exactly as in the suggestion create, from
                    // selectedPosition and the same address text for both string fields.
                    ClientLocationDefinition locationDefinition = null;
                    if (selectedPosition.HasValue)
                    {
                        locationDefinition = new ClientLocationDefinition();
                        locationDefinition.GpsLocation = new GPSLocation(selectedPosition.Value.Latitude,
                            selectedPosition.Value.Longitude);
                        locationDefinition.LocationString = selectedPositionAddressString;
                        locationDefinition.LocationName = selectedPositionAddressString;
                    }

                    // RemoveCustomAddress is true exactly when no position is selected. Clearing
                    // the chosen place sends a null CustomLocationDefinition with
                    // RemoveCustomAddress true, while a selected position sends the new location
                    // with false.
                    ClientSuggestionChangeRequest request = new ClientSuggestionChangeRequest
                    {
                        Text = EditorView.Editor.Text,
                        PostId = FeedItem.PostId,
                        MediaItemPlaceHolders = GetImagesForChangeRequest(),
                        DocumentItemPlaceHolders = GetAttachmentsForChangeRequest(),
                        SuggestionCategoryId = _viewModel.PostOptionCategoryId,
                        CustomLocationDefinition = locationDefinition,
                        RemoveCustomAddress = locationDefinition == null,
                    };

                    await EventQueue.Instance.ForceQueueEventAsync(request);
                    // Sent only if queueing did not throw. A DDRequestException goes to the catch
                    // and leaves listeners untouched.
                    MessagingCenter.Send(this, "Edited");
                }
                catch (DDRequestException ddException)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        HandleError(ddException.Error);
                        SetTitleBarButtonState(true, sendButtonIsEnable);
                    });
                }
            }, TimeSpan.FromSeconds(3));
        }

        #endregion SendClientSuggestionChangeRequest

        #region SendClientSeekingChangeRequest

        /// <summary>
        /// Same as the gossip edit, but it queues a ClientSeekingChangeRequest. Seeking edits carry
        /// no category or location.
        /// </summary>
        private void SendClientSeekingChangeRequest()
        {
            Debouncer.Debounce("CreateOrEditPostRequest", async () =>
            {
                try
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SetTitleBarButtonState(true, false);
                    });
                    await SafeRemovePopupPageAsync("SendClientSeekingChangeRequest");

                    ClientSeekingChangeRequest request = new ClientSeekingChangeRequest
                    {
                        Text = EditorView.Editor.Text,
                        PostId = FeedItem.PostId,
                        MediaItemPlaceHolders = GetImagesForChangeRequest(),
                        DocumentItemPlaceHolders = GetAttachmentsForChangeRequest()
                    };

                    // The request uses FeedItem.PostId, so the post being edited must be set on
                    // the page before an edit is sent.
                    await EventQueue.Instance.ForceQueueEventAsync(request);
                    MessagingCenter.Send(this, "Edited");
                }
                catch (DDRequestException ddException)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        HandleError(ddException.Error);
                        SetTitleBarButtonState(true, sendButtonIsEnable);
                    });
                }
            }, TimeSpan.FromSeconds(3));
        }

        #endregion SendClientSeekingChangeRequest

        #endregion Rest Request
    }
}
