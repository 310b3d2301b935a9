/*
 * Represents a queueable request to edit an existing comment's text and its attached media and
 * document items. It carries the payload for the server and the steps that mirror the edit in the
 * local Realm store. CreateOfflineDataAsync and ProcessAsync both start with PrepareForProcessing.
 * That step records a temporary comment id in TemporaryId and swaps in the real id once
 * TemporaryIdManager knows it. ProcessAsync also rewrites media and document placeholders to real
 * ids before passing the object to CommentService. RemoveOfflineDataAsync deletes or refetches the
 * local comment, and HandleErrorAsync raises a debounced error event keyed by the temporary or
 * real comment id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.Service;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Documents;
using DorfFunkShared.Services.Documents.Model;
using Newtonsoft.Json;
using Realms;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Serialized through data-contract member names; the IQueueableEvent members (Retries,
    /// Identifier, ProcessAsync, CreateOfflineDataAsync, RemoveOfflineDataAsync and the rest) are
    /// the queueing interface this request fulfils.
    /// </summary>
    [DataContract]
    public class ClientCommentChangeRequest : IEquatable<ClientCommentChangeRequest>,
        System.ComponentModel.DataAnnotations.IValidatableObject, IQueueableEvent
    {
        /// <summary>
        /// Only CommentId and Text are assigned here; MediaItemPlaceHolders and
        /// DocumentItemPlaceHolders start null and must be set through their properties.
        /// </summary>
        public ClientCommentChangeRequest(String CommentId = null, String Text = null, List<MediaItem> Images = null)
        {
            this.CommentId = CommentId;
            this.Text = Text;
        }

        /// <summary>
        /// Starts as true on every new instance; because EmitDefaultValue is false, a false value
        /// is left out of data-contract output.
        /// </summary>
        [DataMember(Name = "useEmptyFields", EmitDefaultValue = false)]
        public bool UseEmptyFields { get; set; } = true;


        /// <summary>
        /// May hold a temporary comment id until PrepareForProcessing replaces it with the mapped
        /// real id.
        /// </summary>
        [DataMember(Name = "commentId", EmitDefaultValue = false)]
        public String CommentId { get; set; }

        [DataMember(Name = "text", EmitDefaultValue = false)]
        public String Text { get; set; }

        /// <summary>
        /// Each placeholder names an existing media item through MediaItemId or a new one through
        /// TemporaryMediaItemId; CreateOfflineDataAsync and PrepareImagesForProcessing both rely on
        /// that split.
        /// </summary>
        [DataMember(Name = "mediaItemPlaceHolders", EmitDefaultValue = false)]
        public List<ClientMediaItemPlaceHolder> MediaItemPlaceHolders { get; set; }

        /// <summary>
        /// Excluded from Newtonsoft JSON output, so the retry counter never appears in ToJson.
        /// </summary>
        [JsonIgnore] public int Retries { get; set; }
        /// <summary>
        /// Always null, so this request supplies no identifier of its own.
        /// </summary>
        public string Identifier => null;

        /// <summary>
        /// Prints only CommentId and Text; placeholders and TemporaryId are not shown.
        /// </summary>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("class ClientCommentChangeRequest {\n");
            sb.Append("  CommentId: ").Append(CommentId).Append("\n");

            sb.Append("  Text: ").Append(Text).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ClientCommentChangeRequest);
        }

        /// <summary>
        /// Two requests are equal when CommentId and Text each match by ordinal string equality,
        /// with both null counting as a match; placeholders, TemporaryId and UseEmptyFields play no
        /// part.
        /// </summary>
        public bool Equals(ClientCommentChangeRequest other)
        {
            if (other == null)
                return false;

            return
                (
                    CommentId == other.CommentId ||
                    CommentId != null &&
                    CommentId.Equals(other.CommentId)
                ) &&
                (
                    Text == other.Text ||
                    Text != null &&
                    Text.Equals(other.Text)
                );
        }

        /// <summary>
        /// Folds the same two fields as Equals, so equal requests hash alike. It starts from seed
        /// 41 and skips null fields, and unchecked lets the multiplication wrap. Example: with only
        /// Text set the result is 41 * 59 + Text.GetHashCode(), that is 2419 plus the text's hash.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked {
                int hashCode = 41;

                if (CommentId != null)
                    hashCode = hashCode * 59 + CommentId.GetHashCode();


                if (Text != null)
                    hashCode = hashCode * 59 + Text.GetHashCode();

                return hashCode;
            }
        }

        /// <summary>
        /// No validation rules apply; the sequence is always empty.
        /// </summary>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> System.ComponentModel.DataAnnotations.IValidatableObject.Validate(
            System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
            yield break;
        }

        /// <summary>
        /// Holds the temporary comment id the request began with, set by PrepareForProcessing;
        /// HandleErrorAsync and RemoveOfflineDataAsync read it.
        /// </summary>
        [DataMember(Name = "temporaryId", EmitDefaultValue = false)]
        public string TemporaryId { get; set; }

        /// <summary>
        /// CommentId must not be null here. If it starts with the comment temporary-id prefix, it
        /// is copied into TemporaryId and replaced by its mapped real id when one exists. If no
        /// mapping exists yet, both TemporaryId and CommentId hold the temporary id.
        /// </summary>
        private void PrepareForProcessing()
        {
            if (CommentId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.Comment))) {
                TemporaryId = CommentId;
                var realIdForTemporaryId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(CommentId);
                if (realIdForTemporaryId != null) {
                    CommentId = realIdForTemporaryId;
                }
            }
        }

        /// <summary>
        /// Entries whose TemporaryMediaItemId carries the media-item prefix become a fresh
        /// placeholder, with the real id in TemporaryMediaItemId and MediaItemId null. Prefixed
        /// entries with no mapping yet are dropped, and all others are kept unchanged. Example:
        /// existing, mapped temp, unmapped temp becomes existing, new placeholder with the real id.
        /// </summary>
        private void PrepareImagesForProcessing()
        {
            if (MediaItemPlaceHolders != null) {
                var updatedPlaceHolders = new List<ClientMediaItemPlaceHolder>();
                foreach (var clientMediaItemPlaceholder in MediaItemPlaceHolders) {
                    if (clientMediaItemPlaceholder.TemporaryMediaItemId != null && clientMediaItemPlaceholder.TemporaryMediaItemId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.MediaItem))) {
                        var realIdForTemporaryId =
                            TemporaryIdManager.Instance.GetRealIdForTemporaryId(clientMediaItemPlaceholder
                                .TemporaryMediaItemId);
                        if (realIdForTemporaryId != null) {
                            updatedPlaceHolders.Add(new ClientMediaItemPlaceHolder()
                            {
                                MediaItemId = null,
                                TemporaryMediaItemId = realIdForTemporaryId
                            });
                        }
                    } else {
                        updatedPlaceHolders.Add(clientMediaItemPlaceholder);
                    }
                }

                // The property is reassigned only after the loop, so the list being iterated is
                // never modified during the foreach.
                MediaItemPlaceHolders = updatedPlaceHolders;
            }
        }


        /// <summary>
        /// All three id-rewriting steps run before sending, so every mapped temporary id is already
        /// replaced. The result is whatever CommentService returns for the change request.
        /// </summary>
        public async Task<object> ProcessAsync()
        {
            PrepareForProcessing();
            PrepareImagesForProcessing();
            PrepareDocumentsForProcessing();
            return await CommentService.Instance.SendClientCommentChangeRequestAsync(this)
                ;
        }

        /// <summary>
        /// Applies the edit to the locally stored comment, looked up by CommentId after id
        /// resolution. If no local copy exists, nothing is written and only a confirmation is
        /// returned.
        /// </summary>
        public async Task<object> CreateOfflineDataAsync()
        {
            PrepareForProcessing();

            var realm = BaseDBInstance.RealmInstance;

            // Realm's Find returns null when no object has this primary key, which the following
            // check relies on.
            var comment = realm.Find<ClientComment>(CommentId);
            if (comment != null) {
                realm.Write(() =>
                {
                    comment.Text = Text;

                    // LastModified is stored as UTC milliseconds derived from the local clock.
                    comment.LastModified = DateTimeUtils.toUtcMillis(DateTime.Now);
                        // needed to update lists in databinding. Subsets are not updated

                        List<MediaItem> oldMediaItemList =
                            new List<MediaItem>(comment.ImagesList);
                        // The old items were copied out first because clearing ImagesList empties
                        // the list they are looked up in. A null or empty placeholder list leaves
                        // the comment with no images, and the rebuilt list follows the placeholder
                        // order.
                        comment.ImagesList.Clear();
                        if (MediaItemPlaceHolders != null && MediaItemPlaceHolders.Count > 0) {
                            foreach (var mediaItemPlaceholder in MediaItemPlaceHolders) {
                                // A placeholder whose MediaItemId equals an old item's Id reuses
                                // that stored item. Equals is called on the old item's Id, so each
                                // old item needs a non-null Id.
                                MediaItem mediaItem = oldMediaItemList.FirstOrDefault(realMediaItem =>
                                   realMediaItem.Id.Equals(mediaItemPlaceholder.MediaItemId));

                                if (mediaItem != null) {
                                    // Old image  
                                    comment.ImagesList.Add(mediaItem);
                                } else {
                                    // New image  
                                    MediaItem newMediaItem = new MediaItem();
                                    // A new image takes the placeholder's TemporaryMediaItemId as
                                    // its Id and gets a fixed thumbnail resource name instead of
                                    // real URLs.
                                    newMediaItem.Id = mediaItemPlaceholder.TemporaryMediaItemId;
                                    newMediaItem.Urls = new MediaItemUrls()
                                    {
                                        Thumbnail = "placeholder_thumbnails_on_white"
                                    };
                                    comment.ImagesList.Add(newMediaItem);
                                }
                            }
                        }

                        // Add with update set to true upserts the comment by primary key inside
                        // the same write transaction.
                        realm.Add(comment, true);
                    }
                );

                // Refresh brings this Realm instance up to date with the committed write before
                // the event below is raised.
                realm.Refresh();

                // Signals that the comments of the comment's post changed.
                CommentService.Instance.TriggerCommentsRetrievedEvent(comment.PostId);
            }

            // A confirmation is returned whether or not a local comment was found. It carries the
            // real id if one was mapped, otherwise the temporary one.
            return new ClientCommentChangeConfirmation() { CommentId = CommentId };
        }

        /// <summary>
        /// If the request began with a temporary id, the local comment under CommentId is deleted.
        /// If CommentId is not a temporary id, the comment is fetched again from the service. Any
        /// exception is logged and not rethrown.
        /// </summary>
        public async Task RemoveOfflineDataAsync()
        {
            try {
                if (TemporaryId != null)
                    CommentService.Instance.DeleteClientComment(CommentId);
                if (!CommentId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType
                    .Comment)))
                    await CommentService.Instance.FetchClientCommentAsync(CommentId);
            }
            catch (Exception ex) {
                Logger.Error("[ClientCommentChangeRequest.RemoveOfflineData] " + ex.Message, ex);
            }
        }

        /// <summary>
        /// The reply of a processed change request is read as a ClientCommentChangeConfirmation.
        /// </summary>
        public Type GetReturnType()
        {
            return typeof(ClientCommentChangeConfirmation);
        }

        /// <summary>
        /// Failed change requests are always eligible for another attempt.
        /// </summary>
        public bool ShouldRetry()
        {
            return true;
        }

        /// <summary>
        /// Error events are debounced over one second per key, using TemporaryId when set and
        /// CommentId otherwise. Repeated failures for the same comment within that window therefore
        /// produce one event.
        /// </summary>
        public async Task HandleErrorAsync(RENLAVO.PlatformComponents.Service.Common.Exchange.Model.ErrorResponse error)
        {
            Debouncer.Debounce("HandleError" + ((TemporaryId != null) ? TemporaryId : CommentId),
                () =>
                {
                    // The event carries the server error, a fixed German title, message and button
                    // text, and asks for the message to be shown.
                    ErrorService.Instance.SendErrorEvent(this,
                        new ErrorService.ErrorEventArgs()
                        {
                            ErrorResponse = error,
                            Title = "Fehler",
                            Message =
                                "Dein Kommentar konnte leider nicht geändert werden, versuche es bitte später noch einmal",
                            CancelText = "OK",
                            ShowMessage = true
                        }, "HandleErrorAsync");
                }, TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Does nothing; resolving real ids changes no entities that depend on this request.
        /// </summary>
        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {
        }

        /// <summary>
        /// Same placeholder scheme as MediaItemPlaceHolders, applied to document items.
        /// </summary>
        [DataMember(Name = "documentItemPlaceHolders", EmitDefaultValue = false)]
        public List<ClientDocumentItemPlaceHolder> DocumentItemPlaceHolders { get; set; }

        /// <summary>
        /// Mirrors PrepareImagesForProcessing for documents. Prefixed temporary ids become fresh
        /// placeholders with the real id in TemporaryDocumentItemId and DocumentItemId null.
        /// Unmapped ones are dropped, and all other entries are kept.
        /// </summary>
        private void PrepareDocumentsForProcessing()
        {
            if (DocumentItemPlaceHolders != null) {
                var updatedPlaceHolders = new List<ClientDocumentItemPlaceHolder>();
                foreach (var clientDocumentItemPlaceholder in DocumentItemPlaceHolders) {
                    if (clientDocumentItemPlaceholder.TemporaryDocumentItemId != null && clientDocumentItemPlaceholder.TemporaryDocumentItemId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.DocumentItem))) {
                        var realIdForTemporaryId =
                            TemporaryIdManager.Instance.GetRealIdForTemporaryId(
                                clientDocumentItemPlaceholder.TemporaryDocumentItemId);
                        if (realIdForTemporaryId != null) {
                            updatedPlaceHolders.Add(new ClientDocumentItemPlaceHolder()
                            {
                                DocumentItemId = null,
                                TemporaryDocumentItemId = realIdForTemporaryId
                            });
                        }
                    } else {
                        updatedPlaceHolders.Add(clientDocumentItemPlaceholder);
                    }
                }

                DocumentItemPlaceHolders = updatedPlaceHolders;
            }
        }
    }
}
