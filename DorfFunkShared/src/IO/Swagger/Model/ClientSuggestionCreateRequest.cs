using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using RestSharp;

using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.RestEventQueueing.Events.Runnables;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using RENLAVO.PlatformComponents.Extensions;
using RENLAVO.PlatformComponents.Settings;
using DorfFunkShared.Services;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Request to create a suggestion in the client app
    /// </summary>
    [DataContract]
    public class ClientSuggestionCreateRequest : IEquatable<ClientSuggestionCreateRequest>, IValidatableObject, IQueueableEvent
    {
        /// <summary>
        /// Always null for this request type.
        /// </summary>
        public string Identifier { get { return null; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientSuggestionCreateRequest" /> class.
        /// </summary>
        /// <param name="CreatedLocation">The location at which the suggestion was created..</param>
        /// <param name="LocationDefinition">LocationDefinition.</param>
        /// <param name="HiddenForOtherHomeAreas">HiddenForOtherHomeAreas.</param>
        /// <param name="SuggestionCategoryId">The id of the suggestion category for the new suggestion. The category id must match an id from a received suggestion category.  (required).</param>
        /// <param name="TemporaryMediaItemIds">TemporaryMediaItemIds.</param>
        /// <param name="Text">Text of the suggestion to be created  (required).</param>
        public ClientSuggestionCreateRequest(
            GPSLocation CreatedLocation = null,
            ClientLocationDefinition LocationDefinition = null,
            bool? HiddenForOtherHomeAreas = null,
            string SuggestionCategoryId = null, 
            List<string> TemporaryMediaItemIds = null,
            string Text = null)
        {
            // Stores the arguments as given with no null checks, so the required
            // SuggestionCategoryId and Text can still be null here.
            this.CreatedLocation = CreatedLocation;
            this.LocationDefinition = LocationDefinition;
            this.HiddenForOtherHomeAreas = HiddenForOtherHomeAreas;
            this.SuggestionCategoryId = SuggestionCategoryId;
            this.TemporaryMediaItemIds = TemporaryMediaItemIds;
            this.Text = Text;
        }
        
        /// <summary>
        /// The location at which the suggestion was created.
        /// </summary>
        /// <value>The location at which the suggestion was created.</value>
        [DataMember(Name="createdLocation", EmitDefaultValue=false)]
        public GPSLocation CreatedLocation { get; set; }

        /// <summary>
        /// Gets or Sets CustomLocationDefinition
        /// </summary>
        [DataMember(Name="customLocationDefinition", EmitDefaultValue=false)]
        public ClientLocationDefinition LocationDefinition { get; set; }

        /// <summary>
        /// Gets or Sets HiddenForOtherHomeAreas
        /// </summary>
        [DataMember(Name="hiddenForOtherHomeAreas", EmitDefaultValue=false)]
        public bool? HiddenForOtherHomeAreas { get; set; }

        /// <summary>
        /// The id of the suggestion category for the new suggestion. The category id must match an id from a received suggestion category. 
        /// </summary>
        /// <value>The id of the suggestion category for the new suggestion. The category id must match an id from a received suggestion category. </value>
        [DataMember(Name="suggestionCategoryId", EmitDefaultValue=false)]
        public string SuggestionCategoryId { get; set; }
        
        /// <summary>
        /// Gets or Sets TemporaryMediaItemIds
        /// </summary>
        [DataMember(Name="temporaryMediaItemIds", EmitDefaultValue=false)]
        public List<string> TemporaryMediaItemIds { get; set; }
        
        /// <summary>
        /// Text of the suggestion to be created 
        /// </summary>
        /// <value>Text of the suggestion to be created </value>
        [DataMember(Name="text", EmitDefaultValue=false)]
        public string Text { get; set; }

        /// <summary>
        /// Has no DataMember attribute, so with the class marked DataContract, Newtonsoft's ToJson
        /// leaves it out; Identifier is left out the same way.
        /// </summary>
        public int Retries { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Lists only the six constructor fields, so TemporaryId and TemporaryDocumentItemIds
            // never appear in this text.
            var sb = new StringBuilder();
            sb.Append("class ClientSuggestionCreateRequest {\n");
            sb.Append("  CreatedLocation: ").Append(CreatedLocation).Append("\n");
            sb.Append("  CustomLocationDefinition: ").Append(LocationDefinition).Append("\n");
            sb.Append("  HiddenForOtherHomeAreas: ").Append(HiddenForOtherHomeAreas).Append("\n");
            sb.Append("  SuggestionCategoryId: ").Append(SuggestionCategoryId).Append("\n");
            // StringBuilder.Append(object) calls List<string>.ToString, which yields the list's
            // type name rather than its elements.
            sb.Append("  TemporaryMediaItemIds: ").Append(TemporaryMediaItemIds).Append("\n");
            sb.Append("  Text: ").Append(Text).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Because the class is a DataContract, only DataMember properties are written, under
            // their DataMember names; with EmitDefaultValue=false, null values are omitted, but a
            // HiddenForOtherHomeAreas of false is still written because the default of bool? is
            // null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A null argument or an object of another type becomes null through "as", so the typed
            // overload returns false.
            return this.Equals(input as ClientSuggestionCreateRequest);
        }

        /// <summary>
        /// Returns true if ClientSuggestionCreateRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientSuggestionCreateRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientSuggestionCreateRequest input)
        {
            if (input == null)
                return false;

            // Each field matches when both sides are the same reference, both are null, or Equals
            // holds. TemporaryMediaItemIds is compared element by element in order, so ["a","b"]
            // and ["b","a"] differ. TemporaryId, TemporaryDocumentItemIds and Retries are not
            // compared, so two requests that differ only in TemporaryId are equal.
            return 
                (
                    this.CreatedLocation == input.CreatedLocation ||
                    (this.CreatedLocation != null &&
                    this.CreatedLocation.Equals(input.CreatedLocation))
                ) && 
                (
                    this.LocationDefinition == input.LocationDefinition ||
                    (this.LocationDefinition != null &&
                    this.LocationDefinition.Equals(input.LocationDefinition))
                ) && 
                (
                    this.HiddenForOtherHomeAreas == input.HiddenForOtherHomeAreas ||
                    (this.HiddenForOtherHomeAreas != null &&
                    this.HiddenForOtherHomeAreas.Equals(input.HiddenForOtherHomeAreas))
                ) && 
                (
                    this.SuggestionCategoryId == input.SuggestionCategoryId ||
                    (this.SuggestionCategoryId != null &&
                    this.SuggestionCategoryId.Equals(input.SuggestionCategoryId))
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
                // Starts at 41 and, for each non-null field in order, multiplies by 59 and adds
                // that field's hash; null fields are skipped entirely. For example, with only Text
                // set and hash h, the result is 41*59+h = 2419+h. It uses the same six fields as
                // Equals, so equal requests hash alike.
                int hashCode = 41;
                if (this.CreatedLocation != null)
                    hashCode = hashCode * 59 + this.CreatedLocation.GetHashCode();
                if (this.LocationDefinition != null)
                    hashCode = hashCode * 59 + this.LocationDefinition.GetHashCode();
                if (this.HiddenForOtherHomeAreas != null)
                    hashCode = hashCode * 59 + this.HiddenForOtherHomeAreas.GetHashCode();
                if (this.SuggestionCategoryId != null)
                    hashCode = hashCode * 59 + this.SuggestionCategoryId.GetHashCode();
                // The list goes through Enumerables.SequenceHashCode instead of its own
                // reference-based GetHashCode, so the hash follows the contents, in line with the
                // SequenceEqual check in Equals.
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
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Yields no results, so validation never reports a missing SuggestionCategoryId or
            // Text.
            yield break;
        }

        /// <summary>
        /// Set by CreateOfflineDataAsync and read by ProcessAsync, RemoveOfflineDataAsync and
        /// HandleErrorAsync; it is null if CreateOfflineDataAsync never ran, and each of those
        /// methods handles that case.
        /// </summary>
        [DataMember(Name = "temporaryId", EmitDefaultValue = false)]
        public string TemporaryId { get; set; }

        private void PrepareImagesForProcessing()
        {
            // A null list is left as null. Every element must be non-null, because StartsWith is
            // called on each one.
            if (TemporaryMediaItemIds != null)
            {
                var realMediaItemIds = new List<string>();
                foreach (var mediaItemId in TemporaryMediaItemIds)
                {
                    // An id with the MediaItem temporary prefix is resolved to its real id. If no
                    // real id is known yet, the lookup returns null and the id is dropped. Ids
                    // without the prefix are kept unchanged, and the original order is preserved.
                    // For example, [real1, tempA] with tempA unresolved becomes [real1].
                    if (mediaItemId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(RENLAVO.PlatformComponents.RestEventQueueing.TemporaryIdType.MediaItem)))
                    {
                        string realMediaItemId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(mediaItemId);
                        if (realMediaItemId != null)
                        {
                            realMediaItemIds.Add(realMediaItemId);
                        }
                    }
                    else
                    {
                        realMediaItemIds.Add(mediaItemId);
                    }
                }
                // Replaces the property with a new list rather than editing the old one, so the
                // request passed to the service next carries the resolved ids.
                TemporaryMediaItemIds = realMediaItemIds;
            }
        }

        public async Task<object> ProcessAsync()
        {
            // Both id lists must be resolved before the send, because the request object itself is
            // passed to the service and serialized from these properties.
            PrepareImagesForProcessing();
            PrepareDocumentsForProcessing();
            ClientPostCreateConfirmation confirmation = await SuggestionService.Instance.SendClientSuggestionCreateRequestAsync(this);
            // Without a TemporaryId, no mapping is recorded, and later lookups for a temporary
            // post id cannot resolve to this post.
            if (TemporaryId != null)
            {
                // Links the local post's temporary id to the server's PostId, so later queued
                // requests that still hold the temporary id, such as a withdraw, can resolve it
                // through GetRealIdForTemporaryId.
                TemporaryIdManager.Instance.AddRealIdForTemporaryId(TemporaryId, confirmation.PostId);
            }
            return confirmation;
        }

        public async Task<object> CreateOfflineDataAsync()
        {
            // The same Post-type temporary id becomes the suggestion Id, the ClientPost ID and the
            // id in the returned confirmation, so every local reference matches the key that
            // ProcessAsync later maps.
            TemporaryId = TemporaryIdManager.Instance.GetTemporaryIdForType(TemporaryIdType.Post);

            //Create a ClientSuggestion and persist it to local DB
            ClientPerson person = BaseDBInstance.RealmInstance.Find<ClientPerson>(PlatformComponentsSettings.PersonId);
            // A single timestamp is reused for Created, LastModified and LastComment, so all three
            // are equal on the offline copy.
            long currentTime = DateTimeUtils.toUtcMillis(DateTime.Now);
            MediaItem profilePicture = null;
            // The person found for PlatformComponentsSettings.PersonId is dereferenced without a
            // null check, so that record must exist locally. The creator gets a picture only when
            // the profile picture and its Urls are both present; otherwise ProfilePicture stays
            // null.
            if (person.ProfilePicture?.Urls != null)
            {
                // Only Thumbnail and ExtraSmall come from their matching source URLs; Small
                // through Original are all filled with the Thumbnail URL.
                profilePicture = new MediaItem()
                {
                    Id = person.ProfilePicture.Id,
                    Urls = new MediaItemUrls()
                    {
                        Thumbnail = person.ProfilePicture.Urls.Thumbnail,
                        ExtraSmall = person.ProfilePicture.Urls.ExtraSmall,
                        Small = person.ProfilePicture.Urls.Thumbnail,
                        Medium = person.ProfilePicture.Urls.Thumbnail,
                        Large = person.ProfilePicture.Urls.Thumbnail,
                        ExtraLarge = person.ProfilePicture.Urls.Thumbnail,
                        Original = person.ProfilePicture.Urls.Thumbnail
                    }
                };
                profilePicture.populateRealmCompatibleListsAndEnums();
            }
            // If no category matches SuggestionCategoryId, the offline suggestion gets a null
            // SuggestionCategory; otherwise it gets a new copy holding only Id, DisplayName and
            // ShortName.
            ClientSuggestionCategory category = SuggestionService.Instance.GetSuggestionCategory(SuggestionCategoryId);

            // The offline suggestion always starts with status OPEN and takes its Text straight
            // from the request.
            ClientSuggestion suggestion = new ClientSuggestion()
            {
                Id = TemporaryId,
                Created = currentTime,
                LastModified = currentTime,
                LastComment = currentTime,
                CreatedLocation = CreatedLocation.Clone(),

                Creator = new ClientPersonReference()
                {
                    Id = person.Id,
                    FirstName = person.FirstName,
                    LastName = person.LastName,
                    ProfilePicture = profilePicture
                },

                Text = Text,

                SuggestionStatusEnumValue = ClientSuggestion.SuggestionStatusEnum.OPEN,

                SuggestionCategory = category == null ? null : new ClientSuggestionCategory()
                {
                    Id = category.Id,
                    DisplayName = category.DisplayName,
                    ShortName = category.ShortName
                }
            };

            // The post wrapper has type SUGGESTION and ToBeDeleted set to false, and shares
            // TemporaryId with the suggestion inside it.
            ClientPost offlinePost = new ClientPost()
            {
                ID = TemporaryId,

                Suggestion = suggestion,

                ToBeDeleted = false,
                TypeEnumValue = ClientPost.PostTypeEnum.SUGGESTION
            };
            // The post is persisted before the confirmation is returned, so the temporary id in
            // the confirmation already refers to a stored post.
            await PostService.Instance.PersistClientPostAsync(offlinePost);

            return new ClientPostCreateConfirmation(TemporaryId);
        }

        public async Task RemoveOfflineDataAsync()
        {
            // A null TemporaryId means no offline post was created, so there is nothing to delete.
            if (TemporaryId != null)
            {
                // The deletion runs inside Task.Run, and any exception is logged and swallowed
                // inside the lambda, so awaiting this method does not fault when the deletion
                // fails.
                await Task.Run(() =>
                {
                    try
                    {
                        PostService.Instance.DeleteClientPost(TemporaryId, true);
                    }
                    catch (Exception e)
                    {
                        Logger.Error("[ClientSuggestionCreateRequest.RemoveOfflineData] " + e.Message, e);
                    }
                });
            }
        }

        public Type GetReturnType()
        {
            // Matches the runtime type of the object returned by both ProcessAsync and
            // CreateOfflineDataAsync.
            return typeof(ClientPostCreateConfirmation);
        }

        public bool ShouldRetry()
        {
            // Returns true unconditionally, whatever the error.
            return true;
        }

        public async Task HandleErrorAsync(ErrorResponse error)
        {
            // The debounce key includes TemporaryId, with a one-second TimeSpan, so different
            // requests get different keys. When TemporaryId is null, the concatenation yields just
            // "HandleError", and all such requests share one key. The method contains no await, so
            // it completes synchronously.
            Debouncer.Debounce("HandleError" + TemporaryId, () =>
            {
                // Raises a shown message with a title and an OK cancel text; the item name comes
                // from PostTypeEnumToItemName for SUGGESTION.
                ErrorService.Instance.SendErrorEvent(this, new ErrorService.ErrorEventArgs()
                {
                    ErrorResponse = error,
                    Title = "Fehler",
                    Message = "Dein " + ClientPost.PostTypeEnumToItemName(ClientPost.PostTypeEnum.SUGGESTION) + " konnte leider nicht erstellt werden, versuche es bitte später noch einmal",
                    CancelText = "OK",
                    ShowMessage = true
                });
            },
            TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// This request's own ids are resolved in ProcessAsync, so no depending entities are
        /// updated here.
        /// </summary>
        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {
            //do nothing specific for this event
        }

        /// <summary>
        /// Not set by the constructor and not part of Equals, GetHashCode or ToString, but it is
        /// written to JSON as temporaryDocumentItemIds when non-null.
        /// </summary>
        [DataMember(Name = "temporaryDocumentItemIds", EmitDefaultValue = false)]
        public List<string> TemporaryDocumentItemIds { get; set; }

        private void PrepareDocumentsForProcessing()
        {
            // Works the same way as the media list, but checks the DocumentItem prefix. A null
            // list is left alone, unresolved temporary ids are dropped, other ids are kept in
            // order, and each element must be non-null for StartsWith.
            if (TemporaryDocumentItemIds != null)
            {
                var realDocumentItemIds = new List<string>();
                foreach (var documentItemId in TemporaryDocumentItemIds)
                {
                    if (documentItemId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(RENLAVO.PlatformComponents.RestEventQueueing.TemporaryIdType.DocumentItem)))
                    {
                        string realDocumentItemId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(documentItemId);
                        if (realDocumentItemId != null)
                        {
                            realDocumentItemIds.Add(realDocumentItemId);
                        }
                    }
                    else
                    {
                        realDocumentItemIds.Add(documentItemId);
                    }
                }
                // The new list replaces the property before ProcessAsync sends the request, so the
                // service receives only resolved or untouched document ids.
                TemporaryDocumentItemIds = realDocumentItemIds;
            }
        }
    }
}
