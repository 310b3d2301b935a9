/*
 * Queues the creation of a new offer post. CreateOfflineDataAsync obtains a temporary POST id,
 * builds a local offer and post from the request and the current person, persists them, and
 * returns a confirmation carrying that temporary id. ProcessAsync swaps temporary media and
 * document ids for known real ones and sends the request through OfferService. It then records the
 * server's post id against TemporaryId in TemporaryIdManager, so later requests that hold the
 * temporary id can resolve it. RemoveOfflineDataAsync deletes the temporary local post, and
 * failures raise a debounced error event.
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
    /// Request to create a new offer.
    /// </summary>
    [DataContract]
    public class ClientOfferCreateRequest : IEquatable<ClientOfferCreateRequest>, IValidatableObject, IQueueableEvent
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
        /// Initializes a new instance of the <see cref="ClientOfferCreateRequest" /> class.
        /// </summary>
        /// <param name="CreatedLocation">CreatedLocation.</param>
        /// <param name="CustomLocation">CustomLocation.</param>
        /// <param name="Date">Date.</param>
        /// <param name="TemporaryMediaItemIds">TemporaryMediaItemIds.</param>
        /// <param name="Text">Text.</param>
        /// <param name="TradingCategory">TradingCategory.</param>
        public ClientOfferCreateRequest(GPSLocation CreatedLocation = default(GPSLocation), GPSLocation CustomLocation = default(GPSLocation), long? Date = default(long?), List<string> TemporaryMediaItemIds = default(List<string>), string Text = default(string), TradingCategoryEnum? TradingCategory = default(TradingCategoryEnum?))
        {
            // HiddenForOtherHomeAreas stays false, and TemporaryDocumentItemIds and TemporaryId
            // stay null unless they are set after construction.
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
        /// Gets or Sets Date
        /// </summary>
        [DataMember(Name = "date", EmitDefaultValue = false)]
        public long? Date { get; set; }

        /// <summary>
        /// Gets or Sets HiddenForOtherHomeAreas
        /// </summary>
        [DataMember(Name = "hiddenForOtherHomeAreas", EmitDefaultValue = false)]
        public bool HiddenForOtherHomeAreas { get; set; }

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
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Includes HiddenForOtherHomeAreas, although Equals and GetHashCode ignore it. The id
            // list prints as its type name, not its items.
            var sb = new StringBuilder();
            sb.Append("class ClientOfferCreateRequest {\n");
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
            // Only DataMember members are written. Because of EmitDefaultValue = false,
            // HiddenForOtherHomeAreas appears only when it is true, and null fields are omitted.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any object that is not a ClientOfferCreateRequest becomes null here and compares
            // unequal.
            return this.Equals(input as ClientOfferCreateRequest);
        }

        /// <summary>
        /// Returns true if ClientOfferCreateRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientOfferCreateRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientOfferCreateRequest input)
        {
            if (input == null)
                return false;

            // Compares the six constructor fields, with the id list checked in order.
            // HiddenForOtherHomeAreas, TemporaryDocumentItemIds, TemporaryId and Retries do not
            // affect equality.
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
                    this.TemporaryMediaItemIds != null && input.TemporaryMediaItemIds != null &&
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
                // Each non-null field multiplies the running value by 59 and adds its hash. For
                // example, with only Text set the result is 2419 + Text.GetHashCode(), wrapping on
                // overflow.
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
        /// Resolves real ids for all image attributes.
        /// </summary>
        private void PrepareImagesForProcessing()
        {
            // Every entry must be non-null, because StartsWith is called on each one. A temporary
            // media id is replaced by its real id in the same position or dropped if it is still
            // unknown, and other ids pass through. For example, ["tmp1" resolving to "m1", "m2"]
            // becomes ["m1", "m2"].
            if (TemporaryMediaItemIds != null)
            {
                List<string> newMediaItemIds = new List<string>();
                foreach (string temporaryMediaItemId in TemporaryMediaItemIds)
                {
                    if (temporaryMediaItemId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.MEDIA_ITEM)))
                    {
                        string realMediaItemId =
                            TemporaryIdManager.Instance.GetRealIdForTemporaryId(
                                temporaryMediaItemId);
                        if (realMediaItemId != null)
                        {
                            newMediaItemIds.Add(realMediaItemId);
                        }

                    }
                    else
                    {
                        newMediaItemIds.Add(temporaryMediaItemId);
                    }
                }
                TemporaryMediaItemIds = newMediaItemIds;
            }
        }

        public async Task<object> ProcessAsync()
        {
            // No post id is resolved here, since the post this request creates has no server id
            // yet.
            PrepareImagesForProcessing();
            PrepareDocumentsForProcessing();
            ClientPostCreateConfirmation clientPostCreateConfirmation =
                await OfferService.Instance.SendClientOfferCreateRequestAsync(this);

            // TemporaryId is set by CreateOfflineDataAsync. Registering the mapping lets requests
            // such as a change to this post swap the temporary id for the server one.
            if (TemporaryId != null)
            {
                TemporaryIdManager.Instance.AddRealIdForTemporaryId(TemporaryId,
                    clientPostCreateConfirmation.PostId);
            }

            return clientPostCreateConfirmation;
        }

        public async Task<object> CreateOfflineDataAsync()
        {
            // Replaces TemporaryId with an id obtained for the POST type. Both the local offer and
            // its post use it as their key.
            TemporaryId = TemporaryIdManager.Instance.GetTemporaryIdForType(TemporaryIdType.POST);

            string currentPersonId = PlatformComponentsSettings.PersonId;

            // The current person is dereferenced below, so that person's record must already be in
            // Realm.
            ClientPerson currentClientPerson = BaseDBInstance.RealmInstance.Find<ClientPerson>(currentPersonId);

            long nowInMs = DateTimeUtils.toUtcMillis(DateTime.Now);

            MediaItem profilePictureItem = null;
            // A profile picture is copied only when it has Urls. Every size except ExtraSmall is
            // filled from Thumbnail.
            if (currentClientPerson.ProfilePicture?.Urls != null)
            {
                profilePictureItem = new MediaItem
                {
                    Id = currentClientPerson.ProfilePicture.Id,
                    Urls = new MediaItemUrls
                    {
                        Thumbnail = currentClientPerson.ProfilePicture.Urls.Thumbnail,
                        ExtraSmall = currentClientPerson.ProfilePicture.Urls.ExtraSmall,
                        Small = currentClientPerson.ProfilePicture.Urls.Thumbnail,
                        Medium = currentClientPerson.ProfilePicture.Urls.Thumbnail,
                        Large = currentClientPerson.ProfilePicture.Urls.Thumbnail,
                        ExtraLarge = currentClientPerson.ProfilePicture.Urls.Thumbnail,
                        Original = currentClientPerson.ProfilePicture.Urls.Thumbnail
                    }
                };

                profilePictureItem.populateRealmCompatibleListsAndEnums();
            }

            // Created, LastModified and LastComment all get the same timestamp. The status is
            // always OPEN, and a missing category falls back to GENERAL.
            ClientOffer offer = new ClientOffer()
            {
                Id = this.TemporaryId,
                Created = nowInMs,
                LastModified = nowInMs,
                LastComment = nowInMs,
                CreatedLocation = CreatedLocation.Clone(),
                CustomLocation = CustomLocation.Clone(),
                Creator = new ClientPersonReference()
                {
                    Id = currentClientPerson.Id,
                    FirstName = currentClientPerson.FirstName,
                    LastName = currentClientPerson.LastName,
                    ProfilePicture = profilePictureItem
                },
                Text = Text,
                TradingCategoryEnumValue = TradingCategory ?? DorfFunkShared.Shared.Service.Model.TradingCategoryEnum.GENERAL,
                TradingStatusEnumValue = TradingStatusEnum.OPEN,
                Date = Date
            };

            // The post and its offer share the temporary id, so the local post can be found and
            // deleted later through that id.
            ClientPost newClientPost = new ClientPost()
            {
                ID = this.TemporaryId,
                Offer = offer,
                ToBeDeleted = false,
                TypeEnumValue = ClientPost.PostTypeEnum.OFFER
            };

            // The local post is stored through PostService rather than by writing to Realm
            // directly here.
            await PostService.Instance.PersistClientPostAsync(newClientPost);

            // Returns the temporary id as the post id, so callers can refer to the post before the
            // server has assigned its real id.
            return new ClientPostCreateConfirmation(this.TemporaryId);
        }

        public async Task RemoveOfflineDataAsync()
        {
            // Nothing is deleted if CreateOfflineDataAsync never assigned a temporary id. The
            // delete runs on a pool thread, and its exceptions are logged rather than rethrown.
            if (TemporaryId != null)
            {
                await Task.Run(() =>
                 {
                     try
                     {
                         PostService.Instance.DeleteClientPost(TemporaryId, true);
                     }
                     catch (Exception e)
                     {
                         Logger.Error("[ClientOfferCreateRequest.RemoveOfflineData] " + e.Message, e);
                     }
                 });
            }
        }

        public Type GetReturnType()
        {
            // ProcessAsync and CreateOfflineDataAsync both return a ClientPostCreateConfirmation.
            return typeof(ClientPostCreateConfirmation);
        }

        public bool ShouldRetry()
        {
            // Always allows a retry, whatever the error.
            return true;
        }

        public async Task HandleErrorAsync(ErrorResponse error)
        {
            // The debounce is keyed by the temporary id, so failures for the same pending post
            // within one second share one key. With a null TemporaryId the key is just
            // "HandleError".
            Debouncer.Debounce("HandleError" + TemporaryId, () =>
            {
                ErrorService.Instance.SendErrorEvent(this, new ErrorService.ErrorEventArgs()
                {
                    ErrorResponse = error,
                    Title = "Fehler",
                    Message = "Dein "
                        + ClientPost.PostTypeEnumToItemName(ClientPost.PostTypeEnum.OFFER)
                        + " konnte leider nicht erstellt werden, versuche es bitte später noch einmal",
                    CancelText = "OK",
                    ShowMessage = true
                }, "HandleErrorAsync");
            }, TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// A create request has no entities of its own whose ids need updating.
        /// </summary>
        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {
            // Nothing to do here
        }

        /// <summary>
        /// Not set by the constructor, and not part of Equals, GetHashCode or ToString.
        /// </summary>
        [DataMember(Name = "temporaryDocumentItemIds", EmitDefaultValue = false)]
        public List<string> TemporaryDocumentItemIds { get; set; }

        /// <summary>
        /// Same rule as PrepareImagesForProcessing, using the DOCUMENT_ITEM prefix: resolved
        /// temporary ids are swapped in place, unresolved ones are dropped, and other ids are kept.
        /// </summary>
        private void PrepareDocumentsForProcessing()
        {
            if (TemporaryDocumentItemIds != null)
            {
                List<string> newMediaItemIds = new List<string>();
                foreach (string temporaryMediaItemId in TemporaryDocumentItemIds)
                {
                    if (temporaryMediaItemId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.DOCUMENT_ITEM)))
                    {
                        string realMediaItemId =
                            TemporaryIdManager.Instance.GetRealIdForTemporaryId(
                                temporaryMediaItemId);
                        if (realMediaItemId != null)
                        {
                            newMediaItemIds.Add(realMediaItemId);
                        }

                    }
                    else
                    {
                        newMediaItemIds.Add(temporaryMediaItemId);
                    }
                }
                TemporaryDocumentItemIds = newMediaItemIds;
            }
        }
        #endregion Processing
    }
}
