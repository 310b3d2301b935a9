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
    /// A request by an author to remove a like of a post.
    /// </summary>
    [DataContract]
    public class ClientUnlikePostRequest : IEquatable<ClientUnlikePostRequest>, IValidatableObject, IQueueableEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientUnlikePostRequest" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected ClientUnlikePostRequest() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientUnlikePostRequest" /> class.
        /// </summary>
        /// <param name="PostId">The id of the post that the like author flag should be removed from. (required).</param>
        public ClientUnlikePostRequest(string PostId = null)
        {
            // to ensure "PostId" is required (not null)
            if (PostId == null)
            {
                // A PostId that is null, passed or left as the default, throws here. Only the
                // protected constructor used for deserialization can leave it unset.
                throw new InvalidDataException("PostId is a required property for ClientUnlikePostRequest and cannot be null");
            }
            else
            {
                this.PostId = PostId;
            }
        }
        
        /// <summary>
        /// The id of the post that the like author flag should be removed from.
        /// </summary>
        /// <value>The id of the post that the like author flag should be removed from.</value>
        [DataMember(Name="postId", EmitDefaultValue=false)]
        public string PostId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientUnlikePostRequest {\n");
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
            return this.Equals(input as ClientUnlikePostRequest);
        }

        /// <summary>
        /// Returns true if ClientUnlikePostRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientUnlikePostRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientUnlikePostRequest input)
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

        public async Task<object> ProcessAsync()
        {
            //No specific pre-processing required
            return await PostService.Instance.SendClientUnlikePostRequestAsync(this).ConfigureAwait(true);
        }

        public async Task<object> CreateOfflineDataAsync()
        {
            try
            {
                // The local like is cleared before the request is sent. ConfigureAwait(true)
                // resumes on the captured context for the local read that follows.
                await PostService.Instance.SetLocalClientPostLikedAsync(PostId, false).ConfigureAwait(true);
            }
            catch (Exception e)
            {
                // A failed local update is only logged, so a confirmation is still returned.
                Logger.Error("[CreateOfflineData] failed: " + e.Message, e);
            }

            // Built from whatever the local store now holds, which may be a post still marked as
            // liked, or null.
            return new ClientUnlikePostConfirmation(PostService.Instance.GetClientPost(PostId));
        }

        public async Task RemoveOfflineDataAsync()
        {
            try
            {
                // Rollback restores the post from the backend instead of re-setting the liked flag
                // locally. Fetch errors are logged, not rethrown.
                await PostService.Instance.FetchClientPostAsync(PostId).ConfigureAwait(true);
            }
            catch (Exception e)
            {
                Logger.Error("[RemoveOfflineData] failed: " + e.Message, e);
            }
        }

        public Type GetReturnType()
        {
            return typeof(ClientUnlikePostConfirmation);
        }

        public bool ShouldRetry()
        {
            // A failed send is always eligible for retry.
            return true;
        }

        /// <summary>
        /// No message is shown when an unlike fails.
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
