using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model
{
    /// <summary>
    /// When a post was last seen in the feed (overview) and in its detail page, in UTC milliseconds.
    /// </summary>
    [DataContract]
    public class ClientPostView : IEquatable<ClientPostView>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPostView" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientPostView()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPostView" /> class.
        /// </summary>
        /// <param name="postId">PostId.</param>
        /// <param name="viewedOverviewDetailsTime">ViewedOverviewDetailsTime.</param>
        /// <param name="viewedDetailTime">ViewedDetailTime.</param>
        public ClientPostView(string postId = default, long? viewedOverviewDetailsTime = default, long? viewedDetailTime = default)
        {
            this.PostId = postId;
            this.ViewedOverviewDetailsTime = viewedOverviewDetailsTime;
            this.ViewedDetailTime = viewedDetailTime;
        }

        /// <summary>
        /// Gets or Sets PostId
        /// </summary>
        [DataMember(Name="postId", EmitDefaultValue=false)]
        public string PostId { get; set; }

        /// <summary>
        /// Gets or Sets ViewedOverviewDetailsTime
        /// </summary>
        [DataMember(Name="viewedOverviewDetailsTime", EmitDefaultValue=false)]
        public long? ViewedOverviewDetailsTime { get; set; }

        /// <summary>
        /// Gets or Sets ViewedDetailTime
        /// </summary>
        [DataMember(Name="viewedDetailTime", EmitDefaultValue=false)]
        public long? ViewedDetailTime { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientPostView {\n");
            sb.Append("  PostId: ").Append(PostId).Append("\n");
            sb.Append("  ViewedOverviewDetailsTime: ").Append(ViewedOverviewDetailsTime).Append("\n");
            sb.Append("  ViewedDetailTime: ").Append(ViewedDetailTime).Append("\n");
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
            return this.Equals(input as ClientPostView);
        }

        /// <summary>
        /// Returns true if ClientPostView instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientPostView to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientPostView input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.PostId, input.PostId)
                ) && 
                (
                    Equals(this.ViewedOverviewDetailsTime, input.ViewedOverviewDetailsTime)
                ) && 
                (
                    Equals(this.ViewedDetailTime, input.ViewedDetailTime)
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
                if (this.PostId != null)
                    hashCode = hashCode * 59 + this.PostId.GetHashCode();
                if (this.ViewedOverviewDetailsTime != null)
                    hashCode = hashCode * 59 + this.ViewedOverviewDetailsTime.GetHashCode();
                if (this.ViewedDetailTime != null)
                    hashCode = hashCode * 59 + this.ViewedDetailTime.GetHashCode();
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
