using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using RENLAVO.PlatformComponents.RestEventQueueing;
using RENLAVO.PlatformComponents.RestEventQueueing.Events;
using DorfFunkShared.Services;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// A request to delete all comments for the specific post
    /// </summary>
    [DataContract]
    public class ClientCommentDeleteAllForPostRequest : System.IEquatable<ClientCommentDeleteAllForPostRequest>,
        System.ComponentModel.DataAnnotations.IValidatableObject, IQueueableEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientCommentDeleteAllForPostRequest" /> class.
        /// </summary>
        /// <param name="PostId">id of the post to delete all comments for (required).</param>
        public ClientCommentDeleteAllForPostRequest(string PostId = null)
        {
            this.PostId = PostId;
        }

        /// <summary>
        /// id of the post to delete all comments for
        /// </summary>
        /// <value>id of the post to delete all comments for</value>
        [DataMember(Name = "postId", EmitDefaultValue = false)]
        public string PostId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("class ClientCommentDeleteAllForPostRequest {\n");
            sb.Append("  PostId: ").Append(PostId).Append("\n");

            sb.Append("}\n");
            return sb.ToString();
        }

        #region Equals and hash

        /// <summary>
        /// PostId must be non-null. A temporary post id is swapped for its real id just before
        /// sending, and it is left unchanged if none is known.
        /// </summary>
        public async Task<object> ProcessAsync()
        {
            if (PostId.StartsWith(TemporaryIdManager.Instance.GetPrefixForTemporaryIdType(TemporaryIdType.Post))) {
                var realIdForTemporaryId = TemporaryIdManager.Instance.GetRealIdForTemporaryId(PostId);
                if (realIdForTemporaryId != null) {
                    PostId = realIdForTemporaryId;
                }
            }
            
            await CommentService.Instance.SendClientCommentDeleteAllFromPostRequestAsync(this)
                .ConfigureAwait(false);

            // Returns null, matching the void return type reported by GetReturnType.
            return null;
        }

        public async Task<object> CreateOfflineDataAsync()
        {
            // Local data is removed right away. RemoveOfflineDataAsync restores nothing, so it
            // stays removed if the request fails.
            PostService.Instance.DeleteClientPost(PostId, true);

            return null;
        }

        public async Task RemoveOfflineDataAsync()
        {
        }

        public Type GetReturnType()
        {
            return typeof(void);
        }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Never retried. HandleErrorAsync is empty, so a failure shows no message.
        /// </summary>
        public bool ShouldRetry()
        {
            return false;
        }

        public async Task HandleErrorAsync(RENLAVO.PlatformComponents.Service.Common.Exchange.Model.ErrorResponse errorResponse)
        {
        }

        public void UpdateIdsForDependingEntities(IRealIdResolver realIdResolver)
        {
            
        }

        /// <summary>
        /// This Retries has no JsonIgnore, so it is part of the JSON form.
        /// </summary>
        public int Retries { get; set; }
        public string Identifier => null;
        public override bool Equals(object input)
        {
            return this.Equals(input as ClientCommentDeleteAllForPostRequest);
        }

        /// <summary>
        /// Returns true if ClientCommentDeleteAllForPostRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientCommentDeleteAllForPostRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientCommentDeleteAllForPostRequest input)
        {
            if (input == null)
                return false;

            // Only PostId decides equality.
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
                // With a null PostId the result stays 41. Otherwise it is 2419 plus the id's hash.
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
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> System.ComponentModel.DataAnnotations.IValidatableObject.Validate(System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
            yield break;
        }

        #endregion
    }
}
