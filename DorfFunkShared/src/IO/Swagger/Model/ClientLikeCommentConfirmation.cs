using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.ComponentModel.DataAnnotations;

namespace IO.Swagger.Model
{
    /// <summary>
    /// ClientLikeCommentConfirmation
    /// </summary>
    [DataContract]
    public class ClientLikeCommentConfirmation : IEquatable<ClientLikeCommentConfirmation>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientLikeCommentConfirmation" /> class.
        /// </summary>
        /// <param name="Comment">Comment.</param>
        public ClientLikeCommentConfirmation(ClientComment Comment = null)
        {
            // Null is allowed and is omitted when serialized, because EmitDefaultValue is false.
            this.Comment = Comment;
        }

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
            var sb = new StringBuilder();
            sb.Append("class ClientLikeCommentConfirmation {\n");
            sb.Append("  Comment: ").Append(Comment).Append("\n");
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
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any other type, or null, gives false through the typed overload.
            return this.Equals(input as ClientLikeCommentConfirmation);
        }

        /// <summary>
        /// Returns true if ClientLikeCommentConfirmation instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientLikeCommentConfirmation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientLikeCommentConfirmation input)
        {
            if (input == null)
                return false;

            // Equality rests on ClientComment.Equals. Two confirmations without a comment are
            // equal.
            return
                (
                    this.Comment == input.Comment ||
                    (this.Comment != null &&
                    this.Comment.Equals(input.Comment))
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
                int hashCode = 41;
                // With no comment the hash is the seed 41. Otherwise it is 41 * 59 + comment hash,
                // wrapping on overflow.
                if (this.Comment != null)
                    hashCode = hashCode * 59 + this.Comment.GetHashCode();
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
            // No rule is checked, so every instance passes validation.
            yield break;
        }
    }
}
