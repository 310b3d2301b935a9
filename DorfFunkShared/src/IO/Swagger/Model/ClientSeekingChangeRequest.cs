/*
 * Describes an edit to an existing seeking post that can be queued while offline.
 * CreateOfflineDataAsync applies the edit to the locally stored post at once. ProcessAsync later
 * sends the edit to the server, and RemoveOfflineDataAsync and HandleErrorAsync deal with cleanup
 * and failure. Before sending, temporary ids in PostId, in the media placeholders and in the
 * document placeholders are swapped for real ids through TemporaryIdManager, so an edit to a post
 * that was itself created offline can follow that post's create request. The original temporary
 * post id is kept in TemporaryId, which the cleanup and the error debounce key both read.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Settings;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Extensions;
using Realms;
using DorfFunkShared.Services;
using DorfFunkShared.Shared.Service.Model;
using DorfFunkShared.Services.Documents.Model;


namespace IO.Swagger.Model
{
    /// <summary>
    /// DataContract makes serialization opt-in, so only DataMember members are written, and
    /// Identifier and Retries never appear in the JSON.
    /// </summary>
    [DataContract]
    public class ClientSeekingChangeRequest : IEquatable<ClientSeekingChangeRequest>, IValidatableObject, IQueueableEvent
    {

        /// <summary>
        /// Always null; this queued event gives no identifier.
        /// </summary>
        public string Identifier { get { return null; } }

        /// <summary>
        /// Gets or Sets TradingCategory
        /// </summary>
        [DataMember(Name = "tradingCategory", EmitDefaultValue = false)]
        public TradingCategoryEnum? TradingCategory { get; set; }

        /// <summary>
        /// Gets or Sets TradingStatus
        /// </summary>
        [DataMember(Name = "tradingStatus", EmitDefaultValue = false)]
        public TradingStatusEnum? TradingStatus { get; set; }

        /// <summary>
        /// Starts as true and is not set by the constructor. With EmitDefaultValue false, a value
        /// of false is left out of the JSON, while true is written.
        /// </summary>
        [DataMember(Name = "useEmptyFields", EmitDefaultValue = false)]
        public bool UseEmptyFields { get; set; } = true;
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientSeekingChangeRequest" /> class.
        /// </summary>
        /// <param name="Date">Date.</param>
        /// <param name="MediaItemPlaceHolders">MediaItemPlaceHolders.</param>
        /// <param name="PostId">PostId.</param>
        /// <param name="Text">Text.</param>
        /// <param name="TradingCategory">TradingCategory.</param>
        /// <param name="TradingStatus">TradingStatus.</param>
        public ClientSeekingChangeRequest(long? Date = null, List<ClientMediaItemPlaceHolder> MediaItemPlaceHolders = null, string PostId = null, string Text = null, TradingCategoryEnum? TradingCategory = null, TradingStatusEnum? TradingStatus = null)
        {

            // A null argument leaves its property null, and EmitDefaultValue false then leaves it
            // out of the JSON. UseEmptyFields, TemporaryId and DocumentItemPlaceHolders are set
            // only through their properties.
            this.Date = Date;
            this.MediaItemPlaceHolders = MediaItemPlaceHolders;
            this.PostId = PostId;
            this.Text = Text;
            this.TradingCategory = TradingCategory;
            this.TradingStatus = TradingStatus;
        }

        /// <summary>
        /// Gets or Sets Date
        /// </summary>
        [DataMember(Name = "date", EmitDefaultValue = false)]
        public long? Date { get; set; }

        /// <summary>
        /// Gets or Sets MediaItemPlaceHolders
        /// </summary>
        [DataMember(Name = "mediaItemPlaceHolders", EmitDefaultValue = false)]
        public List<ClientMediaItemPlaceHolder> MediaItemPlaceHolders { get; set; }
        /// <summary>
        /// Gets or Sets PostId
        /// </summary>
        [DataMember(Name = "postId", EmitDefaultValue = false)]
        public string PostId { get; set; }
        /// <summary>
        /// Gets or Sets Text
        /// </summary>
        [DataMember(Name = "text", EmitDefaultValue = false)]
        public string Text { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Prints the six fields that Equals compares. The placeholder list is appended through
            // List's own ToString, so it shows its type name rather than its items.
            var sb = new StringBuilder();
            sb.Append("class ClientSeekingChangeRequest {\n");
            sb.Append("  Date: ").Append(Date).Append("\n");
            sb.Append("  MediaItemPlaceHolders: ").Append(MediaItemPlaceHolders).Append("\n");
            sb.Append("  PostId: ").Append(PostId).Append("\n");
            sb.Append("  Text: ").Append(Text).Append("\n");
            sb.Append("  TradingCategory: ").Append(TradingCategory).Append("\n");
            sb.Append("  TradingStatus: ").Append(TradingStatus).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Indented Newtonsoft output that uses the DataMember names, such as "postId" and
            // "tradingCategory".
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A null or differently typed argument becomes null through the as cast, and so
            // compares unequal.
            return this.Equals(input as ClientSeekingChangeRequest);
        }

        /// <summary>
        /// Returns true if ClientSeekingChangeRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientSeekingChangeRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientSeekingChangeRequest input)
        {
            if (input == null)
                return false;

            // Compares Date, MediaItemPlaceHolders (item by item, in order), PostId, Text,
            // TradingCategory and TradingStatus, and each clause treats two nulls as a match.
            // UseEmptyFields, TemporaryId, Retries and DocumentItemPlaceHolders take no part, so
            // two requests that differ only in those are equal.
            return
                (
                    this.Date == input.Date ||
                    (this.Date != null &&
                    this.Date.Equals(input.Date))
                ) &&
                (
                    this.MediaItemPlaceHolders == input.MediaItemPlaceHolders ||
                    this.MediaItemPlaceHolders != null &&
                    input.MediaItemPlaceHolders != null &&
                    this.MediaItemPlaceHolders.SequenceEqual(input.MediaItemPlaceHolders)
                ) &&
                (
                    this.PostId == input.PostId ||
                    (this.PostId != null &&
                    this.PostId.Equals(input.PostId))
                ) &&
                (
                    this.Text == input.Text ||
                    (this.Text != null &&
                    this.Text.Equals(input.Text))
                ) &&
                (
                    this.TradingCategory == input.TradingCategory ||
                    (this.TradingCategory != null &&
                    this.TradingCategory.Equals(input.TradingCategory))
                ) &&
                (
                    this.TradingStatus == input.TradingStatus ||
                    (this.TradingStatus != null &&
                    this.TradingStatus.Equals(input.TradingStatus))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // Starts at 41 and folds in each non-null field by multiplying by 59 and adding
                // that field's hash, in the same field order as Equals. Null fields are skipped,
                // not mixed in as zero. With only Date = 5 set, the result is 41 * 59 + 5 = 2424.
                int hashCode = 41;
                if (this.Date != null)
                    hashCode = hashCode * 59 + this.Date.GetHashCode();
                if (this.MediaItemPlaceHolders != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.MediaItemPlaceHolders);
                if (this.PostId != null)
                    hashCode = hashCode * 59 + this.PostId.GetHashCode();
                if (this.Text != null)
                    hashCode = hashCode * 59 + this.Text.GetHashCode();
                if (this.TradingCategory != null)
                    hashCode = hashCode * 59 + this.TradingCategory.GetHashCode();
                if (this.TradingStatus != null)
                    hashCode = hashCode * 59 + this.TradingStatus.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Reports no validation errors for any instance.
            yield break;
        }

        /// <summary>
        /// Receives the post's temporary id in PrepareForProcessing. RemoveOfflineDataAsync and
        /// HandleErrorAsync read it, and it is serialized as "temporaryId".
        /// </summary>
        [DataMember(Name = "temporaryId", EmitDefaultValue = false)]
        public string TemporaryId { get; set; }
        /// <summary>
        /// Has no DataMember attribute, so it is not part of the JSON.
        /// </summary>
        public int Retries { get; set; }
        /// <summary>
        /// PostId must be non-null here. If it carries the seeking-post temporary prefix, the
        /// temporary value is saved in TemporaryId, and PostId is replaced by the mapped real id
        /// when the manager knows one. Any other PostId is left as it is.
        /// </summary>
        private void PrepareForProcessing()
        {
            if (this.PostId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.ClientPostSeeking)))
            {
                TemporaryId = PostId;
                // Null while the create request for this post has not yet registered its server
                // id; PostId then stays temporary.
                var realId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(PostId);
                if (realId != null)
                {
                    PostId = realId;
                }
            }

        }
        /// <summary>
        /// Rebuilds the media placeholder list. A placeholder whose TemporaryMediaItemId has the
        /// media temporary prefix is replaced by a new placeholder that holds the resolved real id,
        /// or is dropped if no real id is known. Every other placeholder is kept as it is, in
        /// order. For example, [temp A mapped to r1, temp B unmapped, plain C] becomes [r1, C]. A
        /// null list stays null.
        /// </summary>
        private void PrepareImagesForProcessing()
        {
            if (MediaItemPlaceHolders != null)
            {
                var prepared = new List<ClientMediaItemPlaceHolder>();
                foreach (var mediaItemPlaceHolder in this.MediaItemPlaceHolders)
                {
                    if (mediaItemPlaceHolder.TemporaryMediaItemId != null && mediaItemPlaceHolder.TemporaryMediaItemId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.ClientMediaItem)))
                    {
                        var realIdForTempMediaItem = TemporaryIdManager.Instance.GetRealIdForTemporaryId(mediaItemPlaceHolder.TemporaryMediaItemId);
                        if (realIdForTempMediaItem != null)
                        {
                            // The replacement is built with two null constructor arguments, and
                            // the real id is stored in its TemporaryMediaItemId property.
                            prepared.Add(new ClientMediaItemPlaceHolder(null, null) { TemporaryMediaItemId = realIdForTempMediaItem });
                        }
                    }
                    else
                    {
                        prepared.Add(mediaItemPlaceHolder);
                    }
                }
                // A new list is assigned, so the list object passed in through the constructor is
                // not modified.
                MediaItemPlaceHolders = prepared;
            }

        }
        /// <summary>
        /// Resolves ids before sending: the post id first, then the media placeholders, then the
        /// document placeholders. The server thus receives real ids wherever the manager has them,
        /// and the seeking service's result is returned unchanged.
        /// </summary>
        public async Task<object> ProcessAsync()
        {
            this.PrepareForProcessing();
            this.PrepareImagesForProcessing();
            this.PrepareDocumentsForProcessing();
            return await SeekingService.Instance.SendClientSeekingChangeRequestAsync(this);
        }
        /// <summary>
        /// Applies the edit to the locally stored post. PrepareForProcessing runs first, so Realm
        /// is searched with the real post id when one is known, and TemporaryId is filled.
        /// </summary>
        public async Task<object> CreateOfflineDataAsync()
        {
            this.PrepareForProcessing();
            var realm = BaseDBInstance.RealmInstance;
            // The write below reads post.Seeking, so both the post and its seeking must exist
            // locally under this id.
            var post = realm.Find<ClientPost>(this.PostId);
            realm.Write(() =>
            {
                post.Seeking.Text = Text;
                post.Seeking.LastModified = DateTimeUtils.toUtcMillis(DateTime.Now);
                // A missing category or status falls back to GENERAL or OPEN here, whereas in the
                // request sent to the server null fields are simply left out.
                post.Seeking.TradingCategoryEnumValue = TradingCategory ?? DorfFunkShared.Shared.Service.Model.TradingCategoryEnum.GENERAL;
                post.Seeking.TradingStatusEnumValue = this.TradingStatus ?? DorfFunkShared.Shared.Service.Model.TradingStatusEnum.OPEN;
                // Copies the current images before the stored list is cleared, because the loop
                // below reads them after it is emptied.
                var oldImages = new List<MediaItem>(post.ImagesList);
                post.ImagesList.Clear();
                // Puts back only those images whose Id equals the MediaItemId of some placeholder,
                // keeping their old order. With a null or empty placeholder list, the post ends up
                // with no images, and no new images are added here.
                if (MediaItemPlaceHolders != null && MediaItemPlaceHolders.Count > 0)
                {
                    foreach (var mediaItem in oldImages)
                    {
                        if (MediaItemPlaceHolders.FirstOrDefault(p => mediaItem.Id.Equals(p.MediaItemId)) != null)
                        {
                            post.ImagesList.Add(mediaItem);
                        }
                    }
                }

                // Writes the post back with update true, inside the same write transaction as the
                // changes above.
                realm.Add(post, update: true);
            });
            // Refreshes this Realm instance before listeners are told that the post changed.
            realm.Refresh();
            // Notifies listeners under the possibly resolved PostId, which is also put in the
            // returned confirmation. Date, UseEmptyFields and the document placeholders are not
            // applied locally.
            PostService.Instance.TriggerClientPostRetrieved(this.PostId);
            return new ClientPostChangeConfirmation(this.PostId);
        }
        /// <summary>
        /// Undoes the local effects. Any local copy under the temporary id is deleted, and when
        /// PostId is not a client-post temporary id, the post is fetched again from the server. Any
        /// exception is logged and not rethrown.
        /// </summary>
        public async Task RemoveOfflineDataAsync()
        {
            try
            {
                if (TemporaryId != null)
                {
                    PostService.Instance.DeleteClientPost(TemporaryId, true);
                }

                // PostId must be non-null here.
                if (!this.PostId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.ClientPost)))
                {
                    await PostService.Instance.FetchClientPostAsync(this.PostId);
                }
            }catch(Exception e)
            {
                de.bravavex.vellania.dd.BaseComponents.Logger.Error("[ClientSeekingChangeRequest.RemoveOfflineData] " + e.Message, e);
            }

        }

        public Type GetReturnType()
        {
            return typeof(ClientPostChangeConfirmation);
        }
        /// <summary>
        /// Always asks for a retry after a failure.
        /// </summary>
        public bool ShouldRetry()
        {
            return true;
        }

        /// <summary>
        /// Sends one user-facing error event, whose German message says the seeking could not be
        /// changed.
        /// </summary>
        public async Task HandleErrorAsync(ErrorResponse error)
        {
            // The key is "HandleError" plus TemporaryId, or plus PostId when TemporaryId is null,
            // and it goes to the debouncer with a one-second window.
            Debouncer.Debounce("HandleError" + (TemporaryId ?? PostId), () => {
                ErrorService.Instance.SendErrorEvent(this, new ErrorService.ErrorEventArgs { ErrorResponse = error, Title = "Fehler", Message = "Dein " + ClientPost.PostTypeEnumToItemName(ClientPost.PostTypeEnum.SEEKING) + " konnte leider nicht geändert werden, versuche es bitte später noch einmal", CancelText = "OK", ShowMessage = true }, "HandleErrorAsync");
            }, TimeSpan.FromSeconds(1));

        }

        /// <summary>
        /// Leaves the resolver unused; ids in this request are resolved by the Prepare methods
        /// during ProcessAsync.
        /// </summary>
        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {
        }
        #region documents
        /// <summary>
        /// Placeholders for attached documents, serialized as "documentItemPlaceHolders". They are
        /// left out of Equals, GetHashCode and ToString.
        /// </summary>
        [DataMember(Name = "documentItemPlaceHolders", EmitDefaultValue = false)]
        public List<ClientDocumentItemPlaceHolder> DocumentItemPlaceHolders { get; set; }
        /// <summary>
        /// Performs the same rewrite as PrepareImagesForProcessing, for document placeholders. An
        /// entry with the document temporary prefix becomes a new placeholder holding the real id
        /// in TemporaryDocumentItemId, or is dropped when no real id is known; other entries are
        /// kept in order.
        /// </summary>
        private void PrepareDocumentsForProcessing()
        {
            if (DocumentItemPlaceHolders != null)
            {
                var prepared = new List<ClientDocumentItemPlaceHolder>();
                foreach (var documentItemPlaceHolder in this.DocumentItemPlaceHolders)
                {
                    if (documentItemPlaceHolder.TemporaryDocumentItemId != null && documentItemPlaceHolder.TemporaryDocumentItemId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.ClientDocumentItem)))
                    {
                        var realIdForTempDocument = TemporaryIdManager.Instance.GetRealIdForTemporaryId(documentItemPlaceHolder.TemporaryDocumentItemId);
                        if (realIdForTempDocument != null)
                        {
                            prepared.Add(new ClientDocumentItemPlaceHolder(null,null) { TemporaryDocumentItemId = realIdForTempDocument });
                        }
                    }
                    else
                    {
                        prepared.Add(documentItemPlaceHolder);
                    }
                }
                DocumentItemPlaceHolders = prepared;
            }
        }
        #endregion
    }
}
