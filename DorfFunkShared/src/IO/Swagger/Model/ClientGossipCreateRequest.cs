using IO.Swagger;
using IO.Swagger.Client;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Linq;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using RENLAVO.PlatformComponents.Settings;
using DorfFunkShared.Services;
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Model;
using RENLAVO.PlatformComponents.Extensions;
using System.IO;

namespace IO.Swagger.Model {

    /// <summary>
    /// ClientGossipCreateRequest
    /// </summary>
    [DataContract]
    public class ClientGossipCreateRequest : IEquatable<ClientGossipCreateRequest>, IValidatableObject, IQueueableEvent {

        /// <summary>
        /// Always null for this event type.
        /// </summary>
        public string Identifier {
            get {
                return null;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGossipCreateRequest" /> class.
        /// </summary>
        /// <param name="Text">The content of the gossip post (required).</param>
        /// <param name="CreatedLocation">Location on the phone when the gossip was created. Includes user timestamp (required).</param>
        /// <param name="CustomLocation">Location set by the user.</param>
        public ClientGossipCreateRequest(string Text = null, GPSLocation CreatedLocation = null, GPSLocation CustomLocation = null) {
            // HiddenForOtherHomeAreas is not set here, so it stays false unless assigned
            // afterwards.
            this.Text = Text;
            this.CreatedLocation = CreatedLocation;
            this.CustomLocation = CustomLocation;
        }

        /// <summary>
        /// Initializes a new, empty instance of the <see cref="ClientGossipCreateRequest" /> class.
        /// </summary>
        public ClientGossipCreateRequest() {
        }

        /// <summary>
        /// The content of the gossip post
        /// </summary>
        /// <value>The content of the gossip post</value>
        [DataMember(Name = "text", EmitDefaultValue = false)]
        public string Text { get; set; }

        /// <summary>
        /// Location on the phone when the gossip was created. Includes user timestamp
        /// </summary>
        /// <value>Location on the phone when the gossip was created. Includes user timestamp</value>
        [DataMember(Name = "createdLocation", EmitDefaultValue = false)]
        public GPSLocation CreatedLocation { get; set; }

        /// <summary>
        /// Location set by the user
        /// </summary>
        /// <value>Location set by the user</value>
        [DataMember(Name = "customLocation", EmitDefaultValue = false)]
        public GPSLocation CustomLocation { get; set; }

        /// <summary>
        /// Indicate this gossip should only be visible in its home area. Set only if user is a member of its home area (as opposed to a member of its friends home area)
        /// </summary>
        /// <value>Indicate this gossip should only be visible in its home area. Set only if user is a member of its home area (as opposed to a member of its friends home area)</value>
        [DataMember(Name = "hiddenForOtherHomeAreas", EmitDefaultValue = false)]
        public bool HiddenForOtherHomeAreas { get; set; }

        /// <summary>
        /// A list of all media items which must be attached to this gossip. These must already have been uploaded previously using the Media API
        /// </summary>
        /// <value>A list of all media items which must be attached to this gossip. These must already have been uploaded previously using the Media API</value>
        [DataMember(Name = "temporaryMediaItemIds", EmitDefaultValue = false)]
        public List<string> TemporaryMediaItemIds { get; set; }

        /// <summary>
        /// Get the number of retries for this event.
        /// </summary>
        /// <value>The number of retries.</value>
        public int Retries { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {
            var sb = new StringBuilder();
            sb.Append("class ClientGossipCreateRequest {\n");
            sb.Append("  Text: ").Append(Text).Append("\n");
            sb.Append("  CreatedLocation: ").Append(CreatedLocation).Append("\n");
            sb.Append("  CustomLocation: ").Append(CustomLocation).Append("\n");
            // Attachment ids and TemporaryId are not included in this output.
            sb.Append("  HiddenForOtherHomeAreas: ").Append(HiddenForOtherHomeAreas).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Because the class is a DataContract, only DataMember properties are written, so
            // Retries and Identifier are left out. With EmitDefaultValue false, null members and a
            // false HiddenForOtherHomeAreas are omitted.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj) {
            return this.Equals(obj as ClientGossipCreateRequest);
        }

        /// <summary>
        /// Returns true if ClientGossipCreateRequest instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientGossipCreateRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientGossipCreateRequest other) {
            if (other == null)
                return false;

            // Only Text and the two locations are compared. Requests that differ only in
            // visibility, attachments, TemporaryId or Retries are equal.
            return
                (
                    this.Text == other.Text ||
                    this.Text != null &&
                    this.Text.Equals(other.Text)
                ) &&
                (
                    this.CreatedLocation == other.CreatedLocation ||
                    this.CreatedLocation != null &&
                    this.CreatedLocation.Equals(other.CreatedLocation)
                ) &&
                (
                    this.CustomLocation == other.CustomLocation ||
                    this.CustomLocation != null &&
                    this.CustomLocation.Equals(other.CustomLocation)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
            unchecked // Overflow is fine, just wrap
            {
                // This hashes the same three fields Equals compares. With only Text set, the
                // result is 41 * 59 + Text.GetHashCode(), which is 2419 plus the text hash,
                // wrapping on overflow.
                int hash = 41;
                // Suitable nullity checks etc, of course :)
                if (this.Text != null)
                    hash = hash * 59 + this.Text.GetHashCode();
                if (this.CreatedLocation != null)
                    hash = hash * 59 + this.CreatedLocation.GetHashCode();
                if (this.CustomLocation != null)
                    hash = hash * 59 + this.CustomLocation.GetHashCode();
                return hash;
            }
        }


        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext) {
            // No rules are checked; every instance passes validation.
            yield break;
        }

        #region Client only members
        /// <summary>
        /// A temp local id of the client. If this is set, the response will contain the related mapping between client ID and server ID.
        /// </summary>
        /// <value>A temp local id of the client. If this is set, the response will contain the related mapping between client ID and server ID.</value>
        [DataMember(Name = "temporaryId", EmitDefaultValue = false)]
        public string TemporaryId { get; set; }

        private void PrepareImagesForProcessing() {

            //Images
            if (TemporaryMediaItemIds != null) {
                var realMediaItemIDs = new List<string>();
                foreach (string temporaryMediaId in TemporaryMediaItemIds) {
                    // Only ids with the client media prefix are looked up. A prefixed id with no
                    // real id yet is dropped from the list rather than sent. Any other id is kept
                    // as it is.
                    if (temporaryMediaId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.ClientMediaItem))) {
                        string realMediaId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(temporaryMediaId);
                        if (realMediaId != null) {
                            realMediaItemIDs.Add(realMediaId);
                        }
                    } else {
                        realMediaItemIDs.Add(temporaryMediaId);
                    }
                }
                // A null list stays null, and a list of only unresolved ids becomes empty.
                TemporaryMediaItemIds = realMediaItemIDs;
            }
        }

        public async Task<Object> ProcessAsync() {
            // Attachment ids are swapped for server ids before sending, so attachments uploaded
            // through the queue earlier must already be resolved by now.
            PrepareImagesForProcessing();
            PrepareDocumentsForProcessing();

            ClientPostCreateConfirmation response =
                await GossipService.Instance.SendClientGossipCreateRequestAsync(this);
            if (TemporaryId != null) {
                // Records temporary-to-server post id so later queued events can resolve the
                // placeholder id. This only happens if CreateOfflineDataAsync ran first, since
                // that is where TemporaryId is assigned.
                TemporaryIdManager.Instance.AddRealIdForTemporaryId(TemporaryId, response.PostId);
            }
            return response;
        }

        public async Task<Object> CreateOfflineDataAsync() {
            // TemporaryId becomes both the placeholder post's id and the key later used to map it
            // to the server id and to remove it.
            TemporaryId = TemporaryIdManager.Instance.GetTemporaryIdForType(TemporaryIdType.ClientPost);

            ClientPerson me = BaseDBInstance.RealmInstance.Find<ClientPerson>(PlatformComponentsSettings.PersonId);
            // Local time is converted to UTC milliseconds, and the placeholder's created, modified
            // and last-comment times share this one value.
            long now = DateTimeUtils.toUtcMillis(DateTime.Now);
            MediaItem profilePic = null;
            if (me.ProfilePicture?.Urls != null) {
                // The placeholder only carries the thumbnail and extra-small URLs; every larger
                // size reuses the thumbnail URL.
                profilePic = new MediaItem() {
                    Id = me.ProfilePicture.Id,
                    Urls = new MediaItemUrls() {
                        Thumbnail = me.ProfilePicture.Urls.Thumbnail,
                        ExtraSmall = me.ProfilePicture.Urls.ExtraSmall,
                        Small = me.ProfilePicture.Urls.Thumbnail,
                        Medium = me.ProfilePicture.Urls.Thumbnail,
                        Large = me.ProfilePicture.Urls.Thumbnail,
                        ExtraLarge = me.ProfilePicture.Urls.Thumbnail,
                        Original = me.ProfilePicture.Urls.Thumbnail
                    }
                };
                profilePic.populateRealmCompatibleListsAndEnums();
            }

            ClientGossip gossip =
                new ClientGossip() {
                    Id = TemporaryId,
                    Created = now,
                    LastModified = now,
                    LastComment = now,
                    CreatedLocation = CreatedLocation.Clone(),
                    CustomLocation = CustomLocation.Clone(),
                    Creator = new ClientPersonReference() {
                        Id = me.Id,
                        FirstName = me.FirstName,
                        LastName = me.LastName,
                        ProfilePicture = profilePic
                    },
                    Text = this.Text
                };

            ClientPost clientPost =
                new ClientPost() {
                    ID = TemporaryId,
                    Gossip = gossip,
                    ToBeDeleted = false,
                    TypeEnumValue = ClientPost.PostTypeEnum.GOSSIP
                };

            await PostService.Instance.PersistClientPostAsync(clientPost);
            // The caller receives the temporary id, which identifies the placeholder until the
            // server id is known.
            return new ClientPostCreateConfirmation(TemporaryId);
        }

        public async Task RemoveOfflineDataAsync() {
            // Without a TemporaryId no placeholder was persisted, so there is nothing to remove.
            if (TemporaryId != null) {
                // Deletion runs off the calling thread, and any exception is logged and swallowed,
                // so cleanup after a failure never throws.
                await Task.Run(() => {
                    try {
                        PostService.Instance.DeleteClientPost(TemporaryId, true);
                    } catch (Exception e) {
                        Logger.Error("[ClientGossipCreateRequest.RemoveOfflineData] " + e.Message, e);
                    }
                }
                );
            }
        }

        public Type GetReturnType() {
            // This matches the type returned by both ProcessAsync and CreateOfflineDataAsync.
            return typeof(ClientPostCreateConfirmation);
        }

        public bool ShouldRetry() {
            // Every failure is retried, whatever the error.
            return true;
        }

        public async Task HandleErrorAsync(ErrorResponse error) {
            //only show at most one error message per 1s
            Debouncer.Debounce("HandleError" + TemporaryId, () => {
                ErrorService.Instance.SendErrorEvent(this, new ErrorService.ErrorEventArgs {
                    ErrorResponse = error,
                    Title = "Fehler",
                    Message = "Dein " + ClientPost.PostTypeEnumToItemName(ClientPost.PostTypeEnum.GOSSIP) + " konnte leider nicht erstellt werden, versuche es bitte später noch einmal",
                    CancelText = "OK",
                    ShowMessage = true
                }, "HandleErrorAsync");
            }, TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// The only foreign ids here are attachment ids, and those are resolved at send time in
        /// ProcessAsync instead.
        /// </summary>
        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver) {
            //nothing to do
        }
        #endregion

        #region Used in client but also by backend
        /// <summary>
        /// A list of all document items which must be attached to this gossip. These must already have been uploaded previously using the document API
        /// </summary>
        /// <value>A list of all document items which must be attached to this gossip. These must already have been uploaded previously using the document API</value>
        [DataMember(Name = "temporaryDocumentItemIds", EmitDefaultValue = false)]
        public List<string> TemporaryDocumentItemIds { get; set; }

        private void PrepareDocumentsForProcessing() {
            if (TemporaryDocumentItemIds != null) {
                var realDocumentItemIDs = new List<string>();
                foreach (string temporaryDocumentId in TemporaryDocumentItemIds) {
                    // Only ids with the client document prefix are looked up. A prefixed id with
                    // no real id yet is dropped. Other ids pass through unchanged.
                    if (temporaryDocumentId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.ClientDocumentItem))) {
                        string realDocumentId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(temporaryDocumentId);
                        if (realDocumentId != null) {
                            realDocumentItemIDs.Add(realDocumentId);
                        }
                    } else {
                        realDocumentItemIDs.Add(temporaryDocumentId);
                    }
                }
                TemporaryDocumentItemIds = realDocumentItemIDs;
            }
        }
        #endregion
    }
}
