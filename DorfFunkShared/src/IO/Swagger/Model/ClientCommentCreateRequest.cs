/*
 * Represents a queueable request to add a comment to a post, optionally as a reply, together with
 * the ids of media and document items to attach. CreateOfflineDataAsync resolves temporary ids,
 * draws a fresh temporary comment id and stores a local comment built from the current person's
 * profile. ProcessAsync resolves post, reply, media and document ids, then sends the request. It
 * then records the mapping from TemporaryId to the returned CommentId, which the change request's
 * GetRealIdForTemporaryId lookups depend on. RemoveOfflineDataAsync deletes the locally stored
 * comment, and HandleErrorAsync raises a debounced error event.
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
using RENLAVO.PlatformComponents.Settings;
using DorfFunkShared.Services;
using Newtonsoft.Json;
using static DorfFunkShared.Services.ErrorService;

namespace IO.Swagger.Model
{
    /// <summary>
    /// A request to create a client comment
    /// </summary>
    [DataContract]
    public class ClientCommentCreateRequest : System.IEquatable<ClientCommentCreateRequest>,
        System.ComponentModel.DataAnnotations.IValidatableObject, IQueueableEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientCommentCreateRequest" /> class.
        /// </summary>
        /// <param name="PostId">id of the post on which the comment was made on.</param>
        /// <param name="Text">text of the comment (required).</param>
        /// <param name="ReplyToCommentId">id of a comment if the comment is a reply to another comment.</param>
        public ClientCommentCreateRequest(string PostId = null, string Text = null, string ReplyToCommentId = null)
        {
            // TemporaryMediaItemIds and TemporaryDocumentItemIds are not set here and stay null
            // unless assigned through their properties.
            this.PostId = PostId;
            this.Text = Text;
            this.ReplyToCommentId = ReplyToCommentId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientCommentCreateRequest" /> class.
        /// </summary>
        public ClientCommentCreateRequest()
        {
        }

        /// <summary>
        /// id of the post on which the comment was made on
        /// </summary>
        /// <value>id of the post on which the comment was made on</value>
        [DataMember(Name = "postId", EmitDefaultValue = false)]
        public string PostId { get; set; }

        /// <summary>
        /// text of the comment
        /// </summary>
        /// <value>text of the comment</value>
        [DataMember(Name = "text", EmitDefaultValue = false)]
        public string Text { get; set; }

        /// <summary>
        /// id of a comment if the comment is a reply to another comment
        /// </summary>
        /// <value>id of a comment if the comment is a reply to another comment</value>
        [DataMember(Name = "replyToCommentId", EmitDefaultValue = false)]
        public string ReplyToCommentId { get; set; }

        /// <summary>
        /// The temporarily created media items to upload for the new comment
        /// </summary>
        /// <value>The temporarily created media items to upload for the new comment</value>
        [DataMember(Name = "temporaryMediaItemIds", EmitDefaultValue = false)]
        public List<string> TemporaryMediaItemIds { get; set; }

        /// <summary>
        /// Excluded from Newtonsoft JSON output, so the retry counter never appears in ToJson.
        /// </summary>
        [JsonIgnore]
        public int Retries { get; set; }

        /// <summary>
        /// Always null, so this request supplies no identifier of its own.
        /// </summary>
        public string Identifier => null;

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Prints PostId, Text and ReplyToCommentId only; the id lists and TemporaryId are not
            // shown.
            var sb = new System.Text.StringBuilder();
            sb.Append("class ClientCommentCreateRequest {\n");
            sb.Append("  PostId: ").Append(PostId).Append("\n");
            sb.Append("  Text: ").Append(Text).Append("\n");
            sb.Append("  ReplyToCommentId: ").Append(ReplyToCommentId).Append("\n");

            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as ClientCommentCreateRequest);
        }

        /// <summary>
        /// Returns true if ClientCommentCreateRequest instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientCommentCreateRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientCommentCreateRequest other)
        {
            if (other == null)
                return false;

            // Compares PostId, Text and ReplyToCommentId with null-safe ordinal equality, with
            // both null counting as a match; TemporaryId and the item id lists are ignored.
            return
                (
                    PostId == other.PostId ||
                    PostId != null &&
                    PostId.Equals(other.PostId)
                ) &&
                (
                    Text == other.Text ||
                    Text != null &&
                    Text.Equals(other.Text)
                ) &&
                (
                    ReplyToCommentId == other.ReplyToCommentId ||
                    ReplyToCommentId != null &&
                    ReplyToCommentId.Equals(other.ReplyToCommentId)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked /* Overflow is fine, just wrap */
            {
                // Each non-null field is folded as hash * 59 + field hash, and unchecked lets
                // overflow wrap. Example: with PostId and Text set and ReplyToCommentId null, the
                // result is (2419 + h(PostId)) * 59 + h(Text).
                int hashCode = 41;

                if (PostId != null)
                    hashCode = hashCode * 59 + PostId.GetHashCode();

                if (Text != null)
                    hashCode = hashCode * 59 + Text.GetHashCode();

                if (ReplyToCommentId != null)
                    hashCode = hashCode * 59 + ReplyToCommentId.GetHashCode();

                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> System.ComponentModel.DataAnnotations.IValidatableObject.Validate(
            System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
            // No validation rules apply; the sequence is always empty.
            yield break;
        }

        /// <summary>
        /// Assigned in CreateOfflineDataAsync and serialized with the request; ProcessAsync reads
        /// it to record the real comment id.
        /// </summary>
        [DataMember(Name = "temporaryId", EmitDefaultValue = false)]
        public string TemporaryId { get; set; }

        /// <summary>
        /// PostId must be non-null; a temporary post id is swapped for its real id when mapped and
        /// otherwise left unchanged. ReplyToCommentId may be null and gets the same treatment with
        /// the comment prefix. Unlike the change request, the original temporary ids are not kept
        /// anywhere.
        /// </summary>
        private void PrepareForProcessing()
        {
            if (PostId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.Post))) {
                var realIdForTemporaryId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(PostId);
                if (realIdForTemporaryId != null) {
                    PostId = realIdForTemporaryId;
                }
            }

            if (ReplyToCommentId != null && ReplyToCommentId.StartsWith(
                TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.Comment))) {
                var realReplyToCommentId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(ReplyToCommentId);
                if (realReplyToCommentId != null) {
                    ReplyToCommentId = realReplyToCommentId;
                }
            }
        }

        /// <summary>
        /// Rewrites TemporaryMediaItemIds into a new list. Prefixed temporary ids become their
        /// mapped real ids, prefixed ids with no mapping are dropped, and other ids pass through.
        /// Every entry must be non-null. Example: a, tmp1 (mapped to r1), tmp2 (unmapped) yields a,
        /// r1.
        /// </summary>
        private void PrepareImagesForProcessing()
        {
            if (TemporaryMediaItemIds != null) {
                var updatedTemporaryMediaItemIds = new List<string>();
                foreach (var temporaryMediaItemId in TemporaryMediaItemIds) {
                    if (temporaryMediaItemId.StartsWith(
                        TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.MediaItem))) {
                        var realIdForTemporaryId =
                            TemporaryIdManager.Instance.GetRealIdForTemporaryId(temporaryMediaItemId);
                        if (realIdForTemporaryId != null) {
                            updatedTemporaryMediaItemIds.Add(realIdForTemporaryId);
                        }
                    } else {
                        updatedTemporaryMediaItemIds.Add(temporaryMediaItemId);
                    }
                }

                TemporaryMediaItemIds = updatedTemporaryMediaItemIds;
            }
        }

        /// <summary>
        /// Relies on TemporaryId having been set by CreateOfflineDataAsync earlier; without it no
        /// mapping is recorded after sending.
        /// </summary>
        public async Task<object> ProcessAsync()
        {
            PrepareForProcessing();
            PrepareImagesForProcessing();
            PrepareDocumentsForProcessing();
            var result = await CommentService.Instance.SendClientCommentCreateRequestWithReplacingTemporaryCommentAsync(
                this);
            if (TemporaryId != null) {
                // Records the server's comment id for the temporary id, so other queued requests
                // that still hold the temporary comment id can resolve it later.
                TemporaryIdManager.Instance.AddRealIdForTemporaryId(TemporaryId, result.CommentId);
            }

            return result;
        }

        /// <summary>
        /// Creates the locally stored comment before the server has it, so it can be shown while
        /// the request waits.
        /// </summary>
        public async Task<object> CreateOfflineDataAsync()
        {
            PrepareForProcessing();

            // A new temporary id is drawn on every call; it becomes both the local comment's
            // primary key and the confirmation's CommentId.
            TemporaryId = TemporaryIdManager.Instance.GetTemporaryIdForType(TemporaryIdType.Comment);

            // Loads the person record for PlatformComponentsSettings.PersonId; it must exist,
            // since its fields are read below without a null check.
            var me = BaseDBInstance.RealmInstance.Find<ClientPerson>(PlatformComponentsSettings.PersonId);
            long now = DateTimeUtils.toUtcMillis(DateTime.Now);
            MediaItem profilePicture = null;
            // A copy of the profile picture is built only when the person has one with URLs. Every
            // size except ExtraSmall is filled from the thumbnail URL.
            if (me.ProfilePicture?.Urls != null) {
                profilePicture = new MediaItem()
                {
                    Id = me.ProfilePicture.Id,
                    Urls = new MediaItemUrls()
                    {
                        Thumbnail = me.ProfilePicture.Urls.Thumbnail,
                        ExtraSmall = me.ProfilePicture.Urls.ExtraSmall,
                        Small = me.ProfilePicture.Urls.Thumbnail,
                        Medium = me.ProfilePicture.Urls.Thumbnail,
                        Large = me.ProfilePicture.Urls.Thumbnail,
                        ExtraLarge = me.ProfilePicture.Urls.Thumbnail,
                        Original = me.ProfilePicture.Urls.Thumbnail
                    }
                };
                profilePicture.populateRealmCompatibleListsAndEnums();
            }

            // Builds one local media item per id in TemporaryMediaItemIds, using the id as-is and
            // a fixed thumbnail resource name; document ids get no local entries.
            List<MediaItem> temporaryMediaItem = new List<MediaItem>();

            if (TemporaryMediaItemIds != null) {
                TemporaryMediaItemIds?.ForEach(id =>
                {
                    temporaryMediaItem.Add(new MediaItem()
                    {
                        Id = id,
                        Urls = new MediaItemUrls()
                        {
                            Thumbnail = "placeholder_thumbnails_on_white"
                        }
                    });
                });
            }


            // The author reference uses the person's first name, id and shortened last name, and
            // now is the current time in UTC milliseconds.
            ClientComment comment = new ClientComment(TemporaryId, PostId,
                new ClientPersonReference(me.FirstName, me.Id, FormatLastName(me.LastName),
                    profilePicture), false, now, Text, temporaryMediaItem);
            
            await CommentService.Instance.PersistClientCommentAsync(comment);


            // The confirmation carries the temporary id, not a server id.
            return new ClientCommentCreateConfirmation() { CommentId = TemporaryId };
        }

        /// <summary>
        /// Only a comment created offline has a TemporaryId; without one nothing happens. The
        /// delete runs on a thread-pool task, and any exception is logged instead of rethrown.
        /// </summary>
        public async Task RemoveOfflineDataAsync()
        {
            if (TemporaryId != null) {
                await Task.Run(() =>
                {
                    try {
                        CommentService.Instance.DeleteClientComment(TemporaryId);
                    }
                    catch (Exception ex) {
                        Logger.Error("[ClientCommentCreateRequest.RemoveOfflineData] " + ex.Message, ex);
                    }
                });
            }
        }

        public Type GetReturnType()
        {
            return typeof(ClientCommentCreateConfirmation);
        }

        /// <summary>
        /// Failed create requests are always eligible for another attempt.
        /// </summary>
        public bool ShouldRetry()
        {
            return true;
        }

        public async Task HandleErrorAsync(RENLAVO.PlatformComponents.Service.Common.Exchange.Model.ErrorResponse error)
        {
            // Debounced per TemporaryId over one second. If TemporaryId is null, string
            // concatenation yields just "HandleError", so all such requests share one key.
            Debouncer.Debounce("HandleError" + TemporaryId, () =>
            {
                ErrorService.Instance.SendErrorEvent(this,
                    new ErrorService.ErrorEventArgs()
                    {
                        ErrorResponse = error,
                        Title = "Fehler",
                        Message = "Dein Kommentar konnte leider nicht erstellt werden, versuche es bitte später noch einmal",
                        CancelText = "OK",
                        ShowMessage = true
                    }, "HandleErrorAsync");
            },
                TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Does nothing; resolving real ids changes no entities that depend on this request.
        /// </summary>
        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {
        }
        
        /// <summary>
        /// Keeps the first character and appends a dot; a null or empty name gives an empty string.
        /// Example: "abc" becomes "a.".
        /// </summary>
        private string FormatLastName(string name)
        {
            return name?.Length > 0 ? name.Substring(0, 1) + "." : "";
        }

        /// <summary>
        /// Ids of document items to attach; they may mix temporary and real ids until
        /// PrepareDocumentsForProcessing runs.
        /// </summary>
        [DataMember(Name = "temporaryDocumentItemIds", EmitDefaultValue = false)]
        public List<string> TemporaryDocumentItemIds { get; set; }

        /// <summary>
        /// Same rewriting as PrepareImagesForProcessing, using the document-item prefix: mapped
        /// temporary ids are replaced, unmapped ones dropped, others kept, and every entry must be
        /// non-null.
        /// </summary>
        private void PrepareDocumentsForProcessing()
        {
            if (TemporaryDocumentItemIds != null) {
                var updatedTemporaryDocumentItemIds = new List<string>();
                foreach (var temporaryDocumentItemId in TemporaryDocumentItemIds) {
                    if (temporaryDocumentItemId.StartsWith(
                        TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.DocumentItem))) {
                        var realIdForTemporaryId =
                            TemporaryIdManager.Instance.GetRealIdForTemporaryId(temporaryDocumentItemId);
                        if (realIdForTemporaryId != null) {
                            updatedTemporaryDocumentItemIds.Add(realIdForTemporaryId);
                        }
                    } else {
                        updatedTemporaryDocumentItemIds.Add(temporaryDocumentItemId);
                    }
                }

                TemporaryDocumentItemIds = updatedTemporaryDocumentItemIds;
            }
        }
    }
}
