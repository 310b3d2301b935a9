/*
 * Describes a request to create a happening and lets it run as a queueable event, serialized with
 * the DataMember names below. CreateOfflineDataAsync assigns a temporary id and stores a local
 * ClientPost of type HAPPENING, so the happening exists locally before the server answers.
 * ProcessAsync swaps temporary media and document ids for real ones, sends this object through
 * HappeningService, and maps the temporary id to the server's post id. RemoveOfflineDataAsync
 * deletes the local post, and HandleErrorAsync shows a debounced error message. TemporaryId is the
 * shared state: CreateOfflineDataAsync sets it, and ProcessAsync records a mapping only when it
 * was set before.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.Linq;
using DorfFunkShared.Services;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using System.IO;
using System.Net.Http;
using Realms;
using RENLAVO.PlatformComponents.Extensions;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Settings;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ClientHappeningCreateRequest
    /// </summary>
    [DataContract]
    public class ClientHappeningCreateRequest : IEquatable<ClientHappeningCreateRequest>, IValidatableObject, IQueueableEvent
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientHappeningCreateRequest" /> class for deserialization.
        /// </summary>
        [JsonConstructorAttribute]
        protected ClientHappeningCreateRequest() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientHappeningCreateRequest" /> class.
        /// </summary>
        /// <param name="AllDayEvent">Can be used if the start time is specified (default to null).</param>
        /// <param name="CreatedLocation">CreatedLocation.</param>
        /// <param name="CustomLocationDefinition">CustomLocationDefinition.</param>
        /// <param name="EndTime">EndTime.</param>
        /// <param name="HiddenForOtherHomeAreas">&#x60;True&#x60; if the happening should be hidden for other home areas (default to false).</param>
        /// <param name="StartTime">StartTime.</param>
        /// <param name="TemporaryDocumentItemIds">TemporaryDocumentItemIds.</param>
        /// <param name="TemporaryMediaItemIds">TemporaryMediaItemIds.</param>
        /// <param name="Text">Text.</param>
        public ClientHappeningCreateRequest(bool? AllDayEvent = null, GPSLocation CreatedLocation = null, ClientLocationDefinition CustomLocationDefinition = null, long? EndTime = null, bool? HiddenForOtherHomeAreas = null, long? StartTime = null, List<string> TemporaryDocumentItemIds = null, List<string> TemporaryMediaItemIds = null, string Text = null)
        {
            // All arguments are optional and are not checked here. Both lists are stored as passed
            // rather than copied, so later changes by the caller show up in this request.
            this.Text = Text;
            this.AllDayEvent = AllDayEvent;
            this.CreatedLocation = CreatedLocation;
            this.CustomLocationDefinition = CustomLocationDefinition;
            this.EndTime = EndTime;
            this.HiddenForOtherHomeAreas = HiddenForOtherHomeAreas;
            this.StartTime = StartTime;
            this.TemporaryDocumentItemIds = TemporaryDocumentItemIds;
            this.TemporaryMediaItemIds = TemporaryMediaItemIds;
        }

        /// <summary>
        /// Can be used if the start time is specified
        /// </summary>
        /// <value>Can be used if the start time is specified</value>
        [DataMember(Name = "allDayEvent", EmitDefaultValue = false)]
        public bool? AllDayEvent { get; set; }

        /// <summary>
        /// Gets or Sets CreatedLocation
        /// </summary>
        [DataMember(Name = "createdLocation", EmitDefaultValue = false)]
        public GPSLocation CreatedLocation { get; set; }

        /// <summary>
        /// Gets or Sets CustomLocationDefinition
        /// </summary>
        [DataMember(Name = "customLocationDefinition", EmitDefaultValue = false)]
        public ClientLocationDefinition CustomLocationDefinition { get; set; }

        /// <summary>
        /// Gets or Sets EndTime
        /// </summary>
        [DataMember(Name = "endTime", EmitDefaultValue = false)]
        public long? EndTime { get; set; }

        /// <summary>
        /// &#x60;True&#x60; if the happening should be hidden for other home areas
        /// </summary>
        /// <value>&#x60;True&#x60; if the happening should be hidden for other home areas</value>
        [DataMember(Name = "hiddenForOtherHomeAreas", EmitDefaultValue = false)]
        public bool? HiddenForOtherHomeAreas { get; set; }

        /// <summary>
        /// Gets or Sets StartTime
        /// </summary>
        [DataMember(Name = "startTime", EmitDefaultValue = false)]
        public long? StartTime { get; set; }

        /// <summary>
        /// Gets or Sets TemporaryDocumentItemIds
        /// </summary>
        [DataMember(Name = "temporaryDocumentItemIds", EmitDefaultValue = false)]
        public List<string> TemporaryDocumentItemIds { get; set; }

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
            // StringBuilder.Append(object) prints a null property as nothing, and prints each
            // List<string> through List.ToString, which gives the type name rather than the ids.
            var sb = new StringBuilder();
            sb.Append("class ClientHappeningCreateRequest {\n");
            sb.Append("  AllDayEvent: ").Append(AllDayEvent).Append("\n");
            sb.Append("  CreatedLocation: ").Append(CreatedLocation).Append("\n");
            sb.Append("  CustomLocationDefinition: ").Append(CustomLocationDefinition).Append("\n");
            sb.Append("  EndTime: ").Append(EndTime).Append("\n");
            sb.Append("  HiddenForOtherHomeAreas: ").Append(HiddenForOtherHomeAreas).Append("\n");
            sb.Append("  StartTime: ").Append(StartTime).Append("\n");
            sb.Append("  TemporaryDocumentItemIds: ").Append(TemporaryDocumentItemIds).Append("\n");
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
            // Json.NET applies the DataContract/DataMember names, so keys come out as
            // "allDayEvent", "temporaryId" and so on. EmitDefaultValue = false leaves null members
            // out of the JSON.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The "as" cast yields null for any other type, so the typed overload returns false.
            return this.Equals(input as ClientHappeningCreateRequest);
        }

        /// <summary>
        /// Returns true if ClientHappeningCreateRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientHappeningCreateRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientHappeningCreateRequest input)
        {
            if (input == null)
                return false;

            // Each property matches when both are null, the same reference, or Equals holds. The
            // two lists are compared item by item in order, so a null list and an empty list
            // differ, as do ["a","b"] and ["b","a"]. TemporaryId and Retries are not part of the
            // comparison.
            return 
                (
                    this.AllDayEvent == input.AllDayEvent ||
                    (this.AllDayEvent != null &&
                    this.AllDayEvent.Equals(input.AllDayEvent))
                ) && 
                (
                    this.CreatedLocation == input.CreatedLocation ||
                    (this.CreatedLocation != null &&
                    this.CreatedLocation.Equals(input.CreatedLocation))
                ) && 
                (
                    this.CustomLocationDefinition == input.CustomLocationDefinition ||
                    (this.CustomLocationDefinition != null &&
                    this.CustomLocationDefinition.Equals(input.CustomLocationDefinition))
                ) && 
                (
                    this.EndTime == input.EndTime ||
                    (this.EndTime != null &&
                    this.EndTime.Equals(input.EndTime))
                ) && 
                (
                    this.HiddenForOtherHomeAreas == input.HiddenForOtherHomeAreas ||
                    (this.HiddenForOtherHomeAreas != null &&
                    this.HiddenForOtherHomeAreas.Equals(input.HiddenForOtherHomeAreas))
                ) && 
                (
                    this.StartTime == input.StartTime ||
                    (this.StartTime != null &&
                    this.StartTime.Equals(input.StartTime))
                ) && 
                (
                    this.TemporaryDocumentItemIds == input.TemporaryDocumentItemIds ||
                    this.TemporaryDocumentItemIds != null &&
                    input.TemporaryDocumentItemIds != null &&
                    this.TemporaryDocumentItemIds.SequenceEqual(input.TemporaryDocumentItemIds)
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
            // The hash starts at 41 and, for each non-null property in the same order as Equals,
            // multiplies by 59 and adds that property's hash. With only Text set, the result is 41
            // * 59 + Text.GetHashCode() = 2419 + that hash. Null properties add nothing, and any
            // overflow wraps.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                if (this.AllDayEvent != null)
                    hashCode = hashCode * 59 + this.AllDayEvent.GetHashCode();
                if (this.CreatedLocation != null)
                    hashCode = hashCode * 59 + this.CreatedLocation.GetHashCode();
                if (this.CustomLocationDefinition != null)
                    hashCode = hashCode * 59 + this.CustomLocationDefinition.GetHashCode();
                if (this.EndTime != null)
                    hashCode = hashCode * 59 + this.EndTime.GetHashCode();
                if (this.HiddenForOtherHomeAreas != null)
                    hashCode = hashCode * 59 + this.HiddenForOtherHomeAreas.GetHashCode();
                if (this.StartTime != null)
                    hashCode = hashCode * 59 + this.StartTime.GetHashCode();
                if (this.TemporaryDocumentItemIds != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.TemporaryDocumentItemIds);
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
            // Produces no validation results, so every instance passes validation.
            yield break;
        }

        /// <summary>
        /// CreateOfflineDataAsync fills this id, and ProcessAsync, RemoveOfflineDataAsync and
        /// HandleErrorAsync read it. It is serialized like the other members.
        /// </summary>
        [DataMember(Name = "temporaryId", EmitDefaultValue = false)]
        public string TemporaryId { get; set; }

        /// <summary>
        /// Rebuilds TemporaryMediaItemIds so the request carries real ids. An id starting with the
        /// ClientMediaItemPost temporary prefix is replaced by its real id if TemporaryIdManager
        /// knows one, and dropped otherwise. Any other id is kept as is. For example, [tmpA, x1]
        /// with tmpA mapped to r1 becomes [r1, x1], and if tmpA is unmapped it becomes [x1]. A null
        /// list is left null, and an empty list becomes a new empty list.
        /// </summary>
        private void PrepareImagesForProcessing()
        {
            if (TemporaryMediaItemIds != null)
            {
                List<string> newMediaItemsId = new List<string>();
                foreach (string mediaItemId in TemporaryMediaItemIds)
                {
                    if (mediaItemId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.ClientMediaItemPost)))
                    {
                        string realId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(mediaItemId);
                        if (realId != null)
                        {
                            newMediaItemsId.Add(realId);
                        }
                    }
                    else
                    {
                        newMediaItemsId.Add(mediaItemId);
                    }
                }
                // The old list is replaced, not edited in place, so a list passed to the
                // constructor is not changed.
                TemporaryMediaItemIds = newMediaItemsId;
            }
        }

        /// <summary>
        /// Processes the current Event. 
        /// </summary>
        public async Task<object> ProcessAsync()
        {
            // The ids have to be resolved before sending, because this object itself is what
            // HappeningService sends.
            PrepareImagesForProcessing();
            PrepareDocumentsForProcessing();
            ClientPostCreateConfirmation clientPostCreateConfirmation = await HappeningService.Instance.SendClientHappeningCreateRequestAsync(this);
            // The mapping is recorded only when CreateOfflineDataAsync set a temporary id before.
            // It lets other items holding that id resolve it through GetRealIdForTemporaryId, as
            // the two Prepare methods here do. If the send throws, no mapping is recorded and the
            // exception passes to the caller.
            if (TemporaryId != null)
            {
                TemporaryIdManager.Instance.AddRealIdForTemporaryId(TemporaryId, clientPostCreateConfirmation.PostId);
            }

            return clientPostCreateConfirmation;
        }

        public async Task<object> CreateOfflineDataAsync()
        {
            // A new ClientPost-type temporary id is used below as both the happening's Id and the
            // post's ID, so the mapping added in ProcessAsync covers both.
            TemporaryId = TemporaryIdManager.Instance.GetTemporaryIdForType(TemporaryIdType.ClientPost);

            // The current person must be present in the local Realm, because its fields are read
            // below without a null check.
            ClientPerson creator = BaseDBInstance.RealmInstance.Find<ClientPerson>(PlatformComponentsSettings.PersonId);
            // One timestamp is shared by Created, LastModified and LastComment, so all three are
            // identical on the local copy.
            long currentTimeMillis = DateTimeUtils.toUtcMillis(DateTime.Now);

            MediaItem creatorProfilePictureTO = null;
            // The picture is copied only when the creator has one with Urls. Every size except
            // ExtraSmall is filled with the Thumbnail URL.
            if (creator.ProfilePicture?.Urls != null)
            {
                creatorProfilePictureTO = new MediaItem()
                {
                    Id = creator.ProfilePicture.Id,
                    Urls = new MediaItemUrls()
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
                creatorProfilePictureTO.populateRealmCompatibleListsAndEnums();
            }

            // CreatedLocation must be non-null here because Clone is called on it. A null
            // HiddenForOtherHomeAreas is stored as false, while AllDayEvent, StartTime and EndTime
            // pass through as they are.
            ClientHappening clientHappening = new ClientHappening()
            {
                Id = TemporaryId,

                Created = currentTimeMillis,
                LastModified = currentTimeMillis,
                LastComment = currentTimeMillis,

                CreatedLocation = CreatedLocation.Clone(),
                Creator = new ClientPersonReference()
                {
                    Id = creator.Id,
                    FirstName = creator.FirstName,
                    LastName = creator.LastName,
                    ProfilePicture = creatorProfilePictureTO
                },

                Text = Text,

                AllDayEvent = AllDayEvent,
                EndTime = EndTime,
                StartTime = StartTime,
                HiddenForOtherHomeAreas = HiddenForOtherHomeAreas.GetValueOrDefault()
            };

            // The happening is wrapped as a post of type HAPPENING that is not marked for
            // deletion, sharing the same temporary id.
            ClientPost clientPost = new ClientPost()
            {
                ID = TemporaryId,
                Happening = clientHappening,
                ToBeDeleted = false,
                TypeEnumValue = ClientPost.PostTypeEnum.HAPPENING
            };
            // The confirmation carries only the temporary id, since no server id exists yet. Its
            // type matches what ProcessAsync returns.
            await PostService.Instance.PersistClientPostAsync(clientPost);
            return new ClientPostCreateConfirmation(TemporaryId);
        }

        public async Task RemoveOfflineDataAsync()
        {
            // The local post is deleted only when offline data was created, meaning a temporary id
            // exists. The delete runs on the thread pool, and any exception is logged, not
            // rethrown, so a failed removal does not fault the returned task.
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
                        Logger.Error("[ClientHappeningCreateRequest.RemoveOfflineData] " + e.Message, e);
                    }
                });
            }
        }

        /// <summary>
        /// Returns the type of the ReturnValue after processing
        /// </summary>
        /// <returns></returns>
        public Type GetReturnType()
        {
            // Both ProcessAsync and CreateOfflineDataAsync return this type.
            return typeof(ClientPostCreateConfirmation);
        }

        public bool ShouldRetry()
        {
            // Returns true for every case; no error details are examined.
            return true;
        }

        public async Task HandleErrorAsync(ErrorResponse error)
        {
            // The debounce key includes TemporaryId, so repeated failures of the same request
            // within the one-second window lead to a single error event, while other requests have
            // their own keys. The method awaits nothing and completes at once.
            Debouncer.Debounce("HandleError" + TemporaryId, () =>
            {
                ErrorService.Instance.SendErrorEvent(this,
                    new ErrorService.ErrorEventArgs
                    {
                        ErrorResponse = error,
                        Title = "Fehler",
                        Message = "Dein " + ClientPost.PostTypeEnumToItemName(ClientPost.PostTypeEnum.HAPPENING) + " konnte leider nicht erstellt werden, versuche es bitte später noch einmal",
                        CancelText = "OK",
                        ShowMessage = true
                    }
                    , "HandleErrorAsync"
                );
            }, TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Left empty: temporary ids are instead resolved at send time by
        /// PrepareImagesForProcessing and PrepareDocumentsForProcessing.
        /// </summary>
        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {
        }

        /// <summary>
        /// Follows the same rules as PrepareImagesForProcessing, using the ClientDocumentItemPost
        /// prefix. Matching ids with no known real id are dropped, other ids are kept, and a null
        /// list stays null.
        /// </summary>
        private void PrepareDocumentsForProcessing()
        {
            if (TemporaryDocumentItemIds != null)
            {
                List<string> newDocumentItemsId = new List<string>();
                foreach (string documentItemId in TemporaryDocumentItemIds)
                {
                    if (documentItemId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.ClientDocumentItemPost)))
                    {
                        string realId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(documentItemId);
                        if (realId != null)
                        {
                            newDocumentItemsId.Add(realId);
                        }
                    }
                    else
                    {
                        newDocumentItemsId.Add(documentItemId);
                    }
                }
                TemporaryDocumentItemIds = newDocumentItemsId;
            }
        }

        public int Retries { get; set; }

        /// <summary>
        /// Always null; this event supplies no identifier.
        /// </summary>
        public string Identifier
        {
            get { return null; }
        }
    }
}
