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
    /// A confirmation about the removal of a like of a post
    /// </summary>
    [DataContract]
    public class ClientUnlikePostConfirmation : IEquatable<ClientUnlikePostConfirmation>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientUnlikePostConfirmation" /> class.
        /// </summary>
        /// <param name="Post">The counters of a post..</param>
        public ClientUnlikePostConfirmation(ClientPost Post = null)
        {
            // Post may be null, and then it is omitted from the JSON.
            this.Post = Post;
        }
        
        /// <summary>
        /// Gets or Sets Post
        /// </summary>
        [DataMember(Name="post", EmitDefaultValue=false)]
        public ClientPost Post { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientUnlikePostConfirmation {\n");
            sb.Append("  Post: ").Append(Post).Append("\n");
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
            return this.Equals(input as ClientUnlikePostConfirmation);
        }

        /// <summary>
        /// Returns true if ClientUnlikePostConfirmation instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientUnlikePostConfirmation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientUnlikePostConfirmation input)
        {
            if (input == null)
                return false;

            // Compares the posts with ClientPost.Equals. Two null posts count as equal, and a null
            // input is never equal.
            return 
                (
                    this.Post == input.Post ||
                    (this.Post != null &&
                    this.Post.Equals(input.Post))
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
                // With a post the hash is 41 * 59 + Post.GetHashCode(), which is 2419 + that
                // value, wrapping on overflow. Without one it is 41.
                int hashCode = 41;
                if (this.Post != null)
                    hashCode = hashCode * 59 + this.Post.GetHashCode();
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
