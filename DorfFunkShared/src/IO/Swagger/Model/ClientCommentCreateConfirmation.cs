using System.Runtime.Serialization;

namespace IO.Swagger.Model
{
    /// <summary>
    /// The confirmation for a created client comment
    /// </summary>
    [DataContract]
    public class ClientCommentCreateConfirmation : System.IEquatable<ClientCommentCreateConfirmation>,
        System.ComponentModel.DataAnnotations.IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientCommentCreateConfirmation" /> class.
        /// </summary>
        /// <param name="CommentId">id for the newly created comment on the server side.</param>
        public ClientCommentCreateConfirmation(string CommentId = null)
        {
            // ClientCommentCreateRequest.CreateOfflineDataAsync fills this with a temporary id.
            // Callers can therefore see a temporary id here before the server responds.
            this.CommentId = CommentId;
        }

        /// <summary>
        /// id for the newly created comment on the server side
        /// </summary>
        /// <value>id for the newly created comment on the server side</value>
        [DataMember(Name = "commentId", EmitDefaultValue = false)]
        public string CommentId { get; set; }

        /// <summary>
        /// Gets or Sets Comment
        /// </summary>
        [DataMember(Name = "comment", EmitDefaultValue = false)]
        public ClientComment Comment { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("class ClientCommentCreateConfirmation {\n");
            // Only CommentId is printed; Comment is left out.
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
            // A null argument or one of another type goes through "as" and compares unequal.
            return Equals(obj as ClientCommentCreateConfirmation);
        }

        /// <summary>
        /// Returns true if ClientCommentCreateConfirmation instances are equal
        /// </summary>
        /// <param name="other">Instance of ClientCommentCreateConfirmation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientCommentCreateConfirmation other)
        {
            if (other == null)
                return false;

            // Only CommentId decides equality. Comment is ignored, so confirmations with different
            // comment bodies but the same id are equal.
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
