using System.Linq;
using System.Text;
using System.Collections.Generic;
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using Realms;
using Realms.Weaving;

namespace IO.Swagger.Model
{
    [DataContract]
    public partial class ClientMediaItemPlaceHolder : IEquatable<ClientMediaItemPlaceHolder>, IValidatableObject
    {



        /// <summary>
        /// Both ids are optional. A null id leaves its property null, and EmitDefaultValue=false
        /// then drops it from the JSON instead of writing null.
        /// </summary>
        public ClientMediaItemPlaceHolder(string MediaItemId = null, string TemporaryMediaItemId = null)
        {
            this.MediaItemId = MediaItemId;
            this.TemporaryMediaItemId = TemporaryMediaItemId;
        }
        
        /// <summary>
        /// Gets or Sets MediaItemId
        /// </summary>
        [DataMember(Name="mediaItemId", EmitDefaultValue=false)]
        public string MediaItemId { get; set; }

        /// <summary>
        /// Gets or Sets TemporaryMediaItemId
        /// </summary>
        [DataMember(Name="temporaryMediaItemId", EmitDefaultValue=false)]
        public string TemporaryMediaItemId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientMediaItemPlaceHolder {\n");
            sb.Append("  MediaItemId: ").Append(MediaItemId).Append("\n");
            sb.Append("  TemporaryMediaItemId: ").Append(TemporaryMediaItemId).Append("\n");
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
            return this.Equals(input as ClientMediaItemPlaceHolder);
        }

        /// <summary>
        /// Returns true if ClientMediaItemPlaceHolder instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientMediaItemPlaceHolder to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientMediaItemPlaceHolder input)
        {
            if (input == null)
                return false;

            // Ids are compared ordinally, and both null counts as equal. So two placeholders with
            // no ids at all are equal to each other.
            return 
                (
                    this.MediaItemId == input.MediaItemId ||
                    (this.MediaItemId != null &&
                    this.MediaItemId.Equals(input.MediaItemId))
                ) && 
                (
                    this.TemporaryMediaItemId == input.TemporaryMediaItemId ||
                    (this.TemporaryMediaItemId != null &&
                    this.TemporaryMediaItemId.Equals(input.TemporaryMediaItemId))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // This must stay in step with Equals: every field compared there is hashed here, and
            // nothing else is.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                // Null ids are skipped rather than hashed. So (x, null) and (null, x) both give 41
                // * 59 + hash(x). They collide even though they are not equal.
                if (this.MediaItemId != null)
                    hashCode = hashCode * 59 + this.MediaItemId.GetHashCode();
                if (this.TemporaryMediaItemId != null)
                    hashCode = hashCode * 59 + this.TemporaryMediaItemId.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No property has a rule, so every instance passes validation.
            yield break;
        }
    }
}
