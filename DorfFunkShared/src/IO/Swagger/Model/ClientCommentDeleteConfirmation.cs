using System.Runtime.Serialization;

namespace IO.Swagger.Model
{
    /// <summary>
    /// The confirmation for a deleted client comment
    /// </summary>
    [DataContract]
    public class ClientCommentDeleteConfirmation : System.IEquatable<ClientCommentDeleteConfirmation>,
        System.ComponentModel.DataAnnotations.IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientCommentDeleteConfirmation" /> class.
        /// </summary>
        /// <param name="CommentId">id of the deleted comment.</param>
        public ClientCommentDeleteConfirmation(string CommentId = null)
        {
            // Filled by ClientCommentDeleteRequest.CreateOfflineDataAsync with the real id if one
            // is known, otherwise the temporary id.
            this.CommentId = CommentId;
        }

        /// <summary>
        /// id of the deleted comment
        /// </summary>
        /// <value>id of the deleted comment</value>
        [DataMember(Name = "commentId", EmitDefaultValue = false)]
        public string CommentId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("class ClientCommentDeleteConfirmation {\n");
            // Only CommentId is printed.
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
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            // A null argument or one of another type compares unequal.
            return Equals(obj as ClientCommentDeleteConfirmation);
        }

        /// <summary>
        /// Returns true if ClientCommentDeleteConfirmation instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientCommentDeleteConfirmation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientCommentDeleteConfirmation other)
        {
            if (other == null)
                return false;

            // Only CommentId decides equality.
            return
                (
                    CommentId == other.CommentId ||
                    CommentId != null &&
                    CommentId.Equals(other.CommentId)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked /* Overflow is fine, just wrap */
            {
                // With a null CommentId the result stays 41. Otherwise it is 41 * 59 = 2419 plus
                // the id's hash, wrapping on overflow.
                int hashCode = 41;

                if (CommentId != null)
                    hashCode = hashCode * 59 + CommentId.GetHashCode();

                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        System.Collections.Generic.IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult>
            System.ComponentModel.DataAnnotations.IValidatableObject.Validate(System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
            // No rules are defined, so validation always yields an empty result.
            yield break;
        }
    }
}
