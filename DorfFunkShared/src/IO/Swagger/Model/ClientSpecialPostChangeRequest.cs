/*
 * Describes a change to an existing special post and runs it as an offline-capable queue event.
 * The first partial holds the data-contract fields, with generated equality, hashing and text
 * forms. The second partial implements the queue callbacks. CreateOfflineDataAsync applies the
 * change to the local Realm copy at once. ProcessAsync later swaps temporary post, media and
 * document ids for real ones through TemporaryIdManager and sends the request through
 * SpecialPostService. RemoveOfflineDataAsync undoes the local change by deleting a temporary post
 * or fetching the real one again. PrepareForProcessing runs first in both paths, because it fills
 * TemporaryId, which the undo and error paths read.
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
using RENLAVO.PlatformComponents.Settings;
using de.bravavex.vellania.dd.BaseComponents;
using DorfFunkShared.Services;
using DorfFunkShared.Services.Documents;
using DorfFunkShared.Services.Documents.Model;

namespace IO.Swagger.Model {
    /// <summary>
    /// 
    /// </summary>
    [DataContract]
public partial class ClientSpecialPostChangeRequest : IEquatable<ClientSpecialPostChangeRequest>, IValidatableObject, IQueueableEvent
    {
            /// <summary>
            /// Gets or Sets UseEmptyFields
            /// </summary>
            [DataMember(Name="useEmptyFields", EmitDefaultValue=false)]
            public bool? UseEmptyFields { get; set; } = true;
    /// <summary>
    /// Initializes a new instance of the <see cref="ClientSpecialPostChangeRequest" /> class.
    /// </summary>
    /// <param name="CustomAttributes">CustomAttributes.</param>
    /// <param name="MediaItemPlaceHolders">MediaItemPlaceHolders.</param>
    /// <param name="PostId">PostId.</param>
    /// <param name="Text">Text.</param>
    public ClientSpecialPostChangeRequest(Dictionary<string, object> CustomAttributes = default(Dictionary<string, object>), List<ClientMediaItemPlaceHolder> MediaItemPlaceHolders = default(List<ClientMediaItemPlaceHolder>), string PostId = default(string), string Text = default(string))
    {
        // Stores the arguments as given, with no checks, and every argument defaults to null.
        // UseEmptyFields is not touched here, so it keeps its initializer value of true.
        this.PostId = PostId;
        this.CustomAttributes = CustomAttributes;
        this.MediaItemPlaceHolders = MediaItemPlaceHolders;
        this.Text = Text;
    }
    
    /// <summary>
    /// Gets or Sets CustomAttributes
    /// </summary>
    [DataMember(Name="customAttributes", EmitDefaultValue=false)]
    public Dictionary<string, object> CustomAttributes { get; set; }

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
    /// Gets or Sets Text
    /// </summary>
    [DataMember(Name="text", EmitDefaultValue=false)]
    public string Text { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()  {
        // Collections are appended through their ToString, which for List and Dictionary gives the
        // type name rather than the elements. Null fields print as empty text.
        var sb = new StringBuilder();
        sb.Append("class ClientSpecialPostChangeRequest {\n");
        sb.Append("  CustomAttributes: ").Append(CustomAttributes).Append("\n");
        sb.Append("  MediaItemPlaceHolders: ").Append(MediaItemPlaceHolders).Append("\n");
        sb.Append("  PostId: ").Append(PostId).Append("\n");
        sb.Append("  Text: ").Append(Text).Append("\n");
        sb.Append("}\n");
        return sb.ToString();
    }
  
    /// <summary>
    /// Returns the JSON string presentation of the object
    /// </summary>
    /// <returns>JSON string presentation of the object</returns>
    public string ToJson() {
        // Because the class has [DataContract], Json.NET serializes only [DataMember] members
        // under their given names. That leaves out Retries and Identifier but includes TemporaryId
        // and DocumentItemPlaceHolders, and EmitDefaultValue=false drops null members.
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
        return this.Equals(input as ClientSpecialPostChangeRequest);
    }

    /// <summary>
    /// Returns true if ClientSpecialPostChangeRequest instances are equal
    /// </summary>
    /// <param name="input">Instance of ClientSpecialPostChangeRequest to be compared</param>
    /// <returns>Boolean</returns>
    public bool Equals(ClientSpecialPostChangeRequest input) {
        if (input == null)
            return false;

        // Strings compare by value, the placeholder list element by element in order, and the
        // dictionary only by Dictionary's default reference Equals. Two nulls count as equal, but
        // a null list against an empty list gives false.
        return 
            (
                this.CustomAttributes == input.CustomAttributes ||
                (this.CustomAttributes != null &&
                this.CustomAttributes.Equals(input.CustomAttributes))
            ) && 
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
            // Text set the result is 41 * 59 + Text.GetHashCode(), that is 2419 plus that hash.
            // The list contributes its elements' hashes, the dictionary its reference hash.
            int hashCode = 41;
                if (this.CustomAttributes != null)
                    hashCode = hashCode * 59 + this.CustomAttributes.GetHashCode();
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
    IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
    {
        // Yields no results, so validating any instance succeeds.
        yield break;
    }
}


    //Queueable
    public partial class ClientSpecialPostChangeRequest
    {
        /// <summary>
        /// Set by PrepareForProcessing when PostId holds a temporary special-post id. It is
        /// serialized with the event and read by RemoveOfflineDataAsync and HandleErrorAsync.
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

        private void PrepareForProcessing()
        {
            // Needs a non-null PostId, since StartsWith is called on it. With the special-post
            // temporary prefix, the temporary id is saved in TemporaryId first, then PostId is
            // replaced only if a real id is known. Without the prefix, both fields stay unchanged.
            if (PostId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.SpecialPost)))
            {
                TemporaryId = PostId;
                string optRealId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(PostId);
                if (optRealId != null)
                {
                    PostId = optRealId;
                }
            }
        }

        private void PrepareImagesForProcessing()
        {
            // Builds a new list instead of editing in place. A placeholder with the media-item
            // temporary prefix becomes a fresh placeholder holding only the real id, or is dropped
            // if none is known yet; all others are kept as the same objects. Example: temp A
            // resolving to R, unresolved temp B and plain C give a new placeholder R, then C.
            if (MediaItemPlaceHolders != null)
            {
                List<ClientMediaItemPlaceHolder> cleanImagesList = new List<ClientMediaItemPlaceHolder>();
                foreach (ClientMediaItemPlaceHolder image in MediaItemPlaceHolders)
                {
                    if (image.TemporaryMediaItemId != null && image.TemporaryMediaItemId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.MediaItem)))
                    {
                        string optRealId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(image.TemporaryMediaItemId);
                        if (optRealId != null)
                        {
                            cleanImagesList.Add(new ClientMediaItemPlaceHolder()
                            {
                                TemporaryMediaItemId = optRealId
                            });
                        }
                        else
                        {
                            //do not add the image, as it will be processed before this event gets processed
                        }
                    }
                    else
                    {
                        cleanImagesList.Add(image);
                    }
                }

                // A null list stays null, while a list whose entries were all dropped becomes
                // empty.
                MediaItemPlaceHolders = cleanImagesList;
            }
        }

        public async Task<object> ProcessAsync()
        {
            // Ids are resolved before the send, so the server gets real ids wherever the manager
            // knows them.
            PrepareForProcessing();
            PrepareImagesForProcessing();
            PrepareDocumentsForProcessing();
            return await SpecialPostService.Instance.SendClientSpecialPostChangeRequestAsync(this);
        }

        public async Task<object> CreateOfflineDataAsync()
        {
            // Runs before the lookup so that a resolved temporary PostId is already the real id
            // passed to Find, and so that TemporaryId is set for a later undo.
            PrepareForProcessing();
            
            Realms.Realm realm = RENLAVO.PlatformComponents.Service.BaseDBInstance.RealmInstance;
            // Primary-key lookup in the shared Realm instance. The write below expects the post
            // and its SpecialPost to exist.
            ClientPost post = realm.Find<ClientPost>(PostId);
            //update to offline

            realm.Write(() => {
                post.SpecialPost.Text = Text;
                // Stored as UTC milliseconds taken from the local clock.
                post.SpecialPost.LastModified = DateTimeUtils.toUtcMillis(DateTime.Now);
                if (CustomAttributes != null)
                {
                    // The helper type is only overwritten when attributes are present; a null
                    // dictionary keeps the stored value.
                    post.SpecialPost.DorfHelferTypeEnumValue = SpecialPostHelper.GetDorfHelferTypeEnumValue(CustomAttributes);
                }

                //MediaItemPlaceHolders may only contain existing images!
                List<MediaItem> existingImages = new List<MediaItem>(post.ImagesList);
                // The images were copied first because clearing empties the Realm list that the
                // filter below walks.
                post.ImagesList.Clear();
                // Re-adds each stored image whose Id equals some placeholder's MediaItemId, in
                // stored order. A null or empty placeholder list leaves the post with no images,
                // and a placeholder naming an unknown id adds nothing.
                if (MediaItemPlaceHolders != null && MediaItemPlaceHolders.Count > 0)
                {
                    foreach (MediaItem image in existingImages)
                    {
                        if (MediaItemPlaceHolders.FirstOrDefault(p => image.Id.Equals(p.MediaItemId)) != null)
                        {
                            post.ImagesList.Add(image);
                        }
                    }
                }

                // update=true makes Realm overwrite the object with the same primary key instead
                // of adding a second one.
                realm.Add(post, true);
            });
            // Refreshes so this Realm instance sees the committed write before listeners are
            // notified.
            realm.Refresh();

            PostService.Instance.TriggerClientPostRetrieved(PostId);

            // PostId may still be a temporary id here if no real one was known.
            return new ClientPostChangeConfirmation(PostId);
        }

        public async Task RemoveOfflineDataAsync()
        {

            try
            {
                // Both branches can run: a resolved temporary id deletes the temporary copy and
                // then fetches the real post again.
                if (TemporaryId != null)
                {
                    //TemporaryId is present if this request was created on this device while offline
                    PostService.Instance.DeleteClientPost(TemporaryId, true);
                }
                // Compares against the prefix returned for default(TemporaryIdType). Only a PostId
                // without that prefix is fetched from the server again.
                if (!PostId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(default(TemporaryIdType))))
                {
                    //PostId is a real id -> was present before or the temporary post id was already processed before
                    //-> fetch the post again to restore it to the state before the request was made
                    await PostService.Instance.FetchClientPostAsync(PostId);
                }

            }
            catch (Exception e)
            {
                // A failure in deleting or fetching is logged and swallowed, so the method
                // completes without throwing.
                Logger.Error("[ClientSpecialPostChangeRequest.RemoveOfflineData] " + e.Message, e);
            }
        }

        public Type GetReturnType()
        {
            // The same type that ProcessAsync's local counterpart CreateOfflineDataAsync returns.
            return typeof(ClientPostChangeConfirmation);
        }
        public bool ShouldRetry()
        {
            // Returns true for every error.
            return true;
        }
        public async Task HandleErrorAsync(RENLAVO.PlatformComponents.Service.Common.Exchange.Model.ErrorResponse error)
        {
            // The key uses TemporaryId when set and PostId otherwise, so errors for one post share
            // a key and a one-second interval. The action raises a user-facing error event whose
            // German message names the special-post item type.
            Debouncer.Debounce("HandleError" + (TemporaryId ?? PostId),
                () => { ErrorService.Instance.SendErrorEvent(this, new ErrorService.ErrorEventArgs()
                    {
                        ErrorResponse = error,
                        Title = "Fehler",
                        Message = $"Dein {ClientPost.PostTypeEnumToItemName(ClientPost.PostTypeEnum.SPECIAL_POST)} konnte leider nicht geändert werden, versuche es bitte später noch einmal",
                        CancelText = "OK",
                        ShowMessage = true,
                    }, "HandleErrorAsync"); },
                TimeSpan.FromSeconds(1));
        }

        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {
        }


        /// <summary>
        /// Serialized as documentItemPlaceHolders and rewritten by PrepareDocumentsForProcessing
        /// during ProcessAsync.
        /// </summary>
        [DataMember(Name = "documentItemPlaceHolders", EmitDefaultValue = false)]
        public List<ClientDocumentItemPlaceHolder> DocumentItemPlaceHolders { get; set; }

        private void PrepareDocumentsForProcessing()
        {
            // Same scheme as the images. A placeholder with the document temporary prefix becomes
            // a new placeholder holding only the resolved id, or is dropped when unresolved, and
            // the others are kept. A null list stays null.
            if (DocumentItemPlaceHolders != null)
            {
                List<ClientDocumentItemPlaceHolder> documentItemPlaceholders =
                    new List<ClientDocumentItemPlaceHolder>();
                foreach (ClientDocumentItemPlaceHolder i in DocumentItemPlaceHolders)
                {
                    if (i.TemporaryDocumentItemId != null &&
                        i.TemporaryDocumentItemId.StartsWith(
                            TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.Document)))
                    {
                        string optRealId =
                            TemporaryIdManager.Instance.GetRealIdForTemporaryId(i.TemporaryDocumentItemId);
                        if (optRealId != null)
                        {
                            documentItemPlaceholders.Add(new ClientDocumentItemPlaceHolder()
                            {
                                TemporaryDocumentItemId = optRealId
                            });
                        }
                        else
                        {
                            //do not add the document, as it will be processed before this event gets processed
                        }
                    }
                    else
                    {
                        documentItemPlaceholders.Add(i);
                    }
                }

                DocumentItemPlaceHolders = documentItemPlaceholders;
            }
        }
    }
}
