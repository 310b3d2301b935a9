using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using RestSharp;

using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using RENLAVO.PlatformComponents.RestEventQueueing.Events.Runnables;
using RENLAVO.PlatformComponents.Service;
using RENLAVO.PlatformComponents.Service.Common.Exchange.Model;
using DorfFunkShared.Services;
using de.bravavex.vellania.dd.BaseComponents;

namespace IO.Swagger.Model
{
    /// <summary>
    /// A request by the author to delete a post. Queued; while offline the post is hidden locally at once.
    /// </summary>
    [DataContract]
    public class ClientPostDeleteRequest : IEquatable<ClientPostDeleteRequest>, IValidatableObject, IQueueableEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPostDeleteRequest" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        public ClientPostDeleteRequest() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPostDeleteRequest" /> class.
        /// </summary>
        /// <param name="PostId">The id of the post to delete. (required).</param>
        public ClientPostDeleteRequest(string PostId = null)
        {
            // to ensure "PostId" is required (not null)
            if (PostId == null)
            {
                // A PostId that is null, passed or left as the default, throws here. Only the
                // protected constructor used for deserialization can leave it unset.
                throw new InvalidDataException("PostId is a required property for ClientPostDeleteRequest and cannot be null");
            }
            else
            {
                this.PostId = PostId;
            }
        }
        
        /// <summary>
        /// The id of the post to delete.
        /// </summary>
        /// <value>The id of the post to delete.</value>
        [DataMember(Name="postId", EmitDefaultValue=false)]
        public string PostId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientPostDeleteRequest {\n");
            sb.Append("  PostId: ").Append(PostId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as ClientPostDeleteRequest);
        }

        /// <summary>
        /// Returns true if ClientPostDeleteRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientPostDeleteRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientPostDeleteRequest input)
        {
            if (input == null)
                return false;

            // Equality depends only on PostId, compared by string value.
            return 
                (
                    this.PostId == input.PostId ||
                    (this.PostId != null &&
                    this.PostId.Equals(input.PostId))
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
                // With a PostId the hash is 2419 + PostId.GetHashCode(), that is 41 * 59 + that
                // value, wrapping on overflow.
                int hashCode = 41;
                if (this.PostId != null)
                    hashCode = hashCode * 59 + this.PostId.GetHashCode();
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
            // Yields no results, so the required PostId is not checked here.
            yield break;
        }

        /// <summary>
        /// The getter returns null for every instance, and like Retries it has no DataMember
        /// attribute.
        /// </summary>
        public string Identifier { get { return null; } }

        public int Retries { get; set; }

        /// <summary>
        /// When a queued create request already got its real id, point this request at the real
        /// post and drop the local placeholder that still has the temporary id. If no real id is
        /// known yet, PostId stays temporary.
        /// </summary>
        private void PrepareForProcessing()
        {
            if (PostId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.Post)))
            {
                string tempId = PostId;
                string realId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(PostId);
                if (realId != null)
                {
                    PostId = realId;
                    try
                    {
                        PostService.Instance.DeleteClientPost(tempId, true);
                    }
                    catch (Exception e)
                    {
                        Logger.Error("[ClientPostDeleteRequest.PrepareForProcessing] Delete temporary post failed: " + e.Message, e);
                    }
                }
            }
        }

        public async Task<object> ProcessAsync()
        {
            // The backend must receive a real id rather than a temporary one.
            PrepareForProcessing();
            return await PostService.Instance.SendClientPostDeleteRequestAsync(this).ConfigureAwait(true);
        }

        public async Task<object> CreateOfflineDataAsync()
        {
            PrepareForProcessing();
            try
            {
                // Marks the local post deleted (hidden) until the server confirms.
                PostService.Instance.DeleteClientPost(PostId, true);
            }
            catch (Exception e)
            {
                Logger.Error("[ClientPostDeleteRequest.CreateOfflineData] Delete post failed: " + e.Message, e);
            }
            return new ClientPostDeleteConfirmation(PostId);
        }

        public async Task RemoveOfflineDataAsync()
        {
            try
            {
                // Fetching the post from the backend revokes the local deletion; a post that was
                // only ever local (temporary id) has nothing to fetch.
                if (!PostId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.Default)))
                {
                    await PostService.Instance.FetchClientPostAsync(PostId).ConfigureAwait(true);
                }
            }
            catch (Exception e)
            {
                Logger.Error("[ClientPostDeleteRequest.RemoveOfflineData] " + e.Message, e);
            }
        }

        public Type GetReturnType()
        {
            return typeof(ClientPostDeleteConfirmation);
        }

        public bool ShouldRetry()
        {
            // A failed send is always eligible for retry.
            return true;
        }

        /// <summary>
        /// No message is shown when a delete fails.
        /// </summary>
        public async Task HandleErrorAsync(ErrorResponse error)
        {
            //No specific error handling required
        }

        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {
            //do nothing specific for this event
        }
    }
}
