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
using de.bravavex.vellania.dd.BaseComponents;

namespace IO.Swagger.Model
{ 
    /// <summary>
    /// ClientAppVariantChangeSelectedGeoAreasRequest
    /// </summary>
    [DataContract]
    public class ClientAppVariantChangeSelectedGeoAreasRequest : IEquatable<ClientAppVariantChangeSelectedGeoAreasRequest>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientAppVariantChangeSelectedGeoAreasRequest" /> class.
        /// </summary>
        /// <param name="AppVariantIdentifier">AppVariantIdentifier.</param>
        /// <param name="NewSelectedGeoAreaIds">NewSelectedGeoAreaIds.</param>
        public ClientAppVariantChangeSelectedGeoAreasRequest(string AppVariantIdentifier = null, List<string> NewSelectedGeoAreaIds = null)
        {
            // All arguments default to null. Null properties are left out of the JSON because
            // every member has EmitDefaultValue=false.
            this.AppVariantIdentifier = AppVariantIdentifier;
            this.NewSelectedGeoAreaIds = NewSelectedGeoAreaIds;
        }
        
        /// <summary>
        /// Gets or Sets AppVariantIdentifier
        /// </summary>
        [DataMember(Name="appVariantIdentifier", EmitDefaultValue=false)]
        public string AppVariantIdentifier { get; set; }
        /// <summary>
        /// Gets or Sets NewSelectedGeoAreaIds
        /// </summary>
        [DataMember(Name="newSelectedGeoAreaIds", EmitDefaultValue=false)]
        public List<string> NewSelectedGeoAreaIds { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ClientAppVariantChangeSelectedGeoAreasRequest {\n");
            sb.Append("  AppVariantIdentifier: ").Append(AppVariantIdentifier).Append("\n");
            // The list goes through its own ToString, so this line shows the list's type name, not
            // the ids.
            sb.Append("  NewSelectedGeoAreaIds: ").Append(NewSelectedGeoAreaIds).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Because of [DataContract], Json.NET uses the DataMember names
            // ("appVariantIdentifier", "newSelectedGeoAreaIds") and skips null members.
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
            return this.Equals(input as ClientAppVariantChangeSelectedGeoAreasRequest);
        }

        /// <summary>
        /// Returns true if ClientAppVariantChangeSelectedGeoAreasRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of ClientAppVariantChangeSelectedGeoAreasRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ClientAppVariantChangeSelectedGeoAreasRequest input)
        {
            if (input == null)
                return false;

            // Two null strings are equal through ==. The id lists are compared element by element
            // in order, so ["a","b"] and ["b","a"] are unequal, and duplicates count.
            return 
                (
                    this.AppVariantIdentifier == input.AppVariantIdentifier ||
                    (this.AppVariantIdentifier != null &&
                    this.AppVariantIdentifier.Equals(input.AppVariantIdentifier))
                ) && 
                (
                    this.NewSelectedGeoAreaIds == input.NewSelectedGeoAreaIds ||
                    this.NewSelectedGeoAreaIds != null && input.NewSelectedGeoAreaIds != null &&
                    this.NewSelectedGeoAreaIds.SequenceEqual(input.NewSelectedGeoAreaIds)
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
                // Start at 41 and fold in each non-null field as hash * 59 + fieldHash. With only
                // the identifier set, the result is 2419 + its hash.
                int hashCode = 41;
                if (this.AppVariantIdentifier != null)
                    hashCode = hashCode * 59 + this.AppVariantIdentifier.GetHashCode();
                if (this.NewSelectedGeoAreaIds != null)
                    hashCode = hashCode * 59 + Enumerables.SequenceHashCode(this.NewSelectedGeoAreaIds);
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
