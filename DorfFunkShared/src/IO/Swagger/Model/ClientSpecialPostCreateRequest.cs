/*
 * Describes the creation of a special post and runs it as an offline-capable queue event. The
 * first partial holds the data-contract fields, with generated equality, hashing and text forms.
 * The second partial implements the queue callbacks. CreateOfflineDataAsync assigns a new
 * temporary special-post id and persists a local post under it. ProcessAsync later resolves
 * temporary media and document ids, sends the request through SpecialPostService and registers the
 * server's PostId as the real id for TemporaryId. That mapping is what change requests still
 * naming the temporary id resolve against. RemoveOfflineDataAsync deletes the local post again.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

using System.Threading.Tasks;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using IO.Swagger.Model;
using RENLAVO.PlatformComponents.Service;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Settings;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Documents;
using DorfFunkShared.Services.Documents.Model;

namespace IO.Swagger.Model {
    /// <summary>
    /// 
    /// </summary>
    [DataContract]
public partial class ClientSpecialPostCreateRequest : IEquatable<ClientSpecialPostCreateRequest>, IValidatableObject, IQueueableEvent
    {

    /// <summary>
    /// Initializes a new instance of the <see cref="ClientSpecialPostCreateRequest" /> class.
    /// </summary>
    /// <param name="CreatedLocation">CreatedLocation.</param>
    /// <param name="CustomAttributes">CustomAttributes.</param>
    /// <param name="HiddenForOtherHomeAreas">HiddenForOtherHomeAreas.</param>
    /// <param name="TemporaryMediaItemIds">TemporaryMediaItemIds.</param>
    /// <param name="Text">Text.</param>
    public ClientSpecialPostCreateRequest(GPSLocation CreatedLocation = default(GPSLocation), Dictionary<string, object> CustomAttributes = default(Dictionary<string, object>), bool? HiddenForOtherHomeAreas = default(bool?), List<string> TemporaryMediaItemIds = default(List<string>), string Text = default(string))
    {
        // Copies the arguments without checks, and all of them default to null. TemporaryId and
        // TemporaryDocumentItemIds are not set here.
        this.Text = Text;
        this.CreatedLocation = CreatedLocation;
        this.CustomAttributes = CustomAttributes;
        this.HiddenForOtherHomeAreas = HiddenForOtherHomeAreas;
        this.TemporaryMediaItemIds = TemporaryMediaItemIds;
    }
    
    /// <summary>
    /// Gets or Sets CreatedLocation
    /// </summary>
    [DataMember(Name="createdLocation", EmitDefaultValue=false)]
    public GPSLocation CreatedLocation { get; set; }

    /// <summary>
    /// Gets or Sets CustomAttributes
    /// </summary>
    [DataMember(Name="customAttributes", EmitDefaultValue=false)]
    public Dictionary<string, object> CustomAttributes { get; set; }

    /// <summary>
    /// Gets or Sets HiddenForOtherHomeAreas
    /// </summary>
    [DataMember(Name="hiddenForOtherHomeAreas", EmitDefaultValue=false)]
    public bool? HiddenForOtherHomeAreas { get; set; }

    /// <summary>
    /// Gets or Sets TemporaryMediaItemIds
    /// </summary>
    [DataMember(Name="temporaryMediaItemIds", EmitDefaultValue=false)]
    public List<string> TemporaryMediaItemIds { get; set; }

    /// <summary>
    /// Gets or Sets Text
    /// </summary>
    [DataMember(Name="text", EmitDefaultValue=false)]
    public string Text { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()  {
        // Lists and the dictionary print their type name, not their contents. Null fields,
        // including an unset HiddenForOtherHomeAreas, print as empty text.
        var sb = new StringBuilder();
        sb.Append("class ClientSpecialPostCreateRequest {\n");
        sb.Append("  CreatedLocation: ").Append(CreatedLocation).Append("\n");
        sb.Append("  CustomAttributes: ").Append(CustomAttributes).Append("\n");
        sb.Append("  HiddenForOtherHomeAreas: ").Append(HiddenForOtherHomeAreas).Append("\n");
        sb.Append("  TemporaryMediaItemIds: ").Append(TemporaryMediaItemIds).Append("\n");
        sb.Append("  Text: ").Append(Text).Append("\n");
        sb.Append("}\n");
        return sb.ToString();
    }
  
    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public string ToJson() {
        // With [DataContract] on the class, Json.NET writes only [DataMember] members, so Retries
        // and Identifier are omitted. TemporaryId and TemporaryDocumentItemIds are written, and
        // nulls are skipped because of EmitDefaultValue=false.
        return JsonConvert.SerializeObject(this, Formatting.Indented);
    }

    /// <summary>
    /// Returns true if objects are equal
    /// </summary>
    /// <param name="input">Object to be compared</param>
    /// <returns>Boolean</returns>
    public override bool Equals(object input) {
        // A null or differently typed argument becomes null through the as cast, so the typed
        // overload returns false.
        return this.Equals(input as ClientSpecialPostCreateRequest);
    }

    /// <summary>
    /// Returns true if ClientSpecialPostCreateRequest instances are equal
    /// </summary>
    /// <param name="input">Instance of ClientSpecialPostCreateRequest to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(ClientSpecialPostCreateRequest input) {
        if (input == null)
            return false;

        // The location uses its own Equals, the nullable bool compares by value, the id list
        // compares by ordered elements, and the dictionary compares only by reference. Example:
        // ids a, b against b, a are unequal, and a null list differs from an empty one.
        return 
            (
                this.CreatedLocation == input.CreatedLocation ||
                (this.CreatedLocation != null &&
                this.CreatedLocation.Equals(input.CreatedLocation))
            ) && 
            (
                this.CustomAttributes == input.CustomAttributes ||
                (this.CustomAttributes != null &&
                this.CustomAttributes.Equals(input.CustomAttributes))
            ) && 
            (
                this.HiddenForOtherHomeAreas == input.HiddenForOtherHomeAreas ||
                (this.HiddenForOtherHomeAreas != null &&
                this.HiddenForOtherHomeAreas.Equals(input.HiddenForOtherHomeAreas))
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
            );
    }


    /// <summary>
    /// Gets the hash code
    /// </summary>
    /// <returns>Hash code</returns>
    public override int GetHashCode() {
        unchecked {
            // Seed 41, times 59 for each non-null field, wrapping on overflow. Example: with only
            // Text set the result is 2419 plus Text.GetHashCode(). The list contributes its
            // elements' hashes, the dictionary its reference hash.
            int hashCode = 41;
                if (this.CreatedLocation != null)
                    hashCode = hashCode * 59 + this.CreatedLocation.GetHashCode();
                if (this.CustomAttributes != null)
                    hashCode = hashCode * 59 + this.CustomAttributes.GetHashCode();
                if (this.HiddenForOtherHomeAreas != null)
                    hashCode = hashCode * 59 + this.HiddenForOtherHomeAreas.GetHashCode();
                if (this.TemporaryMediaItemIds != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.TemporaryMediaItemIds);
                if (this.Text != null)
                    hashCode = hashCode * 59 + this.Text.GetHashCode();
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
        // Yields no results, so validating any instance succeeds.
        yield break;
    }
}


    //Queueable
    public partial class ClientSpecialPostCreateRequest
    {
        /// <summary>
        /// Filled by CreateOfflineDataAsync and serialized with the event. It stays null unless
        /// that method ran or the value came in through deserialization.
        /// </summary>
        [DataMember(Name="temporaryId", EmitDefaultValue=false)]
        public string TemporaryId { get; set; }

        /// <summary>
        /// Returns null for every instance.
        /// </summary>
        public string Identifier
        {
            get { return null; }
        }
        
        /// <summary>
        /// Has no [DataMember], so it is not part of the JSON form.
        /// </summary>
        public int Retries { get; set; }

        private void PrepareImagesForProcessing()
        {
            // Each id with the media-item temporary prefix is swapped for its real id, or dropped
            // when none is known yet; other ids pass through unchanged. Entries must be non-null,
            // since StartsWith is called on each. Example: tmp1 resolving to R1, unknown tmp2 and
            // plain X give R1, X.
            if (TemporaryMediaItemIds != null)
            {
                List<string> cleanTemporaryMediaItemIds = new List<string>();
                foreach (string temporaryMediaItemId in TemporaryMediaItemIds)
                {
                    if (temporaryMediaItemId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.MediaItem)))
                    {
                        string optRealId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(temporaryMediaItemId);
                        if (optRealId != null)
                        {
                            cleanTemporaryMediaItemIds.Add(optRealId);
                        }
                        else
                        {
                            //do not add the image, as it will be processed before this event gets processed
                        }
                    }
                    else
                    {
                        cleanTemporaryMediaItemIds.Add(temporaryMediaItemId);
                    }
                }

                // The list is replaced, not edited; a null list stays null and a fully dropped
                // list becomes empty.
                TemporaryMediaItemIds = cleanTemporaryMediaItemIds;
            }
        }
        
        public async Task<object> ProcessAsync()
        {
            // Both id lists are cleaned before the send, so the request body carries real ids
            // where known.
            PrepareImagesForProcessing();
            PrepareDocumentsForProcessing();
            ClientPostCreateConfirmation clientSpecialPostCreateConfirmation = await SpecialPostService.Instance.SendClientSpecialPostCreateRequestAsync(this);
            // The mapping is added only after a successful send, since a throwing send skips it.
            // Once added, later events still holding the temporary post id, such as the change
            // request's PrepareForProcessing, can swap in the real id.
            if (TemporaryId != null)
            {
                //TemporaryId is present if this request was created on this device while offline
                TemporaryIdManager.Instance.AddRealIdForTemporaryId(TemporaryId, clientSpecialPostCreateConfirmation.PostId);
            }
            return clientSpecialPostCreateConfirmation;
        }

        public async Task<object> CreateOfflineDataAsync()
        {
            // The id has the special-post temporary type, so it carries the prefix the change
            // request checks for. It becomes both the post id and the special post id.
            TemporaryId = TemporaryIdManager.Instance.GetTemporaryIdForType(TemporaryIdType.SpecialPost);
            // Finds the person whose id is PlatformComponentsSettings.PersonId. The code below
            // dereferences the result, so that person must exist in Realm.
            ClientPerson currentUser = RENLAVO.PlatformComponents.Service.BaseDBInstance.RealmInstance.Find<ClientPerson>(PlatformComponentsSettings.PersonId);
            // One UTC-millisecond timestamp is shared by Created, LastModified and LastComment.
            long now = DateTimeUtils.toUtcMillis(DateTime.Now);
            MediaItem personProfilePicture = null;
            // The picture is copied only when it has Urls; otherwise the creator reference has
            // none. Only Thumbnail and ExtraSmall take their own URLs, and Small through Original
            // all reuse the thumbnail URL.
            if (currentUser.ProfilePicture?.Urls != null) {
                personProfilePicture = new MediaItem()
                {
                    Id = currentUser.ProfilePicture.Id,
                    Urls = new MediaItemUrls()
                    {
                        Thumbnail = currentUser.ProfilePicture.Urls.Thumbnail,
                        ExtraSmall = currentUser.ProfilePicture.Urls.ExtraSmall,
                        Small = currentUser.ProfilePicture.Urls.Thumbnail,
                        Medium = currentUser.ProfilePicture.Urls.Thumbnail,
                        Large = currentUser.ProfilePicture.Urls.Thumbnail,
                        ExtraLarge = currentUser.ProfilePicture.Urls.Thumbnail,
                        Original = currentUser.ProfilePicture.Urls.Thumbnail
                    }
                };
                // Called once Id and Urls are set on the copy, before it is attached to the
                // creator reference.
                personProfilePicture.populateRealmCompatibleListsAndEnums();
            }

            // DorfHelferType is the string form of the helper's result, or null when that result
            // is null.
            ClientSpecialPost specialPost = new ClientSpecialPost()
            { //temporary id will also be id 
                Id = TemporaryId,
                Created = now,
                LastModified = now,
                LastComment = now,
                DorfHelferType = SpecialPostHelper.GetDorfHelferTypeEnumValue(CustomAttributes)?.ToString(),
                Creator = new ClientPersonReference()
                {
                    Id = currentUser.Id,
                    FirstName = currentUser.FirstName,
                    LastName = currentUser.LastName,
                    ProfilePicture = personProfilePicture
                },
                Text = Text
            };

            // ID equals TemporaryId, matching the special post's Id, so both are found under the
            // same temporary key.
            ClientPost post = new ClientPost()
            {
                ID = TemporaryId, 
                SpecialPost = specialPost,
                ToBeDeleted = false,
                TypeEnumValue = ClientPost.PostTypeEnum.SPECIAL_POST //we could also get the type by getting the CustomAttributes.fw-type
            };

            await PostService.Instance.PersistClientPostAsync(post);

            // The confirmation carries the temporary id, not a server id.
            return new ClientPostCreateConfirmation(TemporaryId);
        }

        public async Task RemoveOfflineDataAsync()
        {
            // There is nothing to remove when no offline copy was made. The deletion runs on a
            // thread-pool task, and its exceptions are logged inside that task without reaching
            // the caller.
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
            // The same type that ProcessAsync and CreateOfflineDataAsync return.
            return typeof(ClientPostCreateConfirmation);
        }
        public bool ShouldRetry()
        {
            // Returns true for every error.
            return true;
        }

        public async Task HandleErrorAsync(RENLAVO.PlatformComponents.Service.Common.Exchange.Model.ErrorResponse error)
        {
            // When TemporaryId is null, the key is just HandleError, since concatenating null adds
            // nothing. Errors for one temporary id share a key and a one-second interval. The
            // German message names the special-post item type.
            Debouncer.Debounce("HandleError" + TemporaryId,
                () => { ErrorService.Instance.SendErrorEvent(this, new ErrorService.ErrorEventArgs()
                    {
                        ErrorResponse = error,
                        Title = "Fehler",
                        Message = $"Dein {ClientPost.PostTypeEnumToItemName(ClientPost.PostTypeEnum.SPECIAL_POST)} konnte leider nicht erstellt werden, versuche es bitte später noch einmal",
                        CancelText = "OK",
                        ShowMessage = true,
                    }, "HandleErrorAsync"); },
                TimeSpan.FromSeconds(1));
        }

        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {
        }


        /// <summary>
        /// Serialized as temporaryDocumentItemIds and cleaned by PrepareDocumentsForProcessing
        /// during ProcessAsync.
        /// </summary>
        [DataMember(Name = "temporaryDocumentItemIds", EmitDefaultValue = false)]
        public List<string> TemporaryDocumentItemIds { get; set; }

        private void PrepareDocumentsForProcessing()
        {
            // Same scheme as the media ids. Ids with the document temporary prefix become their
            // real ids, or are dropped when unresolved, and other ids are kept. Entries must be
            // non-null, and a null list stays null.
            if (TemporaryDocumentItemIds != null)
            {
                List<string> cleanTemporaryDocumentItemIdsList = new List<string>();
                foreach (string i in TemporaryDocumentItemIds)
                {
                    if (i.StartsWith(
                        TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.Document)))
                    {
                        string optRealId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(i);
                        if (optRealId != null)
                        {
                            cleanTemporaryDocumentItemIdsList.Add(optRealId);
                        }
                        else
                        {
                            //do not add the document, as it will be processed before this event gets processed
                        }
                    }
                    else
                    {
                        cleanTemporaryDocumentItemIdsList.Add(i);
                    }
                }

                TemporaryDocumentItemIds = cleanTemporaryDocumentItemIdsList;
            }
        }
    }
}
