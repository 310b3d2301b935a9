/*
 * Queues a change to an existing offer post, carrying its new text, date, trading category and
 * status, and media and document placeholders. CreateOfflineDataAsync applies the change to the
 * local Realm copy of the post and returns a confirmation. ProcessAsync swaps temporary post,
 * media and document ids for real ones where TemporaryIdManager knows them, then sends the request
 * itself through OfferService. Both methods start with PrepareForProcessing, so PostId may already
 * hold the real id by the time the other one runs. RemoveOfflineDataAsync deletes a temporary
 * local post and refetches the real one, and HandleErrorAsync raises a debounced error event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RENLAVO.PlatformComponents.Settings;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using IO.Swagger.Model;
using de.bravavex.vellania.dd.BaseComponents;
using Realms;
using RENLAVO.PlatformComponents.Service;
using DorfFunkShared.Services;
using DorfFunkShared.Shared.Service.Model;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using RENLAVO.PlatformComponents.Extensions;
using System.Runtime.Serialization;
using DorfFunkShared.Services.Documents.Model;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Request to change an existing offer.
    /// </summary>
    [DataContract]
    public class ClientOfferChangeRequest : IEquatable<ClientOfferChangeRequest>, IValidatableObject, IQueueableEvent
    {

        /// <summary>
        /// This identifier is used to distinguish objects with the same content.
        /// </summary>
        public string Identifier => null;

        /// <summary>
        /// Gets or Sets TradingCategory
        /// </summary>
        [DataMember(Name = "tradingCategory", EmitDefaultValue = false)]
        public TradingCategoryEnum? TradingCategory { get; set; }
        /// <summary>
        /// Gets or Sets TradingStatus
        /// </summary>
        [DataMember(Name = "tradingStatus", EmitDefaultValue = false)]
        public TradingStatusEnum? TradingStatus{ get; set; }

        /// <summary>
        /// This flag is to indicate if empty fields of this object should be removed or used to clear parts of the server's data
        /// </summary>
        [DataMember(Name = "useEmptyFields", EmitDefaultValue = false)]
        public bool UseEmptyFields { get; set; } = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientOfferChangeRequest" /> class.
        /// </summary>
        /// <param name="Date">Date.</param>
        /// <param name="MediaItemPlaceHolders">MediaItemPlaceHolders.</param>
        /// <param name="PostId">PostId.</param>
        /// <param name="Text">Text.</param>
        /// <param name="TradingCategory">TradingCategory.</param>
        /// <param name="TradingStatus">TradingStatus.</param>
        public ClientOfferChangeRequest(long? Date = default(long?), List<ClientMediaItemPlaceHolder> MediaItemPlaceHolders = default(List<ClientMediaItemPlaceHolder>), string PostId = default(string), string Text = default(string), TradingCategoryEnum? TradingCategory = default(TradingCategoryEnum?), TradingStatusEnum? TradingStatus = default(TradingStatusEnum?))
        {
            // Only these six fields come from the constructor. UseEmptyFields stays true from its
            // initializer, and DocumentItemPlaceHolders and TemporaryId stay null until they are
            // set afterwards.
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
            // Lists the six constructor fields. The placeholder list is appended through its own
            // ToString, which for a List<T> prints the type name, not the items.
            var sb = new StringBuilder();
            sb.Append("class ClientOfferChangeRequest {\n");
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
            // Newtonsoft honours the DataContract and DataMember attributes, so only marked
            // members are written, under their DataMember names. Identifier and Retries are left
            // out, and EmitDefaultValue = false drops nulls and also drops UseEmptyFields when it
            // is false.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as-cast gives null for any other type, and the typed overload turns that null
            // into false.
            return this.Equals(input as ClientOfferChangeRequest);
        }

        /// <summary>
        /// Returns true if ClientOfferChangeRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientOfferChangeRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientOfferChangeRequest input)
        {
            // A null argument is never equal, even to an instance whose fields are all null.
            if (input == null)
                return false;

            // A field matches when both sides are equal by ==, which includes both being null, or
            // when this side is non-null and Equals the other. The placeholder lists are compared
            // item by item in order with SequenceEqual. UseEmptyFields, DocumentItemPlaceHolders,
            // TemporaryId and Retries are not compared.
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
                // Null fields are skipped. For example, with only PostId set the result is 41 * 59
                // + PostId.GetHashCode(), which is 2419 + that hash, wrapping on overflow. The
                // fields hashed are the same ones Equals compares, so equal requests get equal
                // hashes.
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
            // Yields no results, so validation of this object always passes.
            yield break;
        }

        #region Processing

        /// <summary>
        /// This is an internal reference to an object and needs to be used when this object is referenced in another object before it gets an ID.
        /// To do this just add a DataMember to the object to be serialized.
        /// </summary>
        [DataMember(Name = "temporaryId", EmitDefaultValue = false)]
        public string TemporaryId { get; set; }

        /// <summary>
        /// The number of times this event has been processed already.
        /// </summary>
        public int Retries { get; set; }

        /// <summary>
        /// Resolves real ids for all attributes, which use an TemporaryId to reference unfinished entities.
        /// </summary>
        private void PrepareForProcessing()
        {
            // PostId must be non-null here, because StartsWith is called on it directly. The
            // temporary id is kept in TemporaryId for RemoveOfflineDataAsync and HandleErrorAsync.
            // PostId is only replaced once a real id is known; until then it keeps the temporary
            // value.
            if (PostId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.POST)))
            {
                TemporaryId = PostId;
                string realLocalId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(PostId);
                if (realLocalId != null)
                {
                    PostId = realLocalId;
                }
            }
        }

        /* <summary>
         * Resolves real ids for all image attributes.
         * </summary>
         */
        private void PrepareImagesForProcessing()
        {
            // Builds a new list. A placeholder whose TemporaryMediaItemId has the media prefix and
            // resolves becomes a new placeholder with the real id in TemporaryMediaItemId and a
            // null MediaItemId. One that does not resolve is dropped, and any other placeholder is
            // kept as it is. For example, [resolved temp, unresolved temp, plain] gives two
            // entries.
            if (MediaItemPlaceHolders != null)
            {
                List<ClientMediaItemPlaceHolder> newMediaItemPlaceHolders = new List<ClientMediaItemPlaceHolder>();
                foreach (ClientMediaItemPlaceHolder mediaItemPlaceHolder in MediaItemPlaceHolders)
                {
                    if (mediaItemPlaceHolder.TemporaryMediaItemId != null &&
                        mediaItemPlaceHolder.TemporaryMediaItemId.StartsWith(
                            TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.MEDIA_ITEM)))
                    {
                        string realMediaItemId =
                            TemporaryIdManager.Instance.GetRealIdForTemporaryId(
                                mediaItemPlaceHolder.TemporaryMediaItemId);
                        if (realMediaItemId != null)
                        {
                            ClientMediaItemPlaceHolder realMediaItemPlaceHolder =
                                new ClientMediaItemPlaceHolder(MediaItemId: null, TemporaryMediaItemId: null)
                                {
                                    TemporaryMediaItemId = realMediaItemId
                                };
                            newMediaItemPlaceHolders.Add(realMediaItemPlaceHolder);
                        }
                        
                    }
                    else
                    {
                        newMediaItemPlaceHolders.Add(mediaItemPlaceHolder);
                    }
                }
                // Assigns a new list rather than editing the old one, so a list passed in by the
                // caller is left unchanged.
                MediaItemPlaceHolders = newMediaItemPlaceHolders;
            }
        }

        public async Task<object> ProcessAsync()
        {
            // Ids are resolved before sending because the service receives this object and sends
            // its fields as they are at that moment.
            PrepareForProcessing();
            PrepareImagesForProcessing();
            PrepareDocumentsForProcessing();
            return await OfferService.Instance.SendClientOfferChangeRequestAsync(this);
        }

        public async Task<object> CreateOfflineDataAsync()
        {
            // Resolves PostId first, so the Realm lookup uses the real id if one is already known.
            PrepareForProcessing();

            Realm realm = BaseDBInstance.RealmInstance;

            ClientPost clientOfferPost = realm.Find<ClientPost>(PostId);

            realm.Write(() =>
            {

                clientOfferPost.Offer.Text = Text;
                clientOfferPost.Offer.LastModified = DateTimeUtils.toUtcMillis(DateTime.Now);

                // When the request leaves them unset, the local offer falls back to GENERAL and
                // OPEN, so it always ends up with a category and a status.
                clientOfferPost.Offer.TradingCategoryEnumValue = TradingCategory ?? DorfFunkShared.Shared.Service.Model.TradingCategoryEnum.GENERAL;
                clientOfferPost.Offer.TradingStatusEnumValue = TradingStatus ?? DorfFunkShared.Shared.Service.Model.TradingStatusEnum.OPEN;

                // Takes a copy before the Clear, because clearing the managed list would otherwise
                // lose the items the loop below matches against.
                List<MediaItem> oldMediaItems = new List<MediaItem>(clientOfferPost.ImagesList);

                clientOfferPost.ImagesList.Clear();

                // Only old images whose Id equals some placeholder's MediaItemId are put back.
                // Placeholders carrying just a TemporaryMediaItemId add nothing here. For example,
                // old [A, B] with one placeholder for A leaves [A]. A null or empty placeholder
                // list leaves no images.
                if (MediaItemPlaceHolders != null && MediaItemPlaceHolders.Count > 0)
                {
                    foreach (MediaItem mediaItem in oldMediaItems)
                    {
                        ClientMediaItemPlaceHolder placeholder =
                            MediaItemPlaceHolders.FirstOrDefault(p => mediaItem.Id.Equals(p.MediaItemId));

                        if (placeholder != null)
                        {
                            clientOfferPost.ImagesList.Add(mediaItem);
                        }
                    }
                }

                // add the potentially already existing post to make sure it will be updated
                realm.Add(clientOfferPost, update: true);

            });

            // Moves this Realm instance to the latest version so that the committed write is
            // visible before listeners are told about the post.
            realm.Refresh();

            // Raised for whatever PostId holds now, which is either the real id or the unresolved
            // temporary one.
            PostService.Instance.TriggerClientPostRetrieved(this.PostId);

            // The confirmation carries the same PostId that the local copy was looked up by.
            return new ClientPostChangeConfirmation(PostId);
        }

        public async Task RemoveOfflineDataAsync()
        {
            try
            {
                // remove temporary client post if changed
                if (TemporaryId != null)
                {
                    // TemporaryId is only set when PrepareForProcessing found a temporary post id,
                    // so a request that never had one deletes nothing here.
                    PostService.Instance.DeleteClientPost(TemporaryId, true);
                }

                // default(TemporaryIdType) is the enum's zero member. The post is refetched from
                // the server only when PostId lacks that member's prefix. Any exception from the
                // delete or the fetch is logged and swallowed.
                if (!this.PostId.StartsWith(TemporaryIdManager.Instance
                    .GetPrefixForTemporaryIdType(default(TemporaryIdType))))
                {
                    await PostService.Instance.FetchClientPostAsync(PostId);
                }
            }
            catch (Exception e)
            {
                Logger.Error("[ClientOfferChangeRequest.RemoveOfflineData] " + e.Message, e);
            }
        }

        public Type GetReturnType()
        {
            // Names ClientPostChangeConfirmation as the result type, which is also the type
            // CreateOfflineDataAsync returns.
            return typeof(ClientPostChangeConfirmation);
        }

        public bool ShouldRetry()
        {
            // Always allows a retry, whatever the error.
            return true;
        }

        public async Task HandleErrorAsync(ErrorResponse error)
        {
            // The debounce key uses TemporaryId when it is set and PostId otherwise, so failures
            // for the same post share one key within the one-second window. The user-facing text
            // is in German.
            Debouncer.Debounce("HandleError" + (TemporaryId ?? PostId), () =>
            {
                ErrorService.Instance.SendErrorEvent(this, new ErrorService.ErrorEventArgs()
                {
                    ErrorResponse = error,
                    Title = "Fehler",
                    Message = "Dein "
                              + ClientPost.PostTypeEnumToItemName(ClientPost.PostTypeEnum.OFFER)
                              + " konnte leider nicht geändert werden, versuche es bitte später noch einmal",
                    CancelText = "OK",
                    ShowMessage = true
                }, "HandleErrorAsync");
            }, TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// A change request creates no entity that other requests could refer to, so there are no
        /// ids to pass on.
        /// </summary>
        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {
            // nothing to update
        }

        /// <summary>
        /// Not set by the constructor, and not part of Equals, GetHashCode or ToString.
        /// </summary>
        [DataMember(Name = "documentItemPlaceHolders", EmitDefaultValue = false)]
        public List<ClientDocumentItemPlaceHolder> DocumentItemPlaceHolders { get; set; }

        /// <summary>
        /// Works like PrepareImagesForProcessing but uses the document prefix. A resolved entry
        /// becomes a new placeholder with a null subject and document id and the real id in
        /// TemporaryDocumentItemId. An unresolved temporary entry is dropped.
        /// </summary>
        private void PrepareDocumentsForProcessing()
        {
            if (DocumentItemPlaceHolders != null)
            {
                List<ClientDocumentItemPlaceHolder> newDocumentItemPlaceHolders = new List<ClientDocumentItemPlaceHolder>();
                foreach (ClientDocumentItemPlaceHolder documentItemPlaceHolder in DocumentItemPlaceHolders)
                {
                    if (documentItemPlaceHolder.TemporaryDocumentItemId != null &&
                        documentItemPlaceHolder.TemporaryDocumentItemId.StartsWith(
                            TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.DOCUMENT_ITEM)))
                    {
                        string realDocumentItemId =
                            TemporaryIdManager.Instance.GetRealIdForTemporaryId(
                                documentItemPlaceHolder.TemporaryDocumentItemId);
                        if (realDocumentItemId != null)
                        {
                            ClientDocumentItemPlaceHolder realMediaItemPlaceHolder =
                                new ClientDocumentItemPlaceHolder(subject: null, documentItemId: null)
                                {
                                    TemporaryDocumentItemId = realDocumentItemId
                                };
                            newDocumentItemPlaceHolders.Add(realMediaItemPlaceHolder);
                        }

                    }
                    else
                    {
                        newDocumentItemPlaceHolders.Add(documentItemPlaceHolder);
                    }
                }
                DocumentItemPlaceHolders = newDocumentItemPlaceHolders;
            }
        }

        #endregion Processing
    }
}
