/*
 * Represents an edit to an existing suggestion post as a queueable event, with two paths: one
 * applies the edit to the post stored in Realm, the other sends it to the server. Both paths start
 * with PrepareForProcessing, which swaps a temporary post ID for its real ID when
 * TemporaryIdManager knows one, and keeps the temporary ID in TemporaryId. Before sending,
 * ProcessAsync also maps temporary media and document IDs in the placeholder lists.
 * RemoveOfflineDataAsync then uses TemporaryId and PostId to drop the offline copy and refetch the
 * post, and HandleErrorAsync shows a debounced error dialog through ErrorService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.Service;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services.Documents.Model;
using Newtonsoft.Json;
using Realms;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using DorfFunkShared.Services;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ClientSuggestionChangeRequest
    /// </summary>
    [DataContract]
    public partial class ClientSuggestionChangeRequest : IEquatable<ClientSuggestionChangeRequest>, IValidatableObject, IQueueableEvent
    {
        /// <summary>
        /// Always null, whatever the request's fields hold.
        /// </summary>
        public string Identifier
        {
            get { return null; }
        }

        /// <summary>
        /// Starts as true; being a non-default bool, it is written to JSON unless set to false, in
        /// which case EmitDefaultValue=false leaves it out.
        /// </summary>
        [DataMember(Name="useEmptyFields", EmitDefaultValue=false)]
        public bool UseEmptyFields { get; set; } = true;

        /// <summary>
        /// Initializes a new instance of the ClientSuggestionChangeRequest class.
        /// </summary>
        /// <param name="MediaItemPlaceHolders">MediaItemPlaceHolders.</param>
        /// <param name="PostId">PostId.</param>
        /// <param name="Text">Text.</param>
        public ClientSuggestionChangeRequest(List<ClientMediaItemPlaceHolder> MediaItemPlaceHolders = null, string PostId = null, string Text = null)
        {
            this.MediaItemPlaceHolders = MediaItemPlaceHolders;
            this.PostId = PostId;
            this.Text = Text;
        }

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
        /// Gets or Sets CustomLocationDefinition
        /// </summary>
        [DataMember(Name="customLocationDefinition", EmitDefaultValue=false)]
        public ClientLocationDefinition CustomLocationDefinition { get; set; }

        /// <summary>
        /// Gets or Sets SuggestionCategoryId
        /// </summary>
        [DataMember(Name="suggestionCategoryId", EmitDefaultValue=false)]
        public string SuggestionCategoryId { get; set; }

        /// <summary>
        /// Gets or Sets RemoveCustomAddress
        /// </summary>
        [DataMember(Name="removeCustomAddress", EmitDefaultValue=false)]
        public bool RemoveCustomAddress { get; set; }

        /// <summary>
        /// Gets or Sets Text
        /// </summary>
        [DataMember(Name="text", EmitDefaultValue=false)]
        public string Text { get; set; }
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientSuggestionChangeRequest {\n");
            sb.Append("  MediaItemPlaceHolders: ").Append(MediaItemPlaceHolders).Append("\n");
            sb.Append("  PostId: ").Append(PostId).Append("\n");
            sb.Append("  CustomLocationDefinition: ").Append(CustomLocationDefinition).Append("\n");
            sb.Append("  RemoveCustomAddress: ").Append(RemoveCustomAddress).Append("\n");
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
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as ClientSuggestionChangeRequest);
        }

        /// <summary>
        /// Returns true if ClientSuggestionChangeRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientSuggestionChangeRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientSuggestionChangeRequest input)
        {
            if (input == null)
                return false;

            // A null and an empty placeholder list are not equal; two non-null lists match only if
            // their elements are equal in the same order.
            return 
                (
                    this.MediaItemPlaceHolders == input.MediaItemPlaceHolders ||
                    this.MediaItemPlaceHolders != null && input.MediaItemPlaceHolders != null &&
                    this.MediaItemPlaceHolders.SequenceEqual(input.MediaItemPlaceHolders)
                ) && 
                (
                    this.PostId == input.PostId ||
                    (this.PostId != null &&
                    this.PostId.Equals(input.PostId))
                ) && 
                (
                    this.CustomLocationDefinition == input.CustomLocationDefinition ||
                    (this.CustomLocationDefinition != null &&
                    this.CustomLocationDefinition.Equals(input.CustomLocationDefinition))
                ) && 
                (
                    this.RemoveCustomAddress == input.RemoveCustomAddress ||
                    (this.RemoveCustomAddress.Equals(input.RemoveCustomAddress))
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
                // Only three fields are hashed, all of which Equals also compares, so equal
                // instances still get the same hash; e.g. with only PostId set the result is 41 *
                // 59 + PostId.GetHashCode() = 2419 + that hash.
                int hashCode = 41;
                if (this.MediaItemPlaceHolders != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.MediaItemPlaceHolders);
                if (this.PostId != null)
                    hashCode = hashCode * 59 + this.PostId.GetHashCode();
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
            yield break;
        }

        /// <summary>
        /// Written to JSON as "temporaryId", so the original offline post ID travels with the
        /// serialized request.
        /// </summary>
        [DataMember(Name = "temporaryId", EmitDefaultValue = false)]
        public string TemporaryId { get; set; }
        public int Retries { get; set; }

        /// <summary>
        /// Needs a non-null PostId, since StartsWith is called on it directly; an ID without the
        /// temporary post prefix is left untouched.
        /// </summary>
        private void PrepareForProcessing()
        {
            // TemporaryId is only assigned when PostId still carries the temporary prefix, so once
            // the ID has been swapped for a real one, later calls keep the TemporaryId saved
            // earlier.
            if (PostId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.Post)))
            {
                //Preserve the offline post ID
                TemporaryId = PostId;

                // If no real ID is known yet, PostId keeps its temporary value and the next call
                // tries the lookup again.
                string idRealId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(PostId);
                if (idRealId != null)
                {
                    PostId = idRealId;
                }
            }
        }

        /// <summary>
        /// A null list stays null; otherwise the list is rebuilt rather than edited while it is
        /// being iterated.
        /// </summary>
        private void PrepareImagesForProcessing()
        {
            if (MediaItemPlaceHolders != null)
            {
                List<ClientMediaItemPlaceHolder> newMediaItemPlaceholder = new List<ClientMediaItemPlaceHolder>();

                foreach (ClientMediaItemPlaceHolder clientMediaItemPlaceholder in MediaItemPlaceHolders)
                {
                    // Example: [temp A resolved to X, temp B not yet resolved, a placeholder
                    // without the temporary prefix] becomes [new placeholder with
                    // TemporaryMediaItemId X, the unchanged third placeholder]; B is dropped.
                    if (clientMediaItemPlaceholder.TemporaryMediaItemId != null &&
                        clientMediaItemPlaceholder.TemporaryMediaItemId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.MediaItem)))
                    {
                        string mediaItemRealId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(clientMediaItemPlaceholder.TemporaryMediaItemId);
                        if (mediaItemRealId != null)
                        {
                            // The new placeholder carries only the real ID, stored in
                            // TemporaryMediaItemId; no other field of the old placeholder is
                            // copied.
                            newMediaItemPlaceholder.Add(new ClientMediaItemPlaceHolder
                                                        {
                                                            TemporaryMediaItemId = mediaItemRealId
                                                        });
                        }
                    }
                    else
                    {
                        newMediaItemPlaceholder.Add(clientMediaItemPlaceholder);
                    }
                }

                MediaItemPlaceHolders = newMediaItemPlaceholder;
            }
        }

        /// <summary>
        /// The three preparation steps must run before the send so that the server receives real
        /// IDs wherever TemporaryIdManager already has them.
        /// </summary>
        public async Task<object> ProcessAsync()
        {
            PrepareForProcessing();
            PrepareImagesForProcessing();
            PrepareDocumentsForProcessing();
            
            return await SuggestionService.Instance.SendClientSuggestionChangeRequestAsync(this);
        }

        public async Task<object> CreateOfflineDataAsync()
        {
            PrepareForProcessing();

            // Runs PrepareForProcessing first, so the Realm lookup below uses the real post ID
            // when one is known.
            Realm realm = BaseDBInstance.RealmInstance;
            ClientPost post = realm.Find<ClientPost>(PostId);

            // The category is looked up before the write transaction; a null SuggestionCategoryId
            // or an unknown ID leaves the post's existing category as it is.
            ClientSuggestionCategory suggestionCategory = SuggestionCategoryId != null ? realm.Find<ClientSuggestionCategory>(SuggestionCategoryId) : null;
            realm.Write(() =>
            {
                post.Suggestion.Text = Text;
                // The local time from DateTime.Now is passed to DateTimeUtils.toUtcMillis to get
                // the stored modification timestamp.
                post.Suggestion.LastModified = DateTimeUtils.toUtcMillis(DateTime.Now);
                // The current images are copied before the list is cleared, because the loop below
                // picks the ones to keep from that copy.
                List<MediaItem> currentImages = new List<MediaItem>(post.ImagesList);
                post.ImagesList.Clear();
                // With a null or empty placeholder list no image is put back, so the post ends up
                // with no images.
                if (MediaItemPlaceHolders != null && MediaItemPlaceHolders.Count > 0)
                {
                    foreach (MediaItem mediaItem in currentImages)
                    {
                        // An image survives only if some placeholder's MediaItemId equals its Id;
                        // placeholders for new images are not added to the list here.
                        if (MediaItemPlaceHolders.FirstOrDefault(p => mediaItem.Id.Equals(p.MediaItemId)) != null)
                        {
                            post.ImagesList.Add(mediaItem);
                        }
                    }
                }

                if (suggestionCategory != null)
                {
                    post.Suggestion.SuggestionCategory = suggestionCategory;
                }

                // Passing true lets Add update the post already stored under the same primary key.
                realm.Add(post, true);
            });
            // Refresh is called after the write so that code reading this Realm sees the new state
            // before listeners are notified.
            realm.Refresh();

            // Notifies listeners that the post with this ID changed and hands back a confirmation
            // for the same ID, matching GetReturnType.
            PostService.Instance.TriggerClientPostRetrieved(PostId);
            return new ClientPostChangeConfirmation(PostId);
        }
        public async Task RemoveOfflineDataAsync()
        {
            try
            {
                // TemporaryId is set only when PostId arrived with the temporary post prefix, so
                // only posts first created offline have a local copy deleted here.
                if (TemporaryId != null)
                {
                    PostService.Instance.DeleteClientPost(TemporaryId, true);
                }

                // Compares against the prefix for the enum's default value; only a PostId without
                // that prefix is fetched again from the server.
                if (!PostId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(default(TemporaryIdType))))
                {
                    await PostService.Instance.FetchClientPostAsync(PostId);
                }
            }
            catch (Exception e)
            {
                // Any failure in the delete or fetch is logged and swallowed, so the caller never
                // sees an exception from this method.
                Logger.Error("[ClientSuggestionChangeRequest.RemoveOfflineData] " + e.Message, e);
            }
        }

        public Type GetReturnType()
        {
            // The type returned here matches the ClientPostChangeConfirmation that
            // CreateOfflineDataAsync returns.
            return typeof(ClientPostChangeConfirmation);  
        }

        public bool ShouldRetry()
        {
            // Retrying is allowed for every failure, whatever error occurred.
            return true;
        }

        public async Task HandleErrorAsync(ErrorResponse error)
        {
            // The debounce key is per post, using TemporaryId when set and PostId otherwise, with
            // a one-second delay, so repeated errors for one post are grouped under one key.
            Debouncer.Debounce("HandleError" + (TemporaryId != null ? TemporaryId : PostId), () =>
            {
                ErrorService.ErrorEventArgs errorEventArgs = new ErrorService.ErrorEventArgs();
                errorEventArgs.ErrorResponse = error;
                errorEventArgs.Title = "Fehler";
                // The German message tells the user the suggestion could not be changed and asks
                // them to try again later; the item name comes from PostTypeEnumToItemName for
                // SUGGESTION.
                errorEventArgs.Message = "Dein " + ClientPost.PostTypeEnumToItemName(ClientPost.PostTypeEnum.SUGGESTION) + " konnte leider nicht geändert werden, versuche es bitte später noch einmal";
                errorEventArgs.CancelText = "OK";
                errorEventArgs.ShowMessage = true;
                ErrorService.Instance.SendErrorEvent(this, errorEventArgs, nameof(HandleErrorAsync));
            }, TimeSpan.FromSeconds(1));
        }

        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {
            // currently no depending entities
        }

        /// <summary>
        /// Written to JSON as "documentItemPlaceHolders"; this list is not part of Equals,
        /// GetHashCode or ToString.
        /// </summary>
        [DataMember(Name="documentItemPlaceHolders", EmitDefaultValue=false)]
        public List<ClientDocumentItemPlaceHolder> DocumentItemPlaceHolders { get; set; }

        /// <summary>
        /// Works like PrepareImagesForProcessing: placeholders with the temporary document prefix
        /// are swapped for their real IDs, unresolved ones are dropped, and all others are kept
        /// unchanged.
        /// </summary>
        private void PrepareDocumentsForProcessing()
        {
            if (DocumentItemPlaceHolders != null)
            {
                List<ClientDocumentItemPlaceHolder> newDocumentItemPlaceHolders = 
                    new List<ClientDocumentItemPlaceHolder>();

                foreach (ClientDocumentItemPlaceHolder clientDocumentItemPlaceHolder in DocumentItemPlaceHolders)
                {
                    if (clientDocumentItemPlaceHolder.TemporaryDocumentItemId != null &&
                        clientDocumentItemPlaceHolder.TemporaryDocumentItemId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.DocumentItem)))
                    {
                        string documentItemRealId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(clientDocumentItemPlaceHolder.TemporaryDocumentItemId);
                        if (documentItemRealId != null)
                        {
                            // Only the real ID is carried over, stored in TemporaryDocumentItemId
                            // of a new placeholder.
                            newDocumentItemPlaceHolders.Add(new ClientDocumentItemPlaceHolder
                                                        {
                                                            TemporaryDocumentItemId = documentItemRealId
                                                        });
                        }
                    }
                    else
                    {
                        newDocumentItemPlaceHolders.Add(clientDocumentItemPlaceHolder);
                    }
                }

                DocumentItemPlaceHolders = newDocumentItemPlaceHolders;
            }
        }
    }
}
