using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Response to an update request, carrying the person as the service stored it. The deserialized
    /// ClientPerson is unmanaged.
    /// </summary>
    [DataContract]
    public class ClientPersonUpdateResponse : IEquatable<ClientPersonUpdateResponse>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientPersonUpdateResponse" /> class.
        /// </summary>
        /// <param name="UpdatedPerson">UpdatedPerson.</param>
        public ClientPersonUpdateResponse(ClientPerson UpdatedPerson = null)
        {
            this.UpdatedPerson = UpdatedPerson;
        }

        /// <summary>
        /// Gets or Sets UpdatedPerson
        /// </summary>
        [DataMember(Name="updatedPerson", EmitDefaultValue=false)]
        public ClientPerson UpdatedPerson { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientPersonUpdateResponse {\n");
            sb.Append("  UpdatedPerson: ").Append(UpdatedPerson).Append("\n");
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
            return this.Equals(input as ClientPersonUpdateResponse);
        }

        /// <summary>
        /// Returns true if ClientPersonUpdateResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientPersonUpdateResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientPersonUpdateResponse input)
        {
            if (input == null)
                return false;

            return 
                (
                    this.UpdatedPerson == input.UpdatedPerson ||
                    (this.UpdatedPerson != null &&
                    this.UpdatedPerson.Equals(input.UpdatedPerson))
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
                if (this.UpdatedPerson != null)
                    hashCode = hashCode * 59 + this.UpdatedPerson.GetHashCode();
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
            yield break;
        }
    }
}
