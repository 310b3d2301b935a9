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
    /// A request by a person to like a comment.
    /// </summary>
    [DataContract]
    public class ClientLikeCommentRequest : IEquatable<ClientLikeCommentRequest>, IValidatableObject, IQueueableEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientLikeCommentRequest" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected ClientLikeCommentRequest() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientLikeCommentRequest" /> class.
        /// </summary>
        /// <param name="CommentId">The id of the comment that the like is for. (required).</param>
        public ClientLikeCommentRequest(string CommentId = null)
        {
            // to ensure "CommentId" is required (not null)
            if (CommentId == null)
            {
                // A CommentId that is null, passed or left as the default, throws here. Only the
                // protected constructor used for deserialization can leave it unset.
                throw new InvalidDataException("CommentId is a required property for ClientLikeCommentRequest and cannot be null");
            }
            else
            {
                this.CommentId = CommentId;
            }
        }
        
        /// <summary>
        /// The id of the comment that the like is for.
        /// </summary>
        /// <value>The id of the comment that the like is for.</value>
        [DataMember(Name="commentId", EmitDefaultValue=false)]
        public string CommentId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientLikeCommentRequest {\n");
            sb.Append("  CommentId: ").Append(CommentId).Append("\n");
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
            return this.Equals(input as ClientLikeCommentRequest);
        }

        /// <summary>
        /// Returns true if ClientLikeCommentRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientLikeCommentRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientLikeCommentRequest input)
        {
            if (input == null)
                return false;

            // Equality depends only on CommentId, compared by string value.
            return 
                (
                    this.CommentId == input.CommentId ||
                    (this.CommentId != null &&
                    this.CommentId.Equals(input.CommentId))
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
                // With a CommentId the hash is 2419 + CommentId.GetHashCode(), that is 41 * 59 +
                // that value, wrapping on overflow.
                int hashCode = 41;
                if (this.CommentId != null)
                    hashCode = hashCode * 59 + this.CommentId.GetHashCode();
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
            // Yields no results, so the required CommentId is not checked here.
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
            return await CommentService.Instance.SendClientLikeCommentRequestAsync(this).ConfigureAwait(true);
        }

        public async Task<object> CreateOfflineDataAsync()
        {
            try
            {
                // The local like is set before the request is sent. ConfigureAwait(true)
                // resumes on the captured context for the local read that follows.
                await CommentService.Instance.SetLocalClientCommentLikedAsync(CommentId, true).ConfigureAwait(true);
            }
            catch (Exception e)
            {
                // A failed local update is only logged, so a confirmation is still returned.
                Logger.Error("[CreateOfflineData] failed: " + e.Message, e);
            }

            // Built from whatever the local store now holds, which may be a comment still marked
            // as liked, or null.
            return new ClientLikeCommentConfirmation(CommentService.Instance.GetClientComment(CommentId));
        }

        public async Task RemoveOfflineDataAsync()
        {
            try
            {
                // Rollback restores the comment from the backend instead of resetting the liked
                // flag locally. Fetch errors are logged, not rethrown.
                await CommentService.Instance.FetchClientCommentAsync(CommentId).ConfigureAwait(true);
            }
            catch (Exception e)
            {
                Logger.Error("[RemoveOfflineData] failed: " + e.Message, e);
            }
        }

        public Type GetReturnType()
        {
            return typeof(ClientLikeCommentConfirmation);
        }

        public bool ShouldRetry()
        {
            // A failed send is always eligible for retry.
            return true;
        }

        /// <summary>
        /// No message is shown when an like fails.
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
