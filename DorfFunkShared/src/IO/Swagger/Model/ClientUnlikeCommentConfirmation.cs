using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using RestSharp;

using RENLAVO.PlatformComponents.Service;

namespace IO.Swagger.Model
{
    /// <summary>
    /// A confimation about the removal of a like of a comment
    /// </summary>
    [DataContract]
    public class ClientUnlikeCommentConfirmation : IEquatable<ClientUnlikeCommentConfirmation>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientUnlikeCommentConfirmation" /> class.
        /// </summary>
        /// <param name="Comment">The counters of a comment..</param>
        public ClientUnlikeCommentConfirmation(ClientComment Comment = null)
        {
            // Comment may be null, and then it is omitted from the JSON.
            this.Comment = Comment;
        }
        
        /// <summary>
        /// Gets or Sets Comment
        /// </summary>
        [DataMember(Name="comment", EmitDefaultValue=false)]
        public ClientComment Comment { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientUnlikeCommentConfirmation {\n");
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
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as ClientUnlikeCommentConfirmation);
        }

        /// <summary>
        /// Returns true if ClientUnlikeCommentConfirmation instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientUnlikeCommentConfirmation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientUnlikeCommentConfirmation input)
        {
            if (input == null)
                return false;

            // Compares the comments with ClientComment.Equals. Two null comments count as equal,
            // and a null input is never equal.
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
                // With a comment the hash is 41 * 59 + Comment.GetHashCode(), which is 2419 + that
                // value, wrapping on overflow. Without one it is 41.
                int hashCode = 41;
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
            // Yields no results, so validation always passes for this type.
            yield break;
        }
    }
}
