using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace IO.Swagger.Model
{ 
    /// <summary>
    /// ClientPersonChangeHomeAreaRequest
    /// </summary>
    [DataContract]
    public class ClientPersonChangeHomeAreaRequest : IEquatable<ClientPersonChangeHomeAreaRequest>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPersonChangeHomeAreaRequest" /> class.
        /// </summary>
        /// <param name="NewHomeAreaId">NewHomeAreaId.</param>
        public ClientPersonChangeHomeAreaRequest(string NewHomeAreaId = null)
        {
            // Defaults to null. A null id is left out of the JSON because EmitDefaultValue=false.
            this.NewHomeAreaId = NewHomeAreaId;
        }
        
        /// <summary>
        /// Gets or Sets NewHomeAreaId
        /// </summary>
        [DataMember(Name="newHomeAreaId", EmitDefaultValue=false)]
        public string NewHomeAreaId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientPersonChangeHomeAreaRequest {\n");
            sb.Append("  NewHomeAreaId: ").Append(NewHomeAreaId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Because of [DataContract], the JSON key is "newHomeAreaId", and a null id produces
            // an empty object.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A null or a different type turns into null through "as", so the typed overload
            // returns false.
            return this.Equals(input as ClientPersonChangeHomeAreaRequest);
        }

        /// <summary>
        /// Returns true if ClientPersonChangeHomeAreaRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientPersonChangeHomeAreaRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientPersonChangeHomeAreaRequest input)
        {
            if (input == null)
                return false;

            // Ordinal string match. Two requests that both have a null id are equal.
            return 
                (
                    this.NewHomeAreaId == input.NewHomeAreaId ||
                    (this.NewHomeAreaId != null &&
                    this.NewHomeAreaId.Equals(input.NewHomeAreaId))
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
                // With a null id the hash is 41. Otherwise it is 41 * 59 + the id's hash, i.e.
                // 2419 + hash.
                int hashCode = 41;
                if (this.NewHomeAreaId != null)
                    hashCode = hashCode * 59 + this.NewHomeAreaId.GetHashCode();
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
            // No rules are declared, so validation always succeeds.
            yield break;
        }
    }

}
