/*
 * Describes the creation of a new seeking post that can be queued while offline.
 * CreateOfflineDataAsync first builds and stores a local post under a newly issued seeking-post
 * temporary id and returns a confirmation for that id. ProcessAsync later swaps temporary media
 * and document ids for real ones, sends the request, and records the server's post id against the
 * temporary id, so that requests queued after it, such as changes to the same post, can resolve
 * it. RemoveOfflineDataAsync deletes the local post, and HandleErrorAsync reports a failure.
 * CreateOfflineDataAsync has to run before ProcessAsync for the mapping to be recorded, because
 * ProcessAsync records it only when TemporaryId is set.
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
using DorfFunkShared.Services;
using RENLAVO.PlatformComponents.Extensions;
using DorfFunkShared.Shared.Service.Model;
using DorfFunkShared.Services.Documents.Model;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Serialization is opt-in through DataMember, so Identifier and Retries are left out of the
    /// JSON.
    /// </summary>
    [DataContract]
    public class ClientSeekingCreateRequest : IEquatable<ClientSeekingCreateRequest>, IValidatableObject, IQueueableEvent
    {

        /// <summary>
        /// Always null; no identifier is given for this queued event.
        /// </summary>
        public string Identifier { get { return null; } }

        /// <summary>
        /// Gets or Sets TradingCategory
        /// </summary>
        [DataMember(Name = "tradingCategory", EmitDefaultValue = false)]
        public TradingCategoryEnum? TradingCategory { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientSeekingCreateRequest" /> class.
        /// </summary>
        /// <param name="CreatedLocation">CreatedLocation.</param>
        /// <param name="CustomLocation">CustomLocation.</param>
        /// <param name="Date">Date.</param>
        /// <param name="TemporaryMediaItemIds">TemporaryMediaItemIds.</param>
        /// <param name="Text">Text.</param>
        /// <param name="TradingCategory">TradingCategory.</param>
        public ClientSeekingCreateRequest(GPSLocation CreatedLocation = null, GPSLocation CustomLocation = null, long? Date = null, List<string> TemporaryMediaItemIds = null, string Text = null, TradingCategoryEnum? TradingCategory = null)
        {
            // An argument that is left out stays null and, through EmitDefaultValue false, is
            // omitted from the JSON. HiddenForOtherHomeAreas, TemporaryId and
            // TemporaryDocumentItemIds are set only through their properties.
            this.CreatedLocation = CreatedLocation;
            this.CustomLocation = CustomLocation;
            this.Date = Date;
            this.TemporaryMediaItemIds = TemporaryMediaItemIds;
            this.Text = Text;
            this.TradingCategory = TradingCategory;
        }

        /// <summary>
        /// Gets or Sets CreatedLocation
        /// </summary>
        [DataMember(Name = "createdLocation", EmitDefaultValue = false)]
        public GPSLocation CreatedLocation { get; set; }

        /// <summary>
        /// Gets or Sets CustomLocation
        /// </summary>
        [DataMember(Name = "customLocation", EmitDefaultValue = false)]
        public GPSLocation CustomLocation { get; set; }

        /// <summary>
        /// Gets or Sets HiddenForOtherHomeAreas
        /// </summary>
        [DataMember(Name = "hiddenForOtherHomeAreas", EmitDefaultValue = false)]
        public bool HiddenForOtherHomeAreas { get; set; }
        /// <summary>
        /// Gets or Sets Date
        /// </summary>
        [DataMember(Name = "date", EmitDefaultValue = false)]
        public long? Date { get; set; }
        /// <summary>
        /// Gets or Sets TemporaryMediaItemIds
        /// </summary>
        [DataMember(Name = "temporaryMediaItemIds", EmitDefaultValue = false)]
        public List<string> TemporaryMediaItemIds { get; set; }
        /// <summary>
        /// Gets or Sets Text
        /// </summary>
        [DataMember(Name = "text", EmitDefaultValue = false)]
        public string Text { get; set; }
        /// <summary>
        /// Not serialized, as it has no DataMember attribute.
        /// </summary>
        public int Retries { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Prints seven fields, including HiddenForOtherHomeAreas, which Equals does not
            // compare. The id list shows its type name, not its items.
            var sb = new StringBuilder();
            sb.Append("class ClientSeekingCreateRequest {\n");
            sb.Append("  CreatedLocation: ").Append(CreatedLocation).Append("\n");
            sb.Append("  CustomLocation: ").Append(CustomLocation).Append("\n");
            sb.Append("  HiddenForOtherHomeAreas: ").Append(HiddenForOtherHomeAreas).Append("\n");
            sb.Append("  Date: ").Append(Date).Append("\n");
            sb.Append("  TemporaryMediaItemIds: ").Append(TemporaryMediaItemIds).Append("\n");
            sb.Append("  Text: ").Append(Text).Append("\n");
            sb.Append("  TradingCategory: ").Append(TradingCategory).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Indented JSON that uses the DataMember names. With EmitDefaultValue false, null
            // fields and a false HiddenForOtherHomeAreas are omitted.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Anything that is not a ClientSeekingCreateRequest becomes null through the as cast,
            // and so compares unequal.
            return this.Equals(input as ClientSeekingCreateRequest);
        }

        /// <summary>
        /// Returns true if ClientSeekingCreateRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientSeekingCreateRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientSeekingCreateRequest input)
        {
            if (input == null)
                return false;

            // Compares CreatedLocation, CustomLocation, Date, TemporaryMediaItemIds (in order),
            // Text and TradingCategory, with two nulls counting as a match in each clause.
            // HiddenForOtherHomeAreas, TemporaryId, TemporaryDocumentItemIds and Retries are
            // ignored, so requests that differ only there are equal.
            return
                (
                    this.CreatedLocation == input.CreatedLocation ||
                    (this.CreatedLocation != null &&
                    this.CreatedLocation.Equals(input.CreatedLocation))
                ) &&
                (
                    this.CustomLocation == input.CustomLocation ||
                    (this.CustomLocation != null &&
                    this.CustomLocation.Equals(input.CustomLocation))
                ) &&
                (
                    this.Date == input.Date ||
                    (this.Date != null &&
                    this.Date.Equals(input.Date))
                ) &&
                (
                    this.TemporaryMediaItemIds == input.TemporaryMediaItemIds ||
                    this.TemporaryMediaItemIds != null &&
                    input.TemporaryMediaItemIds != null &&
                    this.TemporaryMediaItemIds.SequenceEqual(input.TemporaryMediaItemIds)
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
                // Seed 41 and multiplier 59, skipping null fields, over the same fields as Equals,
                // so equal requests hash alike. With only Date = 7 set, the result is 41 * 59 + 7
                // = 2426, and overflow wraps because of unchecked.
                int hashCode = 41;
                if (this.CreatedLocation != null)
                    hashCode = hashCode * 59 + this.CreatedLocation.GetHashCode();
                if (this.CustomLocation != null)
                    hashCode = hashCode * 59 + this.CustomLocation.GetHashCode();
                if (this.Date != null)
                    hashCode = hashCode * 59 + this.Date.GetHashCode();
                if (this.TemporaryMediaItemIds != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.TemporaryMediaItemIds);
                if (this.Text != null)
                    hashCode = hashCode * 59 + this.Text.GetHashCode();
                if (this.TradingCategory != null)
                    hashCode = hashCode * 59 + this.TradingCategory.GetHashCode();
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
            // Never reports a validation error.
            yield break;
        }

        /// <summary>
        /// CreateOfflineDataAsync sets this to the id of the local post. ProcessAsync maps it to
        /// the server id, and RemoveOfflineDataAsync and HandleErrorAsync key on it. It is
        /// serialized as "temporaryId".
        /// </summary>
        [DataMember(Name = "temporaryId", EmitDefaultValue = false)]
        public string TemporaryId { get; set; }

        /// <summary>
        /// Rewrites TemporaryMediaItemIds. Ids with the media temporary prefix are replaced by
        /// their real id, or dropped if none is known yet; other ids pass through in order. For
        /// example, [temp A mapped to r1, temp B unmapped, r2] becomes [r1, r2]. Entries must be
        /// non-null, and a null list stays null.
        /// </summary>
        private void PrepareImagesForProcessing()
        {
            if (this.TemporaryMediaItemIds != null)
            {
                var prepared = new List<string>();
                foreach (var temporaryMediaItem in this.TemporaryMediaItemIds)
                {
                    if (temporaryMediaItem.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.ClientMediaItem)))
                    {
                        var realIdForTempImage = TemporaryIdManager.Instance.GetRealIdForTemporaryId(temporaryMediaItem);
                        if (realIdForTempImage != null)
                        {
                            prepared.Add(realIdForTempImage);
                        }
                    }
                    else
                    {
                        prepared.Add(temporaryMediaItem);
                    }
                }
                // A new list is assigned, so the list given to the constructor is not modified.
                TemporaryMediaItemIds = prepared;
            }
        }

        public async Task<object> ProcessAsync()
        {

            // Images and documents are resolved before the request is sent, so items whose
            // temporary ids already have a mapping go out with real ids.
            this.PrepareImagesForProcessing();
            this.PrepareDocumentsForProcessing();
            // The awaited result is read for its PostId; if the send throws, no mapping is
            // recorded.
            var returnPost = await SeekingService.Instance.SendClientSeekingCreateRequestAsync(this);
            if (TemporaryId != null)
            {
                // Links the local temporary post id to the server's post id.
                // ClientSeekingChangeRequest.PrepareForProcessing looks this mapping up when it
                // meets a PostId with the seeking-post prefix.
                TemporaryIdManager.Instance.AddRealIdForTemporaryId(this.TemporaryId, returnPost.PostId);
            }
            return returnPost;
        }


        public async Task<object> CreateOfflineDataAsync()
        {
            // Issues a new seeking-post temporary id on each call. It becomes the Id of the local
            // ClientSeeking and the ID of its ClientPost.
            TemporaryId =  TemporaryIdManager.Instance.GetTemporaryIdForType(TemporaryIdType.ClientPostSeeking);
            // The current person must exist in Realm, because its fields are read below without a
            // null check.
            var creator = BaseDBInstance.RealmInstance.Find<ClientPerson>(PlatformComponentsSettings.PersonId);
            // Created, LastModified and LastComment all receive this one UTC-millisecond
            // timestamp.
            long? now = DateTimeUtils.toUtcMillis(DateTime.Now);
            MediaItem pic = null;
            // A profile picture is copied only when its Urls are present. The Id and the Thumbnail
            // and ExtraSmall urls are taken over, and every larger size is filled with the
            // Thumbnail url.
            if (creator.ProfilePicture?.Urls != null)
            {
                pic = new MediaItem
                {
                    Id = creator.ProfilePicture.Id,
                    Urls = new MediaItemUrls
                    {
                        Thumbnail = creator.ProfilePicture.Urls.Thumbnail,
                        ExtraSmall = creator.ProfilePicture.Urls.ExtraSmall,
                        Small = creator.ProfilePicture.Urls.Thumbnail,
                        Medium = creator.ProfilePicture.Urls.Thumbnail,
                        Large = creator.ProfilePicture.Urls.Thumbnail,
                        ExtraLarge = creator.ProfilePicture.Urls.Thumbnail,
                        Original = creator.ProfilePicture.Urls.Thumbnail
                    }
                };
                // Runs once all fields are set, before the picture goes into the creator reference
                // below.
                pic.populateRealmCompatibleListsAndEnums();
            }

            // Clone is called on both locations, so CreatedLocation and CustomLocation must be
            // non-null.
            var seekingPost = new ClientSeeking
            {
                Id = TemporaryId,
                Created = now,
                LastModified = now,
                LastComment = now,
                CreatedLocation = this.CreatedLocation.Clone(),
                CustomLocation = this.CustomLocation.Clone()
            };
            seekingPost.Creator = new ClientPersonReference {
                Id = creator.Id,
                FirstName = creator.FirstName,
                LastName = creator.LastName,
                ProfilePicture = pic
            };

            seekingPost.Text = this.Text;
            // A missing category defaults to GENERAL, and a new seeking always starts as OPEN.
            seekingPost.TradingCategoryEnumValue = TradingCategory ??  TradingCategoryEnum.GENERAL;
            seekingPost.TradingStatusEnumValue = DorfFunkShared.Shared.Service.Model.TradingStatusEnum.OPEN;
            seekingPost.Date = this.Date;
            var seeking = seekingPost;
            // The wrapping post uses the same temporary id and is marked as a SEEKING post that is
            // not to be deleted.
            var post = new ClientPost {
                ID = TemporaryId,
                Seeking = seeking,
                ToBeDeleted = false,
                TypeEnumValue = ClientPost.PostTypeEnum.SEEKING
            };

            // Stored through PostService. The confirmation carries the temporary id, since no
            // server id exists yet.
            await PostService.Instance.PersistClientPostAsync(post);
            return new ClientPostCreateConfirmation(TemporaryId);
        }
        /// <summary>
        /// Does nothing when TemporaryId is null. Otherwise it deletes the local post on a
        /// thread-pool task and logs any exception instead of throwing it.
        /// </summary>
        public async Task RemoveOfflineDataAsync()
        {
            if (this.TemporaryId != null)
            {
                await Task.Run(() => {
                    try
                    {
                        PostService.Instance.DeleteClientPost(this.TemporaryId, true);
                    }
                    catch (Exception e)
                    {
                        de.bravavex.vellania.dd.BaseComponents.Logger.Error("[ClientSeekingCreateRequest.RemoveOfflineData] " + e.Message, e);
                    }
                });

            }
        }

        public Type GetReturnType()
        {
            return typeof(ClientPostCreateConfirmation);
        }
        /// <summary>
        /// Always asks for a retry after a failed send.
        /// </summary>
        public bool ShouldRetry()
        {
            return true;
        }

        /// <summary>
        /// Sends a user-facing error event, whose German message says the seeking could not be
        /// created. It goes to the debouncer with a one-second window under the key "HandleError"
        /// plus TemporaryId, or just "HandleError" when TemporaryId is null.
        /// </summary>
        public async Task HandleErrorAsync(ErrorResponse error)
        {
            Debouncer.Debounce("HandleError" + TemporaryId, () => {

                ErrorService.Instance.SendErrorEvent(this, new ErrorService.ErrorEventArgs { ErrorResponse = error, Title = "Fehler", Message = "Dein " + ClientPost.PostTypeEnumToItemName(ClientPost.PostTypeEnum.SEEKING) + " konnte leider nicht erstellt werden, versuche es bitte später noch einmal", CancelText = "OK", ShowMessage = true }, "HandleErrorAsync");

            }, TimeSpan.FromSeconds(1));

        }

        /// <summary>
        /// Leaves the resolver unused; ids are resolved by the Prepare methods during ProcessAsync.
        /// </summary>
        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {
        }
        #region documents
        /// <summary>
        /// Ids of attached documents, serialized as "temporaryDocumentItemIds" and ignored by
        /// Equals, GetHashCode and ToString.
        /// </summary>
        [DataMember(Name = "temporaryDocumentItemIds", EmitDefaultValue = false)]
        public List<string> TemporaryDocumentItemIds { get; set; }
        /// <summary>
        /// Performs the same rewrite as PrepareImagesForProcessing, for document ids. Ids with the
        /// document temporary prefix become their real id, or are dropped when unmapped; others are
        /// kept in order, and a null list stays null.
        /// </summary>
        private void PrepareDocumentsForProcessing()
        {
            if (this.TemporaryDocumentItemIds != null)
            {
                var prepared = new List<string>();
                foreach (var temporaryDocumentItem in this.TemporaryDocumentItemIds)
                {
                    if (temporaryDocumentItem.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.ClientDocumentItem)))
                    {
                        var realIdForTempDocument = TemporaryIdManager.Instance.GetRealIdForTemporaryId(temporaryDocumentItem);
                        if (realIdForTempDocument != null)
                        {
                            prepared.Add(realIdForTempDocument);
                        }
                    }
                    else
                    {
                        prepared.Add(temporaryDocumentItem);
                    }
                }
                TemporaryDocumentItemIds = prepared;
            }
        }
        #endregion
    }
}
