using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DorfFunkShared.Services.Organization.Exchange.Model
{
    /// <summary>
    /// A fact about an organization: a name and its value.
    /// </summary>
    [DataContract]
    public class ClientOrganizationFact : IEquatable<ClientOrganizationFact>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientOrganizationFact" /> class.
        /// </summary>
        [JsonConstructor]
        public ClientOrganizationFact()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientOrganizationFact" /> class.
        /// </summary>
        /// <param name="Name">Name.</param>
        /// <param name="Value">Value.</param>
        public ClientOrganizationFact(string Name = default, string Value = default)
        {
            this.Name = Name;
            this.Value = Value;
        }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name="value", EmitDefaultValue=false)]
        public string Value { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientOrganizationFact {\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Value: ").Append(Value).Append("\n");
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
            return this.Equals(input as ClientOrganizationFact);
        }

        /// <summary>
        /// Returns true if ClientOrganizationFact instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientOrganizationFact to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientOrganizationFact input)
        {
            if (input == null)
                return false;

            return 
                (
                    Equals(this.Name, input.Name)
                ) && 
                (
                    Equals(this.Value, input.Value)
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
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
                if (this.Value != null)
                    hashCode = hashCode * 59 + this.Value.GetHashCode();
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
