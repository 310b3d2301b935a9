/*
 * Carries a client's edit to a happening post as a JSON data contract, and also acts as a
 * queueable event that can be applied locally first and sent to the server later. `ProcessAsync`
 * first swaps temporary IDs for real ones. It does this for the post in `PostId` and for the media
 * and document placeholders. It then hands the request itself to `HappeningService`.
 * `CreateOfflineDataAsync` writes the same changes into the local Realm copy of the post right
 * away. `RemoveOfflineDataAsync` deletes or refreshes that local copy. `PrepareForProcessing` is
 * the shared step that may rewrite `PostId` and fill `TemporaryId`, and the cleanup,
 * error-debounce and confirmation code reads both afterwards.
 */
using System.Linq;
using System.Text;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using IO.Swagger.Model;
using System.Runtime.CompilerServices;
using DorfFunkShared.Services.Documents;
using RENLAVO.PlatformComponents.RestEventQueueing;
using de.bravavex.vellania.dd.BaseComponents;
using Realms;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using System.Threading.Tasks;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Documents.Model;
using RENLAVO.PlatformComponents.Service;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Only members marked with `DataMember` take part in serialization, under the camel-case names
    /// given. With `EmitDefaultValue=false`, null properties are left out of the output.
    /// </summary>
    [DataContract]
    public class ClientHappeningChangeRequest : IEquatable<ClientHappeningChangeRequest>, IValidatableObject, IQueueableEvent
    { 


        /// <summary>
        /// Initializes a new instance of the <see cref="ClientHappeningChangeRequest" /> class.
        /// </summary>
        /// <param name="AllDayEvent">AllDayEvent (default to false).</param>
        /// <param name="CustomLocationDefinition">CustomLocationDefinition.</param>
        /// <param name="DocumentItemPlaceHolders">DocumentItemPlaceHolders.</param>
        /// <param name="EndTime">EndTime.</param>
        /// <param name="MediaItemPlaceHolders">MediaItemPlaceHolders.</param>
        /// <param name="PostId">PostId.</param>
        /// <param name="RemoveCustomAddress">RemoveCustomAddress.</param>
        /// <param name="StartTime">StartTime.</param>
        /// <param name="Text">Text.</param>
        /// <param name="UseEmptyFields">UseEmptyFields.</param>
        /// <param name="VenueLocationDefinition">VenueLocationDefinition.</param>
        [JsonConstructorAttribute]
        protected ClientHappeningChangeRequest() { }
        /// <summary>
        /// Every argument defaults to null, so callers set only the fields they change. The
        /// properties are assigned as given, with no copying or checks.
        /// </summary>
        public ClientHappeningChangeRequest(bool? AllDayEvent = default(bool?), ClientLocationDefinition CustomLocationDefinition = default(ClientLocationDefinition), List<ClientDocumentItemPlaceHolder> DocumentItemPlaceHolders = default(List<ClientDocumentItemPlaceHolder>), long? EndTime = default(long?), List<ClientMediaItemPlaceHolder> MediaItemPlaceHolders = default(List<ClientMediaItemPlaceHolder>), string PostId = default(string), bool? RemoveCustomAddress = default(bool?), long? StartTime = default(long?), string Text = default(string), bool? UseEmptyFields = default(bool?), ClientLocationDefinition VenueLocationDefinition = default(ClientLocationDefinition))
        {
            this.PostId = PostId;
            this.AllDayEvent = AllDayEvent;
            this.CustomLocationDefinition = CustomLocationDefinition;
            this.DocumentItemPlaceHolders = DocumentItemPlaceHolders;
            this.EndTime = EndTime;
            this.MediaItemPlaceHolders = MediaItemPlaceHolders;
            this.RemoveCustomAddress = RemoveCustomAddress;
            this.StartTime = StartTime;
            this.Text = Text;
            this.UseEmptyFields = UseEmptyFields;
            this.VenueLocationDefinition = VenueLocationDefinition;
        }
        
        /// <summary>
        /// Gets or Sets AllDayEvent
        /// </summary>
        [DataMember(Name="allDayEvent", EmitDefaultValue=false)]
        public bool? AllDayEvent { get; set; }

        /// <summary>
        /// Gets or Sets CustomLocationDefinition
        /// </summary>
        [DataMember(Name="customLocationDefinition", EmitDefaultValue=false)]
        public ClientLocationDefinition CustomLocationDefinition { get; set; }

        /// <summary>
        /// Gets or Sets DocumentItemPlaceHolders
        /// </summary>
        [DataMember(Name = "documentItemPlaceHolders", EmitDefaultValue = false)]
        public List<ClientDocumentItemPlaceHolder> DocumentItemPlaceHolders { get; set; }

        /// <summary>
        /// Gets or Sets EndTime
        /// </summary>
        [DataMember(Name="endTime", EmitDefaultValue=false)]
        public long? EndTime { get; set; }

        /// <summary>
        /// Gets or Sets MediaItemPlaceHolders
        /// </summary>
        [DataMember(Name="mediaItemPlaceHolders", EmitDefaultValue=false)]
        public List<ClientMediaItemPlaceHolder> MediaItemPlaceHolders { get; set; }

        /// <summary>
        /// Gets or Sets PostId
        /// </summary>
        [DataMember(Name="postId", EmitDefaultValue=false)]
        public string PostId { get; set; }

        /// <summary>
        /// Gets or Sets RemoveCustomAddress
        /// </summary>
        [DataMember(Name="removeCustomAddress", EmitDefaultValue=false)]
        public bool? RemoveCustomAddress { get; set; }

        /// <summary>
        /// Gets or Sets StartTime
        /// </summary>
        [DataMember(Name="startTime", EmitDefaultValue=false)]
        public long? StartTime { get; set; }

        /// <summary>
        /// Gets or Sets Text
        /// </summary>
        [DataMember(Name="text", EmitDefaultValue=false)]
        public string Text { get; set; }

        /// <summary>
        /// Gets or Sets UseEmptyFields
        /// </summary>
        [DataMember(Name="useEmptyFields", EmitDefaultValue=false)]
        public bool? UseEmptyFields { get; set; }

        /// <summary>
        /// Gets or Sets VenueLocationDefinition
        /// </summary>
        [DataMember(Name="venueLocationDefinition", EmitDefaultValue=false)]
        public ClientLocationDefinition VenueLocationDefinition { get; set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // `Append(object)` adds nothing for a null value. Nested objects and lists appear
            // through their own `ToString`, so a `List<T>` prints its type name rather than its
            // items.
            var sb = new StringBuilder();
            sb.Append("class ClientHappeningChangeRequest {\n");
            sb.Append("  AllDayEvent: ").Append(AllDayEvent).Append("\n");
            sb.Append("  CustomLocationDefinition: ").Append(CustomLocationDefinition).Append("\n");
            sb.Append("  DocumentItemPlaceHolders: ").Append(DocumentItemPlaceHolders).Append("\n");
            sb.Append("  EndTime: ").Append(EndTime).Append("\n");
            sb.Append("  MediaItemPlaceHolders: ").Append(MediaItemPlaceHolders).Append("\n");
            sb.Append("  PostId: ").Append(PostId).Append("\n");
            sb.Append("  RemoveCustomAddress: ").Append(RemoveCustomAddress).Append("\n");
            sb.Append("  StartTime: ").Append(StartTime).Append("\n");
            sb.Append("  Text: ").Append(Text).Append("\n");
            sb.Append("  UseEmptyFields: ").Append(UseEmptyFields).Append("\n");
            sb.Append("  VenueLocationDefinition: ").Append(VenueLocationDefinition).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Json.NET follows the `DataMember` names and skips null members because of
            // `EmitDefaultValue=false`. `TemporaryId` is included when set.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The `as` cast turns any object that is not this type into null, and the typed
            // overload returns false for null.
            return this.Equals(input as ClientHappeningChangeRequest);
        }

        /// <summary>
        /// Returns true if ClientHappeningChangeRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientHappeningChangeRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientHappeningChangeRequest input)
        {
            if (input == null)
                return false;

            // Scalar and object fields match when both are null or `Equals` holds. The two lists
            // are compared element by element with `SequenceEqual`. Two null lists count as equal,
            // but one null and one empty list do not: `null` vs `new List()` fails both branches.
            return 
                (
                    this.AllDayEvent == input.AllDayEvent ||
                    (this.AllDayEvent != null &&
                    this.AllDayEvent.Equals(input.AllDayEvent))
                ) && 
                (
                    this.CustomLocationDefinition == input.CustomLocationDefinition ||
                    (this.CustomLocationDefinition != null &&
                    this.CustomLocationDefinition.Equals(input.CustomLocationDefinition))
                ) && 
                (
                    this.DocumentItemPlaceHolders == input.DocumentItemPlaceHolders ||
                    this.DocumentItemPlaceHolders != null &&
                    input.DocumentItemPlaceHolders != null &&
                    this.DocumentItemPlaceHolders.SequenceEqual(input.DocumentItemPlaceHolders)
                ) && 
                (
                    this.EndTime == input.EndTime ||
                    (this.EndTime != null &&
                    this.EndTime.Equals(input.EndTime))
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
                    this.RemoveCustomAddress == input.RemoveCustomAddress ||
                    (this.RemoveCustomAddress != null &&
                    this.RemoveCustomAddress.Equals(input.RemoveCustomAddress))
                ) && 
                (
                    this.StartTime == input.StartTime ||
                    (this.StartTime != null &&
                    this.StartTime.Equals(input.StartTime))
                ) && 
                (
                    this.Text == input.Text ||
                    (this.Text != null &&
                    this.Text.Equals(input.Text))
                ) && 
                (
                    this.UseEmptyFields == input.UseEmptyFields ||
                    (this.UseEmptyFields != null &&
                    this.UseEmptyFields.Equals(input.UseEmptyFields))
                ) && 
                (
                    this.VenueLocationDefinition == input.VenueLocationDefinition ||
                    (this.VenueLocationDefinition != null &&
                    this.VenueLocationDefinition.Equals(input.VenueLocationDefinition))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Wrapping on overflow is intended here, because the running product quickly exceeds
            // the `int` range.
            unchecked // Overflow is fine, just wrap
            {
                // Starts at 41. Each non-null field in declaration order does `hash = hash * 59 +
                // fieldHash`, and null fields are skipped. With only `PostId` set the result is
                // `41 * 59 + PostId.GetHashCode()`, which is `2419 + PostId.GetHashCode()`.
                int hashCode = 41;
                if (this.AllDayEvent != null)
                    hashCode = hashCode * 59 + this.AllDayEvent.GetHashCode();
                if (this.CustomLocationDefinition != null)
                    hashCode = hashCode * 59 + this.CustomLocationDefinition.GetHashCode();
                // Lists go through `Enumerables.SequenceHashCode` instead of `List.GetHashCode`,
                // to pair with the element-wise `SequenceEqual` in `Equals`.
                if (this.DocumentItemPlaceHolders != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.DocumentItemPlaceHolders);
                if (this.EndTime != null)
                    hashCode = hashCode * 59 + this.EndTime.GetHashCode();
                if (this.MediaItemPlaceHolders != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.MediaItemPlaceHolders);
                if (this.PostId != null)
                    hashCode = hashCode * 59 + this.PostId.GetHashCode();
                if (this.RemoveCustomAddress != null)
                    hashCode = hashCode * 59 + this.RemoveCustomAddress.GetHashCode();
                if (this.StartTime != null)
                    hashCode = hashCode * 59 + this.StartTime.GetHashCode();
                if (this.Text != null)
                    hashCode = hashCode * 59 + this.Text.GetHashCode();
                if (this.UseEmptyFields != null)
                    hashCode = hashCode * 59 + this.UseEmptyFields.GetHashCode();
                if (this.VenueLocationDefinition != null)
                    hashCode = hashCode * 59 + this.VenueLocationDefinition.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No rules are declared, so validation always yields an empty result.
            yield break;
        }

        /// <summary>
        /// Filled by `PrepareForProcessing` with the temporary happening ID that `PostId` held
        /// before it was resolved. `RemoveOfflineDataAsync` uses it to delete the local placeholder
        /// post, and `HandleErrorAsync` uses it in the debounce key. It is serialized as
        /// `temporaryId`, so it survives when the queued event is stored as JSON.
        /// </summary>
        [DataMember(Name = "temporaryId", EmitDefaultValue = false)]
        public string TemporaryId { get; set; }

        /// <summary>
        /// Always null for this event type.
        /// </summary>
        public string Identifier
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// `PostId` must be non-null here, since `StartsWith` is called on it directly. Only a
        /// `PostId` carrying the happening temporary-ID prefix is touched. If the manager knows the
        /// real ID, `PostId` is replaced and the temporary one moves to `TemporaryId`. If it does
        /// not, `PostId` keeps the temporary value and `TemporaryId` equals it.
        /// </summary>
        private void PrepareForProcessing()
        {
            if (PostId.StartsWith(TemporaryIdManager.Instance
                .GetPrefixForTemporaryIdType(TemporaryIdType.HAPPENING)))
            {
                TemporaryId = PostId;
                var realId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(PostId);
                if (realId != null) PostId = realId;
            }
        }

        /// <summary>
        /// Rebuilds the media list instead of editing it in place. Placeholders with the media-item
        /// temporary prefix become new placeholders whose `TemporaryMediaItemId` holds the resolved
        /// real ID. Ones that cannot be resolved are dropped, and all others are kept unchanged.
        /// For example, `[tmpA→R1, tmpB unresolved, X]` becomes `[new(R1), X]`. A null list stays
        /// null.
        /// </summary>
        private void PrepareImagesForProcessing()
        {
            if (MediaItemPlaceHolders != null)
            {
                var newMediaItems = new List<ClientMediaItemPlaceHolder>();
                foreach (var mediaItem in MediaItemPlaceHolders)
                {
                    if (mediaItem.TemporaryMediaItemId != null && mediaItem.TemporaryMediaItemId.StartsWith(TemporaryIdManager.Instance
                        .GetPrefixForTemporaryIdType(TemporaryIdType.MEDIA_ITEM)))
                    {
                        var realId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(mediaItem.TemporaryMediaItemId);
                        if (realId != null)
                            newMediaItems.Add(new ClientMediaItemPlaceHolder(null, null) { TemporaryMediaItemId = realId });
                    }
                    else
                    {
                        newMediaItems.Add(mediaItem);
                    }
                }
                MediaItemPlaceHolders = newMediaItems;
            }
        }

        /// <summary>
        /// The three preparation steps run before sending so that the serialized request carries
        /// real IDs wherever they are known. The service receives this same mutated instance.
        /// </summary>
        public async Task<object> ProcessAsync()
        {
            PrepareForProcessing();
            PrepareImagesForProcessing();
            PrepareDocumentsForProcessing();
            return await HappeningService.Instance.SendClientHappeningChangeRequestAsync(this);
        }

        /// <summary>
        /// Resolves `PostId` first so the lookup can hit the real post when one exists. The post
        /// must already be in Realm: `Find` returns null otherwise, and the write then fails on
        /// `post.Happening`. All changes go inside a single `Write` transaction.
        /// </summary>
        public async Task<object> CreateOfflineDataAsync()
        {
            PrepareForProcessing();
            var realm = BaseDBInstance.RealmInstance;
            var post = realm.Find<ClientPost>(PostId);
            realm.Write(() =>
            {
                post.Happening.Text = Text;
                // Records the local edit time in UTC milliseconds. The server's value replaces it
                // once the post is fetched again.
                post.Happening.LastModified = DateTimeUtils.toUtcMillis(DateTime.Now);

                // `AllDayEvent`, `StartTime` and `EndTime` are copied even when null, so a null in
                // the request clears the stored value. `Text` on the line above behaves the same
                // way.
                post.Happening.AllDayEvent = AllDayEvent;
                post.Happening.StartTime = StartTime;
                post.Happening.EndTime = EndTime;

                // The images are copied into a plain list before `Clear`, because clearing the
                // managed list would otherwise lose the items that need to be re-added.
                var oldImages = new List<MediaItem>(post.ImagesList);
                post.ImagesList.Clear();
                // With no placeholders, or an empty list, the post ends up with no images at all.
                if (MediaItemPlaceHolders != null && MediaItemPlaceHolders.Count > 0)
                {
                    foreach (var oldImage in oldImages)
                    {
                        // Only existing images whose `Id` matches some placeholder's `MediaItemId`
                        // are kept, in their old order. Images that exist only as new uploads are
                        // not added offline.
                        var imagePlaceholer = MediaItemPlaceHolders
                            .FirstOrDefault(p => oldImage.Id.Equals(p.MediaItemId));
                        if (imagePlaceholer != null)
                            post.ImagesList.Add(oldImage);
                    }
                }

                // With `update` set to true this is an upsert of the already-managed post, so no
                // duplicate is created.
                realm.Add(post, true);
            });
            // Refreshes this Realm instance so reads made right after, such as those triggered
            // next, see the committed write.
            realm.Refresh();

            // Tells listeners that the post changed so the UI can reload it from Realm.
            PostService.Instance.TriggerClientPostRetrieved(PostId);

            // The confirmation carries the real or the still-temporary `PostId`, whichever
            // `PrepareForProcessing` left. This type matches `GetReturnType`.
            return new ClientPostChangeConfirmation(PostId);
        }

        /// <summary>
        /// Removes the local placeholder post stored under `TemporaryId` when there is one. It then
        /// re-downloads the post unless `PostId` still has the post temporary-ID prefix, since only
        /// IDs without that prefix are fetched. Any exception is logged and swallowed, so cleanup
        /// never fails the caller.
        /// </summary>
        public async Task RemoveOfflineDataAsync()
        {
            try
            {
                if (TemporaryId != null)
                {
                    PostService.Instance.DeleteClientPost(TemporaryId, true);
                }
                if (!PostId.StartsWith(TemporaryIdManager.Instance
                    .GetPrefixForTemporaryIdType(TemporaryIdType.POST)))
                {
                    await PostService.Instance.FetchClientPostAsync(PostId);
                }
                    
            }
            catch (System.Exception e)
            {
                Logger.Error("[ClientHappeningChangeRequest.RemoveOfflineData] " + e.Message, e);
            }
        }

        /// <summary>
        /// Declares the type that processing returns, which matches the confirmation built in
        /// `CreateOfflineDataAsync`.
        /// </summary>
        public Type GetReturnType()
        {
            return typeof(ClientPostChangeConfirmation);
        }

        /// <summary>
        /// This event always asks to be retried after a failure.
        /// </summary>
        public bool ShouldRetry()
        {
            return true;
        }

        /// <summary>
        /// The key uses `TemporaryId` when set and otherwise `PostId`, so repeated failures for the
        /// same post within one second are passed to `Debouncer` under one key instead of each
        /// producing a message. The German user-facing text names the item type through
        /// `ClientPost.PostTypeEnumToItemName`.
        /// </summary>
        public async Task HandleErrorAsync(ErrorResponse error)
        {
            Debouncer.Debounce("HandleError" + (TemporaryId ?? PostId), () =>
            {
                ErrorService.Instance.SendErrorEvent(this, new ErrorService.ErrorEventArgs
                {
                    ErrorResponse = error,
                    Title = "Fehler",
                    Message = "Dein " + ClientPost.PostTypeEnumToItemName(ClientPost.PostTypeEnum.HAPPENING) +
                        " konnte leider nicht geändert werden, versuche es bitte später noch einmal",
                    CancelText = "OK",
                    ShowMessage = true,
                }, nameof(HandleErrorAsync));
            }, TimeSpan.FromSeconds(1));
        }

        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {
            
        }

        /// <summary>
        /// Mirrors `PrepareImagesForProcessing` for documents. Resolved temporary document IDs
        /// become new placeholders holding the real ID in `TemporaryDocumentItemId`, unresolved
        /// ones are dropped, and other entries are kept as they are. A null list stays null.
        /// </summary>
        private void PrepareDocumentsForProcessing()
        {
            if (DocumentItemPlaceHolders != null)
            {
                var newDocumentItems = new List<ClientDocumentItemPlaceHolder>();
                foreach (var documentItem in DocumentItemPlaceHolders)
                {
                    if (documentItem.TemporaryDocumentItemId != null && documentItem.TemporaryDocumentItemId.StartsWith(TemporaryIdManager.Instance
                        .GetPrefixForTemporaryIdType(TemporaryIdType.DOCUMENT_ITEM)))
                    {
                        var realId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(documentItem.TemporaryDocumentItemId);
                        if (realId != null)
                            newDocumentItems.Add(
                                new ClientDocumentItemPlaceHolder(null, null) { TemporaryDocumentItemId = realId });
                    }
                    else
                    {
                        newDocumentItems.Add(documentItem);
                    }
                }
                DocumentItemPlaceHolders = newDocumentItems;
            }
        }

        /// <summary>
        /// Not read or written by any method in this class.
        /// </summary>
        public int Retries { get; set; }
    }
}
