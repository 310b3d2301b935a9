/*
 * Handles the user actions of a post detail page: toggling event participation, opening image
 * galleries, action sheets for own and foreign posts and comments, deleting, editing, blocking and
 * unblocking, and composing, sending and editing comments. Changes to the server go out as request
 * events through EventQueue. A "Updated" message is sent through MessagingCenter after a comment
 * is created or a person is blocked or unblocked. The comment composer keeps its state in shared
 * fields: the editing and replying flags, _editingCommentID, _editingComment, _images and the
 * attachment collections. EditComment and the reply flow set these fields,
 * SendCommentButton_Pressed reads them to pick a create, reply or change request, and
 * ClearCommentElements resets them all after sending or cancelling.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedUI.Util.Media;
using RENLAVO.PlatformComponents.Authentication;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.Person;
using RENLAVO.PlatformComponents.Settings;
using RENLAVO.Xam.BaseUI;
using RENLAVO.Xam.BaseUI.CustomContentPages;
using RENLAVO.Xam.BaseUI.Extension;
using DorfFunkShared.Services;
using DorfFunkShared.Shared.Service;
using DorfFunkShared.Shared.UI;
using DorfFunkShared.Shared.UI.Post;
using DorfFunkShared.Shared.UI.Post.Attachment;
using DorfFunkShared.UI.PagedFeedView;
using DorfFunkShared.UI.Post;
using DorfFunkShared.UI.PostComment;
using Microsoft.AppCenter.Analytics;
using IO.Swagger.Model;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Permissions = Xamarin.Essentials.Permissions;

namespace DorfFunkShared.UI.Gossip
{
    public sealed partial class PostDetailPage : KeyboardAwareContentPage
    {
        /// <summary>
        /// Toggles participation in a happening. The current IsParticipated flag decides whether a
        /// revoke or a confirm request is queued for PostId. This method doesn't change
        /// IsParticipated itself.
        /// </summary>
        private void ParticipateButton_Clicked(object sender, EventArgs e)
        {
            Logger.Debug("Participate button clicked");

            // The work runs through the debouncer under one fixed key, so a burst of taps is
            // handled together as one debounced action.
            Debouncer.Debounce("ParticipateButtonClicked", Action, DebounceMiddle);

            // This is an async void local function, so only DDRequestException is caught and
            // passed to HandleError. Other exceptions are not handled here.
            async void Action()
            {
                try
                {
                    if (_viewModel.IsParticipated)
                    {
                        var revokeRequest = new ClientHappeningParticipationRevokeRequest
                        {
                            HappeningId = PostId
                        };
                        await EventQueue.Instance.ForceQueueEventAsync(revokeRequest);
                    }
                    else
                    {
                        var confirmRequest = new ClientHappeningParticipationConfirmRequest
                        {
                            HappeningId = PostId
                        };
                        await EventQueue.Instance.ForceQueueEventAsync(confirmRequest);
                    }
                }
                catch (DDRequestException ex)
                {
                    HandleError(ex.Error);
                }
            }
        }
        
        /// <summary>
        /// Taps are ignored while the comment editor has focus. Otherwise the gallery popup opens
        /// at the carousel's current Position.
        /// </summary>
        private void OnGalleryViewImageTapped(object sender, GalleryImageTappedEventArgs e)
        {
            if (Editor.IsFocused)
            {
                return;
            }

            // The post is read fresh from PostService rather than from the view model. If it isn't
            // available (null), no gallery opens.
            ClientPost postFromID = PostService.Instance.GetClientPost(PostId);
            
            if (postFromID != null)
            {
                // Each media item of the post becomes a zoomable gallery image at Large size. The
                // list keeps the post's image order, so GalleryView.Position indexes into it
                // directly.
                _galleryPage = new GalleryPopupPage(postFromID.ImagesList.Select(mi => new GalleryImage
                {
                    ImageSource = MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(mi, MediaItemSize.Large, true),
                    PlaceholderSource = "placeholder_inverted",
                    ErrorPlaceholderSource = "placeholder_error_inverted",
                    IsZoomable = true,
                }).ToList(), GalleryView.Position);

                AutocloseOnNavigationExtension.EnableAutocloseOnNavigation(_galleryPage, true, true);
                _galleryPage.OpenGalleryPopupPage();
            }
        }

        /// <summary>
        /// Chooses between the own and the foreign action sheet by comparing the logged-in person's
        /// id with the creator's id. If the post or its creator is null, the argument is null and
        /// the foreign-post branch runs.
        /// </summary>
        private async void More_Tapped(object sender, EventArgs e)
        {
            var post = PostService.Instance.GetClientPost(PostId);
            
            if (PlatformComponentsSettings.PersonId.Equals(post?.Creator?.Id))
            {
                await ShowOwnPostActionsAsync(post);
            }
            else
            {
                await ShowForeignPostActionsAsync(post);
            }
        }

        /// <summary>
        /// Chooses the comment action sheet by comparing the comment's AuthorId with the logged-in
        /// person id. This is async void, so any exception is logged here instead of escaping the
        /// event handler.
        /// </summary>
        private async void commentMore_Tapped(PostCommentViewModel editingComment)
        {
            try
            {
                if (!editingComment.AuthorId.Equals(PlatformComponentsSettings.PersonId))
                {
                    await ShowForeignCommentActionsAsync(editingComment);
                    return;
                }

                await ShowOwnCommentActionsAsync(editingComment);
            }
            catch (Exception ex)
            {
                Logger.Error("More comment actions failed", ex);
            }
        }
        
        /// <summary>
        ///     Removes this page in a safe way and without exceptions. Useful from a background
        ///     thread that should remove this from the UI.
        /// </summary>
        private void SafeRemovePage([CallerMemberName] string callerName = "")
        {
            // Marshals the pop onto the main thread so it can be called from Task.Run. A failed
            // pop is only logged, tagged with the caller's name through CallerMemberName.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await Navigation.PopAsync();
                }
                catch (Exception e)
                {
                    Logger.Warn($"[{callerName}] Exception while poping page: {e.Message}", e);
                }
            });
        }
        
        /// <summary>
        /// Builds the sheet for the user's own post. Edit is offered only when the post has a
        /// permanent id and either belongs to no group or the group is joined. Feedback is offered
        /// only when FeedbackEnabled is set. Delete is always appended as the last button.
        /// </summary>
        private async Task ShowOwnPostActionsAsync(ClientPost post)
        {
            bool isSynchronized = !TemporaryIdManager.Instance.IsTemporaryId(PostId) && 
                      (_viewModel.Group == null || _viewModel.IsGroupJoined);
            List<string> actions = new List<string>();
            if (isSynchronized)
            {
                actions.Add(EditText);
            }

            if (FeedbackEnabled)
            {
               actions.Add(FeedbackText);
            }

            // The returned string is the label of the chosen button, so the switch matches it
            // against the same text constants that built the sheet.
            string userAnswer = await DisplayActionsAsync("Dein Funk", CancelText, DeleteText,
                actions.ToArray());

            switch (userAnswer)
            {
                case DeleteText:
                    Debouncer.Debounce("DeleteButton", async () => await DeletePostAsync(), DebounceMiddle);
                    break;
                case EditText:
                    Debouncer.Debounce("EditButton", async () => await EditPostAsync(post), DebounceMiddle);
                    break;
                case FeedbackText:
                   // FeedbackEnabled is checked again before the screenshot question is shown.
                   if (FeedbackEnabled)
                   {
                      bool isAddScreenshot =
                          await DisplayAlert("", "Willst du einen aktuellen Screenshot zu deinem Feedback hinzufügen?",
                              "Ja",
                              "Nein");
                      var feedbackService = DependencyService.Get<IFeedbackService>();
                      // The feedback subject is made from the page's type name, and the screenshot
                      // choice is passed through.
                      feedbackService.RequestPushfeedback("Feedback for " + typeof(PostDetailPage), FeedbackText,
                          isAddScreenshot);
                   }

                   break;
                case CancelText:
                    // Cancelling the sheet also clears the reply flag.
                    _isReplyingComment = false;
                    break;
            }
        }

        /// <summary>
        /// Suggestions are withdrawn rather than deleted: after confirmation a popup asks for a
        /// withdraw reason. All other post types are deleted for good after confirmation.
        /// </summary>
        private async Task DeletePostAsync()
        {
            if (_viewModel.ItemType == ClientPost.PostTypeEnum.SUGGESTION)
            {
                _isDeletingPost = true;
                if (await DisplayAlert("Funk entfernen?",
                    "Dein Funk wird für andere Funker*innen entfernt. Zur weiteren Bearbeitung kann deine Gemeinde den Funk weiterhin einsehen.",
                    RemoveText, CancelText))
                {
                    // The reason popup is pushed on the main thread and receives the PostId to
                    // withdraw.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Show SuggestionWithdrawReasonPage
                        await Navigation.PushPopupAsync(new SuggestionWithdrawReasonPage(PostId));
                    });
                }
            }
            else
            {
                if (await DisplayAlert("Funk löschen?",
                                       "Dein Funk und alle Antworten werden unwiderruflich gelöscht.", DeleteText,
                                       CancelText))
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // A transparent layout covers the content from grid row 1 across two rows.
                        // It swallows taps while the delete request is in flight.
                        _inputBlocker = new StackLayout
                        {
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            BackgroundColor = Color.Transparent
                        };
                        ContentGrid.Children.Add(_inputBlocker, 0, 1);
                        Grid.SetRowSpan(_inputBlocker, 2);

                        _isDeletingPost = true;
                        // The request runs off the main thread. SafeRemovePage and the error path
                        // both marshal their UI work back to it.
                        await Task.Run(async () =>
                        {
                            try
                            {
                                // doing it before or after the request may be important, this way, the editor is not visible for a short time while waiting for the request
                                SafeRemovePage();
                                var deleteRequest = new ClientPostDeleteRequest
                                {
                                    PostId = PostId
                                };
                                // This uses QueueEventAsync, unlike the comment and participation
                                // requests, which use ForceQueueEventAsync.
                                await EventQueue.Instance.QueueEventAsync(deleteRequest);
                            }
                            catch (DDRequestException ex)
                            {
                                // This catch runs inside Task.Run, so the blocker is removed on
                                // the main thread.
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    // The blocker is removed only when the request fails. On
                                    // success the page has already been popped.
                                    ContentGrid.Children.Remove(_inputBlocker);
                                    HandleError(ex.Error);
                                });
                            }
                        });
                    });
                }
            }
        }

        /// <summary>
        /// Opens the edit popup with the post and the current group. When the popup disappears,
        /// whether saved or not, RefreshDetailView reloads the post from PostService.
        /// </summary>
        private async Task EditPostAsync(ClientPost post)
        {
            var editPostPage = new CreateOrEditPostPage(new FeedItemViewModel(post, _viewModel.Group));
            editPostPage.Disappearing += (s, ev) => { RefreshDetailView(); };
            await Navigation.PushPopupAsync(editPostPage);
        }

        /// <summary>
        /// A null person returns quietly. After confirmation the steps run in order on a background
        /// thread: block, refetch the post and its comments, update the affected posts, then send
        /// "Updated". A DDRequestException from any step reaches the catch through the awaited
        /// task.
        /// </summary>
        private async Task BlockPersonAsync(ClientPersonReference person)
        {
            if (person == null)
            {
                return;
            }

            try
            {
                if (await DisplayAlert($"{person.FullName} blockieren?",
                    "Öffentliche & private Funks von dieser Person werden bei dir nicht mehr erscheinen.", "Blockieren",
                    CancelText))
                {
                    // The id is copied into a local before the background task starts, so the
                    // lambda doesn't hold on to the person reference.
                    string personId = person.Id;
                    await Task.Run(async () =>
                    {
                        //Block person
                        await PersonService.Instance.BlockPersonAsync(personId);
                        
                        //Update both models to recieve the current information about isAuthor/AreContactsenabled etc.
                        await PostService.Instance.FetchClientPostAsync(PostId);
                        await CommentService.Instance.FetchCommentsForPostAsync(PostId);

                        //Reload/ Hide Post and Comments of blockable view -> before the ViewModel is updated due to race condition
                        await PostService.Instance.UpdatePostsOfBlockedPersonAsync(personId, true);
                        
                        //update UI
                        MessagingCenter.Send(this, "Updated");
                    });
                }
            }
            catch (DDRequestException e)
            {
                Logger.Error("BlockPerson failed: " + e.Message, e);
                HandleError(e.Error);
            }
        }
        
        /// <summary>
        /// Mirrors BlockPersonAsync with the unblock call and passes false to
        /// UpdatePostsOfBlockedPersonAsync. The refetch and update order is the same.
        /// </summary>
        private async Task UnblockPersonAsync(ClientPersonReference person)
        {
            if (person == null)
            {
                return;
            }

            try
            {
                if (await DisplayAlert($"{person.FullName} nicht mehr blockieren?",
                    "Öffentliche & private Funks von dieser Person werden bei dir wieder erscheinen.",
                    OkText, CancelText))
                {
                    string personId = person.Id;
                    await Task.Run(async () =>
                    {
                        //unblock person
                        await PersonService.Instance.UnblockPersonAsync(personId);
                        
                        //Update both models to recieve the current information about isAuthor/AreContactsenabled etc.
                        await PostService.Instance.FetchClientPostAsync(PostId);
                        await CommentService.Instance.FetchCommentsForPostAsync(PostId);
                        
                        //Reload/ Show Post and Comments of blockable view -> before the ViewModel is updated due to race condition
                        await PostService.Instance.UpdatePostsOfBlockedPersonAsync(personId, false);
                        
                        //update UI
                        MessagingCenter.Send(this, "Updated");
                    });
                }
            }
            catch (DDRequestException e)
            {
                Logger.Error("UnblockPerson failed: " + e.Message, e);
                HandleError(e.Error);
            }
        }

        /// <summary>
        /// Does nothing while PostId is null. Otherwise it reloads the post into the view model and
        /// redraws the tags. For happenings with both participation flags set, it also rebuilds or
        /// empties the participant list.
        /// </summary>
        private void RefreshDetailView()
        {
            if (PostId != null)
            {
                var post = PostService.Instance.GetClientPost(PostId);
                _viewModel.UpdateViewModel(post);
                FillTagGrid();
                if (_viewModel.ItemType.Equals(ClientPost.PostTypeEnum.HAPPENING) && _viewModel.HappeningParticipationEnabled && _viewModel.HappeningParticipationListEnabled)
                {
                    if (_viewModel.ParticipantCount > 0)
                    {
                        SetHappeningParticipantsList();
                    }
                    else
                    {
                        // With zero participants the grid is emptied, including its columns, and
                        // the pictures row is marked as having no space. This runs on the main
                        // thread because the method may be called off it.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            ParticipantsListGrid.Children.Clear();
                            ParticipantsListGrid.ColumnDefinitions.Clear();
                            _viewModel.IsThereEnoughSpaceForParticipantPictures = false;
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Lays the tags out in two columns, with tag i at column i % 2 and row i / 2. For example,
        /// five tags go to (0,0), (1,0), (0,1), (1,1) and (0,2).
        /// </summary>
        private void FillTagGrid()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                TagGrid.Children.Clear();
                for (int i = 0; i < _viewModel.Tags.Count; i++)
                {
                    TagGrid.Children.Add(new TagViewCell(_viewModel.Tags[i]), i % 2,  i / 2);
                }
            });
        }

        private void OnEditorTextChanged(object sender, TextChangedEventArgs e)
        {
            string newValue = e.NewTextValue;
            // Whitespace-only text still enables the button, so the send handler checks for blank
            // text again after trimming.
            SendMsgButton.IsEnabled = !string.IsNullOrEmpty(newValue);
        }

        private void CancelEditingButton_Pressed(object sender, EventArgs e)
        {
            // Both cancel buttons reset the composer the same way, but each uses its own debounce
            // key.
            Debouncer.Debounce("CancelEditingButtonDebounce", async () => { ClearCommentElements(); }, DebounceLong);
        }
        
        private void CancelAnswerButton_Pressed(object sender, EventArgs e)
        {
            Debouncer.Debounce("CancelAnswerButtonDebounce", async () => { ClearCommentElements(); }, DebounceLong);
        }

        /// <summary>
        /// Explains why commenting is blocked, with one text per case: suggestion posts, news and
        /// happenings, and posts whose creator turned comments off.
        /// </summary>
        private async void CommentRestrictedBar_Pressed(object sender, EventArgs e)
        {
            if (_viewModel.ItemType == ClientPost.PostTypeEnum.SUGGESTION)
            {
                //No comments because this post does not work as a discussion place
                await DisplayAlert("Kommentare in „Sag's uns“",
                    "Beiträge im „Sag's uns“-Kanal ermöglichen den direkten Kontakt mit der Gemeindeverwaltung. Damit es übersichtlich bleibt, können nur der/die Ersteller*in oder Verwaltungsmitarbeitende hier kommentieren. Falls du ein eigenes Anliegen hast, erstelle einfach einen neuen Beitrag.",
                    "Alles klar").ConfigureAwait(true);
            }
            else if (_viewModel.ItemType == ClientPost.PostTypeEnum.NEWS_ITEM || _viewModel.ItemType == ClientPost.PostTypeEnum.HAPPENING)
            {
                //No comments because this types are not made to enable comments by creators
                await DisplayAlert("Kommentare deaktiviert",
                    "Für diesen Beitrag wurden neue Kommentare deaktiviert.",
                    "Alles klar").ConfigureAwait(true);
            }
            else
            {
                //Deactivated comments by creator for this specific post -> other types
                await DisplayAlert("Kommentare deaktiviert",
                    "Für diesen Beitrag wurden neue Kommentare deaktiviert. Der/die Ersteller*in kann weitere Kommentare einreichen.",
                    "Alles klar").ConfigureAwait(true);
            }
        }

        /// <summary>
        /// While the post still has a temporary id, no comment is sent. UpdateTemporaryPostId is
        /// called and the handler returns.
        /// </summary>
        private void SendCommentButton_Pressed(object sender, EventArgs e)
        {
            Logger.Debug("Send comment button clicked");
            if (TemporaryIdManager.Instance.IsTemporaryId(PostId))
            {
                UpdateTemporaryPostId();
                return;
            }
            
            // prevents the users from spamming
            Debouncer.Debounce("SendCommentButtonDebounce", async () =>
            {
                // The verification check may show UI. ConfigureAwait(true) keeps the rest on the
                // UI context, which the Editor and DisplayAlert calls below need.
                var allowed = await ContentCreationRestrictionService.Instance.CheckVerificationAsync(Navigation).ConfigureAwait(true);
                
                if (!allowed)
                {
                    return;
                }
                
                // The flags below pick the request: neither flag set means a new comment, replying
                // only means a reply, and editing means a change request.
                string text = Editor.Text.Trim();
               
                if (string.IsNullOrWhiteSpace(text))
                {
                    await DisplayAlert("Fehler", "Dein Kommentar kann nicht leer sein!", OkText);
                }

                else if (!_isReplyingComment && !_isEditingComment)
                {
                    SendClientCommentCreateRequest(text);
                }
                
                else if (_isReplyingComment && !_isEditingComment)
                {
                    // prepend a space to the text in order to distinguish a comment which is an answer from a comment which is not
                    SendClientCommentCreateRequest(" " + text, _editingCommentID);
                }

                else
                {
                    // The change is sent only when exactly one listed comment has the edited id.
                    // With zero or several matches, only a warning is logged and the editor keeps
                    // its text.
                    int count = _viewModel.ListPostComments.Count(gc => gc.CommentID.Equals(_editingCommentID));
                    if (count == 0 || count > 1)
                    {
                        Logger.Warn("While editing a comment, none or more than one comments have the same ID as the editing comment");
                    }
                    else
                    {
                        // An edited reply gets the same leading space that a new reply gets.
                        if (_isReplyingComment)
                        {
                            // prepend a space to the text in order to distinguish a comment which is an answer from a comment which is not
                            text = " " + text;
                        }
                        SendClientCommentChangeRequest(text);
                    }
                }
            }, DebounceLong);
        }

        private void AddImageButton_Pressed(object sender, EventArgs e)
        {
            Logger.Debug("add image button button pressed happened");

            // Forwards to the same handler as the comment add button.
            CommentAddButton_Clicked(sender, e);
        }

        /// <summary>
        /// called to create a new comment
        /// </summary>
        private void SendClientCommentCreateRequest(string commentText, string replyToCommentId = null)
        {
            // When logged out, the login is started and nothing is queued. The editor keeps its
            // text.
            if (!AuthManager.Instance.IsLoggedIn)
            {
                AuthManager.Instance.TriggerLogin();
                return;
            }
            
            // This shares its debounce key with SendClientCommentChangeRequest, so a create
            // request and a change request are debounced together.
            Debouncer.Debounce("CreateOrEditCommentRequest", async () =>
            {
                try
                {
                    // The button stays disabled while the request is queued. It is enabled again
                    // only in the error path, since on success the editor is emptied.
                    SendMsgButton.IsEnabled = false;
                    
                    // Images and attachments are collected when the request is built, before
                    // ClearCommentElements drops them.
                    var request = new ClientCommentCreateRequest
                    {
                        PostId = PostId,
                        Text = commentText,
                        ReplyToCommentId = replyToCommentId,
                        TemporaryMediaItemIds = GetImagesForCreateRequest(),
                        TemporaryDocumentItemIds = GetAttachmentsForCreateRequest(),
                    };
                    
                    await EventQueue.Instance.ForceQueueEventAsync(request);
                    
                    ClearCommentElements();
                    
                    // Tells later refresh code to scroll to the newest comment once "Updated" is
                    // handled.
                    _scrollToLastComment = true;
                    
                    //get changes from model and show them
                    MessagingCenter.Send(this, "Updated");
                    
                    Analytics.TrackEvent("Comment sent", new Dictionary<string, string>
                    {
                        { "ImageCount", _images.Count.ToString() },
                    });
                }
                catch (DDRequestException ex)
                {
                    SendMsgButton.IsEnabled = true;
                    
                    HandleError(ex.Error);
                }
            }, DebounceLong);
        }

        private void SendClientCommentChangeRequest(string commentText)
        {
            Debouncer.Debounce("CreateOrEditCommentRequest", async () =>
            {
                try
                {
                    SendMsgButton.IsEnabled = false;
                    
                    // _editingCommentID here is the comment being changed, which EditComment set.
                    // Existing and new images and attachments are sent as placeholders.
                    var request = new ClientCommentChangeRequest()
                    {
                        CommentId = _editingCommentID,
                        Text = commentText,
                        MediaItemPlaceHolders = GetImagesForChangeRequest(),
                        DocumentItemPlaceHolders = GetAttachmentsForChangeRequest(),
                    };
                    
                    await EventQueue.Instance.ForceQueueEventAsync(request);
                    ClearCommentElements();
                }
                catch (DDRequestException ex)
                {
                    SendMsgButton.IsEnabled = true;
                    
                    HandleError(ex.Error);
                }
            }, DebounceLong);
        }

        /// <summary>
        /// Resets the whole composer: text, images, attachments, flags and the recorded image
        /// order. It runs after a send, on cancel, and at the start of EditComment.
        /// </summary>
        private void ClearCommentElements()
        {
            Editor.Text = "";
            CommentImages.ClearPostImageCell();
            _postImageCell.ParentView.IsVisible = false;
            
            _images = new List<ReorderImage>();
            CommentImages.Images = _images;

            CommentAttachments = new ObservableCollection<AttachmentItem>();
            CommentDeletedAttachments = new ObservableCollection<string>();
            
            CommentAttachmentsStackLayout.IsVisible = false;
            NumberOfAttachments.Text = "Keine";

            // Restores the edited comment's time label, which EditComment had replaced with the
            // editing notice.
            if (_editingComment != null)
            {
                _editingComment.CreatedLastModifiedTimeString = _editingComment.CommentTimeString;
                _editingComment = null;
            }
            
            // The view model's row visibility and reply target are changed on the main thread. The
            // fields below are reset directly.
            Device.BeginInvokeOnMainThread(() =>
            {
                _viewModel.IsAnsweringRowVisible = false;
                _viewModel.IsEditingRowVisible = false;
                _viewModel.AnsweringTo = string.Empty;
            });
            _editingCommentID = string.Empty;
            _isEditingComment = false;
            _isReplyingComment = false;
            _intermediateCommentImageCount = 0;
            CommentAddButton.IsEnabled = true;
            _oldImageOrder.Clear();
        }

        private void PostComment_MoreTapped(object sender, CommentMoreTappedEventArgs e)
        {
            commentMore_Tapped(e.Model);
        }

        /// <summary>
        /// Parses the tapped position from the event. If it isn't an integer, nothing opens.
        /// </summary>
        private void PostComment_ImageTapped(object sender, GalleryImageTappedEventArgs e)
        {
            var commentViewModel = sender as PostCommentViewModel;
            if (int.TryParse(e.Position, out int position))
            {
                // Images without an ImageSource are filtered out first, so the position indexes
                // into the filtered list.
                _galleryPage = new GalleryPopupPage(commentViewModel.CommentImageList.Where(ci => ci?.ImageSource != null).Select(ci => new GalleryImage
                {
                    ImageSource = ci.ImageSource,
                    PlaceholderSource = "placeholder_inverted",
                    ErrorPlaceholderSource = "placeholder_error_inverted",
                    IsZoomable = true,
                }).ToList(), position);
                
                AutocloseOnNavigationExtension.EnableAutocloseOnNavigation(_galleryPage, true, true);
                _galleryPage.OpenGalleryPopupPage();
            }
        }

        /// <summary>
        /// Checks verification whenever the comment editor gets focus, debounced for one second
        /// under the method's name. If the check fails, the editor loses focus.
        /// </summary>
        private async void OnCommentEditorFocused(object sender,  FocusEventArgs e)
        {
            await Debouncer.DebounceAsync(nameof(OnCommentEditorFocused),async () => 
            {
                var allowed = await ContentCreationRestrictionService.Instance.CheckVerificationAsync(Navigation).ConfigureAwait(true);

                if (!allowed)
                {
                    e.VisualElement.Unfocus();
                }
            }, TimeSpan.FromSeconds(1)).ConfigureAwait(true);
        }

        /// <summary>
        /// The destruction label is appended as an ordinary last button, and null is passed as
        /// DisplayActionSheet's destruction. For example, edit and feedback plus delete give three
        /// buttons with delete last. An empty or null destruction label is left out.
        /// </summary>
        private Task<String> DisplayActionsAsync(String title, String cancel, String destruction,
            params String[] buttons)
        {
            var buttonCollection = new List<string>(buttons);
            if (!string.IsNullOrEmpty(destruction))
            {
                buttonCollection.Add(destruction);
            }
            return DisplayActionSheet(title, cancel, null, buttonCollection.ToArray());

        }

        /// <summary>
        /// Clears the composer first so earlier images or reply state don't carry over. The comment
        /// counts as a reply when its ReplyTo is non-empty.
        /// </summary>
        private void EditComment(PostCommentViewModel editingComment)
        {
            ClearCommentElements();
            
            _isEditingComment = true;
            _isReplyingComment = !string.IsNullOrEmpty(editingComment.ReplyTo);
            _editingCommentID = editingComment.CommentID;
            _editingComment = editingComment;
            
            editingComment.CreatedLastModifiedTimeString = "wird bearbeitet...";
            // The comment's own attachment collection is used directly rather than a copy.
            CommentAttachments = editingComment.CommentAttachments;
            CommentAttachmentsStackLayout.IsVisible = CommentAttachments.Count > 0;
            
            // The label reads "Keine" for 0 attachments, "eine Datei angehängt" for 1, and "3
            // Dateien angehängt" for 3.
            NumberOfAttachments.Text = CommentAttachments.Count > 0
                ? (CommentAttachments.Count == 1 ? "eine Datei" : CommentAttachments.Count + " Dateien") + " angehängt"
                : "Keine";

            Device.BeginInvokeOnMainThread(() =>
            {
                _viewModel.IsEditingRowVisible = true;
                Editor.Focus();
            });

            // For replies, every occurrence of the ReplyTo name is removed and the result is
            // trimmed. For example, " Name hello" with ReplyTo "Name" becomes "hello".
            var editingContent = editingComment.Text;
            if (_isReplyingComment)
            {
                // Remove the answered (Reply to) name and the surrounding spaces
                editingContent = editingContent.Replace(editingComment.ReplyTo, string.Empty);
                editingContent = editingContent.Trim();
            }
            Editor.Text = editingContent;
            // The image list comes from CommentService by the comment id, not from the view model.
            IList<MediaItem> imageList = CommentService.Instance.GetClientComment(editingComment.CommentID).ImagesList;
            
            // Sets default value so that the single image cell is displayed correctly and does not have a white border on the Image
            _postImageCell.firstImageHasWhiteBorder = false;

            if (_images != null)
            {
                // Each existing image is recorded in _oldImageOrder, which also drives the running
                // image count. Each is added as an OLD ReorderImage at Small size.
                foreach (MediaItem mi in imageList)
                {
                    _oldImageOrder.Add(mi.Id);
                    UpdateCommentImageCount(_oldImageOrder.Count);

                    ReorderImage reorderImage = new ReorderImage(mi.Id,
                        MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(mi, MediaItemSize.Small), ImageKind.OLD, null);
                    _images.Add(reorderImage);
                    AddImageToGallery(reorderImage);
                }

                var parentView = _postImageCell.ParentView;
                // With no images the image row is hidden and given zero height. Otherwise it takes
                // the height of CommentImages.
                if (_images.Count == 0)
                {
                    parentView.IsVisible = false;
                    parentView.HeightRequest = 0;
                }
                else
                {
                    parentView.IsVisible = true;
                    parentView.HeightRequest = CommentImages.HeightRequest;
                }
            }
        }
    }
}
