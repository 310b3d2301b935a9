using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using de.bravavex.vellania.dd.BaseComponents;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Reports which posts the person has seen, and when.
    /// </summary>
    [DataContract]
    public class ClientPostsViewEvent : IEquatable<ClientPostsViewEvent>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPostsViewEvent" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientPostsViewEvent()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPostsViewEvent" /> class.
        /// </summary>
        /// <param name="postViews">PostViews.</param>
        public ClientPostsViewEvent(List<ClientPostView> postViews = default)
        {
            this.PostViews = postViews;
        }

        /// <summary>
        /// Gets or Sets PostViews
        /// </summary>
        [DataMember(Name="postViews", EmitDefaultValue=false)]
        public List<ClientPostView> PostViews { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientPostsViewEvent {\n");
            sb.Append("  PostViews: ").Append(PostViews).Append("\n");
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
            return this.Equals(input as ClientPostsViewEvent);
        }

        /// <summary>
        /// Returns true if ClientPostsViewEvent instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientPostsViewEvent to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientPostsViewEvent input)
        {
            if (input == null)
                return false;

            return 
                (
                    this.PostViews == input.PostViews ||
                    (this.PostViews != null && input.PostViews != null &&
                    this.PostViews.SequenceEqual(input.PostViews))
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
                if (this.PostViews != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.PostViews);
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
            yield break;
        }
    }
}
