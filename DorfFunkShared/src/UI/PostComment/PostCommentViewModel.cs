/*
 * Turns one ClientComment into a bindable view model for a comment row in a feed. The constructor
 * copies the author, time, reply target, text, images, attachments and like state into properties.
 * It also marks comments whose id carries the temporary client-comment prefix as still pending on
 * the network. The view reads those properties, and GetFormattedText builds the rich text from
 * Deleted, FilterStatus and ReplyTo. The like, more and image commands either queue like/unlike
 * requests on the shared EventQueue or raise events for the owning view to handle.
 */
using System;
using System.Windows.Input;
using RENLAVO.Xam.BaseUI;
using DorfFunkShared.Shared.UI;
using DorfFunkShared.Shared.UI.Post.Attachment;
using IO.Swagger.Model;
using System.Collections.ObjectModel;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Settings;
using DorfFunkShared.Services.Documents.Model;
using DorfFunkShared.Shared.UI.Post;
using DorfFunkShared.Shared.Util;
using Xamarin.Forms;
using System.Linq;
using de.bravavex.vellania.dd.BaseComponents;
using de.bravavex.vellania.dd.SharedComponents.FeatureManagement;
using de.bravavex.vellania.dd.SharedUI.Util.Media;
using Plugin.Connectivity;

namespace DorfFunkShared.UI.PostComment
{
    /// <summary>
    /// Derived properties such as NotDeleted, TextFontAttributes and FormattedStringText are
    /// computed on every read, so they reflect the constructor-set values; most plain
    /// auto-properties raise no change notification.
    /// </summary>
    public class PostCommentViewModel : PropertyChangedViewModelBase
    {
        /// <summary>
        /// Keeps the server time string even after CreatedLastModifiedTimeString is overwritten by
        /// the pending message for unsynced comments.
        /// </summary>
        public string CommentTimeString;
        /// <summary>
        /// Read once when the type is initialised, so Application.Current must exist and hold this
        /// resource key before the first view model is created.
        /// </summary>
        private static readonly Color lightSchemeSecondaryTextColor = (Color) Xamarin.Forms.Application.Current.Resources["ddPostLightThemeAdditionalInformationTextColor"];
        private const int DefaultFontSize = 15;
        /// <summary>
        /// Any platform other than iOS or Android gets an empty family, which leaves the span on
        /// its default font.
        /// </summary>
        private static readonly string PlatformFontFamily =
            (Device.RuntimePlatform == "iOS")
            ? "SF UI Display"
            : (Device.RuntimePlatform == "Android") ? "Roboto" : "";
        
        public bool LikesEnabled => FeatureManager.IsFeatureEnabled("DorfFunkFeatures.Likes");
        /// <summary>
        /// Filtered comments (blocked or flagged) never show the like button, even with the feature
        /// on.
        /// </summary>
        public bool IsLikeButtonVisible => LikesEnabled && FilterStatus == null;

        #region Connected Properties
        public string AuthorId { get; set; }
        
        public string CommentID { get; set; }
        public string CommentAuthorImageUrl { get; set; }
        public string CommentAuthorBigImageUrl { get; set; }
        public string PersonName { get; set; }
        public bool HasImages { get; set; }
        public ObservableCollection<GalleryImage> CommentImageList { get; set; }
        public string FirstImage { get; set; }
        public bool HasFirstImage { get; set; }
        public string SecondImage { get; set; }
        public bool HasSecondImage { get; set; }
        public string ThirdImage { get; set; }
        public bool HasThirdImage { get; set; }
        public bool HasRestImages { get; set; }
        public string NumberExtraPictures { get; set; }
        public string Text { get; set; }
        public string ReplyTo { get; set; }
        public bool Deleted { get; set; }
        public bool NotDeleted => !Deleted;
        public string LikesResource => $"ic_feed_likes_dark.png";

        public Color SecondaryTextColor => lightSchemeSecondaryTextColor;
        
        public bool IsPendingNetwork { get; set; }
        
        /// <summary>
        /// Evaluated at read time from the current connectivity state, so the constructor captures
        /// whichever message applies at construction.
        /// </summary>
        public string IsPendingNetworkMessage => CrossConnectivity.Current.IsConnected ? "wird gefunkt..." : "warte auf Internet...";

        public ClientPost.FilterStatusEnum? FilterStatus { get; set; }

        public Color LinkColor => (Color)Xamarin.Forms.Application.Current.Resources["ddBlack"];
        #endregion

        #region Like
        public string LikeButtonResource => !IsLiked ? "btn_feed_notliked_dark.png" : "btn_feed_liked_dark.png";
        
        /// <summary>
        /// A new Command is built on each get. The current IsLiked decides whether an unlike or a
        /// like request is queued for CommentID.
        /// </summary>
        public ICommand LikeTapped => new Command(async () =>
        {
            // The work goes through Debouncer.DebounceAsync under a fixed key with a one-second
            // span, and that key is shared by every comment instance.
            await Debouncer.DebounceAsync("OnPostCommentLikeTapped",
                async () =>
                {
                    try
                    {
                        if (IsLiked)
                        {
                            await EventQueue.Instance.ForceQueueEventAsync(new ClientUnlikeCommentRequest(CommentID));
                        }
                        else
                        {
                            await EventQueue.Instance.ForceQueueEventAsync(new ClientLikeCommentRequest(CommentID));
                        }
                    }
                    catch (DDRequestException e)
                    {
                        ServiceLogger.Error(e.Error, nameof(LikeTapped));
                    }
                    // Notifications are raised after the queueing attempt whether or not it
                    // failed, so bindings re-read the like state and count.
                    OnPropertyChanged(nameof(LikeTapped));
                    OnPropertyChanged(nameof(IsLiked));
                    OnPropertyChanged(nameof(LikeCount));
                }, TimeSpan.FromSeconds(1));
        });

        private bool _isLiked;

        public bool IsLiked
        {
            get => _isLiked;
            // Protected so only this class or subclasses change it; every set notifies, which also
            // drives LikeButtonResource consumers through the IsLiked binding.
            protected set
            {
                _isLiked = value;
                OnPropertyChanged(nameof(IsLiked));
            }
        }

        private long _likeCount;
        public long LikeCount
        {
            get => _likeCount;
            protected set
            {
                _likeCount = value;
                OnPropertyChanged(nameof(LikeCount));
            }
        }
        #endregion
        #region MultipleMoreOptions

        private string createdLastModifiedTimeString;

        public string CreatedLastModifiedTimeString
        {
            get => createdLastModifiedTimeString;
            set
            {
                createdLastModifiedTimeString = value;
                OnPropertyChanged(nameof(CreatedLastModifiedTimeString));
            }
        }
        
        public event EventHandler<CommentMoreTappedEventArgs> OnMoreTapped;
        
        /// <summary>
        /// Passes the whole view model in the event args so the handler can act on this specific
        /// comment, for example to show options for CommentID.
        /// </summary>
        public ICommand CommentMoreTapped => new Command(() =>
        {
            OnMoreTapped?.Invoke(this, new CommentMoreTappedEventArgs(this));
        });
        
        public event EventHandler<GalleryImageTappedEventArgs> OnImageTapped;
        
        /// <summary>
        /// The command parameter is converted with ToString and forwarded as the tapped image
        /// identifier.
        /// </summary>
        public ICommand CommentImageTapped => new Command((s) =>
        {
            OnImageTapped?.Invoke(this, new GalleryImageTappedEventArgs(s.ToString()));
        });
        
        private bool isUploadImageIndicatorVisible;
        public bool IsUploadImageIndicatorVisible
        {
            get => isUploadImageIndicatorVisible;
            set
            {
                isUploadImageIndicatorVisible = value;
                OnPropertyChanged(nameof(IsUploadImageIndicatorVisible));
            }
        }
        #endregion
        /// <summary>
        /// Italic for deleted or filtered comments, matching the italic placeholder spans produced
        /// by GetFormattedText.
        /// </summary>
        public FontAttributes TextFontAttributes => Deleted || FilterStatus != null ? FontAttributes.Italic : FontAttributes.None;

        public FormattedString FormattedStringText => GetFormattedText(Text);
        public bool AttachmentsEnabled => FeatureManager.IsFeatureEnabled("de.welverel.vellania.dd.dorffunk.attachment");

        /// <summary>
        /// Also requires a non-empty attachment list; the CommentAttachments setter re-raises this
        /// property because it depends on the collection.
        /// </summary>
        public bool AttachmentsVisible => AttachmentsEnabled && CommentAttachments.Count > 0;

        private ObservableCollection<AttachmentItem> _commentAttachments = new ObservableCollection<AttachmentItem>();

        public ObservableCollection<AttachmentItem> CommentAttachments
        {
            get => _commentAttachments;
            set
            {
                _commentAttachments = value;
                OnPropertyChanged(nameof(CommentAttachments));
                OnPropertyChanged(nameof(AttachmentsVisible));
            }
        }  

        public PostCommentViewModel(ClientComment clientComment)
        {
            // A null comment is rejected up front because every following step dereferences it.
            if (clientComment == null)
            {
                throw new ArgumentNullException(nameof(clientComment));
            }

            CommentID = clientComment.Id;
            FilterStatus = clientComment.FilterStatusEnumValue;

            AuthorId = clientComment.Creator?.Id;
            CommentAuthorImageUrl = MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(clientComment.Creator?.ProfilePicture, MediaItemSize.Tiny) ?? "icon_profile.png";
            CommentAuthorBigImageUrl = MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(clientComment.Creator?.ProfilePicture, MediaItemSize.Thumb) ?? "icon_profile.png";
            // The signed-in person's own comments show "Du" instead of their name; a missing
            // creator leaves PersonName null.
            PersonName = AuthorId != null && AuthorId.Equals(PlatformComponentsSettings.PersonId) ? "Du" : clientComment.Creator?.FullName;
            // Both fields start with the server time; the pending branch below replaces only the
            // displayed one.
            CreatedLastModifiedTimeString = CommentTimeString = clientComment.TimeString;
            // Stored with a leading "@", which GetFormattedText later strips from the text and
            // renders as a separate coloured span.
            ReplyTo = clientComment.ReplyTo != null ? "@" + clientComment.ReplyTo.FullName : "";
            Deleted = clientComment.Deleted ?? false;
            // Images are suppressed for deleted or filtered comments even when the server sent
            // some.
            HasImages = (clientComment.ImagesList.Count > 0) && !Deleted && FilterStatus == null;
            if (HasImages)
            {
                // Entries without Urls are dropped, so the gallery can hold fewer items than
                // ImagesList. Each kept entry gets a larger source and a tiny thumbnail.
                CommentImageList = new ObservableCollection<GalleryImage>(
                    clientComment.ImagesList.Where(mi => mi?.Urls != null).Select(mi => new GalleryImage
                    {
                        ImageSource =
                            MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(mi, MediaItemSize.Thumb,
                                avoidThumbnail: true),
                        ImageThumbnailSource =
                            MediaUtil.GetBestUrlForCurrentContextAndDesiredSize(mi, MediaItemSize.Tiny),
                        ImageId = mi.Id
                    }));
            }
            else
            {
                CommentImageList = new ObservableCollection<GalleryImage>();
            }

            // Attachments stay as the empty default collection unless the feature is enabled and
            // the comment has at least one.
            if (AttachmentsEnabled && clientComment.AttachmentsList.Count > 0)
            {
                CommentAttachments = new ObservableCollection<AttachmentItem>(clientComment.AttachmentsList?.Select(a => new AttachmentItem(a.Title, AttachmentUtil.GetAttachmentType(a.Title), a.Id, path: a.Url)));
            }
            
            Text = clientComment.Text;
            IsLiked = clientComment.Liked == true;
            LikeCount = clientComment.LikeCount ?? 0;
            // check if the comment is not in sync with the server
            // pledged (data sent, but not confirmed), queued (sending) or error (failed, sending paused)
            if (CommentID.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.CLIENT_COMMENT)))
            {
                IsPendingNetwork = true;
                // The time line shows "wird gefunkt..." or "warte auf Internet..." instead of a
                // timestamp while the comment is pending.
                CreatedLastModifiedTimeString = IsPendingNetworkMessage;
            }
        }

        /// <summary>
        /// The reply and normal text spans are used only for comments that are neither deleted nor
        /// filtered. Otherwise a single italic placeholder is chosen, with blocked checked before
        /// flagged and everything else falling to the deleted message.
        /// </summary>
        private FormattedString GetFormattedText(string text)
        {
            var fs = new FormattedString();
            if (!Deleted && FilterStatus == null)
            {
                if (!string.IsNullOrEmpty(ReplyTo))
                {
                    // Every occurrence of the reply name is removed from the text. For example,
                    // "@Anna Meier danke" with ReplyTo "@Anna Meier" becomes "danke", shown after
                    // the span "@Anna Meier ".
                    text = text.Replace(ReplyTo, string.Empty);
                    text = text.Trim();
                    fs.Spans.Add(new Span
                    {
                        Text = ReplyTo + " ",
                        ForegroundColor = (Color) Xamarin.Forms.Application.Current.Resources["ddReplyToPostNameTextColor"],
                        FontFamily = PlatformFontFamily,
                        FontSize = DefaultFontSize
                    });
                }

                // Only the body span is added when there is no reply target.
                fs.Spans.Add(new Span
                {
                    Text = text,
                    ForegroundColor = (Color) Xamarin.Forms.Application.Current.Resources["ddBlack"],
                    FontFamily = PlatformFontFamily,
                    FontSize = DefaultFontSize
                });
            }
            else if(FilterStatus == ClientPost.FilterStatusEnum.BLOCKED)
            {
                fs.Spans.Add(new Span
                {
                    Text = $"Funks dieser Person werden blockiert.",
                    ForegroundColor =  (Color) Xamarin.Forms.Application.Current.Resources["ddBlack"],
                    FontFamily = PlatformFontFamily,
                    FontAttributes = FontAttributes.Italic,
                    FontSize = DefaultFontSize
                });
            } else if (FilterStatus == ClientPost.FilterStatusEnum.FLAGGED)
            {
                fs.Spans.Add(new Span
                {
                    Text = $"Dieser Kommentar wurde von dir gemeldet.",
                    ForegroundColor = (Color) Xamarin.Forms.Application.Current.Resources["ddBlack"],
                    FontFamily = PlatformFontFamily,
                    FontAttributes = FontAttributes.Italic,
                    FontSize = DefaultFontSize
                });
            }
            else
            {
                fs.Spans.Add(new Span
                {
                    Text = $"Der Kommentar wurde gelöscht.",
                    ForegroundColor = (Color) Xamarin.Forms.Application.Current.Resources["ddBlack"],
                    FontFamily = PlatformFontFamily,
                    FontAttributes = FontAttributes.Italic,
                    FontSize = DefaultFontSize
                });
            }

            return fs;
        }
    }
    
    /// <summary>
    /// Carries the comment view model that raised OnMoreTapped so subscribers know which comment
    /// was tapped.
    /// </summary>
    public class CommentMoreTappedEventArgs : EventArgs
    {
        public PostCommentViewModel Model { get; }

        public CommentMoreTappedEventArgs(PostCommentViewModel model)
        {
            Model = model;
        }
    }
}
